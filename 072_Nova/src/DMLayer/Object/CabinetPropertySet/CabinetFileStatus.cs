namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// Release state of a cabinet file (older scheme; <c>NcfPackageUtils.CabinetFileStatusNew</c> is the newer one).
    /// </summary>
    public enum CabinetFileStatus
    {
        Normal = 0,
        TestState,
        ReleaseInerState,
        ReleaseState,
        ProductionState,
    }
}

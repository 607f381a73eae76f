namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// Release state of a cabinet file (older scheme; <c>NcfPackageUtils.CabinetFileStatusNew</c> is the newer one).
    /// </summary>
    public enum CabinetFileStatus
    {
        Normal = 0,
        已调试 = 0,
        TestState = 1,
        已验证 = 1,
        ReleaseInerState = 2,
        发布中 = 2,
        ReleaseState = 3,
        已发布 = 3,
        ProductionState = 4,
    }
}

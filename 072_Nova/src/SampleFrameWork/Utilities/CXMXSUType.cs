namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>Card family a firmware's ini names in its <c>type</c> (<see cref="ScanCardIni.type"/>).</summary>
    public enum CXMXSUType
    {
        MX,
        CX,
        SU,
    }
}

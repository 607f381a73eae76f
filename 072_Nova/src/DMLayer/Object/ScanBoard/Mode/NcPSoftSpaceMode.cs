namespace Nova.DMLayer.Object.ScanBoard.Mode
{
    /// <summary>
    /// The NCP soft space of a receiving card: the release information of the package the
    /// cabinet came from.
    /// </summary>
    public class NcPSoftSpaceMode
    {
        /// <summary>Solution type of an irregular cabinet (0 for a regular one).</summary>
        public ushort CabinetSolutionTypeId { get; set; }
    }
}

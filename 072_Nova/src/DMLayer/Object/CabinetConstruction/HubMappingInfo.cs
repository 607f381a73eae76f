namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// One HUB address of a receiving card: its original and current (mapped) address.
    /// </summary>
    public class HubMappingInfo
    {
        public int JXIndex { get; set; }
        public int OriginalAddress { get; set; }
        public int CurrentAddress { get; set; }
        public bool IsShowAddress { get; set; }
    }
}

namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>A data group of a module and the number of driver chips on it.</summary>
    public class DataGroupDriverChipNumPair
    {
        public int DataGroup { get; set; }

        public int DriverChipNum { get; set; }
    }
}

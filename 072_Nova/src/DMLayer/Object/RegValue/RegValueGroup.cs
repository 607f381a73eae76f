namespace Nova.DMLayer.Object.RegValue
{
    /// <summary>
    /// One driver chip register's value per colour.
    /// </summary>
    public class RegValueGroup
    {
        public ushort Red { get; set; }
        public ushort Green { get; set; }
        public ushort Blue { get; set; }
        public ushort VRed { get; set; }
    }
}

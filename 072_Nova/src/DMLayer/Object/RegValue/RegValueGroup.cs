namespace Nova.DMLayer.Object.RegValue
{
    /// <summary>
    /// One driver chip register's value per colour (each a 16-bit register word, held as uint as
    /// the bit helpers and chip registers use it).
    /// </summary>
    public class RegValueGroup
    {
        public uint Red { get; set; }
        public uint Green { get; set; }
        public uint Blue { get; set; }
        public uint VRed { get; set; }

        /// <summary>A copy with the same four values.</summary>
        public RegValueGroup Clone()
        {
            return (RegValueGroup)MemberwiseClone();
        }
    }
}

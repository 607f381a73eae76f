namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// The program-wide image-quality switches the packet builders test (028, 063): the 22/24-bit
    /// (Xbit) output, the gray-scale coefficient output, the 18-bit switch and the colour-gamut
    /// choice (0 = gamut switch off, else on). All start off; the image-quality helper forces
    /// the first two off when the engine data does not match the card.
    /// </summary>
    public class ON_OFF_State
    {
        private static readonly ON_OFF_State instance = new ON_OFF_State();

        public static ON_OFF_State Instance
        {
            get { return instance; }
        }

        public bool IsXbitEN { get; set; }

        public bool IsGrayCoefficientEN { get; set; }

        public bool Bit18Switch { get; set; }

        public int ColorIndex { get; set; }
    }
}

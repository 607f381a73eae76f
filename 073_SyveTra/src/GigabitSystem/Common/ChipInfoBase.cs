namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Fixed facts of a driver chip known to the chip maker (ChipDataMaker.GetChipInfo).</summary>
    public abstract class ChipInfoBase
    {
        public abstract ChipType ChipType { get; }

        /// <summary>Driver function byte the receiving card needs for this chip.</summary>
        public virtual byte DriverFunction
        {
            get { return 0; }
        }

        /// <summary>Whether the chip can report faulty LEDs (point detection).</summary>
        public virtual bool IsSupportPointDetect
        {
            get { return false; }
        }
    }
}

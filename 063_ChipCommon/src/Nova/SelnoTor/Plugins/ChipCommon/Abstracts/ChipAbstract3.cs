using System;
using ChipCommon.Interfaces;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of the V3 frame-rate plug-ins: a ChipAbstract2 whose chip states its clock limits
    /// (DCLK/GCLK frequency, refresh), the front porch of a frame, and computes its capability
    /// itself (IUpdateCapability) and its PMN configuration block.
    /// </summary>
    public abstract class ChipAbstract3<T> : ChipAbstract2<T>, IUpdateCapability
        where T : ICapabilityBase, new()
    {
        /// <summary>Size of the PMN configuration block sent to the card.</summary>
        protected const int PMNConfigLength = 512;

        /// <summary>Front porch of a frame (clock units).</summary>
        public virtual ushort VsFrontporch { get; set; }

        /// <summary>Lowest DCLK frequency (MHz) at the highest preset frame rate, or at the given one.</summary>
        public abstract double GetDclkFreMin();

        public abstract double GetDclkFreMin(float filedRate);

        /// <summary>Shortest DCLK period (ns), likewise.</summary>
        public abstract double GetDclkTMin();

        public abstract double GetDclkTMin(float filedRate);

        public abstract double GetGclkFreMin();

        public abstract double GetGclkFreMax();

        public abstract double GetRefeshVsFreMax();

        /// <summary>Whether the refresh count was derived for the target frame rate; none by default.</summary>
        public virtual bool RefNumSelectFreDerive(float targetFieldRate)
        {
            return false;
        }

        /// <summary>The chip's calculator run on (card, frame rate, …); nothing without one.</summary>
        public virtual object UpdateCapability<T1>(params object[] param)
        {
            return null;
        }

        /// <summary>The PMN configuration block of the card, zeroed; the chip writes its bytes into it.</summary>
        public virtual byte[] GetPMNCongigData(ReceiverCard receiverCard)
        {
            return new byte[PMNConfigLength];
        }
    
        /// <summary>Highest DCLK frequency (MHz) over the frame-rate presets (UpdateGlobalParam sets it: 125 / smallest DCLK divider).</summary>
        public double DclkFreMax { get; set; }

        /// <summary>Lowest DCLK frequency (MHz) the highest preset frame rate needs (GetDclkFreMin()).</summary>
        public double DclkFreMin { get; set; }

        /// <summary>Lowest brightness efficiency over the presets (UpdateGlobalParam).</summary>
        public decimal BrightEfficiency { get; set; }

        /// <summary>Shift units per scan: the selected card's CapabilityParam.ShiftUnitCount, which the chip calculator fills.</summary>
        public virtual uint ShiftUnitPerScan => Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance?.ConstData?.CapabilityParam?.ShiftUnitCount ?? 0;

        /// <summary>Time added to a refresh period by the VS front porch, in ns (none unless a chip sets it).</summary>
        public virtual double VsFrontporchNs { get; set; }

        /// <summary>The highest frame rate of the presets (FrequencyDefaults: a fixed rate or the top of a range); 0 without presets.</summary>
        public virtual float GetMaxFrequency()
        {
            float max = 0;
            foreach (var frequency in FrequencyDefaults)
            {
                if (frequency == null) continue;
                max = Math.Max(max, Math.Max(frequency.FixedValue, frequency.RangeValueMax));
            }
            return max;
        }
}
}

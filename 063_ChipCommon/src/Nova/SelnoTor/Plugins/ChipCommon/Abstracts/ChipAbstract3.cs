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
    }
}

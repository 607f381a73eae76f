using System;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;

namespace ChipCommon.Model
{
    /// <summary>
    /// One chip register row: its R, G, B and V (virtual red) words. Index is one-based for
    /// display; ActionValue, set by the chip view, is how the row pushes its values back to the
    /// view (Action).
    /// </summary>
    [Serializable]
    public class Register : ObservableObject
    {
        private uint _r;
        private uint _g;
        private uint _b;
        private uint _v;

        public int Index { get; set; }

        public string IndexMsg { get; set; }

        public uint R { get { return _r; } set { Set(ref _r, value); } }

        public uint G { get { return _g; } set { Set(ref _g, value); } }

        public uint B { get { return _b; } set { Set(ref _b, value); } }

        public uint V { get { return _v; } set { Set(ref _v, value); } }

        /// <summary>True for a register of the scan board's 0x02 area rather than a chip register.</summary>
        public bool IsScan02Reg { get; set; }

        [JsonIgnore]
        public Action<Register> ActionValue { get; set; }

        /// <summary>Hands this register to the view (ActionValue), if one is attached.</summary>
        public void Action()
        {
            ActionValue?.Invoke(this);
        }

        /// <summary>
        /// Whether a change of the register's value is a user edit to pass on; ChipRegisterHelper
        /// sets it false while it copies values read from the card in, then restores it.
        /// </summary>
        public bool IsUpdate { get; set; } = true;
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using GalaSoft.MvvmLight;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of a decoder-chip plug-in (loaded by CodeChipFactoryHelper): its [ChipPlugin] and
    /// the init steps the host calls, with bindable properties for the decoder page.
    /// </summary>
    public abstract class CodeChipAbstract : ObservableObject, IDecodeChipCommon
    {
        public ChipPluginAttribute ChipPlugin { get; set; }

        /// <summary>The chip's parameters for the transfer step (read back, before/after writing…).</summary>
        public abstract void InitParam(TransferState transferState);

        /// <summary>Hook: after InitParam.</summary>
        public virtual void AfterInitParam()
        {
        }

        /// <summary>
        /// The decode RAM table as text, one hex digit a byte: sourceData with each change
        /// (start, count, value) setting count bytes from start to value. A change outside the
        /// table is left out.
        /// </summary>
        public static string DecodeScanboardData(byte[] sourceData, List<Tuple<int, int, int>> changes)
        {
            byte[] data = (byte[])(sourceData ?? new byte[0]).Clone();
            foreach (Tuple<int, int, int> change in changes ?? new List<Tuple<int, int, int>>())
            {
                for (int k = 0; k < change.Item2; k++)
                {
                    int index = change.Item1 + k;
                    if (index >= 0 && index < data.Length)
                    {
                        data[index] = (byte)change.Item3;
                    }
                }
            }
            return string.Concat(data.Select(b => b.ToString("X")));
        }
    }
}

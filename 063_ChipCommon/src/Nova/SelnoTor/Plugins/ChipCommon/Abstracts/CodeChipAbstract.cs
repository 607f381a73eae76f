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
        /// The decode RAM table as text, one hex digit an entry, as the decoder slices of the old
        /// stack build it (SyveTra.GigabitSystem.Common.DecodeChipParamBase): each change
        /// (entry, bit, value) sets bit "bit" of entry "entry" of sourceData to value (0 or 1);
        /// 010 and 051 write the selection bits into entries 7-16 (bit 1) and 8-15 (bit 0).
        /// </summary>
        public static string DecodeScanboardData(byte[] sourceData, List<Tuple<int, int, int>> changes)
        {
            return SyveTra.GigabitSystem.Common.DecodeChipParamBase.DecodeScanboardData(sourceData ?? new byte[0], changes ?? new List<Tuple<int, int, int>>());
        }

        /// <summary>Boxes a package (PackageRequest or SelnoTor.Bin.Block) so GetPackages can cast it to its TSource.</summary>
        public static object GetPackage<TSource>(TSource package)
        {
            return package;
        }

        /// <summary>The decode table with the counts of its loops written in, as DecodeChipParamBase.ProcessArray.</summary>
        public static char[] ProcessArray(char[] table, List<Tuple<int, int, int>> changes)
        {
            return SyveTra.GigabitSystem.Common.DecodeChipParamBase.ProcessArray(table, changes ?? new List<Tuple<int, int, int>>());
        }

        /// <summary>The decode RAM from tables C, A and B, as DecodeChipParamBase.CopyArrayMerge.</summary>
        public static void CopyArrayMerge(char[] tableC, char[] tableA, char[] tableB, ref byte[] result)
        {
            SyveTra.GigabitSystem.Common.DecodeChipParamBase.CopyArrayMerge(tableC, tableA, tableB, ref result);
        }

        /// <summary>
        /// Hook of the smart-setting path of GetDecodeRamTable (issmart): the card's decode
        /// parameters before the rows' tables are rebuilt. No line of the repository says what
        /// a decoder chip resets here, so the base leaves them.
        /// </summary>
        protected virtual void InitDecodeParam()
        {
        }

        /// <summary>
        /// Hook of the smart-setting path: the rows' tables (A, B) for the blanking time and the
        /// row change/control ends. No line of the repository gives how the tables follow from
        /// these timings, so the base keeps the tables the card holds.
        /// </summary>
        protected virtual void UpdateDecodeRamTable(int blankTime, int rowChangPointEndLabCbb, int rowCtrlEnd)
        {
        }
    }
}

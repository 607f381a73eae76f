using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.ImageQuality.CommonData;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ScanBoard;

namespace ScanBoardAccessor
{
    /// <summary>Small conversions the scan-board encoders and commands of 028 share.</summary>
    public static class Helper
    {
        /// <summary>
        /// The bytes of a chip script's answer (ChipManager.CallToJs): a JSON array of numbers
        /// ("[1,2,255]") or numbers separated by commas, spaces or semicolons, decimal or 0x hex.
        /// Empty for an empty answer; a value that is no number throws FormatException.
        /// </summary>
        public static byte[] GetBytesFromString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return new byte[0];
            }
            var parts = text.Trim().Trim('[', ']').Split(new[] { ',', ' ', ';', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim().Trim('"');
                result[i] = part.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    ? byte.Parse(part.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                    : (byte)(int)double.Parse(part, CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>Whether both arrays hold the same bytes (two nulls are equal, null and an array are not).</summary>
        public static bool ByteArraysEqual(byte[] first, byte[] second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }
            return first.SequenceEqual(second);
        }

        /// <summary>Position of the smallest scan (ABCD) code of the module, the first on a tie; 0 without codes.</summary>
        public static int GetModuleScanABCDCodeMinIndex(ModuleInfo module)
        {
            byte[] codes = module?.ScanABCDCode;
            if (codes == null || codes.Length == 0)
            {
                return 0;
            }
            int index = 0;
            for (int i = 1; i < codes.Length; i++)
            {
                if (codes[i] < codes[index])
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// The data-group exchange table of the 0x02 block: bytes 184-215 (after the exchange
        /// switch at 183, the 33 bytes the card read keeps as GroupSwapInfoData) take the first
        /// module's data-group sequence, at most 32 entries. Nothing without a sequence.
        /// </summary>
        public static void ToArray(ReceiverCard card, ref byte[] data02)
        {
            var modules = card?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            byte[] sequence = modules != null && modules.Length > 0 ? modules[0]?.DataGroupSequence : null;
            if (sequence == null || data02 == null || data02.Length < 216)
            {
                return;
            }
            Array.Copy(sequence, 0, data02, 184, Math.Min(32, sequence.Length));
        }

        /// <summary>
        /// The image-engine data of the mode being edited: the entry of ChipListImageQuality whose
        /// key is the selected chip of ChipList, else the first image-engine entry; a default
        /// pair (Value null) when the card has none.
        /// </summary>
        public static KeyValuePair<object, ImageEngineCollectInfo> GetImageQualityList(ReceiverCard card)
        {
            var entries = card?.ChipListImageQuality;
            if (entries == null || entries.Count == 0)
            {
                return default(KeyValuePair<object, ImageEngineCollectInfo>);
            }
            object selected = card.ChipList != null && card.SelectChipModelIndex >= 0 && card.SelectChipModelIndex < card.ChipList.Count ? card.ChipList[card.SelectChipModelIndex] : null;
            if (selected != null && entries.TryGetValue(selected, out object value) && value is ImageEngineCollectInfo info)
            {
                return new KeyValuePair<object, ImageEngineCollectInfo>(selected, info);
            }
            foreach (var pair in entries)
            {
                if (pair.Value is ImageEngineCollectInfo first)
                {
                    return new KeyValuePair<object, ImageEngineCollectInfo>(pair.Key, first);
                }
            }
            return default(KeyValuePair<object, ImageEngineCollectInfo>);
        }
    }
}

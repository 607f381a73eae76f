using System;
using System.Collections.Generic;
using System.Linq;
using ChipCommon.Factory;
using ChipCommon.Interfaces;
using Common.ImageQuality.CommonData;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;

namespace ScanBoardAccessor
{
    /// <summary>
    /// Small helpers the V3 commands and ReceiverCardOperate call as Helper.X: the card's
    /// image-engine entry for its current mode and frame rate, byte-array comparison, and the
    /// bytes of a chip script's answer. Partial: the module helpers (GetModuleScanABCDCodeMinIndex,
    /// ToArray) belong to the scan-board side.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// The image-engine entry (ChipListImageQuality, typed) of the card's selected mode at
        /// the chip's selected frame-rate preset (fixed value, or the range maximum); failing that
        /// the mode's first entry, then the card's first. Default (null key and value) when the
        /// card has none.
        /// </summary>
        public static KeyValuePair<CollectModelParent, ImageEngineCollectInfo> GetImageQualityList(ReceiverCard card)
        {
            if (card?.ChipListImageQuality == null || card.ChipListImageQuality.Count == 0)
            {
                return default(KeyValuePair<CollectModelParent, ImageEngineCollectInfo>);
            }
            var list = ImageEngineHelper.GetConfigByJson(card);
            string modeName = card.Modes?.ElementAtOrDefault(card.SelectChipModelIndex);
            double? frequency = null;
            if (card.ChipList is System.Collections.IList chips && card.SelectChipModelIndex >= 0 && card.SelectChipModelIndex < chips.Count
                && chips[card.SelectChipModelIndex] is IChipCommon chip && chip.FrequencyDefaults != null
                && chip.SelectIndex >= 0 && chip.SelectIndex < chip.FrequencyDefaults.Count)
            {
                var preset = chip.FrequencyDefaults[chip.SelectIndex];
                frequency = preset.FrequencyType == FrequencyTypeEnum.Range ? preset.RangeValueMax : preset.FixedValue;
            }
            var ofMode = list.Where(p => p.Key != null && (modeName == null || p.Key.ModeName == modeName)).ToList();
            if (frequency != null)
            {
                var atRate = ofMode.Where(p => (int)(p.Key.CollectHz * 100) == (int)(frequency.Value * 100)).ToList();
                if (atRate.Count > 0)
                {
                    return atRate[0];
                }
            }
            return ofMode.Count > 0 ? ofMode[0] : list.First();
        }

        /// <summary>Whether both arrays hold the same bytes (two nulls are equal, null and an array are not).</summary>
        public static bool ByteArraysEqual(byte[] a, byte[] b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null || a.Length != b.Length)
            {
                return false;
            }
            return a.SequenceEqual(b);
        }

        /// <summary>
        /// The bytes of a chip script's table answer: a JSON array of numbers ("[1, 2, 255]") or
        /// the same numbers separated by commas or white space; "0x" numbers are read as hex.
        /// Each value keeps its low byte. Empty for null or empty text.
        /// </summary>
        public static byte[] GetBytesFromString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return new byte[0];
            }
            var parts = text.Trim().Trim('[', ']').Split(new[] { ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var bytes = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                string p = parts[i].Trim('"');
                long value = p.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    ? Convert.ToInt64(p.Substring(2), 16)
                    : (long)double.Parse(p, System.Globalization.CultureInfo.InvariantCulture);
                bytes[i] = (byte)value;
            }
            return bytes;
        }
    }
}

/*
 * Carries panel information parameters as an XML-serializable object and converts them to and from
 * the engine's S_PANEL_INFORM_PARAM. ToStruct returns a new S_PANEL_INFORM_PARAM with the scalars
 * copied and a newly allocated three-element fusion_nums. FromStruct overwrites this instance from
 * one and returns this. FusionNums is the only array, and a length mismatch leaves the destination
 * all zeros rather than throwing.
 */
namespace Common.ImageQuality.CommonData
{
    using global::ImageQualityEngine.Collection;
    using GalaSoft.MvvmLight;
    using System.Xml.Serialization;
    using System;
    [Serializable, XmlType(AnonymousType = true), System.ComponentModel.DesignerCategory("code")]
    public class PanelInformParam
    {
        public int SubfieldNums { get; set; }
        /// <summary>
        /// Three entries. ToStruct sends the first three of a longer array, and three zeros for a
        /// shorter or null one.
        /// </summary>
        public int[] FusionNums { get; set; } = new int[3];

        public int PwmLen { get; set; }
        public int PwmNumPerSubfield { get; set; }
        public int LedBitDepth { get; set; }
        public int DitherBit { get; set; }
        public int LowActivable { get; set; }
        public int ChipBit { get; set; }
        public int ChipDecopleEn { get; set; }
        public int ChipDecopleSubfiledNum { get; set; }
        public int ChipDecopleDisplayGray { get; set; }
        public int ChipProtectThEn { get; set; }

        public int ChipProtectTh { get; set; }

        public S_PANEL_INFORM_PARAM ToStruct()
        {
            S_PANEL_INFORM_PARAM stu = new S_PANEL_INFORM_PARAM();
            stu.subfield_nums = SubfieldNums;
            stu.fusion_nums = new int[3];
            if (FusionNums != null && FusionNums.Length >= stu.fusion_nums.Length)
            {
                Array.Copy(FusionNums, 0, stu.fusion_nums, 0, stu.fusion_nums.Length);
            }

            stu.pwm_len = PwmLen;
            stu.pwm_num_per_subfield = PwmNumPerSubfield;
            stu.led_bit_depth = LedBitDepth;
            stu.dither_bit = DitherBit;
            stu.low_activable = LowActivable;
            stu.chip_bit = ChipBit;
            stu.chip_decople_en = ChipDecopleEn;
            stu.chip_decople_subfiled_num = ChipDecopleSubfiledNum;
            stu.chip_decople_display_gray = ChipDecopleDisplayGray;
            stu.chip_protect_th_en = ChipProtectThEn;
            stu.chip_protect_th = ChipProtectTh;
            return stu;
        }

        /// <summary>
        /// Returns this, so new PanelInformParam().FromStruct(s) yields a filled instance in one
        /// expression.
        /// </summary>
        public PanelInformParam FromStruct(S_PANEL_INFORM_PARAM stu)
        {
            SubfieldNums = stu.subfield_nums;
            FusionNums = new int[3];
            // The null test always passes on the new array, but stu.fusion_nums must be non-null.
            // If it has more than three entries nothing is copied, while two entries fill
            // FusionNums[0..1] and leave [2] at zero.
            if (FusionNums != null && FusionNums.Length >= stu.fusion_nums.Length)
            {
                Array.Copy(stu.fusion_nums, 0, FusionNums, 0, stu.fusion_nums.Length);
            }

            PwmLen = stu.pwm_len;
            PwmNumPerSubfield = stu.pwm_num_per_subfield;
            LedBitDepth = stu.led_bit_depth;
            DitherBit = stu.dither_bit;
            LowActivable = stu.low_activable;
            ChipBit = stu.chip_bit;
            ChipDecopleEn = stu.chip_decople_en;
            ChipDecopleSubfiledNum = stu.chip_decople_subfiled_num;
            ChipDecopleDisplayGray = stu.chip_decople_display_gray;
            ChipProtectThEn = stu.chip_protect_th_en;
            ChipProtectTh = stu.chip_protect_th;
            return this;
        }
    }
}

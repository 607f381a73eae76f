/*
 * Fills a fixed-layout parameter package for a receiver card and prepares the chip register groups
 * used for bad-point removal. IReplacecbbData reads the card's capability, its decode parameters
 * and two register fields (RefreshNum and GclkMultiply). It writes them, together with constant
 * bytes, into numbered offsets of a byte array of at least 1016 bytes, with 16-bit values stored
 * low byte first through WriteU16LE. RemoveBadPoint takes the shared receiver card, gets edited
 * register groups from SetBadPointRegisters, turns them into bytes with RegValueGroupToBytes and
 * hands the first four 8-byte groups to GetBadPointHelper. No state is kept between calls.
 */
using System;

namespace Chip_CFD325S_Pro.Utils
{
    /// <summary>
    /// Builds the receiver card parameter package and the bad-point register groups for the CFD325S chip.
    /// </summary>
    internal static class PackageBuilder
    {
        /// <summary>
        /// Writes the LAT power byte of the card package.
        /// </summary>
        public static void SetLatPowerParams(byte[] data, Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // IReplacecbbData writes the same 0x04 at offset 123, so after either call that byte
            // holds 0x04.
            data[123] = 0x04;
        }

        /// <summary>
        /// Stores the low 16 bits of value at offset and offset + 1, low byte first; the byte casts
        /// drop any higher bits. Example: 315 (0x013B) becomes 0x3B, then 0x01.
        /// </summary>
        private static void WriteU16LE(byte[] data, int offset, int value)
        {
            data[offset] = (byte)(value);
            data[offset + 1] = (byte)(value >> 8);
        }

        /// <summary>
        /// Fills the card package with the values derived from the receiver card capability,
        /// decode parameters and registers, plus the fixed bytes of this chip.
        /// Packages shorter than 1016 bytes are left unchanged.
        /// </summary>
        public static void IReplacecbbData(byte[] data, Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Every offset written below is at most 231, well inside 1016, so this length check
            // alone keeps all indexes in range; a null or short array returns before any byte
            // changes.
            if (data == null || data.Length < 1016) return;
            Chip_CFD325S_Pro.SupportFrequency2_1.Chip_CFD325S_Caculator caculator =
                new Chip_CFD325S_Pro.SupportFrequency2_1.Chip_CFD325S_Caculator();
            int shiftUnitPerScan = (int)caculator.GetShiftUnitPerScan(receiverCard);
            // Math.Max keeps the divisor at 1 or more, so a GclkUnitCycle of zero makes U3 the
            // blank time itself rather than a division by zero.
            uint gclkUnitCycle_uc0 = Math.Max(1U, (uint)receiverCard.ConstData.CapabilityParam.GclkUnitCycle);
            // Integer division truncates: BlankTime 200 with a GclkUnitCycle of 8 gives 25, and
            // with 7 gives 28.
            int U3 = receiverCard.ConstData.DecodeParamCBB.BlankTime / (int)gclkUnitCycle_uc0;

            // +8..+61 zeroed card-config block
            for (int i = 8; i <= 60; i += 2) WriteU16LE(data, i, 0);

            int gclkTotalCount = (int)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            int gcntCount      = (int)receiverCard.ConstData.CapabilityParam.TotalUnitCount;
            WriteU16LE(data, 62, shiftUnitPerScan);     /* [62..63] gclk_cnt   */
            WriteU16LE(data, 64, gcntCount);            /* [64..65] point_cnt */
            WriteU16LE(data, 66, 0);
            WriteU16LE(data, 68, 0);
            WriteU16LE(data, 70, 0);
            WriteU16LE(data, 72, 0);
            WriteU16LE(data, 74, 0);
            WriteU16LE(data, 76, shiftUnitPerScan);     /* [76..77] gclk_cnt   */
            WriteU16LE(data, 78, shiftUnitPerScan);     /* [78..79] gclk_cnt   */
            WriteU16LE(data, 80, 0);
            WriteU16LE(data, 82, shiftUnitPerScan);     /* [82..83] gclk_cnt   */
            data[84] = 0;                                /* [84] ScanLine68HiVsyncCyc=false */
            // The 16-bit fields sit back to back, so after the single byte at 84 they start on odd
            // offsets (85, 87, and so on).
            WriteU16LE(data, 85, 0);
            WriteU16LE(data, 87, 0);
            WriteU16LE(data, 89, 0);
            WriteU16LE(data, 91, gclkTotalCount);       /* [91..92] gclk_cnt_*2n */
            WriteU16LE(data, 93, U3);                   /* [93..94] blank time in gclk unit cycles */
            WriteU16LE(data, 95, 16);                   /* [95..96] point_unit_cyc=16 */
            WriteU16LE(data, 97, 0);
            WriteU16LE(data, 99, 0);
            WriteU16LE(data, 101, 0);
            WriteU16LE(data, 103, 0);
            WriteU16LE(data, 105, U3);                  /* [105..106] blank time in gclk unit cycles */
            WriteU16LE(data, 107, 0);
            WriteU16LE(data, 109, 0);
            WriteU16LE(data, 111, gclkTotalCount);      /* [111..112] gclk_cnt_unit_extra */
            WriteU16LE(data, 113, 16);                  /* [113..114] point_unit_cyc=16 */
            WriteU16LE(data, 115, 0);
            // blank_time formula
            int repress = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper
                .GetReceiveCardValue(receiverCard, RegisterMapper.RefreshNum, ChipCommon.Interfaces.RGBType.G);
            int multiply = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper
                .GetReceiveCardValue(receiverCard, Chip_CFD325S_Pro.Utils.RegisterMapper.GclkMultiply, ChipCommon.Interfaces.RGBType.G);
            // aClk is bit 1 of the GclkMultiply value, so it is 1 for values 2 and 3 and 0 for
            // values 0 and 1.
            int aClk   = (multiply >> 1) & 1;
            // Worked case with RefreshNum 1 and GclkMultiply 1: aClk is 0, baseTimes is 32 * 4 * 2
            // = 256, shift is 3 - 2 + 0 = 1, pointTerms is 2, and rawBlank is 258. With both at 0:
            // baseTimes is 32 * 8 * 4 = 1024, shift is 3, and rawBlank is 1032.
            int baseTimes = 32 * (1 << (3 - repress)) * (1 << (2 - multiply));
            int shift  = 3 - 2 * multiply + aClk;
            // A negative shift drops the second term instead of shifting by a negative count; with
            // GclkMultiply 2, shift is 3 - 4 + 1 = 0, so the term is 1.
            int pointTerms = (shift >= 0) ? (1 << shift) : 0;
            int rawBlank = baseTimes + pointTerms;
            WriteU16LE(data, 117, rawBlank);            /* [117..118] blank_time */
            WriteU16LE(data, 119, 16);                  /* [119..120] point_unit_cyc=16 */
            WriteU16LE(data, 121, 0);

            data[123] = 0x04;                            /* [123] lat_power */
            data[128] = 0xFF;                            /* [128] start_lat_15_8 */
            WriteU16LE(data, 129, 315);                  /* [129..130] gclk_unit_cnt_on_1st_rising */

            data[134] = 0x01;                            /* [134] fug_cav_cyc */
            data[132] = 0x03;
            data[140] = 0x07;                            /* [140] gclk_output_way=7 */

            var cap13yds = receiverCard.ConstData.CapabilityParam;
            data[133] = (byte)(cap13yds.DclkUnitCycle);                            /* [133] dclk_unit_80ns        */
            data[135] = (byte)(cap13yds.DclkHigh);                               /* [135] dclk_high             */
            // Phase and low time take two bytes each, low byte first, while the unit cycle and
            // high values take one byte each.
            data[136] = (byte)(cap13yds.DclkPhase);                              /* [136..137] dclk_phase LE    */
            data[137] = (byte)(cap13yds.DclkPhase >> 8);
            // The low time is the unit cycle minus the phase, set to 0 when the phase is not
            // smaller: unit 10 with phase 4 gives 6, and phase 12 gives 0.
            uint dclkLow13yds = (cap13yds.DclkUnitCycle > cap13yds.DclkPhase) ? (uint)(cap13yds.DclkUnitCycle - cap13yds.DclkPhase) : 0;
            data[138] = (byte)dclkLow13yds;                                       /* [138..139] dclk_low  LE     */
            data[139] = (byte)(dclkLow13yds >> 8);

            data[159] = (byte)(cap13yds.GclkUnitCycle);                            /* [159] gclk_unit_80ns         */
            data[160] = (byte)(cap13yds.GclkHigh);                               /* [160] gclk_high              */
            data[161] = (byte)(cap13yds.GclkPhase);                              /* [161] gclk_phase */
            // [164..165] gclk_unit_80ns_extra = 0
            data[164] = 0x00;
            data[165] = 0x00;
            // [169] main_lsync_h = 1
            data[169] = 0x01;
            // [170] main_lsync_l = 85
            data[170] = 0x55;
            // [173] trg_preprocess_cnt = 0
            data[173] = 0x00;
            data[174] = 0xE4;                           /* [174] EDID.VersionNumberRev */
            data[183] = 0x00;                           /* [183] pre_R_2H_extra */
            data[217] = 1;                              /* [217] fu60_hz_enable = 1 */
            data[218] = 0;                              /* [218] cfg_pow2_point_cnt = 0 */
            data[219] = 0;                              /* [219] duplicate_num = 0 */
            data[220] = 0;                              /* [220] cfg_spi_out_b1_swap = 0 */
            data[229] = 0x00;
            data[230] = 0x26;                           /* 38 */
            data[231] = 0x04;
        }

        /// <summary>
        /// Copies the chip register groups, enables bad-point removal and clears the VRed value of the first four groups.
        /// Returns null when fewer than four register groups are present.
        /// </summary>
        public static Nova.DMLayer.Object.RegValue.RegValueGroup[] SetBadPointRegisters(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Four groups are required because the loop below clears VRed in groups 0 to 3 and
            // RemoveBadPoint sends four 8-byte slices; a null anywhere in the chain also returns
            // null.
            if (receiverCard?.ConstData?.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length < 4)
                return null;

            // The edits below are made to the array CopyRegValueGroup returns, and that array is
            // the result of this method.
            var regGroups = ChipCommon.Helper.WriteRegisterHelper.CopyRegValueGroup(
                receiverCard.ConstData.ChipRegisterGroups);

            var enableRemoveBadPoint = RegisterMapper.EnableRemoveBadPoint;
            // Sets the SYNC value of the EnableRemoveBadPoint field (register 1, bit 3) to 1.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(
                regGroups,
                ChipCommon.Interfaces.RGBType.SYNC,
                (ushort)enableRemoveBadPoint.Address,
                (byte)enableRemoveBadPoint.StartBit,
                (byte)enableRemoveBadPoint.EndBit,
                1);

            // For each of the first four groups, passes 15 and 0 as the bit range with value 0,
            // which clears the whole 16-bit VRed value; groups past index 3 keep theirs.
            for (ushort i = 0; i < 4; i++)
                ChipCommon.Helper.WriteRegisterHelper.SetSync(
                    regGroups,
                    ChipCommon.Interfaces.RGBType.VRED,
                    i, 15, 0, 0);

            return regGroups;
        }

        /// <summary>
        /// Sends the bad-point register setup of the current receiver card to the chip.
        /// </summary>
        public static void RemoveBadPoint()
        {
            // Uses the shared receiver card instance; a null card makes SetBadPointRegisters
            // return null, which ends the method with nothing sent.
            var receiverCard = Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance;

            var regGroups = SetBadPointRegisters(receiverCard);
            if (regGroups == null) return;

            byte[] bytes = RegValueGroupToBytes(regGroups);
            // SetBadPointRegisters guarantees at least four groups, so 32 bytes are present
            // whenever groups came back; bytes from any further groups are not sent.
            if (bytes == null || bytes.Length < 32) return;

            // Split into 4 groups of 8 bytes
            System.Collections.Generic.List<byte[]> groupList = new System.Collections.Generic.List<byte[]>(4);
            for (int i = 0; i < 4; i++)
            {
                byte[] g = new byte[8];
                Array.Copy(bytes, i * 8, g, 0, 8);
                groupList.Add(g);
            }

            var helper = new Nova.SelnoTor.Plugins.ChipCommon.Helper.GetBadPointHelper();
            // Each list entry holds one group's 8 bytes in RegValueGroupToBytes order (Red, Green,
            // Blue, VRed); the second argument is passed as null.
            helper.OnButtonSetConfig(groupList, null);
        }

        /// <summary>
        /// Serializes register groups into a little-endian byte stream, 8 bytes per group (Red, Green, Blue, VRed).
        /// </summary>
        public static byte[] RegValueGroupToBytes(Nova.DMLayer.Object.RegValue.RegValueGroup[] regGroups)
        {
            if (regGroups == null || regGroups.Length == 0) return null;

            // Each group takes a fixed 8-byte slot starting at i * 8, so three groups give a
            // 24-byte array.
            byte[] bytes = new byte[regGroups.Length * 8];
            for (int i = 0; i < regGroups.Length; i++)
            {
                // Each of the four values is masked to 16 bits and written low byte first: a Red
                // value of 0x1234 becomes 0x34, then 0x12.
                bytes[i * 8] = (byte)(regGroups[i].Red & 0xFF);
                bytes[i * 8 + 1] = (byte)((regGroups[i].Red & 0xFF00) >> 8);
                bytes[i * 8 + 2] = (byte)(regGroups[i].Green & 0xFF);
                bytes[i * 8 + 3] = (byte)((regGroups[i].Green & 0xFF00) >> 8);
                bytes[i * 8 + 4] = (byte)(regGroups[i].Blue & 0xFF);
                bytes[i * 8 + 5] = (byte)((regGroups[i].Blue & 0xFF00) >> 8);
                bytes[i * 8 + 6] = (byte)(regGroups[i].VRed & 0xFF);
                bytes[i * 8 + 7] = (byte)((regGroups[i].VRed & 0xFF00) >> 8);
            }
            return bytes;
        }
    }
}

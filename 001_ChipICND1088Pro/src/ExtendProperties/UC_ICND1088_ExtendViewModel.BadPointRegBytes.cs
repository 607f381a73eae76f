/*
 * Builds a 376-byte buffer for one private method of this partial view model, from the entries of
 * RegisterList and the three BadPoint*CurrentGain values. The buffer is 47 eight-byte slots, and
 * each slot holds three two-byte values taken from the R, G and B of one entry, followed by two
 * zero bytes. The slots fall into three runs, each opened by fixed 0xaa pairs and closed by fixed
 * 0x55 pairs. The first run writes changed copies of several entries, including the gains split
 * over entries 19/20, 28/29 and 37/38. The middle run holds one fixed slot. The last run writes
 * many of those entries again, either with bits read earlier from the same entries or with no
 * change.
 */
#region

using ChipCommon.Interfaces;
using GalaSoft.MvvmLight;
using Nova.SelnoTor.Plugins.ChipCommon;

#endregion

namespace Chip_ICND1088_Pro.ExtendProperties
{
    public partial class UC_ICND1088_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain, IChipPointDetect
    {
        #region currentGain

        /// <summary>
        /// Returns a new array in which slot n starts at index n * 8. Each slot holds, in order,
        /// the changed or plain byte and the GetBitsValue(0x0f, 8) byte for R, then for G, then for
        /// B of one RegisterList entry. Every one of the 47 slots is filled, and a slot's place
        /// comes from its index alone, not from the order of the statements. Indexes 0 through 46
        /// of RegisterList are read, so that list must have at least 47 entries. The gain
        /// properties are read as they stand at the time of the call.
        /// </summary>
        private byte[] GetRemoveBadRegsBytes()
        {
            // A new byte[] starts all zero, which is what leaves bytes 6 and 7 of every slot at
            // 0x00. 376 = 47 * 8, so slot 46 covers indexes 368 to 375 and its last two bytes stay
            // zero like the rest.
            byte[] _badPointReg = new byte[376];
            // Slot 0 holds 0xaa, 0x00 three times, and slot 1 (index 8) holds 0xaa, 0x01 three
            // times. The same two slots come back at 23-24 and 28-29, each time opening a run.
            _badPointReg[0] = 0xaa;
            _badPointReg[1] = 0x00;
            _badPointReg[2] = 0xaa;
            _badPointReg[3] = 0x00;
            _badPointReg[4] = 0xaa;
            _badPointReg[5] = 0x00;

            // Slot 1 differs from slot 0 only in the second byte of each pair, 0x01 instead of
            // 0x00.
            _badPointReg[8] = 0xaa;
            _badPointReg[9] = 0x01;
            _badPointReg[10] = 0xaa;
            _badPointReg[11] = 0x01;
            _badPointReg[12] = 0xaa;
            _badPointReg[13] = 0x01;


            // Slot 2 (index 16) takes entry 11 with SetBitsValue(4, 2, 0x07) applied to the value
            // from GetBitsValue(0x0f, 0). The (byte) cast keeps only the low eight bits of that
            // result. Entry 11 appears nowhere else in the array, so no later slot writes it
            // again.
            byte BadBlockPoint_Rbits0_3 = (byte)RegisterList[11].R.GetBitsValue(0x0f, 0).SetBitsValue(4, 2, 0x07);
            byte BadBlockPoint_Gbits0_3 = (byte)RegisterList[11].G.GetBitsValue(0x0f, 0).SetBitsValue(4, 2, 0x07);
            byte BadBlockPoint_Bbits0_3 = (byte)RegisterList[11].B.GetBitsValue(0x0f, 0).SetBitsValue(4, 2, 0x07);

            // Within each slot only the first byte of each pair carries a change. The byte beside
            // it is GetBitsValue(0x0f, 8) of the same member, passed through as read.
            _badPointReg[16] = BadBlockPoint_Rbits0_3;
            _badPointReg[17] = (byte)RegisterList[11].R.GetBitsValue(0x0f, 8);
            _badPointReg[18] = BadBlockPoint_Gbits0_3;
            _badPointReg[19] = (byte)RegisterList[11].G.GetBitsValue(0x0f, 8);
            _badPointReg[20] = BadBlockPoint_Bbits0_3;
            _badPointReg[21] = (byte)RegisterList[11].B.GetBitsValue(0x0f, 8);


            // Slots 3, 4 and 5 (indexes 24, 32, 40) apply SetBitsValue(2, 2, 0x00) to entries 21,
            // 30 and 39 in that order. Like entry 11, none of these three entries is written again
            // later in the array.
            byte BadBlockPoint_RX_end = (byte)RegisterList[21].R.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);
            byte BadBlockPoint_GX_end = (byte)RegisterList[21].G.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);
            byte BadBlockPoint_BX_end = (byte)RegisterList[21].B.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);

            _badPointReg[24] = BadBlockPoint_RX_end;
            _badPointReg[25] = (byte)RegisterList[21].R.GetBitsValue(0x0f, 8);
            _badPointReg[26] = BadBlockPoint_GX_end;
            _badPointReg[27] = (byte)RegisterList[21].G.GetBitsValue(0x0f, 8);
            _badPointReg[28] = BadBlockPoint_BX_end;
            _badPointReg[29] = (byte)RegisterList[21].B.GetBitsValue(0x0f, 8);

            // Slot 4 (index 32) repeats the slot 3 pattern for entry 30.
            byte BadBlockPoint_RX_start = (byte)RegisterList[30].R.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);
            byte BadBlockPoint_GX_start = (byte)RegisterList[30].G.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);
            byte BadBlockPoint_BX_start = (byte)RegisterList[30].B.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);

            _badPointReg[32] = BadBlockPoint_RX_start;
            _badPointReg[33] = (byte)RegisterList[30].R.GetBitsValue(0x0f, 8);
            _badPointReg[34] = BadBlockPoint_GX_start;
            _badPointReg[35] = (byte)RegisterList[30].G.GetBitsValue(0x0f, 8);
            _badPointReg[36] = BadBlockPoint_BX_start;
            _badPointReg[37] = (byte)RegisterList[30].B.GetBitsValue(0x0f, 8);

            // Slot 5 (index 40) repeats the same pattern for entry 39.
            byte BadBlockPoint_RY_end = (byte)RegisterList[39].R.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);
            byte BadBlockPoint_GY_end = (byte)RegisterList[39].G.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);
            byte BadBlockPoint_BY_end = (byte)RegisterList[39].B.GetBitsValue(0x0f, 0).SetBitsValue(2, 2, 0x00);

            _badPointReg[40] = BadBlockPoint_RY_end;
            _badPointReg[41] = (byte)RegisterList[39].R.GetBitsValue(0x0f, 8);
            _badPointReg[42] = BadBlockPoint_GY_end;
            _badPointReg[43] = (byte)RegisterList[39].G.GetBitsValue(0x0f, 8);
            _badPointReg[44] = BadBlockPoint_BY_end;
            _badPointReg[45] = (byte)RegisterList[39].B.GetBitsValue(0x0f, 8);

            // Slots 6 and 7 (indexes 48 and 56) apply SetBitsValue(7, 6, 0x00) to entry 0 and
            // SetBitsValue(7, 0, 0x00) to entry 3. Slots 42 and 43 near the end write the same two
            // entries again from a fresh read, with no change applied.
            byte BadBlockPoint_ALLY_start = (byte)RegisterList[0].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 6, 0x00);
            byte BadBlockPoint_ALLY_start_1 = (byte)RegisterList[0].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 6, 0x00);
            byte BadBlockPoint_ALLY_start_2 = (byte)RegisterList[0].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 6, 0x00);

            _badPointReg[48] = BadBlockPoint_ALLY_start;
            _badPointReg[49] = (byte)RegisterList[0].R.GetBitsValue(0x0f, 8);
            _badPointReg[50] = BadBlockPoint_ALLY_start_1;
            _badPointReg[51] = (byte)RegisterList[0].G.GetBitsValue(0x0f, 8);
            _badPointReg[52] = BadBlockPoint_ALLY_start_2;
            _badPointReg[53] = (byte)RegisterList[0].B.GetBitsValue(0x0f, 8);

            byte BadBlockPoint_ALLY_end = (byte)RegisterList[3].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, 0x00);
            byte BadBlockPoint_ALLY_end_1 = (byte)RegisterList[3].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, 0x00);
            byte BadBlockPoint_ALLY_end_2 = (byte)RegisterList[3].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, 0x00);

            _badPointReg[56] = BadBlockPoint_ALLY_end;
            _badPointReg[57] = (byte)RegisterList[3].R.GetBitsValue(0x0f, 8);
            _badPointReg[58] = BadBlockPoint_ALLY_end_1;
            _badPointReg[59] = (byte)RegisterList[3].G.GetBitsValue(0x0f, 8);
            _badPointReg[60] = BadBlockPoint_ALLY_end_2;
            _badPointReg[61] = (byte)RegisterList[3].B.GetBitsValue(0x0f, 8);

            // Slot 8 (index 64) applies SetBitsValue(3, 3, 0x01) to entry 17, which is written
            // only here.
            byte BadPoint_SYNC_mode_1 = (byte)RegisterList[17].R.GetBitsValue(0x0f, 0).SetBitsValue(3, 3, 0x01);
            byte BadPoint_SYNC_mode_1_1 = (byte)RegisterList[17].G.GetBitsValue(0x0f, 0).SetBitsValue(3, 3, 0x01);
            byte BadPoint_SYNC_mode_1_2 = (byte)RegisterList[17].B.GetBitsValue(0x0f, 0).SetBitsValue(3, 3, 0x01);

            _badPointReg[64] = BadPoint_SYNC_mode_1;
            _badPointReg[65] = (byte)RegisterList[17].R.GetBitsValue(0x0f, 8);
            _badPointReg[66] = BadPoint_SYNC_mode_1_1;
            _badPointReg[67] = (byte)RegisterList[17].G.GetBitsValue(0x0f, 8);
            _badPointReg[68] = BadPoint_SYNC_mode_1_2;
            _badPointReg[69] = (byte)RegisterList[17].B.GetBitsValue(0x0f, 8);

            // Slot 9 (index 72 = 9 * 8) chains two changes on entry 45, SetBitsValue(0, 0, 0x01)
            // and then SetBitsValue(7, 7, 0x00). Slot 30 (index 240) later writes the opposite
            // pair, 0x00 and 0x01, to the same positions of the same entry.
            byte BadPoint_allY_fix_select = (byte)RegisterList[45].R.GetBitsValue(0x0f, 0).SetBitsValue(0, 0, 0x01).SetBitsValue(7, 7, 0x00);
            byte BadPoint_allY_fix_select_1 = (byte)RegisterList[45].G.GetBitsValue(0x0f, 0).SetBitsValue(0, 0, 0x01).SetBitsValue(7, 7, 0x00);
            byte BadPoint_allY_fix_select_2 = (byte)RegisterList[45].B.GetBitsValue(0x0f, 0).SetBitsValue(0, 0, 0x01).SetBitsValue(7, 7, 0x00);

            _badPointReg[72] = BadPoint_allY_fix_select;
            _badPointReg[73] = (byte)RegisterList[45].R.GetBitsValue(0x0f, 8);
            _badPointReg[74] = BadPoint_allY_fix_select_1;
            _badPointReg[75] = (byte)RegisterList[45].G.GetBitsValue(0x0f, 8);
            _badPointReg[76] = BadPoint_allY_fix_select_2;
            _badPointReg[77] = (byte)RegisterList[45].B.GetBitsValue(0x0f, 8);

            // Slot 10 (index 80) passes 0x03 to SetBitsValue(3, 2, ...) for entry 46. Slot 31
            // (index 248) later passes 0x00 to the same call on that entry.
            byte BadBlockPoint_Yspace = (byte)RegisterList[46].R.GetBitsValue(0x0f, 0).SetBitsValue(3, 2, 0x03);
            byte BadBlockPoint_Yspace_1 = (byte)RegisterList[46].G.GetBitsValue(0x0f, 0).SetBitsValue(3, 2, 0x03);
            byte BadBlockPoint_Yspace_2 = (byte)RegisterList[46].B.GetBitsValue(0x0f, 0).SetBitsValue(3, 2, 0x03);

            _badPointReg[80] = BadBlockPoint_Yspace;
            _badPointReg[81] = (byte)RegisterList[46].R.GetBitsValue(0x0f, 8);
            _badPointReg[82] = BadBlockPoint_Yspace_1;
            _badPointReg[83] = (byte)RegisterList[46].G.GetBitsValue(0x0f, 8);
            _badPointReg[84] = BadBlockPoint_Yspace_2;
            _badPointReg[85] = (byte)RegisterList[46].B.GetBitsValue(0x0f, 8);

            // These six values are read from R only, before any of the gain slots below are built.
            // Slots 33 to 38 later write them into R, G and B of the same entries.
            // GetBitsValue(0x06, 6) is used for entries 19, 28 and 37, and GetBitsValue(0x07, 0)
            // for entries 20, 29 and 38, to match the SetBitsValue(6, 6, ...) and SetBitsValue(7,
            // 0, ...) calls that change those entries.
            ushort BadPoint_RTH = (ushort)RegisterList[19].R.GetBitsValue(0x06, 6);
            ushort BadPoint_RIH = (ushort)RegisterList[28].R.GetBitsValue(0x06, 6);
            ushort BadPoint_RCTL = (ushort)RegisterList[37].R.GetBitsValue(0x06, 6);
            ushort BadPoint_RTL = (ushort)RegisterList[20].R.GetBitsValue(0x07, 0);
            ushort BadPoint_RIL = (ushort)RegisterList[29].R.GetBitsValue(0x07, 0);
            // BadPoint_RCTL holds the read from entry 37 and BadPoint_RCTH the read from entry 38.
            // Slots 37 and 38 use them that way round, so each value goes back to the entry it was
            // read from.
            ushort BadPoint_RCTH = (ushort)RegisterList[38].R.GetBitsValue(0x07, 0);

            // Slots 11 and 12 (indexes 88 and 96) split BadPointRCurrentGain over entries 19 and
            // 20. The value shifted right by 8 goes to SetBitsValue(6, 6, ...) on entry 19, and
            // the whole value, cast to uint, goes to SetBitsValue(7, 0, ...) on entry 20. For a
            // gain of 0x1A5, entry 19 is given 0x01 and entry 20 is given 0x1A5, and the (byte)
            // cast on each result keeps its low eight bits.
            byte BadPoint_RTH_1 = (byte)RegisterList[19].R.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, ((ushort)(BadPointRCurrentGain >> 8)));
            byte BadPoint_RTH_1_1 = (byte)RegisterList[19].G.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, ((ushort)(BadPointRCurrentGain >> 8)));
            byte BadPoint_RTH_1_2 = (byte)RegisterList[19].B.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, ((ushort)(BadPointRCurrentGain >> 8)));

            _badPointReg[88] = BadPoint_RTH_1;
            _badPointReg[89] = (byte)RegisterList[19].R.GetBitsValue(0x0f, 8);
            _badPointReg[90] = BadPoint_RTH_1_1;
            _badPointReg[91] = (byte)RegisterList[19].G.GetBitsValue(0x0f, 8);
            _badPointReg[92] = BadPoint_RTH_1_2;
            _badPointReg[93] = (byte)RegisterList[19].B.GetBitsValue(0x0f, 8);

            byte BadPoint_RTL_1 = (byte)RegisterList[20].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointRCurrentGain);
            byte BadPoint_RTL_1_1 = (byte)RegisterList[20].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointRCurrentGain);
            byte BadPoint_RTL_1_2 = (byte)RegisterList[20].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointRCurrentGain);

            _badPointReg[96] = BadPoint_RTL_1;
            _badPointReg[97] = (byte)RegisterList[20].R.GetBitsValue(0x0f, 8);
            _badPointReg[98] = BadPoint_RTL_1_1;
            _badPointReg[99] = (byte)RegisterList[20].G.GetBitsValue(0x0f, 8);
            _badPointReg[100] = BadPoint_RTL_1_2;
            _badPointReg[101] = (byte)RegisterList[20].B.GetBitsValue(0x0f, 8);

            // Slots 13 and 14 (indexes 104 and 112) make the same split for BadPointGCurrentGain,
            // on entries 28 and 29.
            byte BadPoint_RIH_1 = (byte)RegisterList[28].R.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, (ushort)(BadPointGCurrentGain >> 8));
            byte BadPoint_RIH_1_1 = (byte)RegisterList[28].G.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, (ushort)(BadPointGCurrentGain >> 8));
            byte BadPoint_RIH_1_2 = (byte)RegisterList[28].B.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, (ushort)(BadPointGCurrentGain >> 8));

            _badPointReg[104] = BadPoint_RIH_1;
            _badPointReg[105] = (byte)RegisterList[28].R.GetBitsValue(0x0f, 8);
            _badPointReg[106] = BadPoint_RIH_1_1;
            _badPointReg[107] = (byte)RegisterList[28].G.GetBitsValue(0x0f, 8);
            _badPointReg[108] = BadPoint_RIH_1_2;
            _badPointReg[109] = (byte)RegisterList[28].B.GetBitsValue(0x0f, 8);

            byte BadPoint_RIL_1 = (byte)RegisterList[29].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointGCurrentGain);
            byte BadPoint_RIL_1_1 = (byte)RegisterList[29].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointGCurrentGain);
            byte BadPoint_RIL_1_2 = (byte)RegisterList[29].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointGCurrentGain);

            _badPointReg[112] = BadPoint_RIL_1;
            _badPointReg[113] = (byte)RegisterList[29].R.GetBitsValue(0x0f, 8);
            _badPointReg[114] = BadPoint_RIL_1_1;
            _badPointReg[115] = (byte)RegisterList[29].G.GetBitsValue(0x0f, 8);
            _badPointReg[116] = BadPoint_RIL_1_2;
            _badPointReg[117] = (byte)RegisterList[29].B.GetBitsValue(0x0f, 8);

            // Slots 15 and 16 (indexes 120 and 128) make the same split for BadPointBCurrentGain,
            // on entries 37 and 38. This is the last gain write of the first run.
            byte BadPoint_RCTH_1 = (byte)RegisterList[37].R.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, (ushort)(BadPointBCurrentGain >> 8));
            byte BadPoint_RCTH_1_1 = (byte)RegisterList[37].G.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, (ushort)(BadPointBCurrentGain >> 8));
            byte BadPoint_RCTH_1_2 = (byte)RegisterList[37].B.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, (ushort)(BadPointBCurrentGain >> 8));

            _badPointReg[120] = BadPoint_RCTH_1;
            _badPointReg[121] = (byte)RegisterList[37].R.GetBitsValue(0x0f, 8);
            _badPointReg[122] = BadPoint_RCTH_1_1;
            _badPointReg[123] = (byte)RegisterList[37].G.GetBitsValue(0x0f, 8);
            _badPointReg[124] = BadPoint_RCTH_1_2;
            _badPointReg[125] = (byte)RegisterList[37].B.GetBitsValue(0x0f, 8);

            byte BadPoint_RCTL_1 = (byte)RegisterList[38].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointBCurrentGain);
            byte BadPoint_RCTL_1_1 = (byte)RegisterList[38].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointBCurrentGain);
            byte BadPoint_RCTL_1_2 = (byte)RegisterList[38].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, (uint)BadPointBCurrentGain);

            _badPointReg[128] = BadPoint_RCTL_1;
            _badPointReg[129] = (byte)RegisterList[38].R.GetBitsValue(0x0f, 8);
            _badPointReg[130] = BadPoint_RCTL_1_1;
            _badPointReg[131] = (byte)RegisterList[38].G.GetBitsValue(0x0f, 8);
            _badPointReg[132] = BadPoint_RCTL_1_2;
            _badPointReg[133] = (byte)RegisterList[38].B.GetBitsValue(0x0f, 8);

            // Entries 22, 31 and 40 each have a V member. Its GetBitsValue(0x07, 4) is copied
            // through SetBitsValue(7, 4, ...) into R, G and B of the same entry, in slots 17, 18
            // and 19 (indexes 136, 144, 152). Slots 39, 40 and 41 later write these three entries
            // straight from R, G and B, with no V bits copied in.
            ushort BadBlockPoint_V_1 = (ushort)RegisterList[22].V.GetBitsValue(0x07, 4);
            ushort BadBlockPoint_V_2 = (ushort)RegisterList[31].V.GetBitsValue(0x07, 4);
            ushort BadBlockPoint_V_3 = (ushort)RegisterList[40].V.GetBitsValue(0x07, 4);

            byte BadBlockPoint_V_1_1 = (byte)RegisterList[22].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_1);
            byte BadBlockPoint_V_1_2 = (byte)RegisterList[22].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_1);
            byte BadBlockPoint_V_1_3 = (byte)RegisterList[22].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_1);

            _badPointReg[136] = BadBlockPoint_V_1_1;
            _badPointReg[137] = (byte)RegisterList[22].R.GetBitsValue(0x0f, 8);
            _badPointReg[138] = BadBlockPoint_V_1_2;
            _badPointReg[139] = (byte)RegisterList[22].G.GetBitsValue(0x0f, 8);
            _badPointReg[140] = BadBlockPoint_V_1_3;
            _badPointReg[141] = (byte)RegisterList[22].B.GetBitsValue(0x0f, 8);

            byte BadBlockPoint_V_2_1 = (byte)RegisterList[31].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_2);
            byte BadBlockPoint_V_2_2 = (byte)RegisterList[31].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_2);
            byte BadBlockPoint_V_2_3 = (byte)RegisterList[31].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_2);

            _badPointReg[144] = BadBlockPoint_V_2_1;
            _badPointReg[145] = (byte)RegisterList[31].R.GetBitsValue(0x0f, 8);
            _badPointReg[146] = BadBlockPoint_V_2_2;
            _badPointReg[147] = (byte)RegisterList[31].G.GetBitsValue(0x0f, 8);
            _badPointReg[148] = BadBlockPoint_V_2_3;
            _badPointReg[149] = (byte)RegisterList[31].B.GetBitsValue(0x0f, 8);

            byte BadBlockPoint_V_3_1 = (byte)RegisterList[40].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_3);
            byte BadBlockPoint_V_3_2 = (byte)RegisterList[40].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_3);
            byte BadBlockPoint_V_3_3 = (byte)RegisterList[40].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 4, (uint)BadBlockPoint_V_3);

            _badPointReg[152] = BadBlockPoint_V_3_1;
            _badPointReg[153] = (byte)RegisterList[40].R.GetBitsValue(0x0f, 8);
            _badPointReg[154] = BadBlockPoint_V_3_2;
            _badPointReg[155] = (byte)RegisterList[40].G.GetBitsValue(0x0f, 8);
            _badPointReg[156] = BadBlockPoint_V_3_3;
            _badPointReg[157] = (byte)RegisterList[40].B.GetBitsValue(0x0f, 8);


            // Slot 20 (index 160) applies SetBitsValue(7, 7, 0x01) to entry 14 and is the last
            // register slot of the first run. Slot 32 (index 256) later applies 0x00 to the same
            // position.
            byte BadPoint_ALLY_SELECT_2 = (byte)RegisterList[14].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 7, 0x01);
            byte BadPoint_ALLY_SELECT_2_1 = (byte)RegisterList[14].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 7, 0x01);
            byte BadPoint_ALLY_SELECT_2_2 = (byte)RegisterList[14].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 7, 0x01);

            _badPointReg[160] = BadPoint_ALLY_SELECT_2;
            _badPointReg[161] = (byte)RegisterList[14].R.GetBitsValue(0x0f, 8);
            _badPointReg[162] = BadPoint_ALLY_SELECT_2_1;
            _badPointReg[163] = (byte)RegisterList[14].G.GetBitsValue(0x0f, 8);
            _badPointReg[164] = BadPoint_ALLY_SELECT_2_2;
            _badPointReg[165] = (byte)RegisterList[14].B.GetBitsValue(0x0f, 8);

            // Slots 21 and 22 (indexes 168 and 176) hold the fixed pairs 0x55, 0x00 and 0x55,
            // 0x01, which close the first run.
            _badPointReg[168] = 0x55;
            _badPointReg[169] = 0x00;
            _badPointReg[170] = 0x55;
            _badPointReg[171] = 0x00;
            _badPointReg[172] = 0x55;
            _badPointReg[173] = 0x00;

            _badPointReg[176] = 0x55;
            _badPointReg[177] = 0x01;
            _badPointReg[178] = 0x55;
            _badPointReg[179] = 0x01;
            _badPointReg[180] = 0x55;
            _badPointReg[181] = 0x01;

            // Slots 23 and 24 (indexes 184 and 192) repeat the opening pairs of slots 0 and 1 and
            // start the middle run.
            _badPointReg[184] = 0xaa;
            _badPointReg[185] = 0x00;
            _badPointReg[186] = 0xaa;
            _badPointReg[187] = 0x00;
            _badPointReg[188] = 0xaa;
            _badPointReg[189] = 0x00;

            _badPointReg[192] = 0xaa;
            _badPointReg[193] = 0x01;
            _badPointReg[194] = 0xaa;
            _badPointReg[195] = 0x01;
            _badPointReg[196] = 0xaa;
            _badPointReg[197] = 0x01;


            // Slot 25 (index 200) is the only slot of the middle run. It holds the fixed bytes
            // 0x1d, 0x0d for each of the three and reads no register.
            _badPointReg[200] = 0x1d;
            _badPointReg[201] = 0x0d;
            _badPointReg[202] = 0x1d;
            _badPointReg[203] = 0x0d;
            _badPointReg[204] = 0x1d;
            _badPointReg[205] = 0x0d;

            // Slots 26 and 27 (indexes 208 and 216) close the middle run with the same 0x55 pairs
            // as slots 21 and 22.
            _badPointReg[208] = 0x55;
            _badPointReg[209] = 0x00;
            _badPointReg[210] = 0x55;
            _badPointReg[211] = 0x00;
            _badPointReg[212] = 0x55;
            _badPointReg[213] = 0x00;

            _badPointReg[216] = 0x55;
            _badPointReg[217] = 0x01;
            _badPointReg[218] = 0x55;
            _badPointReg[219] = 0x01;
            _badPointReg[220] = 0x55;
            _badPointReg[221] = 0x01;

            // Slots 28 and 29 (indexes 224 and 232) open the last run.
            _badPointReg[224] = 0xaa;
            _badPointReg[225] = 0x00;
            _badPointReg[226] = 0xaa;
            _badPointReg[227] = 0x00;
            _badPointReg[228] = 0xaa;
            _badPointReg[229] = 0x00;

            _badPointReg[232] = 0xaa;
            _badPointReg[233] = 0x01;
            _badPointReg[234] = 0xaa;
            _badPointReg[235] = 0x01;
            _badPointReg[236] = 0xaa;
            _badPointReg[237] = 0x01;


            // The last run's register slots start at slot 30 (index 240) with entry 45. It gets
            // the reverse of the two changes made in slot 9.
            byte BadPoint_ALLY_fix_select_2 = (byte)RegisterList[45].R.GetBitsValue(0x0f, 0).SetBitsValue(0, 0, 0x00).SetBitsValue(7, 7, 0x01);
            byte BadPoint_ALLY_fix_select_2_1 = (byte)RegisterList[45].G.GetBitsValue(0x0f, 0).SetBitsValue(0, 0, 0x00).SetBitsValue(7, 7, 0x01);
            byte BadPoint_ALLY_fix_select_2_2 = (byte)RegisterList[45].B.GetBitsValue(0x0f, 0).SetBitsValue(0, 0, 0x00).SetBitsValue(7, 7, 0x01);

            _badPointReg[240] = BadPoint_ALLY_fix_select_2;
            _badPointReg[241] = (byte)RegisterList[45].R.GetBitsValue(0x0f, 8);
            _badPointReg[242] = BadPoint_ALLY_fix_select_2_1;
            _badPointReg[243] = (byte)RegisterList[45].G.GetBitsValue(0x0f, 8);
            _badPointReg[244] = BadPoint_ALLY_fix_select_2_2;
            _badPointReg[245] = (byte)RegisterList[45].B.GetBitsValue(0x0f, 8);

            // Slot 31 (index 248) writes entry 46 with 0x00 in the place where slot 10 put 0x03.
            byte BadBlockPoint_Yspace_reserved = (byte)RegisterList[46].R.GetBitsValue(0x0f, 0).SetBitsValue(3, 2, 0x00);
            byte BadBlockPoint_Yspace_1_reserved = (byte)RegisterList[46].G.GetBitsValue(0x0f, 0).SetBitsValue(3, 2, 0x00);
            byte BadBlockPoint_Yspace_2_reserved = (byte)RegisterList[46].B.GetBitsValue(0x0f, 0).SetBitsValue(3, 2, 0x00);

            _badPointReg[248] = BadBlockPoint_Yspace_reserved;
            _badPointReg[249] = (byte)RegisterList[46].R.GetBitsValue(0x0f, 8);
            _badPointReg[250] = BadBlockPoint_Yspace_1_reserved;
            _badPointReg[251] = (byte)RegisterList[46].G.GetBitsValue(0x0f, 8);
            _badPointReg[252] = BadBlockPoint_Yspace_2_reserved;
            _badPointReg[253] = (byte)RegisterList[46].B.GetBitsValue(0x0f, 8);

            // This value goes to index 264, slot 33, even though it is built before slot 32 below.
            // Placement comes from the index alone, so the output has entry 14 at 256 followed by
            // entry 19 at 264. It passes BadPoint_RTH, read from entry 19's R before the gain
            // slots, where slot 11 passed the shifted BadPointRCurrentGain.
            byte BadPoint_RTH_2 = (byte)RegisterList[19].R.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RTH);
            byte BadPoint_RTH_2_1 = (byte)RegisterList[19].G.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RTH);
            byte BadPoint_RTH_2_2 = (byte)RegisterList[19].B.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RTH);

            _badPointReg[264] = BadPoint_RTH_2;
            _badPointReg[265] = (byte)RegisterList[19].R.GetBitsValue(0x0f, 8);
            _badPointReg[266] = BadPoint_RTH_2_1;
            _badPointReg[267] = (byte)RegisterList[19].G.GetBitsValue(0x0f, 8);
            _badPointReg[268] = BadPoint_RTH_2_2;
            _badPointReg[269] = (byte)RegisterList[19].B.GetBitsValue(0x0f, 8);

            // Slot 32 (index 256) applies SetBitsValue(7, 7, 0x00) to entry 14, where slot 20
            // applied 0x01.
            byte BadPoint_ALLY_SELECT_4 = (byte)RegisterList[14].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 7, 0x00);
            byte BadPoint_ALLY_SELECT_4_1 = (byte)RegisterList[14].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 7, 0x00);
            byte BadPoint_ALLY_SELECT_4_2 = (byte)RegisterList[14].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 7, 0x00);

            _badPointReg[256] = BadPoint_ALLY_SELECT_4;
            _badPointReg[257] = (byte)RegisterList[14].R.GetBitsValue(0x0f, 8);
            _badPointReg[258] = BadPoint_ALLY_SELECT_4_1;
            _badPointReg[259] = (byte)RegisterList[14].G.GetBitsValue(0x0f, 8);
            _badPointReg[260] = BadPoint_ALLY_SELECT_4_2;
            _badPointReg[261] = (byte)RegisterList[14].B.GetBitsValue(0x0f, 8);

            // Slots 34 to 38 follow the same scheme for entries 20, 28, 29, 37 and 38. Each entry
            // gets the bits captured earlier from its own R, in place of the gain bits written to
            // it in slots 12 to 16.
            byte BadPoint_RTL_2 = (byte)RegisterList[20].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RTL);
            byte BadPoint_RTL_2_1 = (byte)RegisterList[20].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RTL);
            byte BadPoint_RTL_2_2 = (byte)RegisterList[20].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RTL);

            _badPointReg[272] = BadPoint_RTL_2;
            _badPointReg[273] = (byte)RegisterList[20].R.GetBitsValue(0x0f, 8);
            _badPointReg[274] = BadPoint_RTL_2_1;
            _badPointReg[275] = (byte)RegisterList[20].G.GetBitsValue(0x0f, 8);
            _badPointReg[276] = BadPoint_RTL_2_2;
            _badPointReg[277] = (byte)RegisterList[20].B.GetBitsValue(0x0f, 8);

            byte BadPoint_RIH_2 = (byte)RegisterList[28].R.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RIH);
            byte BadPoint_RIH_2_1 = (byte)RegisterList[28].G.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RIH);
            byte BadPoint_RIH_2_2 = (byte)RegisterList[28].B.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RIH);

            _badPointReg[280] = BadPoint_RIH_2;
            _badPointReg[281] = (byte)RegisterList[28].R.GetBitsValue(0x0f, 8);
            _badPointReg[282] = BadPoint_RIH_2_1;
            _badPointReg[283] = (byte)RegisterList[28].G.GetBitsValue(0x0f, 8);
            _badPointReg[284] = BadPoint_RIH_2_2;
            _badPointReg[285] = (byte)RegisterList[28].B.GetBitsValue(0x0f, 8);

            byte BadPoint_RIL_2 = (byte)RegisterList[29].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RIL);
            byte BadPoint_RIL_2_1 = (byte)RegisterList[29].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RIL);
            byte BadPoint_RIL_2_2 = (byte)RegisterList[29].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RIL);

            _badPointReg[288] = BadPoint_RIL_2;
            _badPointReg[289] = (byte)RegisterList[29].R.GetBitsValue(0x0f, 8);
            _badPointReg[290] = BadPoint_RIL_2_1;
            _badPointReg[291] = (byte)RegisterList[29].G.GetBitsValue(0x0f, 8);
            _badPointReg[292] = BadPoint_RIL_2_2;
            _badPointReg[293] = (byte)RegisterList[29].B.GetBitsValue(0x0f, 8);

            // Entry 37 is given BadPoint_RCTL, the value read from entry 37. Entry 38 below gets
            // BadPoint_RCTH, the value read from entry 38.
            byte BadPoint_RCTH_2 = (byte)RegisterList[37].R.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RCTL);
            byte BadPoint_RCTH_2_1 = (byte)RegisterList[37].G.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RCTL);
            byte BadPoint_RCTH_2_2 = (byte)RegisterList[37].B.GetBitsValue(0x0f, 0).SetBitsValue(6, 6, BadPoint_RCTL);

            _badPointReg[296] = BadPoint_RCTH_2;
            _badPointReg[297] = (byte)RegisterList[37].R.GetBitsValue(0x0f, 8);
            _badPointReg[298] = BadPoint_RCTH_2_1;
            _badPointReg[299] = (byte)RegisterList[37].G.GetBitsValue(0x0f, 8);
            _badPointReg[300] = BadPoint_RCTH_2_2;
            _badPointReg[301] = (byte)RegisterList[37].B.GetBitsValue(0x0f, 8);

            byte BadPoint_RCTL_2 = (byte)RegisterList[38].R.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RCTH);
            byte BadPoint_RCTL_2_1 = (byte)RegisterList[38].G.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RCTH);
            byte BadPoint_RCTL_2_2 = (byte)RegisterList[38].B.GetBitsValue(0x0f, 0).SetBitsValue(7, 0, BadPoint_RCTH);

            _badPointReg[304] = BadPoint_RCTL_2;
            _badPointReg[305] = (byte)RegisterList[38].R.GetBitsValue(0x0f, 8);
            _badPointReg[306] = BadPoint_RCTL_2_1;
            _badPointReg[307] = (byte)RegisterList[38].G.GetBitsValue(0x0f, 8);
            _badPointReg[308] = BadPoint_RCTL_2_2;
            _badPointReg[309] = (byte)RegisterList[38].B.GetBitsValue(0x0f, 8);

            // Slots 39, 40 and 41 (indexes 312, 320, 328) write entries 22, 31 and 40 with no
            // change. They are the counterpart of slots 17 to 19, where V bits were copied in.
            byte RtYspace = (byte)RegisterList[22].R.GetBitsValue(0x0f, 0);
            byte RtYspace_1 = (byte)RegisterList[22].G.GetBitsValue(0x0f, 0);
            byte RtYspace_2 = (byte)RegisterList[22].B.GetBitsValue(0x0f, 0);

            _badPointReg[312] = RtYspace;
            _badPointReg[313] = (byte)RegisterList[22].R.GetBitsValue(0x0f, 8);
            _badPointReg[314] = RtYspace_1;
            _badPointReg[315] = (byte)RegisterList[22].G.GetBitsValue(0x0f, 8);
            _badPointReg[316] = RtYspace_2;
            _badPointReg[317] = (byte)RegisterList[22].B.GetBitsValue(0x0f, 8);

            byte IhYspace = (byte)RegisterList[31].R.GetBitsValue(0x0f, 0);
            byte IhYspace_1 = (byte)RegisterList[31].G.GetBitsValue(0x0f, 0);
            byte IhYspace_2 = (byte)RegisterList[31].B.GetBitsValue(0x0f, 0);

            _badPointReg[320] = IhYspace;
            _badPointReg[321] = (byte)RegisterList[31].R.GetBitsValue(0x0f, 8);
            _badPointReg[322] = IhYspace_1;
            _badPointReg[323] = (byte)RegisterList[31].G.GetBitsValue(0x0f, 8);
            _badPointReg[324] = IhYspace_2;
            _badPointReg[325] = (byte)RegisterList[31].B.GetBitsValue(0x0f, 8);

            byte ClYspace = (byte)RegisterList[40].R.GetBitsValue(0x0f, 0);
            byte ClYspace_1 = (byte)RegisterList[40].G.GetBitsValue(0x0f, 0);
            byte ClYspace_2 = (byte)RegisterList[40].B.GetBitsValue(0x0f, 0);

            _badPointReg[328] = ClYspace;
            _badPointReg[329] = (byte)RegisterList[40].R.GetBitsValue(0x0f, 8);
            _badPointReg[330] = ClYspace_1;
            _badPointReg[331] = (byte)RegisterList[40].G.GetBitsValue(0x0f, 8);
            _badPointReg[332] = ClYspace_2;
            _badPointReg[333] = (byte)RegisterList[40].B.GetBitsValue(0x0f, 8);


            // Slots 42 and 43 (indexes 336 and 344) write entries 0 and 3 with no change. They are
            // the counterpart of slots 6 and 7.
            byte BadBlockPoint_ALLY_start_dark = (byte)RegisterList[0].R.GetBitsValue(0x0f, 0);
            byte BadBlockPoint_ALLY_start_dark_1 = (byte)RegisterList[0].G.GetBitsValue(0x0f, 0);
            byte BadBlockPoint_ALLY_start_dark_2 = (byte)RegisterList[0].B.GetBitsValue(0x0f, 0);

            _badPointReg[336] = BadBlockPoint_ALLY_start_dark;
            _badPointReg[337] = (byte)RegisterList[0].R.GetBitsValue(0x0f, 8);
            _badPointReg[338] = BadBlockPoint_ALLY_start_dark_1;
            _badPointReg[339] = (byte)RegisterList[0].G.GetBitsValue(0x0f, 8);
            _badPointReg[340] = BadBlockPoint_ALLY_start_dark_2;
            _badPointReg[341] = (byte)RegisterList[0].B.GetBitsValue(0x0f, 8);

            byte BadBlockPoint_ALLY_end_dark = (byte)RegisterList[3].R.GetBitsValue(0x0f, 0);
            byte BadBlockPoint_ALLY_end_dark_1 = (byte)RegisterList[3].G.GetBitsValue(0x0f, 0);
            byte BadBlockPoint_ALLY_end_dark_2 = (byte)RegisterList[3].B.GetBitsValue(0x0f, 0);

            _badPointReg[344] = BadBlockPoint_ALLY_end_dark;
            _badPointReg[345] = (byte)RegisterList[3].R.GetBitsValue(0x0f, 8);
            _badPointReg[346] = BadBlockPoint_ALLY_end_dark_1;
            _badPointReg[347] = (byte)RegisterList[3].G.GetBitsValue(0x0f, 8);
            _badPointReg[348] = BadBlockPoint_ALLY_end_dark_2;
            _badPointReg[349] = (byte)RegisterList[3].B.GetBitsValue(0x0f, 8);

            // Slot 44 (index 352) is a fixed slot, 0x02 then 0x0d for each of the three. It comes
            // after the register writes of the last run and reads no register.
            _badPointReg[352] = 0x02;
            _badPointReg[353] = 0x0d;
            _badPointReg[354] = 0x02;
            _badPointReg[355] = 0x0d;
            _badPointReg[356] = 0x02;
            _badPointReg[357] = 0x0d;

            // Slots 45 and 46 (indexes 360 and 368) are the closing 0x55 pairs of the last run,
            // and slot 46 is the final slot written.
            _badPointReg[360] = 0x55;
            _badPointReg[361] = 0x00;
            _badPointReg[362] = 0x55;
            _badPointReg[363] = 0x00;
            _badPointReg[364] = 0x55;
            _badPointReg[365] = 0x00;

            _badPointReg[368] = 0x55;
            _badPointReg[369] = 0x01;
            _badPointReg[370] = 0x55;
            _badPointReg[371] = 0x01;
            _badPointReg[372] = 0x55;
            _badPointReg[373] = 0x01;



            // The array is built new on every call and holds byte values only, so a caller may
            // change or keep it without touching RegisterList.
            return _badPointReg;
        }
        #endregion
    }
}

/*
 * Works on the chip register values held by a receiver card, mostly in place on its ConstData
 * arrays. Every register edit goes through SetSync, which writes a bit range into the Red, Green,
 * Blue or VRed word of one group. IReplacecbbData fills fixed offsets of a caller's byte block
 * from card parameters and register fields. SetBadPointRegiser rebuilds the bad-point group array
 * from other groups, and RevertReceiverTolist packs that array into eight-byte records. The
 * consistency and fix routines treat group n (Red), n+31 (Green) and n+62 (Blue) as one setting,
 * and most copy or clamp the Red value into the other two; EnsureFileParameterConsistency runs six
 * of these passes in a fixed order.
 */
using System;
using System.Collections.Generic;
using Common.Log;
using ChipCommon.Interfaces;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_DP3375S_Pro
{
    /// <summary>
    /// Stateless: every method reads or changes only the objects passed in, so a card's register
    /// arrays change as soon as a method returns.
    /// </summary>
    internal static class ChipHelper
    {
        /// <summary>
        /// Writes value into the bit range startBit down to endBit of one channel word of
        /// receiver[index], keeping the other bits through UIntOperation.SetBitsValue. startBit is
        /// the high bit, as in 15,0 for a full 16-bit word or 7,7 for one bit. An index past the
        /// array end throws IndexOutOfRangeException.
        /// </summary>
        public static void SetSync(RegValueGroup[] receiver, RGBType rGBType, ushort index, byte startBit, byte endBit, uint value)
        {
            // Any RGBType not listed below matches no case and leaves the group unchanged.
            switch (rGBType)
            {
                case RGBType.Red:
                    receiver[index].Red = (uint)UIntOperation.SetBitsValue(receiver[index].Red, startBit, endBit, value);
                    break;
                case RGBType.Green:
                    receiver[index].Green = (uint)UIntOperation.SetBitsValue(receiver[index].Green, startBit, endBit, value);
                    break;
                case RGBType.Blue:
                    receiver[index].Blue = (uint)UIntOperation.SetBitsValue(receiver[index].Blue, startBit, endBit, value);
                    break;
                case RGBType.VRed:
                    receiver[index].VRed = (uint)UIntOperation.SetBitsValue(receiver[index].VRed, startBit, endBit, value);
                    break;
                // AllAge writes the same bits into Red, Green and Blue but not into VRed.
                case RGBType.AllAge:
                    receiver[index].Red = (uint)UIntOperation.SetBitsValue(receiver[index].Red, startBit, endBit, value);
                    receiver[index].Green = (uint)UIntOperation.SetBitsValue(receiver[index].Green, startBit, endBit, value);
                    receiver[index].Blue = (uint)UIntOperation.SetBitsValue(receiver[index].Blue, startBit, endBit, value);
                    break;
            }
        }

        /// <summary>
        /// Fills fixed offsets of data from the card's capability, decode and register values and
        /// leaves every other byte as the caller supplied it. Each 16-bit value is written low byte
        /// first; for example 0x01F4 becomes 0xF4 then 0x01.
        /// </summary>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard, int K_ROW_EDGE)
        {
            // A null or short buffer is left unchanged, with no error and no exception, so a
            // caller cannot tell from this method whether anything was written.
            if (data == null || data.Length < 1016)
            {
                return;
            }

            // Bit 6 of register group 24's Red word picks the base byte: 1 gives 0x1F, any other
            // value gives 0x5D.
            byte rowEdge = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[24].Red, 6, 6) == 1 ? (byte)0x1F : (byte)0x5D;
            // Zero or a negative K_ROW_EDGE keeps the base byte as it is.
            if (K_ROW_EDGE > 0)
            {
                // Only the low four bits of K_ROW_EDGE are ORed in. With base 0x5D and K_ROW_EDGE
                // 2 the byte becomes 0x5F; with base 0x1F the low nibble is already 0xF, so any
                // K_ROW_EDGE still gives 0x1F.
                rowEdge = (byte)(rowEdge | (K_ROW_EDGE & 0x0F));
            }

            // Offset 123 later copies this byte, so this write has to happen before that line.
            data[56] = rowEdge;

            // The same 16-bit ShiftUnitCount is written at offsets 62–63 and 76–77.
            data[62] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount & 0xFF);
            data[63] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8) & 0xFF);

            // Integer division, so the remainder is dropped and a zero DclkUnitCycle throws
            // DivideByZeroException. For example, BlankTime 2000 and DclkUnitCycle 8 give 250,
            // stored as 0xFA, 0x00.
            var blankTimeDclk = receiverCard.ConstData.DecodeParamCBB.BlankTime /
                                (long)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            // Only bits 0–15 of the quotient are kept; the same two bytes are repeated at offsets
            // 93–94 and 105–106.
            data[64] = (byte)(blankTimeDclk & 0xFF);
            data[65] = (byte)((blankTimeDclk >> 8) & 0xFF);

            data[76] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount & 0xFF);
            data[77] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8) & 0xFF);

            // A zero in bits 15..14 of group 11's VRed word gives 0x08, and any other value gives
            // 0x04. The same field sets brightMode4 below.
            data[84] = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 0 ? (byte)0x08 : (byte)0x04;

            data[91] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan & 0xFF);
            data[92] = (byte)((receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8) & 0xFF);

            data[93] = (byte)(blankTimeDclk & 0xFF);
            data[94] = (byte)((blankTimeDclk >> 8) & 0xFF);

            data[105] = (byte)(blankTimeDclk & 0xFF);
            data[106] = (byte)((blankTimeDclk >> 8) & 0xFF);

            data[111] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan & 0xFF);
            data[112] = (byte)((receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8) & 0xFF);

            // Copies the row-edge byte, including any K_ROW_EDGE bits ORed in above.
            data[123] = data[56];

            data[134] = 0x01;

            // Stores DclkUnitCycle minus DclkPhase as two bytes, low first. For example 10 − 3 = 7
            // gives 0x07, 0x00.
            data[138] = (byte)(receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase);
            data[139] = (byte)((receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase) >> 8);
            data[140] = 0x07;

            data[162] = 0x00;
            data[163] = 0x00;

            data[169] = 0x01;
            data[170] = 0x55;

            byte brightMode4;
            byte performanceMode4;
            byte widthMode4;
            // Bits 7..6 of group 10's Red word choose the source of offsets 181–182. With 0 or 2
            // the card's RefNumPerVs is used; with 1 or 3 the value is built from two register
            // fields.
            if (UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Red, 7, 6) == 0 || UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Red, 7, 6) == 2)
            {
                data[181] = (byte)(receiverCard.ConstData.CapabilityParam.RefNumPerVs & 0xFF);
                data[182] = (byte)((receiverCard.ConstData.CapabilityParam.RefNumPerVs >> 8) & 0xFF);
            }
            else
            {
                // Bit 7 of group 13's Red word acts as the high part and bits 6..0 of group 1's
                // Red word as the low part of a count-minus-one.
                var shiftRegisterNumber = (ushort)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7);
                var shiftRegisterNumber1 = (ushort)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0);
                // Gives a value from 1 to 256. For example, bit 1 with low bits 31 gives 1·128 +
                // 31 + 1 = 160, written as 0xA0, 0x00.
                var refNumPerVs4 = (ushort)(shiftRegisterNumber * 128 + shiftRegisterNumber1 + 1);
                data[181] = (byte)(refNumPerVs4 & 0xFF);
                data[182] = (byte)((refNumPerVs4 >> 8) & 0xFF);
            }

            // brightMode4 ends as 0 when bits 15..14 of group 11's VRed are 0, as 2 when they are
            // 2, and as 1 when they are 1 or 3.
            brightMode4 = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 0 ? (byte)0 : (byte)1;
            brightMode4 = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 2 ? (byte)2 : brightMode4;
            // Same two-bit field as the offset-181 choice, remapped here: 0→0, 2→1, 3→2, 1→3.
            var sumRefreshPerformance4 = (byte)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Red, 7, 6);
            if (sumRefreshPerformance4 == 0)
            {
                performanceMode4 = 0;
            }
            else if (sumRefreshPerformance4 == 2)
            {
                performanceMode4 = 1;
            }
            else if (sumRefreshPerformance4 == 3)
            {
                performanceMode4 = 2;
            }
            else
            {
                performanceMode4 = 3;
            }

            // Set to zero, so the width and shift-register terms in the packed byte below add
            // nothing.
            var shiftRegisterNumber8 = 0;
            widthMode4 = (byte)shiftRegisterNumber8;
            // Packs performanceMode4 into bits 5..4 and brightMode4 into bits 1..0. For example,
            // performance 2 and bright 2 give 0x20 + 0x02 = 0x22.
            data[183] = (byte)((widthMode4 << 7) + (shiftRegisterNumber8 << 6) + (performanceMode4 << 4) + brightMode4);
            // Bit 3 is always set, so the example above becomes 0x2A.
            data[183] = (byte)(data[183] | 0x08);

            data[218] = 0x14;
            data[219] = 0x04;
        }

        /// <summary>
        /// Turns each bad-point group into one eight-byte record in array order: Red, Green and
        /// Blue as low byte then high byte, then two zero bytes. Only bits 0–15 of each word are
        /// kept, and VRed is not included.
        /// </summary>
        public static List<byte[]> RevertReceiverTolist(ReceiverCard receiverCard)
        {
            var cards = new List<byte[]>();
            // A null ChipRegisterBadPoint throws here; an empty array gives an empty list.
            foreach (var regValueGroup1 in receiverCard.ConstData.ChipRegisterBadPoint)
            {
                byte[] source =
                {
                    (byte)regValueGroup1.Red, (byte)(regValueGroup1.Red >> 8), (byte)regValueGroup1.Green,
                    (byte)(regValueGroup1.Green >> 8), (byte)regValueGroup1.Blue, (byte)(regValueGroup1.Blue >> 8),
                    0x00, 0x00
                };
                cards.Add(source);
            }

            return cards;
        }


        /// <summary>
        /// Rebuilds bad-point groups 0–18 in place from other bad-point entries and from
        /// ChipRegisterGroups. Most steps write a full 16-bit word (bits 15..0) per channel.
        /// Entries that are both read and overwritten (6 and 9) are handled in an order that uses
        /// their earlier values.
        /// </summary>
        public static void SetBadPointRegiser(ReceiverCard receiverCard)
        {
            // A null card, a null array or fewer than 11 entries returns without any change.
            // Beyond this check, the code reads bad-point entries up to index 88 and
            // ChipRegisterGroups entries up to index 71.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null ||
                receiverCard.ConstData.ChipRegisterBadPoint.Length < 11)
            {
                return;
            }

            // Entry 0 becomes its own value with bit 7 set in each channel.
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 0, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[0].Red, 7, 7, 1));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 0, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[0].Green, 7, 7, 1));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 0, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[0].Blue, 7, 7, 1));

                    // Entry 1 first gets bit 7 cleared in each channel.
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 1, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[1].Red, 7, 7, 0));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 1, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[1].Green, 7, 7, 0));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 1, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[1].Blue, 7, 7, 0));

                    // Then bits 6..0 of entry 1 are lowered by 2 while bit 7 stays clear; for
                    // example, a field of 16 becomes 14.
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 1, 6, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[1].Red, 6, 0) - 2);
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 1, 6, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[1].Green, 6, 0) - 2);
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 1, 6, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[1].Blue, 6, 0) - 2);

                    // Entries 2, 3 and 4 become copies of entries 26, 57 and 88 with bit 5 set in
                    // each channel.
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 2, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[26].Red, 5, 5, 1));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 2, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[26].Green, 5, 5, 1));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 2, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[26].Blue, 5, 5, 1));

                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 3, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[57].Red, 5, 5, 1));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 3, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[57].Green, 5, 5, 1));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 3, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[57].Blue, 5, 5, 1));

                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 4, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[88].Red, 5, 5, 1));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 4, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[88].Green, 5, 5, 1));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 4, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[88].Blue, 5, 5, 1));

                    // Entry 5 is built from entry 9 with bits 7..5 set to 4. Entry 9 is
                    // overwritten further down, so this uses its earlier value.
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 5, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[9].Red, 7, 5, 4));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 5, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[9].Green, 7, 5, 4));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 5, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[9].Blue, 7, 5, 4));

                    // Saves entry 6 before it is overwritten, because entry 8 is later derived
                    // from these saved words.
                    var red = receiverCard.ConstData.ChipRegisterBadPoint[6].Red;
                    var green = receiverCard.ConstData.ChipRegisterBadPoint[6].Green;
                    var blue = receiverCard.ConstData.ChipRegisterBadPoint[6].Blue;
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 6, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[40].Red, 7, 5, 4));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 6, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[40].Green, 7, 5, 4));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 6, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[40].Blue, 7, 5, 4));

                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 7, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[71].Red, 7, 5, 4));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 7, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[71].Green, 7, 5, 4));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 7, 15, 0,
                        UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[71].Blue, 7, 5, 4));

                    // Entry 8's low byte becomes the saved entry-6 low byte shifted right by two.
                    // For example, 0xC8 becomes 0x32.
                    receiverCard.ConstData.ChipRegisterBadPoint[8].Red = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[8].Red, 7, 0,
                        UIntOperation.GetBitsValue(red, 7, 0) >> 2);
                    receiverCard.ConstData.ChipRegisterBadPoint[8].Green = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[8].Green, 7, 0,
                        UIntOperation.GetBitsValue(green, 7, 0) >> 2);
                    receiverCard.ConstData.ChipRegisterBadPoint[8].Blue = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[8].Blue, 7, 0,
                        UIntOperation.GetBitsValue(blue, 7, 0) >> 2);

                    // Entry 8's high byte becomes the saved entry-6 high byte, so a saved 0x12C8
                    // yields 0x1232 in bits 15..0.
                    receiverCard.ConstData.ChipRegisterBadPoint[8].Red = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[8].Red, 15, 8,
                        UIntOperation.GetBitsValue(red, 15, 8));
                    receiverCard.ConstData.ChipRegisterBadPoint[8].Green = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[8].Green, 15, 8,
                        UIntOperation.GetBitsValue(green, 15, 8));
                    receiverCard.ConstData.ChipRegisterBadPoint[8].Blue = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[8].Blue, 15, 8,
                        UIntOperation.GetBitsValue(blue, 15, 8));

                    // Entry 9 gets its low byte from bad-point entry 37, shifted right by two.
                    receiverCard.ConstData.ChipRegisterBadPoint[9].Red = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[9].Red, 7, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[37].Red, 7, 0) >> 2);
                    receiverCard.ConstData.ChipRegisterBadPoint[9].Green = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[9].Green, 7, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[37].Green, 7, 0) >> 2);
                    receiverCard.ConstData.ChipRegisterBadPoint[9].Blue = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[9].Blue, 7, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[37].Blue, 7, 0) >> 2);
                    // Its high byte comes from ChipRegisterGroups[37], not from the bad-point
                    // array; entry 10 follows the same pattern with index 68.
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 9, 15, 8,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[37].Red, 15, 8));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 9, 15, 8,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[37].Green, 15, 8));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 9, 15, 8,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[37].Blue, 15, 8));

                    receiverCard.ConstData.ChipRegisterBadPoint[10].Red = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[10].Red, 7, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[68].Red, 7, 0) >> 2);
                    receiverCard.ConstData.ChipRegisterBadPoint[10].Green = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[10].Green, 7, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[68].Green, 7, 0) >> 2);
                    receiverCard.ConstData.ChipRegisterBadPoint[10].Blue = UIntOperation.SetBitsValue(
                        receiverCard.ConstData.ChipRegisterBadPoint[10].Blue, 7, 0,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterBadPoint[68].Blue, 7, 0) >> 2);
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 10, 15, 8,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[68].Red, 15, 8));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 10, 15, 8,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[68].Green, 15, 8));
                    SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 10, 15, 8,
                        UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[68].Blue, 15, 8));

            // Entries 11 and 12 are copies of ChipRegisterGroups[10] with bit 0 set and with bit 0
            // cleared.
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 11, 15, 0,
                UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Red, 0, 0, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 11, 15, 0,
                UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Green, 0, 0, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 11, 15, 0,
                UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Blue, 0, 0, 1));

            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 12, 15, 0,
                UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Red, 0, 0, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 12, 15, 0,
                UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Green, 0, 0, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 12, 15, 0,
                UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[10].Blue, 0, 0, 0));

            // Entries 13–18 take the full 16 bits of ChipRegisterGroups 9, 40, 71, 6, 37 and 68,
            // in that order.
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 13, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[9].Red, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 13, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[9].Green, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 13, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[9].Blue, 15, 0));

            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 14, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[40].Red, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 14, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[40].Green, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 14, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[40].Blue, 15, 0));

            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 15, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[71].Red, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 15, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[71].Green, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 15, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[71].Blue, 15, 0));

            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 16, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[6].Red, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 16, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[6].Green, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 16, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[6].Blue, 15, 0));

            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 17, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[37].Red, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 17, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[37].Green, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 17, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[37].Blue, 15, 0));

            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 18, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[68].Red, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 18, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[68].Green, 15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 18, 15, 0,
                UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[68].Blue, 15, 0));
        }

        // 赋值产生地址不一致，new一个返回
        public static RegValueGroup[] CopyRegValueGroup(RegValueGroup[] regValueGroups)
        {
            // Makes a new array of the same length and order, with each element produced by the
            // group's Clone, so replacing entries in the result leaves the input array unchanged.
            // A null array or a null element throws.
            RegValueGroup[] regValueGroups2 = new RegValueGroup[regValueGroups.Length];
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                regValueGroups2[i] = regValueGroups[i].Clone();
            }

            return regValueGroups2;
        }
        
        /// <summary>
        /// 确保文件下发后再次读取的参数一致
        /// </summary>
        /// <param name="receiverCard">接收卡对象</param>
        /// <returns>同步是否成功</returns>
        public static bool EnsureFileParameterConsistency(ReceiverCard receiverCard)
        {
            // Runs six passes in a fixed order. Each pass catches and logs its own exceptions, so
            // one failing pass does not stop the next one. As a result, true is returned whenever
            // the register array exists.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("参数同步失败：接收卡或寄存器组未初始化");
                    return false;
                }

                // The 100Hz pass runs after the general Gamma pass and can rewrite groups 43 and
                // 74 again. The coupling and resistance passes do no null or length check of their
                // own and rely on the check above.
                SyncGrayLevelParameters(receiverCard);
                SyncRefreshCountParameters(receiverCard);
                SyncGammaSmoothingParameters(receiverCard);
                Sync100HzGammaSmoothingParameters(receiverCard);
                SyncCouplingOptimizationParameters(receiverCard);
                SyncResistanceValueParameters(receiverCard);

                System.Diagnostics.Debug.WriteLine("文件下发再回读参数一致性修复完成");
                return true;
            }
            catch (Exception ex)
            {
                // Reached only by exceptions outside the individual passes; the card is left with
                // whatever changes earlier passes already made.
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(EnsureFileParameterConsistency), ex);
                return false;
            }
        }

        /// <summary>
        /// 同步灰度级数参数
        /// </summary>
        private static void SyncGrayLevelParameters(ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("灰度级数同步失败：接收卡或寄存器组未初始化");
                    return;
                }

                // Needs at least 98 groups because index 97 is read; with fewer, nothing changes
                // and only a debug message is written.
                var maxIndex = receiverCard.ConstData.ChipRegisterGroups.Length - 1;
                var requiredIndex97 = 97;
                if (maxIndex < requiredIndex97)
                {
                    System.Diagnostics.Debug.WriteLine($"灰度级数同步失败：寄存器组数量不足，当前数量={maxIndex + 1}，需要至少{requiredIndex97 + 1}个");
                    return;
                }

                // Reads the full 16-bit gray-level word from the Red channel of group 35, the
                // Green channel of group 66 and the Blue channel of group 97.
                var grayLevelR = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[35].Red, 15, 0);
                var grayLevelG = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[66].Green, 15, 0);
                var grayLevelB = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[97].Blue, 15, 0);

                // When the three values differ, all three take the largest; for example 1024, 2048
                // and 1024 all become 2048.
                var maxGrayLevel = (ushort)Math.Max(Math.Max(grayLevelR, grayLevelG), grayLevelB);
                var minGrayLevel = (ushort)Math.Min(Math.Min(grayLevelR, grayLevelG), grayLevelB);

                if (maxGrayLevel != minGrayLevel)
                {
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Red, 35, 15, 0, maxGrayLevel);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 66, 15, 0, maxGrayLevel);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 97, 15, 0, maxGrayLevel);
                    System.Diagnostics.Debug.WriteLine($"灰度级数同步：统一设置为 {maxGrayLevel}");
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(SyncGrayLevelParameters), ex);
            }
        }

        /// <summary>
        /// 同步刷新次数参数
        /// </summary>
        private static void SyncRefreshCountParameters(ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("刷新次数同步失败：接收卡或寄存器组未初始化");
                    return;
                }

                // Needs at least four groups because index 3 is read.
                if (receiverCard.ConstData.ChipRegisterGroups.Length <= 3)
                {
                    System.Diagnostics.Debug.WriteLine("刷新次数同步失败：寄存器组数量不足，需要至少4个");
                    return;
                }

                // Only group 3's Red word is checked. A value already in 1..16 leaves Green and
                // Blue as they are, even if they differ from Red.
                var refreshTime = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[3].Red, 15, 0);
                if (refreshTime < 1 || refreshTime > 16)
                {
                    // Clamps to 1..16, so 0 becomes 1 and 20 becomes 16. The result goes into Red,
                    // Green and Blue of group 3 through AllAge, which does not touch VRed.
                    var validRefreshTime = (ushort)Math.Max(1, Math.Min(16, refreshTime));
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.AllAge, 3, 15, 0, validRefreshTime);
                    System.Diagnostics.Debug.WriteLine($"刷新次数同步：从 {refreshTime} 调整为 {validRefreshTime}");
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(SyncRefreshCountParameters), ex);
            }
        }

        /// <summary>
        /// 同步Gamma平滑处理参数
        /// </summary>
        private static void SyncGammaSmoothingParameters(ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("Gamma平滑同步失败：接收卡或寄存器组未初始化");
                    return;
                }

                // Needs at least 75 groups because index 74 is read.
                var maxIndex = receiverCard.ConstData.ChipRegisterGroups.Length - 1;
                var requiredIndex74 = 74;
                if (maxIndex < requiredIndex74)
                {
                    System.Diagnostics.Debug.WriteLine($"Gamma平滑同步失败：寄存器组数量不足，当前数量={maxIndex + 1}，需要至少{requiredIndex74 + 1}个");
                    return;
                }

                // Only bits 7..0 are compared, and Red is the reference. When Green or Blue
                // differs, both get Red's byte; the high bytes are left alone.
                var gammaSmoothingR = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 7, 0);
                var gammaSmoothingG = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[43].Green, 7, 0);
                var gammaSmoothingB = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[74].Blue, 7, 0);

                if (gammaSmoothingG != gammaSmoothingR || gammaSmoothingB != gammaSmoothingR)
                {
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 43, 7, 0, gammaSmoothingR);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 74, 7, 0, gammaSmoothingR);
                    System.Diagnostics.Debug.WriteLine($"Gamma平滑同步：R={gammaSmoothingR}, G={gammaSmoothingR}, B={gammaSmoothingR}");
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(SyncGammaSmoothingParameters), ex);
            }
        }

        /// <summary>
        /// 耦合优化等级同步
        /// </summary>
        private static void SyncCouplingOptimizationParameters(ReceiverCard receiverCard)
        {
            try
            {
                // No null or length check here; a short array throws, and the exception is caught
                // and logged below.
                var couplingLevelR = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[9].Red, 5, 5);
                var couplingLevelG = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[40].Green, 5, 5);
                var couplingLevelB = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[71].Blue, 5, 5);

                // Red's bit 5 of group 9 is the value used. It is always written to all three
                // channels, which also writes Red back onto itself, whether or not the channels
                // differed.
                var couplingLevel = (ushort)couplingLevelR;

                SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Red, 9, 5, 5, couplingLevel);
                SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 40, 5, 5, couplingLevel);
                SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 71, 5, 5, couplingLevel);
                System.Diagnostics.Debug.WriteLine($"耦合优化等级同步：统一设置为 {couplingLevel}");
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(SyncCouplingOptimizationParameters), ex);
            }
        }

        /// <summary>
        /// 电阻值同步
        /// </summary>
        private static void SyncResistanceValueParameters(ReceiverCard receiverCard)
        {
            try
            {
                // Like the coupling pass, it has no length guard. Red's full 16-bit word in group
                // 15 is copied into Green of group 46 and Blue of group 77 every time.
                var resistanceValueR = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[15].Red, 15, 0);
                var resistanceValueG = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[46].Green, 15, 0);
                var resistanceValueB = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[77].Blue, 15, 0);

                // Bounds the value to 0..65535 so the ushort cast keeps it whole.
                var resistanceValue = (ushort)Math.Max(0, Math.Min(65535, resistanceValueR));

                SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Red, 15, 15, 0, resistanceValue);
                SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 46, 15, 0, resistanceValue);
                SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 77, 15, 0, resistanceValue);
                System.Diagnostics.Debug.WriteLine($"电阻值同步：统一设置为 {resistanceValue}");
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(SyncResistanceValueParameters), ex);
            }
        }

        /// <summary>
        /// 100Hz专属同步（Gamma平滑）
        /// </summary>
        private static void Sync100HzGammaSmoothingParameters(ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("100Hz Gamma平滑同步失败：接收卡或寄存器组未初始化");
                    return;
                }

                var maxIndex = receiverCard.ConstData.ChipRegisterGroups.Length - 1;
                var requiredIndex74 = 74;
                if (maxIndex < requiredIndex74)
                {
                    System.Diagnostics.Debug.WriteLine($"100Hz Gamma平滑同步失败：寄存器组数量不足，当前数量={maxIndex + 1}，需要至少{requiredIndex74 + 1}个");
                    return;
                }

                // Skips every change below, including the group 30 write, unless the refresh-rate
                // check passes.
                var is100Hz = CheckIf100HzMode(receiverCard);
                if (!is100Hz)
                {
                    System.Diagnostics.Debug.WriteLine("当前模式不是100Hz，跳过100Hz Gamma平滑同步");
                    return;
                }

                // Splits each channel word into a high byte (bits 15..8) and a low byte (bits
                // 7..0), with Red as the reference for both.
                var gammaSmoothingDataR = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 15, 8);
                var gammaSmoothingDataN = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 7, 0);
                var gammaSmoothingDataGValue = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[43].Green, 15, 8);
                var gammaSmoothingDataGN = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[43].Green, 7, 0);
                var gammaSmoothingDataBValue = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[74].Blue, 15, 8);
                var gammaSmoothingDataBN = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[74].Blue, 7, 0);

                // Bit 14, which lies inside the high byte, is read as an on/off flag for each
                // channel.
                var gammaSmoothingEnabledR = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 14, 14) == 1;
                var gammaSmoothingEnabledG = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[43].Green, 14, 14) == 1;
                var gammaSmoothingEnabledB = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[74].Blue, 14, 14) == 1;

                // Green and Blue are rewritten only if any byte of theirs differs from Red's.
                if (gammaSmoothingDataGValue != gammaSmoothingDataR || gammaSmoothingDataBValue != gammaSmoothingDataR ||
                    gammaSmoothingDataGN != gammaSmoothingDataN || gammaSmoothingDataBN != gammaSmoothingDataN)
                {
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 43, 15, 8, gammaSmoothingDataR);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 43, 7, 0, gammaSmoothingDataN);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 74, 15, 8, gammaSmoothingDataR);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 74, 7, 0, gammaSmoothingDataN);

                    // Reads the words back after the byte copies and truncates them to 16 bits;
                    // rValue is read but not written back.
                    ushort rValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[12].Red;
                    ushort gValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[43].Green;
                    ushort bValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[74].Blue;

                    // When Red's flag is on, bit 14 is ORed into Green and Blue before their full
                    // 16-bit words are written.
                    if (gammaSmoothingEnabledR)
                    {
                        gValue |= (1 << 14);
                        bValue |= (1 << 14);
                    }

                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 43, 15, 0, gValue);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 74, 15, 0, bValue);

                    System.Diagnostics.Debug.WriteLine($"100Hz Gamma平滑数据同步：R低灰={gammaSmoothingDataR}, R跳灰={gammaSmoothingDataN}");
                    System.Diagnostics.Debug.WriteLine($"100Hz Gamma平滑勾选框同步：R={gammaSmoothingEnabledR}, G={gammaSmoothingEnabledR}, B={gammaSmoothingEnabledR}");
                }

                if (is100Hz)
                {
                    var requiredIndex30 = 30;
                    if (maxIndex < requiredIndex30)
                    {
                        return;
                    }

                    // Group 30 gets 0x2000 in Red, Green and Blue on every 100Hz run, even when
                    // the bytes already matched.
                    ushort specialRegValue = 0x2000;
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.AllAge, 30, 15, 0, specialRegValue);
                    System.Diagnostics.Debug.WriteLine($"100Hz特殊寄存器配置已应用");
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(Sync100HzGammaSmoothingParameters), ex);
            }
        }

        /// <summary>
        /// 检查是否为100Hz模式
        /// </summary>
        private static bool CheckIf100HzMode(ReceiverCard receiverCard)
        {
            try
            {
                // A null CapabilityParam counts as 0, which is not in range.
                var refreshRate = receiverCard.ConstData.CapabilityParam?.RefNumPerVs ?? 0;
                // The range is inclusive: 90 and 110 count as 100Hz, 96 counts, and 120 does not.
                var is100Hz = (refreshRate >= 90 && refreshRate <= 110);
                System.Diagnostics.Debug.WriteLine($"当前刷新率: {refreshRate}, 是否为100Hz: {is100Hz}");
                return is100Hz;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(CheckIf100HzMode), ex);
                return false;
            }
        }

        /// <summary>
        /// 修复显示屏暗亮问题参数同步
        /// </summary>
        public static bool FixDisplayBrightnessIssue(ReceiverCard receiverCard, bool completeBlackout = true)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("修复显示屏暗亮失败：接收卡或寄存器组未初始化");
                    return false;
                }

                // With completeBlackout false, nothing changes and the method still returns true.
                if (completeBlackout)
                {
                    int[] colorIndices = { 5, 6, 7, 8 };
                    foreach (var index in colorIndices)
                    {
                        if (index < receiverCard.ConstData.ChipRegisterGroups.Length)
                        {
                            // The mask 0xFF7F clears bit 7 and also clears every bit above 15 in
                            // each of the Red, Green and Blue words; VRed is left alone. The
                            // length check skips indices past the end.
                            receiverCard.ConstData.ChipRegisterGroups[index].Red &= 0xFF7Fu;
                            receiverCard.ConstData.ChipRegisterGroups[index].Green &= 0xFF7Fu;
                            receiverCard.ConstData.ChipRegisterGroups[index].Blue &= 0xFF7Fu;
                        }
                    }

                    // Clears bit 7 of group 5 again, this time without a length check. An array of
                    // five or fewer groups throws here, and the method then returns false from the
                    // catch.
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.AllAge, 5, 7, 7, 0);

                    System.Diagnostics.Debug.WriteLine("显示屏暗亮修复：完全黑屏模式已启用");
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(FixDisplayBrightnessIssue), ex);
                return false;
            }
        }

        /// <summary>
        /// 修复输出拐点等级范围参数同步
        /// </summary>
        public static bool FixOutputInflectionPointRange(ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("修复输出拐点等级范围失败：接收卡或寄存器组未初始化");
                    return false;
                }

                // Fixed at 1, so every call writes the same result.
                int softwareValue = 1;

                // Maps the value to a 0..4 range by subtracting one; 1 gives 0.
                ushort validValue = (ushort)Math.Max(0, Math.Min(4, softwareValue - 1));

                // Writes that value into bits 2..0 of group 18 in Red, Green and Blue, keeping the
                // higher bits.
                SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.AllAge, 18, 2, 0, validValue);

                System.Diagnostics.Debug.WriteLine($"输出拐点等级修复：软件值{softwareValue} -> 手册值{validValue}");
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(FixOutputInflectionPointRange), ex);
                return false;
            }
        }

        /// <summary>
        /// 修复耦合优化等级联动参数同步
        /// </summary>
        public static bool FixCouplingOptimizationLinkage(ReceiverCard receiverCard, bool isThreeColorMode)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("修复耦合优化等级联动失败：接收卡或寄存器组未初始化");
                    return false;
                }

                // When isThreeColorMode is true, copies bit 5 of group 9's Red word into group 40
                // Green and group 71 Blue, the same as the coupling pass. When it is false,
                // nothing changes and true is returned.
                if (isThreeColorMode)
                {
                    var couplingLevel = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[9].Red, 5, 5);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Red, 9, 5, 5, couplingLevel);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 40, 5, 5, couplingLevel);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 71, 5, 5, couplingLevel);
                    System.Diagnostics.Debug.WriteLine($"耦合优化等级联动修复：三色模式，等级={couplingLevel}");
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(FixCouplingOptimizationLinkage), ex);
                return false;
            }
        }

        /// <summary>
        /// 修复低灰优化限制参数同步
        /// </summary>
        public static bool FixLowGrayOptimizationLimit(ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("修复低灰优化限制失败：接收卡或寄存器组未初始化");
                    return false;
                }

                // A null CapabilityParam gives 0, so any nonzero value in group 16 is lowered to
                // 0.
                uint totalGclkUnitCount = receiverCard.ConstData.CapabilityParam?.TotalGclkUintCountPerScan ?? 0;

                // Integer division by 4, and the ushort cast keeps only the low 16 bits. For
                // example, 1000 GCLK units give a limit of 250.
                ushort maxValidValue = (ushort)(totalGclkUnitCount / 4);

                uint currentValue = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[16].Red, 15, 0);

                // Only Red of group 16 is compared. When it is over the limit, the limit is
                // written into Red 16, Green 47 and Blue 78; with a limit of 250, a value of 300
                // becomes 250 in all three.
                if (currentValue > maxValidValue)
                {
                    ushort validValue = maxValidValue;
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Red, 16, 15, 0, validValue);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 47, 15, 0, validValue);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 78, 15, 0, validValue);
                    System.Diagnostics.Debug.WriteLine($"低灰优化限制修复：值{currentValue} -> {validValue} (GCLK={totalGclkUnitCount})");
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(FixLowGrayOptimizationLimit), ex);
                return false;
            }
        }

        /// <summary>
        /// 修复灰度优化等级寄存器参数同步
        /// </summary>
        public static bool FixGrayOptimizationLevelRegister(ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    System.Diagnostics.Debug.WriteLine("修复灰度优化等级寄存器失败：接收卡或寄存器组未初始化");
                    return false;
                }

                // Reads the whole 16-bit word of group 17 Red, not a single field.
                uint grayLevel = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[17].Red, 15, 0);

                // Only an exact value of 1 triggers the change; any other value leaves the groups
                // as they are.
                if (grayLevel == 1)
                {
                    // Sets bit 3 on a word equal to 1, so the result is always 0x0009. It is
                    // written into Red 17, Green 48 and Blue 79.
                    ushort validValue = (ushort)UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[17].Red, 3, 3, 1);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Red, 17, 15, 0, validValue);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Green, 48, 15, 0, validValue);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, RGBType.Blue, 79, 15, 0, validValue);
                    System.Diagnostics.Debug.WriteLine($"灰度优化等级修复：等级1时寄存器17[3]已置1");
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(nameof(ChipHelper) + "." + nameof(FixGrayOptimizationLevelRegister), ex);
                return false;
            }
        }
    }
}

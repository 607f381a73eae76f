using System;
using System.Collections.Generic;
using System.Linq;
using Common.Log;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SILayer.CommunicationProtocol;
using ScanBoardAccessor.CommonMode;
using Singleton;

namespace ScanBoardAccessor.Opration
{
    /// <summary>
    /// Builds the blocks of a scan-board send from a ReceiverCard (GetAllScanDBSendData and its
    /// parts, from ReceiverCardOperate's encoders and RunLineDataCalculateOperate's tables) and
    /// records them as packets (ScanDBSendPackageList) in ThirdGenerationScanBoardAccessorNew's
    /// lists, which ProtocolLibV3Command replays with their timings: the parameter packets in
    /// ScanBoardRecordNoSendParamsList, the big tables and the restart in BigDataNoSendParamsList.
    ///
    /// RAM table slots (RamTableCount, as ProtocolLibV3Command's SCANCBB_RAMTABLE_COUNT): four
    /// groups of six (the callers put one decoded table in slots 3, 9, 15 and 21), each
    /// 0 DCLK RAM, 1 latch RAM, 2 GCLK RAM (0x10000000, where SendFrequencyData writes slot 2),
    /// 3 chip register data that the decode chip turns into its RAM table (0x37200280, as
    /// SendFrequencyData writes slot 3), 4 the 0x0E000000 block, 5 the 0x0F000000 block (the
    /// card model keeps neither: empty); then 24 the RGB brightness and 25 the light-board
    /// flash data. The four groups hold the same tables. Slots whose address no code shows are
    /// recorded at CHOSEN addresses 0x19000000 + slot × 0x10000 (a range no code uses).
    /// </summary>
    public class ScanBoardOperate : AbstractService<ScanBoardOperate>
    {
        public const int RamTableCount = 26;

        public const int RamTableGroupSize = 6;

        /// <summary>Base of the chosen addresses of the RAM slots no code places.</summary>
        public const uint ChosenRamTableBaseAddr = 0x19000000;

        /// <summary>Restart of the card (0x01000012, as FormatPainter and the smart setting write it).</summary>
        public const uint RestartAddr = 0x01000012;

        /// <summary>Recalculation of the smart setting (0x01000013, as SetSmartModeGenerateLineTable writes it).</summary>
        public const uint RecalculateAddr = 0x01000013;

        /// <summary>Frequency V1.0 (auto refresh-rate) parameters: 0x03000800, 6144 bytes (FormatPainter).</summary>
        public const uint AutoAdjustRefreshRateAddr = 0x03000800;

        public const int AutoAdjustRefreshRateLength = 6144;

        /// <summary>OE table: 0x06000000 (SendFrequencyData).</summary>
        public const uint OETableAddr = 0x06000000;

        /// <summary>
        /// Register groups as 8 bytes each: Red, Green, Blue and VRed, 16-bit little endian (the
        /// layout ReadScanBoardParamHelper reads back from 0x1B000000 as R, G, B, V). Empty for none.
        /// </summary>
        public static byte[] ChipRegValuesToBytes(RegValueGroup[] groups)
        {
            return Nova.DMLayer.Object.RegValue.ChipRegisterOperate.ChipRegValuesToBytes(groups?.ToList());
        }

        /// <summary>The card's register groups for 0x1B000000 (ChipRegValuesToBytes); isSmart changes nothing in the layout.</summary>
        public byte[] GetRegGoups(ReceiverCard card, bool isSmart)
        {
            return ChipRegValuesToBytes(card?.ConstData?.ChipRegisterGroups);
        }

        /// <summary>The RAM table slots (see the class comment); empty without a card or modules.</summary>
        public Dictionary<int, byte[]> GetRamTable(ReceiverCard card)
        {
            var table = new Dictionary<int, byte[]>();
            if (card?.ConstData?.CabinetConstructionInfo?.ModuleInfos == null || card.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                return table;
            }
            var operate = NormalSingleton<ReceiverCardOperate>.Instance;
            var group = new byte[RamTableGroupSize][];
            group[0] = Safe(() => operate.GetDclkRam(card), "GetDclkRam");
            group[1] = Safe(() => operate.GetLatchRAM(card), "GetLatchRAM");
            group[2] = Safe(() => operate.GetGclkRAM(card), "GetGclkRAM");
            group[3] = Safe(() => operate.GetICData(card), "GetICData");
            group[4] = new byte[0];
            group[5] = new byte[0];
            for (int slot = 0; slot < RamTableGroupSize * 4; slot++)
            {
                table[slot] = group[slot % RamTableGroupSize];
            }
            table[24] = Safe(() => operate.RGBBrightnessData(card), "RGBBrightnessData");
            table[25] = Safe(() => operate.GetLightPlankFlashDataFourth(card), "GetLightPlankFlashDataFourth");
            return table;
        }

        /// <summary>Register address of a RAM slot: the code's own for slots 2-5, else the chosen one.</summary>
        public static uint GetRamTableAddr(int slot)
        {
            switch (slot)
            {
                case 2: return 0x10000000;
                case 3: return 0x37200280;
                case 4: return ThirdGenerationAddressMappingScanBoard.Scanner_2038SBlankOptimizationLevelAddr1;
                case 5: return 0x0F000000;
                default: return ChosenRamTableBaseAddr + (uint)slot * 0x10000;
            }
        }

        /// <summary>
        /// The OE table for 0x06000000: the OE timing registers of the 0x02 block info (count,
        /// decode start, row high, row start, total units), each value 16-bit little endian, in
        /// that order. Null when the card has none.
        /// </summary>
        public byte[] GetOETable(ReceiverCard card)
        {
            var info = card?.Scanboard02Info;
            if (info == null)
            {
                return null;
            }
            var values = new List<ushort>();
            foreach (var regs in new[] { info.OeTimeCntNumReg, info.OeTimeDecodeStartPosiReg, info.OeTimeRowHighNumReg, info.OeTimeRowStartPosiReg, info.OeTimeTotalUnitNumReg })
            {
                if (regs != null)
                {
                    values.AddRange(regs);
                }
            }
            if (values.Count == 0)
            {
                return null;
            }
            var data = new byte[values.Count * 2];
            for (int i = 0; i < values.Count; i++)
            {
                PutUShort(data, i * 2, values[i]);
            }
            return data;
        }

        /// <summary>
        /// The frequency V1.0 (auto refresh-rate) parameters for 0x03000800, 6144 bytes: the card
        /// model keeps no such table, so all zero (refresh-rate adaptation off). Null without a card.
        /// </summary>
        public byte[] GetAutoAdjustRefreshRateData(ReceiverCard card)
        {
            if (card == null)
            {
                return null;
            }
            return new byte[AutoAdjustRefreshRateLength];
        }

        /// <summary>
        /// The parameter blocks: with02Block the 512-byte 0x02000000 block
        /// (ReceiverCardOperate.Scanboard02Data for smart or channel-scan modules), unless
        /// ignoreAutoAdjust the frequency V1.0 parameters at 0x03000800, withOETable the OE table
        /// at 0x06000000. Empty blocks are left out.
        /// </summary>
        public List<ScanBoardGroupData> GetGroupDataList(ReceiverCard card, bool with02Block = true, bool isSmart = false, bool ignoreAutoAdjust = true, bool isChannel = false, bool withOETable = false)
        {
            var list = new List<ScanBoardGroupData>();
            if (card == null)
            {
                return list;
            }
            if (with02Block)
            {
                var data02 = Safe(() => NormalSingleton<ReceiverCardOperate>.Instance.Scanboard02Data(card, isSmart, isChannel), "Scanboard02Data");
                if (data02.Length > 0)
                {
                    list.Add(new ScanBoardGroupData { Address = ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamAddr, Data = data02 });
                }
            }
            if (!ignoreAutoAdjust)
            {
                list.Add(new ScanBoardGroupData { Address = AutoAdjustRefreshRateAddr, Data = GetAutoAdjustRefreshRateData(card) });
            }
            if (withOETable)
            {
                var oe = GetOETable(card);
                if (oe != null && oe.Length > 0)
                {
                    list.Add(new ScanBoardGroupData { Address = OETableAddr, Data = oe });
                }
            }
            return list;
        }

        /// <summary>
        /// All blocks of a send: the 0x02000000 block (and the OE table), the RAM tables, with
        /// withRegGroups the register groups, with withBigTable the module point table
        /// (0x03000000, CabinetConvertHelper's two bytes a point) and the run-line table
        /// (0x04000000, RunLineDataCalculateOperate.CalculateRunLines); the card is restarted
        /// after them when isSend and not isNCP (an NCP package is applied when loaded).
        /// </summary>
        public AllScanBoardObjectSendParam GetAllScanDBSendData(ReceiverCard card, bool isNCP, bool isSmart, bool withBigTable, bool isSend, bool withRegGroups = false, bool isChannel = false)
        {
            var param = new AllScanBoardObjectSendParam();
            if (card == null)
            {
                return param;
            }
            param.GroupDataList = GetGroupDataList(card, true, isSmart, true, isChannel, true);
            if (param.GroupDataList.Count == 0 || param.GroupDataList[0].Address != ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamAddr)
            {
                // Callers patch the 0x02000000 block in place: there always is one first.
                param.GroupDataList.Insert(0, new ScanBoardGroupData { Address = ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamAddr, Data = new byte[ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamOccupancy] });
            }
            param.RamTable = GetRamTable(card);
            param.OETable = GetOETable(card);
            if (withRegGroups)
            {
                param.RegGroups = GetRegGoups(card, isSmart);
            }
            if (withBigTable && !isSmart)
            {
                var construction = card.ConstData?.CabinetConstructionInfo;
                param.ModulePointTable = Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.ModulePointTableToBytes(construction);
                param.RunLineTable = construction == null ? null : Safe(() => NormalSingleton<RunLineDataCalculateOperate>.Instance.CalculateRunLines(construction), "CalculateRunLines");
            }
            param.IsRestart = isSend && !isNCP;
            return param;
        }

        /// <summary>
        /// Records the blocks as packets: the parameter blocks, the non-empty RAM slots and the
        /// register groups (0x1B000000) in ScanBoardRecordNoSendParamsList, followed with
        /// isRecalculate by the smart recalculation 0x01000013 (its 500 ms after-wait as the smart
        /// replay sets it); the point table, the run-line table (10 s timeout, 100 ms after) and
        /// the restart in BigDataNoSendParamsList. Both lists are cleared first unless isAppend
        /// (several modes recorded one after another). isSmart and isChannel tell how the blocks
        /// were built; nothing here depends on them.
        /// </summary>
        public void ScanDBSendPackageList(AllScanBoardObjectSendParam param, ReceiverCard card, bool isSmart, bool isAppend, bool isRecalculate, bool isNCP = false, bool isChannel = false)
        {
            var recorder = NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance;
            if (recorder.ScanBoardRecordNoSendParamsList == null || !isAppend)
            {
                recorder.ScanBoardRecordNoSendParamsList = new List<ScanBoardRecordNoSendParams>();
            }
            if (recorder.BigDataNoSendParamsList == null || !isAppend)
            {
                recorder.BigDataNoSendParamsList = new List<ScanBoardRecordNoSendParams>();
            }
            if (param == null)
            {
                return;
            }
            var records = recorder.ScanBoardRecordNoSendParamsList;
            foreach (var group in param.GroupDataList ?? new List<ScanBoardGroupData>())
            {
                Add(records, group?.Address ?? 0, group?.Data, 0, 0, 0);
            }
            if (param.RamTable != null)
            {
                foreach (var slot in param.RamTable.OrderBy(pair => pair.Key))
                {
                    Add(records, GetRamTableAddr(slot.Key), slot.Value, 0, 0, 0);
                }
            }
            Add(records, ThirdGenerationAddressMappingScanBoard.Register5359Addres, param.RegGroups, 0, 0, 0);
            if (isRecalculate)
            {
                Add(records, RecalculateAddr, new byte[1], 0, 0, 500);
            }

            var bigData = recorder.BigDataNoSendParamsList;
            Add(bigData, ThirdGenerationAddressMappingScanBoard.ModuleRunLineTableAddr, param.ModulePointTable, 0, 0, 0);
            Add(bigData, ThirdGenerationAddressMappingScanBoard.ScanBoardRunLineTableAddr, param.RunLineTable, 0, 10000, 100);
            if (param.IsRestart)
            {
                bigData.Add(new ScanBoardRecordNoSendParams { ScanBdAddr = RestartAddr, ParamsData = new byte[1], DelayMillisecond = 5000 });
            }
        }

        private static void Add(List<ScanBoardRecordNoSendParams> list, uint address, byte[] data, int delay, int timeout, int afterTimeout)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }
            list.Add(new ScanBoardRecordNoSendParams { ScanBdAddr = address, ParamsData = data, DelayMillisecond = delay, OverMillisecond = timeout, AfterOverMillisecond = afterTimeout });
        }

        private static void PutUShort(byte[] data, int offset, uint value)
        {
            data[offset] = (byte)(value & 0xFF);
            data[offset + 1] = (byte)((value >> 8) & 0xFF);
        }

        /// <summary>An encoder's bytes, or empty when it fails (a chip without its script, a card without the part).</summary>
        private static byte[] Safe(Func<byte[]> build, string name)
        {
            try
            {
                return build() ?? new byte[0];
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "ScanBoardOperate", Content = name + ": " + ex.Message, ErrLevel = ErrLevel.Warning });
                return new byte[0];
            }
        }
    }
}

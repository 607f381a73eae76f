using Nova.DMLayer.Common;

namespace Nova.DMLayer.Object.Cabinet
{
    /// <summary>
    /// Conversions between a cabinet and the receiving-card data; RecviverCardReadParam carries the
    /// raw blocks read back from a receiving card.
    /// </summary>
    public static class CabinetConvertHelper
    {
        /// <summary>Raw data blocks read from a receiving card, one array per address area.</summary>
        public class RecviverCardReadParam
        {
            /// <summary>Chip register groups (8 bytes each: R, G, B, VR little-endian words).</summary>
            public byte[] ChipRegGoupsData { get; set; }

            /// <summary>capability block, 512 bytes at 0x02000000</summary>
            public byte[] Address200Data { get; set; }

            /// <summary>768 bytes at 0x02000400</summary>
            public byte[] Address200Offset400Data { get; set; }

            /// <summary>scan CBB mode table at 0x37201280</summary>
            public byte[] Address3720ffset1280Data { get; set; }

            /// <summary>2038S blank-optimisation block at 0x0E000000</summary>
            public byte[] Address0E00Data { get; set; }

            /// <summary>software space, 512 bytes at 0x06000200</summary>
            public byte[] SoftWareSpaceData { get; set; }

            /// <summary>program version block (chip id in bytes 0-1, version in bytes 6-9)</summary>
            public byte[] ProgramVerData { get; set; }

            /// <summary>cabinet information at 0x16000000</summary>
            public byte[] CabinetInfomation { get; set; }

            /// <summary>irregular-cabinet configuration</summary>
            public byte[] IrCabinetData { get; set; }

            /// <summary>module point table, two bytes a point (0x03000000)</summary>
            public byte[] ModulePointTable { get; set; }

            /// <summary>scan-board run-line (big) table (0x04000000)</summary>
            public byte[] ScanBDPointTable { get; set; }

            /// <summary>module scan sequence, 128 bytes</summary>
            public byte[] ModuleScanSequence { get; set; }

            /// <summary>data-group swap info: bytes 183-215 of the capability block</summary>
            public byte[] GroupSwapInfoData { get; set; }

            /// <summary>auto-frequency table</summary>
            public byte[] ChipAutoAdjustRefreshData { get; set; }

            /// <summary>auto-frequency gray-extend table</summary>
            public byte[] ChipAutoAdjustRefreshGrayExtendData { get; set; }

            /// <summary>MG20 coefficient extension of the auto frequency</summary>
            public byte[] FreqSpaceExtendMGCoef { get; set; }

            /// <summary>colour adjustment (gamut) data</summary>
            public byte[] ColorGamutData { get; set; }

            /// <summary>gray-coefficient magnitudes (9 bytes)</summary>
            public byte[] Magnitude { get; set; }

            /// <summary>gray-coefficient compression factors</summary>
            public byte[] CoeffcientOfCompress { get; set; }

            /// <summary>red gray-scale coefficients (base table)</summary>
            public byte[] RPreciseGrayCoefData { get; set; }

            /// <summary>green gray-scale coefficients (base table)</summary>
            public byte[] GPreciseGrayCoefData { get; set; }

            /// <summary>blue gray-scale coefficients (base table)</summary>
            public byte[] BPreciseGrayCoefData { get; set; }

            /// <summary>red gray-scale coefficient extension (512 bytes)</summary>
            public byte[] RPreciseGrayCoefExtendData { get; set; }

            /// <summary>green gray-scale coefficient extension (512 bytes)</summary>
            public byte[] GPreciseGrayCoefExtendData { get; set; }

            /// <summary>blue gray-scale coefficient extension (512 bytes)</summary>
            public byte[] BPreciseGrayCoefExtendData { get; set; }

            /// <summary>temperature calibration</summary>
            public byte[] TempCalibrationNewData { get; set; }

            /// <summary>temperature calibration division LUT (RAM)</summary>
            public byte[] DivisionLutRAMNewData { get; set; }

            /// <summary>peak-brightness calibration gamma</summary>
            public byte[] PeakCaliGamma { get; set; }

            /// <summary>PAM table</summary>
            public byte[] PAMLUT { get; set; }

            /// <summary>red PAM table</summary>
            public byte[] PAMLUT_R { get; set; }

            /// <summary>green PAM table</summary>
            public byte[] PAMLUT_G { get; set; }

            /// <summary>blue PAM table</summary>
            public byte[] PAMLUT_B { get; set; }

            /// <summary>PWM table</summary>
            public byte[] PWMLUT { get; set; }

            /// <summary>odd PWM table</summary>
            public byte[] OddPWMLUT { get; set; }

            /// <summary>even PWM table</summary>
            public byte[] EvenPWMLUT { get; set; }

            /// <summary>LS chip PM data</summary>
            public byte[] LSChipPMData { get; set; }

            /// <summary>driver chip id: byte 12, or 0xFF + bytes 503-504</summary>
            public ushort DriverChipID { get; set; }

            /// <summary>low nibble of byte 103</summary>
            public byte DriverTypePro { get; set; }

            /// <summary>high nibble of byte 103</summary>
            public byte DecodeTypePro { get; set; }

            /// <summary>byte 15</summary>
            public byte DecodeType { get; set; }

            /// <summary>byte 130: auto-frequency table version</summary>
            public byte AutoFreVerion { get; set; }

            /// <summary>byte 27</summary>
            public ushort PhysicalDataGroupNum { get; set; }

            /// <summary>byte 34</summary>
            public ushort LogicalTotalDataGroupNum { get; set; }

            /// <summary>bytes 29-30</summary>
            public ushort TotalPointInTable { get; set; }

            /// <summary>bytes 31-32</summary>
            public ushort PointNumPerDrive { get; set; }

            /// <summary>byte 13</summary>
            public ushort ScanCount { get; set; }

            /// <summary>byte 16</summary>
            public ushort GroupNumInModule { get; set; }

            /// <summary>byte 36</summary>
            public ushort DExtendMode { get; set; }

            /// <summary>byte 21</summary>
            public byte ModuelCols { get; set; }

            /// <summary>byte 22</summary>
            public byte ModuelRows { get; set; }

            /// <summary>bytes 23-24</summary>
            public ushort CabinetWidth { get; set; }

            /// <summary>bytes 25-26</summary>
            public ushort CabinetHeight { get; set; }

            /// <summary>bit 0 of byte 33</summary>
            public bool IsIrregular { get; set; }

            /// <summary>doors of an irregular cabinet (byte 33 high nibble, byte 98 bit 0)</summary>
            public int DoorCount { get; set; }

            /// <summary>byte 251 bit 0 or bit 4</summary>
            public bool IsLargePayLoad { get; set; }

            /// <summary>whether the big table must be read</summary>
            public bool IsNeedReadScanBoardLineTable { get; set; }

            /// <summary>the driver chip's channel count</summary>
            public ushort ChipChannelCount { get; set; }

            /// <summary>how the module is driven</summary>
            public ModuleScreenDriverType ModuleScreenDriverType { get; set; }

            /// <summary>the driver chip's version</summary>
            public ChipManager.DirverChipVersion DriverChipVersion { get; set; }

            /// <summary>How the card's modules are cascaded (byte 0x1C of the 0x02 block).</summary>
            public SyveTra.GigabitSystem.Common.ModuleCascadeDiretion ModuleCasDiretion { get; set; }
        }

        /// <summary>Outputs of the driver chip the conversions of the card being read work with.</summary>
        public static int ChipChannelCount { get; set; }

        // ---- Irregular cabinets and point tables (028's card read: ProtocolLibV3ReadCommand,
        // ReceiverCardDataReadOperate). An irregular cabinet is the 0x03004000 block's XML
        // (SyveTra CustomTransform.LoadIrCabinetPropFromData), one module property per module; a
        // regular cabinet is the 0x02 capability block's one module type. The module point table
        // (0x03000000) holds two bytes a point, X then Y, 0xFF 0xFF for an empty place
        // (ModulePointTableToBytes and UpdateMoudlePointTable are each other's inverse). The
        // run-line table (0x04000000) holds one entry a scan unit, 2 bytes little endian (4 in the
        // large-payload format), the index of the module point it shows, or the pump flag.

        /// <summary>Low 16 bits of the run-line table's pump (skipped point) entry, RunLineDataCalculateOperate's PumpDataFlag 0x50FFFFFF.</summary>
        public const int PumpDataFlag = 0x50FFFFFF;

        /// <summary>The first module's point table as the card keeps it at 0x03000000 (null without points).</summary>
        public static byte[] ModulePointTableToBytes(CabinetConstruction.CabinetConstructionInfo constructionInfo)
        {
            var points = constructionInfo?.ModuleInfos != null && constructionInfo.ModuleInfos.Length > 0 ? constructionInfo.ModuleInfos[0]?.ModulePointInfos : null;
            if (points == null || points.Length == 0)
            {
                return null;
            }
            var data = new byte[points.Length * 2];
            for (int i = 0; i < points.Length; i++)
            {
                bool empty = points[i] == null || points[i].X < 0 || points[i].Y < 0;
                data[i * 2] = empty ? (byte)0xFF : (byte)points[i].X;
                data[i * 2 + 1] = empty ? (byte)0xFF : (byte)points[i].Y;
            }
            return data;
        }

        /// <summary>
        /// The cabinet of the new format (software space byte 8 = 5): the irregular cabinet of the
        /// 0x03004000 block when it holds one, else the regular cabinet of the capability block,
        /// converted into constructionInfo. False when neither gives a module.
        /// </summary>
        public static bool IrRegularCabinetToCabinet(byte[] irCabinetData, byte[] address200Data, ref CabinetConstruction.CabinetConstructionInfo constructionInfo)
        {
            SyveTra.GigabitSystem.Common.IrRegularCabinetProperty cabinet;
            if (!SyveTra.GigabitSystem.Common.CustomTransform.LoadIrCabinetPropFromData(irCabinetData, out cabinet))
            {
                cabinet = LCTRegularCabinetToIrRegular(new RecviverCardReadParam { Address200Data = address200Data });
            }
            return LCTIrRegularCabinetToCabinet(cabinet, ref constructionInfo);
        }

        /// <summary>
        /// A regular cabinet as an irregular one: one module whose property is decoded from the
        /// capability block as the card read decodes it (byte 12 the driver chip, 503-504 beyond
        /// 0xFF; byte 15 the decode type; byte 103 the decode and driver sub-types; bytes 92 and 223
        /// the RGB and serial RGB codes, 2 bits a colour) and whose point table is the module point
        /// table read. Null without a full capability block.
        /// </summary>
        public static SyveTra.GigabitSystem.Common.IrRegularCabinetProperty LCTRegularCabinetToIrRegular(RecviverCardReadParam cardReadParam)
        {
            byte[] data = cardReadParam?.Address200Data;
            if (data == null || data.Length < 512)
            {
                return null;
            }
            var property = new SyveTra.GigabitSystem.Common.LEDModuleProperty();
            int chip = data[12] < 0xFF ? data[12] : 0xFF + (data[503] | (data[504] << 8));
            property.DriverChipType = new SyveTra.GigabitSystem.Common.ChipType(chip, false);
            property.ScanType = (SyveTra.GigabitSystem.Common.ScanType)data[13];
            property.DecType = (SyveTra.GigabitSystem.Common.DecodeType)data[15];
            property.DecodeTypePro = (byte)((data[103] >> 4) & 0x0F);
            property.DriverTypePro = (byte)(data[103] & 0x0F);
            for (int i = 0; i < 4; i++)
            {
                property.RGBCode[i] = (byte)((data[92] >> (i * 2)) & 0x03);
                property.SerialRGBCode[i] = (byte)((data[223] >> (i * 2)) & 0x03);
            }
            byte[] pointTable = cardReadParam.ModulePointTable;
            if (pointTable != null && pointTable.Length > 0)
            {
                property.PointTableData = (byte[])pointTable.Clone();
                property.TotalPointInTable = pointTable.Length / 2;
            }
            var cabinet = new SyveTra.GigabitSystem.Common.IrRegularCabinetProperty();
            cabinet.ModuleListInCabinet.Add(new SyveTra.GigabitSystem.Common.IrRegularModuleInfo { ModuleProperty = property });
            return cabinet;
        }

        /// <summary>
        /// Puts an irregular cabinet's module properties into the construction: module i takes
        /// the property of cabinet module i (the last one for modules beyond the cabinet's):
        /// driver chip, sub-types, decode type, scan count, point count, geometry, data groups, codes. A
        /// construction without modules gets one per cabinet module. False without modules.
        /// </summary>
        public static bool LCTIrRegularCabinetToCabinet(SyveTra.GigabitSystem.Common.IrRegularCabinetProperty cabinet, ref CabinetConstruction.CabinetConstructionInfo constructionInfo)
        {
            if (cabinet?.ModuleListInCabinet == null || cabinet.ModuleListInCabinet.Count == 0)
            {
                return false;
            }
            if (constructionInfo == null)
            {
                constructionInfo = new CabinetConstruction.CabinetConstructionInfo();
            }
            if (constructionInfo.ModuleInfos == null || constructionInfo.ModuleInfos.Length == 0)
            {
                constructionInfo.ModuleInfos = new CabinetConstruction.ModuleInfo[cabinet.ModuleListInCabinet.Count];
            }
            for (int i = 0; i < constructionInfo.ModuleInfos.Length; i++)
            {
                var property = cabinet.ModuleListInCabinet[System.Math.Min(i, cabinet.ModuleListInCabinet.Count - 1)]?.ModuleProperty;
                if (property == null)
                {
                    continue;
                }
                var module = constructionInfo.ModuleInfos[i] ?? (constructionInfo.ModuleInfos[i] = new CabinetConstruction.ModuleInfo());
                if (property.DriverChipType != null)
                {
                    module.DriverChipType = (ushort)property.DriverChipType.ChipCode;
                }
                module.DriverTypePro = property.DriverTypePro;
                module.DecodeTypePro = property.DecodeTypePro;
                module.DecodeChipType = (ModuleDecodeType)(int)property.DecType;
                module.ScanType = (Nova.DMLayer.Common.ModuleScanType)(int)property.ScanType;
                module.TotalPointInTable = property.TotalPointInTable;
                module.PixelCols = (byte)property.ModulePixelCols;
                module.PixelRows = property.ModulePixelRows > 0 ? (byte)property.ModulePixelRows : module.PixelRows;
                if (property.DataGroup > 0)
                {
                    module.DataGroupCount = property.DataGroup;
                }
                module.DataGroupSequence = property.DataGroupSequence;
                module.RowsCtrlByDataGroup = property.RowsCtrlByDataGroup;
                module.ScanABCDCode = property.ScanABCDCode;
                module.SerialRGBCode = property.SerialRGBCode;
            }
            return true;
        }

        /// <summary>
        /// The pumped (skipped) lines of an irregular cabinet: each module takes the rows its
        /// cabinet module drives per data group (RowsCtrlByDataGroup) and the data-group order,
        /// which say which lines carry no data. Nothing without a cabinet.
        /// </summary>
        public static void OperatePumpLinesInfo(SyveTra.GigabitSystem.Common.IrRegularCabinetProperty cabinet, CabinetConstruction.CabinetConstructionInfo constructionInfo)
        {
            if (cabinet?.ModuleListInCabinet == null || cabinet.ModuleListInCabinet.Count == 0 || constructionInfo?.ModuleInfos == null)
            {
                return;
            }
            for (int i = 0; i < constructionInfo.ModuleInfos.Length && i < cabinet.ModuleListInCabinet.Count; i++)
            {
                var property = cabinet.ModuleListInCabinet[i]?.ModuleProperty;
                var module = constructionInfo.ModuleInfos[i];
                if (property == null || module == null)
                {
                    continue;
                }
                module.RowsCtrlByDataGroup = property.RowsCtrlByDataGroup;
                module.DataGroupSequence = property.DataGroupSequence;
            }
        }

        /// <summary>
        /// The module point table read (0x03000000, two bytes a point) into every module's
        /// point infos and point count; the inverse of ModulePointTableToBytes. Nothing without a table.
        /// </summary>
        public static void UpdateMoudlePointTable(RecviverCardReadParam cardReadParam, CabinetConstruction.CabinetConstructionInfo constructionInfo)
        {
            byte[] table = cardReadParam?.ModulePointTable;
            if (table == null || table.Length < 2 || constructionInfo?.ModuleInfos == null)
            {
                return;
            }
            var points = new CabinetConstruction.ModulePointInfo[table.Length / 2];
            for (int i = 0; i < points.Length; i++)
            {
                bool empty = table[i * 2] == 0xFF && table[i * 2 + 1] == 0xFF;
                points[i] = new CabinetConstruction.ModulePointInfo
                {
                    X = empty ? -1 : table[i * 2],
                    Y = empty ? -1 : table[i * 2 + 1],
                    PositionIndex = i
                };
            }
            foreach (var module in constructionInfo.ModuleInfos)
            {
                if (module == null)
                {
                    continue;
                }
                module.ModulePointInfos = points;
                module.TotalPointInTable = points.Length;
            }
        }

        /// <summary>Old format: the run-line table read (2 bytes an entry) gives each module point its scan index.</summary>
        public static void UpdateMoudlePointTableFromScanRunLine(RecviverCardReadParam cardReadParam, CabinetConstruction.CabinetConstructionInfo constructionInfo)
        {
            ScanIndexFromRunLine(cardReadParam, constructionInfo, 2);
        }

        /// <summary>New format: as UpdateMoudlePointTableFromScanRunLine, 4 bytes an entry when the cabinet uses the large payload.</summary>
        public static void UpdateMoudlePointTableFromScanRunLine_New(RecviverCardReadParam cardReadParam, CabinetConstruction.CabinetConstructionInfo constructionInfo)
        {
            ScanIndexFromRunLine(cardReadParam, constructionInfo, constructionInfo != null && constructionInfo.IsLargePayLoad ? 4 : 2);
        }

        private static void ScanIndexFromRunLine(RecviverCardReadParam cardReadParam, CabinetConstruction.CabinetConstructionInfo constructionInfo, int bytesPerEntry)
        {
            byte[] table = cardReadParam?.ScanBDPointTable;
            if (table == null || constructionInfo?.ModuleInfos == null)
            {
                return;
            }
            int pump = bytesPerEntry == 4 ? PumpDataFlag : PumpDataFlag & 0xFFFF;
            for (int entry = 0; (entry + 1) * bytesPerEntry <= table.Length; entry++)
            {
                int value = table[entry * bytesPerEntry] | (table[entry * bytesPerEntry + 1] << 8);
                if (bytesPerEntry == 4)
                {
                    value |= (table[entry * bytesPerEntry + 2] << 16) | (table[entry * bytesPerEntry + 3] << 24);
                }
                if (value == pump)
                {
                    continue;
                }
                foreach (var module in constructionInfo.ModuleInfos)
                {
                    var points = module?.ModulePointInfos;
                    if (points != null && value >= 0 && value < points.Length && points[value] != null)
                    {
                        points[value].ScanIndex = entry;
                    }
                }
            }
        }
    }
}

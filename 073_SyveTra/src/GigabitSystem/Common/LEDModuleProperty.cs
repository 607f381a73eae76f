using System;
using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// One LED module as the receiving card drives it: driver chip, scanning, decoding, colour
    /// order and the point table.
    /// </summary>
    [Serializable]
    public class LEDModuleProperty
    {
        public ChipType DriverChipType { get; set; } = ChipType.Chip_CommonBase;

        /// <summary>Scan lines (1/n scan).</summary>
        [XmlIgnore]
        public ScanType ScanType { get; set; }

        /// <summary>ScanType in the XML file as its number: a card may report scan counts ScanType has no name for.</summary>
        [XmlElement("ScanType")]
        public int ScanLineCount
        {
            get { return (int)ScanType; }
            set { ScanType = (ScanType)value; }
        }

        public DecodeType DecType { get; set; }

        /// <summary>High nibble of byte 103: decode type extension.</summary>
        public byte DecodeTypePro { get; set; }

        /// <summary>Low nibble of byte 103: driver type extension.</summary>
        public byte DriverTypePro { get; set; }

        /// <summary>Points in the module's point table (two bytes a point).</summary>
        public int TotalPointInTable { get; set; }

        /// <summary>Point table, TotalPointInTable × 2 bytes. A field: callers replace it by ref.</summary>
        public byte[] PointTableData = new byte[MaxValue.MAX_POINT_TABLE_LENGTH];

        /// <summary>Row address code of each scan line. A field: the code conversions of CustomTransform fill it by ref.</summary>
        public byte[] ScanABCDCode = new byte[MaxValue.MAX_SCAN_NEW];

        /// <summary>Row address code of each scan line in the new (adjustable sequence) format.</summary>
        public byte[] NewScanABCDCode { get; set; } = new byte[MaxValue.MAX_SCAN_NEW];

        /// <summary>Colour of each of the four data lines (two bits each). A field: the code conversions of CustomTransform fill it by ref.</summary>
        public byte[] RGBCode = new byte[4];

        /// <summary>Colour order of serial data (two bits each). A field: the code conversions of CustomTransform fill it by ref.</summary>
        public byte[] SerialRGBCode = new byte[4];

        /// <summary>Bit 15 enables the channel count in bits 14-0 (little-endian, two bytes).</summary>
        public byte[] ChannelEnableData { get; set; } = new byte[2];

        /// <summary>One bit per channel.</summary>
        public byte[] ChannelData { get; set; } = new byte[0];

        public byte MainVersion { get; set; }

        public byte BVersion { get; set; }

        public byte CVersion { get; set; }

        public DataDirectionType DataDirectType { get; set; }

        public int ModulePixelCols { get; set; }

        public int ModulePixelRows { get; set; }

        public OEPolarityType OEPolarity { get; set; }

        /// <summary>Data groups of the module.</summary>
        public int DataGroup { get; set; }

        /// <summary>Order of the data groups. A field: the code conversions of CustomTransform fill it by ref.</summary>
        public byte[] DataGroupSequence = new byte[MaxValue.MAX_SCANNER_DATAGROUP];

        /// <summary>Rows each data group drives.</summary>
        public byte[] RowsCtrlByDataGroup { get; set; } = new byte[MaxValue.MAX_SCANNER_DATAGROUP];

        /// <summary>Copies every value into des; arrays are copied, not shared.</summary>
        public void CopyTo(LEDModuleProperty des)
        {
            des.DriverChipType = DriverChipType == null ? null : new ChipType(DriverChipType.ChipCode, DriverChipType.IsCabinetToolChip);
            des.ScanType = ScanType;
            des.DecType = DecType;
            des.DecodeTypePro = DecodeTypePro;
            des.DriverTypePro = DriverTypePro;
            des.TotalPointInTable = TotalPointInTable;
            des.PointTableData = Copy(PointTableData);
            des.ScanABCDCode = Copy(ScanABCDCode);
            des.NewScanABCDCode = Copy(NewScanABCDCode);
            des.RGBCode = Copy(RGBCode);
            des.SerialRGBCode = Copy(SerialRGBCode);
            des.ChannelEnableData = Copy(ChannelEnableData);
            des.ChannelData = Copy(ChannelData);
            des.MainVersion = MainVersion;
            des.BVersion = BVersion;
            des.CVersion = CVersion;
            des.DataDirectType = DataDirectType;
            des.ModulePixelCols = ModulePixelCols;
            des.ModulePixelRows = ModulePixelRows;
            des.ScreenDriveType = ScreenDriveType;
            des.SerialColorNum = SerialColorNum;
            des.SerialDotsNumPerColor = SerialDotsNumPerColor;
            des.OEPolarity = OEPolarity;
            des.DataGroup = DataGroup;
            des.DataGroupSequence = Copy(DataGroupSequence);
            des.RowsCtrlByDataGroup = Copy(RowsCtrlByDataGroup);
        }

        internal static byte[] Copy(byte[] data)
        {
            return data == null ? null : (byte[])data.Clone();
        }
    
        /// <summary>How the module's LEDs are driven.</summary>
        public ScreenDriveType ScreenDriveType { get; set; }

        /// <summary>Colours sent one after the other on a data line (serial RGB).</summary>
        public int SerialColorNum { get; set; } = 1;

        /// <summary>LEDs of one colour sent one after the other (serial RGB).</summary>
        public byte SerialDotsNumPerColor { get; set; } = 1;
    }
}

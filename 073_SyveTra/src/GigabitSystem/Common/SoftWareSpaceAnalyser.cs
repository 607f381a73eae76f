using System;
using System.Collections.Generic;
using SyveTra.GigabitSystem.UI;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Packs and unpacks the screen block: the screens of a port with their receiving cards, the
    /// graphics (DVI) area, the redundancy type and the layout version, as the program keeps it in
    /// the sending card's software space (ScreenInfoAddr) and in a system configuration file
    /// (SystemParameterConfig.ScreenCfgInfo). The layout is the program's own (chosen), all
    /// numbers low byte first:
    /// header (HeaderLength bytes): 0-1 layout version (0: blank block, no screens), 2-3 length of
    /// the body after the header, 4-5 graphics width, 6-7 graphics height, 8 DVI port columns,
    /// 9 DVI port rows, 10-11 redundancy type, 12 screen count;
    /// per screen (ScreenHeadLength bytes): 0 LEDDisplyType, 1 VirtualModeType, 2-3 rows, 4-5
    /// columns, 6-7 receiving-card count, 8-23 the UUID (a GUID, zero for none);
    /// per receiving card (CardLength bytes): 0 sending card (byte.MaxValue: an empty place),
    /// 1 output port, 2-3 position on the port's chain, 4-5 X, 6-7 Y, 8-9 width, 10-11 height.
    /// </summary>
    public static class SoftWareSpaceAnalyser
    {
        /// <summary>Sending card: address of the screen block (chosen: no line of the repository gives one).</summary>
        public const uint ScreenInfoAddr = 0x02300000;

        /// <summary>The layout version this program writes.</summary>
        public const ushort ScreenConfigVersion = 1;

        public const int HeaderLength = 16;

        public const int ScreenHeadLength = 24;

        public const int CardLength = 12;

        /// <summary>Length of the body that follows the header, from bytes 2-3 of a header (0 for a short one).</summary>
        public static int GetBodyLength(byte[] header)
        {
            return header == null || header.Length < HeaderLength ? 0 : BitConverter.ToUInt16(header, 2);
        }

        /// <summary>
        /// Fills the graphics (DVI) area, the redundancy type, the screens and the layout version
        /// from data. A blank block (version 0) holds no screens: the list becomes empty and the
        /// result is true. No data, a block shorter than its header says or of another layout
        /// version leave graphicsDVIInfo and ledDisplayInfo as they were and answer false.
        /// </summary>
        public static bool ArrayToDviScreenInfo(byte[] data, ref GraphicsDVIPortInfo graphicsDVIInfo, out ushort redundancyType,
            ref List<ILEDDisplayInfo> ledDisplayInfo, out ushort screenConfigVersion)
        {
            redundancyType = 0;
            screenConfigVersion = 0;
            if (data == null || data.Length < HeaderLength)
            {
                return false;
            }
            ushort version = BitConverter.ToUInt16(data, 0);
            if (version == 0)
            {
                ledDisplayInfo = new List<ILEDDisplayInfo>();
                return true;
            }
            if (version != ScreenConfigVersion || data.Length < HeaderLength + GetBodyLength(data))
            {
                return false;
            }
            List<ILEDDisplayInfo> screens = new List<ILEDDisplayInfo>();
            int offset = HeaderLength;
            int end = HeaderLength + GetBodyLength(data);
            for (int i = 0; i < data[12]; i++)
            {
                if (offset + ScreenHeadLength > end)
                {
                    return false;
                }
                LEDDisplayInfo screen;
                int rows = BitConverter.ToUInt16(data, offset + 2);
                int cols = BitConverter.ToUInt16(data, offset + 4);
                switch ((LEDDisplyType)data[offset])
                {
                    case LEDDisplyType.Simple:
                        screen = new SimpleLEDDisplayInfo { ScanBdRows = rows, ScanBdCols = cols };
                        break;
                    case LEDDisplyType.Standard:
                        screen = new StandardLEDDisplayInfo { ScanBoardRows = rows, ScanBoardCols = cols };
                        break;
                    case LEDDisplyType.Complex:
                        screen = new ComplexLEDDisplayInfo();
                        break;
                    default:
                        return false;
                }
                screen.VirtualMode = (VirtualModeType)data[offset + 1];
                int cards = BitConverter.ToUInt16(data, offset + 6);
                byte[] uuid = new byte[16];
                Array.Copy(data, offset + 8, uuid, 0, 16);
                screen.UUID = new Guid(uuid) == Guid.Empty ? null : new Guid(uuid).ToString();
                offset += ScreenHeadLength;
                if (offset + cards * CardLength > end)
                {
                    return false;
                }
                for (int c = 0; c < cards; c++, offset += CardLength)
                {
                    screen.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo
                    {
                        SenderIndex = data[offset],
                        PortIndex = data[offset + 1],
                        ConnectIndex = BitConverter.ToUInt16(data, offset + 2),
                        X = BitConverter.ToUInt16(data, offset + 4),
                        Y = BitConverter.ToUInt16(data, offset + 6),
                        Width = BitConverter.ToUInt16(data, offset + 8),
                        Height = BitConverter.ToUInt16(data, offset + 10)
                    });
                }
                screens.Add(screen);
            }
            if (graphicsDVIInfo == null)
            {
                graphicsDVIInfo = new GraphicsDVIPortInfo();
            }
            graphicsDVIInfo.GraphicsWidth = BitConverter.ToUInt16(data, 4);
            graphicsDVIInfo.GraphicsHeight = BitConverter.ToUInt16(data, 6);
            graphicsDVIInfo.DviPortCols = data[8];
            graphicsDVIInfo.DviPortRows = data[9];
            redundancyType = BitConverter.ToUInt16(data, 10);
            screenConfigVersion = version;
            ledDisplayInfo = screens;
            return true;
        }

        /// <summary>Packs the screens, the graphics (DVI) area (none: zeros) and the redundancy type into the screen block.</summary>
        public static byte[] DviScreenInfoToArray(GraphicsDVIPortInfo graphicsDVIInfo, ushort redundancyType, List<ILEDDisplayInfo> ledDisplayInfo)
        {
            List<byte> body = new List<byte>();
            int count = 0;
            foreach (ILEDDisplayInfo screen in ledDisplayInfo ?? new List<ILEDDisplayInfo>())
            {
                if (screen == null)
                {
                    continue;
                }
                count++;
                SimpleLEDDisplayInfo simple = screen as SimpleLEDDisplayInfo;
                StandardLEDDisplayInfo standard = screen as StandardLEDDisplayInfo;
                body.Add((byte)screen.Type);
                body.Add((byte)screen.VirtualMode);
                body.AddRange(BitConverter.GetBytes((ushort)(simple != null ? simple.ScanBdRows : standard != null ? standard.ScanBoardRows : 0)));
                body.AddRange(BitConverter.GetBytes((ushort)(simple != null ? simple.ScanBdCols : standard != null ? standard.ScanBoardCols : 0)));
                body.AddRange(BitConverter.GetBytes((ushort)screen.ScannerCount));
                Guid uuid;
                body.AddRange(Guid.TryParse(screen.UUID, out uuid) ? uuid.ToByteArray() : new byte[16]);
                for (int i = 0; i < screen.ScannerCount; i++)
                {
                    ScanBoardRegionInfo sb = screen[i] ?? new ScanBoardRegionInfo { SenderIndex = byte.MaxValue };
                    body.Add(sb.SenderIndex);
                    body.Add(sb.PortIndex);
                    body.AddRange(BitConverter.GetBytes((ushort)sb.ConnectIndex));
                    body.AddRange(BitConverter.GetBytes((ushort)sb.X));
                    body.AddRange(BitConverter.GetBytes((ushort)sb.Y));
                    body.AddRange(BitConverter.GetBytes((ushort)sb.Width));
                    body.AddRange(BitConverter.GetBytes((ushort)sb.Height));
                }
            }
            byte[] data = new byte[HeaderLength + body.Count];
            BitConverter.GetBytes(ScreenConfigVersion).CopyTo(data, 0);
            BitConverter.GetBytes((ushort)body.Count).CopyTo(data, 2);
            if (graphicsDVIInfo != null)
            {
                BitConverter.GetBytes(graphicsDVIInfo.GraphicsWidth).CopyTo(data, 4);
                BitConverter.GetBytes(graphicsDVIInfo.GraphicsHeight).CopyTo(data, 6);
                data[8] = (byte)graphicsDVIInfo.DviPortCols;
                data[9] = (byte)graphicsDVIInfo.DviPortRows;
            }
            BitConverter.GetBytes(redundancyType).CopyTo(data, 10);
            data[12] = (byte)count;
            body.CopyTo(data, HeaderLength);
            return data;
        }
    }
}

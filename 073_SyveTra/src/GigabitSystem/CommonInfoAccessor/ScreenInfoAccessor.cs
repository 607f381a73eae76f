using System.Collections.Generic;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Reads the screens configured on the sending card (ScreenDviInfoObj) from the hardware on one communication port.</summary>
    public class ScreenInfoAccessor
    {
        private readonly ILCTServerBaseProxy _serverProxy;

        public ScreenInfoAccessor(ILCTServerBaseProxy serverProxy, NSCardType hwCardType, string selectedPortName)
        {
            _serverProxy = serverProxy;
            HWCardType = hwCardType;
            SelectedPortName = selectedPortName;
        }

        public string SelectedPortName { get; }

        public NSCardType HWCardType { get; }

        /// <summary>
        /// Starts the read of the screen block (SoftWareSpaceAnalyser.ScreenInfoAddr) of the port's
        /// first sending card; callback is called once, off the caller's thread, with this accessor
        /// as sender. SUCCESS with the screens (none for a blank block); NoDevice when the port
        /// holds no sending card, ReadFailed when the card gives no answer, NoData for a short or
        /// corrupt block.
        /// </summary>
        public void LoadDviScreenInfoFromHW(LoadCommonInfoCompeleteCallBack callback)
        {
            CommonInfoReader.Run(this, () =>
            {
                List<ILEDDisplayInfo> screens;
                CommonInfoCompeleteResult result = ReadScreenBlock(_serverProxy, SelectedPortName, out screens);
                return new CommonInfoCompeleteArgs(result, result == CommonInfoCompeleteResult.SUCCESS ? new HWConfigAccessor.Accessors.CommonInfoAccessor.ScreenDviInfoObj { DisplayInfoList = screens } : null);
            }, callback);
        }

        /// <summary>
        /// Writes the screens, the graphics (DVI) area and the redundancy type as the screen block to
        /// the port's first sending card, tagged SetSender_SoftwareSpace. True when the card took it.
        /// </summary>
        public bool SaveDviScreenInfoToHW(GraphicsDVIPortInfo graphicsDVIInfo, ushort redundancyType, List<ILEDDisplayInfo> ledDisplayInfo)
        {
            return CommonInfoReader.CanRead(_serverProxy, SelectedPortName)
                && MarsDataSend.SendCommandBySender(_serverProxy, FirstSender(SelectedPortName), SoftWareSpaceAnalyser.ScreenInfoAddr, "SetSender_SoftwareSpace",
                    SoftWareSpaceAnalyser.DviScreenInfoToArray(graphicsDVIInfo, redundancyType, ledDisplayInfo));
        }

        /// <summary>Reads the screen block of the port's first sending card: its header, then the body the header gives.</summary>
        internal static CommonInfoCompeleteResult ReadScreenBlock(ILCTServerBaseProxy serverProxy, string portName, out List<ILEDDisplayInfo> screens)
        {
            screens = null;
            if (!CommonInfoReader.CanRead(serverProxy, portName))
            {
                return CommonInfoCompeleteResult.NoDevice;
            }
            byte[] header = MarsDataSend.ReceiveCommandBySender(serverProxy, FirstSender(portName), SoftWareSpaceAnalyser.ScreenInfoAddr, "GetSender_SoftwareSpace", SoftWareSpaceAnalyser.HeaderLength);
            if (header == null)
            {
                return CommonInfoCompeleteResult.ReadFailed;
            }
            byte[] data = header;
            int bodyLength = SoftWareSpaceAnalyser.GetBodyLength(header);
            if (header.Length == SoftWareSpaceAnalyser.HeaderLength && bodyLength > 0 && header[0] + header[1] > 0)
            {
                byte[] body = MarsDataSend.ReceiveCommandBySender(serverProxy, FirstSender(portName), SoftWareSpaceAnalyser.ScreenInfoAddr + SoftWareSpaceAnalyser.HeaderLength,
                    "GetSender_SoftwareSpace", bodyLength);
                if (body == null)
                {
                    return CommonInfoCompeleteResult.ReadFailed;
                }
                data = new byte[header.Length + body.Length];
                header.CopyTo(data, 0);
                body.CopyTo(data, header.Length);
            }
            GraphicsDVIPortInfo graphicsDVIInfo = null;
            ushort redundancyType;
            ushort version;
            return SoftWareSpaceAnalyser.ArrayToDviScreenInfo(data, ref graphicsDVIInfo, out redundancyType, ref screens, out version)
                ? CommonInfoCompeleteResult.SUCCESS : CommonInfoCompeleteResult.NoData;
        }

        private static ScanBoardPositionNew FirstSender(string portName)
        {
            return new ScanBoardPositionNew { SelectedPortName = portName, SenderIndex = 0, PortIndex = 0, ScanBdIndex = 0 };
        }

        /// <summary>
        /// Reads the screens and the graphics (DVI) area of a configuration backup's screen file
        /// (screen.scr), which holds the screen block as the card keeps it, into ledDisplayInfo and
        /// graphicsDVIInfo. False, with the values as they were, when the file is missing or its
        /// block is short or corrupt.
        /// </summary>
        public bool LoadDviScreenInfoFromFile(string fileName, ref List<ILEDDisplayInfo> ledDisplayInfo, ref GraphicsDVIPortInfo graphicsDVIInfo)
        {
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
            {
                return false;
            }
            ushort redundancyType;
            ushort version;
            return SoftWareSpaceAnalyser.ArrayToDviScreenInfo(System.IO.File.ReadAllBytes(fileName), ref graphicsDVIInfo, out redundancyType, ref ledDisplayInfo, out version);
        }
    }
}

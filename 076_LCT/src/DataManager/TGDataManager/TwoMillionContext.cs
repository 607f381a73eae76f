using System;
using System.Configuration;
using System.Globalization;
using LCT.Global.Global;
using LCT.Utils.Models;
using SyveTra.Message.Client;

namespace LCT.DataManager.TGDataManager
{
    /// <summary>
    /// The work mode of a sending card that supports the two-million (220万) load: one byte of
    /// the first sending card on the port, 0 for Mode65W and 1 for Mode220W, read through the
    /// device-service proxy. No code here shows the register's address, so it is the app
    /// setting "SenderWorkModeAddress" (hex, such as 0x0200012A); without it the mode cannot be
    /// read and the default mode stands.
    /// </summary>
    public class TwoMillionContext
    {
        private const string TAG = "GetSendWorkMode";
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _portName;

        public TwoMillionContext(ILCTServerBaseProxy proxy, string portName)
        {
            _proxy = proxy;
            _portName = portName;
        }

        /// <summary>The register of the work mode, or null when the setting is absent or not a hex number.</summary>
        public static uint? WorkModeAddress
        {
            get
            {
                string text = ConfigurationManager.AppSettings["SenderWorkModeAddress"];
                if (string.IsNullOrEmpty(text))
                {
                    return null;
                }
                text = text.Trim();
                if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    text = text.Substring(2);
                }
                uint address;
                return uint.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address) ? address : (uint?)null;
            }
        }

        /// <summary>
        /// Reads the mode; false, with mode Mode65W (the default), when there is no proxy, port
        /// or register address, the read fails, or the byte is no known mode.
        /// </summary>
        public bool GetSendWorkMode(out CurWorkMode mode)
        {
            mode = CurWorkMode.Mode65W;
            uint? address = WorkModeAddress;
            if (_proxy == null || string.IsNullOrEmpty(_portName) || address == null)
            {
                return false;
            }
            ScanBoardPositionNew sender = new ScanBoardPositionNew { SelectedPortName = _portName, SenderIndex = 0, PortIndex = 0, ScanBdIndex = 0 };
            byte[] data = MarsDataSend.ReceiveCommandBySender(_proxy, sender, address.Value, TAG, 1);
            if (data == null || data.Length < 1 || !Enum.IsDefined(typeof(CurWorkMode), (int)data[0]))
            {
                return false;
            }
            mode = (CurWorkMode)data[0];
            return true;
        }
    }
}

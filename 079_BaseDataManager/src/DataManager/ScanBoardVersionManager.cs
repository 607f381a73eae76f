using System.Text;
using BaseDataManager.Mode.ScanBorad;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.Message.Client;

namespace BaseDataManager.DataManager
{
    /// <summary>Reads the program versions of one receiving card.</summary>
    public class ScanBoardVersionManager
    {
        /// <summary>Receiving card: FPGA version block (bytes 4-7 version, from byte 8 the ASCII name).</summary>
        private const uint FpgaVersionAddr = 0x08000000;

        /// <summary>Receiving card: MCU version block, same layout.</summary>
        private const uint McuVersionAddr = 0x09000000;

        private const int VersionBlockLength = 128;

        /// <summary>Versions of the card at position; a block that does not come back leaves its fields empty.</summary>
        public ScanBoardCardVer GetScanBoardCardVer(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position)
        {
            ScanBoardCardVer ver = new ScanBoardCardVer();
            string version, name;
            if (Read(serverProxy, position, FpgaVersionAddr, out version, out name))
            {
                ver.FPGAVersion = version;
                ver.FPGAName = name;
            }
            if (Read(serverProxy, position, McuVersionAddr, out version, out name))
            {
                ver.MCUVersion = version;
                ver.MCUName = name;
            }
            return ver;
        }

        private static bool Read(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position, uint address, out string version, out string name)
        {
            version = name = string.Empty;
            byte[] data = MarsDataSend.ReceiveCommandByScanner(serverProxy, position, address, "GetScanBoardCardVer", VersionBlockLength);
            if (data == null || data.Length < 8)
            {
                return false;
            }
            version = string.Format("{0}.{1}.{2}.{3}", data[4], data[5], data[6], data[7]);
            int end = 8;
            while (end < data.Length && data[end] != 0)
            {
                end++;
            }
            name = Encoding.ASCII.GetString(data, 8, end - 8);
            return true;
        }
    }
}

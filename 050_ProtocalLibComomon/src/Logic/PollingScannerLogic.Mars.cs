using Nova.SampleFrameWork.Utilities;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;

namespace ProtocalLibComomon.Logic
{
    public partial class PollingScannerLogic
    {
        /// <summary>
        /// Same retry rule as CheckMXScannerState, reading through ReadMarsScannerData.
        /// </summary>
        private bool CheckMarsScannerState(AbstractEquipment equipment, int Internal, int excutCount)
        {
            bool result = false;
            while (excutCount > 0)
            {
                result = ReadMarsScannerData(equipment);
                if (result)
                {
                    break;
                }
                excutCount--;
                ThreadNewUtils.Delay(Internal, 20);
            }
            return result;
        }

        /// <summary>
        /// Mars读模组寄存器: reads dataLen bytes at address of the card through the device
        /// service. Any non-empty reply counts as success.
        /// </summary>
        private bool ReadMarsScannerData(AbstractEquipment equipment, uint address = 0x02000000, int dataLen = 256)
        {
            var package = new PackageRequestV3 { ScanboardAddr = address, Length = dataLen };
            PackageReadResult result = DataAccessorMars.Instance.ReadData(package, false, equipment);
            return result.State == PackageResult.Success && result.Data != null && result.Data.Length > 0;
        }
    }
}

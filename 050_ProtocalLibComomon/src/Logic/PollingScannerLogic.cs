/*
 * Polls a scanner by reading a block of its module registers until a read returns data or the
 * attempts run out. CheckOneScannerState first waits baseTime, then picks a polling loop by
 * connection mode. Each loop calls a read helper and sleeps Internal between failed tries. The MX
 * read helper picks one of three transports: XCenter, UServer, or a device looked up by IP. Any
 * exception in the first overload is logged and reported as false.
 */
using Common.Log;
using Nova.SampleFrameWork.Common;

using Nova.SampleFrameWork.Utilities;

using Nova.SILayer.HardwareWrapper.HWConfigAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer;
using SI.ControllerNetworkLayer.XCenter;
using Singleton;
using System;

namespace ProtocalLibComomon.Logic
{
    public partial class PollingScannerLogic : AbstractService<PollingScannerLogic>
    {
        /// <summary>
        /// Returns true only if one read in the chosen loop succeeds, and false for any connection
        /// mode other than MxController or DirectController.
        /// </summary>
        public bool CheckOneScannerState(AbstractEquipment equipment, EquipmentConnectionMode equipmentConnectionMode, int excutCount, int Internal = 1000, int baseTime = 1000)
        {
            try
            {
                // Gives the scanner time before the first read. The default of 1000 adds a second
                // even when the first read would succeed.
                ThreadNewUtils.Delay(baseTime, 20);
                bool result = false;
                switch (equipmentConnectionMode)
                {
                    case EquipmentConnectionMode.MxController:
                        result = CheckMXScannerState(equipment, Internal, excutCount);
                        break;
                    case EquipmentConnectionMode.DirectController:
                        result = CheckMarsScannerState(equipment, Internal, excutCount);
                        break;
                    // Modes without a case fall through with result still false, so the caller
                    // sees the scanner as not ready.
                    default:
                        break;

                }
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions, such as one raised inside a read helper, are logged here and turn
                // into false instead of reaching the caller.
                LogHelper.WriteLog("PollingScannerLogic.CheckOneScannerState", ex);
                return false;
            }
        }

        /// <summary>
        /// The defaults here are 100 for both Internal and baseTime, against 1000 in the other
        /// overload.
        /// </summary>
        public bool CheckOneScannerState(int excutCount, int Internal = 100, int baseTime = 100, AbstractEquipment equipment = null)
        {
            // When an equipment is given, its own ConnectionMode chooses the loop.
            if (equipment != null)
            {
                return CheckOneScannerState(equipment, equipment.ConnectionMode, excutCount, Internal, baseTime);
            }
            // Without an equipment, this needs at least one entry in SelectedEquipmentList. The
            // first entry is paired with the manager's selected connection mode, and the index
            // runs outside the try block.
            return CheckOneScannerState(Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList[0], Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode, excutCount, Internal, baseTime);


        }
        #region 轮询
        /// <summary>
        /// Tries at most excutCount reads. For example, excutCount 3 with Internal 1000 and every
        /// read failing gives 3 reads and 3 delays, one after each failure including the last.
        /// </summary>
        private bool CheckMXScannerState(AbstractEquipment equipment, int Internal, int excutCount)
        {
            bool result = false;
            // An excutCount of zero or less skips the loop, so no read is made and the result is
            // false.
            while (excutCount > 0)
            {
                result = ReadMXScannerData(equipment);
                if (result)
                {
                    break;
                }
                excutCount--;
                // Waits only after a failed read, because a success breaks out first.
                ThreadNewUtils.Delay(Internal, 20);
            }
            return result;
        }
        /// <summary>
        /// Uses the same retry pattern as the MX loop, with the read going through
        /// ReadDirectScannerData.
        /// </summary>
        private bool CheckDirectScannerState(AbstractEquipment equipment, int Internal, int excutCount)
        {
            bool result = false;
            while (excutCount > 0)
            {
                result = ReadDirectScannerData(equipment);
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
        /// Uses the same retry pattern, with the read going through ReadCXScannerData.
        /// </summary>
        private bool CheckCXScannerState(AbstractEquipment equipment, int Internal, int excutCount)
        {
            bool result = false;
            while (excutCount > 0)
            {
                result = ReadCXScannerData(equipment);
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
        /// MX读模组寄存器
        /// </summary>
        /// <returns></returns>
        private bool ReadMXScannerData(AbstractEquipment equipment, uint address = 0x02000000, int dataLen = 256)
        {
            // The equipment must be an MxControllerEquipment, since its ControllerInfo and
            // CabinetInfo are reached through an as-cast. The default reads 256 bytes at
            // 0x02000000.
            string str = string.Empty;
            //LED连接大屏不调用历史接口
            if ((equipment as MxControllerEquipment).ControllerInfo.IsXCenter)
            {

                // The XCenter path is checked first and returns straight away, so UServer and the
                // IP lookup are never tried for XCenter controllers.
                SelfTestReadRequestCard pkg = new SelfTestReadRequestCard((int)equipment.OutputId, (int)equipment.Index, address, dataLen, 0, (equipment as MxControllerEquipment).CabinetInfo.OutputCardID);

                // Success means only that a non-empty string came back. Its contents are not
                // checked.
                str = Singleton.NormalSingleton<XCenterService>.Instance.ReadData(equipment.IpAddress, pkg);
                if (!string.IsNullOrEmpty(str))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            
            // The UServer path comes next and also decides the result on its own.
            if (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.IsUServer)
            {
                SelfTestReadUServer pkg = new SelfTestReadUServer((int)equipment.OutputId, (int)equipment.Index, (int)address, (int)(equipment as MxControllerEquipment).CabinetInfo.OutputCardID, dataLen);
                str = Singleton.NormalSingleton<UServerService>.Instance.GetData(equipment.IpAddress, pkg);
                // A null or empty reply counts as failure.
                return str != null && str.Length > 0;
            }
            //老设备连接大屏，查找
            
            var deviceInfo = Singleton.NormalSingleton<XxDeviceInfoManagerService>.Instance.DeviceInfoList.Find(r => r.Ip.Equals(equipment.IpAddress));
            // An equipment whose IP is not in DeviceInfoList is logged at Info level and treated
            // as a failed read.
            if (deviceInfo == null)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "PollingScannerLogic.ReadMXScannerData", Content = "未找到设备", ErrLevel = ErrLevel.Info });
                return false;
            }
            // The result of GetHwVersion picks between the card request, which carries
            // OutputCardID, and the V1 request, which passes zeros in its place.
            if (Singleton.NormalSingleton<XxControllerHwController>.Instance.GetHwVersion(deviceInfo))
            {
                SelfTestReadRequestCard pkg = new SelfTestReadRequestCard((int)equipment.OutputId, (int)equipment.Index, address, dataLen, 0, (int)(equipment as MxControllerEquipment).CabinetInfo.OutputCardID);
                str = Singleton.NormalSingleton<XxControllerSelfTestToolController>.Instance.GetCardV1(equipment.IpAddress, pkg);
            }
            else
            {
                // This V1 request is also the one the COB helper uses, with the same 150000
                // argument.
                SelfTestReadRequestV1 pkg = new SelfTestReadRequestV1((int)equipment.OutputId, (int)equipment.Index, address, dataLen, 0, 0);
                str = Singleton.NormalSingleton<XxControllerSelfTestToolController>.Instance.GetV1(equipment.IpAddress, pkg, 150000);
            }
            if (str != null && str.Length > 0)
            {
                return true;
            }
            return false;
        }
        //直连读模组寄存器
        private bool ReadDirectScannerData(AbstractEquipment equipment, uint address = 0xA0, ushort dataLen = 256)
        {
            // Reads dataLen bytes at 0xA0 from the device at equipment.Index. Any non-empty array
            // counts as success.
            var result = Singleton.NormalSingleton<FourthGenerationScanBoardAccessor>.Instance.ReadDataWithOffsetAndDevice(address, dataLen, 0, (ushort)equipment.Index, "", (byte)0, 500);

            if (result!=null&&result.Length>0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        //COB读模组寄存器
        private bool ReadCXScannerData(AbstractEquipment equipment, uint address = 0xA0, ushort dataLen = 256)
        {
            // Differs from the MX fallback only in its default address 0xA0 and in skipping every
            // transport check.
            SelfTestReadRequestV1 pkg = new SelfTestReadRequestV1((int)equipment.OutputId, (int)equipment.Index, address, (int)dataLen, 0, 0);
            string str = Singleton.NormalSingleton<XxControllerSelfTestToolController>.Instance.GetV1(equipment.IpAddress, pkg, 150000);
            if (str != null && str.Length > 0)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}

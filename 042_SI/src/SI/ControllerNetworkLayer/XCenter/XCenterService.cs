/*
 * Singleton service, derived from Singleton.AbstractService, that holds a settable list of
 * ControllerXCenter entries and exposes query, write, lock and correction-coefficient calls for
 * those controllers. The methods do not read the ControllerXCenters property or call one another,
 * so no call order is needed between them. Each method returns a fixed value without using its
 * arguments. Lists, byte arrays and parsed strings come back as null, success flags as false, the
 * read calls as an empty string, and hardware-lock calls as a new LockState.
 */
using System.Collections.Generic;
using Common.Model;
using SI.ControllerMode.XxController;
using SI.ControllerMode.XxController.XCenter;

namespace SI.ControllerNetworkLayer.XCenter
{
    /// <summary>
    /// X-Center设备管理器
    /// </summary>
    public class XCenterService : Singleton.AbstractService<XCenterService>
    {
        #region 属性

        /// <summary>
        /// 控制器集合
        /// </summary>
        public List<ControllerXCenter> ControllerXCenters
        {
            // Nothing in this class assigns the list, so it stays null until a caller sets it.
            get;
            set;
        }

        #endregion

        #region 方法

        /// <summary>
        /// Returns null, not an empty list, so callers must check for null before iterating.
        /// </summary>
        public List<ControllerXCenter> GetControllerList()
        {
            return null;
        }

        public List<ControllerXCenter> GetControllers()
        {
            return null;
        }

        public void InitializeAfterStart()
        {
        }

        public void StartWebSocket()
        {
        }

        public void StopWebSocket()
        {
        }

        /// <summary>
        /// The out parameter is set to null before false is returned. The flag and isRefresh
        /// defaults are not read.
        /// </summary>
        public bool GetXxControllerHwInfo(ControllerXCenter deviceInfo, out XxControllerInfo controllerInfo, bool flag = true, bool isRefresh = true)
        {
            controllerInfo = null;
            return false;
        }

        public List<JsonCabinetInfo> GetCabinet(ControllerXCenter info)
        {
            return null;
        }

        public List<XServerDisplayParams> GetXServerDisplayParams(string ip)
        {
            return null;
        }

        public List<IrregularCabinetReadInfo> GetCabinetBinRcfgx2(ControllerXCenter info, List<ulong> idList)
        {
            return null;
        }

        /// <summary>
        /// restoreMapping comes back as string.Empty, not null, while the returned array is null.
        /// needDedup has no effect.
        /// </summary>
        public byte[] GetRunlineTable(string json, bool needDedup, out string restoreMapping)
        {
            restoreMapping = string.Empty;
            return null;
        }

        /// <summary>
        /// Returns null whatever bin, runlinBin and isChannelScan hold.
        /// </summary>
        public string ParseRunlineTable(byte[] bin, byte[] runlinBin, bool isChannelScan, string restoreMapping)
        {
            return null;
        }

        public List<JsonCabinetBasicProp> GetCabinetBaseinfo(ControllerXCenter info)
        {
            return null;
        }

        public bool MxPostCabinetStateOp(string ip, int op)
        {
            return false;
        }

        public bool MxPostCabinetLocation(string ip, ulong cabinetId, bool isInitial)
        {
            return false;
        }

        /// <summary>
        /// Both SetHwLock overloads build a new LockState on each call, so callers never share an
        /// instance. json defaults to an empty string when omitted.
        /// </summary>
        public LockState SetHwLock(ControllerXCenter info, HwlockMode hwlockMode, string json = "")
        {
            return new LockState();
        }

        public LockState SetHwLock(string ip, HwlockMode hwlockMode, string json = "")
        {
            return new LockState();
        }

        /// <summary>
        /// isRefreshCard defaults to true but does not change the false result.
        /// </summary>
        public bool MxPutBinAsyncXCenter(string ip, List<ulong> idList, string bin, bool isRefreshCard = true)
        {
            return false;
        }

        /// <summary>
        /// clientTimeout is accepted but not used, and the result is false for any request.
        /// </summary>
        public bool WriteData(string ipAddress, SelfTestWriteRequestCard request, int clientTimeout)
        {
            return false;
        }

        /// <summary>
        /// The read calls return string.Empty rather than null, unlike the list-returning methods.
        /// </summary>
        public string ReadData(string ipAddress, SelfTestReadRequestCard requestV1)
        {
            return string.Empty;
        }

        public bool SendcardWriteData(string ipAddress, SelfTestWriteRequestCard request, int clientTimeout)
        {
            return false;
        }

        public string SendcardReadData(string ipAddress, SelfTestReadRequestCard requestV1)
        {
            return string.Empty;
        }

        public bool PutSolid(string ip, List<ulong> idList)
        {
            return false;
        }

        public bool PutReboot(string ip, List<ulong> idList)
        {
            return false;
        }

        public bool PutReceiverCardUpdate(string ip, List<ulong> idList, ushort moduleID, byte[] fileBytes)
        {
            return false;
        }

        public bool MxPutData(string ip, string jsonStr, string url)
        {
            return false;
        }

        /// <summary>
        /// The three overloads take a list, a single model or a CoefficientInfo, and all report
        /// false.
        /// </summary>
        public bool SetCorrectionCoefficient(ControllerXCenter info, List<CorrectionCoefficientModel> coefficientModels)
        {
            return false;
        }

        public bool SetCorrectionCoefficient(ControllerXCenter info, CorrectionCoefficientModel coefficientModel)
        {
            return false;
        }

        public bool SetCorrectionCoefficient(ControllerXCenter info, CoefficientInfo coefficientInfo)
        {
            return false;
        }

        /// <summary>
        /// Every GetCorrectionCoefficient overload returns null regardless of the models passed in.
        /// </summary>
        public List<CorrectionCoefficientModel> GetCorrectionCoefficient(ControllerXCenter info, List<CorrectionCoefficientModel> coefficientModels)
        {
            return null;
        }

        public List<CorrectionCoefficientModel> GetCorrectionCoefficient(ControllerXCenter info, CorrectionCoefficientModel coefficientModel)
        {
            return null;
        }

        public List<CorrectionCoefficientModel> GetCorrectionCoefficient(ControllerXCenter info, CoefficientInfo coefficientInfo)
        {
            return null;
        }

        #endregion
    }
}

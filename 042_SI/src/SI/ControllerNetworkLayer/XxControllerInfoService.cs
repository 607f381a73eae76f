using Common.Log;
using SI.ControllerMode.XxController;
using Singleton;
using System.Threading.Tasks;

namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// Turns a newly announced controller into an XxControllerInfo: its family from the
    /// announcement and its lock as the controller reports it. While the service runs (beside the
    /// UDP scan) each controller is asked on a worker; otherwise on the caller's thread.
    /// </summary>
    public class XxControllerInfoService : AbstractService<XxControllerInfoService>
    {
        private volatile bool _isStarted;

        public void StartService()
        {
            _isStarted = true;
        }

        public void StopService()
        {
            _isStarted = false;
        }

        public void AddNewDeviceInfo(XxDeviceInfo deviceInfo)
        {
            if (_isStarted)
            {
                Task.Run(() => FetchControllerInfo(deviceInfo));
            }
            else
            {
                FetchControllerInfo(deviceInfo);
            }
        }

        private static void FetchControllerInfo(XxDeviceInfo deviceInfo)
        {
            var info = new XxControllerInfo
            {
                Ip = deviceInfo.Ip,
                ConnectionMode = deviceInfo.ConnectionMode,
            };
            // A controller that does not answer the lock query is taken as unlocked.
            LockState lockState = NormalSingleton<XxControllerHwController>.Instance.SetHwLock(deviceInfo.Ip, HwlockMode.HwGetLock);
            if (lockState != null)
            {
                info.LockState = lockState;
            }
            else
            {
                LogHelper.WriteLog("XxControllerInfoService", "lock state of " + deviceInfo.Ip + " unknown", ErrLevel.Debug);
            }
            NormalSingleton<XxControllerInfoManagerService>.Instance.AddControllerInfo(info);
        }
    }
}

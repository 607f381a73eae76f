/*
 * Talks to a HASP USB dongle and to WMI to decide whether the software is licensed on this
 * machine. One static Hasp session is shared: each Login replaces it, and GetMemory and Logout act
 * on whichever session was created last, so a login must come first.
 * CheckDogStatusAndLoadPermission is the main path: it logs in, checks expiry against the dongle's
 * clock, reads user details from read-only memory, builds a LicenseFile, keeps its module switches
 * in the static Authorizing and writes the license encrypted. LastDeviceIsDog separately tracks
 * plugging and unplugging.
 */
using System;
using System.Linq;
using System.Text;
using Aladdin.HASP;
using System.Xml;
using Frame.Utilities.Helper;
using System.Management;
using Common.Log;
using Common.Params;
using Commom.Helper;
using FrameWork.GlobalCommon.CommonClass.Authorize;
using Nova.Codec.KeyCodec;

namespace Nova.SampleFrameWork.Utilities
{
    public class DogHelper
    {
        #region Field

        /// <summary>
        /// Feature id used by CheckDogStatusAndLoadPermission and by the two-argument Login.
        /// </summary>
        private static int CABINET_DOG_FEATURE_ID = 1;

        private const string SPERATOR = "_";

        /// <summary>
        /// Set on every CheckDogStatusAndLoadPermission call to whether login succeeded; a later
        /// memory error does not reset it.
        /// </summary>
        public static bool DogState = false;
        /// <summary>
        /// Guards IsDogExist so concurrent LastDeviceIsDog calls compare and update it as one step.
        /// </summary>
        private static object DOG_LOCK = new object();

        private static bool IsDogExist = false;

        private const string DEVICE_ID = "USB\\\\VID_0529&PID_0003";

        /// <summary>
        /// Scope XML that limits login and info queries to the license manager on the local host.
        /// </summary>
        public const string localScope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?> <haspscope>    <license_manager hostname =\"localhost\" /> </haspscope>";

        private const string vendorCodeString = "YOUR_HASP_VENDOR_CODE";

        private static Hasp hasp = new Hasp();

        /// <summary>
        /// Current module switches, set after a full dongle read and reset to null when login
        /// fails.
        /// </summary>
        public static Authorizing Authorizing = null;

        /// <summary>
        /// 登录加密狗
        /// </summary>
        /// <returns></returns>
        public static bool Login(int featureId)
        {
            // Stores the new session in the shared field even when login fails, so later memory
            // reads see a session that is not logged in.
            HaspFeature feature = HaspFeature.FromFeature(featureId);
            hasp = new Hasp(feature);
            HaspStatus status = hasp.Login(vendorCodeString, localScope);
            return status == HaspStatus.StatusOk;
        }

        /// <summary>
        /// 登录加密狗
        /// </summary>
        /// <returns></returns>
        public static LoginState Login(int featureId, out string[] dogId)
        {
            // dogId is filled only on the Success path; every other result leaves it null.
            dogId = null;
            HaspFeature feature = HaspFeature.FromFeature(CABINET_DOG_FEATURE_ID);
            hasp = new Hasp(feature);
            HaspStatus status = hasp.Login(vendorCodeString, localScope);
            switch (status)
            {
                case HaspStatus.StatusOk:
                    string sessionInfo = "";
                    //xml session info
                    HaspStatus sessionInfoStatus;
                    //check session info
                    sessionInfoStatus = hasp.GetSessionInfo(Hasp.SessionInfo, ref sessionInfo);
                    // GetExpireTimeStamp answers -1 for a perpetual license, a missing exp_date or
                    // an unparsable one, and each of these is reported here as Expired.
                    long expTime = DogHelper.GetExpireTimeStamp(sessionInfo);

                    if (expTime == -1)//不是可用狗，登录失败，日期到期锁
                    {
                        return LoginState.Expired;
                    }
                    else//日期可用
                    {
                        DateTime currentTime = DateTime.Now;
                        // Overwrites the PC time with the dongle's real-time clock reading before
                        // the comparison.
                        hasp.GetRtc(ref currentTime);
                        DateTime notFuture = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        // Seconds since the Unix epoch, matching exp_date; a clock reading 1000
                        // seconds past the epoch against exp_date 999 gives 1000 > 999 and
                        // Expired, while exp_date 1000 still passes.
                        var cur = (long)(currentTime - notFuture).TotalSeconds;
                        if (cur > expTime)
                        {
                            //登录失败，日期到期锁
                            return LoginState.Expired;
                        }
                        else
                        {
                            // Passes the vendor code as the verCode argument of GetInfo.
                            GetInfo(vendorCodeString, out dogId);
                            return LoginState.Success;
                        }
                    }
                case HaspStatus.HaspNotFound://未找到设备，登录失败
                    return LoginState.DeviceNotFound;
                default:
                    return LoginState.Invalid;
            }
        }

        /// <summary>
        /// Parses the session XML, reads license type and exp_date under
        /// /hasp_info/feature/license, and returns exp_date as seconds only when the license is not
        /// perpetual and the text parses; otherwise -1.
        /// </summary>
        public static long GetExpireTimeStamp(string sessionInfo)
        {
            long expTime = -1;
            XmlDocument sessionInfoXmlDoc = new XmlDocument();
            sessionInfoXmlDoc.LoadXml(sessionInfo);
            //授权类型
            XmlNode licType = sessionInfoXmlDoc.SelectSingleNode("/hasp_info/feature/license/license");
            XmlNode expTimeNode = sessionInfoXmlDoc.SelectSingleNode("/hasp_info/feature/license/exp_date");

            if (expTimeNode != null && licType.InnerText != "perpetual")
            {
                if (long.TryParse(expTimeNode.InnerText, out expTime))
                {
                    return expTime;
                }
            }
            return -1;
        }
        /// <summary>
        /// 判断最新设备是不是加密狗
        /// </summary>
        /// <returns></returns>
        public static bool LastDeviceIsDog()
        {
            try
            {
                //获取所在USB接口信息
                string selctStr = "SELECT * FROM Win32_PnPEntity WHERE DeviceID LIKE " + @"'%" + DEVICE_ID + "%'";
                // Counts plug-and-play devices whose DeviceID contains DEVICE_ID, wrapped in %
                // wildcards by the LIKE pattern.
                using (var searcher =
                       new ManagementObjectSearcher(selctStr))
                {
                    ManagementObjectCollection collection = searcher.Get();
                    lock (DOG_LOCK)
                    {
                        // Reports only a change since the last call: with IsDogExist starting
                        // false, a first call with the dongle attached answers true, and a second
                        // call with nothing changed answers false.
                        bool lastSate = IsDogExist;
                        IsDogExist = collection.Count >= 1 ? true : false;
                        return lastSate != IsDogExist;
                    }
                }
            }
            catch (Exception e)
            {
                // On a WMI failure the stored presence is left unchanged and no change is
                // reported.
                LogHelper.WriteLog(new MsgInfo() { Caption = "获取设备列表失败", Content = "ex = " + e.StackTrace });
                return false;
            }
        }
        /// <summary>
        /// 获取加密狗只读或可读写内存
        /// </summary>
        /// <param name="haspFileId">文件类型，可读写或只读</param>
        /// <param name="startIndext">读取起始index，从0开始</param>
        /// <param name="count">读取的字节数量</param>
        /// <returns></returns>
        public static byte[] GetMemory(HaspFileId haspFileId, int startIndext = 0, int count = 112)
        {
            // Uses the shared session, so the result depends on the last Login.
            HaspFile haspFile = hasp.GetFile(haspFileId);

            // Read from file
            if (!haspFile.IsLoggedIn()) return null;
            HaspStatus status;
            byte[] memory = new byte[count];
            // Reads count bytes from startIndext into a fresh buffer; a session that is not logged
            // in or any non-OK status yields null rather than a partial buffer.
            status = haspFile.Read(memory, startIndext, count);
            if (status != HaspStatus.StatusOk)
            {
                return null;
            }
            return memory;
        }
        /// <summary>
        /// 获取加密狗只读内存（前112个字节）
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static byte[] GetReadOnlyMemory(int startIndex = 0, int count = 112)
        {
            return GetMemory(HaspFileId.ReadOnly);
        }
        /// <summary>
        /// 退出加密狗驱动
        /// </summary>
        public static bool Logout()
        {
            // Treats no session, or one not logged in, as already logged out and reports success.
            if (hasp == null || !hasp.IsLoggedIn())
                return true;

            return hasp.Logout() == HaspStatus.StatusOk;
        }
        /// <summary>
        /// 获取加密狗ID数组
        /// </summary>
        /// <param name="verCode">授权文件v2c</param>
        /// <param name="dogid"></param>
        /// <returns></returns>
        public static void GetInfo(string verCode, out string[] dogid)
        {
            //查询本机连接的加密锁信息，返回xml字符串
            dogid = null;
            // Format template asking for each dongle's id and type and the ids of its features,
            // rooted at hasp_info.
            var infoQuery = @"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
                @"<haspformat root=""hasp_info"">" +
                "    <hasp>" +
                @"        <attribute name=""id"" />" +
                @"        <attribute name=""type"" />" +
                @"        <feature>" +
                @"            <attribute name=""id"" />" +
                "        </feature>" +
                "    </hasp>" +
                "</haspformat>";
            string sessionInfo = "";

            HaspStatus status = Hasp.GetInfo(localScope, infoQuery, verCode, ref sessionInfo);
            //然后解析出需要的字段信息
            if (status == HaspStatus.StatusOk)
            {
                // Collects the id values under hasp_info through XmlHelper; on failure dogid stays
                // null.
                dogid = XmlHelper.GetXmlDogIdsByXml(sessionInfo, "hasp_info", "id");
            }
            else
                sessionInfo = null;
        }

        /// <summary>
        /// 检测加密狗插拔状态，读取加密狗内存并且将信息存在内存中
        /// </summary>
        /// <returns></returns>
        public static LoginState CheckDogStatusAndLoadPermission()
        {
            // The login result gates everything else: DogState mirrors success, and any failure
            // clears Authorizing and returns the login state as is.
            var loginState = Login(CABINET_DOG_FEATURE_ID, out string[] _);
            DogState = loginState.Equals(LoginState.Success);
            if (!DogState)
            {
                Authorizing = null;
                return loginState;
            }
            // Accepts runs of letters or digits joined by single underscores, for example A_B_C; a
            // leading, trailing or doubled underscore, a space, or an empty string fails.
            string pattern = @"^[\p{L}\p{N}]+(_[\p{L}\p{N}]+)*$";
            var authorizing = new Authorizing();
            var memory = DogHelper.GetReadOnlyMemory();
            if (memory == null)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "读取加密狗只读内存失败", Content = "memory == null" });
                return LoginState.MemoryError;
            }
            // Trailing NUL characters are stripped so padding after the text does not fail the
            // format check.
            var str = Encoding.UTF8.GetString(memory).TrimEnd('\0');
            if (str == null || !System.Text.RegularExpressions.Regex.IsMatch(str, pattern))
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "加密狗内存格式错误", Content = "memoryStr:" + str });
                return LoginState.MemoryError;
            }

            // Position decides meaning: first part user name, second factory name, third phone
            // number; A_B gives a null phone, and parts after the third are ignored.
            var authArray = str.Split(SPERATOR.ToCharArray());
            authorizing.FactoryName = authArray?.ElementAtOrDefault(1);
            authorizing.UserName = authArray?.ElementAtOrDefault(0);
            authorizing.UserPhoneNumber = authArray?.ElementAtOrDefault(2);
            var exportTime = DateTime.Now;
            // Hours left until DateTime.MaxValue, truncated to int; the span stays well inside int
            // range.
            var authorzingTime = (int)(DateTime.MaxValue - exportTime).TotalHours;

            // The license is built locally with open-ended dates, a copy limit of 2, this
            // machine's UUID and default module switches except CreateNCPEnable.
            LicenseFile licenseFile = new LicenseFile() {
                FileGUID = Guid.NewGuid().ToString("D"),
                UserName = authorizing.UserName,
                AuthorzingTime = authorzingTime,
                Manufacturer = authorizing.FactoryName,
                PhoneNumber = authorizing.UserPhoneNumber,
                StartTime = DateTime.MinValue,
                EndTime = DateTime.MaxValue,
                MachineCodeNum = 2,
                ExportTime = null,
                LicenseVersion = "V1.0.1",
                NormalSetting = true,
                SpecialSetting = false,
                SoftName = ConstValue.Instance.AppType.Description(),
                MachineCode = DogHelper.GetUUID(),
                LimitedModule = new Authorizing()
                {
                    CreateNCPEnable = true,
                    UserName = authorizing.UserName,
                    FactoryName = authorizing.FactoryName,
                    UserPhoneNumber = authorizing.UserPhoneNumber
                }
            };

            // Published before the file is written, so callers see the new switches even if
            // encryption throws.
            Authorizing = licenseFile.LimitedModule;
            // The serialized JSON is turned into bytes with Encoding.Default before
            // DataFileKeyCodec encrypts it to the default license path.
            var buff = Encoding.Default.GetBytes(Commom.Helper.JsonHelper.ToJson(licenseFile));
            DataFileKeyCodec.EncryptDatatoFile(buff, ConstPathValue.DefaultLicensePath);

            return loginState;
        }

        /// <summary>
        /// 获取本机设备唯一标识符
        /// </summary>
        /// <returns></returns>
        public static string GetUUID()
        {
            // Reads the UUID property of Win32_ComputerSystemProduct; if several objects come back
            // the last one wins, and with none the result is null.
            string UUID = null;
            SelectQuery _Win32SelectQuery = new SelectQuery("select * from Win32_ComputerSystemProduct");
            using (var searcher1 = new ManagementObjectSearcher(_Win32SelectQuery))
            {
                foreach (ManagementObject item in searcher1.Get())
                {
                    using (item)
                    {
                        UUID = item["UUID"].ToString();
                    }
                }
            }
            return UUID;
        }

        #endregion

    }
}

/*
 * Works out the Authorizing permission set the program runs with. GetAuthorizing returns a fixed
 * preset outside CabinetTool. Otherwise it returns the shared default when the stored encrypted
 * last-running time is missing, unreadable or later than now in China Standard Time. It then
 * prefers an unexpired license and falls back to the dongle, recording the chosen way in
 * ConstValue.Instance.authorizingType. Loaded license and dongle files are cached on
 * ConstValue.Instance so that later calls reuse them, and SaveLicense re-reads the source license
 * and writes it encrypted to another path.
 */
using Common.Log;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Common.Params;
using Newtonsoft.Json;
using Common.ConfigAPPSet;
using Nova.SampleFrameWork.Utilities;
using System.Diagnostics;
using Commom.Helper;
using Nova.Codec.KeyCodec;
using FrameWork.GlobalCommon.CommonClass.Authorize;

namespace FrameWork.GlobalCommon.CommonMode.AuthorizeHelper
{
    public class AuthorizingHelper
    {
        /// <summary>
        /// Shared default returned on every path where neither a license nor a dongle grants
        /// rights; each caller gets this same object.
        /// </summary>
        static Authorizing Authorizing = new Authorizing();

        public static Authorizing GetAuthorizing()
        {
            try
            {
                if (!ConstValue.Instance.IsCabinetTool)
                    return NoCab_Authorizing;

                if (ConstValue.Instance == null)
                {
                    return Authorizing;
                }

                //检查是否有时间问题
                try
                {
                    // The stored time is dash-separated decimal bytes; for example, "12-200-7"
                    // becomes {12,200,7}. A part above 255 or a non-number makes byte.Parse throw,
                    // which the inner catch turns into the default.
                    var str = AppConfigHelp.GetLastRunningTime();
                    if (string.IsNullOrEmpty(str))
                    {
                        LogHelper.WriteLog(new MsgInfo() { Content = "LastRunningTime为空" });
                        return Authorizing;
                    }

                    var araay1 = str.Split('-').ToArray();
                    var byteArr = new byte[araay1.Length];
                    for (var i = 0; i < araay1.Length; i++)
                    {
                        byteArr[i] = byte.Parse(araay1[i]);
                    }
                    byte[] plaintext = null;
                    if (!DataFileKeyCodec.DecryptData(byteArr, ref plaintext))
                    {
                        LogHelper.WriteLog(new MsgInfo() { Content = $"解密失败。" });
                        return Authorizing;
                    }

                    // The current time is moved to China Standard Time before the comparison. A
                    // decrypted time later than that is logged as a time error and ends in the
                    // default.
                    var time1 = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now, TimeZoneInfo.Local);
                    var time2 = TimeZoneInfo.ConvertTimeFromUtc(time1, TimeZoneInfo.FindSystemTimeZoneById("China Standard Time"));
                    var oldNow = DateTime.Parse(Encoding.Default.GetString(plaintext));

                    if (oldNow > time2)
                    {
                        LogHelper.WriteLog(new MsgInfo() { Content = $"由于时间错误，导致的授权错误。" });
                        return Authorizing;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the time check returns the default here and never reaches the
                    // outer catch.
                    LogHelper.WriteLog(new MsgInfo() { Content = $"由于时间异常，导致的授权错误,{ex.Message}" });
                    return Authorizing;
                }

                //先使用License  
                if (ConstValue.Instance.LicenseFile == null)
                {
                    // A null result leaves the cache empty, so the next call tries to read the
                    // file again.
                    LicenseFile licenseData = GetLicenseFile(ConstPathValue.LicenseConfigPath);
                    if (licenseData != null)
                    {
                        ConstValue.Instance.LicenseFile = licenseData;
                    }
                }

                // The license counts only with a FileGUID and an end date today or later, compared
                // by date only, so a license ending today still applies.
                if (ConstValue.Instance.LicenseFile != null && ConstValue.Instance.LicenseFile.FileGUID != null
                    && ConstValue.Instance.LicenseFile.EndTime.Date >= DateTime.Now.Date)
                {
                    //获取授权方式
                    ConstValue.Instance.authorizingType = AuthorizingType.License;
                    return ConstValue.Instance.LicenseFile.LimitedModule;
                }
                //使用加密狗
                if (ConstValue.Instance.DogFile == null)
                {
                    DogFile data = GetDogFile(ConstPathValue.DogConfigPath);
                    if (data != null)
                    {
                        ConstValue.Instance.DogFile = data;
                    }
                }

                // Reached only when no valid license applied; dongle rights come from DogHelper.
                if (DogHelper.DogState || DogHelper.Authorizing != null)
                {
                    //获取授权方式
                    ConstValue.Instance.authorizingType = AuthorizingType.Dog;
                    return DogHelper.Authorizing;
                }

                // Neither way applies, so the method falls through to the shared default.
                ConstValue.Instance.authorizingType = AuthorizingType.Unknown;
            }
            catch (Exception ex)
            {
                // An unexpected error is logged with its stack trace and the default is returned;
                // authorizingType keeps whatever value it had.
                LogHelper.WriteLog(new MsgInfo() { Content = $"权限加载异常:{ex.Message}{ex.StackTrace}" });
            }
            return Authorizing;
        }

        /// <summary>
        /// Preset for applications other than CabinetTool: creation and linking are enabled,
        /// LinkNum is -1, and both names are Nova.
        /// </summary>
        static Authorizing NoCab_Authorizing = new Authorizing
        {
            CreateNCPEnable = true,
            CreateProjectEnable = true,
            LinkNum = -1,
            LinkEnable = true,
            FactoryName = "Nova",
            UserName = "Nova"
        };

        static DogFile GetDogFile(string fileName)
        {
            DogFile data = null;
            byte[] plaintext;
            // Decrypts the whole file to JSON and parses a DogFile from it; the result is null if
            // decryption fails.
            if (DataFileKeyCodec.DecryptFiletoData(fileName, out plaintext))
            {
                string json = Encoding.Default.GetString(plaintext);
                if ((data = JsonHelper.FromJson<DogFile>(json)).FileGUID != null)
                {
                    return data;
                }
            }
            return data;
        }

        public static LicenseFile GetLicenseFile(string fileName)
        {
            // The cached license is returned first, so the fileName argument is ignored once a
            // license has been loaded.
            if (ConstValue.Instance.LicenseFile != null)//先从缓存中读，再读权限文件
            {
                return ConstValue.Instance.LicenseFile;
            }
            //新方式
            var licenseData = Common.Params.AuthorizeHelper.LicenseHelper.GetLicenseFileV2(fileName, true);
            if (licenseData == null)
            {
               
                return null;
            }
            else
            {
                return Common.Params.AuthorizeHelper.LicenseHelper.ConvetToLicenseFile(licenseData);
            }
        }
        public static void SaveLicense(
            string filePath,    
            string licenseFilePath = null)
        {
            // A blank target path is only logged; the method returns without throwing.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "AuthorizingHelper.SaveLicense",
                    Content = "导出路径为空，跳过 SaveLicense。",
                    ErrLevel = ErrLevel.Error
                });
                return;
            }

            if (licenseFilePath == null)
            {
                licenseFilePath = ConstPathValue.LicenseConfigPath;
            }

            // Reads from the source file, not from the cached LicenseFile.
            var licenseData
                = Common.Params.AuthorizeHelper.LicenseHelper.GetLicenseFileV2(licenseFilePath,true);

            if (licenseData == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "AuthorizingHelper.SaveLicense",
                    Content = "读取源 License 失败，path=" + licenseFilePath,
                    ErrLevel = ErrLevel.Error
                });
                return;
            }

            // GetDirectoryName gives an empty string for a bare file name, so no folder is created
            // in that case.
            var dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // The data is serialized to UTF-8 JSON before it is encrypted to the target file.
            var content = Encoding.UTF8.GetBytes(JsonHelper.ToJson(licenseData));

            var enOk
                = Common.Params.AuthorizeHelper.LicenseHelper.EncryptDataToFile(content, filePath);
            // A failed write is only logged; the method returns void, so callers cannot detect it.
            if (!enOk)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "AuthorizingHelper.SaveLicense",
                    Content = "写入 License 失败，path=" + filePath,
                    ErrLevel = ErrLevel.Error
                });
                return;
            }
        }
    }
}

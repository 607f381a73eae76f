/*
 * Supplies the program's settings. SetConfigValue writes one key into the appSettings section of
 * the running executable's config file, while every Get method returns a fixed literal and does
 * not read the file. Values stored through SetConfigValue therefore never change what the getters
 * return. Most getters return numbers and flags as strings, so callers must parse them.
 * GetReceiveCardVer, GetPixelEditDumpRunlineBin and the two license getters return typed values
 * instead.
 */
using System;
using System.Configuration;

namespace Common.ConfigAPPSet
{
    public static class AppConfigHelp
    {
        /// <summary>
        /// 修改配置信息
        /// </summary>
        public static bool SetConfigValue(string key, string value)
        {
            // Any exception while opening, editing or saving the file is caught here, so the
            // caller only sees false.
            try
            {
                System.Configuration.Configuration Config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The indexer returns null for an unknown key, so a missing key is added and an
                // existing one is overwritten, never duplicated.
                if (Config.AppSettings.Settings[key] != null)
                {
                    Config.AppSettings.Settings[key].Value = value;
                }
                else
                {
                    Config.AppSettings.Settings.Add(key, value);
                }
                // Modified mode saves only the changed entries. RefreshSection then drops the
                // cached section, so later ConfigurationManager.AppSettings reads see the new
                // value without a restart.
                Config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 插件版本号
        /// </summary>
        public static string GetVersion()
        {
            return "0";
        }
        /// <summary>
        /// 发送命令保存和查询时使用保存或者查询得到信息
        /// </summary>
        public static string GetSaveCommand()
        {
            return "true";
        }
        /// <summary>
        /// 发送命令信息长度（单位：字节B）
        /// </summary>
        public static string GetCommandDataLength()
        {
            // The byte count comes back as a string, so callers must convert it before using it as
            // a length.
            return "700";
        }
        /// <summary>
        /// 强制调节
        /// </summary>
        public static string GetIsForceAdjust()
        {
            return "false";
        }
        /// <summary>
        /// 控制块中包含的控制块或LED控制器的数量，范围1-32
        /// </summary>
        public static string GetMaxLengthControl()
        {
            // The literal lies inside the 1-32 range stated in the summary.
            return "6";
        }
        /// <summary>
        /// 发送卡接收卡交互信息协议
        /// </summary>
        public static int GetReceiveCardVer()
        {
            // This is the only protocol getter that returns an int rather than a string.
            return 1;
        }
        /// <summary>
        /// 上次运行成功的时间
        /// </summary>
        public static string GetLastRunningTime()
        {
            // A fixed literal that is never derived from the config file or updated by
            // SetConfigValue.
            return "203-253-243-72-219-118-108-14-163-176-189-130-174-223-126-82-248-104-248-1-175-28-6-147";
        }

        /// <summary>
        /// 日志允许显示等级
        /// </summary>
        public static string GetLogAllowLevel()
        {
            return "All";
        }

        /// <summary>
        /// 允许保存日志天数
        /// </summary>
        public static string GetLogSaveTime()
        {
            return "7";
        }

        /// <summary>
        /// 日志允许最大保存M
        /// </summary>
        public static string GetLogSize()
        {
            return "10";
        }

        /// <summary>
        /// 日志根目录
        /// </summary>
        public static string GetLogRootPath()
        {
            return "1";
        }
        /// <summary>
        /// http服务器地址
        /// </summary>
        public static string GetServerAddress()
        {
            return "http://203.0.113.10:8081";
        }

        /// <summary>
        /// http服务器地址（CI管脚类型类型改版后）
        /// </summary>
        public static string GetServerAddressV2()
        {
            // A second fixed address that sits beside GetServerAddress; which one to use is
            // decided outside this class.
            return "http://service-v2.example:8991";
        }

        /// <summary>
        /// Pixel Editor 目录扫描上传开关
        /// </summary>
        public static bool GetPixelEditDumpRunlineBin()
        {
            return true;
        }

        public static bool GetLicensePeriodicCheckEnabled()
        {
            return true;
        }

        public static double GetLicensePeriodicCheckIntervalHours()
        {
            // Expressed in hours as a double, so 24 is one day.
            return 24;
        }
    }
}

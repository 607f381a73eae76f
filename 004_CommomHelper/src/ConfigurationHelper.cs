/*
 * Reads and writes appSettings entries of the running executable's configuration file through one
 * Configuration object, opened when the class is first used. Each method catches and logs
 * exceptions: Get then returns null, Add and Modify return false.
 */
using System;
using System.Configuration;
using System.Linq;

namespace Commom.Helper
{
    /// <summary>
    /// 配置助手类
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// All methods share this object, so a value saved by Add or Modify is seen by later Get
        /// calls without reopening the file.
        /// </summary>
        private static readonly Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        /// <summary>
        /// 获取指定key值的value
        /// </summary>
        /// <param name="name">属性名称</param>
        /// <returns></returns>
        public static string Get(string name)
        {
            string result = null;
            try
            {
                // Checking AllKeys first makes a missing key return null rather than fail.
                if (config.AppSettings.Settings.AllKeys.Contains(name))
                {
                    result = config.AppSettings.Settings[name].Value;
                }
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ConfigurationHelper.Get", ex);
            }
            return result;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="name"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static bool Add(string name, string strValue)
        {
            try
            {
                config.AppSettings.Settings.Add(name, strValue);
                config.Save();
                // Refreshing the section makes later ConfigurationManager.AppSettings reads reload
                // the saved file instead of a cached copy.
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ConfigurationHelper.Add", ex);
                return false;
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="name"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static bool Modify(string name, string strValue)
        {
            try
            {
                // For a missing key the indexer yields null, so this line throws and the method
                // returns false; new keys go through Add.
                config.AppSettings.Settings[name].Value = strValue;
                config.Save();
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ConfigurationHelper.Modify", ex);
                return false;
            }
        }
    }
}

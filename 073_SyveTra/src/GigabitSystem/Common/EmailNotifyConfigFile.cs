/*
 * Loads and saves the mail notification settings as XML with XmlSerializer. Both methods catch
 * every exception and log it, then return empty settings or false. Callers therefore never see a
 * file or format error thrown.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Reads and writes the mail notification settings (XML).</summary>
    public static class EmailNotifyConfigFile
    {
        /// <summary>The settings, or empty settings (no server, no receivers) when the file is missing or unreadable.</summary>
        public static EMailNotifyConfig LoadEMailSettingConfigFile(string fileName)
        {
            try
            {
                // A null or empty name, or a missing file, returns empty settings without logging
                // anything.
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    using (FileStream fs = File.OpenRead(fileName))
                    {
                        // Empty settings have no server or receivers, so EMailSendError reports
                        // them as invalid.
                        return (EMailNotifyConfig)new XmlSerializer(typeof(EMailNotifyConfig)).Deserialize(fs) ?? new EMailNotifyConfig();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("LoadEMailSettingConfigFile " + fileName + ": " + ex.Message);
            }
            return new EMailNotifyConfig();
        }

        public static bool SaveEMailSettingConfigFile(string fileName, EMailNotifyConfig config)
        {
            try
            {
                // The parent folder is created so that a first save into a new folder works; an
                // existing file is overwritten.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                using (FileStream fs = File.Create(fileName))
                {
                    new XmlSerializer(typeof(EMailNotifyConfig)).Serialize(fs, config);
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("SaveEMailSettingConfigFile " + fileName + ": " + ex.Message);
                // The reason is only logged, and the caller gets just false.
                return false;
            }
        }
    }
}

/*
 * Loads the cloud hosts from an XML file with XmlSerializer, and returns a new CloudServerConfig
 * with both hosts empty when the name is empty, the file is absent, the content is null or reading
 * throws, so the result is never null.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>Reads config\CloudServerConfig.xml.</summary>
    public static class CloudServerConfigManager
    {
        /// <summary>The hosts of the file; empty hosts when it is missing or unreadable.</summary>
        public static CloudServerConfig ReadCloudServerConfigInfo(string fileName)
        {
            try
            {
                // Backslashes become the platform separator, so a Windows-style name such as
                // config\CloudServerConfig.xml also opens under Mono.
                string path = fileName?.Replace('\\', Path.DirectorySeparatorChar);
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    using (FileStream fs = File.OpenRead(path))
                    {
                        return (CloudServerConfig)new XmlSerializer(typeof(CloudServerConfig)).Deserialize(fs) ?? new CloudServerConfig();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, not thrown, and control falls through to the empty config
                // below.
                SystemLogCtrl.Error("ReadCloudServerConfigInfo " + fileName + ": " + ex.Message);
            }
            return new CloudServerConfig();
        }
    }
}

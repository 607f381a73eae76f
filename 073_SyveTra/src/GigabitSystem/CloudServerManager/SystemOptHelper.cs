/*
 * Saves one string per file as a JSON string literal and reads it back. Both methods log errors
 * and swallow them, so a failed save returns false and a missing or broken file reads as null.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>Keeps small settings of the cloud dialogs as JSON files (the chosen node label).</summary>
    public static class SystemOptHelper
    {
        public static bool SaveConfigFile(string value, string fileName)
        {
            try
            {
                // The parent folder is created first, so the first save into a folder that does
                // not exist yet does not fail.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                File.WriteAllText(fileName, JsonConvert.SerializeObject(value));
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("SaveConfigFile " + fileName + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>The value saved by SaveConfigFile, or null.</summary>
        public static string ReadConfigFile(string fileName)
        {
            try
            {
                // Deserializing as a string undoes the JSON quoting that SaveConfigFile added.
                // Content that is not a JSON string may throw, which is logged.
                return File.Exists(fileName) ? JsonConvert.DeserializeObject<string>(File.ReadAllText(fileName)) : null;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("ReadConfigFile " + fileName + ": " + ex.Message);
                return null;
            }
        }
    }
}

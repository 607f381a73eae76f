using System.Collections.Generic;
using System.IO;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>File helpers of the old stack.</summary>
    public static class FileHelper
    {
        /// <summary>
        /// Adds the full path of every file under path (its sub-folders included, in name order)
        /// to filePaths, creating the list when it is null. A missing or unreadable folder adds nothing.
        /// </summary>
        public static void GetPathFiles(string path, ref List<string> filePaths)
        {
            if (filePaths == null)
            {
                filePaths = new List<string>();
            }
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return;
            }
            try
            {
                string[] files = Directory.GetFiles(path);
                System.Array.Sort(files, System.StringComparer.OrdinalIgnoreCase);
                filePaths.AddRange(files);
                string[] folders = Directory.GetDirectories(path);
                System.Array.Sort(folders, System.StringComparer.OrdinalIgnoreCase);
                foreach (string folder in folders)
                {
                    GetPathFiles(folder, ref filePaths);
                }
            }
            catch (IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
        }
    }
}

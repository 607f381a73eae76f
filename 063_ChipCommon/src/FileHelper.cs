using System;
using System.Collections.Generic;
using System.IO;

namespace ChipCommon
{
    /// <summary>File listing for the plug-in folders (Resource\ChipLib\&lt;chip&gt;_Dic and the like).</summary>
    public static class FileHelper
    {
        /// <summary>Full paths of the files directly in <paramref name="path"/>, by name; empty when the folder is missing.</summary>
        public static List<string> GetAllFilePath(string path)
        {
            List<string> files = new List<string>();
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return files;
            }
            files.AddRange(Directory.GetFiles(path));
            files.Sort(StringComparer.OrdinalIgnoreCase);
            return files;
        }
    }
}

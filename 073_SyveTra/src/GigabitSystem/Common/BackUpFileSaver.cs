using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Files of a configuration backup (a zip holding a backup folder of sender.cfg, screen.scr,
    /// version.cfg...): clearing the work folder, unpacking, checking and reading the XML files.
    /// </summary>
    public class BackUpFileSaver
    {
        /// <summary>Deletes the files of folder (with deleteSubFolders its sub-folders too); a missing folder is created empty.</summary>
        public void DirectoryFilesClear(string folder, bool deleteSubFolders)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                return;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
            if (deleteSubFolders)
            {
                foreach (string sub in Directory.GetDirectories(folder))
                {
                    Directory.Delete(sub, true);
                }
            }
        }

        /// <summary>Unpacks the zip file into folder, replacing files of the same name; entries that would land outside folder are skipped.</summary>
        public void UnZip(string zipFile, string folder)
        {
            string root = Path.GetFullPath(folder);
            Directory.CreateDirectory(root);
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.GetFullPath(Path.Combine(root, entry.FullName.Replace('\\', Path.DirectorySeparatorChar)));
                    if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }

        /// <summary>Whether folder (with searchSubFolders also its sub-folders) holds a file named fileName.</summary>
        public bool DirectoryCheckExistFiles(string folder, string fileName, bool searchSubFolders)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return false;
            }
            return Directory.GetFiles(folder, fileName, searchSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).Length > 0;
        }

        /// <summary>The object an XML file holds; default (null) when it is missing or not such an object.</summary>
        public T DeserializeXMLToObj<T>(string fileName)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is IOException || ex is XmlException)
            {
                return default(T);
            }
        }
    }
}

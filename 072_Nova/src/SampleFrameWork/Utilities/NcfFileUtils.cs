using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// The plain NCF file of exported cabinets: a zip of the files with a "filelist.json" listing
    /// each file's name, source and version.
    /// </summary>
    public static class NcfFileUtils
    {
        public class FileListItem
        {
            public string filename { get; set; }
            [JsonIgnore]
            public string fileFullName { get; set; }
            public string source { get; set; }
            public string version { get; set; }
        }

        public static void WriteToNcf(List<FileListItem> files, string outFilePath)
        {
            var entries = new Dictionary<string, byte[]>();
            foreach (var file in files)
            {
                entries[file.filename] = File.ReadAllBytes(file.fileFullName);
            }
            entries["filelist.json"] = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(files.ToList()));
            File.WriteAllBytes(outFilePath, ZipUtils.CompressionData(entries, null, ZipType.Zip, Encoding.UTF8));
        }
    }
}

using System.IO;
using System.Text;

namespace Nova.DMLayer.Object.Helper
{
    /// <summary>Reads data-model JSON files.</summary>
    public static class JsonFileOperation
    {
        /// <summary>The file's text (UTF-8); empty when the file is missing.</summary>
        public static string GetJsonFromFile(string filePath)
        {
            return File.Exists(filePath) ? File.ReadAllText(filePath, Encoding.UTF8) : string.Empty;
        }
    }
}

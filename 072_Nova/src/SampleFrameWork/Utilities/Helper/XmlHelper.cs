using System;
using System.IO;
using System.Xml.Serialization;

namespace Nova.SampleFrameWork.Utilities.Helper
{
    /// <summary>Reads an object from an XML file (XmlSerializer).</summary>
    public static class XmlHelper
    {
        /// <summary>Fills <paramref name="param"/> from the file; false (param unchanged) when the file is missing or unreadable.</summary>
        public static bool DeSerializeData<T>(string path, ref T param)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    param = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

using System;
using System.IO;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The schedule of the automatic point detection (config\TimePointDetectInfo.xml): whether it is
    /// on, when it runs (daily, weekly on WeekTimeTypeInfo, monthly on PointDetectDay, at the time of
    /// PointDetectTime) and from which result a mail is sent.
    /// </summary>
    public class TimePointDetectInfo : ICloneable
    {
        public bool OpenTimePointDetect { get; set; }

        public TimePointDetectModel TimePointDetectModelInfo { get; set; }

        /// <summary>Only the hour and minute count.</summary>
        public DateTime PointDetectTime { get; set; }

        public DayOfWeek WeekTimeTypeInfo { get; set; }

        /// <summary>Day of the month (a day past the month's end means its last day).</summary>
        public int PointDetectDay { get; set; } = 1;

        public ErrPointSendMailType ErrPointPersentType { get; set; }

        /// <summary>Bad points (all three colours) from which a mail is sent, in Count mode.</summary>
        public int ErrPointCount { get; set; }

        /// <summary>Bad points per thousand (of points × 3 colours) from which a mail is sent, in Percentage mode.</summary>
        public float ErrorPointPersent { get; set; }

        /// <summary>Reads the schedule; false and null when the file is missing or not a schedule.</summary>
        public static bool ReadXmlFile(string fileName, out TimePointDetectInfo info)
        {
            info = null;
            try
            {
                using (FileStream fs = File.OpenRead(fileName))
                {
                    info = (TimePointDetectInfo)new XmlSerializer(typeof(TimePointDetectInfo)).Deserialize(fs);
                }
                return info != null;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("TimePointDetectInfo.ReadXmlFile " + fileName + ": " + ex.Message);
                info = null;
                return false;
            }
        }

        /// <summary>Writes the schedule (creating the folder).</summary>
        public static bool WriteXmlFile(string fileName, TimePointDetectInfo info)
        {
            try
            {
                string dir = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                using (FileStream fs = File.Create(fileName))
                {
                    new XmlSerializer(typeof(TimePointDetectInfo)).Serialize(fs, info);
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("TimePointDetectInfo.WriteXmlFile " + fileName + ": " + ex.Message);
                return false;
            }
        }

        public object Clone() => MemberwiseClone();
    }
}

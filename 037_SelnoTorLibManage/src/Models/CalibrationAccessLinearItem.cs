/*
 * Holds a name, a cabinet file name and an add time kept as text, with a computed DateTime view of
 * it.
 */
namespace SelnoTor.LibManage.Models
{
    using Newtonsoft.Json;
    using System;

    public class CalibrationAccessLinearItem
    {
        public string Name { get; set; }
        public string CabinetFileName { get; set; }

        public string AddTime { get; set; }
        /// <summary>
        /// Ignored by Json.NET; the value is parsed afresh on each read and falls back to
        /// DateTime.MinValue for null or unparseable text.
        /// </summary>
        [JsonIgnore]
        public DateTime AddDate
        {
            get
            {
                DateTime result;

                if (DateTime.TryParse(this.AddTime, out result))
                {
                    return result;
                }

                return DateTime.MinValue;
            }
        }
    }
}

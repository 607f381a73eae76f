/*
 * Holds one imported basic-test record with its times kept as strings. AddDate is excluded from
 * JSON, so only the AddTime string is serialized.
 */
using System;
using Newtonsoft.Json;
namespace SelnoTor.LibManage.Models
{
    /// <summary>
    /// 基本测试模型数据
    /// </summary>
    public class BasicTestItem
    {
        /// <summary>
        /// 基本测试名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 对应的卡组文件名
        /// </summary>
        public string CabinetFileName { get; set; }
        /// <summary>
        /// 导入时间
        /// </summary>
        public string AddTime { get; set; }

        [JsonIgnore]
        public DateTime AddDate
        {
            get
            {
                // A null, empty or unparsable AddTime gives DateTime.MinValue instead of throwing;
                // parsing uses the current culture.
                if (DateTime.TryParse(AddTime, out var date))
                {
                    return date;
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }
    }
}

/*
 * Lets Newtonsoft.Json carry byte[] as a string of comma-separated decimal bytes in brackets:
 * bytes {1,2} are written as "[1,2]". Reading accepts that form or a Base64 string. JsonHelper
 * adds this converter to its serializer settings.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Commom.Helper
{
    /// <summary>
    /// 官方json库不支持byte[]的处理，所以需此类进行扩展
    /// </summary>
    public class JsonByteArrayConverter : JsonConverter
    {
        /// <summary>
        /// 写
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            //转换为字符串
            StringBuilder stringBuilder = new StringBuilder();

            byte[] bytes = value as byte[];
            if (bytes != null)
            {
                foreach (byte b in bytes)
                    stringBuilder.AppendFormat("{0},", b);
            }

            // Trim(',') removes the trailing comma that AppendFormat leaves: bytes 1,2 build
            // "1,2," and are written as "[1,2]". A value that is not a byte[] is written as "[]".
            writer.WriteValue("[" + stringBuilder.ToString().Trim(',') + "]");
        }

        /// <summary>
        /// 读
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var str = reader.Value.ToString().Replace("[", "").Replace("]", "");

            if (objectType == typeof(byte[]))
            {
                // The brackets are already stripped, so an empty array "[]" becomes "". That
                // passes the Base64 test and decodes to an empty array. Text that contains commas
                // never passes.
                if(IsBase64String(str))
                {
                    return Convert.FromBase64String(str);
                }
                var dataArr = str.Split(',');
                return dataArr.Select(x => byte.Parse(x)).ToArray();
            }
            else
                return reader.Value;
        }

        /// <summary>
        /// 转换
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(byte[]);
        }

        public static bool IsBase64String(string s)
        {
            s = s.Trim();
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }
    }
}

/*
 * Static string helpers that check user-entered names against fixed character rules, normalise
 * text and export file names, and turn Chinese names into uppercase initials. The validators are
 * independent of each other. The initials path runs from ConvertChineseNameToInitials to
 * ConvertChineseToPinYin to GetPinyinInitial, which checks the PinyinInitials table before it
 * falls back to GB2312 byte ranges.
 */
using System;
using System.IO;
using Common.Log;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace Commom.Helper
{
    public class TextHelper
    {
        /// <summary>
        /// Allows one or more ASCII letters, digits and underscores; TextAstrictName and
        /// TextAstrictCombox use the same pattern. A null argument makes Regex.IsMatch throw.
        /// </summary>
        public static bool TextAstrict(string s)
        {
            string patten = "^[A-Za-z0-9_]+$";
            bool isRight = Regex.IsMatch(s, patten);
            return isRight;
            
        }
        /// <summary>/// 去掉字符串中的换行符/// </summary> 
        /// <param name="value">原始字符串 </param>/// <returns></returns>
        public static string RemoveLineBreaks(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // A null input becomes an empty string, and an empty input stays empty.
                return value ?? string.Empty;
                
            }
            return value.Replace("\r", string.Empty)        //去掉换行符
                        .Replace("\n", string.Empty)        //去掉换行符
                        .Trim();                            //去掉两端的空格
        }
        public static string EnsureExportFileExtension(string pathOrName, string extension)
        {
            // If the name or the extension is blank, the name is returned untouched, even when it
            // is null.
            if (string.IsNullOrWhiteSpace(pathOrName) || string.IsNullOrWhiteSpace(extension))
                return pathOrName;

            // The extension works with or without a leading dot, so ("report", "csv") gives
            // "report.csv". "data.CSV" with ".csv" comes back unchanged because the comparison
            // ignores case.
            var ext = extension.StartsWith(".") ? extension : "." + extension;
            if (pathOrName.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                return pathOrName;
            return pathOrName + ext;
        }
        public static bool TextAstrictCabinetName(string s)
        {
            if (string.IsNullOrEmpty(s))
                return false;
            // The file-name check runs first, so a character the pattern lists but the file system
            // forbids, such as '/', is still rejected.
            if (s.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return false;
            string patten = @"^[A-Za-z0-9-_!@#$%^&(),./ ]+$";
            return Regex.IsMatch(s, patten);
        }
        public static bool TextAstrictName(string s)
        {
            string patten = "^[A-Za-z0-9_]+$";
            bool isRight = Regex.IsMatch(s, patten);
            return isRight;

        }
        public static bool TextAstrictLightBoardName(string s)
        {
            // Same rule as TextAstrictName, but spaces are also allowed.
            string patten = "^[A-Za-z0-9_ ]+$";
            return Regex.IsMatch(s, patten);

        }

        public static bool TextAstrictCombox(string s)
        {
            string patten = "^[A-Za-z0-9_]+$";
            bool isRight = Regex.IsMatch(s, patten);
            return isRight;

        }
        public static bool TextAstrictFolder(string s)
        {
            // The negative lookahead rejects con, prn, aux, nul, com1–com9 and lpt1–lpt9, either
            // alone or followed by a dot, and rejects names with leading or trailing whitespace.
            // What remains must be 1 to 255 characters, none of them \ / : * ? " < > |. For
            // example, "con.txt" and " a" fail, while "data" passes.
            string patten = @"(?!((^(con)$)|^(con)\..*|(^(prn)$)|^(prn)\..*|(^(aux)$)|^(aux)\..*|(^(nul)$)|^(nul)\..*|(^(com)[1-9]$)|^(com)[1-9]\..*|(^(lpt)[1-9]$)|^(lpt)[1-9]\..*)|^\s+|.*\s$)(^[^\\/:*?""<>|]{1,255}$)";
            bool isRight = Regex.IsMatch(s, patten);
            return isRight;

        }

        public static bool IsValidString(string input)
        {
            // Allows letters, digits, underscores and hyphens. A null input throws.
            return Regex.IsMatch(input, "^[a-zA-Z0-9_-]+$");
        }

        public static bool IsValidStringForFile(string input)
        {
            if (string.IsNullOrEmpty(input))
                return false;

            // Rejects an empty string, a leading or trailing '-' or '_', and more than one of them
            // in total. "a-b" passes and "a-b_c" fails; no other characters are checked.
            if (input.StartsWith("-") || input.StartsWith("_") || input.EndsWith("-") || input.EndsWith("_"))
                return false;

            var hyphenCount = input.Count(c => c == '-');
            var underscoreCount = input.Count(c => c == '_');

            if (hyphenCount + underscoreCount > 1)
                return false;

            return true;
        }
        public static bool IsValidForlderName(string input)
        {
            // Also allows CJK ideographs in U+4E00–U+9FA5.
            return Regex.IsMatch(input, @"^[\u4e00-\u9fa5a-zA-Z0-9-_]+$");
        }
        public static bool IsValidStringEndWithNumber(string input)
        {
            // Only the last character is tested, so "ab1" matches.
            return Regex.IsMatch(input, @"\d$");
        }

        public static bool TextAstrictNumber(string s)
        {
            // Digits only; an empty string fails.
            string patten = "^[0-9]+$";
            bool isRight = Regex.IsMatch(s, patten);
            return isRight;

        }

        /// <summary>
        /// 项目中存储了个有些字没有的，需要手动补充
        /// </summary>
        private static readonly Dictionary<char, string> PinyinInitials = new Dictionary<char, string>
        {
             {'怡', "Y"}, {'鑫', "X"} ,{'熙', "X"}, {'莹', "Y"} ,{'颖', "Y"},{'睿', "R"},{'馨', "X"},{'倩', "Q"},{'筱', "X"},{'婧', "J"},{'茜', "X"},
            {'芷', "Z"}, {'琦', "Q"} ,{'琬', "W"}, {'琰', "Y"} ,{'璐', "L"}
        };
        /// <summary>
        /// 使用内置方法进行转换（不依赖外部库）
        /// </summary>
        public static string ConvertChineseNameToInitials(string chineseName)
        {
            // A null or empty name gives an empty string. Any exception is logged, and the
            // original name is returned unconverted.
            if (string.IsNullOrEmpty(chineseName))
                return string.Empty;

            try
            {
                return ConvertChineseToPinYin(chineseName);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = $"TextHelper.ConvertChineseNameToInitials", Content = $"解析作者名{ex.Message}\n{ex.StackTrace}", ErrLevel = default(ErrLevel) });
                return chineseName;
            }
            
          
        }

        /// <summary>
        /// 简单的中文到拼音首字母转换
        /// </summary>
        private static string ConvertChineseToPinYin(string chinese)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in chinese)
            {
                // Characters outside 0x4E00–0x9FBB are copied unchanged. The final ToUpper turns
                // Latin letters such as "ab" into "AB".
                if (c >= 0x4E00 && c <= 0x9FBB) // 中文字符范围
                {
                    // 这里使用简化的映射，实际项目中可能需要更完整的拼音库
                    string initial = GetPinyinInitial(c);
                    sb.Append(initial);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// 获取单个中文字符的拼音首字母（简化版本）
        /// </summary>
        private static string GetPinyinInitial(char c)
        {
            // 简化的拼音首字母映射表（仅包含常见字符）
            try
            {
                if (PinyinInitials.ContainsKey(c))
                {
                    return PinyinInitials[c];
                }
                // A character that encodes to fewer than two bytes is returned as itself.
                byte[] zifuArray = Encoding.GetEncoding("gb2312").GetBytes(c.ToString());
                if (zifuArray.Length < 2)
                    return c.ToString();
                // The two bytes form a negative number: bytes 0xB0, 0xA1 give 176*256+161-65536 =
                // -20319, the start of the "A" range. The ranges are checked in ascending order,
                // and a value that falls in none of them also gives "A".
                int i = (zifuArray[0] * 256) + zifuArray[1] - 65536;
                if (i >= -20319 && i <= -20284) return "A";
                if (i >= -20283 && i <= -19776) return "B";
                if (i >= -19775 && i <= -19219) return "C";
                if (i >= -19218 && i <= -18711) return "D";
                if (i >= -18710 && i <= -18527) return "E";
                if (i >= -18526 && i <= -18240) return "F";
                if (i >= -18239 && i <= -17923) return "G";
                if (i >= -17922 && i <= -17418) return "H";
                if (i >= -17417 && i <= -16475) return "J";
                if (i >= -16474 && i <= -16213) return "K";
                if (i >= -16212 && i <= -15641) return "L";
                if (i >= -15640 && i <= -15166) return "M";
                if (i >= -15165 && i <= -14923) return "N";
                if (i >= -14922 && i <= -14915) return "O";
                if (i >= -14914 && i <= -14631) return "P";
                if (i >= -14630 && i <= -14150) return "Q";
                if (i >= -14149 && i <= -14091) return "R";
                if (i >= -14090 && i <= -13319) return "S";
                if (i >= -13318 && i <= -12839) return "T";
                if (i >= -12838 && i <= -12557) return "W";
                if (i >= -12556 && i <= -11848) return "X";
                if (i >= -11847 && i <= -11056) return "Y";
                if (i >= -11055 && i <= -10247) return "Z";
                return "A";
            }
            catch (Exception e)
            {
                // Encoding or lookup failures are logged and give "A".
                LogHelper.WriteLog(new MsgInfo() { Caption = $"TextHelper.GetPinyinInitial", Content = $"解析作者名{e.Message}\n{e.StackTrace}", ErrLevel = default(ErrLevel) });
                return "A";
            }
        }
    }
}

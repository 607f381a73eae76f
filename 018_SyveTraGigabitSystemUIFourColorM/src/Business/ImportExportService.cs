/*
 * Reads and writes coefficient files whose text is Base64 of a UTF-8 JSON object. Export checks
 * the coefficient byte length, Base64-encodes the bytes into the DataV3 field of a hand-built
 * Version 4 JSON, Base64-encodes the whole JSON again and writes it as ASCII text. Import undoes
 * these layers in reverse: it trims and decodes the file, deserializes into AvgCoefficientMatrix,
 * accepts only version 4, then decodes DataV3 and checks its length again. Both methods return a
 * bool and put either one of the error code constants or an exception message into the out error
 * parameter.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business
{
    /// <summary>
    /// .mbc 导入导出：Base64(UTF-8 JSON)，Version 4，DataV3 承载系数数据。
    /// </summary>
    public class ImportExportService
    {
        /// <summary>
        /// These codes go into the out error parameter; an exception not handled by a specific
        /// check puts its Message text there instead, so callers can receive either form.
        /// </summary>
        public const string ErrorVersionMismatch = "VersionMismatch";
        public const string ErrorCoefLengthInvalid = "CoefLengthInvalid";
        public const string ErrorFormatInvalid = "FormatInvalid";
        public const string ErrorFileMissing = "FileMissing";
        public const string ErrorParamInvalid = "ParamInvalid";
        /// <summary>
        /// Written into the Source field of every exported JSON.
        /// </summary>
        public const string ExportSourceLct = "LCT";

        /// <summary>
        /// Fails with ParamInvalid for an empty path or null data, with CoefLengthInvalid when the
        /// length is not exactly BatchCoefficientLength, and with the exception message when
        /// writing throws; an existing file is overwritten.
        /// </summary>
        public bool TryExportMbc(string filePath, byte[] coefData, out string error)
        {
            error = null;
            try
            {
                if (string.IsNullOrEmpty(filePath) || coefData == null)
                {
                    error = ErrorParamInvalid;
                    return false;
                }

                if (!IsValidCoefLength(coefData.Length))
                {
                    error = ErrorCoefLengthInvalid;
                    return false;
                }

                byte[] jsonUtf8 = BuildV4JsonUtf8(coefData);
                string base64 = Convert.ToBase64String(jsonUtf8);
                // Base64 output contains only ASCII characters, so ASCII encoding writes it byte
                // for byte.
                File.WriteAllText(filePath, base64, Encoding.ASCII);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// coefData stays null on every failure path and is assigned only after all checks pass.
        /// </summary>
        public bool TryImportMbc(string filePath, out byte[] coefData, out string error)
        {
            coefData = null;
            error = null;
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    error = ErrorFileMissing;
                    return false;
                }

                // Trim drops surrounding whitespace, such as a trailing newline, which
                // Convert.FromBase64String would otherwise have to accept or reject.
                string base64 = File.ReadAllText(filePath, Encoding.ASCII).Trim();
                if (string.IsNullOrEmpty(base64))
                {
                    error = ErrorFormatInvalid;
                    return false;
                }

                byte[] jsonBytes;
                try
                {
                    jsonBytes = Convert.FromBase64String(base64);
                }
                catch (FormatException)
                {
                    error = ErrorFormatInvalid;
                    return false;
                }

                AvgCoefficientMatrix matrix;
                try
                {
                    // Any deserialization exception, such as malformed JSON or a field of the
                    // wrong type, is reported as FormatInvalid rather than as its message.
                    matrix = DeserializeJson(jsonBytes);
                }
                catch
                {
                    error = ErrorFormatInvalid;
                    return false;
                }

                if (matrix == null)
                {
                    error = ErrorFormatInvalid;
                    return false;
                }

                // Rounding allows a non-integer stored value, so a Version of 3.9 becomes 4 and is
                // accepted.
                int version = (int)Math.Round((double)matrix.Version);
                // Versions 2 and 3 are recognised but rejected below with VersionMismatch, while
                // any other value is FormatInvalid, so a caller can tell an older file from a
                // corrupt one.
                if (version != 2 &&
                    version != 3 &&
                    version != 4)
                {
                    error = ErrorFormatInvalid;
                    return false;
                }

                if (version != 4)
                {
                    error = ErrorVersionMismatch;
                    return false;
                }

                byte[] decoded;
                // A missing or empty DataV3, text that is not Base64, or text that decodes to zero
                // bytes all give CoefLengthInvalid.
                if (!TryDecodeDataV3(matrix.DataV3, out decoded))
                {
                    error = ErrorCoefLengthInvalid;
                    return false;
                }

                if (!IsValidCoefLength(decoded.Length))
                {
                    error = ErrorCoefLengthInvalid;
                    return false;
                }

                coefData = decoded;
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The JSON is built by concatenation and needs no escaping, because Base64 text and the
        /// LCT constant contain no quote or backslash. Data is always nine zeros; the coefficients
        /// travel only in DataV3.
        /// </summary>
        private static byte[] BuildV4JsonUtf8(byte[] coefData)
        {
            string base64 = Convert.ToBase64String(coefData);
            string json = "{\"Version\":4,\"Data\":[0,0,0,0,0,0,0,0,0],\"DataV3\":\"" + base64 +
                "\",\"Source\":\"" + ExportSourceLct + "\"}";
            return Encoding.UTF8.GetBytes(json);
        }

        private static bool TryDecodeDataV3(string dataV3Base64, out byte[] decoded)
        {
            decoded = null;
            if (string.IsNullOrEmpty(dataV3Base64))
            {
                return false;
            }

            try
            {
                decoded = Convert.FromBase64String(dataV3Base64);
                return decoded != null && decoded.Length > 0;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// The length must equal the protocol constant exactly; if that constant is zero or
        /// negative, every length is rejected.
        /// </summary>
        private static bool IsValidCoefLength(int length)
        {
            int expected = FourColorProtocolAddresses.BatchCoefficientLength;
            return expected > 0 && length == expected;
        }

        /// <summary>
        /// Returns null when the result is not an AvgCoefficientMatrix; exceptions are not caught
        /// here and reach TryImportMbc, which maps them to FormatInvalid.
        /// </summary>
        private static AvgCoefficientMatrix DeserializeJson(byte[] jsonBytes)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(AvgCoefficientMatrix));
            using (MemoryStream ms = new MemoryStream(jsonBytes))
            {
                return serializer.ReadObject(ms) as AvgCoefficientMatrix;
            }
        }
    }
}

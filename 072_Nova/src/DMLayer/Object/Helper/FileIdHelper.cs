using System;
using System.Linq;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.DMLayer.Object.Helper
{
    /// <summary>
    /// Cabinet file ids: a new GUID's 16 bytes (ReceiverCard.CabinetConfigGuid) and their hex text,
    /// which names the cabinet's file in the by-id library.
    /// </summary>
    public static class FileIdHelper
    {
        public static byte[] GenerateFileIDBytes()
        {
            return Guid.NewGuid().ToByteArray();
        }

        /// <summary>Upper-case hex of the bytes, no separators; empty for null or no bytes.</summary>
        public static string ToHexStrFromByte(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return string.Empty;
            }
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>Gives the card a new id when it has none, or always when <paramref name="overWrite"/>.</summary>
        public static void SetCabinetFileId(ref ReceiverCard card, bool overWrite = false)
        {
            if (card == null)
            {
                return;
            }
            if (overWrite || card.CabinetConfigGuid == null || card.CabinetConfigGuid.Length == 0)
            {
                card.CabinetConfigGuid = GenerateFileIDBytes();
            }
        }
    }
}

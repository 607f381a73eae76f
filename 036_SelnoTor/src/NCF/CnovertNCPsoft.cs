/*
 * Fills a receiver card's NCP soft-space block from package metadata and offers byte helpers
 * around it: ASCII conversion with truncation, JSON serialization of the card and MD5 hashing.
 * SetNCPsoft replaces card.NcpSpace with a fresh instance and carries over only the cabinet
 * solution type id. It then writes fixed markers, the amendment number and GUID, version bytes
 * parsed from the program version, a status byte and the manufacturer. Next it calls
 * ConvertMode.UpdateCardSoft, and only after that writes the names, latency and order number from
 * baseInfo.
 */
using System;
using System.Text;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.ScanBoard.Mode;
using Nova.DMLayer.Object.Cabinet;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.Utilities;
using Nova.SILayer.HardwareWrapper;
using Singleton;
using Common.ImageQuality;

namespace SelnoTor.NCF
{
    /// <summary>
    /// 转换NCPsoft 文件
    /// </summary>
    public class CnovertNCPsoft : AbstractService<CnovertNCPsoft>
    {
        /// <summary>
        /// 接收卡转换成结构体
        /// </summary>
        public void SetNCPsoft(ReceiverCard card, Nova.SampleFrameWork.Utilities.NcfPackageUtils.Description nCFExtend, Nova.SampleFrameWork.Utilities.NcfPackageUtils.BaseInfo baseInfo)
        {
            // A null card is left untouched and nothing is logged.
            if (null != card)
            {
                   // The id is read before NcpSpace is replaced, because the new instance would
                   // otherwise lose it.
                   ushort CabinetSolutionTypeId = card.NcpSpace.CabinetSolutionTypeId;
                card.NcpSpace = new NcPSoftSpaceMode();
           
                card.NcpSpace.NcpValid = true;
                card.NcpSpace.NCPValidTag = 0x5A;//软件生效
                card.NcpSpace.NCPSoftSpaceVerision = 0x10;
                card.NcpSpace.CabinetSolutionTypeId = CabinetSolutionTypeId;
                try
                {
                    // The amendment number and GUID are set before the version is parsed, so a
                    // version that does not parse resets only the version parts.
                    card.NcpSpace.NcpModifiedVerSion = (byte)Convert.ToInt32(card.ConstData.CabinetConstructionInfo.FilePropertySet.AmendmentNum);
                    card.NcpSpace.CabinetGUID = card.CabinetConfigGuid;
                    //由于部分软件版本不是1.2.3这种
                    string[] str = new string[4];
                    str = card.Program.Version.TrimStart('V', 'v').Split('.');
                    card.NcpSpace.NcpMajorVerSion = (byte)Convert.ToInt32(str[0]);
                    card.NcpSpace.NcpMinorVerSion = (byte)Convert.ToInt32(str[1]);
                    card.NcpSpace.NcpReviseVerSion = (byte)Convert.ToInt32(str[2]);
                    card.NcpSpace.NcpLastVersion = (byte)Convert.ToInt32(str[3]);

                }
                catch (Exception ex)
                {
                    // The version falls back to 1.0.0.0. If the amendment conversion itself threw,
                    // CabinetGUID was never set either.
                    Common.Log.LogHelper.WriteLog("CnovertNCPsoft.SetNCPsoft", ex);
                    card.NcpSpace.NcpMajorVerSion = 1;
                    card.NcpSpace.NcpMinorVerSion = 0;
                    card.NcpSpace.NcpReviseVerSion = 0;
                    card.NcpSpace.NcpLastVersion = 0;
                }
                // A nonzero NewStatus wins. Otherwise the Status strings are tested in order and
                // map to 0x07, 0x05 and 0x06. Any other text leaves NCPStatus as the fresh
                // NcPSoftSpaceMode initialized it.
                if ((int)baseInfo.NewStatus != 0)
                {
                    card.NcpSpace.NCPStatus = (byte)baseInfo.NewStatus;
                }
                else
                {
                    if (baseInfo.Status == "NovaRelease")
                    {
                        card.NcpSpace.NCPStatus = (byte)0x07;
                    }
                    if (baseInfo.Status == "Testing")
                    {
                        card.NcpSpace.NCPStatus = (byte)0x5;
                    }
                    if (baseInfo.Status == "Release")
                    {
                        card.NcpSpace.NCPStatus = (byte)0x6;
                    }
                }

                // Without a description the manufacturer name stays unset.
                if (nCFExtend != null)
                {
                    card.NcpSpace.ManufactureName = nCFExtend.organization;
                }
                // The fields written after this call are assigned last, so the baseInfo values
                // below win over anything the call may put into them.
                SelnoTor.Send.ConvertMode.UpdateCardSoft(card);

                card.NcpSpace.CabinetName =baseInfo.name;
                card.NcpSpace.ReceiveCardName = baseInfo.cardModel;
                card.NcpSpace.DriverICName = baseInfo.icType;
                card.NcpSpace.DecodeICName = baseInfo.decodeType;
                // frameDelay is narrowed to a single byte.
                card.NcpSpace.DisplayLatency = (byte)baseInfo.frameDelay;
                card.NcpSpace.OrderNo = baseInfo.ClientOrderNo;
            }
        }

        public NcPSoftSpaceMode ConvertDatatoSpace(byte[] data)
        {
            NcPSoftSpaceMode convert = new NcPSoftSpaceMode();
            return convert;
        }

        /// <summary>
        /// 字符类，转成ad
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <returns></returns>
        public byte[] StrtoASCII(string xmlStr, Int32 maxLenth)
        {
            // Encoding.ASCII turns non-ASCII characters into '?', and a null string throws.
            byte[] Ascii = Encoding.ASCII.GetBytes(xmlStr);

            // Longer input is cut to maxLenth bytes, so "ABCDE" with 3 gives the bytes of "ABC".
            // Shorter input comes back as is, without padding. A negative maxLenth throws when the
            // array is allocated.
            if (Ascii.Length > maxLenth)
            {
                byte[] ascii2 = new byte[maxLenth];
                Array.Copy(Ascii, 0, ascii2, 0, maxLenth);
                return ascii2;
            }
            else
            {
                return Ascii;
            }
        }

        public static String AsciiToStr(Byte[] buf)
        {
            // Bytes above 0x7F decode as '?'.
            return Encoding.ASCII.GetString(buf);
        }

        #region  卡信息（接口文档中有上面结构体）
        /// <summary>
        /// 卡信息（接口文档中有上面结构体）
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public byte[] ConvertCardToByte(ReceiverCard card)
        {
            // The card is saved to its JSON file before being serialized again, so every
            // conversion also persists the card.
            SelnoTor.LibManage.JsonFileOperation.SaveReceiverCard<ReceiverCard>(card);
            string jsonStr = SelnoTor.LibManage.FileConvert.ToJson(card);
            return Encoding.UTF8.GetBytes(jsonStr);
        }
        #endregion


        /// <summary>
        /// 转MD5码字符
        /// </summary>
        /// <param name="encypStr"></param>
        /// <returns></returns>
        public byte[] GetMD5ToByteArray(string encypStr)
        {
            // The result is always the 16-byte MD5 digest of the string's bytes.
            var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] b;
            try
            {
                b = System.Text.Encoding.GetEncoding("utf-8").GetBytes(encypStr);
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("CnovertNCPsoft.GetMD5ToByteArray", ex);
                // GBK is used only if the UTF-8 path throws, so the same text could hash
                // differently depending on which encoding succeeded.
                b = System.Text.Encoding.GetEncoding("gbk").GetBytes(encypStr);
            }
            byte[] encryptBytes = md5.ComputeHash(b);
            // Clear releases the provider's resources once the hash is computed.
            md5.Clear();
            return encryptBytes;
        }
    }
}

/*
 * Decodes a device capability byte block into feature flags on the shared
 * ConstFunctionList.Instance singleton, one bit per flag, and derives the image-link mode from
 * those flags. ConvertToFunctionByByte writes the flags first and then calls GetIntImageLink,
 * which reads them back. The link-mode helpers therefore give meaningful results only after the
 * flags are set. ConvertToFunctionByFunctions instead sets three flags from a list of Function
 * entries matched by register string and bit. GetImageLinkFromFunctionData computes a mode
 * straight from raw bytes without touching the singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Params;
using Nova.SampleFrameWork.Utilities;

namespace Commom.Helper
{
    public class FunctionHelper
    {
        public static void ConvertToFunctionByByte(byte[] data)
        {
            // A null block, or one shorter than 64 bytes, returns at once and leaves every flag on
            // the singleton at its previous value rather than clearing it.
            if (data == null || data.Length < 64)
            {
                return;
            }

            // Each flag tests one bit by mask; for example, data[2] = 0x60 has both 0x20 and 0x40
            // set, so HubEnabled and SmartModEnabled both become true.
            ConstFunctionList.Instance.HubEnabled = (data[2] & 0x20) != 0;
            ConstFunctionList.Instance.SmartModEnabled = (data[2] & 0x40) != 0;

            ConstFunctionList.Instance.ColorControl2 = (((data[6] & 0x04) >> 2) == 1);
            ConstFunctionList.Instance.FineGrayScale3 = (((data[6] & 0x01) >> 0) == 1);

            ConstFunctionList.Instance.IsMultiModeHighBitGamma = (((data[12] & 0x08) >> 3) == 1);
            ConstFunctionList.Instance.IsSupport22Bit = (((data[5] & 0x04) >> 2) == 1);

            // The chained assignment stores each thermal bit both on the singleton and in a local,
            // so Thermal below can combine them without reading the singleton back.
            bool  thermal1 = ConstFunctionList.Instance.ThermalV1 =
                     (((data[9] >> 1) & 0x01) == 1);
            bool thermal3 =ConstFunctionList.Instance.ThermalV3 =
                     (((data[13] >> 4) & 0x01) == 1);
            // IsSupportNew22bit is set to false whatever the data holds.
            ConstFunctionList.Instance.IsSupportNew22bit = false;
            ConstFunctionList.Instance.IsSupportAllGray = (((data[6] >> 6) & 0x01) == 1);
            ConstFunctionList.Instance.IsSupportbrightDarkLines = (((data[3] >> 4) & 0x01) == 1);
            ConstFunctionList.Instance.IsSupportLowCorrection = (((data[9] >> 5) & 0x01) == 1);
            // Thermal is true when either thermal version bit is set; for example, data[9] = 0x02
            // alone gives ThermalV1 and so makes Thermal true.
            ConstFunctionList.Instance.Thermal = thermal1 || thermal3;//5A也使用

            ConstFunctionList.Instance.IsSupportLumUpRC = (((data[7] & 0x10) >> 4) == 1);
            // The two 18-bit flags are decoded only when 22-bit support is absent; with data[5]
            // bit 0x04 set they are forced false even if their own bits are 1.
            if (!ConstFunctionList.Instance.IsSupport22Bit)
            {
                ConstFunctionList.Instance.IsSupport18Bit = (((data[3] >> 2) & 0x01) == 1);
                ConstFunctionList.Instance.IsSupport18BitV2 = (((data[15] >> 1) & 0x01) == 1);
            }
            else
            {
                ConstFunctionList.Instance.IsSupport18Bit = false;
                ConstFunctionList.Instance.IsSupport18BitV2 = false;
            }

            ConstFunctionList.Instance.IsSupport18BitGamma = (((data[4] >> 0) & 0x01) == 1);
            ConstFunctionList.Instance.IsSupportHighBitDepth = (((data[8] & 0x10) >> 4) == 1);
            ConstFunctionList.Instance.IsBPDataGroupExtend = (((data[14] >> 2) & 0x01) == 1);

            ConstFunctionList.Instance.IsBrightnessSuperDrive = (((data[11] & 0x40) >> 6) == 1);
            ConstFunctionList.Instance.IsSupportSoftThreshold = (((data[15] & 0x08) >> 3) == 1);
            ConstFunctionList.Instance.IsSupportWashPaintThrashold = (((data[19] >> 6) & 0x01) == 1);
            ConstFunctionList.Instance.ModEnabled = (data[15] & 0x20) != 0;
            ConstFunctionList.Instance.HubExtendEnabled = (data[15] & 0x40) != 0;

            ConstFunctionList.Instance.RestoreFactorySetting = (((data[16] & 0x04) >> 2) == 1);
            ConstFunctionList.Instance.ShutterFitModeSetting = (((data[7] & 0x80) >> 7) == 1);

            ConstFunctionList.Instance.IsBrightnessSuperDrive = (((data[11] & 0x40) >> 6) == 1);

            ConstFunctionList.Instance.IsSupportGroupMapping = (((data[15]) & 0x01) == 1);
            ConstFunctionList.Instance.DynamicCorrectionV2 = (((data[17]) & 0x01) == 1);



            ConstFunctionList.Instance.PhyTemperatureMoniter = (((data[17]) & 0x08) >> 3) == 1;

            ConstFunctionList.Instance.IsSupportScanCbb = (((data[17]) & 0x10) >> 4) == 1;


            ConstFunctionList.Instance.IsSupportScanP615 = (((data[17]) & 0x20) >> 5) == 1;

            ConstFunctionList.Instance.PhyTemperatureMoniter = (((data[17]) & 0x08) >> 3) == 1;

            ConstFunctionList.Instance.LowLatencyEnabled = (((data[4]) & 0x20) >> 5) == 1;

            ConstFunctionList.Instance.IsMutiFreDecodeParam = ((data[21] & 0x80) > 0);

            // The 24-bit link flag is always cleared here, so the GetIntImageLink call below can
            // yield MX20, PUS22, PUS20, PUS18 or Null, but not PUS24.
            ConstFunctionList.Instance.IsSupport24BitLink = false;
            ConstFunctionList.Instance.IsSupport22BitLink = ((data[20] & 0x10) >> 4) == 1;
            ConstFunctionList.Instance.IsSupport20BitLink = ((data[20] & 0x08) >> 3) == 1;

            ConstFunctionList.Instance.IsSupportLowGrayCard = ((data[18] & 0x10) >> 4) == 1;

            ConstFunctionList.Instance.IsSupportMG20 = ((data[22] & 0x04) >> 2) == 1;//MG2.0渲染卡支持  20171031

            // GetIntImageLink reads MG2.0, the link switches and FineGrayScale3 set above, so those
            // lines must stay before this call.
            ConstFunctionList.Instance.SelectBitLink = GetIntImageLink();

            ConstFunctionList.Instance.IsSupportPowerBackUp = (((data[2]) & 0x04) >> 2) == 1;
            ConstFunctionList.Instance.PowerBackupEn = (((data[22]) & 0x40) >> 6) == 1;

            ConstFunctionList.Instance.IsSupportDynEngineV12 = ((data[22] & 0x08) >> 3) == 1;//动态引擎v12支持 20180109
            ConstFunctionList.Instance.IsSupportPowerCollect = ((data[19] & 0x20) >> 5) == 1;//纹波指令支持  20180118

            ConstFunctionList.Instance.IsSupportCardBackUp = ((data[2] & 0x08) >> 3) == 1;//卡输出灯函数

            ConstFunctionList.Instance.IsNoSmartModuleExtend = ((data[25] & 0x40) >> 6) == 1;//仅支持常规 智能模组参数功能

            ConstFunctionList.Instance.IsChannelDrawPonit = ((data[19] & 0x80) >> 7) == 1;

            ConstFunctionList.Instance.IsSupportSmartStettingMaxVuale = ((data[19] &0x01) == 1);

            ConstFunctionList.Instance.IsSupportPeakBrightness = ((data[23] & 0x80) >> 7) == 1;//支持最大亮度点亮匹配函数 20190125

            ConstFunctionList.Instance.IsSupportEmc10 = (((data[9] & 0x10) >> 4) == 1);

        }
        /// <summary>
        /// Reads the same bit as IsSupportScanCbb above (data[17], mask 0x10) without touching the
        /// singleton; data must hold at least 18 bytes, as there is no null or length check.
        /// </summary>
        public static bool GetIsSupportScanCbbFunctionByByte(byte[] data)
        {
            return (((data[17] & 0x10) >> 4) == 1);
        }
        /// <summary>
        /// 将读写直连的函数列表转化进全局参数里面
        /// </summary>
        /// <param name="functions">函数列表</param>
        public static void ConvertToFunctionByFunctions(List<Function> functions)  //适配p615和Cbb加入Pcie的接口  20170401
        {
            //图像链接模式相关函数没有放在直连函数列表直接通过字节来获取
            Function fmultimode = functions.FirstOrDefault(f=>f.Byte.Equals("0x0200022b")&&f.Bit==0x01);
            // Entries are matched by exact register string and bit number; a missing entry sets
            // its flag to false rather than leaving the old value.
            Function fp615 = functions.Find(c => c.Byte == "0x02000231" && c.Bit == 0x06);
            Function fcbb = functions.Find(c => c.Byte == "0x02000231" && c.Bit == 0x05);
            ConstFunctionList.Instance.IsSupportScanCbb = fcbb != null ? fcbb.Enable : false;
            ConstFunctionList.Instance.IsSupportScanP615 = fp615 != null ? fp615.Enable : false;
            ConstFunctionList.Instance.IsSupportMultiMode = fmultimode != null ? fmultimode.Enable : false;
        }

        /// <summary>
        /// Unlike the flag-based GetIntImageLink, this takes 24-bit support from data[19] bit 0x02
        /// instead of forcing it off, and it needs at least 23 bytes. Checks run in priority order,
        /// so data[20] = 0x18 sets both the 22 and 20 bits and returns PUS22.
        /// </summary>
        public static int  GetImageLinkFromFunctionData(byte[] data)
        {
            bool fine3 = (((data[6] & 0x01) >> 0) == 1);
            bool support24 = (((data[19] & 0x02)>>1) == 1);
            bool support22 = ((data[20] & 0x10) >> 4) == 1;
            bool support20 = ((data[20] & 0x08) >> 3) == 1;
            bool support20G = ((data[22] & 0x04) >> 2) == 1;//MG2.0模式
            if (support20G) return (int) PusMode.MX20;
            if (support24) return (int)PusMode.PUS24;
            if (support22) return (int)PusMode.PUS22;
            if (support20) return (int)PusMode.PUS20;
            if (fine3) return (int)PusMode.PUS18;
            return (int)PusMode.Null;

        }
        /// <summary>
        /// Follows the same priority as GetIntImageLink without the MG2.0 check, and returns a bit
        /// count instead of a PusMode value; 0 means no link flag is set.
        /// </summary>
        public static int  GetIntImageLinkBit()
        {
            if (ConstFunctionList.Instance.IsSupport24BitLink)
            {
                return 24;
            }
            if (ConstFunctionList.Instance.IsSupport22BitLink)
            {
                return 22;
            }
            if (ConstFunctionList.Instance.IsSupport20BitLink)
            {
                return 20;
            }
            if (ConstFunctionList.Instance.FineGrayScale3)
            {
                return 18;
            }
            return 0;
        }
        public static int  GetIntImageLink()
        {
            if (ConstFunctionList.Instance.IsSupportMG20)
            {
                return (int)PusMode.MX20;
            }
            if (ConstFunctionList.Instance.IsSupport24BitLink)
            {
                return (int) PusMode.PUS24;
            }
            if (ConstFunctionList.Instance.IsSupport22BitLink)
            {
                return (int)PusMode.PUS22;
            }
            if (ConstFunctionList.Instance.IsSupport20BitLink)
            {
                return (int)PusMode.PUS20;
            }
            if (ConstFunctionList.Instance.FineGrayScale3)
            {
                return (int)PusMode.PUS18;
            }
            return (int)PusMode.Null;
        }

        /// <summary>
        /// Only the highest supported link is considered, and the 22- and 20-bit links also list 18
        /// as available; for example, 22-bit support yields [22, 18], while 24-bit support yields
        /// just [24].
        /// </summary>
        public static List<int>  GetALLImageLinkBit()
        {
            List<int> lstLinkBit = new List<int>();
            if (ConstFunctionList.Instance.IsSupport24BitLink)
            {
                lstLinkBit.Add(24);

            }
            else if(ConstFunctionList.Instance.IsSupport22BitLink)
            {
                lstLinkBit.Add(22);
                lstLinkBit.Add(18);
            }
            else if (ConstFunctionList.Instance.IsSupport20BitLink)
            {
                lstLinkBit.Add(20);
                lstLinkBit.Add(18);
            }
            else if (ConstFunctionList.Instance.FineGrayScale3)
            {
                lstLinkBit.Add(18);
            }
            return lstLinkBit;
        }
        public static string GetALLImageLinkBitStr ()
        {
            var lstbit = GetALLImageLinkBit();
            var lst = lstbit.Select(t => { return t.ToString(); }).ToList();
            // The separator goes only between items, so [22, 18] becomes "22bit、18" and an empty
            // list gives an empty string.
            string strbit = String.Join("bit、", lst);
            return strbit;
        }
    }
}

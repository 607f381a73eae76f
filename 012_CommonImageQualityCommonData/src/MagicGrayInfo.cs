/*
 * Carries red, green and blue gray calibration data (PAM and PWM lookup tables, subsection
 * magnitude bits and depth settings) and converts it to and from a packed coefficient RAM image.
 * ToMGCoefficientRam writes one 4096-byte buffer per channel: 16-bit PWM entries as byte pairs
 * from offset 0, nibble-packed subsection bits from 3968 and merged PAM bytes from 3984, plus a
 * two-byte peak gamma. FromMGCoefficientRam reverses that layout through
 * ConvertRawDataToMagicGrayInfo, which fills caller-allocated arrays in place.
 */
using Commom.Helper;
using Common.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.ImageQuality.CommonData
{
    [Serializable]
    public class MagicGrayInfo : Nova.SampleFrameWork.Common.IDeepCopyReferenceType<MagicGrayInfo>, Nova.SampleFrameWork.Common.IDeepCloneable<MagicGrayInfo>
    {
        /// <summary>
        /// Every array starts null until it is set; FromMGCoefficientRam allocates them at 1984, 32
        /// and 18 entries.
        /// </summary>
        public bool IsCollectedMG20 { get; set; }
        public byte[] PAMLutR { get; set; }
        public byte[] PAMLutG { get; set; }
        public byte[] PAMLutB { get; set; }
        public byte[] PAMIdxLutR { get; set; }
        public byte[] PAMIdxLutG { get; set; }
        public byte[] PAMIdxLutB { get; set; }
        public int PeakCaliGamma { get; set; }
        public int[] PWMLut16BitR { get; set; }
        public int[] PWMLut16BitG { get; set; }
        public int[] PWMLut16BitB { get; set; }
        public int[] SubsecMagBitR { get; set; }
        public int[] SubsecMagBitG { get; set; }
        public int[] SubsecMagBitB { get; set; }
        public int XBitGrayDepth { get; set; }
        public int CollectGrayDepth { get; set; }
        public int PAMPWMGrayDepth { get; set; }

        /// <summary>
        /// Builds an empty instance and lets CopyTo overwrite every property, so Clone never
        /// returns null.
        /// </summary>
        public MagicGrayInfo Clone()
        {
            MagicGrayInfo temp = new MagicGrayInfo();
            this.CopyTo(temp);
            return temp;
        }

        /// <summary>
        /// The target must be non-null, because its properties are written without a check.
        /// Array.Clone gives independent copies of these byte and int arrays, and a null source
        /// array leaves the target property null.
        /// </summary>
        public bool CopyTo(MagicGrayInfo obj)
        {
            obj.IsCollectedMG20 = IsCollectedMG20;
            obj.PeakCaliGamma = PeakCaliGamma;
            obj.PAMLutR = (byte[])PAMLutR?.Clone();
            obj.PAMLutG = (byte[])PAMLutG?.Clone();
            obj.PAMLutB = (byte[])PAMLutB?.Clone();
            obj.PAMIdxLutR = (byte[])PAMIdxLutR?.Clone();
            obj.PAMIdxLutG = (byte[])PAMIdxLutG?.Clone();
            obj.PAMIdxLutB = (byte[])PAMIdxLutB?.Clone();
            obj.PWMLut16BitR = (int[])PWMLut16BitR?.Clone();
            obj.PWMLut16BitG = (int[])PWMLut16BitG?.Clone();
            obj.PWMLut16BitB = (int[])PWMLut16BitB?.Clone();
            obj.SubsecMagBitR = (int[])SubsecMagBitR?.Clone();
            obj.SubsecMagBitG = (int[])SubsecMagBitG?.Clone();
            obj.SubsecMagBitB = (int[])SubsecMagBitB?.Clone();
            obj.XBitGrayDepth = XBitGrayDepth;
            obj.CollectGrayDepth = CollectGrayDepth;
            obj.PAMPWMGrayDepth = PAMPWMGrayDepth;
            return true;
        }

        /// <summary>
        /// Returns null, after logging, when any step throws, for example when a PWM or subsection
        /// array is null.
        /// </summary>
        public MGCoefficientRam ToMGCoefficientRam()
        {
            byte[] rRam = new byte[4096];
            byte[] gRam = new byte[4096];
            byte[] bRam = new byte[4096];
            byte[] peakMaxGamma = new byte[2];
            int peakCaliGamma = this.PeakCaliGamma;

            try
            {
                //整理PAM Idx Lut LUT信息
                var uniRIdx = MGExecuteHelper.MergePamLut(this.PAMIdxLutR, this.PAMIdxLutG, this.PAMIdxLutB, this.PAMLutR, this.PAMLutG, this.PAMLutB);
                // MergePamLut returns one PAM byte table per channel, and each table is written
                // as-is from offset 3984.
                byte[] newPamLut_r = uniRIdx.Item1;
                byte[] newPamLut_g = uniRIdx.Item2;
                byte[] newPamLut_b = uniRIdx.Item3;

                #region Ram赋值

                //Red
                int index = 0;
                // Each 16-bit PWM entry becomes two bytes, low byte first, so 0x1234 is stored as
                // 0x34 then 0x12. 1984 entries fill offsets 0 to 3967 exactly.
                for (int i = 0; i < PWMLut16BitR.Length; i++)
                {
                    rRam[index++] = (byte)(PWMLut16BitR[i] & 0xFF);
                    rRam[index++] = (byte)((PWMLut16BitR[i] >> 8) & 0xFF);
                }
                index = 3968;
                // Subsection values are packed two per byte from offset 3968, with the even entry
                // in the low nibble and the odd entry in the high nibble: entries 3 and 5 give
                // 0x53. 32 entries take 16 bytes, ending at 3983, and only the low four bits of
                // each entry survive.
                for (int i = 0; i < SubsecMagBitR.Length / 2; i++)
                {
                    byte t1 = (byte)(SubsecMagBitR[2 * i] & 0x0F);
                    byte t2 = (byte)((SubsecMagBitR[2 * i + 1] & 0x0F) << 4);
                    rRam[index++] = (byte)(t1 | t2);
                }
                index = 3984;
                for (int i = 0; i < newPamLut_r.Length; i++)
                {
                    rRam[index++] = (byte)(newPamLut_r[i] & 0xFF);
                }

                //Green
                index = 0;
                for (int i = 0; i < PWMLut16BitG.Length; i++)
                {
                    gRam[index++] = (byte)(PWMLut16BitG[i] & 0xFF);
                    gRam[index++] = (byte)((PWMLut16BitG[i] >> 8) & 0xFF);
                }
                index = 3968;
                for (int i = 0; i < SubsecMagBitG.Length / 2; i++)
                {
                    byte t1 = (byte)(SubsecMagBitG[2 * i] & 0x0F);
                    byte t2 = (byte)((SubsecMagBitG[2 * i + 1] & 0x0F) << 4);
                    gRam[index++] = (byte)(t1 | t2);
                }
                index = 3984;
                for (int i = 0; i < newPamLut_g.Length; i++)
                {
                    gRam[index++] = (byte)(newPamLut_g[i] & 0xFF);
                }

                //Blue
                index = 0;
                for (int i = 0; i < PWMLut16BitB.Length; i++)
                {
                    bRam[index++] = (byte)(PWMLut16BitB[i] & 0xFF);
                    bRam[index++] = (byte)((PWMLut16BitB[i] >> 8) & 0xFF);
                }
                index = 3968;
                for (int i = 0; i < SubsecMagBitB.Length / 2; i++)
                {
                    byte t1 = (byte)(SubsecMagBitB[2 * i] & 0x0F);
                    byte t2 = (byte)((SubsecMagBitB[2 * i + 1] & 0x0F) << 4);
                    bRam[index++] = (byte)(t1 | t2);
                }
                index = 3984;
                for (int i = 0; i < newPamLut_b.Length; i++)
                {
                    bRam[index++] = (byte)(newPamLut_b[i] & 0xFF);
                }

                #endregion

                // The peak gamma is shifted right by 10 and stored low byte first, so 0x40000
                // becomes 0x100, giving bytes 0x00 and 0x01. The low 10 bits are discarded, so
                // FromMGCoefficientRam restores only multiples of 1024.
                peakCaliGamma = peakCaliGamma >> 10;
                peakMaxGamma[0] = (byte)(peakCaliGamma & 0xFF);
                peakMaxGamma[1] = (byte)((peakCaliGamma>> 8) & 0xFF);

                return new MGCoefficientRam(rRam, gRam, bRam, peakMaxGamma);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("MagicGrayInfo.ToMGCoefficientRam", ex);
                return null;
            }
        }

        /// <summary>
        /// Decodes one channel's raw RAM into four caller-allocated arrays, written in place.
        /// PWMLut16Bit, SubsecMagBit and PAMIdxLut need at least 32 entries and PAMLut at least 18,
        /// and PWMLut16Bit can use at most 1984 entries because only 3968 PWM bytes are read.
        /// </summary>
        private static void ConvertRawDataToMagicGrayInfo(byte[] rawRamByte, int[] PWMLut16Bit, int[] SubsecMagBit, byte[] PAMIdxLut, byte[] PAMLut)
        {
            // A null or short buffer is only logged at info level, and the method returns with the
            // output arrays unchanged.
            if (rawRamByte == null || rawRamByte.Length < 4015)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "ConvertRawDataToMagicGrayInfo", Content = $"rawRamByte = {rawRamByte?.Length}", ErrLevel = ErrLevel.Info });
                return;
            }
            if (SubsecMagBit == null || SubsecMagBit.Length < 32 || PWMLut16Bit == null || PWMLut16Bit.Length < 32 || PAMLut == null || PAMLut.Length < 18 || PAMIdxLut == null || PAMIdxLut.Length < 32)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "ConvertRawDataToMagicGrayInfo", Content = $"{SubsecMagBit?.Length}, {PWMLut16Bit?.Length}, {PAMLut?.Length}, {PAMIdxLut?.Length}", ErrLevel = ErrLevel.Info });
                return;
            }
            byte[] PWMLut8Bit = new byte[3968];
            byte[] SubsecMagHighBit = new byte[16];
            byte[] tmp = new byte[32];
            //（rawRamByte中地址为0~3967）
            Array.Copy(rawRamByte, 0, PWMLut8Bit, 0, 3968);
            //（rawRamByte中地址为3968~3983）
            Array.Copy(rawRamByte, 3968, SubsecMagHighBit, 0, 16);
            //（rawRamByte中地址为3984~4015）
            Array.Copy(rawRamByte, 3984, tmp, 0, 32);
            for (int i = 0; i < PWMLut16Bit.Length; i++)
            {
                // Rebuilds each 16-bit PWM entry from its low byte at 2i and its high byte at
                // 2i+1, the inverse of the packing in ToMGCoefficientRam.
                PWMLut16Bit[i] = (PWMLut8Bit[2 * i + 1] << 8) + PWMLut8Bit[2 * i];
            }
            for (int i = 0; i < SubsecMagBit.Length / 2; i++)
            {
                // Splits each byte back into two subsection values: 0x53 yields 3 for the even
                // entry and 5 for the odd one.
                SubsecMagBit[2 * i] = (byte)(SubsecMagHighBit[i] & 0x0F);
                SubsecMagBit[2 * i + 1] = (byte)((SubsecMagHighBit[i] & 0xF0) >> 4);
            }
            // The distinct PAM byte values become the PAM table, in the order Distinct yields
            // them, and each of the 32 raw bytes is replaced by the position of its value there.
            // Example: raw bytes 5, 5, 9, 5 give PAMLut 5, 9 and indices 0, 0, 1, 0.
            var distinctTemp = tmp.Distinct().ToArray();
            Array.Copy(distinctTemp, 0, PAMLut, 0, Math.Min(PAMLut.Length, distinctTemp.Length));
            #region PAMIdxLut 转换为 PAMLut 中的索引
            Dictionary<int, int> pamLutIndexDict = new Dictionary<int, int>();
            for (int i = 0; i < distinctTemp.Length; i++)
            {
                if (!pamLutIndexDict.ContainsKey(distinctTemp[i]))
                {
                    pamLutIndexDict.Add(distinctTemp[i], i);
                }
            }
            // The keys came from these same 32 bytes, so every raw byte has a dictionary entry and
            // the lookup cannot miss.
            for (int i = 0; i < tmp.Length; i++)
            {
                PAMIdxLut[i] = (byte)pamLutIndexDict[tmp[i]];
            }
            #endregion
        }

        public static MagicGrayInfo FromMGCoefficientRam(MGCoefficientRam mgCoefficientRam)
        {
            MagicGrayInfo magicGrayInfo = new MagicGrayInfo();
            magicGrayInfo.IsCollectedMG20 = true;
            // Sets IsCollectedMG20 and leaves the three depth fields at 0. It reads the two peak
            // bytes low byte first and shifts left by 10, inverting ToMGCoefficientRam: bytes
            // 0x00, 0x01 give 0x100 << 10 = 0x40000.
            magicGrayInfo.PeakCaliGamma = ((mgCoefficientRam.PeakMaxGamma[1] << 8) + mgCoefficientRam.PeakMaxGamma[0]) << 10;

            try
            {
                // Allocation sizes match what ConvertRawDataToMagicGrayInfo requires and what
                // ToMGCoefficientRam packs: 1984 PWM entries, 32 subsection values, 32 PAM indices
                // and 18 PAM values per channel.
                magicGrayInfo.PWMLut16BitR = new int[1984];
                magicGrayInfo.PWMLut16BitG = new int[1984];
                magicGrayInfo.PWMLut16BitB = new int[1984];
                magicGrayInfo.SubsecMagBitR = new int[32];
                magicGrayInfo.SubsecMagBitG = new int[32];
                magicGrayInfo.SubsecMagBitB = new int[32];
                magicGrayInfo.PAMIdxLutR = new byte[32];
                magicGrayInfo.PAMIdxLutG = new byte[32];
                magicGrayInfo.PAMIdxLutB = new byte[32];
                magicGrayInfo.PAMLutR = new byte[18];
                magicGrayInfo.PAMLutG = new byte[18];
                magicGrayInfo.PAMLutB = new byte[18];

                // A channel whose raw buffer is null or short is skipped inside the conversion, so
                // the returned object then holds zero-filled arrays for that channel rather than
                // null.
                ConvertRawDataToMagicGrayInfo(mgCoefficientRam.RCoefRamByte, magicGrayInfo.PWMLut16BitR, magicGrayInfo.SubsecMagBitR, magicGrayInfo.PAMIdxLutR, magicGrayInfo.PAMLutR);
                ConvertRawDataToMagicGrayInfo(mgCoefficientRam.GCoefRamByte, magicGrayInfo.PWMLut16BitG, magicGrayInfo.SubsecMagBitG, magicGrayInfo.PAMIdxLutG, magicGrayInfo.PAMLutG);
                ConvertRawDataToMagicGrayInfo(mgCoefficientRam.BCoefRamByte, magicGrayInfo.PWMLut16BitB, magicGrayInfo.SubsecMagBitB, magicGrayInfo.PAMIdxLutB, magicGrayInfo.PAMLutB);

                return magicGrayInfo;
            }
            catch(Exception ex)
            {
                LogHelper.WriteLog("MagicGrayInfo.FromMGCoefficientRam", ex);
                return null;
            }
        }
    }
}

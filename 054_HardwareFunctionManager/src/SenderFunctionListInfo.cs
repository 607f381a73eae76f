using System.Collections.Generic;
using HardwareFunctionManager.Mode;
using System;

namespace HardwareFunctionManager
{
    /// <summary>
    /// 发送卡功能
    /// </summary>
    public class SenderFunctionListInfo
    {
        /// <summary>
        /// 功能列表版本
        /// </summary>
        public UInt16 Version { get; set; }

        /// <summary>
        /// 功能列表
        /// </summary>
        public Dictionary<SendFunction, bool> SenderFunctionDictionary { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SenderFunctionListInfo()
        {
            IntialScannerFunctionInfoDic();
        }

        /// <summary>
        /// 从Bytes的功能列表
        /// </summary>
        /// <param name="data"></param>
        public bool GetSenderFunctionInfoFromBytes(byte[] data)
        {
            // Unlike the receiving-card parser, longer replies are accepted here. Only bytes 0 to
            // 7 are read.
            if (data == null || data.Length < 64)
            {
                return false;
            }

            // Byte 0 is the low byte. For example, 0x05 and 0x01 give version 261.
            Version = (UInt16)((data[1] << 8) | data[0]);

            // Restores a false entry for every enum value if the public setter left the dictionary
            // null or empty.
            if (SenderFunctionDictionary == null || SenderFunctionDictionary.Count == 0)
            {
                IntialScannerFunctionInfoDic();
            }

            // For example, data[4] = 0x18 has bits 3 and 4 set, so ABL and ITMO become true while
            // EDE and FreeRoute become false.
            SenderFunctionDictionary[SendFunction.ABL] = IsSupport(data[4], 3);
            SenderFunctionDictionary[SendFunction.ITMO] = IsSupport(data[4], 4);
            SenderFunctionDictionary[SendFunction.EDE] = IsSupport(data[4], 5);
            // FUNSEND_FREE_ROUTING is the same key.
            SenderFunctionDictionary[SendFunction.FreeRoute] = IsSupport(data[4], 6);
            SenderFunctionDictionary[SendFunction.Authorize] = IsSupport(data[5], 6);
            SenderFunctionDictionary[SendFunction.ResolutionRatio] = IsSupport(data[6], 1);
            // FUNSEND_HDR10_SCAN_GAMMA is the same key.
            SenderFunctionDictionary[SendFunction.SupportScanHDR10BitGamma] = IsSupport(data[6], 3);
            SenderFunctionDictionary[SendFunction.VirtualPixel] = IsSupport(data[5], 4);
            SenderFunctionDictionary[SendFunction.BiggerLoad] = IsSupport(data[5], 5);
            SenderFunctionDictionary[SendFunction.ReturnFactory] = IsSupport(data[6], 0);
            SenderFunctionDictionary[SendFunction.OnlySenderMode] = IsSupport(data[6], 2);
            // This reads the same bit as Authorize, so the two flags always come out equal.
            // SupportTwoMillionSend and FUNSEND_SEND_220W share this key.
            SenderFunctionDictionary[SendFunction.TwoMillionLoad] = IsSupport(data[5], 6);
            SenderFunctionDictionary[SendFunction.SupportUpdateProgramSpeed] = IsSupport(data[3], 1);
            SenderFunctionDictionary[SendFunction.IsSupportTenGPort] = IsSupport(data[7], 3);

            // UnKnow has no bit, so it stays false.
            return true;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void IntialScannerFunctionInfoDic()
        {
            SenderFunctionDictionary = new Dictionary<SendFunction, bool>();

            // The aliases repeat values in Enum.GetValues, and the ContainsKey check keeps Add
            // from throwing on those repeats.
            foreach (SendFunction name in Enum.GetValues(typeof(SendFunction)))
            {
                if (SenderFunctionDictionary.ContainsKey(name))
                {
                    SenderFunctionDictionary[name] = false;
                }
                else
                {
                    SenderFunctionDictionary.Add(name, false);
                }
            }
        }

        /// <summary>
        /// 判断函数是否支持
        /// </summary>
        /// <param name="data"></param>
        /// <param name="functionIndex"></param>
        /// <returns></returns>
        private bool IsSupport(byte data, byte functionIndex)
        {
            if (functionIndex < 0 || functionIndex > 7)
            {
                return false;
            }

            if (((data >> functionIndex) & 0x01) == 0x01)
            {
                return true;
            }

            return false;
        }
    }
}

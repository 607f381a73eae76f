using TBSGamma;
using Common.Public.Enums;
using System;

namespace ProtocalLibComomon
{
    /// <summary>
    /// Gamma commands for COB screens. SendSyvotixGammaValue and UploadSyvotixGammaCalibrationValue
    /// each carry data for the single ColorEunm passed. The gamma value array holds 65 gray-level
    /// entries. ResetSyvotixGammaValue takes no data at all.
    /// </summary>
    public interface ICobGammaCommand
    {
        /// <summary>
        /// 读取屏幕位置  
        /// </summary>
        /// <returns></returns>
        Tuple<bool, byte[]> ReadFunction();


        /// <summary>
        /// 发送显示的场景类型  
        /// </summary>
        /// <returns></returns>
        PackageResult SendScreenMode(byte data);

        /// <summary>
        /// 发送测试盒测试用的场景
        /// </summary>
        /// <returns></returns>
        PackageResult SendTestScreenStatus(byte data);

        /// <summary>
        /// 发送显示黑场去色温
        /// </summary>
        /// <returns></returns>
        PackageResult SendFixedBlackTestScreen(byte[] data);

        /// <summary>
        /// 发送BOE盒伽玛状态
        /// </summary>
        /// <returns></returns>
        PackageResult SendSyvotixGammaStatus(byte[] data);

        /// <summary>
        /// 发送BOE盒伽玛值
        /// </summary>
        /// <param name="data">65个值[灰阶]</param>
        /// <returns></returns>
        PackageResult SendSyvotixGammaValue(byte[] data, ColorEunm colorEunm);


        /// <summary>
        /// 重置BOE伽玛值
        /// </summary>
        /// <returns></returns>
        PackageResult ResetSyvotixGammaValue();

        /// <summary>
        /// 发送CA410calibration 的值
        /// </summary>
        /// <returns></returns>
        PackageResult UploadSyvotixGammaCalibrationValue(ushort[] data, ColorEunm colorEunm);

        /// <summary>
        /// 发送固化指令（印度）
        /// </summary>
        /// <returns></returns>
        PackageResult SendSolidifyCommand();
    }
}

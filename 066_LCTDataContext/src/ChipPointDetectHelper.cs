/*
 * Resolves the point-detect feature of the currently selected chip and forwards parameter reads
 * and package building to it. GetChipPointDetect re-initialises the chip for the scan-board
 * transfer state. It then uses the chip object itself when it implements IChipPointDetect, and
 * otherwise falls back to the DataContext of Register[0].UC_Resister. When no implementation is
 * found, each public method logs a warning and returns a fallback: null for parameters, an empty
 * list for packages. Calls into the implementation are wrapped so that an exception is logged and
 * turned into null, while a null result is logged and passed through unchanged.
 */
using System;
using System.Collections.Generic;
using ChipCommon;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object.DetectPointConfig;

namespace LCTDataContext
{
    /// <summary>
    /// 芯片点检操作帮助类
    /// 提供统一的入口来操作不同芯片的点检功能
    /// </summary>
    public class ChipPointDetectHelper
    {
        /// <summary>
        /// 获取当前芯片的点检接口
        /// </summary>
        /// <returns>点检接口，如果芯片不支持或未选择芯片则返回null</returns>
        private static IChipPointDetect GetChipPointDetect()
        {
            try
            {
                if (ConstValue.NowSelectChipCommon == null)
                {
                    LogHelper.WriteLog("ChipPointDetectHelper.GetChipPointDetect", "NowSelectChipCommon 为空，无法解析 IChipPointDetect", ErrLevel.Warning);
                    return null;
                }

                var chipCommon = ConstValue.NowSelectChipCommon;
                // Initialisation happens before the type checks, so a chip that turns out not to
                // support point detection is still re-initialised on each call.
                chipCommon.InitParam(ChipCommon.Enums.TransferState.ScanBoard);

                // 如果芯片直接实现了 IChipPointDetect，优先使用
                var detectDirect = chipCommon as IChipPointDetect;
                // The direct cast is tried first, so a chip that implements the interface itself
                // wins over whatever its register view model provides.
                if (detectDirect != null)
                {
                    return detectDirect;
                }

                // 否则尝试从 Register[0].UC_Resister.DataContext 获取
                if (chipCommon.Register != null && chipCommon.Register.Count > 0 && chipCommon.Register[0].UC_Resister != null)
                {
                    // The Register count and UC_Resister are both checked first, so only
                    // DataContext itself can be null here, and the as-cast then yields null
                    // without throwing.
                    var detectFromUc = chipCommon.Register[0].UC_Resister.DataContext as IChipPointDetect;
                    if (detectFromUc == null)
                    {
                        // The warning records the actual DataContext type name, or "null", to show
                        // why the fallback failed; the null is still returned afterwards.
                        LogHelper.WriteLog(
                            "ChipPointDetectHelper.GetChipPointDetect",
                            $"芯片 {chipCommon.GetType().Name} 的 Register[0].UC_Resister.DataContext 未实现 IChipPointDetect，DataContext={chipCommon.Register[0].UC_Resister.DataContext?.GetType().Name ?? "null"}",
                            ErrLevel.Warning);
                    }
                    return detectFromUc;
                }

                // Reached when the chip does not implement the interface and Register is null,
                // empty, or its first entry has no UC_Resister; the message shows the register
                // count or "null".
                LogHelper.WriteLog(
                    "ChipPointDetectHelper.GetChipPointDetect",
                    $"芯片 {chipCommon.GetType().Name} 未实现 IChipPointDetect，且 Register/UC_Resister 不可用（Register={chipCommon.Register?.Count.ToString() ?? "null"}）",
                    ErrLevel.Warning);
                return null;
            }
            catch (Exception ex)
            {
                // Any exception during lookup, including one from InitParam, is logged and treated
                // like an unsupported chip.
                LogHelper.WriteLog("ChipPointDetectHelper.GetChipPointDetect", ex);
                return null;
            }
        }

        /// <summary>
        /// 获取点检参数
        /// </summary>
        /// <returns>点检配置参数，如果芯片不支持则返回null</returns>
        public static DetectPointConfigParam GetPointDetectParameters()
        {
            var pointDetect = GetChipPointDetect();
            if (pointDetect == null)
            {
                LogHelper.WriteLog("ChipPointDetectHelper.GetPointDetectParameters", "IChipPointDetect 为空，返回 null", ErrLevel.Warning);
                return null;
            }

            try
            {
                var parameters = pointDetect.GetPointDetectParameters();
                if (parameters == null)
                {
                    LogHelper.WriteLog("ChipPointDetectHelper.GetPointDetectParameters", $"芯片点检实现 {pointDetect.GetType().Name}.GetPointDetectParameters 返回 null", ErrLevel.Warning);
                }
                // A null from the implementation is only logged, so callers cannot tell it apart
                // from the unsupported case, which also yields null.
                return parameters;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipPointDetectHelper.GetPointDetectParameters", ex);
                return null;
            }
        }

        /// <summary>
        /// 获取设置包
        /// </summary>
        /// <param name="detectPointConfig">点检配置ViewModel</param>
        /// <returns>数据包列表，如果芯片不支持则返回空列表</returns>
        public static IList<ThirdGenProtocolLib.PackageRequestV3> GetSendPackages(DetectPointConfigParam detectPointConfig)
        {
            var pointDetect = GetChipPointDetect();
            if (pointDetect == null)
            {
                LogHelper.WriteLog("ChipPointDetectHelper.GetSendPackages", "IChipPointDetect 为空，返回空列表", ErrLevel.Warning);
                // An empty list here signals that no point-detect implementation was found for the
                // selected chip.
                return new List<ThirdGenProtocolLib.PackageRequestV3>();
            }

            try
            {
                var packages = pointDetect.GetSendPackages(detectPointConfig);
                if (packages == null)
                {
                    LogHelper.WriteLog("ChipPointDetectHelper.GetSendPackages", $"芯片点检实现 {pointDetect.GetType().Name}.GetSendPackages 返回 null", ErrLevel.Warning);
                }
                return packages;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipPointDetectHelper.GetSendPackages", ex);
                return null; // 返回 null 表示失败，空列表表示不支持
            }
        }

        /// <summary>
        /// 获取读取包
        /// </summary>
        /// <returns>读取包列表，如果芯片不支持则返回空列表</returns>
        public static IList<ThirdGenProtocolLib.PackageRequestV3> GetReadPackages()
        {
            var pointDetect = GetChipPointDetect();
            if (pointDetect == null)
            {
                LogHelper.WriteLog("ChipPointDetectHelper.GetReadPackets", "IChipPointDetect 为空，返回空列表", ErrLevel.Warning);
                return new List<ThirdGenProtocolLib.PackageRequestV3>();
            }

            try
            {
                var packages = pointDetect.GetReadPackages();
                if (packages == null)
                {
                    LogHelper.WriteLog("ChipPointDetectHelper.GetReadPackets", $"芯片点检实现 {pointDetect.GetType().Name}.GetReadPackages 返回 null", ErrLevel.Warning);
                }
                return packages;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipPointDetectHelper.GetReadPackets", ex);
                return null; // 返回 null 表示失败，空列表表示不支持
            }
        }
    }
}

/*
 * Gives callers one static entry point to the gain features of whichever chip is currently
 * selected. Every public method first resolves the gain interface through GetChipCurrentGain. That
 * lookup re-initialises the chip for the scan-board transfer state, then takes the DataContext of
 * the first register's UC_Resister. If no chip is selected, the chip has no registers, the
 * DataContext is not IChipCurrentGain, or the lookup throws, the public methods return null (false
 * for SetGainInfo) instead of raising.
 */
using System;
using ChipCommon;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.XxController;

namespace LCTDataContext
{
    /// <summary>
    /// 芯片增益操作帮助类
    /// 提供统一的入口来操作不同芯片的增益功能
    /// </summary>
    public class ChipGainHelper
    {
        /// <summary>
        /// 获取当前芯片的增益接口
        /// </summary>
        /// <returns>增益接口，如果芯片不支持或未选择芯片则返回null</returns>
        private static IChipCurrentGain GetChipCurrentGain()
        {
            try
            {
                if (ConstValue.NowSelectChipCommon == null)
                {
                    return null;
                }

                var chipCommon = ConstValue.NowSelectChipCommon;
                // InitParam runs on every lookup, so each public call re-initialises the selected
                // chip before the interface is read.
                chipCommon.InitParam(ChipCommon.Enums.TransferState.ScanBoard);

                // 尝试从 Register 获取 UC_Resister.DataContext 并转换为接口
                if (chipCommon != null && chipCommon.Register?.Count > 0)
                {
                    var register = chipCommon.Register[0];
                    // Only Register[0] is consulted, and a DataContext of another type gives null
                    // through the as-cast rather than an exception.
                    return register.UC_Resister.DataContext as IChipCurrentGain;
                }

                return null;
            }
            catch (Exception ex)
            {
                // Exceptions from InitParam or the register lookup are logged and swallowed, so
                // callers get the same null as for an unsupported chip.
                LogHelper.WriteLog("ChipGainHelper.GetChipCurrentGain", ex);
                return null;
            }
        }

        /// <summary>
        /// 获取增益信息（最终值）
        /// </summary>
        /// <returns>增益信息对象，如果芯片不支持则返回null</returns>
        public static GainInfo GetGainInfo()
        {
            var gainInterface = GetChipCurrentGain();
            if (gainInterface == null)
            {
                return null;
            }

            return gainInterface.GetGainInfo();
        }

        /// <summary>
        /// 设置增益信息（最终值）
        /// </summary>
        /// <param name="gainInfo">增益信息对象</param>
        /// <returns>是否设置成功</returns>
        public static bool SetGainInfo(GainInfo gainInfo)
        {
            var gainInterface = GetChipCurrentGain();
            if (gainInterface == null)
            {
                return false;
            }

            // True only means an interface was found and its SetGainInfo returned; exceptions
            // thrown by it are not caught here and reach the caller.
            gainInterface.SetGainInfo(gainInfo);
            return true;
        }

        /// <summary>
        /// 创建默认的树形增益配置
        /// </summary>
        /// <returns>创建好的增益配置，如果芯片不支持则返回null</returns>
        public static CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            var gainInterface = GetChipCurrentGain();
            if (gainInterface == null)
            {
                return null;
            }

            return gainInterface.CreateDefineCurrentGainStepInfo();
        }

        /// <summary>
        /// 从树形增益配置获取最大值
        /// </summary>
        /// <returns>增益配置对象，如果芯片不支持则返回null</returns>
        public static CurrentGainStepInfo GetGainStepInfo()
        {
            var gainInterface = GetChipCurrentGain();
            if (gainInterface == null)
            {
                return null;
            }

            return gainInterface.GetGainStepInfo();
        }

        /// <summary>
        /// 获取默认增益配置
        /// </summary>
        /// <returns>默认增益配置，如果芯片不支持则返回null</returns>
        public static DefaultGain GetDefaultGain()
        {
            var gainInterface = GetChipCurrentGain();
            if (gainInterface == null)
            {
                return null;
            }

            return gainInterface.GetDefaultGain();
        }
    }
}

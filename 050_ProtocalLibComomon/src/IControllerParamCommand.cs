using Common.SmartSetting.CommonData;
using Common.SmartSetting.Enum;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using SI.ControllerMode.Equipment;
using System.Collections.Generic;

namespace ProtocalLibComomon
{
    /// <summary>
    /// Light-point and hit-screen control. Equipment lists default to null. AddLightPoint and
    /// RemoveLightPoint change the count by 1 when no count is given. Call
    /// RememberTotalPointBeforeCutMode before screening with only part of the points, because going
    /// back to the full count relies on the saved total.
    /// </summary>
    public interface IControllerParamCommand
    {
        /// <summary>
        /// 进入接受灯点模式
        /// </summary>
        /// <param name="data">灯点数量 1-4095</param>
        /// <returns></returns>
        PackageResult EnterSmartMode(List<AbstractEquipment> listEquip = null);

        /// <summary>
        /// 退出接受灯点模式
        /// </summary>
        /// <returns></returns>
        PackageResult ExitSmartMode(List<AbstractEquipment> listEquip = null);

        /// <summary>
        /// 模组直连点屏
        /// </summary>
        /// <returns></returns>
        bool SetDVIHitScreenDisplay(AutoSetStepType autoStepType, HitScreenParam hitScreenParam);

        /// <summary>
        /// 板级点屏
        /// </summary>
        /// <returns></returns>
        bool SetCbbHitScreenDisplay(AutoSetStepType autoStepType, HitScreenParam hitScreenParam);

        /// <summary>
        /// 退出模组直连点屏
        /// </summary>
        /// <returns></returns>
        bool ExitDVIHitScreenDisplay(AutoSetStepType autoStepType);

        /// <summary>
        /// 点的数量增加n，然后进入识别灯点模式
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        void AddLightPoint(int count = 1);

        /// <summary>
        /// 清除全部接收灯点
        /// </summary>
        /// <returns></returns>
        void ClearAllLightPoint();

        /// <summary>
        /// 点的数量减少n，然后进入识别灯点模式
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        void RemoveLightPoint(int count = 1);

        /// <summary>
        /// 鉴屏模式设置
        /// </summary>
        /// <param name="mode">0x00：接收模式；0x01：鉴屏模式</param>
        /// <returns></returns>
        PackageResult SetControlSmartMode(ControlWorkMode mode, List<AbstractEquipment> listEquip = null);
        /// <summary>
        /// 保存当前设定的所有点数量,适用于用部分点鉴屏后，需要回到以前全部点
        /// </summary>
        /// <returns></returns>
        void RememberTotalPointBeforeCutMode();

        /// <summary>
        /// 是否点屏
        /// </summary>
        /// <returns></returns>
        bool IsHitScreenDisplay();
    }
}

/*
 * Contract for a chip-specific driver of the smart-setting flow. It maps a step to the next or
 * previous one and reports display heights for inserted steps. It also writes the AutoSetStepParam
 * gathered at each stage into scan board properties. Boolean results report success, and height
 * queries hand back their value through an out parameter.
 */
using System;
using System.Collections.Generic;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object;

using Common.SmartSetting.Enum;
using Common.SmartSetting.CommonData;

namespace Common.SmartSetting.Interface//Common.SmartSetting.Interface
{
    public interface IChipSmartSettingStepFactory
    {
        /// <summary>
        /// IsChannel is optional and defaults to false in both lookups, so callers that omit it get
        /// the same result as passing false.
        /// </summary>
        AutoSetStepType GetNextStep(AutoSetStepType curStep,Boolean IsChannel=false);

        AutoSetStepType GetLastStep(AutoSetStepType curStep, Boolean IsChannel = false);

        /// <summary>
        /// 将该类中进入智能设置时得到的灯板信息写入到扫描板属性中。
        /// </summary>
        /// <returns></returns>
        bool FilledModuleInfoToScanBoardProperty();

        /// <summary>
        /// 获得自动设置步骤中自动插入OE极性步骤的高度值（该高度为MainWinodow_Smart中TextBlock的所占高度）。
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        bool GetAutoStepOEShowHeigh(out int height);

        /// <summary>
        /// 获得自动设置步骤中自动插入RGB顺序步骤的高度值（该高度为MainWinodow_Smart中TextBlock的所占高度）。
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        bool GetAutoStepRGBShowHeight(out int height);
        /// <summary>
        /// These follow the same pattern as the OE and RGB height queries: the height comes back in
        /// the out value and the Boolean reports success.
        /// </summary>
        bool GetAutoStepDataGroupShowHeight(out int height);
        bool GetAutoStepScanTypeShowHeight(out int height);
       
        /// <summary>
        /// 更新扫描板属性以便找排配置（根据扫描设置界面获取到的信息设置除分区信息外的扫描板属性）。
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param);

        /// <summary>
        /// 更新扫描板属性以便从扫描设置界面返回时使用（修改扫描板对象属性）。
        /// </summary>
        /// <param name="card"></param>
        void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card);

        /// <summary>
        /// 根据分区设置界面是否进行了修改以及修改了哪个部分来更新扫描板属性（根据分区设置界面获取到的信息设置扫描板属性 中的分区信息）。
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        bool UpdateScanBoardParamAfterDataGroupSetting(AutoSetStepParam param);

        /// <summary>
        /// Counterpart of the two update methods above for the distribution stage; it takes the
        /// collected parameters and returns a Boolean.
        /// </summary>
        bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param);

        /// <summary>
        /// 获取多个灯包数据包
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <returns></returns>
        List<TSource> GetPackagesEnterDistributePoint<TSource>();

        /// <summary>
        /// Boolean check on the scan settings held in param.
        /// </summary>
        bool IsSupportScanType(AutoSetStepParam param);

        /// <summary>
        /// Both channel-colour members take a single byte and return nothing, so any result has to
        /// show up through side effects.
        /// </summary>
        void GetChannelColorSettingDataPackage(byte value);

        void SyncChannelColorSettingToExtendUI(byte value);
    }
}

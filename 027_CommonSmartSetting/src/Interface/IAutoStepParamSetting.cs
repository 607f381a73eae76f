/*
 * Contract for an object bound to one smart-setting step. StepType names the step, and three
 * Boolean methods initialise the step and move forward or back, reporting success.
 */
using System;
using System.Windows;
using Nova.DMLayer.Object.ScanBoard;
using Common.SmartSetting.Enum;
using Common.SmartSetting.CommonData;
using Nova.DMLayer.Common;

namespace Common.SmartSetting.Interface//Common.SmartSetting.Interface
{
    public interface IAutoStepParamSetting
    {
        AutoSetStepType StepType { get; set; }

        Boolean AutoStepParamInit();

        Boolean EnterNextStepParamSettiing();

        Boolean ReturnLastStepParamSettiing();
    }
}

namespace SyveTra.GigabitSystem.ChipDataClass.ChipCommonData
{
    /// <summary>Steps of a chip's smart setting (ChipAutoSetFactoryBase.GetNextStep), in the order a run takes them.</summary>
    public enum AutoSetStepType
    {
        StepBeginSetSystem,
        StepSetAllLedModule,
        StepDataGroupConfigV2511,
        StepScanTypeConfig,
        StepRGBReflectOrder,
        StepDecodeTypeConfig,
        StepGhostProcess,
        StepEndlastStep,
    }
}

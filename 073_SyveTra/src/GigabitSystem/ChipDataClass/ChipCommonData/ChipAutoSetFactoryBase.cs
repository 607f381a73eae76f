using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipCommonData
{
    /// <summary>
    /// A chip's smart setting: the order of the wizard's steps, the height each step's page takes
    /// and the card parameters each step fills in. Exported with MEF by each chip.
    /// </summary>
    public abstract class ChipAutoSetFactoryBase
    {
        public abstract ChipType ChipType { get; }

        /// <summary>Whether the chip's registers are in the 0x02000000 block.</summary>
        public virtual bool IsUseNewModule
        {
            get { return false; }
        }

        public virtual byte ChipLibVersion
        {
            get { return 0; }
        }

        /// <summary>Minimum OE the scanner property accessor keeps for the chip.</summary>
        public virtual int GetScannerPropertyAccessorMinOE
        {
            get { return 0; }
        }

        /// <summary>The step after curStep; StepEndlastStep ends the run.</summary>
        public abstract bool GetNextStep(AutoSetStepType curStep, out AutoSetStepType nextStep);

        public abstract SmartSetRunMode SetSmartSettingMode(bool isChecked);

        public abstract bool FillScanBdPropDefaultContent(AutoSetParam param, ref ScanBoardProperty scanBdProp);

        public abstract bool SetAutoStepDataGroupShowHigh(AutoSetParam param, ref int showHigh);

        public abstract bool SetAutoStepIrregularDataGroupShowHigh(AutoSetParam param, ref int showHigh);

        public abstract bool SetAutoStepRGBShowHigh(AutoSetParam param, ref int showHigh);

        public abstract bool SetAutoStepScanTypeShowHigh(AutoSetParam param, ref int showHigh);

        public abstract bool IsSupportScanType(AutoSetParam param);

        public abstract bool FileAutoStepScanTypeScanBoardPropContent(AutoSetParam param, ref ScanBoardProperty scanBdProp);

        public abstract bool FileEndAutoStepScanTypeScanBoardPropContent(AutoSetParam param, ref ScanBoardProperty scanBdProp);

        public abstract bool SetAutoStepPointDistributeScanBoardDefaultParam(AutoSetParam param, ref ScanBoardProperty scanBdProp);

        public abstract bool SetAutoStepPointDistributeTablePoint(AutoSetParam param, ref int TotalPointInTable);
    }
}

/*
 * Computes the scan-board timing capability for GS6112 boards. UpdateParameters takes the board
 * and module properties and a frame frequency, works out the shift units per sub-field and how
 * many pixels fit in one frame, and stores them in private fields that the read-only properties
 * expose. When the board carries a GS6112 chip property, it also writes the shift count into it.
 * Until UpdateParameters runs, every field keeps its initial value. The gclk counts, light times,
 * minimum OE and bright efficiency are never changed by this code.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ExtendProperties;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipGS6112ScannerCapability : IScanBoardNewCapability
    {
        private int _shiftNumPerSubField = 0;
        private int _totalUnitNumPerSubField = 0;
        private int _maxLoadedPixels = 1024;
        private float _brightEfficiency = 0.99f;
        private bool _isHasMinimumOE = false;
        private int _minimumOE = 0;
        private int _totalGclkUnitNumPerScan = 0;
        private int _lightTimePerSubField = 0;
        private int _totalLightCdfResault = 0;
        private int _gclkNumPerRef = 0;

        public int ShiftNumPerSubField
        {
            get
            {
                return _shiftNumPerSubField;
            }
        }
        public int TotalUnitNumPerSubField
        {
            get
            {
                return _totalUnitNumPerSubField;
            }
        }
        public int MaxLoadedPixels
        {
            get
            {
                return _maxLoadedPixels;
            }
        }

        public float BrightEfficiency
        {
            get
            {
                return _brightEfficiency;
            }
        }
        public bool IsHasMinimumOE
        {
            get
            {
                return _isHasMinimumOE;
            }
        }

        public int MinimumOE
        {
            get
            {
                return _minimumOE;
            }
        }
        public int TotalGclkUnitNumPerScan
        {
            get
            {
                return _totalGclkUnitNumPerScan;
            }
        }

        public int LightTimePerSubField
        {
            get
            {
                return _lightTimePerSubField;
            }
        }

        public int TotalLightCdfResault
        {
            get
            {
                return _totalLightCdfResault;
            }
        }
        public int GclkNumPerRef
        {
            get
            {
                return _gclkNumPerRef;
            }
        }
        public int LightTimeNum2//GS6112不用第2个消隐参数
        {
            get
            {
                return 0;
            }
        }

        protected int _refNumPerVs = 0;

        public int RefNumPerVs
        {
            get { return _refNumPerVs; }
        }

        /// <summary>
        /// The calculator argument isn't stored, so no state comes from it.
        /// </summary>
        public ChipGS6112ScannerCapability(ChipGS6112Caculator calculator)
        {
        }

        public bool UpdateParameters(ScanBoardProperty scanBdProp, float vsFreq)
        {
            
            #region  ----计算ShiftUnitNum
            
            LEDModuleProperty standardLedProp = scanBdProp.StandardLedModuleProp;

            // Regular boards derive the shift count from module geometry and board size; irregular
            // boards take the value already set on the board property.
            if (!scanBdProp.IsIrRegular)
            {
                _shiftNumPerSubField = CustomTransform.CaculateShiftUnitNum(
                    standardLedProp.ModulePixelCols, standardLedProp.ModulePixelRows, standardLedProp.TotalPointInTable, standardLedProp.DataDirectType,
                    scanBdProp.Width, scanBdProp.Height);
                // Under serial constant-current drive the count is multiplied by the serial colour
                // number; for example, 32 with 3 colours becomes 96.
                if (standardLedProp.ScreenDriveType == ScreenDriveType.ConstantCurrentSerial)
                {
                    int serialColorNum = standardLedProp.SerialColorNum;
                    _shiftNumPerSubField *= serialColorNum;
                }
            }
            else {
                _shiftNumPerSubField = scanBdProp.ShiftUnitNum;
            }
            _refNumPerVs = 1;
            // Cycles available in one frame after a fixed reserve of 512. Example: vsFreq 60 and
            // DclkUnitCycle 8 give 125 × 16.5667 × 1000 / 8 − 512 ≈ 258342.
            double availableCycles = 125d * (1000f / vsFreq - 0.1) * 1000d / scanBdProp.DclkUnitCycle - 512d;
            double cyclesPerPixelGroup = 56d;
            // Each 56-cycle group counts as three pixels; with the example above, 258342 / 56
            // truncates to 4613, giving 13839 pixels.
            _maxLoadedPixels = (int)(availableCycles / cyclesPerPixelGroup) * 3;
            // Adds a sixth of the count using integer division, e.g. 96 + 96/2/3 = 112. This runs
            // after any serial-colour multiply.
            _shiftNumPerSubField += _shiftNumPerSubField / 2 / 3;
            #endregion -----计算ShiftUnitNum

            // Total units equal shift units because no blanking units are added.
            _totalUnitNumPerSubField = _shiftNumPerSubField;

            //主要用于低灰补偿，GS6112暂时没有低灰补偿，为试。20181019
            ChipGS6112RGBVExtendProperty chipProperty = scanBdProp.ChipPropey as ChipGS6112RGBVExtendProperty;
            // Only a GS6112 RGBV chip property receives the shift count; any other or missing
            // property is left alone, and the method still returns true.
            if (chipProperty != null)
            {
                chipProperty.ShifNum = _totalUnitNumPerSubField;
            }
            return true;
        }
    }
}

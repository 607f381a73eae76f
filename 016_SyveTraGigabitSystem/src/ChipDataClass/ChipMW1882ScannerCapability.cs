using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Capability figures of an RZ single-wire chip (ChipInfo.ScanBdCap). The slice gives no
    /// capability formula (its panels only show the RZ timing, 8 ns a step); the figures are the
    /// fixed gray clocks of the chip's calculator (ChipMW1882Caculator): 257 clocks a scan, 256 valid and lit,
    /// whatever the frame rate. Units of a sub-field: no formula, left 0.
    /// </summary>
    public class ChipMW1882ScannerCapability : IScanBoardNewCapability
    {
        private readonly ICommonCaculator _caculator;
        private int _gclkNumPerRef;
        private int _totalGclkUnitNumPerScan;
        private int _lightTimePerSubField;
        private float _brightEfficiency;

        public ChipMW1882ScannerCapability()
            : this(new ChipMW1882Caculator())
        {
        }

        /// <summary>The same figures from another RZ chip's calculator (ChipKXRSL9838BScannerCapability).</summary>
        protected ChipMW1882ScannerCapability(ICommonCaculator caculator)
        {
            _caculator = caculator;
        }

        public int TotalUnitNumPerSubField
        {
            get { return 0; }
        }

        public int GclkNumPerRef
        {
            get { return _gclkNumPerRef; }
        }

        public int TotalGclkUnitNumPerScan
        {
            get { return _totalGclkUnitNumPerScan; }
        }

        public int LightTimePerSubField
        {
            get { return _lightTimePerSubField; }
        }

        /// <summary>Lit clocks over the clocks of a scan.</summary>
        public float BrightEfficiency
        {
            get { return _brightEfficiency; }
        }

        /// <summary>Takes the calculator's gray clocks; false without a card or with no frame rate.</summary>
        public bool UpdateParameters(ScanBoardProperty scanBdProp, float vsFreq)
        {
            if (scanBdProp == null || vsFreq <= 0)
            {
                return false;
            }
            int gclkNumPerScan, validGclkNumPerScan, brightGclkNumPerScan;
            _caculator.GetGclkInfoByPartNumPerRef(scanBdProp, out gclkNumPerScan, out validGclkNumPerScan, out brightGclkNumPerScan);
            _gclkNumPerRef = validGclkNumPerScan;
            _totalGclkUnitNumPerScan = gclkNumPerScan;
            _lightTimePerSubField = brightGclkNumPerScan;
            _brightEfficiency = gclkNumPerScan == 0 ? 0 : (float)brightGclkNumPerScan / gclkNumPerScan;
            return true;
        }
    }
}

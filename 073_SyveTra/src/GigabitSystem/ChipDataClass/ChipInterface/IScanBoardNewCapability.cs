using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>Capability figures of a chip for a card's parameters at a frame rate.</summary>
    public interface IScanBoardNewCapability
    {
        /// <summary>Computes the figures and writes the derived timing back into the card's parameters.</summary>
        bool UpdateParameters(ScanBoardProperty scanBdProp, float vsFreq);

        /// <summary>Clock units of a sub-field.</summary>
        int TotalUnitNumPerSubField { get; }

        /// <summary>Gray clocks of a refresh.</summary>
        int GclkNumPerRef { get; }

        int TotalGclkUnitNumPerScan { get; }

        int LightTimePerSubField { get; }

        /// <summary>Share of the frame the LEDs are lit, in percent.</summary>
        float BrightEfficiency { get; }
    }
}

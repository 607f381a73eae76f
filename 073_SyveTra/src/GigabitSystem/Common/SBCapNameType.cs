namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Capability parameters of a receiving card's driver chip that a chip panel can mark valid
    /// or not. Names the panels use for one parameter share its value.
    /// </summary>
    public enum SBCapNameType
    {
        /// <summary>Shift (data) clock frequency, DCLK.</summary>
        DclkFrequency = 0,
        enumDclock = DclkFrequency,
        ShiftClock = DclkFrequency,
        ShiftClockFrequency = DclkFrequency,

        /// <summary>Shift clock duty ratio (occupy).</summary>
        DclkDutyRatio = 1,
        OccupyI = DclkDutyRatio,
        enumOccupy = DclkDutyRatio,
        DRateFrequencyPerLinePixel = DclkDutyRatio,

        /// <summary>Shift clock phase.</summary>
        DclkPhase = 2,
        DClockPhase = DclkPhase,
        PhaseI = DclkPhase,
        enumPhase = DclkPhase,
        DRatePhasePerLinePixel = DclkPhase,

        ShiftClockHigh = 3,
        ShiftClockUnitCycle = 4,
        GclkFrequency = 5,
        GclkFreqMin = 6,
        LineBlanking = 7,
        LineChageTime = 8,
        PartPortNumPerRef = 9,
        CtrlEndpoint = 10,

        BrightnessEfficiency = 11,
        scBrightnessEfficiency = BrightnessEfficiency,
        en_LS5168S_CapName_BrightnessEfficiency = BrightnessEfficiency,
    }
}

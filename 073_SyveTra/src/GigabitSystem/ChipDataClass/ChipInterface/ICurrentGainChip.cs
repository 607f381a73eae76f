/*
 * Declares a chip's red, green and blue gains, its step table, and conversions between gain and
 * current at a given resistance. It also declares the default, per-step and range queries, and the
 * register writes that apply the gains.
 */
using System.Collections.Generic;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip whose output current is set by a gain per colour.</summary>
    public interface ICurrentGainChip
    {
        int RedGain { get; set; }

        int GreenGain { get; set; }

        int BlueGain { get; set; }

        /// <summary>
        /// Holds TotalStep and, for each step number, the register value and the gain that step
        /// gives.
        /// </summary>
        CurrentGainStepInfo CurrentGainStepInfo { get; set; }

        float GetCurrentFromGain(float resitanceValue, float currentGain);

        float GetGainFromCurrent(float resitanceValue, float current);

        void GetDefaultGain(out int defalutStep, out int registorValue, out float currentGain);

        void GetStepCurrentGain(int registorValue, out int step, out float currentGain);

        void GetGainRange(out float maxGain, out float minGain);

        List<RegisterCmdInfo> GetCurrentGainSendCmds();
    }
}

using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.GammaCoreProcess
{
    /// <summary>Computes a card's gamma table from its parameters.</summary>
    public static class GammaDealCore
    {
        /// <summary>
        /// The table of an LS chip's card, computed by the chip's library from the card's gamma
        /// (tenths), start (AshValue), step and maximum; false when the card's chip is not an LS chip
        /// or the library gives no table.
        /// </summary>
        public static bool GenerateGammaTable(out int[] table, ScanBoardProperty prop)
        {
            ChipLSExtendProperty chip = prop.ChipPropey as ChipLSExtendProperty;
            table = chip?.GetNewGammaTable(prop.GammaValue / 10.0, prop.AshValue, prop.StepValue, prop.MaxGammaValue, 0);
            return table != null;
        }
    }
}

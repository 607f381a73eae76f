namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip that adapts its refresh rate, with its configuration block at its own address.</summary>
    public interface IChipAutoAdjustRefreshRateConfig
    {
        uint AutoAdjustParamAddress { get; }

        int AutoAdjustParamDataLen { get; }

        void FromAutoAdjustParamBytes(byte[] data);
    }
}

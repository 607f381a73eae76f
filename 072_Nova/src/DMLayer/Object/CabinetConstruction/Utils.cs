using System.Collections.Generic;
using ChipCommon.Interfaces;
using ChipCommon.Model;

namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// Register-field notifications of the extend view models: a field (register index, colour, bit
    /// range, value) and handing a batch of them to the view model's IUCPropertyNotify.UCPropertyNotify.
    /// Beside ChannelColorRgbSyncHelper, used with it by the channel-colour settings (001, 013): both
    /// callers import this namespace, while the plug-ins whose own Utils namespace they name in code
    /// (017, 030) do not, so the class doesn't hide it.
    /// </summary>
    public static class Utils
    {
        /// <summary>The notification of one register field, bits startBitIndex..endBitIndex of register index.</summary>
        public static UCPropertyNotifyModel NotifyModel(int index, RGBType rgbType, int startBitIndex, int endBitIndex, int value)
        {
            return new UCPropertyNotifyModel
            {
                Index = index,
                RGBType = rgbType,
                StartBitIndex = startBitIndex,
                EndBitIndex = endBitIndex,
                Value = value,
            };
        }

        /// <summary>Raises the view model's UCPropertyNotify with the fields (nothing when no one listens).</summary>
        public static void NotifyModels(IUCPropertyNotify viewModel, params UCPropertyNotifyModel[] models)
        {
            viewModel?.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>(models ?? new UCPropertyNotifyModel[0]));
        }
    }
}

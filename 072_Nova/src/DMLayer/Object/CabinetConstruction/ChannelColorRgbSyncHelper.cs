using System;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// The RGB order of a channel (data line) choice, as the chip plug-ins keep it: packed into one
    /// byte, two bits a position (position 0 in the lowest bits, as the CBB block holds the module's
    /// RgbCode), and copied into every module of the card.
    /// </summary>
    public static class ChannelColorRgbSyncHelper
    {
        /// <summary>The four two-bit codes of a packed RGB order; 0xE4 gives 0, 1, 2, 3.</summary>
        public static byte[] ParsePackedRgbCode(byte packedRgbCode)
        {
            var order = new byte[4];
            for (int i = 0; i < order.Length; i++)
            {
                order[i] = (byte)((packedRgbCode >> (2 * i)) & 0x03);
            }
            return order;
        }

        /// <summary>
        /// Writes the order into the RgbCode of every module of the card (each module its own copy).
        /// channelNumber is the channel choice the order belongs to; the order is the same for every
        /// module, so it does not select modules. Nothing happens without a card, modules or order.
        /// </summary>
        public static void SyncRgbOrderToAllModules(ReceiverCard receiverCard, byte[] rgbOrder, int channelNumber)
        {
            var modules = receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (modules == null || rgbOrder == null)
            {
                return;
            }
            foreach (var module in modules)
            {
                if (module == null)
                {
                    continue;
                }
                var code = new byte[Math.Max(rgbOrder.Length, module.RgbCode?.Length ?? 0)];
                if (module.RgbCode != null)
                {
                    Array.Copy(module.RgbCode, code, module.RgbCode.Length);
                }
                Array.Copy(rgbOrder, code, rgbOrder.Length);
                module.RgbCode = code;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace Nova.DMLayer.Object.ModuleFlash
{
    /// <summary>
    /// The light-board (module) flash topology of a receiving card: the validity marker (low 2,
    /// high 5 when valid), the flash grid and one FlashMessageInfo per module flash.
    /// Two register layouts carry it, the ones 028 writes:
    /// - light-board topology (ReceiverCardOperate.GetLightPlankFlashDataFourth): byte 0 the high
    ///   validity value, byte 1 the rows, byte 2 the columns, then 13-byte records (exist 5/0,
    ///   bus, total on the bus, number on the bus, X, Y, width, height little-endian 16-bit,
    ///   group number);
    /// - topology of modules without smart flash (ProtocolLibV3Command SetFlashPackage and
    ///   SetFlashExtendPackage, 0x03005000): a 16-byte header (low, high, flash count, group
    ///   width or 0 for 12), then one record per flash in FlashX/FlashY order: exist 5/0 at byte 0,
    ///   bus at byte 3, data groups from byte 4 padded with 255.
    /// </summary>
    public class ModuleFlashInfo
    {
        public byte TopOInfoValidL { get; set; }

        public byte TopOInfoValidH { get; set; }

        public byte FlashRows { get; set; }

        public byte FlashCols { get; set; }

        public FlashMessageInfo[] FlashMessages { get; set; }

        /// <summary>
        /// Reads the light-board topology block. A block whose high validity byte is not 5 holds
        /// no records: only the header is taken. Otherwise rows × columns records are read, as
        /// many as the block holds.
        /// </summary>
        public void BytesToLightPlankFlashTopology(byte[] data)
        {
            if (data == null || data.Length < 3)
            {
                return;
            }
            TopOInfoValidH = data[0];
            FlashRows = data[1];
            FlashCols = data[2];
            if (TopOInfoValidH != 5)
            {
                TopOInfoValidL = 0;
                FlashMessages = new FlashMessageInfo[0];
                return;
            }
            TopOInfoValidL = 2;
            int count = Math.Min(FlashRows * FlashCols, (data.Length - 3) / 13);
            FlashMessages = new FlashMessageInfo[count];
            for (int i = 0; i < count; i++)
            {
                int p = 3 + 13 * i;
                FlashMessages[i] = new FlashMessageInfo
                {
                    FlashExist = data[p] == 5,
                    BusIndex = data[p + 1],
                    TotalFlashInBus = data[p + 2],
                    NumOnThisBus = data[p + 3],
                    FlashX = data[p + 4] | data[p + 5] << 8,
                    FlashY = data[p + 6] | data[p + 7] << 8,
                    Width = data[p + 8] | data[p + 9] << 8,
                    Height = data[p + 10] | data[p + 11] << 8,
                    GroupNum = data[p + 12]
                };
            }
        }

        /// <summary>
        /// Reads the 0x03005000 block into the flashes already known, taken in FlashX/FlashY order
        /// as they were written: presence, bus and data groups (up to the first 255).
        /// </summary>
        public void BytesToNoSmartModuleLightPlankFlashTopology(byte[] data)
        {
            if (data == null || data.Length < 16 || FlashMessages == null)
            {
                return;
            }
            TopOInfoValidL = data[0];
            TopOInfoValidH = data[1];
            int groupWidth = data[3] == 0 ? 12 : data[3];
            int stride = groupWidth + 4;
            List<FlashMessageInfo> ordered = FlashMessages.OrderBy(r => r.FlashX).ThenBy(r => r.FlashY).ToList();
            for (int i = 0; i < ordered.Count && 16 + (i + 1) * stride <= data.Length; i++)
            {
                int p = 16 + i * stride;
                FlashMessageInfo info = ordered[i];
                info.FlashExist = data[p] == 5;
                info.BusIndex = data[p + 3];
                info.AllDataGroups = new List<int>();
                for (int g = 0; g < groupWidth && data[p + 4 + g] != 255; g++)
                {
                    info.AllDataGroups.Add(data[p + 4 + g]);
                }
            }
        }
    }
}

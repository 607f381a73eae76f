using System;
using System.Collections.Generic;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.RegValue;

namespace Nova.SelnoTor.Plugins.ChipCommon.Helper
{
    /// <summary>
    /// The "remove bad points" step of the chip extend views (017 022 030 039 043 047 062 067): the
    /// view hands in the chip's bad-point configuration as 8-byte rows, one register group each
    /// (Red, Green, Blue, VRed, each 16-bit little-endian, as 030's PackageBuilder lays them out).
    /// The rows become the card's bad-point register groups (ReceiverCardConstData.ChipRegisterBadPoint),
    /// which the chip's own SetRegisterBadPoint packs and sends. No line of the repository gives a
    /// device address of its own for this step, so it sends nothing itself.
    /// </summary>
    public class GetBadPointHelper
    {
        /// <summary>The register groups of the last configuration handed in.</summary>
        public RegValueGroup[] LastGroups { get; private set; }

        /// <summary>Takes the rows into the selected card; <paramref name="completed"/> gets whether they were taken.</summary>
        public void OnButtonSetConfig(IList<byte[]> config, Action<bool> completed = null)
        {
            if (config == null || config.Count == 0)
            {
                completed?.Invoke(false);
                return;
            }
            var groups = new RegValueGroup[config.Count];
            for (int i = 0; i < config.Count; i++)
            {
                byte[] row = config[i] ?? new byte[0];
                groups[i] = new RegValueGroup
                {
                    Red = Word(row, 0),
                    Green = Word(row, 2),
                    Blue = Word(row, 4),
                    VRed = Word(row, 6)
                };
            }
            LastGroups = groups;
            var card = CommonConstValue.Instance.ReceiverCardInstance;
            if (card?.ConstData != null)
                card.ConstData.ChipRegisterBadPoint = groups;
            completed?.Invoke(card?.ConstData != null);
        }

        private static uint Word(byte[] row, int offset)
        {
            uint lo = offset < row.Length ? row[offset] : 0u;
            uint hi = offset + 1 < row.Length ? row[offset + 1] : 0u;
            return lo | (hi << 8);
        }
    }
}

using System.Collections.Generic;
using Nova.DMLayer.Object.ScanBoard;

namespace Common.Model
{
    /// <summary>
    /// Program-wide settings of a package import.
    /// </summary>
    public static class GlobalParams
    {
        /// <summary>The package comes from another factory: its cabinets are collected in <see cref="cabinetFiles"/> with the sizes taken from the card data.</summary>
        public static bool ImportFromOther { get; set; }

        /// <summary>Cabinets read from another factory's package.</summary>
        public static List<ReceiverCard> cabinetFiles { get; set; } = new List<ReceiverCard>();
    }
}

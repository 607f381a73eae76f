using System;
using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Driver chip of a module, identified by the chip code a receiving card reports (byte 12 of
    /// 0x02000000, or 0xFF plus bytes 503-504 beyond 0xFE). Used like an enum: named chips are
    /// static members and codes convert to it. The bool of the constructor says whether the chip
    /// is set up with the cabinet tool. Codes follow Nova.DMLayer.Common.ModuleChipType where
    /// both name a chip; Unknown is the highest code, so every real chip is below it.
    /// </summary>
    [Serializable]
    public class ChipType : IEquatable<ChipType>, IComparable<ChipType>
    {
        /// <summary>Chip codes that the chip data classes pass to the constructor.</summary>
        public static class DefineChipCode
        {
            public const ushort ChipKXRSL9838B = 577;
        }

        public const ushort GS6112 = 566;
        public const ushort CHIP_GS6112 = GS6112;
        public const ushort RM6112_S = GS6112;
        public const ushort Chip_GS6112 = GS6112;
        public const ushort CHIPLS9025 = 578;
        public const ushort ChipLS9025 = CHIPLS9025;
        public const ushort en_ChipLS9025 = CHIPLS9025;
        public const ushort CHIP_LS6850 = 579;
        public const ushort ChipLS6850 = CHIP_LS6850;
        public const ushort GCT6850 = CHIP_LS6850;
        public const ushort DCS_6850 = CHIP_LS6850;
        public const ushort ChipLS6853 = 580;
        public const ushort ChipType_LS6853 = ChipLS6853;

        public static readonly ChipType Unknown = new ChipType(ushort.MaxValue, false);
        public static readonly ChipType NONE = Unknown;
        /// <summary>The common (standard) driver chip: no chip-specific registers.</summary>
        public static readonly ChipType Chip_CommonBase = new ChipType(0, false);
        public static readonly ChipType Chip_ICN2065 = new ChipType(7, false);
        public static readonly ChipType Chip_MBI5850 = new ChipType(17, false);
        public static readonly ChipType Chip_XM10480G = new ChipType(21, false);
        public static readonly ChipType Chip_XM11202G = new ChipType(25, false);
        public static readonly ChipType Chip_GW6808 = new ChipType(33, false);
        public static readonly ChipType Chip_ICN2038A = new ChipType(34, false);
        public static readonly ChipType Chip_ICN2038S = new ChipType(35, false);
        public static readonly ChipType Chip_ICND2200 = new ChipType(36, false);
        public static readonly ChipType Chip_LS9918 = new ChipType(37, false);
        public static readonly ChipType Chip_LS9960 = new ChipType(38, false);
        public static readonly ChipType Chip_MBI5359 = new ChipType(39, false);
        public static readonly ChipType Chip_MY9348 = new ChipType(40, false);
        public static readonly ChipType Chip_MY9862A = new ChipType(41, false);
        public static readonly ChipType Chip_MY9868A = new ChipType(42, false);
        public static readonly ChipType Chip_RT5946H = new ChipType(43, false);
        public static readonly ChipType Chip_SCL8081 = new ChipType(44, false);
        public static readonly ChipType Chip_SM16207G = new ChipType(45, false);
        public static readonly ChipType Chip_SM16207H = new ChipType(46, false);
        public static readonly ChipType Chip_SM16207S = new ChipType(47, false);
        public static readonly ChipType Chip_SM16227 = new ChipType(48, false);
        public static readonly ChipType Chip_SM16237 = new ChipType(49, false);
        public static readonly ChipType Chip_SM16307 = new ChipType(50, false);
        public static readonly ChipType Chip_TBS5367 = new ChipType(51, false);
        public static readonly ChipType Chip_TLC5958 = new ChipType(52, false);
        public static readonly ChipType Chip_TLC59581 = new ChipType(53, false);
        public static readonly ChipType Chip_TWHMSL100_CBW = new ChipType(54, false);

        /// <summary>For the XML serializer.</summary>
        public ChipType()
        {
        }

        public ChipType(ushort chipCode, bool isCabinetToolChip)
        {
            ChipCode = chipCode;
            IsCabinetToolChip = isCabinetToolChip;
        }

        /// <summary>
        /// Code from a card whose chip id may exceed 16 bits (0xFF + extension); such a code is
        /// no known chip.
        /// </summary>
        public ChipType(int chipCode, bool isCabinetToolChip)
        {
            ChipCode = chipCode;
            IsCabinetToolChip = isCabinetToolChip;
        }

        /// <summary>芯片代码</summary>
        [XmlAttribute]
        public int ChipCode { get; set; }

        /// <summary>Whether the chip's parameters come from the cabinet tool (frequency tables, glitch RAM).</summary>
        [XmlAttribute]
        public bool IsCabinetToolChip { get; set; }

        /// <summary>Name shown for the chip: its static member name without "Chip_", else "Chip" and the code.</summary>
        public string Description()
        {
            return ChipTypeHelper.ChipName(this);
        }

        public override string ToString()
        {
            return Description();
        }

        public bool Equals(ChipType other)
        {
            return !ReferenceEquals(other, null) && other.ChipCode == ChipCode;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ChipType);
        }

        public override int GetHashCode()
        {
            return ChipCode;
        }

        public int CompareTo(ChipType other)
        {
            return ReferenceEquals(other, null) ? 1 : ChipCode.CompareTo(other.ChipCode);
        }

        /// <summary>Low byte of the code: the chip byte of a register block.</summary>
        public static explicit operator byte(ChipType chipType)
        {
            return (byte)chipType.ChipCode;
        }

        public static bool operator ==(ChipType a, ChipType b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(ChipType a, ChipType b)
        {
            return !(a == b);
        }

        public static bool operator <(ChipType a, ChipType b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator >(ChipType a, ChipType b)
        {
            return a.CompareTo(b) > 0;
        }

        /// <summary>A code as the chip data classes give it (ChipType = ChipType.GS6112).</summary>
        public static implicit operator ChipType(ushort chipCode)
        {
            return new ChipType(chipCode, false);
        }

        /// <summary>A code received in a window message.</summary>
        public static explicit operator ChipType(int chipCode)
        {
            return new ChipType(chipCode, false);
        }

        /// <summary>The chip as the new stack's ModuleChipType (same code): the LS parameters written from
        /// 063's ChipLSExtendProperty name and compare chips through it.</summary>
        public static implicit operator Nova.DMLayer.Common.ModuleChipType(ChipType chipType)
        {
            return ReferenceEquals(chipType, null) ? null : new Nova.DMLayer.Common.ModuleChipType(chipType.ChipCode);
        }

        public static explicit operator int(ChipType chipType)
        {
            return ReferenceEquals(chipType, null) ? 0 : chipType.ChipCode;
        }
    }
}

/*
 * Wraps a driver chip's numeric code in a class that behaves like an enum: named chips are static
 * instances, and conversions turn codes into chip types and back. Equality, hashing and ordering
 * all go by ChipCode alone, so new ModuleChipType(5) equals Chip_CFD555B. Every numeric conversion
 * and ordering operator treats null as code 0, while == treats null as equal only to null. The
 * string conversion asks ModuleChipTypeHelper for the chip's name; ToString gives only the number.
 */
using System;

namespace Nova.DMLayer.Common
{
    /// <summary>
    /// Driver chip of a module, identified by its chip code (the id a receiving card reports).
    /// Used like an enum: named chips are static members, and codes convert to and from it.
    /// </summary>
    [Serializable]
    public class ModuleChipType : IEquatable<ModuleChipType>, IComparable<ModuleChipType>
    {
        /// <summary>
        /// Code 0 is also what null becomes in the numeric conversions, though == still tells null
        /// and Unknown apart.
        /// </summary>
        public static readonly ModuleChipType Unknown = new ModuleChipType(0);
        /// <summary>
        /// GetChipName returns the member's own name, so renaming a member changes the chip name
        /// shown.
        /// </summary>
        public static readonly ModuleChipType Chip_CFD301_ND = new ModuleChipType(1);
        public static readonly ModuleChipType Chip_CFD302_ND = new ModuleChipType(2);
        public static readonly ModuleChipType Chip_CFD304_ND = new ModuleChipType(3);
        public static readonly ModuleChipType Chip_CFD535A = new ModuleChipType(4);
        public static readonly ModuleChipType Chip_CFD555B = new ModuleChipType(5);
        public static readonly ModuleChipType Chip_CFD656A = new ModuleChipType(6);
        public static readonly ModuleChipType Chip_ICN2065 = new ModuleChipType(7);
        public static readonly ModuleChipType Chip_ICND1069 = new ModuleChipType(8);
        public static readonly ModuleChipType Chip_ICND2055 = new ModuleChipType(9);
        public static readonly ModuleChipType Chip_ICND2165 = new ModuleChipType(10);
        public static readonly ModuleChipType Chip_LYD23221 = new ModuleChipType(11);
        public static readonly ModuleChipType Chip_LYD23221TTL = new ModuleChipType(12);
        public static readonly ModuleChipType Chip_MBI5264 = new ModuleChipType(13);
        public static readonly ModuleChipType Chip_MBI5268 = new ModuleChipType(14);
        public static readonly ModuleChipType Chip_MBI5754B = new ModuleChipType(15);
        public static readonly ModuleChipType Chip_MBI5756 = new ModuleChipType(16);
        public static readonly ModuleChipType Chip_MBI5850 = new ModuleChipType(17);
        public static readonly ModuleChipType Chip_MBS7264 = new ModuleChipType(18);
        public static readonly ModuleChipType Chip_MY9758 = new ModuleChipType(19);
        public static readonly ModuleChipType Chip_SM16389SF = new ModuleChipType(20);
        public static readonly ModuleChipType Chip_XM10480G = new ModuleChipType(21);
        public static readonly ModuleChipType Chip_XM10481G = new ModuleChipType(22);
        public static readonly ModuleChipType Chip_XM10486G = new ModuleChipType(23);
        public static readonly ModuleChipType Chip_XM11201G = new ModuleChipType(24);
        public static readonly ModuleChipType Chip_XM11202G = new ModuleChipType(25);
        public static readonly ModuleChipType Chip_XM11203G = new ModuleChipType(26);
        public static readonly ModuleChipType Chip_XM11204G = new ModuleChipType(27);
        public static readonly ModuleChipType Chip_XM11206G = new ModuleChipType(28);
        public static readonly ModuleChipType Chip_XM11920G = new ModuleChipType(29);
        /// <summary>
        /// These three have no Chip_ prefix, so GetChipName adds one: code 30 comes out as
        /// Chip_ICN2065, the same name code 7 gets.
        /// </summary>
        public static readonly ModuleChipType ICN2065 = new ModuleChipType(30);
        public static readonly ModuleChipType ICND2065 = new ModuleChipType(31);
        public static readonly ModuleChipType MY9417 = new ModuleChipType(32);

        public ModuleChipType()
        {
        }

        public ModuleChipType(int chipCode)
        {
            ChipCode = chipCode;
        }

        /// <summary>
        /// 芯片代码
        /// </summary>
        public int ChipCode { get; set; }

        /// <summary>
        /// Gives the chip code and driver type that a chip list entry is stored under. A chip is
        /// stored under its own code and type.
        /// </summary>
        public static void ConvertGroupChipId(int chipCode, byte driverTypePro, out int groupChipCode, out byte groupDriverTypePro)
        {
            groupChipCode = chipCode;
            groupDriverTypePro = driverTypePro;
        }

        /// <summary>
        /// Builds a new instance each time, which equals the named member by value, not by
        /// reference.
        /// </summary>
        public static explicit operator ModuleChipType(int chipCode) => new ModuleChipType(chipCode);
        /// <summary>
        /// Null gives 0. The ushort and byte forms keep only the low 16 and 8 bits, so the code
        /// 0xFF + 2 = 257 comes out as 1 through the byte form.
        /// </summary>
        public static explicit operator int(ModuleChipType chipType) => chipType?.ChipCode ?? 0;
        public static explicit operator ushort(ModuleChipType chipType) => (ushort)(chipType?.ChipCode ?? 0);
        public static explicit operator byte(ModuleChipType chipType) => (byte)(chipType?.ChipCode ?? 0);
        /// <summary>A chip type stands for its name where a chip name is asked for ("Chip_XXX").</summary>
        public static implicit operator string(ModuleChipType chipType) => ModuleChipTypeHelper.GetChipName(chipType);

        /// <summary>
        /// A reference check comes first, so two nulls are equal; a single null is unequal even to
        /// Unknown.
        /// </summary>
        public static bool operator ==(ModuleChipType a, ModuleChipType b) => ReferenceEquals(a, b) || (!(a is null) && !(b is null) && a.ChipCode == b.ChipCode);
        public static bool operator !=(ModuleChipType a, ModuleChipType b) => !(a == b);
        /// <summary>
        /// Orders through the int conversion, so a null side ranks as 0, level with Unknown, and
        /// nothing throws.
        /// </summary>
        public static bool operator >(ModuleChipType a, ModuleChipType b) => (int)a > (int)b;
        public static bool operator <(ModuleChipType a, ModuleChipType b) => (int)a < (int)b;

        /// <summary>
        /// Both Equals overloads defer to ==, and the hash is the code itself, so equal chips hash
        /// alike.
        /// </summary>
        public bool Equals(ModuleChipType other) => this == other;
        public override bool Equals(object obj) => obj is ModuleChipType other && this == other;
        public override int GetHashCode() => ChipCode;
        /// <summary>
        /// A null other compares as code 0.
        /// </summary>
        public int CompareTo(ModuleChipType other) => ChipCode.CompareTo(other?.ChipCode ?? 0);
        /// <summary>
        /// Gives the bare code, such as "13"; the Chip_ name comes only from the string conversion.
        /// </summary>
        public override string ToString() => ChipCode.ToString();
    

        /// <summary>
        /// OldModuleChipType declares no members, so the result is just the code typed as that
        /// enum.
        /// </summary>
        public static explicit operator OldModuleChipType(ModuleChipType chipType) => (OldModuleChipType)(chipType?.ChipCode ?? 0);

        /// <summary>A chip code held as a number (ModuleInfo.DriverChipType) stands for its chip type.</summary>
        public static implicit operator ModuleChipType(ushort chipCode) => new ModuleChipType(chipCode);
    }
}

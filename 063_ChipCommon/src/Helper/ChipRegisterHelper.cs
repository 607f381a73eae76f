/*
 * Serializes driver-chip register values into little-endian byte buffers and wraps those buffers
 * in PackageRequestV3 write requests. The values come either from Model.Register lists or from a
 * receiver card's ConstData.ChipRegisterGroups. Package builders read the connection mode from the
 * SelectedEquipmentManager singleton and build requests only for NetCard and MCTRL300; in other
 * modes they return null or add nothing to the returned list. The target address depends on
 * chipCommon.ChipPlugin.VsFreqVersion and SelectIndex: the high version uses GetScanAddr's 0x10000
 * stride, the low version uses GetScanAddr2's frequency offset plus StartAddr2, and the V2 and
 * 12048 versions use GetScanAddr2_1's 0x2000 stride. Each per-chip serializer has its own slot
 * layout, and several of them reorder registers or addresses by the RGB code of the first module
 * info. The C12048 helpers overwrite Green in the arrays and lists they are given with a fixed,
 * RGB-swapped address table.
 */
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Common.SmartSetting;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using ProtocalLibComomon;
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdGenProtocolLib;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;

namespace ChipCommon.Helper
{
    /// <summary>
    /// Every member is static. The only state is in static fields, so the three address bases and
    /// the lookup tables are shared by all callers in the process.
    /// </summary>
    public class ChipRegisterHelper
    {
        /// <summary>
        /// Stride between slots for the high version. For example, GetScanAddr(2) = 0x37000400 + 2
        /// * 0x10000 = 0x37020400. The field is public and writable, so assigning it moves every
        /// address GetScanAddr returns.
        /// </summary>
        public static uint AddrInterval = 0x00010000;
        /// <summary>
        /// Base address shared by GetScanAddr (0x10000 stride) and GetScanAddr2_1 (0x2000 stride),
        /// so changing it moves the high, V2 and 12048 targets together.
        /// </summary>
        public static uint StartAddr = 0x37000400;
        /// <summary>
        /// Added to GetScanAddr2's frequency offset by every low-version branch; GetScanAddr2
        /// itself returns only the offset.
        /// </summary>
        public static uint StartAddr2 = 0x37000800;
        /// <summary>
        /// BuildC12048FixedRegisterAddresses fills an array of exactly this length with 22 + 4 + 78
        /// + 1 entries. If the ranges change without this count changing, idx++ runs past the array
        /// end during static initialization.
        /// </summary>
        public const int C12048NormalRegisterGroupCount = 105;
        /// <summary>
        /// The bank bases 0x8F, 0x98 and 0xA1 are exactly this far apart, so the three banks cover
        /// 0x8F–0x97, 0x98–0xA0 and 0xA1–0xA9 without gaps or overlap.
        /// </summary>
        private const int C12048ColorBankRegCount = 9;

        /// <summary>
        /// Offsets rise by 0x2800 with each key in ascending key order, ending at 0x1B800 for 240.
        /// GetScanAddr2 places frequencies missing from this table in further 0x2800 steps,
        /// starting at the next step, 0x1E000.
        /// </summary>
        private static Dictionary<int, uint> FrequencyAddressOffsetMapping = new Dictionary<int, uint>()
        {
            { 24, 0x00000 },
            { 25, 0x02800 },
            { 30, 0x05000 },
            { 48, 0x07800 },
            { 50, 0x0A000 },
            { 60, 0x0C800 },
            { 72, 0x0F000 },
            { 75, 0x11800 },
            { 100, 0x14000 },
            { 120, 0x16800 },
            { 144, 0x19000 },
            { 240, 0x1B800 }
        };

        /// <summary>
        /// The int-by-uint product is computed as long and the sum is truncated back to uint. For
        /// example, index 1 gives 0x37010400.
        /// </summary>
        public static uint GetScanAddr(int selcetIndex)
        {
            uint addr = (uint)(StartAddr + (selcetIndex * AddrInterval));
            return addr;
        }

        public static uint GetScanAddr(int selcetIndex, int start)
        {
            uint addr = (uint)(StartAddr + (selcetIndex * AddrInterval));
            return addr;
        }

        /// <summary>
        /// 获取扫描板地址
        /// </summary>
        /// <param name="chipCommon"></param>
        /// <returns></returns>
        public static uint GetScanAddr2(IChipCommon chipCommon)
        {
            // The result stays 0 when SelectIndex is not below FrequencyDefaults.Count. A
            // low-version caller then addresses StartAddr2 itself.
            uint addr = 0;
            // The dictionary keys are copied into floats so they can be compared directly with the
            // float FixedValue of each frequency entry.
            List<float> listKeys = new List<float>();
            foreach (var d in FrequencyAddressOffsetMapping.Keys)
            {
                listKeys.Add(d);
            }
            // listVale keeps only frequencies absent from the table, sorted ascending. An unmapped
            // frequency's position in this list picks its slot after 0x1E000. Equal FixedValues
            // resolve to the first match, so duplicates share a slot.
            var listVale = chipCommon.FrequencyDefaults.Where(item => !listKeys.Contains(item.FixedValue)).OrderBy(t => t.FixedValue).ToList();
            if (chipCommon.FrequencyDefaults?.Count > chipCommon.SelectIndex)
            {
                var ss = chipCommon.FrequencyDefaults[chipCommon.SelectIndex];
                // A frequency found in the table uses its fixed offset. The float is cast back to
                // int to index the dictionary, so 60 reads 0x0C800.
                var index = listKeys.FindIndex(c => c == ss.FixedValue);
                if (index >= 0)
                {
                    addr = FrequencyAddressOffsetMapping[(int)ss.FixedValue];
                }
                else
                {
                    var cindex = listVale.FindIndex(c => c.FixedValue == ss.FixedValue);
                    if (cindex >= 0)
                    {
                        // Example: frequencies {60, 90, 165} with SelectIndex on 165. listVale is
                        // {90, 165}, so cindex = 1 and addr = 0x1E000 + 0x2800 = 0x20800. A
                        // low-version caller then sends to 0x37000800 + 0x20800 = 0x37021000.
                        addr = 0x0001E000 + (uint)cindex * 0x2800;
                    }
                    else
                    {
                        addr = 0x0001E000;
                    }
                }
            }
            return addr;
        }

        /// <summary>
        /// 获取扫描板的包
        /// </summary>
        /// <param name="register"></param>
        /// <param name="addrOffset"></param>
        /// <returns></returns>
        public static IPackage Get02AddressGroupPackage(Model.Register register, uint addrOffset)
        {
            // A null register, or an empty serialization, yields no package.
            if (register == null) return null;
            // Wrapping the single register in a list gives one 8-byte slot: R, G, B and V as low
            // byte first.
            byte[] BinDataByte = GetSpecialGroupBytes(new List<Model.Register>() { register });

            if (BinDataByte == null || BinDataByte.Length == 0) return null;
            byte[] dataTemp = new byte[BinDataByte.Length];
            // For offsets of 245 and up, only the first six bytes (R, G, B) are sent, and V is
            // dropped. For example, offset 344 sends 6 bytes to 0x02000158.
            if (addrOffset >= 245)
            {
                dataTemp = new byte[6];
            }
            Array.Copy(BinDataByte, dataTemp, dataTemp.Length);
            IPackage oPackage = null;
            // Only NetCard and MCTRL300 build a request. Equipment and any other mode return null,
            // so callers must handle a null package.
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    // The address is the fixed 0x02000000 base plus the caller's byte offset, with
                    // no version or SelectIndex involved.
                    oPackage = new PackageRequestV3 { DataThree = dataTemp, ScanboardAddr = (uint)(0x02000000 + addrOffset) };
                    break;
                default:
                    break;
            }
            return oPackage;
        }

        /// <summary>
        /// 获取扫描板的包
        /// </summary>
        /// <param name="registerList"></param>
        /// <param name="chipCommon"></param>
        /// <returns></returns>
        public static IPackage GetSpecialGroupPackage(List<Model.Register> registerList, IChipCommon chipCommon)
        {
            // Serializes the whole list as 8-byte slots and sends the buffer in one request. The
            // address depends on the chip plugin's frequency version.
            byte[] BinDataByte = GetSpecialGroupBytes(registerList);
            IPackage oPackage = null;
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.HighVersion)
                    {
                        // High version: SelectIndex picks a 0x10000-wide slot. For example,
                        // SelectIndex 3 targets 0x37030400.
                        oPackage = new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = GetScanAddr(chipCommon.SelectIndex) };
                    }
                    else if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.LowVersion)
                    {
                        // Low version: the frequency-table offset from GetScanAddr2 is added to
                        // StartAddr2.
                        oPackage = new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = GetScanAddr2(chipCommon) + StartAddr2 };
                    }
                    else
                    {
                        // Any version other than high or low falls back to the fixed address
                        // 0x1B000000.
                        oPackage = new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = 0x1B000000 };
                    }
                    break;
                default:
                    break;
            }
            return oPackage;
        }

        /// <summary>
        /// 获取扫描板的包
        /// </summary>
        /// <param name="registerList"></param>
        /// <param name="chipCommon"></param>
        /// <returns></returns>
        public static List<IPackage> GetSpecialGroupPackageTest(List<Model.Register> registerList, IChipCommon chipCommon)
        {
            // Returns a list rather than one package. It is empty outside NetCard and MCTRL300.
            byte[] BinDataByte = GetSpecialGroupBytes(registerList);
            IPackage oPackage = null;
            List<IPackage> oPackages = new List<IPackage>();
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.HighVersion)
                    {
                        oPackages.Add(new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = GetScanAddr(chipCommon.SelectIndex) });
                    }
                    else if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.LowVersion)
                    {
                        oPackages.Add(new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = GetScanAddr2(chipCommon) + StartAddr2 });
                    }

                    ///补一版
                    oPackage = new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = 0x1B000000 };
                    // The 0x1B000000 copy is added for every version, after any version-specific
                    // package. High and low versions therefore yield two packages, and other
                    // versions yield only this one.
                    oPackages.Add(oPackage);
                    break;
                default:
                    break;
            }
            return oPackages;
        }

        /// <summary>
        /// 获取接收卡的值 通用获取方式
        /// </summary>
        /// <returns></returns>
        public static List<IPackage> GetSpecialNormalGroupPackages(List<Model.Register> registerList, IChipCommon chipCommon)
        {
            // GetPackages fills a fresh list, which comes back empty outside NetCard and MCTRL300.
            byte[] BinDataByte = GetSpecialGroupBytes(registerList);
            List<IPackage> iPackages = new List<IPackage>();
            //第一部分地址
            GetPackages(chipCommon, BinDataByte, iPackages);
            return iPackages;
        }

        /// <summary>
        /// 获取接收卡的值 通用获取方式
        /// </summary>
        /// <returns></returns>
        public static List<IPackage> GetSpecialNormalGroupPackages2_1(List<Model.Register> registerList, IChipCommon chipCommon, List<IPackage> listPackage)
        {
            // Appends to the caller's list and returns that same instance, so packages from
            // earlier calls stay ahead of the new ones.
            byte[] BinDataByte = GetSpecialGroupBytes(registerList);
            //第一部分地址
            GetPackages(chipCommon, BinDataByte, listPackage);
            return listPackage;
        }

        /// <summary>
        /// 获取接收卡的值 通用获取方式
        /// </summary>
        /// <returns></returns>
        public static List<IPackage> GetSpecialNormalGroupPackages2_1(List<Model.Register>[] registerLists, IChipCommon chipCommon, List<IPackage> listPackage)
        {
            // index is each list's position in the array. GetPackages2 compares it with
            // SelectIndex and, for V2 and 12048, uses it as the slot number.
            var index = 0;
            foreach (var d in registerLists)
            {
                byte[] BinDataByte = GetSpecialGroupBytes(d);
                GetPackages2(chipCommon, BinDataByte, listPackage, index);
                index++;
            }
            return listPackage;
        }
        /// <summary>
        /// 获取接收卡的值 通用获取方式
        /// </summary>
        /// <returns></returns>
        public static List<IPackage> GetTBSSpecialNormalGroupPackages2_1(List<Model.Register>[] registerLists, IChipCommon chipCommon, List<IPackage> listPackage)
        {
            var index = 0;
            foreach (var d in registerLists)
            {
                // Same flow as the array overload above, but each register takes 16 bytes (an
                // 8-byte index header plus the values) instead of 8.
                byte[] BinDataByte = GetTBSSpecialGroupBytes(d);
                GetPackages2(chipCommon, BinDataByte, listPackage, index);
                index++;
            }
            return listPackage;
        }

        /// <summary>
        /// Appends the write requests for one serialized buffer in a fixed order: 0x1B000000, then
        /// 0x37200E80, then the version-specific target.
        /// </summary>
        private static void GetPackages(IChipCommon chipCommon, byte[] data, List<IPackage> listPackage)
        {
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    // These two fixed-address copies are added before any version check, so every
                    // NetCard or MCTRL300 call gets them even when the version matches no branch.
                    listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = 0x1B000000 });
                    listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = 0x37200E80 });
                    if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.HighVersion)
                    {
                        // For the high version, a buffer over 1024 bytes is split. For example,
                        // 200 registers (1600 bytes) send 1024 bytes to the slot base and the
                        // remaining 576 bytes to base + 0x2000. The 105 × 8 = 840 bytes of a
                        // C12048 table fit in one request.
                        if (data.Length > 1024)
                        {
                            byte[] pkt1 = new byte[1024];
                            Array.Copy(data, pkt1, 1024);
                            listPackage.Add(new PackageRequestV3 { DataThree = pkt1, ScanboardAddr = GetScanAddr(chipCommon.SelectIndex) });
                            pkt1 = new byte[data.Length - 1024];
                            Array.Copy(data, 1024, pkt1, 0, data.Length - 1024);
                            listPackage.Add(new PackageRequestV3 { DataThree = pkt1, ScanboardAddr = GetScanAddr(chipCommon.SelectIndex) + 0x00002000 });
                        }
                        else
                        {
                            listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = GetScanAddr(chipCommon.SelectIndex) });
                        }

                    }
                    else if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.LowVersion)
                    {
                        // Low version: one request at StartAddr2 plus GetScanAddr2's frequency
                        // offset. The buffer is not split.
                        listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = GetScanAddr2(chipCommon) + StartAddr2 });
                    }
                    //第三代V2设备 
                    else if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.THhirdVersion_V2
                          || chipCommon.ChipPlugin.VsFreqVersion==Common.Public.Enums.FreVerionEnum.Ver12048)
                    {
                        // V2 and 12048 use the 0x2000 stride from StartAddr indexed by
                        // SelectIndex. Any other version ends after the two fixed-address
                        // packages.
                        listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = GetScanAddr2_1(chipCommon.SelectIndex) });
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Like GetPackages, but each buffer belongs to one entry of a register-list array, and
        /// index tells which entry it is.
        /// </summary>
        private static void GetPackages2(IChipCommon chipCommon, byte[] data, List<IPackage> listPackage, int index)
        {
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    // Only the list whose index equals SelectIndex produces the 0x1B000000 copy.
                    // An array call therefore adds it at most once, and not at all when
                    // SelectIndex is outside the array.
                    if (chipCommon.SelectIndex == index)
                    {
                        listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = 0x1B000000 });
                    }

                    // The high and low branches address by chipCommon.SelectIndex whatever index
                    // is. They split or place buffers exactly as GetPackages does.
                    if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.HighVersion)
                    {
                        if (data.Length > 1024)
                        {
                            byte[] pkt1 = new byte[1024];
                            Array.Copy(data, pkt1, 1024);
                            listPackage.Add(new PackageRequestV3 { DataThree = pkt1, ScanboardAddr = GetScanAddr(chipCommon.SelectIndex) });
                            pkt1 = new byte[data.Length - 1024];
                            Array.Copy(data, 1024, pkt1, 0, data.Length - 1024);
                            listPackage.Add(new PackageRequestV3 { DataThree = pkt1, ScanboardAddr = GetScanAddr(chipCommon.SelectIndex) + 0x00002000 });
                        }
                        else
                        {
                            listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = GetScanAddr(chipCommon.SelectIndex) });
                        }
                    }
                    else if(chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.LowVersion)
                    {
                        listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = GetScanAddr2(chipCommon) + StartAddr2 });
                    }
                    else if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.THhirdVersion_V2)
                    {
                        // V2 addresses by the array position. For example, index 2 goes to
                        // 0x37000400 + 2 × 0x2000 = 0x37004400.
                        listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = GetScanAddr2_1(index) });
                    }
                    else if (chipCommon.ChipPlugin.VsFreqVersion == Common.Public.Enums.FreVerionEnum.Ver12048
                          )
                    {
                        // Ver12048 uses the same index-based address as V2.
                        listPackage.Add(new PackageRequestV3 { DataThree = data, ScanboardAddr = GetScanAddr2_1(index) });
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 获取单个扫描板的包
        /// </summary>
        /// <returns></returns>
        public static List<IPackage> GetSpecialGroupPackages(List<Model.Register> registerList, IChipCommon chipCommon)
        {
            // Serializes six bytes per register (R, G, B with no V), then sends them through
            // GetPackages.
            byte[] BinDataByte = GetSpecialGroupBytesOfSixRegister(registerList);
            List<IPackage> iPackages = new List<IPackage>();
            //第一部分地址
            GetPackages(chipCommon, BinDataByte, iPackages);

            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    // Added after the data packages, so this one-byte 0x01 write to 0x01000090
                    // comes last in the list.
                    iPackages.Add(new PackageRequestV3 { DataThree = new byte[] { 0x01 }, ScanboardAddr = 0x01000090 });
                    break;
                default:
                    break;
            }
            return iPackages;
        }

        /// <summary>
        /// 获取帧切换包
        /// </summary>
        /// <returns></returns>
        public static IPackage GetFramChage()
        {
            // Builds one request writing a single zero byte to 0x010000C1.
            IPackage oPackage = null;
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    // SleepTime is 120 × 10 = 1200. No other builder in this class sets SleepTime.
                    oPackage = new PackageRequestV3 { DataThree = new byte[1] { 0 }, ScanboardAddr = 0x010000C1, SleepTime = 120 * 10 };
                    break;
                default:
                    break;
            }
            return oPackage;
        }
        /// <summary>
        /// 获取扫描板地址
        /// </summary>
        /// <param name="selcetIndex"></param>
        /// <returns></returns>
        public static uint GetScanAddr2_1(int selcetIndex)
        {
            // V2/12048 slot address, using a 0x2000 stride instead of AddrInterval. For example,
            // index 3 gives 0x37006400.
            uint addr = (uint)(StartAddr + (selcetIndex * 0x2000));
            return addr;
        }

        /// <summary>
        /// 获取扫描板的包
        /// </summary>
        /// <param name="registerList"></param>
        /// <returns></returns>
        public static IPackage GetSpecialGroupPackage(List<Model.Register> registerList)
        {
            // Ignores the frequency version and always targets 0x1B000000 when a request is built.
            byte[] BinDataByte = GetSpecialGroupBytes(registerList);
            IPackage oPackage = null;
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    oPackage = new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = 0x1B000000 };
                    break;
                default:
                    break;
            }
            return oPackage;
        }

        public static IPackage GetSpecialGroupPackage(List<Model.Register> registerList, int start, int end, uint address, uint tag, int offset)
        {
            // An invalid range makes GetSpecialGroupBytes return null. The request is still built,
            // but with null DataThree.
            byte[] BinDataByte = GetSpecialGroupBytes(registerList, start, end);
            IPackage oPackage = null;
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    // The caller supplies the final address. tag and offset do not enter the
                    // request.
                    oPackage = new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = address };
                    break;
                default:
                    break;
            }
            return oPackage;
        }

        public static IPackage GetSpecialGroupPackage(List<Model.Register> registerList, uint address, uint tag, int offset)
        {
            // Serializes the whole list (8 bytes per register, V included) and sends it to the
            // caller's address.
            byte[] BinDataByte = GetSpecialGroupBytes(registerList);
            IPackage oPackage = null;
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    oPackage = new PackageRequestV3 { DataThree = BinDataByte, ScanboardAddr = address };
                    break;
                default:
                    break;
            }
            return oPackage;
        }

        public static IPackage GetSpecialGroupPackage(byte[] data, uint address, uint tag, int offset)
        {
            // Wraps an already-built buffer without copying or checking it.
            IPackage oPackage = null;
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    oPackage = new PackageRequestV3 { DataThree = data, ScanboardAddr = address };
                    break;
                default:
                    break;
            }
            return oPackage;
        }


        public static IPackage GetSpecialGroupPackage(Model.Register reg, uint address, uint tag, int offset)
        {
            // An eight-byte buffer gets only R, G and B. Bytes 6 and 7 stay zero because V is not
            // written here.
            byte[] GroupData = new byte[8];
            GroupData[0] = (byte)((reg.R & 0x000000FF));
            GroupData[1] = (byte)((reg.R & 0x0000FF00) >> 8);
            GroupData[2] = (byte)((reg.G & 0x000000FF));
            GroupData[3] = (byte)((reg.G & 0x0000FF00) >> 8);
            GroupData[4] = (byte)((reg.B & 0x000000FF));
            GroupData[5] = (byte)((reg.B & 0x0000FF00) >> 8);
            IPackage oPackage = null;
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.Equipment:
                    break;
                case EquipmentConnectionMode.NetCard:
                case EquipmentConnectionMode.MCTRL300:
                    oPackage = new PackageRequestV3 { DataThree = GroupData, ScanboardAddr = address };
                    break;
                default:
                    break;
            }
            return oPackage;
        }
        /// <summary>
        /// 获取接收卡的值 通用获取方式
        /// </summary>
        /// <returns></returns>
        public static byte[] GetSpecialGroupBytes(List<Model.Register> registerList)
        {
            // Eight bytes per register: the low 16 bits of R, G, B and V, each low byte first. For
            // example, R = 0x1234 gives 0x34, 0x12. An empty list gives an empty array, and the
            // list itself must not be null.
            byte[] GroupData = new byte[registerList.Count * 8];
            for (int i = 0; i < registerList.Count; i++)
            {
                //len+
                GroupData[(i * 8)] = (byte)((registerList[i].R & 0x000000FF));
                // Masking with 0xFF00 and shifting keeps bits 8–15. Anything above bit 15 is
                // dropped.
                GroupData[(i * 8) + 1] = (byte)((registerList[i].R & 0x0000FF00) >> 8);
                //reg 1
                GroupData[(i * 8) + 2] = (byte)((registerList[i].G & 0x000000FF));
                GroupData[(i * 8) + 3] = (byte)((registerList[i].G & 0x0000FF00) >> 8);
                //reg 2
                GroupData[(i * 8) + 4] = (byte)((registerList[i].B & 0x000000FF));
                GroupData[(i * 8) + 5] = (byte)((registerList[i].B & 0x0000FF00) >> 8);
                //g2+
                //reg 3
                GroupData[(i * 8) + 6] = (byte)((registerList[i].V & 0x000000FF));
                GroupData[(i * 8) + 7] = (byte)((registerList[i].V & 0x0000FF00) >> 8);
            }
            return GroupData;
        }

        public static byte[] GetTBSSpecialGroupBytes(List<Model.Register> registerList)
        {
            // Sixteen bytes per register: an 8-byte header of four (0x00, counter) pairs, then R,
            // G, B and V as 16-bit little-endian values.
            byte[] GroupData = new byte[registerList.Count * 8 * 2];
            int index = 0;
            int indexRegister = 8;
            int ss2 = 0;
            for (int i = 0; i < registerList.Count; i++)
            {
                // The header is written 8 bytes before the data position. For register 1, the
                // header fills bytes 16–23 with 00 01 00 01 00 01 00 01, and the values fill bytes
                // 24–31.
                GroupData[index + indexRegister - 8] = 0x00;
                GroupData[index + indexRegister + 1 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 2 - 8] = 0x00;
                GroupData[index + indexRegister + 3 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 4 - 8] = 0x00;
                GroupData[index + indexRegister + 5 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 6 - 8] = 0x00;
                GroupData[index + indexRegister + 7 - 8] = (byte)(ss2);
                //R
                GroupData[index + indexRegister] = (byte)((registerList[i].R & 0x000000FF));
                GroupData[index + indexRegister + 1] = (byte)((registerList[i].R >> 8 & 0x000000FF));
                //G
                GroupData[index + indexRegister + 2] = (byte)((registerList[i].G & 0x000000FF));
                GroupData[index + indexRegister + 3] = (byte)((registerList[i].G >> 8 & 0x000000FF));
                //B
                GroupData[index + indexRegister + 4] = (byte)((registerList[i].B & 0x000000FF));
                GroupData[index + indexRegister + 5] = (byte)((registerList[i].B >> 8 & 0x000000FF));
                //V
                GroupData[index + indexRegister + 6] = (byte)((registerList[i].V & 0x000000FF));
                GroupData[index + indexRegister + 7] = (byte)((registerList[i].V >> 8 & 0x000000FF));

                // index and indexRegister both advance by 8, so the header start moves by 16 per
                // register and headers never overlap data.
                index += 8;
                indexRegister += 8;
                // The counter is truncated to a byte in the header, so register 256 repeats
                // counter 0.
                ss2++;
            }
            return GroupData;
        }

        public static byte[] GetSpecialGroupBytesOfSixRegister(List<Model.Register> registerList)
        {
            // Six bytes per register (R, G and B) with no V slot. The buffer is 6 × Count bytes.
            byte[] GroupData = new byte[registerList.Count * 6];
            for (int i = 0; i < registerList.Count; i++)
            {
                //reg0
                GroupData[(i * 6)] = (byte)((registerList[i].R & 0x000000FF));
                GroupData[(i * 6) + 1] = (byte)((registerList[i].R & 0x0000FF00) >> 8);
                //reg1
                GroupData[(i * 6) + 2] = (byte)((registerList[i].G & 0x000000FF));
                GroupData[(i * 6) + 3] = (byte)((registerList[i].G & 0x0000FF00) >> 8);
                //reg2
                GroupData[(i * 6) + 4] = (byte)((registerList[i].B & 0x000000FF));
                GroupData[(i * 6) + 5] = (byte)((registerList[i].B & 0x0000FF00) >> 8);
            }
            return GroupData;
        }

        public static byte[] GetSpecialGroupBytes(List<Model.Register> registerList, int start, int end)
        {
            // Requires 0 ≤ start ≤ end ≤ Count, otherwise returns null. start == end is allowed
            // and gives an all-zero buffer.
            if (!(start >= 0 && end <= registerList.Count && start <= end) || end < 0)
            {
                return null;
            }
            else
            {
                // The buffer covers the whole list, not just the range. For example, Count 5 with
                // start 2 and end 4 gives 40 bytes, with data only in bytes 16–21 and 24–29.
                byte[] GroupData = new byte[registerList.Count*8];
                for (int i = start; i < end; i++)
                {
                    // Only R, G and B are written in each slot, so bytes 6 and 7 of every slot
                    // stay zero.
                    GroupData[(i * 8)] = (byte)((registerList[i].R & 0x000000FF));
                    GroupData[(i * 8) + 1] = (byte)((registerList[i].R & 0x0000FF00) >> 8);
                    GroupData[(i * 8) + 2] = (byte)((registerList[i].G & 0x000000FF));
                    GroupData[(i * 8) + 3] = (byte)((registerList[i].G & 0x0000FF00) >> 8);
                    GroupData[(i * 8) + 4] = (byte)((registerList[i].B & 0x000000FF));
                    GroupData[(i * 8) + 5] = (byte)((registerList[i].B & 0x0000FF00) >> 8);
                }
                return GroupData;
            }
        }


        /// <summary>
        /// 获取接收卡的值 通用获取方式
        /// </summary>
        /// <param name="regiseteIndex"></param>
        /// <param name="registers"></param>
        /// <returns></returns>
        public static byte[] GetOneGroupBytes(int regiseteIndex, List<Model.Register> registers)
        {
            // Returns null when registers is null or the index is past the last element.
            if (registers == null || (regiseteIndex > registers.Count - 1))
            {
                return null;
            }
            byte[] GroupData = new byte[8];

            // The byte cast keeps the low 8 bits and >> 8 supplies the next 8, giving the same
            // layout as GetSpecialGroupBytes for one register.
            GroupData[0] = (byte)registers[regiseteIndex].R;
            GroupData[1] = (byte)(registers[regiseteIndex].R >> 8);

            GroupData[2] = (byte)registers[regiseteIndex].G;
            GroupData[3] = (byte)(registers[regiseteIndex].G >> 8);

            GroupData[4] = (byte)registers[regiseteIndex].B;
            GroupData[5] = (byte)(registers[regiseteIndex].B >> 8);

            GroupData[6] = (byte)registers[regiseteIndex].V;
            GroupData[7] = (byte)(registers[regiseteIndex].V >> 8);

            return GroupData;
        }

        /// <summary>
        /// 获取接收卡的值 通用获取方式
        /// </summary>
        /// <param name="regiseteIndex"></param>
        /// <param name="registers"></param>
        /// <returns></returns>
        public static byte[] GetOneGroupBytes(int regiseteIndex, RegValueGroup[] registers)
        {
            // Same 8-byte layout as the Register overload, reading Red, Green, Blue and VRed.
            if (registers == null || (regiseteIndex > registers.Length - 1))
            {
                return null;
            }
            byte[] GroupData = new byte[8];

            // VRed fills bytes 6–7 in the same position V takes in the Register overload.
            GroupData[0] = (byte)(registers[regiseteIndex].Red);
            GroupData[1] = (byte)(registers[regiseteIndex].Red >> 8);

            GroupData[2] = (byte)(registers[regiseteIndex].Green);
            GroupData[3] = (byte)(registers[regiseteIndex].Green >> 8);

            GroupData[4] = (byte)(registers[regiseteIndex].Blue);
            GroupData[5] = (byte)(registers[regiseteIndex].Blue >> 8);

            GroupData[6] = (byte)(registers[regiseteIndex].VRed);
            GroupData[7] = (byte)(registers[regiseteIndex].VRed >> 8);

            return GroupData;
        }
        /// <summary>
        /// 获取接收卡的值 通用获取方式
        /// </summary>
        /// <param name="scanboard"></param>
        /// <returns></returns>
        public static byte[] GetICND2076CroupsBytes(ReceiverCard scanboard)
        {
            // Returns null when the card or its group array is missing or empty. Otherwise it
            // yields 8 bytes per group.
            if (scanboard == null || scanboard.ConstData.ChipRegisterGroups == null || scanboard.ConstData.ChipRegisterGroups.Length == 0)
            {
                return null;
            }
            var regGroups = scanboard.ConstData.ChipRegisterGroups;
            byte[] GroupData = new byte[regGroups.Length * 8];
            for (int i = 0; i < regGroups.Length; i++)
            {
                // GetValue packs Red, Green and Blue into one ulong. GetSendDataBytes encodes it
                // with the group's position as register address and adds a checksum nibble. Bytes
                // 6–7 of each slot stay zero.
                var tempData = GetSendDataBytes(i, GetValue(regGroups[i]));
                Array.Copy(tempData, 0, GroupData, i * 8, tempData.Length);
            }
            return GroupData;
        }

        /// <summary>
        /// 获取接收卡的值 MY9758A芯片
        /// </summary>
        /// <param name="scanboard"></param>
        /// <returns></returns>
        public static byte[] GetMY9758ACroupsBytes(ReceiverCard scanboard)
        {
            // Produces five 8-byte slots, (9 − 4) × 8 = 40 bytes, from groups 2–8 with G6 and G7
            // skipped.
            var specialStart = 2;
            var specialRegCount = 4;
            byte[] regvalue = new byte[(9 - specialRegCount) * 8];
            // The group 6 Blue test only chooses which helper fills the G8 slot. Part1 copies
            // group G8 itself, and Part2 copies group G2's values into it.
            if (UIntOperation.GetBitsValue(scanboard.ConstData.ChipRegisterGroups[6].Blue, 15, 8) != 0)
            {
                for (int i = specialStart; i < 9; i++)
                {
                    // Skipped indices leave no slot. Ordinary indices land at i − specialStart and
                    // the G8 index at i − specialRegCount.
                    if (i == (int)ChipRegisters.G6 || i == (int)ChipRegisters.G7)
                    {
                        continue;
                    }
                    JudgeGetSpecialGroupBytesPart1(scanboard.ConstData, specialStart, specialRegCount, regvalue, i);
                }
            }
            else
            {
                for (int i = specialStart; i < 9; i++)
                {
                    if (i == (int)ChipRegisters.G6 || i == (int)ChipRegisters.G7)
                    {
                        continue;
                    }
                    JudgeGetSpecialGroupBytesPart2(scanboard.ConstData, specialStart, specialRegCount, regvalue, i);
                }
            }
            return regvalue;
        }
        /// <summary>
        /// 获取接收卡的值 MBI5864
        /// </summary>
        /// <param name="scanboard"></param>
        /// <returns></returns>
        public static byte[] GetMBI5864CroupsBytes(ReceiverCard scanboard)
        {
            // Returns null when the card or its group array is missing or empty.
            if (scanboard == null || scanboard.ConstData.ChipRegisterGroups == null
                || scanboard.ConstData.ChipRegisterGroups.Length == 0)
            {
                return null;
            }
            var regGroups = scanboard.ConstData.ChipRegisterGroups;
            byte[] regvalue = new byte[regGroups.Length * 8];
            for (int i = 0; i < scanboard.ConstData.ChipRegisterGroups.Length; i++)
            {
                // Groups 0 and 1 trade places: group 0 goes to slot 1 and group 1 to slot 0. With
                // three groups the slots hold groups 1, 0, 2.
                if (i == 0 || i == 1)
                {
                    regvalue[(1 - i) * 8] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Red & 0x000000FF));
                    regvalue[(1 - i) * 8 + 1] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Red >> 8 & 0x000000FF));
                    ///gp

                    regvalue[(1 - i) * 8 + 2] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Green & 0x000000FF));
                    regvalue[(1 - i) * 8 + 3] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Green >> 8 & 0x000000FF));
                    ///bp
                    regvalue[(1 - i) * 8 + 4] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Blue & 0x000000FF));
                    regvalue[(1 - i) * 8 + 5] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Blue >> 8 & 0x000000FF));

                    ////FD + fd_period 0xff003xx
                    regvalue[(1 - i) * 8 + 6] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].VRed & 0x000000FF));
                    regvalue[(1 - i) * 8 + 7] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].VRed >> 8 & 0x000000FF));
                }
                else
                {
                    // Groups from index 2 on keep their own slot, i × 8.
                    regvalue[i * 8] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Red & 0x000000FF));
                    regvalue[i * 8 + 1] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Red >> 8 & 0x000000FF));
                    ///gp
                    regvalue[i * 8 + 2] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Green & 0x000000FF));
                    regvalue[i * 8 + 3] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Green >> 8 & 0x000000FF));
                    ///bp
                    regvalue[i * 8 + 4] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Blue & 0x000000FF));
                    regvalue[i * 8 + 5] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].Blue >> 8 & 0x000000FF));

                    ////FD + fd_period 0xff003xx
                    regvalue[i * 8 + 6] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].VRed & 0x000000FF));
                    regvalue[i * 8 + 7] = (byte)((scanboard.ConstData.ChipRegisterGroups[i].VRed >> 8 & 0x000000FF));
                }
            }
            return regvalue;
        }

        /// <summary>
        /// 获取接收卡的值 MY9758A芯片
        /// </summary>
        /// <param name="receiverConstData"></param>
        /// <param name="specialStart"></param>
        /// <param name="specialRegCount"></param>
        /// <param name="regvalue"></param>
        /// <param name="i"></param>
        private static void JudgeGetSpecialGroupBytesPart2(ReceiverCardConstData receiverConstData, int specialStart, int specialRegCount, byte[] regvalue, int i)
        {
            // In this variant, the G8 slot takes group G2's Red, Green, Blue and VRed instead of
            // G8's own values.
            if (i == (int)ChipRegisters.G8)
            {
                /// glb+ 25,26
                regvalue[(i - specialRegCount) * 8] = (byte)((receiverConstData.ChipRegisterGroups[(int)ChipRegisters.G2].Red));
                regvalue[(i - specialRegCount) * 8 + 1] = (byte)((receiverConstData.ChipRegisterGroups[(int)ChipRegisters.G2].Red >> 8));
                //// glb-
                regvalue[(i - specialRegCount) * 8 + 2] = (byte)((receiverConstData.ChipRegisterGroups[(int)ChipRegisters.G2].Green));
                regvalue[(i - specialRegCount) * 8 + 3] = (byte)((receiverConstData.ChipRegisterGroups[(int)ChipRegisters.G2].Green >> 8));
                ////glbZ+  27.08 ,27,09
                regvalue[(i - specialRegCount) * 8 + 4] = (byte)((receiverConstData.ChipRegisterGroups[(int)ChipRegisters.G2].Blue));
                regvalue[(i - specialRegCount) * 8 + 5] = (byte)((receiverConstData.ChipRegisterGroups[(int)ChipRegisters.G2].Blue >> 8));
                //// glbZ-
                regvalue[(i - specialRegCount) * 8 + 6] = (byte)((receiverConstData.ChipRegisterGroups[(int)ChipRegisters.G2].VRed));
                regvalue[(i - specialRegCount) * 8 + 7] = (byte)((receiverConstData.ChipRegisterGroups[(int)ChipRegisters.G2].VRed >> 8));
            }
            else
            {
                ///gp10-25
                regvalue[(i - specialStart) * 8] = (byte)((receiverConstData.ChipRegisterGroups[i].Red & 0x000000FF));
                // Non-G8 indices copy their own group into slot i − specialStart. Part1 does the
                // same.
                regvalue[(i - specialStart) * 8 + 1] = (byte)((receiverConstData.ChipRegisterGroups[i].Red >> 8 & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 2] = (byte)((receiverConstData.ChipRegisterGroups[i].Green & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 3] = (byte)((receiverConstData.ChipRegisterGroups[i].Green >> 8 & 0x000000FF));
                //bp10-25 
                regvalue[(i - specialStart) * 8 + 4] = (byte)((receiverConstData.ChipRegisterGroups[i].Blue & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 5] = (byte)((receiverConstData.ChipRegisterGroups[i].Blue >> 8 & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 6] = (byte)((receiverConstData.ChipRegisterGroups[i].VRed & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 7] = (byte)((receiverConstData.ChipRegisterGroups[i].VRed >> 8 & 0x000000FF));
            }
        }

        /// <summary>
        /// 获取接收卡的值 MY9758A芯片
        /// </summary>
        /// <param name="receiverConstData"></param>
        /// <param name="specialStart"></param>
        /// <param name="specialRegCount"></param>
        /// <param name="regvalue"></param>
        /// <param name="i"></param>
        private static void JudgeGetSpecialGroupBytesPart1(ReceiverCardConstData receiverConstData, int specialStart, int specialRegCount, byte[] regvalue, int i)
        {
            // In this variant, the G8 slot copies group G8's own values.
            if (i == (int)ChipRegisters.G8)
            {
                /// glb+ 25,08
                regvalue[(i - specialRegCount) * 8] = (byte)((receiverConstData.ChipRegisterGroups[i].Red));
                regvalue[(i - specialRegCount) * 8 + 1] = (byte)((receiverConstData.ChipRegisterGroups[i].Red >> 8));
                //// glb-
                regvalue[(i - specialRegCount) * 8 + 2] = (byte)((receiverConstData.ChipRegisterGroups[i].Green));
                regvalue[(i - specialRegCount) * 8 + 3] = (byte)((receiverConstData.ChipRegisterGroups[i].Green >> 8));
                ////glbZ+  26.08 ,26-09
                regvalue[(i - specialRegCount) * 8 + 4] = (byte)((receiverConstData.ChipRegisterGroups[i].Blue));
                regvalue[(i - specialRegCount) * 8 + 5] = (byte)((receiverConstData.ChipRegisterGroups[i].Blue >> 8));
                //// glbZ-
                regvalue[(i - specialRegCount) * 8 + 6] = (byte)((receiverConstData.ChipRegisterGroups[i].VRed));
                regvalue[(i - specialRegCount) * 8 + 7] = (byte)((receiverConstData.ChipRegisterGroups[i].VRed >> 8));
            }
            else
            {
                ///gp10-25
                regvalue[(i - specialStart) * 8] = (byte)((receiverConstData.ChipRegisterGroups[i].Red & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 1] = (byte)((receiverConstData.ChipRegisterGroups[i].Red >> 8 & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 2] = (byte)((receiverConstData.ChipRegisterGroups[i].Green & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 3] = (byte)((receiverConstData.ChipRegisterGroups[i].Green >> 8 & 0x000000FF));
                //bp10-25 
                regvalue[(i - specialStart) * 8 + 4] = (byte)((receiverConstData.ChipRegisterGroups[i].Blue & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 5] = (byte)((receiverConstData.ChipRegisterGroups[i].Blue >> 8 & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 6] = (byte)((receiverConstData.ChipRegisterGroups[i].VRed & 0x000000FF));
                regvalue[(i - specialStart) * 8 + 7] = (byte)((receiverConstData.ChipRegisterGroups[i].VRed >> 8 & 0x000000FF));
            }
        }
        /// <summary>
        /// 接收卡数据发送格式转化
        /// </summary>
        /// <returns></returns>
        private static byte[] GetSendDataBytes(int regAddr, ulong regData)
        {
            // Turns one packed 48-bit value into a 6-byte word triple. The register address goes
            // in bits 8–11 of the first word and a nibble checksum in bits 12–15. The last two
            // bytes are zero.
            ushort tempReg = 0;
            byte[] ret = new byte[8];

            // Takes bits 32–47 of the value, which hold Red's low 16 bits when the value comes
            // from GetValue.
            tempReg = (ushort)(regData >> 32);

            // Replaces bits 8–11 with the low four bits of regAddr. For example, Red = 0x0045 with
            // regAddr 2 gives 0x0245.
            tempReg = (ushort)((tempReg & 0xF0FF) | (((ushort)regAddr << 8) & 0x0F00));
            // Clears bits 12–15 so the checksum nibble can be written there later.
            tempReg &= 0x0FFF;

            ret[0] = (Byte)(tempReg);
            ret[1] = (Byte)(tempReg >> 8);

            // Bits 16–31 hold Green in GetValue's layout.
            tempReg = (ushort)(regData >> 16);

            ret[2] = (Byte)(tempReg);
            ret[3] = (Byte)(tempReg >> 8);

            // The low 16 bits hold Blue.
            tempReg = (ushort)(regData & 0x0000FFFF);

            ret[4] = (Byte)(tempReg);
            ret[5] = (Byte)(tempReg >> 8);

            Byte CheckSum;
            // The checksum runs over all 8 bytes while ret[1]'s high nibble is still zero and
            // bytes 6–7 are still zero, so only the data and address nibbles count.
            CheckSum = CaculatrCheckSum(ret);
            // Example: bytes 45 02 00 00 00 00 give checksum 5^4^2 = 3, so ret[1] becomes 0x32.
            ret[1] = (byte)((ret[1] & 0x0F) | (CheckSum << 4));

            return ret;
        }
        /// <summary>
        /// 计算数据包校验和
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Byte CaculatrCheckSum(Byte[] data)
        {
            // Returns 0 for null or empty input. The result is the XOR of every nibble, so it is
            // always 0–15.
            Byte tempValue = 0;

            if (data == null)
            {
                return tempValue;
            }

            for (int i = 0; i < data.Length; i++)
            {
                // Folds both nibbles of each byte into the running XOR. For example, 0x45
                // contributes 5 ^ 4 = 1.
                tempValue =
                (Byte)(tempValue
                   ^ (Byte)(data[i] & 0x0F)
                   ^ ((Byte)(data[i] & 0xF0) >> 4));
            }

            return tempValue;
        }

        public static ulong GetValue(Nova.DMLayer.Object.RegValue.RegValueGroup reg)
        {
            // Red lands in bits 32 and up, Green in bits 16–31 and Blue in bits 0–15. The parts
            // are combined by addition, so a Green or Blue above 16 bits adds into the next field
            // up.
            ulong data = 0;

            data = ((((ulong)(reg.Red) << 32)) + (((ulong)(reg.Green) << 16)) + reg.Blue);
            return data;
        }

        public static void RegisterTo02Address(ref byte[] data, List<RegisterModel> register, int registerCount)
        {

            {
                // registerCount decides how many of register[0].Registers' first six entries are
                // written into data. 0 writes none, and 6 writes all six.
                if (!(registerCount < 1))
                {
                    ///写02寄存器值第一组
                    byte[] temp = GetOneGroupBytes(0, register[0].Registers);
                    // The groups go to non-sequential byte offsets 141, 234, 113 and 245, in
                    // 8-byte copies. data must be long enough for the highest offset written.
                    Array.Copy(temp, 0, data, 141, temp.Length);
                }

                if (!(registerCount < 2))
                {
                    ///写02寄存器值第二组
                    byte[] temp = GetOneGroupBytes(1, register[0].Registers);
                    Array.Copy(temp, 0, data, 234, temp.Length);
                }

                if (!(registerCount < 3))
                {
                    ///写02寄存器值第三组
                    byte[] temp = GetOneGroupBytes(2, register[0].Registers);
                    Array.Copy(temp, 0, data, 113, temp.Length);
                }

                if (!(registerCount < 4))
                {
                    ///写02寄存器值第四组
                    byte[] temp = GetOneGroupBytes(3, register[0].Registers);
                    Array.Copy(temp, 0, data, 245, temp.Length);
                }

                if (!(registerCount < 5))
                {
                    ///写02寄存器值第五组
                    byte[] temp = GetOneGroupBytes(4, register[0].Registers);
                    // Groups five and six copy only six bytes (R, G, B), into adjacent offsets 344
                    // and 350.
                    Array.Copy(temp, 0, data, 344, 6);
                }

                if (!(registerCount < 6))
                {
                    ///写02寄存器值第六组
                    byte[] temp = GetOneGroupBytes(5, register[0].Registers);
                    Array.Copy(temp, 0, data, 350, 6);
                }
            }
        }

        public static void AnalysisChipRelatedDataToRegister(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, List<RegisterModel> register, int registerCount)
        {

            {

                // Reads groups back from Address200Data at the same offsets and lengths that
                // RegisterTo02Address writes. If one list changes, the other must change to match.
                var newData = readScanBoardParam.Address200Data;
                byte[] cacheByte = new byte[8];
                // Only register[0] is filled, one entry per group, through
                // ReadScanBoardParamHelper.BytesToRegister.
                if (!(registerCount < 1))
                {
                    ///读02寄存器值第一组
                    Array.Copy(newData, 141, cacheByte, 0, cacheByte.Length);
                    ReadScanBoardParamHelper.BytesToRegister(cacheByte, register[0].Registers[0]);
                }

                if (!(registerCount < 2))
                {
                    ///读02寄存器值第二组
                    Array.Copy(newData, 234, cacheByte, 0, cacheByte.Length);
                    ReadScanBoardParamHelper.BytesToRegister(cacheByte, register[0].Registers[1]);
                }

                if (!(registerCount < 3))
                {
                    ///读02寄存器值第三组
                    Array.Copy(newData, 113, cacheByte, 0, cacheByte.Length);
                    ReadScanBoardParamHelper.BytesToRegister(cacheByte, register[0].Registers[2]);
                }

                if (!(registerCount < 4))
                {
                    ///读02寄存器值第四组
                    Array.Copy(newData, 245, cacheByte, 0, cacheByte.Length);
                    ReadScanBoardParamHelper.BytesToRegister(cacheByte, register[0].Registers[3]);
                }

                if (!(registerCount < 5))
                {
                    ///读02寄存器值第五组
                    Array.Copy(newData, 344, cacheByte, 0, 6);
                    ReadScanBoardParamHelper.BytesToRegister(cacheByte, register[0].Registers[4]);
                }

                if (!(registerCount < 6))
                {
                    ///读02寄存器值第六组
                    Array.Copy(newData, 350, cacheByte, 0, 6);
                    ReadScanBoardParamHelper.BytesToRegister(cacheByte, register[0].Registers[5]);
                }
            }
        }

        /// <summary>
        /// 获取接收卡的值 TBS3267A芯片
        /// </summary>
        /// <returns></returns>
        public static byte[] GetTBS3267ACroupsBytes(ReceiverCard scanboard)
        {
            // Same 16-byte layout as GetTBSSpecialGroupBytes, with 0x00 and a counter in the
            // header, but read from the card's ChipRegisterGroups.
            byte[] GroupData = new byte[scanboard.ConstData.ChipRegisterGroups.Length * 8 * 2];
            int index = 0;
            int indexRegister = 8;
            int ss2 = 0;
            foreach (var d in scanboard.ConstData.ChipRegisterGroups)
            {
                GroupData[index + indexRegister - 8] = 0x00;
                GroupData[index + indexRegister + 1 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 2 - 8] = 0x00;
                GroupData[index + indexRegister + 3 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 4 - 8] = 0x00;
                GroupData[index + indexRegister + 5 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 6 - 8] = 0x00;
                GroupData[index + indexRegister + 7 - 8] = (byte)(ss2);
                //R
                GroupData[index + indexRegister] = (byte)((d.Red & 0x000000FF));
                GroupData[index + indexRegister + 1] = (byte)((d.Red >> 8 & 0x000000FF));
                //G
                GroupData[index + indexRegister + 2] = (byte)((d.Green & 0x000000FF));
                GroupData[index + indexRegister + 3] = (byte)((d.Green >> 8 & 0x000000FF));
                //B
                GroupData[index + indexRegister + 4] = (byte)((d.Blue & 0x000000FF));
                GroupData[index + indexRegister + 5] = (byte)((d.Blue >> 8 & 0x000000FF));
                //V
                GroupData[index + indexRegister + 6] = (byte)((d.VRed & 0x000000FF));
                GroupData[index + indexRegister + 7] = (byte)((d.VRed >> 8 & 0x000000FF));

                // Each group advances the header start by 16, so group k's header sits at byte 16k
                // and its values at 16k + 8.
                index += 8;
                indexRegister += 8;
                ss2++;
            }
            return GroupData;
        }

        public static byte[] GetICND3289_TTLCroupsBytes(Nova.DMLayer.Object.ScanBoard.ReceiverCard scanboard)
        {
            // Two bytes per group, holding only Red's low 16 bits. Green, Blue and VRed are not
            // sent.
            byte[] GroupData = new byte[scanboard.ConstData.ChipRegisterGroups.Length * 2];
            int indexRegister = 0;
            foreach (var d in scanboard.ConstData.ChipRegisterGroups)
            {
                //R
                GroupData[indexRegister + 0] = (byte)((d.Red & 0x000000FF));
                GroupData[indexRegister + 1] = (byte)((d.Red >> 8 & 0x000000FF));
                indexRegister += 2;
            }
            return GroupData;
        }
        /// <summary>
        /// 获取接收卡的值 TBS52xx芯片
        /// </summary>
        /// <returns></returns>
        public static byte[] GetTBS52xxCroupsBytes(ReceiverCard scanboard)
        {
            // Same 16-byte layout as GetTBS3267ACroupsBytes, except that each header pair starts
            // with 0x59 instead of 0x00.
            byte[] GroupData = new byte[scanboard.ConstData.ChipRegisterGroups.Length * 8 * 2];
            int index = 0;
            int indexRegister = 8;
            int ss2 = 0;
            foreach (var d in scanboard.ConstData.ChipRegisterGroups)
            {
                GroupData[index + indexRegister - 8] = 0x59;
                GroupData[index + indexRegister + 1 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 2 - 8] = 0x59;
                GroupData[index + indexRegister + 3 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 4 - 8] = 0x59;
                GroupData[index + indexRegister + 5 - 8] = (byte)(ss2);
                GroupData[index + indexRegister + 6 - 8] = 0x59;
                GroupData[index + indexRegister + 7 - 8] = (byte)(ss2);
                //R
                GroupData[index + indexRegister] = (byte)((d.Red & 0x000000FF));
                GroupData[index + indexRegister + 1] = (byte)((d.Red >> 8 & 0x000000FF));
                //G
                GroupData[index + indexRegister + 2] = (byte)((d.Green & 0x000000FF));
                GroupData[index + indexRegister + 3] = (byte)((d.Green >> 8 & 0x000000FF));
                //B
                GroupData[index + indexRegister + 4] = (byte)((d.Blue & 0x000000FF));
                GroupData[index + indexRegister + 5] = (byte)((d.Blue >> 8 & 0x000000FF));
                //V
                GroupData[index + indexRegister + 6] = (byte)((d.VRed & 0x000000FF));
                GroupData[index + indexRegister + 7] = (byte)((d.VRed >> 8 & 0x000000FF));

                index += 8;
                indexRegister += 8;
                ss2++;
            }
            return GroupData;
        }

        /// <summary>
        /// Address high bytes for C4880 groups, one per group position (49 entries). A group past
        /// the end uses its own index; for example, position 50 becomes 0x32.
        /// </summary>
        private static readonly byte[] C4880RegisterAddressHighBytes = new byte[]
        {
            0x00, 0x01, 0x02, 0x03, 0x04, 0x05,
            0x08, 0x09, 0x0A, 0x0B, 0x0C,
            0x0E, 0x0F, 0x10, 0x11,
            0x13, 0x14, 0x15, 0x16,
            0x18, 0x19, 0x1A, 0x1B,
            0x1C, 0x1D, 0x1E, 0x1F,
            0x20, 0x21, 0x22, 0x23,
            0x24, 0x25,
            0x30, 0x31,
            0x38,
            0x40,
            0xA0,
            0xC0, 0xC1,
            0xC4, 0xC5, 0xC6, 0xC7,
            0xCC, 0xCD, 0xCE, 0xCF,
            0xD0
        };

        /// <summary>
        /// Four triples of addresses that trade places by RGB code. Position 0, 1 or 2 in a triple
        /// is the channel index that rgbCode selects from.
        /// </summary>
        private static readonly byte[][] C4880RgbSwapGroups = new byte[][]
        {
            new byte[] { 0x09, 0x0E, 0x13 },
            new byte[] { 0x0A, 0x0F, 0x14 },
            new byte[] { 0x0B, 0x10, 0x15 },
            new byte[] { 0x0C, 0x11, 0x16 }
        };

        /// <summary>
        /// Built from C4880RgbSwapGroups during static initialization. Static initializers run in
        /// declaration order, so the groups must stay declared above this field or the builder
        /// reads null.
        /// </summary>
        private static readonly Dictionary<byte, C4880RgbSwapLocation> C4880RgbSwapAddressMap =
            BuildC4880RgbSwapAddressMap();

        /// <summary>
        /// Start addresses of the three C12048 color banks. The array index is the color number
        /// that rgbCode values refer to.
        /// </summary>
        private static readonly ushort[] C12048ColorBankBaseAddrs = new ushort[] { 0x008F, 0x0098, 0x00A1 };
        /// <summary>
        /// Built once at type initialization. Group i of a C12048 table gets entry i before any RGB
        /// swap.
        /// </summary>
        private static readonly ushort[] C12048FixedRegisterAddresses = BuildC12048FixedRegisterAddresses();

        /// <summary>
        /// Position of an address inside C4880RgbSwapGroups: which triple it is in and its channel
        /// within that triple.
        /// </summary>
        private struct C4880RgbSwapLocation
        {
            public int GroupIndex;
            public int ChannelIndex;
        }

        public static byte[] GetC4880CroupsBytes(ReceiverCard scanboard, RegValueGroup[] regValueGroups)
        {
            // Returns null when the card or groups are missing or empty.
            if (scanboard == null || regValueGroups == null || regValueGroups.Length == 0)
            {
                return null;
            }

            var regList = regValueGroups;
            // The fixed 1024-byte buffer holds 64 groups of 16 bytes. Slots past the last group
            // stay zero.
            byte[] regValue = new byte[1024];
            var rgbCode = GetC4880RgbCode(scanboard);
            int currentIndex = 0;
            for (int i = 0; i < regList.Length; i++)
            {
                // The address byte comes from the table, or from the group's own index past the
                // table's end. The RGB swap is applied afterwards.
                byte addrHigh = i < C4880RegisterAddressHighBytes.Length
                    ? C4880RegisterAddressHighBytes[i]
                    : (byte)i;
                addrHigh = ApplyC4880RgbAddressSwap(addrHigh, rgbCode);

                // The header repeats 0x59 followed by the address four times, in the same pattern
                // as GetTBS52xxCroupsBytes but with the address in place of a counter.
                regValue[currentIndex] = 0x59;
                regValue[currentIndex + 1] = addrHigh;
                regValue[currentIndex + 2] = 0x59;
                regValue[currentIndex + 3] = addrHigh;
                regValue[currentIndex + 4] = 0x59;
                regValue[currentIndex + 5] = addrHigh;
                regValue[currentIndex + 6] = 0x59;
                regValue[currentIndex + 7] = addrHigh;

                var regGroup = regList[i];
                // Bytes 8–15 of the slot carry Red, Green, Blue and VRed as 16-bit little-endian
                // values.
                regValue[currentIndex + 8] = (byte)(regGroup.Red & 0xFF);
                regValue[currentIndex + 9] = (byte)((regGroup.Red >> 8) & 0xFF);
                regValue[currentIndex + 10] = (byte)(regGroup.Green & 0xFF);
                regValue[currentIndex + 11] = (byte)((regGroup.Green >> 8) & 0xFF);
                regValue[currentIndex + 12] = (byte)(regGroup.Blue & 0xFF);
                regValue[currentIndex + 13] = (byte)((regGroup.Blue >> 8) & 0xFF);
                regValue[currentIndex + 14] = (byte)(regGroup.VRed & 0xFF);
                regValue[currentIndex + 15] = (byte)((regGroup.VRed >> 8) & 0xFF);
                currentIndex += 16;
            }

            return regValue;
        }

        private static byte[] GetC4880RgbCode(ReceiverCard scanboard)
        {
            // Reads the first module info. Any failure is logged and falls back to {0, 1, 2},
            // which leaves addresses unswapped.
            try
            {
                var moduleInfo = scanboard?.ConstData?.CabinetConstructionInfo?.ModuleInfos?.FirstOrDefault();
                // Serial-chip modules use SerialRGBCode. At least three entries are required.
                if (moduleInfo != null
                    && moduleInfo.ScreenDriverType == Nova.DMLayer.Common.ModuleScreenDriverType.SerialChip
                    && moduleInfo.SerialRGBCode != null
                    && moduleInfo.SerialRGBCode.Length >= 3)
                {
                    return moduleInfo.SerialRGBCode;
                }

                // Scan-chip modules use RgbCode, under the same three-entry minimum.
                if (moduleInfo != null
                    && moduleInfo.ScreenDriverType == Nova.DMLayer.Common.ModuleScreenDriverType.ScanChip
                    && moduleInfo.RgbCode != null
                    && moduleInfo.RgbCode.Length >= 3)
                {
                    return moduleInfo.RgbCode;
                }
                // Other driver types, a missing module, or a short code all give the identity
                // order {0, 1, 2}.
                return new byte[] { 0, 1, 2 };
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, and the caller still gets the identity order.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "获取RGBCode异常",
                    Content = "Function = GetC4880RgbCode, Exception=" + ex.StackTrace,
                    ErrLevel = ErrLevel.Error
                });
                return new byte[] { 0, 1, 2 };
            }
        }

        private static Dictionary<byte, C4880RgbSwapLocation> BuildC4880RgbSwapAddressMap()
        {
            // Each address maps to its triple and channel. A repeated address would keep its last
            // position, but the current table has none.
            var map = new Dictionary<byte, C4880RgbSwapLocation>(C4880RgbSwapGroups.Length * 3);
            for (int groupIndex = 0; groupIndex < C4880RgbSwapGroups.Length; groupIndex++)
            {
                var group = C4880RgbSwapGroups[groupIndex];
                for (int channelIndex = 0; channelIndex < group.Length; channelIndex++)
                {
                    map[group[channelIndex]] = new C4880RgbSwapLocation
                    {
                        GroupIndex = groupIndex,
                        ChannelIndex = channelIndex
                    };
                }
            }

            return map;
        }

        private static byte ApplyC4880RgbAddressSwap(byte addressHigh, byte[] rgbCode)
        {
            // A missing or short code, or an address outside the four triples, comes back
            // unchanged.
            if (rgbCode == null || rgbCode.Length < 3)
            {
                return addressHigh;
            }

            if (!C4880RgbSwapAddressMap.TryGetValue(addressHigh, out var swapLocation))
            {
                return addressHigh;
            }

            // Example: rgbCode {2, 1, 0}. Address 0x09 is triple 0, channel 0, so it becomes
            // triple 0's channel 2, 0x13. 0x0E (channel 1) stays 0x0E. Values above 2 keep the
            // original channel.
            var swappedChannel = rgbCode[swapLocation.ChannelIndex];
            if (swappedChannel > 2)
            {
                swappedChannel = (byte)swapLocation.ChannelIndex;
            }

            return C4880RgbSwapGroups[swapLocation.GroupIndex][swappedChannel];
        }

        /// <summary>
        /// 生成 C12048 写寄存器固定地址表（105 组）
        ///
        /// 地址集合：
        ///   0x000 ~ 0x015（共 22 个，GCLK0/1 区）
        ///   0x040 ~ 0x043（共 4 个，字计数/使能）
        ///   0x080 ~ 0x0CD（共 78 个，主寄存器区）
        ///   0x0FF（1 个，帧同步触发）
        /// 合计 22 + 4 + 78 + 1 = 105，与 C12048NormalRegisterGroupCount 一致
        /// </summary>
        private static ushort[] BuildC12048FixedRegisterAddresses()
        {
            // Group i maps as follows: 0–21 to 0x00–0x15, 22–25 to 0x40–0x43, 26–103 to 0x80–0xCD,
            // and 104 to 0xFF. For example, group 41 gets 0x80 + 15 = 0x8F, the first address of
            // color bank 0.
            ushort[] addrs = new ushort[C12048NormalRegisterGroupCount];
            int idx = 0;
            // 区段 1：GCLK0/1 使能区（22 项）
            for (ushort a = 0x000; a <= 0x015; a++)
            {
                addrs[idx++] = a;
            }
            // 区段 2：字计数/使能区（4 项）
            for (ushort a = 0x0040; a <= 0x0043; a++)
            {
                addrs[idx++] = a;
            }
            // 区段 3：主寄存器区（78 项）
            for (ushort a = 0x0080; a <= 0x00CD; a++)
            {
                addrs[idx++] = a;
            }
            // 区段 4：帧同步触发地址（1 项）
            addrs[idx++] = 0x00FF;
            // idx ends at 105, matching C12048NormalRegisterGroupCount.
            return addrs;
        }

        public static byte[] GetC12048GroupsBytes(ReceiverCard scanboard, RegValueGroup[] regValueGroups)
        {
            // Returns null when the card or groups are missing or empty. The card is used only to
            // read the RGB code.
            if (scanboard == null || regValueGroups == null || regValueGroups.Length == 0)
            {
                return null;
            }

            byte[] rgbCode = GetC4880RgbCode(scanboard);
            byte[] regValue = new byte[regValueGroups.Length * 8];
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                // A table longer than the 105 fixed addresses is logged and rejected with null
                // instead of being cut short.
                if (i >= C12048FixedRegisterAddresses.Length)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "ChipRegisterHelper.GetC12048GroupsBytes",
                        Content = "Register group index out of range: i=" + i + ", max=" + C12048FixedRegisterAddresses.Length,
                        ErrLevel = ErrLevel.Error
                    });
                    return null;
                }

                ushort addr = C12048FixedRegisterAddresses[i];
                // The address comes from the fixed table, not from the group's Green. A Green
                // value changed in the data therefore does not change what is sent.
                addr = ApplyC12048RgbAddressSwap(addr, rgbCode);

                int currentIndex = i * 8;
                // Each 8-byte slot holds two zero bytes, the 16-bit address, Blue and VRed. For
                // example, group 41 with rgbCode {2, 1, 0} becomes 00 00 A1 00 followed by Blue
                // and VRed. Red and Green are not sent.
                regValue[currentIndex + 0] = 0x00;
                regValue[currentIndex + 1] = 0x00;
                regValue[currentIndex + 2] = (byte)(addr & 0xFF);
                regValue[currentIndex + 3] = (byte)((addr >> 8) & 0xFF);

                // A null entry is sent as a default RegValueGroup, with its Blue and VRed.
                var group = regValueGroups[i] ?? new RegValueGroup();
                regValue[currentIndex + 4] = (byte)(group.Blue & 0xFF);
                regValue[currentIndex + 5] = (byte)((group.Blue >> 8) & 0xFF);
                regValue[currentIndex + 6] = (byte)(group.VRed & 0xFF);
                regValue[currentIndex + 7] = (byte)((group.VRed >> 8) & 0xFF);
            }

            return regValue;
        }

        public static void SyncC12048RegisterAddresses(RegValueGroup[] groups, ReceiverCard scanboard)
        {
            // Rewrites Green in place, so the caller's array now holds addresses.
            if (groups == null || groups.Length == 0)
            {
                return;
            }

            // Resetting to the unswapped table before swapping makes repeated calls give the same
            // result. With rgbCode {1, 2, 0}, swapping 0x8F gives 0x98, but swapping again would
            // give 0xA1.
            EnsureC12048FixedAddresses(groups);
            ApplyC12048RgbAddressSwapToGroups(groups, GetC4880RgbCode(scanboard));
        }
        /// <summary>
        /// 将 12048 固定地址表（按 RGBCode 交换后）同步到指定寄存器数组（registerModels / RegisterList 等）。
        /// 同时写入 scanboard.ConstData.ChipRegisterGroups，方便后续代码读到同一地址。
        /// </summary>
        public static void SyncC12048RegisterAddressesForDisplay(ReceiverCard scanboard, System.Collections.Generic.IList<ChipCommon.Model.RegisterModel> registerModels)
        {
            // Does nothing when the card has no groups. In that case registerModels is left
            // untouched.
            if (scanboard?.ConstData?.ChipRegisterGroups == null
                || scanboard.ConstData.ChipRegisterGroups.Length == 0)
            {
                return;
            }
            // The card's own ChipRegisterGroups are rewritten first, and their Green values are
            // then copied into the register lists of every model.
            SyncC12048RegisterAddresses(scanboard.ConstData.ChipRegisterGroups, scanboard);
            CopyC12048GreenAddressesToRegisterModels(scanboard.ConstData.ChipRegisterGroups, registerModels);
        }
        public static void SyncC12048RegisterAddressesForDisplay(ReceiverCard scanboard, System.Collections.Generic.List<ChipCommon.Model.Register> registers)
        {
            // registers is the input. An empty or null list returns before the card's groups are
            // touched.
            if (registers == null || registers.Count == 0)
            {
                return;
            }

            // 先把 Register(R/G/B/V) 转成 RegValue(Red/Green/Blue/VRed)，
            // 再生成按 RGBCode 交换后的 12048 地址表，并把 Green 写回 Register。
            RegValueGroup[] regGroups = ConvertRegistersToRegGroup(registers);
            // A null scanboard still works here, because GetC4880RgbCode returns the identity
            // order and the addresses stay unswapped.
            SyncC12048RegisterAddresses(regGroups, scanboard);
            CopyC12048GreenAddressesToRegisterList(regGroups, registers);

            // The card's own groups are synced separately, so both the display list and the card
            // hold the same swapped addresses.
            if (scanboard?.ConstData?.ChipRegisterGroups != null
                && scanboard.ConstData.ChipRegisterGroups.Length > 0)
            {
                SyncC12048RegisterAddresses(scanboard.ConstData.ChipRegisterGroups, scanboard);
            }
        }

        /// <summary>
        /// 把 regGroups[i] 的最终地址（经 ApplyC12048RgbAddressSwap 后）逐组回写到 registerModels[i].Registers[*].G。
        /// 只改 RegisterModels / RegisterList 的视图层，不改数据层 ChipRegisterGroups。
        /// 这样控件显示的地址就是写硬件用的最终地址。
        /// </summary>
        private static void CopyC12048GreenAddressesToRegisterModels(RegValueGroup[] groups, System.Collections.Generic.IList<ChipCommon.Model.RegisterModel> registerModels)
        {
            // Models with a null register list are passed on as null, and the per-list copy skips
            // them.
            if (groups == null || registerModels == null)
            {
                return;
            }

            // 每一项内部的 Registers 都是和 regGroups 一一对应的 Register 列表。
            for (int cIdx = 0; cIdx < registerModels.Count; cIdx++)
            {
                CopyC12048GreenAddressesToRegisterList(groups, registerModels[cIdx]?.Registers);
            }
        }

        private static void CopyC12048GreenAddressesToRegisterList(RegValueGroup[] groups, System.Collections.Generic.List<ChipCommon.Model.Register> registers)
        {
            if (groups == null || registers == null)
            {
                return;
            }

            // Copies only up to the shorter of the two lengths. Pairs where either side is null
            // are skipped.
            int count = Math.Min(registers.Count, groups.Length);
            for (int i = 0; i < count; i++)
            {
                if (registers[i] == null || groups[i] == null)
                {
                    continue;
                }

                // The earlier IsUpdate value is put back after G is set, so the write leaves that
                // flag as it found it.
                bool old = registers[i].IsUpdate;
                registers[i].IsUpdate = false;
                registers[i].G = groups[i].Green;
                registers[i].IsUpdate = old;
            }
        }

        public static void EnsureC12048FixedAddresses(RegValueGroup[] groups)
        {
            // Null entries are replaced by new groups. Red and VRed are zeroed, Green takes the
            // fixed address, and Blue is kept. Entries past the 105-entry table are not touched.
            if (groups == null)
            {
                return;
            }

            int count = Math.Min(groups.Length, C12048FixedRegisterAddresses.Length);
            for (int i = 0; i < count; i++)
            {
                if (groups[i] == null)
                {
                    groups[i] = new RegValueGroup();
                }

                groups[i].Red = 0;
                groups[i].Green = C12048FixedRegisterAddresses[i];
                groups[i].VRed = 0;
            }
        }

        /// <summary>
        /// 按 RGBCode 重排 12048 色带的 Green（地址）。
        /// </summary>
        public static void ApplyC12048RgbAddressSwapToGroups(RegValueGroup[] groups, byte[] rgbCode)
        {
            // Swaps every non-null group's Green through ApplyC12048RgbAddressSwap. Addresses
            // outside the color banks pass through unchanged.
            if (groups == null || groups.Length == 0)
            {
                return;
            }

            for (int i = 0; i < groups.Length; i++)
            {
                if (groups[i] == null)
                {
                    continue;
                }

                // Green is cast to 16 bits before the swap, so any higher bits are dropped.
                groups[i].Green = ApplyC12048RgbAddressSwap((ushort)groups[i].Green, rgbCode);
            }
        }

        /// <summary>
        /// 把色带地址按 RGBCode 交换。
        /// RGBCode[logicalColor] = physicalColor。
        /// </summary>
        private static ushort ApplyC12048RgbAddressSwap(ushort addr, byte[] rgbCode)
        {
            // Returns the address unchanged for a missing or short code, or for addresses outside
            // the three banks.
            if (rgbCode == null || rgbCode.Length < 3)
            {
                return addr;
            }

            int logicalColor;
            int offset;
            if (!SplitC12048ColorBankAddress(addr, out logicalColor, out offset))
            {
                return addr;
            }

            // Example: rgbCode {0, 2, 1} with address 0x9A. The logical color is 1 with offset 2,
            // the physical color is 2, and the result is 0xA1 + 2 = 0xA3. A code value above 2
            // keeps the logical bank.
            byte physicalColor = rgbCode[logicalColor];
            if (physicalColor > 2)
            {
                physicalColor = (byte)logicalColor;
            }

            return (ushort)(C12048ColorBankBaseAddrs[physicalColor] + offset);
        }

        /// <summary>
        /// 判断固定地址是不是 12048 的色带数据地址。
        /// 先判断属于哪条逻辑色带，再转换为“逻辑色 + offset”。
        /// </summary>
        private static bool SplitC12048ColorBankAddress(ushort addr, out int logicalColor, out int offset)
        {
            // Example: 0x9A falls in bank 1 (0x98–0xA0), so the result is logicalColor 1 and
            // offset 2. 0xAA is in no bank and returns false with logicalColor −1.
            for (int colorIndex = 0; colorIndex < C12048ColorBankBaseAddrs.Length; colorIndex++)
            {
                ushort baseAddr = C12048ColorBankBaseAddrs[colorIndex];
                if (addr >= baseAddr && addr < baseAddr + C12048ColorBankRegCount)
                {
                    logicalColor = colorIndex;
                    offset = addr - baseAddr;
                    return true;
                }
            }

            logicalColor = -1;
            offset = 0;
            return false;
        }

        /// <summary>
        /// 获取接收卡的值 TBS5312芯片
        /// </summary>
        /// <returns></returns>
        public static byte[] GetTBS5312CroupsBytes(ReceiverCard scanboard,
            uint numberOfCascadedChips, uint BurstLength)
        {
            // Reads the first 52 card groups, so the card needs at least 52. Each group becomes
            // two output groups, giving 104 groups and 104 × 8 = 832 bytes.
            var regValues = new Nova.DMLayer.Object.RegValue.RegValueGroup[104];
            for (int i = 0; i < 52; i++)
            {
                ushort redRegValue = 0x0100;
                ushort blueRegValue = 0;
                ushort vredRegValue = 0;
                if (i < 52)
                {
                    // Red, Blue and VRed of the card group pass through UIntOperation.GetBitsValue
                    // with arguments 15 and 0 before use.
                    redRegValue = (ushort)UIntOperation.GetBitsValue(scanboard.ConstData.ChipRegisterGroups[i].Red, 15, 0);
                    blueRegValue = (ushort)UIntOperation.GetBitsValue(scanboard.ConstData.ChipRegisterGroups[i].Blue, 15, 0);
                    vredRegValue = (ushort)UIntOperation.GetBitsValue(scanboard.ConstData.ChipRegisterGroups[i].VRed, 15, 0);
                }

                ushort g2redRegValue = 0b0010_0001_0000_0000;
                // Even group: Red carries the cascade count in bits 6–11, Green holds (i + 1) <<
                // 8, and Blue and VRed come from the card. For example, with i = 0 and 3 cascaded
                // chips, Red = 0xC0 and Green = 0x0100.
                regValues[i * 2] = new Nova.DMLayer.Object.RegValue.RegValueGroup()
                {
                    Red = (uint)SetBits11To6(redRegValue, (byte)numberOfCascadedChips),
                    Green = (uint)((i + 1) << 8),
                    Blue = (uint)blueRegValue,
                    VRed = (uint)vredRegValue,
                };
                // Odd group: Red is a fixed constant, Green is bit 13 plus the cascade count in
                // bits 6–11, Blue is BurstLength's low six bits, and VRed repeats the card's
                // value. With 3 chips and burst 47: Green 0x20C0, Blue 0x2F.
                regValues[i * 2 + 1] = new Nova.DMLayer.Object.RegValue.RegValueGroup()
                {
                    Red = (uint)0b1111_0100_0001_1001,
                    Green = (uint)SetBits1AToB(g2redRegValue, (byte)numberOfCascadedChips),
                    Blue = (uint)SetBits5To0((byte)BurstLength),
                    VRed = (uint)vredRegValue,
                };
            }
            // Serialized in the usual 8-byte little-endian slots: Red, Green, Blue, VRed.
            byte[] regValue = new byte[104 * 8];
            for (int i = 0; i < regValues.Count(); i++)
            {
                regValue[i * 8] = (byte)((regValues[i].Red & 0x000000FF));
                regValue[i * 8 + 1] = (byte)((regValues[i].Red >> 8 & 0x000000FF));
                ///gp
                regValue[i * 8 + 2] = (byte)((regValues[i].Green & 0x000000FF));
                regValue[i * 8 + 3] = (byte)((regValues[i].Green >> 8 & 0x000000FF));
                ///bp
                regValue[i * 8 + 4] = (byte)((regValues[i].Blue & 0x000000FF));
                regValue[i * 8 + 5] = (byte)((regValues[i].Blue >> 8 & 0x000000FF));

                ////FD + fd_period 0xff003xx
                regValue[i * 8 + 6] = (byte)((regValues[i].VRed & 0x000000FF));
                regValue[i * 8 + 7] = (byte)((regValues[i].VRed >> 8 & 0x000000FF));
            }

            return regValue;
        }

        /// <summary>
        /// 获取接收卡的值 SM16719芯片
        /// </summary>
        /// <returns></returns>
        public static byte[] GetSM16719CroupsBytes(ReceiverCard scanboard)
        {
            // Works on the copy returned by WriteRegisterHelper.CopyRegValueGroup, so the changes
            // below are made to that copy and not to the card's ChipRegisterGroups array.
            var regGroups = WriteRegisterHelper.CopyRegValueGroup(scanboard.ConstData.ChipRegisterGroups);
            byte[] GroupData = new byte[regGroups.Length * 8];
            byte serialPacked = 0;
            if (scanboard.ConstData?.CabinetConstructionInfo?.ModuleInfos != null
                && scanboard.ConstData.CabinetConstructionInfo.ModuleInfos.Length > 0)
            {
                var code = scanboard.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode;
                if (code != null && code.Length >= 4)
                {
                    // Packs four 2-bit color codes, with code[0] in the lowest bits. For example,
                    // {0, 1, 2, 3} gives 0 | 4 | 32 | 192 = 0xE4. A missing module or a code
                    // shorter than four leaves 0, which matches no table row.
                    serialPacked = (byte)(code[0] | (code[1] << 2) | (code[2] << 4) | (code[3] << 6));
                }
            }

            // Only the six listed packed values give a table. With any other value, no high bytes
            // are replaced.
            bool highTableOk = TryGetSm16719SerialColorNumHighTable(serialPacked, out byte[] hports);

            for (int i = 0; i < regGroups.Length; i++)
            {
                var group = regGroups[i];
                uint redCh = group.Red;
                uint vredCh = group.VRed;
                // Groups 14–16, 17–19 and 21–23 take the table byte as the high byte of Red and
                // VRed. For example, with 0xE4, group 15 uses 0x11, so Red 0x0A05 becomes 0x1105.
                // Group 20 and all other groups keep their values.
                if (highTableOk && TryGetSm16719SerialColorNumHighSlot(i, out int hSlot))
                {
                    uint hc = (uint)hports[hSlot] << 8;
                    redCh = MergeSm16719RegChannelHighByte(group.Red, hc);
                    vredCh = MergeSm16719RegChannelHighByte(group.VRed, hc);
                }

                // Only Red's low 16 bits go out as the parameter word.
                ushort parameter = (ushort)(redCh & 0x0000ffff);

                // The second word is the bitwise complement. For example, 0x1234 is followed by
                // 0xEDCB, giving bytes 34 12 CB ED.
                ushort reverseData = (ushort)~parameter;

                int tempIndex = i * 8;
                GroupData[tempIndex] = (byte)(parameter & 0xFF);
                GroupData[tempIndex + 1] = (byte)((parameter >> 8) & 0xFF);

                GroupData[tempIndex + 2] = (byte)(reverseData & 0xFF);
                GroupData[tempIndex + 3] = (byte)((reverseData >> 8) & 0xFF);

                // Bytes 4–5 are zero, so Blue is not sent.
                GroupData[tempIndex + 4] = 0x00;
                GroupData[tempIndex + 5] = 0x00;

                GroupData[tempIndex + 6] = (byte)(vredCh & 0xff);
                GroupData[tempIndex + 7] = (byte)((vredCh >> 8) & 0xff);
            }
            return GroupData;
        }

        /// <summary>
        /// 非规则 serial_rgb_code 序列时，逻辑通道对应的物理高字节（颜色顺序端口）。
        /// </summary>
        private static bool TryGetSm16719SerialColorNumHighTable(byte serialPacked, out byte[] highs9)
        {
            // Maps a packed code to nine high bytes, one per slot that
            // TryGetSm16719SerialColorNumHighSlot returns. The three values in each slot triple
            // are rearranged by the code.
            switch (serialPacked)
            {
                case 0xE4:
                    highs9 = new byte[] { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x17, 0x18, 0x19 };
                    return true;
                case 0xD8:
                    highs9 = new byte[] { 0x10, 0x12, 0x11, 0x13, 0x15, 0x14, 0x17, 0x19, 0x18 };
                    return true;
                case 0xE1:
                    highs9 = new byte[] { 0x11, 0x10, 0x12, 0x14, 0x13, 0x15, 0x18, 0x17, 0x19 };
                    return true;
                case 0xC9:
                    highs9 = new byte[] { 0x11, 0x12, 0x10, 0x14, 0x15, 0x13, 0x18, 0x19, 0x17 };
                    return true;
                case 0xD2:
                    highs9 = new byte[] { 0x12, 0x10, 0x11, 0x15, 0x13, 0x14, 0x19, 0x17, 0x18 };
                    return true;
                case 0xC6:
                    highs9 = new byte[] { 0x12, 0x11, 0x10, 0x15, 0x14, 0x13, 0x19, 0x18, 0x17 };
                    return true;
                default:
                    highs9 = null;
                    return false;
            }
        }

        /// <summary>
        /// 将高字节写入 Red / VRed 对应寄存器下标（0-based）：
        ///   14,15,16 → 槽 0-2；17,18,19 → 槽 3-5；21,22,23 → 槽 6-8。
        /// </summary>
        private static bool TryGetSm16719SerialColorNumHighSlot(int registerIndex, out int slotIndex)
        {
            // Maps register indices to table slots: 14–16 go to 0–2, 17–19 to 3–5, and 21–23 to
            // 6–8. Indices 20 and any other index return false.
            if (registerIndex >= 14 && registerIndex <= 16)
            {
                slotIndex = registerIndex - 14;
                return true;
            }

            if (registerIndex >= 17 && registerIndex <= 19)
            {
                slotIndex = 3 + (registerIndex - 17);
                return true;
            }

            if (registerIndex >= 21 && registerIndex <= 23)
            {
                slotIndex = 6 + (registerIndex - 21);
                return true;
            }

            slotIndex = 0;
            return false;
        }

        /// <summary>
        /// 只替换高 8 位（写串行高字节 highByteFrom<<8），保留低 8 位（PWM 计数等）。
        /// </summary>
        private static uint MergeSm16719RegChannelHighByte(uint keepLowFrom, uint highByteFrom)
        {
            // Example: keepLowFrom 0x0A05 with highByteFrom 0x1100 gives 0x1105. Bits 16 and above
            // of keepLowFrom also survive.
            return (keepLowFrom & 0xFFFF00FFu) | (highByteFrom & 0x0000FF00u);
        }

        public static byte[] GetBX2700CroupsBytes(ReceiverCard scanboard)
        {
            // Returns null when the card or its group array is missing or empty.
            if (scanboard == null || scanboard.ConstData.ChipRegisterGroups == null
                || scanboard.ConstData.ChipRegisterGroups.Length == 0)
            {
                return null;
            }
            // Groups are used in pairs, and an odd last group is left out. For example, 5 groups
            // give 2 slots and 16 bytes, and group 4 is not sent.
            byte[] GroupData = new byte[scanboard.ConstData.ChipRegisterGroups.Length / 2 * 8];
            var regGroups = scanboard.ConstData.ChipRegisterGroups;
            for (int i = 0; i < scanboard.ConstData.ChipRegisterGroups.Length / 2; i++)
            {
                // Each slot takes low bytes only, odd group first: Red of groups 2i+1 and 2i
                // repeated three times, then their VRed bytes. Green and Blue are not sent.
                GroupData[8 * i + 0] = (byte)(regGroups[2 * i + 1].Red & 0x000000ff);
                GroupData[8 * i + 1] = (byte)(regGroups[2 * i + 0].Red & 0x000000ff);

                GroupData[8 * i + 2] = (byte)(regGroups[2 * i + 1].Red & 0x000000ff);
                GroupData[8 * i + 3] = (byte)(regGroups[2 * i + 0].Red & 0x000000ff);

                GroupData[8 * i + 4] = (byte)(regGroups[2 * i + 1].Red & 0x000000ff);
                GroupData[8 * i + 5] = (byte)(regGroups[2 * i + 0].Red & 0x000000ff);

                GroupData[8 * i + 6] = (byte)(regGroups[2 * i + 1].VRed & 0x000000ff);
                GroupData[8 * i + 7] = (byte)(regGroups[2 * i + 0].VRed & 0x000000ff);
            }

            return GroupData;
        }

        /// <summary>
        /// 获取接收卡的值 CFD3128系列芯片
        /// </summary>
        /// <returns></returns>
        public static byte[] GetCFD3128CroupsBytes(ReceiverCard scanboard, RegValueGroup[] regValueGroups = null)
        {
            // Falls back to the card's own groups when none are passed. The result is null without
            // module info or with fewer than 12 groups.
            if (scanboard == null || scanboard.ConstData == null)
            {
                return null;
            }

            if (regValueGroups == null)
            {
                regValueGroups = scanboard.ConstData.ChipRegisterGroups;
            }

            // Works on a copy in which groups 7–9 may be reordered by the serial RGB code. The
            // caller's array keeps its original order.
            var regValueList = GetAdjustedRegisterList(scanboard, regValueGroups);
            if (regValueList == null || regValueList.Length < 12)
            {
                return null;
            }

            // The 32-byte layout is four blocks of three Red words followed by a VRed word. Block
            // 0 holds groups 0–2 plus group 0's VRed, block 1 holds groups 3–5 plus group 1's
            // VRed, block 2 holds groups 6–8 plus group 2's VRed, and block 3 holds groups 9–11
            // with bytes 30–31 zero.
            byte[] regValue1 = new byte[32];
            for (int i = 0; i < 3; i++)
            {
                regValue1[2 * i + 0] = (byte)((regValueList[i].Red & 0x000000FF));
                regValue1[2 * i + 1] = (byte)((regValueList[i].Red >> 8 & 0x000000FF));
            }
            regValue1[6] = (byte)((regValueList[0].VRed & 0x000000FF));
            regValue1[7] = (byte)((regValueList[0].VRed >> 8 & 0x000000FF));

            for (int i = 3; i < 6; i++)
            {
                // The offset 2 + 2i puts group 3 at byte 8, past the VRed word at bytes 6–7. The
                // later blocks use +4 and +6 the same way.
                regValue1[2 + 2 * i + 0] = (byte)((regValueList[i].Red & 0x000000FF));
                regValue1[2 + 2 * i + 1] = (byte)((regValueList[i].Red >> 8 & 0x000000FF));
            }
            regValue1[14] = (byte)((regValueList[1].VRed & 0x000000FF));
            regValue1[15] = (byte)((regValueList[1].VRed >> 8 & 0x000000FF));

            for (int i = 6; i < 9; i++)
            {
                regValue1[4 + 2 * i + 0] = (byte)((regValueList[i].Red & 0x000000FF));
                regValue1[4 + 2 * i + 1] = (byte)((regValueList[i].Red >> 8 & 0x000000FF));
            }
            regValue1[22] = (byte)((regValueList[2].VRed & 0x000000FF));
            regValue1[23] = (byte)((regValueList[2].VRed >> 8 & 0x000000FF));

            for (int i = 9; i < 12; i++)
            {
                regValue1[6 + 2 * i + 0] = (byte)((regValueList[i].Red & 0x000000FF));
                regValue1[6 + 2 * i + 1] = (byte)((regValueList[i].Red >> 8 & 0x000000FF));
            }

            return regValue1;
        }

        private static RegValueGroup[] GetAdjustedRegisterList(ReceiverCard receiverCard, RegValueGroup[] regValueGroups)
        {
            // Returns null when module info is missing. In that case GetCFD3128CroupsBytes returns
            // null too.
            if (receiverCard == null || receiverCard.ConstData.CabinetConstructionInfo == null || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                return null;
            }

            byte[] rgbCode = receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode;

            // A copy is made first, so an invalid code returns an unchanged copy rather than the
            // caller's array.
            var adjusted = WriteRegisterHelper.CopyRegValueGroup(regValueGroups);
            if (!IsValidRgbCode(rgbCode))
            {
                return adjusted;
            }

            // Only groups 7, 8 and 9 are reordered.
            SwapRegisterGroupByRgbCode(adjusted, 7, rgbCode);
            return adjusted;
        }

        private static void SwapRegisterGroupByRgbCode(RegValueGroup[] registerList, int startIndex, byte[] rgbCode)
        {
            // Needs at least startIndex + 3 groups. Otherwise the list is left as it is.
            if (registerList == null || registerList.Length <= startIndex + 2)
            {
                return;
            }

            var originalGroup = new RegValueGroup[]
            {
                registerList[startIndex + 0],
                registerList[startIndex + 1],
                registerList[startIndex + 2]
            };

            for (int outputIndex = 0; outputIndex < 3; outputIndex++)
            {
                // Output position k takes original group rgbCode[k]. For example, with start 7 and
                // code {2, 0, 1}: new 7 is old 9, new 8 is old 7, and new 9 is old 8.
                registerList[startIndex + outputIndex] = originalGroup[rgbCode[outputIndex]];
            }
        }

        private static bool IsValidRgbCode(byte[] rgbCode)
        {
            // The first three entries must be a permutation of 0, 1 and 2. Extra entries are
            // ignored.
            if (rgbCode == null || rgbCode.Length < 3)
            {
                return false;
            }

            bool[] used = new bool[3];
            for (int i = 0; i < 3; i++)
            {
                // Rejects any value above 2 and any repeat. For example, {0, 0, 1} fails on the
                // second 0.
                if (rgbCode[i] > 2 || used[rgbCode[i]])
                {
                    return false;
                }
                used[rgbCode[i]] = true;
            }

            return true;
        }

        /// <summary>
        /// 获取接收卡的值 CFD656A系列芯片
        /// </summary>
        /// <returns></returns>
        public static byte[] GetCFD656AGroupBytes(ReceiverCard scanboard)
        {
            // Needs at least 17 groups. Only Red values are read, plus VRed of group 0.
            Nova.DMLayer.Object.RegValue.RegValueGroup[] regGroups = scanboard.ConstData.ChipRegisterGroups;
            if (regGroups == null || regGroups.Length < 17)
            {
                return null;
            }

            byte[] rgbCode = (scanboard?.ConstData?.CabinetConstructionInfo?.ModuleInfos != null
                              && scanboard.ConstData.CabinetConstructionInfo.ModuleInfos.Length > 0)
                ? scanboard.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode
                : null;
            // The serial RGB code must have exactly four entries. Otherwise the result is null.
            if (rgbCode == null || rgbCode.Length != 4)
            {
                return null;
            }

            uint coding_RegValueGroup1_1 = regGroups[0].Red;
            uint coding_RegValueGroup1_2 = regGroups[1].Red;
            uint coding_RegValueGroup1_3 = regGroups[2].Red;
            uint coding_RegValueGroup2_1 = regGroups[3].Red;
            uint coding_RegValueGroup2_2 = regGroups[4].Red;
            uint coding_RegValueGroup2_3 = regGroups[5].Red;
            uint coding_RegValueGroup3_1 = regGroups[6].Red;
            uint coding_RegValueGroup3_2 = regGroups[7].Red;
            uint coding_RegValueGroup3_3 = regGroups[8].Red;
            uint coding_RegValueGroup4_1 = regGroups[9].Red;
            uint coding_RegValueGroup4_2 = regGroups[10].Red;
            uint coding_RegValueGroup4_3 = regGroups[11].Red;
            uint coding_RegValueGroup5_1 = regGroups[12].Red;
            uint coding_RegValueGroup5_2 = regGroups[13].Red;
            uint coding_RegValueGroup5_3 = regGroups[14].Red;
            uint coding_RegValueGroup6_1 = regGroups[15].Red;
            uint coding_RegValueGroup6_2 = regGroups[16].Red;
            uint FDFD_regvalue1 = regGroups[0].VRed;
            //Regvalue必须与此数组长度一致
            Register[] regValue = new Register[6];
            // Natural order: Red words are taken in threes per register (R, G, B), and the sixth
            // register takes only two. Group 0's VRed goes into the first register's V.
            regValue[0] = new Register() { R = coding_RegValueGroup1_1, G = coding_RegValueGroup1_2, B = coding_RegValueGroup1_3, V = FDFD_regvalue1 };
            regValue[1] = new Register() { R = coding_RegValueGroup2_1, G = coding_RegValueGroup2_2, B = coding_RegValueGroup2_3, V = 0 };
            regValue[2] = new Register() { R = coding_RegValueGroup3_1, G = coding_RegValueGroup3_2, B = coding_RegValueGroup3_3, V = 0 };
            regValue[3] = new Register() { R = coding_RegValueGroup4_1, G = coding_RegValueGroup4_2, B = coding_RegValueGroup4_3, V = 0 };
            regValue[4] = new Register() { R = coding_RegValueGroup5_1, G = coding_RegValueGroup5_2, B = coding_RegValueGroup5_3, V = 0 };
            regValue[5] = new Register() { R = coding_RegValueGroup6_1, G = coding_RegValueGroup6_2, B = 0, V = 0 };

            // Same packing as SM16719, with rgbCode[0] in the lowest bits. For example, {0, 1, 2,
            // 3} gives 0xE4, which falls to default and keeps the natural order.
            int RGBCode = ((rgbCode[3] << 6) | (rgbCode[2] << 4) | (rgbCode[1] << 2) | rgbCode[0]);

            switch (RGBCode)
            {
                // Example case 0xD8: within coding groups 4, 5 and 6, the first two Red words swap
                // places. Registers 0–2 are unchanged. The other cases redistribute words across
                // registers 2–5.
                case 0xD8:
                    regValue[2] = new Register() { R = coding_RegValueGroup3_1, G = coding_RegValueGroup3_2, B = coding_RegValueGroup3_3, V = 0 };
                    regValue[3] = new Register() { R = coding_RegValueGroup4_2, G = coding_RegValueGroup4_1, B = coding_RegValueGroup4_3, V = 0 };
                    regValue[4] = new Register() { R = coding_RegValueGroup5_2, G = coding_RegValueGroup5_1, B = coding_RegValueGroup5_3, V = 0 };
                    regValue[5] = new Register() { R = coding_RegValueGroup6_2, G = coding_RegValueGroup6_1, B = 0, V = 0 };
                    break;
                case 0xE1:
                    regValue[2] = new Register() { R = coding_RegValueGroup3_1, G = coding_RegValueGroup3_2, B = coding_RegValueGroup4_1, V = 0 };
                    regValue[3] = new Register() { R = coding_RegValueGroup3_3, G = coding_RegValueGroup4_2, B = coding_RegValueGroup5_1, V = 0 };
                    regValue[4] = new Register() { R = coding_RegValueGroup4_3, G = coding_RegValueGroup5_2, B = coding_RegValueGroup6_1, V = 0 };
                    regValue[5] = new Register() { R = coding_RegValueGroup5_3, G = coding_RegValueGroup6_2, B = 0, V = 0 };
                    break;
                case 0xC9:
                    regValue[2] = new Register() { R = coding_RegValueGroup3_1, G = coding_RegValueGroup3_2, B = coding_RegValueGroup4_1, V = 0 };
                    regValue[3] = new Register() { R = coding_RegValueGroup4_2, G = coding_RegValueGroup3_3, B = coding_RegValueGroup5_1, V = 0 };
                    regValue[4] = new Register() { R = coding_RegValueGroup5_2, G = coding_RegValueGroup4_3, B = coding_RegValueGroup6_1, V = 0 };
                    regValue[5] = new Register() { R = coding_RegValueGroup6_2, G = coding_RegValueGroup5_3, B = 0, V = 0 };
                    break;
                case 0xD2:
                    regValue[2] = new Register() { R = coding_RegValueGroup3_1, G = coding_RegValueGroup3_2, B = coding_RegValueGroup4_2, V = 0 };
                    regValue[3] = new Register() { R = coding_RegValueGroup3_3, G = coding_RegValueGroup4_1, B = coding_RegValueGroup5_2, V = 0 };
                    regValue[4] = new Register() { R = coding_RegValueGroup4_3, G = coding_RegValueGroup5_1, B = coding_RegValueGroup6_2, V = 0 };
                    regValue[5] = new Register() { R = coding_RegValueGroup5_3, G = coding_RegValueGroup6_1, B = 0, V = 0 };
                    break;
                case 0xC6:
                    regValue[2] = new Register() { R = coding_RegValueGroup3_1, G = coding_RegValueGroup3_2, B = coding_RegValueGroup4_2, V = 0 };
                    regValue[3] = new Register() { R = coding_RegValueGroup4_1, G = coding_RegValueGroup3_3, B = coding_RegValueGroup5_2, V = 0 };
                    regValue[4] = new Register() { R = coding_RegValueGroup5_1, G = coding_RegValueGroup4_3, B = coding_RegValueGroup6_2, V = 0 };
                    regValue[5] = new Register() { R = coding_RegValueGroup6_1, G = coding_RegValueGroup5_3, B = 0, V = 0 };
                    break;
                default:
                    break;
            }

            // Serialized as six 8-byte slots, 48 bytes in all.
            return GetSpecialGroupBytes(new List<Register>(regValue));
        }

        /// <summary>
        /// 设置toggle8的11-6位
        /// 1。numberOfCascadedChips（级联数，以数据组为单位）先减一
        /// </summary>
        /// <returns></returns>
        public static uint SetBits11To6(ushort regValue, byte numberOfCascadedChips)
        {
            // Result is (n & 0x3F) << 6. For example, n = 3 gives 0xC0 and n = 70 gives 6 << 6 =
            // 0x180.
            ushort endResult = (ushort)((numberOfCascadedChips & 0b00111111) << 6);

            return endResult;
        }

        /// <summary>
        /// g1的5-0位
        /// 1。numberOfCascadedChips（级联数，以数据组为单位）先减一
        /// </summary>
        /// <returns></returns>
        public static uint SetBits5To0(byte numberOfCascadedChips)
        {
            // Keeps the low six bits. For example, 47 stays 0x2F and 64 becomes 0.
            ushort endResult = (ushort)((numberOfCascadedChips & 0b00111111));

            return endResult;
        }

        /// <summary>
        /// 设置toggle8的11-6位，并置位第13位
        /// 1。numberOfCascadedChips（级联数，以数据组为单位）先减一
        /// </summary>
        /// <returns></returns>
        public static uint SetBits1AToB(ushort regValue, byte numberOfCascadedChips)
        {
            // Example: n = 3 gives 0xC0 | 0x2000 = 0x20C0.
            ushort endResult = (ushort)((numberOfCascadedChips & 0b00111111) << 6);
            endResult |= 1 << 13;
            return endResult;
        }
        /// <summary>
        /// 获取5312的级联数和burst Length
        /// </summary>
        /// <param name="scanboard"></param>
        /// <param name="isSmartMode"></param>
        /// <param name="numberOfCascadedChips"></param>
        /// <param name="burstLength"></param>
        public static void GetTBS5312ChipParameters(ReceiverCard scanboard, bool isSmartMode, out uint numberOfCascadedChips, out uint burstLength)
        {
            // Both outputs are 0 for a null card.
            if (scanboard == null)
            {
                numberOfCascadedChips = 0;
                burstLength = 0;
                return;
            }
            var nextStepParam = Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance;
            // The scan count comes from smart-setting data in smart mode, and from the first
            // module's Tbs5312ScanNum otherwise.
            int InputScanType = isSmartMode ? (int)nextStepParam.InputScanType : scanboard.ConstData.CabinetConstructionInfo.ModuleInfos[0].Tbs5312ScanNum;
            if (isSmartMode)
            {
                // In smart mode the cascade count is ChipNumPerColor − 1, treating zero or less as
                // 1.
                numberOfCascadedChips = (uint)((nextStepParam.ChipNumPerColor > 0 ? nextStepParam.ChipNumPerColor : 1) - 1);
            }
            else
            {
                // Otherwise it is the first data group's DriverChipNum − 1. A missing value, zero
                // or a negative count becomes 1, giving 0.
                int temp_ChipsFactor = scanboard?.ConstData?.CabinetConstructionInfo?.ModuleInfos?.FirstOrDefault()?.DataGroupDriverChipNumPairArray?.ElementAtOrDefault(0)?.DriverChipNum ?? 1;
                if (temp_ChipsFactor <= 0)
                {
                    temp_ChipsFactor = 1;
                }
                numberOfCascadedChips = (uint)(temp_ChipsFactor - 1);
            }

            // Example: scan count 8 and 4 chips give numberOfCascadedChips 3 and burstLength 6 × 8
            // − 1 = 47.
            burstLength = (uint)(6 * InputScanType - 1);
        }

        public static byte[] GetCFD304_NDCroupsBytes(ReceiverCard scanboard, byte flagIsCFD)
        {
            // Fills a 512-byte buffer with a fixed sequence in 8-byte rows up to byte 0xF5, with
            // the rest left zero. Only a few bytes come from the card or from flagIsCFD.
            byte[] regValue = new byte[512];
            regValue[0 + 0x00] = 0x55;
            regValue[1 + 0x00] = 0xA6;
            regValue[2 + 0x00] = 0xf6;
            regValue[3 + 0x00] = 0x75;
            regValue[4 + 0x00] = 0xff;
            regValue[5 + 0x00] = 0x0f;

            regValue[0 + 0x08] = 0x00;
            regValue[1 + 0x08] = 0x0f;
            regValue[2 + 0x08] = 0x00;
            regValue[3 + 0x08] = 0x00;
            regValue[4 + 0x08] = 0x00;
            regValue[5 + 0x08] = 0x00;
            regValue[0 + 0x10] = 0x55;
            regValue[1 + 0x10] = 0xA6;
            regValue[2 + 0x10] = 0xf6;
            regValue[3 + 0x10] = 0x75;
            regValue[4 + 0x10] = 0xff;
            regValue[5 + 0x10] = 0x0f;

            regValue[0 + 0x18] = 0x00;
            regValue[1 + 0x18] = 0x0a;
            regValue[2 + 0x18] = 0x00;
            regValue[3 + 0x18] = 0x00;
            regValue[4 + 0x18] = 0x00;
            regValue[5 + 0x18] = 0x00;

            regValue[0 + 0x20] = 0x55;
            regValue[1 + 0x20] = 0xA6;
            regValue[2 + 0x20] = 0xf6;
            regValue[3 + 0x20] = 0x75;
            regValue[4 + 0x20] = 0xff;
            regValue[5 + 0x20] = 0x0f;

            regValue[0 + 0x28] = 0x00;
            regValue[1 + 0x28] = 0x0a;
            regValue[2 + 0x28] = 0x00;
            regValue[3 + 0x28] = 0x00;
            regValue[4 + 0x28] = 0x00;
            regValue[5 + 0x28] = 0x00;

            regValue[0 + 0x30] = 0x55;
            regValue[1 + 0x30] = 0xA6;
            regValue[2 + 0x30] = 0xf6;
            regValue[3 + 0x30] = 0x75;
            regValue[4 + 0x30] = 0xff;
            regValue[5 + 0x30] = 0x0f;

            regValue[0 + 0x38] = 0x00;
            regValue[1 + 0x38] = 0x0a;
            regValue[2 + 0x38] = 0x00;
            regValue[3 + 0x38] = 0x00;
            regValue[4 + 0x38] = 0x00;
            regValue[5 + 0x38] = 0x00;

            regValue[0 + 0x40] = 0x55;
            regValue[1 + 0x40] = 0xA6;
            regValue[2 + 0x40] = 0xf6;
            regValue[3 + 0x40] = 0x75;
            regValue[4 + 0x40] = 0xff;
            regValue[5 + 0x40] = 0x0f;

            regValue[0 + 0x48] = 0x00;
            regValue[1 + 0x48] = 0x0a;
            regValue[2 + 0x48] = 0x00;
            regValue[3 + 0x48] = 0x00;
            regValue[4 + 0x48] = 0x00;
            regValue[5 + 0x48] = 0x00;

            regValue[0 + 0x50] = 0x55;
            regValue[1 + 0x50] = 0xA6;
            regValue[2 + 0x50] = 0xf6;
            regValue[3 + 0x50] = 0x75;
            regValue[4 + 0x50] = 0xff;
            regValue[5 + 0x50] = 0x0f;

            regValue[0 + 0x58] = 0x00;
            regValue[1 + 0x58] = 0x0a;
            regValue[2 + 0x58] = 0x00;
            regValue[3 + 0x58] = 0x00;
            regValue[4 + 0x58] = 0x00;
            regValue[5 + 0x58] = 0x00;

            regValue[0 + 0x60] = 0x55;
            regValue[1 + 0x60] = 0xA6;
            regValue[2 + 0x60] = 0xf6;
            regValue[3 + 0x60] = 0x75;
            regValue[4 + 0x60] = 0xff;
            regValue[5 + 0x60] = 0x0f;

            regValue[0 + 0x68] = 0x00;
            regValue[1 + 0x68] = 0x0a;
            regValue[2 + 0x68] = 0x00;
            regValue[3 + 0x68] = 0x00;
            regValue[4 + 0x68] = 0x00;
            regValue[5 + 0x68] = 0x00;

            regValue[0 + 0x70] = 0x55;
            regValue[1 + 0x70] = 0xA6;
            regValue[2 + 0x70] = 0xf6;
            regValue[3 + 0x70] = 0x75;
            regValue[4 + 0x70] = 0xff;
            regValue[5 + 0x70] = 0x0f;

            regValue[0 + 0x78] = 0x00;
            regValue[1 + 0x78] = 0x0a;
            regValue[2 + 0x78] = 0x00;
            regValue[3 + 0x78] = 0x00;
            regValue[4 + 0x78] = 0x00;
            regValue[5 + 0x78] = 0x00;

            regValue[0 + 0x80] = 0x55;
            regValue[1 + 0x80] = 0xA6;
            regValue[2 + 0x80] = 0xf6;
            regValue[3 + 0x80] = 0x75;
            regValue[4 + 0x80] = 0xff;
            regValue[5 + 0x80] = 0x0f;

            regValue[0 + 0x88] = 0x00;
            regValue[1 + 0x88] = 0x0a;
            regValue[2 + 0x88] = 0x00;
            regValue[3 + 0x88] = 0x00;
            regValue[4 + 0x88] = 0x00;
            regValue[5 + 0x88] = 0x00;

            regValue[0 + 0x90] = 0x55;
            regValue[1 + 0x90] = 0xA6;
            regValue[2 + 0x90] = 0xf6;
            regValue[3 + 0x90] = 0x75;
            regValue[4 + 0x90] = 0xff;
            regValue[5 + 0x90] = 0x0f;

            regValue[0 + 0x98] = 0x00;
            regValue[1 + 0x98] = 0x06;
            // Group 0's Red, Green and Blue are the only 16-bit card values, occupying bytes
            // 0x9A–0xA1 across a row boundary.
            regValue[2 + 0x98] = (byte)((scanboard.ConstData.ChipRegisterGroups[0].Red & 0x000000FF));
            regValue[3 + 0x98] = (byte)((scanboard.ConstData.ChipRegisterGroups[0].Red >> 8 & 0x000000FF));

            regValue[4 + 0x98] = (byte)((scanboard.ConstData.ChipRegisterGroups[0].Green & 0x000000FF));
            regValue[5 + 0x98] = (byte)((scanboard.ConstData.ChipRegisterGroups[0].Green >> 8 & 0x000000FF));
            regValue[0 + 0xA0] = (byte)((scanboard.ConstData.ChipRegisterGroups[0].Blue & 0x000000FF));
            regValue[1 + 0xA0] = (byte)((scanboard.ConstData.ChipRegisterGroups[0].Blue >> 8 & 0x000000FF));
            regValue[2 + 0xA0] = 0x00;
            regValue[3 + 0xA0] = 0x00;
            regValue[4 + 0xA0] = 0x00;
            regValue[5 + 0xA0] = 0x00;

            regValue[0 + 0xA8] = 0x55;
            regValue[1 + 0xA8] = 0xA6;
            regValue[2 + 0xA8] = 0xf6;
            regValue[3 + 0xA8] = 0x75;
            regValue[4 + 0xA8] = 0xff;
            regValue[5 + 0xA8] = 0x0f;

            regValue[0 + 0xB0] = 0x00;
            regValue[1 + 0xB0] = 0x1C;

            // Only low bytes of group 1 are used: Green at 0xB2, Red at 0xB3 and Blue at 0xB5.
            regValue[2 + 0xB0] = (byte)((scanboard.ConstData.ChipRegisterGroups[1].Green & 0x000000FF));
            regValue[3 + 0xB0] = (byte)((scanboard.ConstData.ChipRegisterGroups[1].Red & 0x000000FF));
            regValue[4 + 0xB0] = 0x00;
            regValue[5 + 0xB0] = (byte)((scanboard.ConstData.ChipRegisterGroups[1].Blue & 0x000000FF));
            regValue[0 + 0xB8] = 0x00;
            regValue[1 + 0xB8] = 0x00;
            regValue[2 + 0xB8] = 0x00;
            regValue[3 + 0xB8] = 0x00;
            // From here the repeated six-byte pattern starts at byte 4 of a row and runs into the
            // next row, instead of starting at byte 0 as in the earlier rows.
            regValue[4 + 0xB8] = 0x55;
            regValue[5 + 0xB8] = 0xA6;
            regValue[0 + 0xC0] = 0xf6;
            regValue[1 + 0xC0] = 0x75;
            regValue[2 + 0xC0] = 0xff;
            regValue[3 + 0xC0] = 0x0f;

            regValue[4 + 0xC0] = 0x00;
            regValue[5 + 0xC0] = 0x08;

            regValue[0 + 0xC8] = 0x00;
            regValue[1 + 0xC8] = 0x00;
            regValue[2 + 0xC8] = 0x00;
            regValue[3 + 0xC8] = 0x00;
            regValue[4 + 0xC8] = 0x55;
            regValue[5 + 0xC8] = 0xA6;

            regValue[0 + 0xD0] = 0xf6;
            regValue[1 + 0xD0] = 0x75;
            regValue[2 + 0xD0] = 0xff;
            regValue[3 + 0xD0] = 0x0f;

            // Byte 0xD4 is 0x01 for flag 4, 0x03 for flag 2 and 0x00 for any other flag.
            if (flagIsCFD == 4)
            {
                regValue[4 + 0xD0] = 0x01;
            }
            else if (flagIsCFD == 2)
            {
                regValue[4 + 0xD0] = 0x03;
            }
            else
            {
                regValue[4 + 0xD0] = 0x00;
            }

            regValue[5 + 0xD0] = 0x08;

            regValue[0 + 0xD8] = 0x00;
            regValue[1 + 0xD8] = 0x00;
            regValue[2 + 0xD8] = 0x00;
            regValue[3 + 0xD8] = 0x00;
            regValue[4 + 0xD8] = 0x55;
            regValue[5 + 0xD8] = 0xA6;

            regValue[0 + 0xE0] = 0xf6;
            regValue[1 + 0xE0] = 0x75;
            regValue[2 + 0xE0] = 0xff;
            regValue[3 + 0xE0] = 0x0f;

            regValue[4 + 0xE0] = 0x02;
            regValue[5 + 0xE0] = 0x08;

            regValue[0 + 0xE8] = 0x00;
            regValue[1 + 0xE8] = 0x00;
            regValue[2 + 0xE8] = 0x00;
            regValue[3 + 0xE8] = 0x00;
            regValue[4 + 0xE8] = 0x55;
            regValue[5 + 0xE8] = 0xA6;

            regValue[0 + 0xF0] = 0xf6;
            regValue[1 + 0xF0] = 0x75;
            regValue[2 + 0xF0] = 0xff;
            regValue[3 + 0xF0] = 0x0f;

            regValue[4 + 0xF0] = 0x03;
            regValue[5 + 0xF0] = 0x08;

            return regValue;
        }


        public static byte[] GetOneChipRegisterBytes(RegValueGroup regValueGroup)
        {
            // Returns null for a null group. Otherwise it uses the usual 8-byte slot: Red, Green,
            // Blue and VRed, low byte first.
            if (regValueGroup == null)
            {
                return null;
            }
            byte[] GroupData = new byte[8];

            GroupData[0] = (byte)(regValueGroup.Red);
            GroupData[1] = (byte)(regValueGroup.Red >> 8);

            GroupData[2] = (byte)(regValueGroup.Green);
            GroupData[3] = (byte)(regValueGroup.Green >> 8);

            GroupData[4] = (byte)(regValueGroup.Blue);
            GroupData[5] = (byte)(regValueGroup.Blue >> 8);

            GroupData[6] = (byte)(regValueGroup.VRed);
            GroupData[7] = (byte)(regValueGroup.VRed >> 8);
            return GroupData;
        }

        public static byte[] GetSpecialGroupBytes(RegValueGroup[] regValueGroups)
        {
            // Unlike the List overload, an empty input here gives null rather than an empty array.
            if (regValueGroups == null || regValueGroups.Length == 0)
            {
                return null;
            }
            byte[] GroupData = new byte[regValueGroups.Length * 8];
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                //reg0
                GroupData[(i * 8) + 0] = (byte)((regValueGroups[i].Red & 0x000000FF));
                GroupData[(i * 8) + 1] = (byte)((regValueGroups[i].Red >> 8 & 0x000000FF));
                //reg1
                GroupData[(i * 8) + 2] = (byte)((regValueGroups[i].Green & 0x000000FF));
                GroupData[(i * 8) + 3] = (byte)((regValueGroups[i].Green >> 8 & 0x000000FF));
                //reg2
                GroupData[(i * 8) + 4] = (byte)((regValueGroups[i].Blue & 0x000000FF));
                GroupData[(i * 8) + 5] = (byte)((regValueGroups[i].Blue >> 8 & 0x000000FF));
                //g2+
                //reg 3
                GroupData[(i * 8) + 6] = (byte)((regValueGroups[i].VRed & 0x000000FF));
                GroupData[(i * 8) + 7] = (byte)((regValueGroups[i].VRed >> 8 & 0x000000FF));
            }
            return GroupData;
        }

        /// <summary>
        /// 将 ChipCommon.Model.Register 列表转为 RegValueGroup[]，
        /// Register.R→RegValueGroup.Red, G→Green, B→Blue, V→VRed。
        /// 供需要先修改 RegValueGroup 再统一序列化的场景使用。
        /// </summary>
        public static RegValueGroup[] ConvertRegistersToRegGroup(List<Model.Register> registers)
        {
            // Null or empty input gives an empty array, not null. Each field is copied one to one:
            // R to Red, G to Green, B to Blue and V to VRed.
            if (registers == null || registers.Count <= 0)
            {
                return new RegValueGroup[0];
            }
            var groups = new RegValueGroup[registers.Count];
            for (int i = 0; i < registers.Count; i++)
            {
                groups[i] = new RegValueGroup
                {
                    Red = registers[i].R,
                    Green = registers[i].G,
                    Blue = registers[i].B,
                    VRed = registers[i].V,
                };
            }
            return groups;
        }
    }
}

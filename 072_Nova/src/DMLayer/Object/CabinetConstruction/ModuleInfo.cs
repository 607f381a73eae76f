namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// One module of a cabinet.
    /// </summary>
    public class ModuleInfo
    {
        public ushort DriverChipType { get; set; }
        public ModuleGroupInfo[] ModuleGroupInfoArr { get; set; }

        /// <summary>Driver-chip sub-type of the module.</summary>
        public byte DriverTypePro { get; set; }

        /// <summary>Data groups of the module.</summary>
        public int DataGroupCount { get; set; }

        public Nova.DMLayer.Common.ModuleScanType ScanType { get; set; }
        public Nova.DMLayer.Common.ModuleDecodeType DecodeChipType { get; set; }
        public int DecodeTypePro { get; set; }

        /// <summary>Position of the module on the card's connectors (254 or -1 when not set).</summary>
        public int JXIndex { get; set; }

        /// <summary>5 for a channel-scan module.</summary>
        public byte IsChannelScan { get; set; }

        /// <summary>
        /// The module's point table as text. In a saved file, modules that share a table share a
        /// <see cref="ModuleTypeId"/> and only the first of them keeps the text.
        /// </summary>
        public string ModulePointInfoStr { get; set; } = string.Empty;

        public int ModuleTypeId { get; set; }

        /// <summary>
        /// Restores the point table of a module saved without it from the module (of <paramref name="modules"/>) of the same
        /// <see cref="ModuleTypeId"/> that kept it.
        /// </summary>
        public void FromModulePointInfoStr(ModuleInfo[] modules = null)
        {
            if (!string.IsNullOrEmpty(ModulePointInfoStr) || modules == null)
            {
                return;
            }
            foreach (var module in modules)
            {
                if (module != null && module.ModuleTypeId == ModuleTypeId && !string.IsNullOrEmpty(module.ModulePointInfoStr))
                {
                    ModulePointInfoStr = module.ModulePointInfoStr;
                    return;
                }
            }
        }

        /// <summary>
        /// The point table as text. The table is held only as text here, so this returns it as it
        /// stands (channel-scan or not).
        /// </summary>
        public string ToModulePointInfoStr(bool isChannelScan)
        {
            return ModulePointInfoStr;
        }

        /// <summary>Driver board kind of the module.</summary>
        public Nova.DMLayer.Common.ModuleScreenDriverType ScreenDriverType { get; set; }

        /// <summary>Points of the module's point table.</summary>
        public int TotalPointInTable { get; set; }

        /// <summary>Data groups of the module and the driver chips on each.</summary>
        public DataGroupDriverChipNumPair[] DataGroupDriverChipNumPairArray { get; set; }

        /// <summary>Whether the module's pixels may be edited (not a channel-scan module).</summary>
        public bool IsSupportPixEdit { get; set; }

        // Module geometry, codes and point table as the 0x02 block and the runline table use them.
        public Nova.DMLayer.Common.ModuleDataDirectionType DataDirectionType { get; set; }
        public byte[] DataGroupSequence { get; set; }
        public Nova.DMLayer.Object.Module.ModuleDriverChipVersion DriverChipVersion { get; set; }
        public int IndexVirtualColor { get; set; }
        public bool IsVirtualMode { get; set; }
        public ModulePointInfo[] ModulePointInfos { get; set; }
        public string Name { get; set; }
        public Nova.DMLayer.Common.ModuleOEPolarityType OePolarity { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public byte PixelCols { get; set; }
        public byte PixelRows { get; set; }
        public byte[] RowsCtrlByDataGroup { get; set; }
        public byte[] ScanABCDCode { get; set; }
        public byte SerialDotsNumPerColor { get; set; }
        public byte[] SerialRGBCode { get; set; }
        /// <summary>Start of each data group in the 0x02 block (bytes 0x83 on); a card read holds none.</summary>
        public byte[] StartPositionOfDataGroup { get; set; } = new byte[0];
        public byte VirtualMode { get; set; }
        public byte[] VirtualModeRGB { get; set; }

        /// <summary>Colours shifted in series on one output of the driver board (0 when not serial).</summary>
        public byte SerialColorNum { get; set; }

        /// <summary>Colour code of each driver output of the module (R, G, B, V order; 2 bits each in the chip blocks).</summary>
        public byte[] RgbCode { get; set; }

        /// <summary>Scan count of the module's TBS5312 row decoder (the module library's Tbs5312ScanNum).</summary>
        public int Tbs5312ScanNum { get; set; }
    }
}

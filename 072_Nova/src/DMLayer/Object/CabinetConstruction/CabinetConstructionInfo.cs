namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// How a cabinet is built from modules.
    /// </summary>
    public class CabinetConstructionInfo
    {
        public ModuleInfo[] ModuleInfos { get; set; }

        /// <summary>File information of the cabinet file (name, state, report, folder...).</summary>
        [Newtonsoft.Json.JsonProperty("filePropertySet")]
        public CabinetPropertySet.CabinetFilePropertySet FilePropertySet { get; set; } = new CabinetPropertySet.CabinetFilePropertySet();

        /// <summary>Physical properties of the cabinet (pixels, pitch).</summary>
        public CabinetPropertySet.CabinetPhysicalPropertySet PropertySet { get; set; } = new CabinetPropertySet.CabinetPhysicalPropertySet();

        /// <summary>Cabinet size in pixels.</summary>
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>Brightness of the cabinet (nit).</summary>
        public int Luminance { get; set; }

        /// <summary>Highest frame rate the cabinet runs at.</summary>
        public float VsFreMax { get; set; }

        /// <summary>Driver chip of the cabinet's modules (chip code) and its sub-type.</summary>
        public int ModuleDriverChipType { get; set; }
        public byte ModuleDriverTypePro { get; set; }

        /// <summary>
        /// The cabinet's summary: file information, driver chip, the first module's decoding and
        /// scan, and the pixel size.
        /// </summary>
        public CabinetPropertySet.CabinetBasePropertySet GetBasePropertySet()
        {
            var file = FilePropertySet ?? new CabinetPropertySet.CabinetFilePropertySet();
            var first = ModuleInfos != null && ModuleInfos.Length > 0 ? ModuleInfos[0] : null;
            return new CabinetPropertySet.CabinetBasePropertySet
            {
                Name = file.Name,
                ModifiedTime = file.ModifiedTime,
                Model = file.Model,
                Status = file.Status,
                NewState = file.NewState,
                AmendmentNum = file.AmendmentNum,
                DriverChipType = (Nova.DMLayer.Common.ModuleChipType)ModuleDriverChipType,
                DriverTypePro = ModuleDriverTypePro,
                DecType = first?.DecodeChipType ?? default(Nova.DMLayer.Common.ModuleDecodeType),
                DecodeTypePro = first?.DecodeTypePro ?? 0,
                ScanType = first?.ScanType ?? default(Nova.DMLayer.Common.ModuleScanType),
                WidthPixel = PropertySet?.WidthPixel ?? Width,
                HeightPixel = PropertySet?.HeightPixel ?? Height,
            };
        }
    

        /// <summary>
        /// Whether the cabinet is set up enough to be checked on a card; <paramref name="codeindex"/>
        /// says what is missing: 0 no modules, 1 a module without data groups, 2 a data group not
        /// placed in the cabinet.
        /// </summary>
        public bool CheckIsExistCabinet(out int codeindex)
        {
            codeindex = 0;
            if (ModuleInfos == null || ModuleInfos.Length == 0)
            {
                return false;
            }
            foreach (var module in ModuleInfos)
            {
                if (module?.ModuleGroupInfoArr == null || module.ModuleGroupInfoArr.Length == 0)
                {
                    codeindex = 1;
                    return false;
                }
                foreach (var group in module.ModuleGroupInfoArr)
                {
                    if (group == null || group.DataGroupInCabinet < 0)
                    {
                        codeindex = 2;
                        return false;
                    }
                }
            }
            codeindex = -1;
            return true;
        }

        /// <summary>Scan lines of the cabinet's modules.</summary>
        public int ModuleScanType { get; set; }

        /// <summary>Decoder chip of the cabinet's modules (chip code) and its group kind.</summary>
        public int ModuleDecodeChipType { get; set; }
        public byte ModuleDecodeTypePro { get; set; }

        public bool IsLargePayLoad { get; set; }
        public int LogicalDataGroupCount { get; set; }
        public byte ModuleOePolarity { get; set; }
        public int ModuleScreenDriverType { get; set; }
        public int PhysicalDataGroupCount { get; set; }
        public int RealDataGroupCount { get; set; }

        /// <summary>
        /// Points shifted per scan line on the busiest data group of the cabinet: each module gives
        /// every one of its data groups its point table shared over its groups
        /// (TotalPointInTable / DataGroupCount); the modules placed on the same cabinet data group add up.
        /// </summary>
        public int GetMaxSumOfScanPointInGroup()
        {
            var sums = new System.Collections.Generic.Dictionary<int, int>();
            foreach (var module in ModuleInfos ?? new ModuleInfo[0])
            {
                if (module?.ModuleGroupInfoArr == null)
                {
                    continue;
                }
                int groups = module.DataGroupCount > 0 ? module.DataGroupCount : System.Math.Max(1, module.ModuleGroupInfoArr.Length);
                int points = module.TotalPointInTable / groups;
                foreach (var group in module.ModuleGroupInfoArr)
                {
                    if (group == null || group.DataGroupInCabinet < 0)
                    {
                        continue;
                    }
                    sums.TryGetValue(group.DataGroupInCabinet, out int sum);
                    sums[group.DataGroupInCabinet] = sum + points;
                }
            }
            int max = 0;
            foreach (int sum in sums.Values)
            {
                max = System.Math.Max(max, sum);
            }
            return max;
        }
    }
}

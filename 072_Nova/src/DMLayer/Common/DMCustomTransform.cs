namespace Nova.DMLayer.Common
{
    /// <summary>Data-group conversions of the cabinet construction (028 RunLineDataCalculateOperate).</summary>
    public static class DMCustomTransform
    {
        /// <summary>
        /// The logical data groups of a fourth-generation run-line table for the physical groups
        /// of a cabinet: a double-drive board drives its groups in pairs, so an odd count is
        /// rounded up to the next even one; every other driver board has one logical group per
        /// physical group. At least 1. The chip type does not change the count.
        /// </summary>
        public static int RealDataGroupToLogicalFourthGeneration(int physicalDataGroupCount, int moduleScreenDriverType, int moduleDriverChipType)
        {
            int logical = physicalDataGroupCount < 1 ? 1 : physicalDataGroupCount;
            if ((ModuleScreenDriverType)moduleScreenDriverType == ModuleScreenDriverType.Doubledrive && logical % 2 != 0)
            {
                logical++;
            }
            return logical;
        }
    }
}

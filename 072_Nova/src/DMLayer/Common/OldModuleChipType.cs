namespace Nova.DMLayer.Common
{
    /// <summary>
    /// Driver chips of the old (pre-catalogue) numbering, used to name a chip the catalogue does
    /// not list. The old codes are not part of this repository, so no chip is named here and such
    /// a chip gets no name.
    /// </summary>
    public enum OldModuleChipType
    {
    }
}

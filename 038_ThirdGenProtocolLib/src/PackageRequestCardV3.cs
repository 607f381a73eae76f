namespace ThirdGenProtocolLib
{
    /// <summary>
    /// A PackageRequestV3 for a plug-in (multi-card) cabinet: SubCardID picks the sub-card,
    /// 255 reaches every sub-card.
    /// </summary>
    public class PackageRequestCardV3 : PackageRequestV3
    {
        public int SubCardID { get; set; }
    }
}

/*
 * Naming-rule field kinds, each with an explicit integer from 0 to 14, so a stored code always
 * maps to the same field.
 */
namespace SelnoTor.LibManage.Models
{
    //命名规则分类
    public enum NcpNameRuleItemType:int
    {
        Manufacturer = 0,
        CabinetName = 1,
        CabinetSize = 2,
        ResolutionRatio = 3,
        ClientOrderNo = 4,
        RevisionNo = 5,
        DriverIC = 6,
        ScanCount = 7,
        ViewRefreshRate = 8,
        GrayScale = 9,
        MaxFrameRate = 10,
        PeakBrightness = 11,
        ExportNcpDate = 12,
        ExportNcpAuthor = 13,
        ExportSoftwareVer = 14,
    }

}

/*
 * Cast from the card's scan-type byte; Static is 0 and One is 1.
 */
namespace Nova.DMLayer.Common
{
    public enum ModuleScanType
    {
        Static = 0,
        One
    }
}

/*
 * Numbered from Positive at 0; LeftToRight is 1 and TopToDown is 2.
 */
namespace Nova.DMLayer.Common
{
    public enum ModuleDataDirectionType
    {
        Positive = 0,
        LeftToRight,
        TopToDown
    }
}

/*
 * Two values: Lowvalid is 0 and Positive is 1.
 */
namespace Nova.DMLayer.Common
{
    public enum ModuleOEPolarityType
    {
        Lowvalid = 0,
        Positive
    }
}

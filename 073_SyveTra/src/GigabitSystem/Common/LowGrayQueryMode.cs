/*
 * Two lookup modes of low-gray compensation, numbered 0 and 1.
 */
namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Low-gray compensation lookup.</summary>
    public enum LowGrayQueryMode
    {
        LGQM_WhiteLow = 0,
        LowGrayNotQuery = 1,
    }
}

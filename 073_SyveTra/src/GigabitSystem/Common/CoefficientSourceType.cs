namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Where calibration coefficients come from.</summary>
    public enum CoefficientSourceType
    {
        CST_Configfile = 0,
        Module = 1,
    }
}

namespace Nova.Lct.Framework.Common
{
    /// <summary>What an asynchronous device monitors: nothing, its monitoring card (HW) or smart modules.</summary>
    public enum EnumMonitoringType
    {
        None = 0,
        HW = 1,
        Smart = 2
    }
}

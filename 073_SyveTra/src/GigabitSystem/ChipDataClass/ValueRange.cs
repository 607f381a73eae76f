namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>One parameter's limits in the LS range table (SDKRange).</summary>
    public struct ValueRange
    {
        public decimal Min;
        public decimal Max;

        public ValueRange(decimal min, decimal max)
        {
            Min = min;
            Max = max;
        }
    }
}

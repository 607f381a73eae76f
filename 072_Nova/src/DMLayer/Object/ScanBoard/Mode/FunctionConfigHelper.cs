namespace Nova.DMLayer.Object.ScanBoard.Mode
{
    /// <summary>
    /// The function configuration in force for the card being set up.
    /// </summary>
    public static class FunctionConfigHelper
    {
        public static ControlParam ControlParam { get; set; } = new ControlParam();
    }
}

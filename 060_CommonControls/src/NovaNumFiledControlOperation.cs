namespace Common.Controls
{
    /// <summary>
    /// Changes a chip view's number field from code (capability classes narrowing a range or
    /// switching a field off); a null field (not found in the view) is left alone.
    /// </summary>
    public static class NovaNumFiledControlOperation
    {
        public static void SetControlMaxValue(this NovaNumberField control, decimal maxValue)
        {
            if (control != null)
            {
                control.MaxValue = maxValue;
            }
        }

        public static void SetControlMinValue(NovaNumberField control, decimal minValue)
        {
            if (control != null)
            {
                control.MinValue = minValue;
            }
        }

        public static void SetControlEnableValue(this NovaNumberField control, bool isEnabled)
        {
            if (control != null)
            {
                control.IsEnabled = isEnabled;
            }
        }
    }
}

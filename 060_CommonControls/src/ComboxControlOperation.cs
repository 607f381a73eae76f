using Nova.SampleFrameWork.UI.Wpf.Controls;

namespace Common.Controls
{
    /// <summary>
    /// Changes a chip view's combo box from code (capability classes switching a choice off while
    /// another setting fixes it), as NovaNumFiledControlOperation does for number fields; a null
    /// box (not found in the view) is left alone.
    /// </summary>
    public static class ComboxControlOperation
    {
        public static void SetControlEnableValue(this NovaComboBox control, bool isEnabled)
        {
            if (control != null)
            {
                control.IsEnabled = isEnabled;
            }
        }
    }
}

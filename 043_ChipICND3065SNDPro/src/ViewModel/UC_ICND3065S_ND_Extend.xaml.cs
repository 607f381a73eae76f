/*
 * Code-behind for a WPF user control that gives it a new view model as its data context and sets
 * the shared ConstValue.Instance.IsEditing flag while a slider is dragged. When a drag ends, the
 * flag is cleared and the slider's value is set again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Chip_ICND3065S_ND_Pro.ExtendProperties;
using System.Windows.Controls.Primitives;
using Common.Params;
using Common.Controls;

namespace Chip_ICND3065S_ND_Pro.ViewModel
{
    /// <summary>
    /// UC_ICND3065S_ND_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ICND3065S_ND_Extend
    {
        public UC_ICND3065S_ND_Extend()
        {
            InitializeComponent();

            this.DataContext = new UC_ICND3065S_ND_ExtendViewModel();
        }

        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            ConstValue.Instance.IsEditing = true;
        }

        private void Slider_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (sender is Slider)
            {
                Slider current = sender as Slider;
                int value = Convert.ToInt32(current.Value);
                // Move to a value other than the rounded one, so that setting it back forces a
                // real change. For example, with Minimum 0 and value 0 it goes to Maximum first.
                current.Value = value == current.Minimum ? (double)current.Maximum : (double)current.Minimum;
                // Cleared before the final assignment, so the restored value is set while
                // IsEditing is false.
                ConstValue.Instance.IsEditing = false;
                current.Value = value;
            }
            else
            {
                ConstValue.Instance.IsEditing = false;
            }

        }
    }
}

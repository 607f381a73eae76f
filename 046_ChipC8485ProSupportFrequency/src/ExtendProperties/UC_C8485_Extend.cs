using System.Windows.Controls;

namespace Chip_C8485_Pro.ExtendProperties
{
    /// <summary>
    /// The C8485 register view (RegisterModel.UC_Resister, [ChipChild] of the capability), as 013's
    /// UC_DP3378S_Extend: its view model is the DataContext the plug-in class hands each register to.
    /// The view's XAML is not in this repository, so it shows no controls.
    /// </summary>
    public class UC_C8485_Extend : UserControl
    {
        public UC_C8485_Extend()
        {
            this.DataContext = new UC_C8485_ExtendViewModel();
        }
    }
}

using System.Windows.Controls;

namespace Chip_DP3375S_Pro.ViewModel
{
    /// <summary>
    /// The DP3375S register view (RegisterModel.UC_Resister), following the DP sibling 013
    /// (UC_DP3378S_Extend): its view model is the DataContext the plug-in class clears. The view's
    /// XAML is not in this repository, so it shows no controls.
    /// </summary>
    public class UC_DP3375S_Extend : UserControl
    {
        public UC_DP3375S_Extend()
        {
            this.DataContext = new UC_DP3375S_ExtendViewModel();
        }
    }
}

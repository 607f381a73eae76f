using System.Windows.Controls;
using Nova.SelnoTor.Plugins.ChipCommon.MVVM;

namespace Chip_DP3378S_Pro.ExtendUI
{
    /// <summary>
    /// The DP3378S register view (RegisterModel.UC_Resister, [ChipChild] of the capability): its view
    /// model is the DataContext the plug-in class hands each register to. The view's XAML is not in
    /// this repository, so it shows no controls.
    /// </summary>
    public class UC_DP3378S_Extend : UserControl
    {
        public UC_DP3378S_Extend()
        {
            this.DataContext = new UC_DP3378S_ExtendViewModel();
        }
    }
}

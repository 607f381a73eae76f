/*
 * Code-behind for a WPF user control that loads its XAML layout first, then sets a fresh
 * UC_MBI5253_ND_ExtendViewModel as DataContext, so each instance binds to its own view model.
 */
using System.Windows.Controls;
using Chip_MBI5253_ND_Pro.ViewModel;

namespace Chip_MBI5253_ND_Pro
{
    /// <summary>
    /// N代6.25升级版板卡调节界面,副驱层
    /// </summary>
    public partial class UC_MBI5253_NDDrive : UserControl
    {
        /// <summary>
        /// N代6.25升级版板卡调节界面
        /// </summary>
        public UC_MBI5253_NDDrive()
        {
            this.InitializeComponent();
            this.DataContext = new UC_MBI5253_ND_ExtendViewModel();
        }
    }
}

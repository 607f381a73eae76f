/*
 * WPF user control that loads its XAML layout and binds it to a new UC_HX8066_ExtendViewModel.
 */
using System.Windows.Controls;

namespace Chip_HX8066_Pro.ViewModel
{
    /// <summary>
    /// UC_HX8066_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_HX8066_Extend : UserControl
    {
        public UC_HX8066_Extend()
        {
            InitializeComponent();
            // Each control instance creates its own view model object as its data context.
            DataContext = new UC_HX8066_ExtendViewModel();
        }
    }
}

/*
 * Code-behind for a WPF user control that loads its XAML layout and binds it to a new view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace Chip_SM16380SK_Pro.ExtendUI
{
    /// <summary>
    /// UC_SM16380SK_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_SM16380SK_Extend : UserControl
    {
        public UC_SM16380SK_Extend()
        {
            this.InitializeComponent();

            // Each control instance gets its own view model, which child elements inherit as their
            // binding source.
            this.DataContext = new UC_SM16380SK_ExtendViewModel();
        }
    }
}

/*
 * Code-behind for a WPF user control; it loads its XAML and sets a new UC_XM18160G_ExtendViewModel
 * as its DataContext for bindings.
 */
using Chip_XM18160G_Pro.ExtendProperties;
using System.Windows;
using System.Windows.Controls;

namespace Chip_XM18160G_Pro.ViewModel
{
    /// <summary>
    /// UC_XM18160G_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_XM18160G_Extend : UserControl
    {
        public UC_XM18160G_Extend()
        {
            InitializeComponent();
            this.DataContext = new UC_XM18160G_ExtendViewModel();
        }
    }
}

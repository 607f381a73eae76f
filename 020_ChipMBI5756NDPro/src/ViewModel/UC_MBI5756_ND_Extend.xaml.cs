/*
 * A WPF user control whose constructor loads its XAML, then sets a new
 * UC_MBI5756_ND_ExtendViewModel as DataContext so its bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;
using Nova.SampleFrameWork.UI.Wpf;

namespace Chip_MBI5756_ND_Pro.ViewModel
{
    /// <summary>
    /// UC_MBI5756_ND_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MBI5756_ND_Extend : UserControl
    {
        public UC_MBI5756_ND_Extend()
        {
            InitializeComponent();
            DataContext = new UC_MBI5756_ND_ExtendViewModel();

        }
    }
}

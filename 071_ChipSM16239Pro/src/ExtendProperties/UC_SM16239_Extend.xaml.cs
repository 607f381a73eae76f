/*
 * WPF user control that loads its XAML layout and binds it to a new UC_SM16239_ExtendViewModel,
 * which its bindings then read from.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common.Controls;
using Nova.SampleFrameWork.Utilities;
using Nova.SelnoTor.Plugins;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Microsoft.Win32;
using Chip_SM16239_Pro.ExtendProperties.Model;
using LangStrResource;

namespace Chip_SM16239_Pro.ExtendProperties
{
    /// <summary>
    /// UC_SM16239_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_SM16239_Extend : UserControl
    {
        public UC_SM16239_Extend()
        {
            // Builds the elements declared in the XAML; it must run before anything uses them.
            InitializeComponent();
            // Each control instance gets its own view model, and bindings in the XAML resolve
            // against it from here on.
            DataContext = new UC_SM16239_ExtendViewModel();
        }
    }
}

/*
 * Hosts the ICND1088 extended-properties panel and, after building the XAML, binds a new
 * UC_ICND1088_ExtendViewModel as its DataContext, so each control instance gets its own view
 * model.
 */
using ChipCommon;
using Common.Controls;
using Common.Log;
using System.Windows;
using System.Windows.Controls;

namespace Chip_ICND1088_Pro.ViewModel
{
    /// <summary>
    /// UC_ICND1088_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ICND1088_Extend : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 初始化一个新的 <see cref="System.Windows.Controls.UserControl"/> 类的实例。
        /// </summary>
        public UC_ICND1088_Extend()
        {
            InitializeComponent();
            this.DataContext = new ExtendProperties.UC_ICND1088_ExtendViewModel();
        }
    }
}

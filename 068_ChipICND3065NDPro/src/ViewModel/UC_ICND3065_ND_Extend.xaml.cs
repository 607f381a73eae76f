/*
 * Hosts the ICND3065_ND extend controls, binding them to a new UC_ICND3065_ND_ExtendViewModel as
 * soon as the control is constructed.
 */
using System.Windows.Controls;
using Chip_ICND3065_ND_Pro.ExtendProperties;

namespace Chip_ICND3065_ND_Pro.ViewModel
{
    /// <summary>
    /// UC_ICND3065_ND_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ICND3065_ND_Extend : UserControl
    {
        public UC_ICND3065_ND_Extend()
        {
            InitializeComponent();
            this.DataContext = new UC_ICND3065_ND_ExtendViewModel();
        }
    }
}

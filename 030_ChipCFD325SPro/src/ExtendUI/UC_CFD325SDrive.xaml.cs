/*
 * WPF user control that loads its XAML layout and binds it to a new extension view model.
 */
using System.Windows.Controls;

namespace Chip_CFD325S_Pro.ExtendUI
{
    /// <summary>
    /// UC_CFD325SDrive.xaml 的交互逻辑
    /// </summary>
    public partial class UC_CFD325SDrive : UserControl
    {
        public UC_CFD325SDrive()
        {
            InitializeComponent();        
            // Each control instance gets its own view model.
            this.DataContext = new UC_CFD325S_ExtendViewModel();            
        }      
    }
}

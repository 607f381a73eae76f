/*
 * WPF user control that loads its XAML layout and binds it to a new view model.
 */
namespace Chip_CFD656A_Pro.ExtendUI
{
    /// <summary>
    /// Interaction logic for UC_CFD656ADrive.xaml
    /// </summary>
    public partial class UC_CFD656ADrive : System.Windows.Controls.UserControl
    {
        public UC_CFD656ADrive()
        {
            this.InitializeComponent();
            // Each control instance gets its own view model, so separate copies never share bound
            // state.
            this.DataContext = new UC_CFD656A_ExtendViewModel(); //在代码中设置DataContext
        }
    }
}

using System.Windows.Forms;

namespace Nova.Control.ModuleCabinetControl
{
    /// <summary>A text box for a whole number: only digits and control keys are typed in.</summary>
    public class NumTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}

using System.Windows.Forms;

namespace Nova.Control
{
    /// <summary>
    /// A text box for a number with a fraction: digits, one decimal point and control keys are typed
    /// in; Enter raises EnterKeyDownEvent (the panels take the value then).
    /// </summary>
    public class FloatNumberTextbox : TextBox
    {
        /// <summary>Enter was pressed in the box.</summary>
        public event KeyEventHandler EnterKeyDownEvent;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            bool point = e.KeyChar == '.' && !Text.Contains(".");
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !point)
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                EnterKeyDownEvent?.Invoke(this, e);
            }
        }
    }
}

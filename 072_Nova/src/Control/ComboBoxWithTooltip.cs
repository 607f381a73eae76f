using System.Windows.Forms;

namespace Nova.Control
{
    /// <summary>
    /// Combo box that shows the full text of the selected item as a tool tip, for items wider
    /// than the box.
    /// </summary>
    public class ComboBoxWithTooltip : ComboBox
    {
        private readonly ToolTip _toolTip = new ToolTip();

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            _toolTip.SetToolTip(this, SelectedItem != null ? GetItemText(SelectedItem) : string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

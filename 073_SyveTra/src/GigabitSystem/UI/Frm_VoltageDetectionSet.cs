using System.Windows.Forms;
using Nova.GigabitController;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Voltage detection settings: lists the sending cards of the device service in the context,
    /// the selected port marked, whose receiving cards report their supply voltage.
    /// </summary>
    public class Frm_VoltageDetectionSet : SenderListForm
    {
        private readonly VoltageDetectionContext _context;

        public Frm_VoltageDetectionSet(VoltageDetectionContext context)
            : base("Voltage detection", null)
        {
            _context = context;
        }

        protected override void OnLoadJob()
        {
            FillSenderList(_context == null ? null : _context.ServerProxy);
            if (_context != null && !string.IsNullOrEmpty(_context.SelectedPortName))
            {
                foreach (DataGridViewRow row in GridSenders.Rows)
                {
                    row.Selected = Equals(row.Cells[0].Value, _context.SelectedPortName);
                }
            }
        }
    }
}

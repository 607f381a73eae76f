using System.Windows.Forms;
using Nova.GigabitController;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Black field debugging: lists the sending cards of the device service in the context, the
    /// selected port marked, whose screens are debugged on a black field.
    /// </summary>
    public class Frm_BlackFieldDebug : SenderListForm
    {
        private readonly VoltageDetectionContext _context;

        public Frm_BlackFieldDebug(VoltageDetectionContext context)
            : base("Black field", null)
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

/*
 * Configures the shared LS auto-set home step for this chip type by assigning the matching chip
 * type and chip info.
 */
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_LS9025AutoSetStepHome :UC_LSAutoSetStepHome
    {
        public UC_LS9025AutoSetStepHome()
        {
            InitializeComponent();
            this.SelectChipType = new ChipType(ChipType.CHIPLS9025, false);
            this._chipInfo   = new ChipLS9025Info();
        }
    }
}

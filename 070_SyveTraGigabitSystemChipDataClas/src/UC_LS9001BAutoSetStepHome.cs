/*
 * Configures the base auto-set home step for this chip by giving it chip type 508 and a
 * ChipLS9001BInfo object as its chip information.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_LS9001BAutoSetStepHome : UC_LSAutoSetStepHome
    {

        public UC_LS9001BAutoSetStepHome()
        {
            InitializeComponent();
            SelectChipType = new ChipType(508, false);
            _chipInfo = new ChipLS9001BInfo();
        }
    }
}

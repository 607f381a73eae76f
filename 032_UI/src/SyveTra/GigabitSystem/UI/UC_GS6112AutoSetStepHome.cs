/*
 * Provides the GS6112 version of the auto-set home step: it is exported through MEF as a
 * UC_AutoSetStepHomeBase, reports CHIP_GS6112, and takes its PWM flag and channel-removal rule
 * from one ChipGS6112Info created in the constructor.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    [Export(typeof(UC_AutoSetStepHomeBase))]
    public partial class UC_GS6112AutoSetStepHome : UC_AutoSetStepHomeBase
    {
        private ChipGS6112Info _chipGS6112Info;

        public override ChipType SelectChipType
        {
            get
            {
                return ChipType.CHIP_GS6112;
            }
        }

        public UC_GS6112AutoSetStepHome()
        {
            InitializeComponent();
            _chipGS6112Info = new ChipGS6112Info();
            IsPWMChip = _chipGS6112Info.IsPWMChip;
        }

        public override void RemoveChannel()
        {
            GetMinimumLaw(_chipGS6112Info);
        }
    }
}

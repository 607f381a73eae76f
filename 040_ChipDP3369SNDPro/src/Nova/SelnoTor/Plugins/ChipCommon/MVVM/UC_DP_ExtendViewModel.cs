using System.Collections.Generic;
using GalaSoft.MvvmLight;
using ProtocalLibComomon;

namespace Nova.SelnoTor.Plugins.ChipCommon.MVVM
{
    /// <summary>
    /// Base of a DP chip's extend view model, with the members the DP3369S_ND view model overrides
    /// and uses, as the DP sibling 013's view model (UC_DP3378S_ExtendViewModel) holds them: the
    /// native gain call, the bad-point IC parameters sent to the card, the packages list they reuse
    /// and the failure-LED elimination switch.
    /// </summary>
    public abstract class UC_DP_ExtendViewModel : ViewModelBase
    {
        /// <summary>Packages of the last send, reused between calls.</summary>
        protected List<IPackage> listPackage;

        private bool _failureLEDEliminationEn;

        /// <summary>Failure-LED elimination on: the bad-point packets carry it.</summary>
        public bool FailureLEDEliminationEn
        {
            get => _failureLEDEliminationEn;
            set
            {
                if (value != _failureLEDEliminationEn)
                {
                    _failureLEDEliminationEn = value;
                    RaisePropertyChanged(nameof(FailureLEDEliminationEn));
                }
            }
        }

        /// <summary>The chip's gain registers 08 and 0F for a current gain and inflection level (the chip maker's native call).</summary>
        public abstract void CallDllToReg(ref int reg08, ref int reg0f, double gaincacl, byte inflectPointLevel);

        /// <summary>Sends the selected chip's bad-point IC parameters to the card.</summary>
        public abstract void SendBadPointICparam();
    }
}

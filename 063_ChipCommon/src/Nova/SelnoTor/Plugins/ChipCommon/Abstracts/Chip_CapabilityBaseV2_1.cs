namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of the capabilities of the V2.1 frame-rate framework (ChipAbstract2 chips): besides
    /// the steps of Chip_CapabilityBase it shows the card's CBB decode timings (blank time, end
    /// of the row control signal and of the row change point), read from and written to the card.
    /// </summary>
    public abstract class Chip_CapabilityBaseV2_1 : Chip_CapabilityBase
    {
        public virtual int BlankTime
        {
            get => _receiverCard?.ConstData?.DecodeParamCBB?.BlankTime ?? 0;
            set
            {
                if (_receiverCard?.ConstData?.DecodeParamCBB == null || _receiverCard.ConstData.DecodeParamCBB.BlankTime == value)
                {
                    return;
                }
                _receiverCard.ConstData.DecodeParamCBB.BlankTime = value;
                RaisePropertyChanged(nameof(BlankTime));
                UpdateCapability();
            }
        }

        public virtual int RowCtrlEndCbb
        {
            get => _receiverCard?.ConstData?.DecodeParamCBB?.RowCtrlEnd ?? 0;
            set
            {
                if (_receiverCard?.ConstData?.DecodeParamCBB == null || _receiverCard.ConstData.DecodeParamCBB.RowCtrlEnd == value)
                {
                    return;
                }
                _receiverCard.ConstData.DecodeParamCBB.RowCtrlEnd = value;
                RaisePropertyChanged(nameof(RowCtrlEndCbb));
            }
        }

        public virtual int RowChangPointEndLabCbb
        {
            get => _receiverCard?.ConstData?.DecodeParamCBB?.RowChangPointEndLabCbb ?? 0;
            set
            {
                if (_receiverCard?.ConstData?.DecodeParamCBB == null || _receiverCard.ConstData.DecodeParamCBB.RowChangPointEndLabCbb == value)
                {
                    return;
                }
                _receiverCard.ConstData.DecodeParamCBB.RowChangPointEndLabCbb = value;
                RaisePropertyChanged(nameof(RowChangPointEndLabCbb));
            }
        }
    
        /// <summary>Blanking start time of the CBB decode, in base-clock units (DecodeParamCBB.BalnkStartTimecbb).</summary>
        public virtual int BalnkStartTimecbb
        {
            get => _receiverCard?.ConstData?.DecodeParamCBB?.BalnkStartTimecbb ?? 0;
            set
            {
                if (_receiverCard?.ConstData?.DecodeParamCBB == null || _receiverCard.ConstData.DecodeParamCBB.BalnkStartTimecbb == value)
                {
                    return;
                }
                _receiverCard.ConstData.DecodeParamCBB.BalnkStartTimecbb = value;
                RaisePropertyChanged(nameof(BalnkStartTimecbb));
            }
        }

        /// <summary>Whether a drop-down list's items are missing or empty (the capability then stops its step).</summary>
        protected static bool IsItemSourceNullOrEmpty(System.Collections.IEnumerable itemSource)
        {
            if (itemSource == null) return true;
            var e = itemSource.GetEnumerator();
            return !e.MoveNext();
        }

        /// <summary>The chosen DCLK divider written into the card (CapabilityParam.DclkUnitCycle), as 067's capability does.</summary>
        protected virtual void SaveDclkFreq()
        {
            if (DclkClock == null || _receiverCard?.ConstData?.CapabilityParam == null)
            {
                return;
            }
            _receiverCard.ConstData.CapabilityParam.DclkUnitCycle = (uint)DclkClock.Key;
        }
}
}

/*
 * Adapts the generic chip plugin to the CFD325S chip. It patches outgoing receiver-card parameter
 * buffers, builds the display, power-on and bad-point packet sets, and hooks the smart-setting
 * steps. It works on one receiver card taken from CommonConstValue at construction. Each override
 * calls the base implementation first and then applies chip-specific helpers from Utils, so the
 * chip values overwrite the base ones. The Clear* overrides drop the card and view-model
 * references during teardown.
 */
namespace Chip_CFD325S_Pro.SupportFrequency
{
    using ChipCommon.Attributes;
    using Common.SmartSetting;
    using Common.SmartSetting.CommonData;
    using Nova.DMLayer.Object;
    using Nova.DMLayer.Object.ScanBoard;
    using Nova.SampleFrameWork.Common;
    using Nova.SILayer.HardwareWrapper;
    using System.Xml.Serialization;
    using ChipCommon.Interfaces;
    using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
    using Common.Public.Enums;
    using ChipCommon.Model;


    /// <summary>
    /// The UI and capability-update types are named here by "assembly,type" strings instead of
    /// being referenced directly.
    /// </summary>
    [ChipPluginAttribute("CFD325S", "1", true, "1.0.0.1", "222222",
        MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
        AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2",
        UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp",
        VsFreqVersion = FreVerionEnum.V3)]
    public class Chip_CFD325S : ChipAbstract2<Chip_CFD325S_Capability>, ICommunication2, ICommonCbbInterface
    {
        /// <summary>
        /// Receiver card that every patch and hook method reads; ClearReferences sets it to null,
        /// so it can only be used before teardown.
        /// </summary>
        private ReceiverCard _receiverCard = default(ReceiverCard);

        #region 芯片配置数据

        public override float VsFreqVersion => 2f;

        public Chip_CFD325S() : base()
        {
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        }

        protected override void ClearReferences()
        {
            _receiverCard = null;
            base.ClearReferences();
        }

        protected override void ClearCardParamReferences()
        {
            // Only entries of the CFD325S capability type are cleared here; entries of any other
            // type are left to the base method.
            foreach (var param in CardParam)
            {
                if (param is Chip_CFD325S_Capability chip325sParam)
                {
                    chip325sParam.ClearReferences();
                }
            }
            base.ClearCardParamReferences();
        }

        protected override void ClearRegisterVMReferences()
        {
            // The null-conditional count skips the loop when Register is null or empty, and only
            // controls whose DataContext is the CFD325S extend view model are cleared.
            if (Register?.Count > 0)
            {
                foreach (var item in Register)
                {
                    if (item.UC_Resister?.DataContext is Chip_CFD325S_Pro.ExtendUI.UC_CFD325S_ExtendViewModel vm)
                    {
                        vm.ClearReferences();
                    }
                }
            }
            base.ClearRegisterVMReferences();
        }

        /// <summary>
        /// 02-02数据的替代处理
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isSmartMode"></param>
        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // Buffers that are null or shorter than 512 bytes are left untouched, which also keeps
            // the writes at indexes 425 and 473 in range.
            if (null == data || data.Length < 512)
            {
                return;
            }
            // The base replacement runs first, so the two chip-specific bytes written next
            // overwrite whatever it put at those indexes.
            base.IReplace02Address(ref data, isSmartMode);
            // LI_DATA_MODE(0x1A5)   AE_MODE(bit7=0, 0x1D9)
            data[425] = (byte)(Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(_receiverCard, Utils.RegisterMapper.EnableOpenProtection) == 1 ? 0x5A : 0x54); // 如启用则是新模式90，如果没启用则是旧模式84
            // bit7 = 0
            data[473] = (byte)(data[473] & 0x7F); // 读取原始值，清除 bit 7，然后赋值
        }

        /// <summary>
        /// 04-BB800数据的替换处理
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isSmartMode"></param>
        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Null or short buffers, under 1024 bytes, return before either the base or the
            // chip-specific processing runs.
            if (null == data || data.Length < 1024)
            {
                return;
            }
            // 基类的处理
            base.IReplacecbbAddress(data, isSmartMode);

            // 具体芯片处理
            Utils.PackageBuilder.IReplacecbbData(data, _receiverCard);
        }

        /// <summary>
        /// BB3000（Bad Point）字符转换，读取色坐标文件，转换为相应的寄存器值
        /// </summary>
        /// <param name="isSmartMode"></param>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // Each of the three buffers comes from its own ScanboardCbbData call and is then
            // patched by IReplacecbbAddress; only the power-on buffer also gets SetLatPowerParams.
            _receiverCard.Scanboard02Info.SendDataDisplay = ScanBoardAccessor.ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay, isSmartMode);
            _receiverCard.Scanboard02Info.SendDataPowerOn = ScanBoardAccessor.ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataPowerOn, isSmartMode);
            Utils.PackageBuilder.SetLatPowerParams(_receiverCard.Scanboard02Info.SendDataPowerOn, _receiverCard);

            _receiverCard.Scanboard02Info.SendDataBadPoint = ScanBoardAccessor.ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataBadPoint, isSmartMode);

            // 设置 ChipRegisterLatPower
            _receiverCard.ConstData.ChipRegisterLatPower = ChipCommon.Helper.WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);

            // 设置 ChipRegisterBadPoint (确保在 SendDataBadPoint 之后设置)
            _receiverCard.ConstData.ChipRegisterBadPoint = Utils.PackageBuilder.SetBadPointRegisters(_receiverCard);
        }

        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // A base failure returns false without running the chip-specific fill.
            if (!base.FilledModuleInfoToScanBoardProperty())
            {
                return false;
            }
            return Utils.SmartSetting.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }

        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // The base result is ignored, and true is reported once the chip helper has run on the
            // stored card.
            base.UpdateScanBoardParamAfterScanSetting(param);
            Utils.SmartSetting.UpdateScanBoardParamAfterScanSetting(_receiverCard);
            return true;
        }

        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            // Same pattern as the scan-setting step: base step, then the chip helper, then true.
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            Utils.SmartSetting.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
            return true;
        }

        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            base.UpdateScanParamBeforeReturnScanSetting(card);
            Utils.SmartSetting.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }


        public override bool IsSupportScanType(AutoSetStepParam param)
        {
            if (!base.IsSupportScanType(param))
            {
                return false;
            }
            // Besides the base check, only ScanType values of 16 or less pass, so a value of 32 is
            // rejected and 16 is accepted.
            return ((int)param.ScanType) <= 16;
        }
        #endregion
    }
}

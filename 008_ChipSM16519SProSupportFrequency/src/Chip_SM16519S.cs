/*
 * Implements the SM16519S chip driver with frame-rate support. It overrides ChipAbstract2 hooks to
 * keep per-frequency settings in step, patch the byte blocks sent to the scan board, and build
 * register arrays for display, bad-point, power-on and point-detect modes. InitParam branches on
 * TransferState to either initialise settings or save and sync register data to the card.
 * SetRegisterBadPoint builds three scan-board buffers, each from a fresh ScanboardCbbData call
 * followed by its own patch. Most members dereference _receiverCard, so it must be set before they
 * run.
 */
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_SM16519S_Pro.ExtendProperties;
using Chip_SM16519S_Pro.SmartSettings;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using Common.SmartSetting.CommonData;
using Nova.DMLayer.Common;
using Nova.DMLayer.Common.Models;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.ScanBoard.ScanSetting;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using System;
using System.Linq;

namespace Chip_SM16519S_Pro.SupportFrequency
{
    /// <summary>
    /// 芯片显示驱动实现-支持场频
    /// </summary>
    [ChipPlugin("SM16519S", "1", true, "1.0.0.1", "222222", MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent", AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2", UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp", VsFreqVersion = FreVerionEnum.Version2_1)]
    public class Chip_SM16519S : ChipAbstract2<Chip_SM16519S_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// Card whose ConstData and Scanboard02Info the overrides read and write; it is used
        /// without null checks.
        /// </summary>
        private ReceiverCard _receiverCard;
        /// <summary>
        /// 当前接收卡的场频版本号
        /// </summary>
        public override float VsFreqVersion => 2f;

        /// <summary>
        /// 清除场频参数显示类与寄存器视图模型弱引用，需要子类根据子类的类型分别实现
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            // Each frequency entry drops its own references before the base class runs its
            // cleanup.
            foreach (var item in CardParam)
            {
                item.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        /// <summary>
        /// 清除寄存器显示类与弱引用，需要子类根据子类的类型分别实现
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                foreach (var item in Register)
                {
                    // Only a DataContext of type UC_SM16519S_ExtendViewModel is cleared; a null
                    // UC_Resister or another view model type yields null and is skipped.
                    var viewmodel = item.UC_Resister?.DataContext as UC_SM16519S_ExtendViewModel;
                    viewmodel?.ClearReferences();
                }
            }
            base.ClearRegisterVMReferences();
        }

        /// <summary>
        /// 同步所有场频中某个页面参数 
        /// </summary>
        /// <param name="paramEnum">场频参数枚举</param>
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // While editing is flagged, nothing is copied, saved or recalculated.
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }
                switch (paramEnum)
                {
                    case ReceiverParamEnum.消隐时间:
                        // Copies the selected entry's value into every entry, the selected one
                        // included. SelectIndex must be a valid index into CardParam; otherwise
                        // the exception is logged and nothing is saved.
                        CardParam.ForEach(x => x.BlankTime = CardParam[SelectIndex].BlankTime);
                        break;
                    case ReceiverParamEnum.消隐起始时间:
                        CardParam.ForEach(x => x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb);
                        break;
                    case ReceiverParamEnum.切行点到行锁存有效:
                        CardParam.ForEach(x => x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb);
                        break;
                    case ReceiverParamEnum.有效切行到行控制无效:
                        CardParam.ForEach(x => x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb);
                        break;
                    case ReceiverParamEnum.DCLK驱动模式:
                        CardParam.ForEach(x => x.DrivedDclkMode = CardParam[SelectIndex].DrivedDclkMode);
                        break;
                }
                // Runs after any enum value, including ones with no case, so the selected entry is
                // always saved and its capability refreshed.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability();
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the caller gets no exception.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "SM16519S场频2.1更新参数同步异常=>" + nameof(SynAllFreParam),
                    Content = ex.Message,
                    ErrLevel = ErrLevel.ERR,
                });
            }
        }

        /// <summary>
        /// 特殊属性处理，替换01/02数据块数据，一定要验证数据长度是否够替换，否则会引发更大的问题
        /// </summary>
        /// <param name="data">原始字节流</param>
        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // The base patch runs before the length check. The two writes below need at least 512
            // bytes.
            base.IReplace02Address(ref data, isSmartMode);
            if (data == null || data.Length < 512)
            {
                return;
            }
            //是否显示低灰-替换寄存器配置
            data[(18 - 1) * 0x19 + 9] = (byte)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[18].Red, 3, 3) == 1 ? 0x55 : 0x54);
            // Offset 18 + 0x19*19 = 493. The write above goes to offset 17*0x19+9 = 434 and gets
            // 0x55 when bit 3 of group 18's Red is 1, else 0x54. Both offsets lie inside the
            // 512-byte minimum.
            data[18 + 0x19 * 19] = 0x01; 
        }

        /// <summary>
        /// 参数初始化, 场频会替换数据块0
        /// </summary>
        public override void InitParam(TransferState transferState)
        {
            base.InitParam(transferState);
            // Takes the scan count from the first module, so ModuleInfos needs at least one entry.
            ScanNum = (uint)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            switch (transferState)
            {
                case TransferState.AddFrame:
                    // Initialises only entry 0, using the first register set and the first
                    // default. It then does the same refresh as ViewState.
                    CardParam[0].Init(this, Register[0].Registers, FrequencyDefaults[0]);
                    UpdateAllPreinstallsParams();
                    UpdateGrainSync();
                    break;
                case TransferState.ViewState:
                    UpdateAllPreinstallsParams();
                    UpdateGrainSync();
                    break;
                case TransferState.IdentificationState:
                case TransferState.ExtensionState:
                    // Identification and extension states push register data first, then save the
                    // selected entry's UI values, capability and status.
                    SaveRegisterDataToReceiver(_receiverCard);
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability();
                    CardParam[SelectIndex].SetParamStatus();
                    break;
                case TransferState.PowerState:
                    // Uses the largest FixedValue among the defaults, or 60 when the list is null
                    // or empty; for example, defaults of 60 and 120 give 120.
                    _receiverCard.ConstData.CabinetConstructionInfo.VsFreMax = FrequencyDefaults?.Count > 0 ? FrequencyDefaults.Max(x => x.FixedValue) : 60;
                    SyncRegisterDataToReceiver(_receiverCard);
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability();
                    //点亮校正混乱，这里再下发一次
                    SyncRegisterDataToReceiver(_receiverCard);
                    break;
            }
        }
        /// <summary>
        /// Unlike IReplace02Address, the length is checked first. A null buffer or one shorter than
        /// 1024 bytes gets neither the base patch nor the ChipHelper patch.
        /// </summary>
        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            if (data == null || data.Length < 1024)
            {
                return;
            }
            base.IReplacecbbAddress(data, isSmartMode);
            ChipHelper.IReplacecbbData(data, _receiverCard);
        }

        /// <summary>
        /// After the common cbb patches, offset 0x3B+0x40 = 123 is set to 0x08. Offset 2*0x40+0x3E
        /// = 190 is ANDed with 0xF9, which clears bits 1 and 2.
        /// </summary>
        private void IReplacecbbBadPoint(byte[] data)
        {
            IReplacecbbAddress(data);
            data[(2 - 1) * 0x40 + 0x3B] = 0x08;
            data[(3 - 1) * 0x40 + 0x3E] &= 0xF9;
        }

        /// <summary>
        /// 功能：将坏点检测寄存器数据拷入寄存器组
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // Clones all register groups into ChipRegisterBadPoint before ChipHelper applies its
            // bad-point settings to the card.
            _receiverCard.ConstData.ChipRegisterBadPoint = WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups, _receiverCard.ConstData.ChipRegisterGroups.Length);
            ChipHelper.SetBadPointRegiser(_receiverCard);
            // The display buffer gets only the common cbb patches. The bad-point and point-detect
            // buffers are built by separate calls and differ in the patch that follows.
            _receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay);
            _receiverCard.Scanboard02Info.SendDataBadPoint = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbBadPoint(_receiverCard.Scanboard02Info.SendDataBadPoint);
            //开机下的扩展块：黑，红，绿，蓝，点检开
            _receiverCard.ConstData.ChipRegisterLatPower = DealPowerOnICReg(_receiverCard.ConstData.ChipRegisterGroups, _receiverCard.ConstData.ChipRegisterGroups.Length + 9); 
            _receiverCard.Scanboard02Info.SendDataPointDtect = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbPointDtect(_receiverCard.Scanboard02Info.SendDataPointDtect);
            //坏点检测下的扩展块 ：黑，红，绿，蓝，点检关，复位不亮
            _receiverCard.ConstData.ChipRegisterPointDetect = DealPointDetectICReg(WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups));
        }

        /// <summary>
        /// 上电开机寄存器列表=上电开机块(9块)+主数据列表，要拷贝一组，避免修改时影响到主数据
        /// </summary>
        /// <param name="regValueGroups"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static RegValueGroup[] DealPowerOnICReg(RegValueGroup[] regValueGroups, int length)
        {
            // Every slot is first filled with a clone of group 0, so no entry is null.
            // regValueGroups must be non-empty and length must be at least 9.
            var tmp = new RegValueGroup[length];
            //复制寄存器数值列表
            for (int i = 0; i < length; i++)
            {
                tmp[i] = regValueGroups[0].Clone();
            }
            //修改上电开机块值(9块)(解锁、黑、红、绿、蓝)
            WriteRegisterHelper.ConvertByteArraysToRegValueGroups(tmp, ChipHelper.GetLatPower());
            //再将主数据列表拷入，length - 9应等于上电块列表数量，无需外部传入处理
            for (int i = 0; i < length - 9; i++)
            {
                // Shifts the main groups by nine. With 20 groups and length 29, tmp[9..28]
                // receives clones of groups 0..19, overwriting the leading clones only from slot 9
                // on. length may be at most regValueGroups.Length + 9.
                tmp[i + 9] = regValueGroups[i].Clone();
            }
            return tmp;
        }

        /// <summary>
        /// 点检数据块：替换扩展块后设置点检标志
        /// </summary>
        /// <param name="sendDataPointDtect">点检下发数据</param>
        private void IReplacecbbPointDtect(byte[] sendDataPointDtect)
        {
            IReplacecbbAddress(sendDataPointDtect);
            // Same offset 123 as the bad-point buffer, but set to 0x06 instead of 0x08.
            sendDataPointDtect[(2 - 1) * 0x40 + 0x3B] = 0x06;
        }

        /// <summary>
        /// 点检寄存器列表：解锁、点检模式、M寄存器、解锁
        /// </summary>
        /// <param name="regValueGroups">实时数据</param>
        /// <returns></returns>
        private static RegValueGroup[] DealPointDetectICReg(RegValueGroup[] regValueGroups)
        {
            // Index 20 is read below, so fewer than 21 groups returns an empty array instead.
            if (regValueGroups == null || regValueGroups.Length < 21)
            {
                return new RegValueGroup[0];
            }
            //1.定义固定的定制值(黑，红，绿，蓝)
            var data = new RegValueGroup[6];//上电开机设置块
            // Entries 0-1 and 4-5 are fixed values. Entries 2 and 3 are clones of live groups 20
            // and 18, so the edits below never change the input array.
            data[0] = new RegValueGroup { Red = 0xAA, Green = 0xAA, Blue = 0xAA, VRed = 0 };                          //解锁寄存器
            data[1] = new RegValueGroup { Red = 0x1AA, Green = 0x1AA, Blue = 0x1AA, VRed = 0 };
            data[2] = regValueGroups[20].Clone();                                                                 //点检模式

            //设置H寄存器
            WriteRegisterHelper.SetSync(data, RGBType.Red, 2, 7, 0, UIntOperation.GetBitsValue(regValueGroups[3].VRed, 5, 0)); //同步R点检3的VRED的H寄存器值
            WriteRegisterHelper.SetSync(data, RGBType.Green, 2, 7, 0, UIntOperation.GetBitsValue(regValueGroups[4].VRed, 5, 0));//同步G点检4的VRED的H寄存器值
            WriteRegisterHelper.SetSync(data, RGBType.Blue, 2, 7, 0, UIntOperation.GetBitsValue(regValueGroups[5].VRed, 5, 0));//同步B点检5的VRED的H寄存器值
            // The three syncs above copied bits 5..0 of VRed from groups 3, 4 and 5 into the red,
            // green and blue of entry 2 (a VRed of 0x7F gives 0x3F). Its own VRed is then zeroed.
            data[2].VRed = 0;

            //M寄存器同步
            data[3] = regValueGroups[18].Clone();                                      //(66h W)[2:0]=3’b111
            // Sets bit 3 of entry 3's DEdit channel to 1.
            WriteRegisterHelper.SetSync(data, RGBType.DEdit, 3, 3, 3, 1);//66h W[5:3]桶阵列测试
            data[4] = new RegValueGroup { Red = 0x55, Green = 0x55, Blue = 0x55, VRed = 0 };      //解锁
            data[5] = new RegValueGroup { Red = 0x155, Green = 0x155, Blue = 0x155, VRed = 0 };
            return data;
        }


        public override bool FilledModuleInfoToScanBoardProperty() 
        { 
            // A base failure returns false at once, and the property class is not called.
            if (!base.FilledModuleInfoToScanBoardProperty())
            {
                return false;
            }
            //更新接收卡节点信息，配置文件集成该信息
            //智能设置：自动检测，分区设置，分组设置由库文件完成，无需再写
            //智能设置：负压检测请在智能设置方案配置文件中修改
            return Chip_SM16519S_AutoSetProperty.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }
        //===================================智能设置特有代码处理=============================
        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // The base result is ignored, and this method always returns true.
            base.UpdateScanBoardParamAfterScanSetting(param);
            //智能设置进扫描时下发smc参数到屏体数据库
            Chip_SM16519S_AutoSetProperty.UpdateScanBoardParamAfterScanSetting(_receiverCard);
            return true;
        }
        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            // As above, the base result is ignored and true is always returned.
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            //负压检测
            Chip_SM16519S_AutoSetProperty.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
            return true;
        }
        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            // The card argument goes only to the base method; the property class receives the
            // _receiverCard field.
            base.UpdateScanParamBeforeReturnScanSetting(card);
            //返回智能设置扫描前预处理参数
            Chip_SM16519S_AutoSetProperty.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }
    }
}

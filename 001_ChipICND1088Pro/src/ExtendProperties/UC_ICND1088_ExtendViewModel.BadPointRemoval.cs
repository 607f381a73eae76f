/*
 * Implements the bad-point removal controls of this view model and derives energy and low-gray
 * refresh modes from cached register values. The checkbox command filters on the current
 * connection mode. It then calls SendRemoveCheckBadPointsDataV3, which first sends every register
 * group and six enable packets through SendBadPointICparam, and then sends a single enable byte.
 * The button command calls RemoveBadPointsSend, which writes one register byte array to two
 * addresses and then sends a one-byte packet. All sends go through the shared
 * SendScanBoardParameters.Instance.Accessor. Each payload's enable byte depends on the
 * RemoveBadPointEn flag.
 */
using ConstValue = ChipCommon.ConstValue;
using System;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Chip_ICND1088_Pro.SupportFrequency;
using ChipCommon;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Params;
using Controls.MessageBox;
using ProtocalLibComomon;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;
using ScanBoardAccessor;
using LangStrResource;
using Nova.DMLayer.Object;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using ChipCommon.Helper;

namespace Chip_ICND1088_Pro.ExtendProperties
{
    public partial class UC_ICND1088_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain, IChipPointDetect
    {
        #region 去坏点相关
        /// <summary>
        /// 坏点去除使能 命令
        /// </summary>
        public RelayCommand ChkBoxBadPointRemoveEnCommond
        {
            get
            {
                // The command is created on first access and cached, so every binding receives the
                // same instance.
                if (_chkBoxBadPointRemoveEnCommond == null)
                {
                    _chkBoxBadPointRemoveEnCommond = new RelayCommand(() =>
                    {
                        CheckBox_Click();
                    });
                }
                return _chkBoxBadPointRemoveEnCommond;
            }
        }
        private void CheckBox_Click()
        {
            // Only these four connection modes send anything. In any other mode the click does
            // nothing and the device is left unchanged.
            switch (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.NetTurnSerialDebug:
                case EquipmentConnectionMode.UsbDebug:
                case EquipmentConnectionMode.Local:
                case EquipmentConnectionMode.SerialDebug:
                    SendRemoveCheckBadPointsDataV3();
                    break;
            }
        }

        private void UpdateEnergyModeFromBits()
        {
            // A channel is only handled when its A bit is known. A=0 gives mode 0 whatever B and C
            // are. A=1 with B=C=0 gives mode 1, and A=B=C=1 gives mode 2. Any other combination,
            // such as A=1, B=1, C=0, keeps the previous mode.
            if (_rEnergyBitA.HasValue)
            {
                if (_rEnergyBitA == 0)
                    REnergyMode = 0;
                else if (_rEnergyBitA == 1 && _rEnergyBitB == 0 && _rEnergyBitC == 0)
                    REnergyMode = 1;
                else if (_rEnergyBitA == 1 && _rEnergyBitB == 1 && _rEnergyBitC == 1)
                    REnergyMode = 2;
            }
            // The green channel uses the same mapping as red.
            if (_gEnergyBitA.HasValue)
            {
                if (_gEnergyBitA == 0)
                    GEnergyMode = 0;
                else if (_gEnergyBitA == 1 && _gEnergyBitB == 0 && _gEnergyBitC == 0)
                    GEnergyMode = 1;
                else if (_gEnergyBitA == 1 && _gEnergyBitB == 1 && _gEnergyBitC == 1)
                    GEnergyMode = 2;
            }
            // The blue channel uses the same mapping as red.
            if (_bEnergyBitA.HasValue)
            {
                if (_bEnergyBitA == 0)
                    BEnergyMode = 0;
                else if (_bEnergyBitA == 1 && _bEnergyBitB == 0 && _bEnergyBitC == 0)
                    BEnergyMode = 1;
                else if (_bEnergyBitA == 1 && _bEnergyBitB == 1 && _bEnergyBitC == 1)
                    BEnergyMode = 2;
            }
        }

        private void UpdateLowGrayHighRefreshModeFromRegs()
        {
            // The mode is only derived when all six values are known and red, green and blue agree
            // on both values. Any missing value or mismatch between channels leaves
            // LowGrayHighRefreshMode as it was.
            if (!_rLowGrayHighRefreshReg12.HasValue ||
                !_gLowGrayHighRefreshReg12.HasValue ||
                !_bLowGrayHighRefreshReg12.HasValue ||
                !_rLowGrayHighRefreshBit0.HasValue ||
                !_gLowGrayHighRefreshBit0.HasValue ||
                !_bLowGrayHighRefreshBit0.HasValue ||
                _rLowGrayHighRefreshReg12 != _gLowGrayHighRefreshReg12 ||
                _rLowGrayHighRefreshReg12 != _bLowGrayHighRefreshReg12 ||
                _rLowGrayHighRefreshBit0 != _gLowGrayHighRefreshBit0 ||
                _rLowGrayHighRefreshBit0 != _bLowGrayHighRefreshBit0)
                return;
            int reg12 = _rLowGrayHighRefreshReg12.Value;
            int bit0 = _rLowGrayHighRefreshBit0.Value;
            // Example: reg12 0x40 with bit0 1 selects mode 2, and reg12 0x65 with bit0 0 selects
            // mode 1. Any other pair, such as 0x65 with bit0 1, changes nothing.
            if (reg12 == 0x40 && bit0 == 0) LowGrayHighRefreshMode = 0;
            else if (reg12 == 0x65 && bit0 == 0) LowGrayHighRefreshMode = 1;
            else if (reg12 == 0x40 && bit0 == 1) LowGrayHighRefreshMode = 2;
        }

        /// <summary>
        /// 坏点去除使能发送 161
        /// </summary>
        private void SendRemoveCheckBadPointsDataV3()
        {
            // Without an accessor nothing is sent, including the register groups in
            // SendBadPointICparam.
            if (SendScanBoardParameters.Instance.Accessor == null)
                return;

            // The register groups and the six enable packets go out before the single enable byte
            // below.
            SendBadPointICparam();

            IDataAccessor accessor = SendScanBoardParameters.Instance.Accessor;
            PackageRequestV3 pkg = new PackageRequestV3();
            pkg.ScanboardAddr = 0x20001A9;
            // A single byte is sent: 0x55 when RemoveBadPointEn is true, otherwise 0x54. The
            // result of this send is not checked.
            pkg.DataThree = new byte[] { (byte)(RemoveBadPointEn ? 0x55 : 0x54) };//0x55：enable 0x54:disable
            accessor.SendData(pkg);
        }
        /// <summary>
        /// 发送坏点去除IC参数
        /// </summary>
        private void SendBadPointICparam()
        {
            if (listPackage == null)
            {
                listPackage = new List<IPackage>();
            }

            // The register groups come from the chip at SelectChipModelIndex in the receiver
            // card's chip list. The casts throw if the list or the selected element has another
            // type.
            List<RegisterModel> regModels = ((ChipAbstract<Chip_ICND1088_Capability>)((List<object>)CommonConstValue.Instance.ReceiverCardInstance.ChipList)[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]).Register;

            for (int i = 0; i < regModels.Count; i++)
            {
                List<ChipCommon.Model.Register> regList = regModels[i].Registers;
                byte[] DataThree = ChipRegisterHelper.GetSpecialGroupBytes(regList);
                PackageRequestV3 packInt = new PackageRequestV3()
                {
                    ScanboardAddr = (uint)(0x37000400 + i * 0x2000),
                    DataThree = DataThree
                };

                SendScanBoardParameters.Instance.Accessor.SendData(packInt);
            }

            #region //坏点去除使能关
            // Six 6-byte packets to address 0x10000B5 follow. They differ only in their first
            // three bytes. Byte 5 is 2 when removal is enabled and 0 when it is disabled.
            byte[] dataThree = new byte[] { 0x58, 0, 0, 27, 253, 0 };//U-BYTE发送的数据格式时高字节在前，低字节在后
            dataThree[5] = (RemoveBadPointEn ? (byte)2 : (byte)0);
            PackageResult bdinforesult = SendScanBoardParameters.Instance.Accessor.SendData(
               new PackageRequestV3()
               {
                   ScanboardAddr = 0x10000B5,
                   DataThree = dataThree
               });
            byte[] dataThree0 = new byte[] { 0x5a, 0, 0, 27, 253, 0 };//U-BYTE发送的数据格式时高字节在前，低字节在后
            dataThree0[5] = (RemoveBadPointEn ? (byte)2 : (byte)0);
            PackageResult bdinforesult0 = SendScanBoardParameters.Instance.Accessor.SendData(
               new PackageRequestV3()
               {
                   ScanboardAddr = 0x10000B5,
                   DataThree = dataThree0
               });
            byte[] dataThree1 = new byte[] { 0x5c, 0, 0, 27, 253, 0 };//U-BYTE发送的数据格式时高字节在前，低字节在后
            dataThree1[5] = (RemoveBadPointEn ? (byte)2 : (byte)0);
            PackageResult bdinforesult1 = SendScanBoardParameters.Instance.Accessor.SendData(
               new PackageRequestV3()
               {
                   ScanboardAddr = 0x10000B5,
                   DataThree = dataThree1
               });

            byte[] dataThree2 = new byte[] { 0xd8, 0x0e, 0x20, 0x37, 253, 0 };//U-BYTE发送的数据格式时高字节在前，低字节在后
            dataThree2[5] = (RemoveBadPointEn ? (byte)2 : (byte)0);
            PackageResult bdinforesult2 = SendScanBoardParameters.Instance.Accessor.SendData(
               new PackageRequestV3()
               {
                   ScanboardAddr = 0x10000B5,
                   DataThree = dataThree2
               });
            byte[] dataThree3 = new byte[] { 0xda, 0x0e, 0x20, 0x37, 253, 0 };//U-BYTE发送的数据格式时高字节在前，低字节在后
            dataThree3[5] = (RemoveBadPointEn ? (byte)2 : (byte)0);
            PackageResult bdinforesult3 = SendScanBoardParameters.Instance.Accessor.SendData(
               new PackageRequestV3()
               {
                   ScanboardAddr = 0x10000B5,
                   DataThree = dataThree3
               });
            byte[] dataThree4 = new byte[] { 0xdc, 0x0e, 0x20, 0x37, 253, 0 };//U-BYTE发送的数据格式时高字节在前，低字节在后
            dataThree4[5] = (RemoveBadPointEn ? (byte)2 : (byte)0);
            PackageResult bdinforesult4 = SendScanBoardParameters.Instance.Accessor.SendData(
               new PackageRequestV3()
               {
                   ScanboardAddr = 0x10000B5,
                   DataThree = dataThree4
               });
            #endregion
             // Only the six enable-packet results are checked. Any nonzero result shows a wait
             // splash with the failure text, sleeps for one second on the calling thread, and then
             // closes the splash. The caller gets no exception or return value, so it continues as
             // if the send had succeeded.
             if (bdinforesult != 0 || bdinforesult0 != 0||bdinforesult1 != 0 || bdinforesult2 != 0 || bdinforesult3 != 0||bdinforesult4!=0)
            {
                Nova.Base.SplashToWPF.Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                Nova.Base.SplashToWPF.Splasher.Show(typeof(Nova.Base.SplashToWPF.WaitWindow), true, null);
               System.Threading.Thread.Sleep(1000);
               Nova.Base.SplashToWPF.Splasher.Close();
            }
        }
        /// <summary>
        /// 去除坏点命令
        /// </summary>
        public RelayCommand BtnBadPointRemoveCommond
        {
            get
            {
                // The command is created on first access and cached, like the checkbox command.
                if (_btnBadPointRemoveCommond == null)
                {
                    _btnBadPointRemoveCommond = new RelayCommand(() =>
                    {
                        RemoveBadPointsSend();
                    });
                }
                return _btnBadPointRemoveCommond;
            }
        }
        /// <summary>
        /// 单独发送去坏点的数据
        /// </summary>
        private void RemoveBadPointsSend()
        {
            // Both the accessor and a selected chip are required. If either is null the method
            // returns silently, without a message.
            if (SendScanBoardParameters.Instance.Accessor == null || ConstValue.NowSelectChipCommon == null)
                return;
            // The same byte array is written to both register addresses below.
            byte[] arr = GetRemoveBadRegsBytes();
            List<PackageRequestV3> l = new List<PackageRequestV3>()
            {
                new PackageRequestV3()
                {
                    // The first two writes each carry a SleepTime of 50. The third packet, a
                    // single 0x2 byte to 0x100009E, is only reached after both writes have
                    // returned 0.
                    ScanboardAddr = 0x37204C00,
                    DataThree = arr,
                    SleepTime=50
                },
                new PackageRequestV3()
                {
                    ScanboardAddr = 0x37200E80,
                    DataThree = arr,
                    SleepTime=50
                },
                new PackageRequestV3()
                {
                    ScanboardAddr = 0x100009E,
                    DataThree = new byte[]{0x2}
                }
            };
            foreach (PackageRequestV3 pi in l)
            {
                PackageResult infoResult = SendScanBoardParameters.Instance.Accessor.SendData(pi);
                // Sending stops at the first nonzero result and shows an error, and packets
                // already sent are not undone. The success message appears only when all three
                // sends return 0.
                if (infoResult != 0)
                {
                    NovaMessageBox.ShowError(ModeBase.GetLangStrEx("去除坏点失败", "Chip_RemoveFail"));
                    return;
                }
            }
            NovaMessageBox.ShowSuccess(ModeBase.GetLangStrEx("去除坏点成功", "Chip_RemoveSuccess"));
        }
        #endregion

        #region IUCPropertyNotify 接口实现
        /// <summary>
        /// A public settable delegate that satisfies IUCPropertyNotify. It stays null until a
        /// caller assigns it.
        /// </summary>
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }
        #endregion 
    }
}

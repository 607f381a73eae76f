/*
 * Keeps the single shared object that holds the scan-board data accessor and its write and read
 * commands, together with the brightness, gamma and cabinet-page state bound to the UI. SetCommand
 * chooses the accessor type from the current connection mode and gives that same instance to both
 * Param and ParamRead, so it must run before anything sends or reads. Brightness and GammaValue
 * clamp and round their input, copy it into the current receiver card's display parameters, and
 * raise change notifications. SetPublicProperty pulls a card's values through those setters, and
 * the cabinet methods switch HaveCabinet on page entry and exit.
 */
using System;
using Common.Params;
using GalaSoft.MvvmLight;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using ProtocalLibComomon;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerNetworkLayer;
using ThirdGenProtocolLib;

namespace ScanBoardAccessor
{
    public partial class SendScanBoardParameters : ViewModelBase
    {
        private static SendScanBoardParameters instance;
        private static readonly object syncRoot = new object();
        public IDataAccessor Accessor;    // 数据访问器
        public IParamCommand Param;       //  命令  写参数
        public IParamReadCommand ParamRead;        //  读取参数
        /// <summary>
        /// Created on first access and reused afterwards; SetCommand does not replace it.
        /// </summary>
        private IParamReadCommand _raramRcfgx;    //  RcfgX读取命令

        private SendScanBoardParameters()
        {

        }


        //获取回读命令
        public IParamReadCommand ParamRcfgx
        {
            get
            {
                if (_raramRcfgx == null)
                {
                    _raramRcfgx = new ProtocolLibV3ReadCommand();
                }

                return _raramRcfgx;
            }
        }
        /// <summary>
        /// Modes other than the two handled below leave Accessor, Param and ParamRead as they were.
        /// </summary>
        public void SetCommand(AbstractEquipment selectedEquipment = null)
        {
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.XControllerConnect:
                    bool isNewHwVer = false;
                    if (selectedEquipment != null)
                    {
                        // Finds the device whose Ip equals the equipment's address; the cast needs
                        // selectedEquipment to be an MxControllerEquipment.
                        SI.ControllerMode.XxController.XxDeviceInfo xxDeviceInfo = Singleton.NormalSingleton<XxDeviceInfoManagerService>.Instance.DeviceInfoList.Find(
                            (SI.ControllerMode.XxController.XxDeviceInfo r) => r.Ip.Equals(((MxControllerEquipment)selectedEquipment).IpAddress));
                        isNewHwVer = Singleton.NormalSingleton<XxControllerHwController>.Instance.GetHwVersion(xxDeviceInfo);
                    }
                    // A new hardware version or the new protocol flag selects the multi-card
                    // accessor; without an equipment argument only the protocol flag decides.
                    if (isNewHwVer || Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.IsXserverNewProtocol)
                    {
                        Accessor = new DataAccessorMutiCard();
                    }
                    else
                    {
                        Accessor = new DataAccessor();
                    }

                    // Both commands get the same accessor instance, so later writes and reads go
                    // over one connection object.
                    Param = new ProtocolLibV3Command();
                    ((ProtocolLibV3Command)Param).dataAccessor = Accessor;
                    ParamRead = new ProtocolLibV3ReadCommand();
                    ((ProtocolLibV3ReadCommand)ParamRead).dataAccessor = Accessor;
                    break;
                case EquipmentConnectionMode.XmController:

                    Accessor = new DataAccessor();
                    Param = new ProtocolLibV3Command();
                    ((ProtocolLibV3Command)Param).dataAccessor = Accessor;
                    ParamRead = new ProtocolLibV3ReadCommand();
                    ((ProtocolLibV3ReadCommand)ParamRead).dataAccessor = Accessor;
                    break;
            }
        }


        float _brightness = 100;
        float _gammaValue = ConstValueOfScanParams.GammaValue;
        bool _haveCabinet = false;
        bool _isEnterCabinetPage = false;

        public static SendScanBoardParameters Instance
        {
            get
            {
                // Double-checked locking: the outer check avoids taking the lock once the instance
                // exists, and the inner check stops two threads that both saw null from each
                // creating one.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new SendScanBoardParameters();
                        }
                    }
                }
                return instance;
            }
        }
        public event Action BrightnessChangeEvent;
        public float Brightness
        {
            get
            {
                return _brightness;
            }

            set
            {
                // Only the upper bound is clamped, and the value is then rounded to one decimal,
                // so 57.46 is stored as 57.5 and 120 becomes 100.
                if (value > 100)
                {
                    value = 100;
                }
                value = (float)Math.Round(value, 1);
                _brightness = value;
                if (CommonConstValue.Instance.ReceiverCardInstance != null
                    && CommonConstValue.Instance.ReceiverCardInstance.VarData != null
                    && CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam != null
                    && CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.BrightPercent != null)
                {
                    // The rounded value is written into the current receiver card only when every
                    // object on that path exists; otherwise only the local copy changes.
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.BrightPercent = value;
                }
                base.RaisePropertyChanged(() => Brightness);
                // Fires after PropertyChanged, and on every assignment, even one that leaves the
                // value the same.
                BrightnessChangeEvent?.Invoke();
            }
        }
        public float GammaValue
        {
            get
            {
                return _gammaValue;
            }

            set
            {
                // Values above 4.00 are clamped, then rounded to two decimals, then snapped down
                // to a multiple of 0.05: 2.23 gives 22.3 times ten, a fraction of 0.3, so 2.2 +
                // 0.05 = 2.25; 3.0 has no fraction and stays 3.0.
                if (value > 4.00f)
                {
                    value = 4.00f;
                }
                value = (float)Math.Round(value, 2);
                //小数为，非整数也不是.05时，则判定为输入的小数，必须向小数第一位的五进位
                if ((Math.Abs(value * 10 - (int)(value * 10)) < 0.05))
                {
                    _gammaValue = (float)((int)(value * 10) / 10f);
                }
                else
                {
                    _gammaValue = (float)((int)(value * 10) / 10f + 0.05);
                }
                // Unlike the Brightness setter, this writes into the receiver card's gamma value
                // without checking the path first.
                CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.RGammaInfo.Value = _gammaValue;
                base.RaisePropertyChanged(() => GammaValue);
            }
        }

        //是否添加箱体
        public bool HaveCabinet
        {
            get
            {
                return _haveCabinet;
            }

            set
            {
                _haveCabinet = value;
                base.RaisePropertyChanged(() => HaveCabinet);
            }
        }
        public bool isEnterCabinetPage
        {
            get
            {
                return _isEnterCabinetPage;
            }

            set
            {
                _isEnterCabinetPage = value;
                base.RaisePropertyChanged(() => isEnterCabinetPage);
            }
        }

        /// <summary>
        /// Stays true while SetPublicProperty runs the two setters, so the notifications they raise
        /// fire while it reads true.
        /// </summary>
        public bool IsSyncingPublicProperty
        {
            get;
            private set;
        }

        //设置公共属性值
        public void SetPublicProperty(ReceiverCard ReceiverCard)
        {
            if (ReceiverCard != null)
            {
                IsSyncingPublicProperty = true;
                try
                {
                    Brightness = ReceiverCard.VarData.DisplayParam.BrightPercent;
                    GammaValue = ReceiverCard.VarData.DisplayParam.Gamma.RGammaInfo.Value;
                }
                finally
                {
                    // Resets in finally so the flag cannot stay set if reading the card or either
                    // setter throws.
                    IsSyncingPublicProperty = false;
                }
            }
        }

        //进入箱体页面
        public void InitCabinet(bool state)
        {
            // Changes HaveCabinet only while the cabinet page is open and the state really
            // differs, so no redundant change notification is raised.
            if (HaveCabinet != state && Instance.isEnterCabinetPage)
            {
                HaveCabinet = state;
            }
        }

        //退出箱体页面
        public void OutCabinetOpreate()
        {
            HaveCabinet = false;
        }


    }
}

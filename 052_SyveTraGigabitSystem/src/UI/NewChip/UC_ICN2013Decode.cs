using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using Nova.Message.Common;
using Nova.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>
    /// 亿光2013D芯片译码组件
    /// </summary>
    [Export(typeof(UC_DecodeMode_Base))]
    public partial class UC_ICN2013Decode : UC_DecodeMode_Base
    {
        #region 变量

        /// <summary>
        /// 译码参数
        /// </summary>
        private ChipIcn2013DecodeParam _decodeChipProperty = new ChipIcn2013DecodeParam();

        // 扫描板属性
        private ScanBoardProperty _scanBdProp = new ScanBoardProperty();

        #endregion 变量

        #region 属性

        /// <summary>
        /// 亿光2013译码参数属性
        /// </summary>
        public ChipIcn2013DecodeParam DecodeChipProperty
        {
            get { return _decodeChipProperty; }
            set
            {
                // Stores a copy, so later changes to the caller's object do not reach this panel.
                // A null value throws here.
                _decodeChipProperty = (ChipIcn2013DecodeParam)value.Clone();
            }
        }

        /// <summary>
        /// 扫描板属性
        /// </summary>
        public override ScanBoardProperty ScanBdProp
        {
            get
            {
                // The as cast yields null when the extension parameter is missing or of another
                // type. CopyTo then returns false and nothing is copied.
                _decodeChipProperty.CopyTo(_scanBdProp.DecodeChipParamExtendProp as ChipIcn2013DecodeParam);
                return _scanBdProp;
            }
            set
            {
                // A null value is ignored and the previous property is kept. The decode parameter
                // is replaced only when the incoming one is of this chip's type.
                if (null != value)
                {
                    if (value.DecodeChipParamExtendProp is ChipIcn2013DecodeParam)
                    {
                        
                        ChipIcn2013DecodeParam icn2013DecodeParam = value.DecodeChipParamExtendProp as ChipIcn2013DecodeParam;
                        this._decodeChipProperty = (ChipIcn2013DecodeParam)icn2013DecodeParam.Clone();
                        
                    }
                     
                    _scanBdProp = value;
                }
            }
        }
        #endregion 属性

        #region 构造

        /// <summary>
        /// UC_ICN2013Decode 构造函数
        /// </summary>
        public UC_ICN2013Decode()
        {
            //扫描板参数属性
            ScanBdProp = new ScanBoardProperty();

            //初始化组件
            InitializeComponent();

            this.DecodeType = DecodeType.ICN2013;
        }

        #endregion 构造

        #region 方法

        /// <summary>
        /// 更新2013D译码方式面板
        /// </summary>
        private void UpdataICN2013DecodeUIShow()
        {
            // Ranges are set before the values so SetValidateControl clamps against 0..3. Each
            // value gets two bits in the byte the send button builds.
            numUD_EliminateMode.Minimum = 0;
            numUD_EliminateMode.Maximum = 3;

            numUD_EliminatePotential.Maximum = 3;

            //消影模式
            SetValidateControl(numUD_EliminateMode, _scanBdProp.EliminateMode);
            //消影电位
            SetValidateControl(numUD_EliminatePotential, _scanBdProp.EliminatePotential);
        }

        /// <summary>
        /// 设置有效值控件
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="realValue"></param>
        private void SetValidateControl(NumericUpDown ctrl, int realValue)
        {
            if (null == ctrl)
            {
                return;
            }

            int minV = (int)ctrl.Minimum;
            int maxV = (int)ctrl.Maximum;
            // Out-of-range stored values are clamped, e.g. 5 shows as 3 and -1 as 0. Setting Value
            // raises ValueChanged when it differs, which writes the clamped number back into
            // _scanBdProp.
            if (realValue < minV)
            {
                ctrl.Value = minV;
            }
            else if (realValue > maxV)
            {
                ctrl.Value = maxV;
            }
            else
            {
                ctrl.Value = realValue;
            }
            ctrl.Text = ctrl.Value.ToString();
        }

        /// <summary>
        /// 保存消影模式
        /// </summary>
        private void SaveEliminateMode()
        {
            if (null == _scanBdProp)
            {
                return;
            }
            _scanBdProp.EliminateMode = (int)numUD_EliminateMode.Value;
        }

        /// <summary>
        /// 保存消影电位
        /// </summary>
        private void SaveEliminatePotential()
        {
            if (null == _scanBdProp)
            {
                return;
            }
            _scanBdProp.EliminatePotential = (int)numUD_EliminatePotential.Value;
        }

        #endregion 方法

        #region  公共接口

        /// <summary>
        /// 保存译码参数
        /// </summary>
        public override void SaveDecodeParam()
        {
            // The same writes also run on every ValueChanged. This call copies both controls into
            // _scanBdProp on demand.
            SaveEliminateMode();

            SaveEliminatePotential();
        }
        #endregion 公共接口

        #region 控制事件

        private void UC_ICN2013Decode_Load(object sender, EventArgs e)
        {
            UpdataICN2013DecodeUIShow();
        }

        private void numUD_EliminateMode_ValueChanged(object sender, EventArgs e)
        {
            SaveEliminateMode();
        }

        private void numUD_EliminatePotential_ValueChanged(object sender, EventArgs e)
        {
            SaveEliminatePotential();
        }


        /// <summary>
        /// 发送控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_SewndData_Click(object sender, EventArgs e)
        {
            AutoResetEvent autoEvent = new AutoResetEvent(false);
            bool res = false;

            byte[] sendbuffer = new byte[1];
            // Mode goes in bits 2-3 and potential in bits 0-1, e.g. mode 2 and potential 3 give
            // 0b1011 = 11. Both must lie in 0..3 or the fields overlap.
            sendbuffer[0] = (byte)((_scanBdProp.EliminateMode << 2) | _scanBdProp.EliminatePotential);

            // Sent to the broadcast sender, port and scan-board addresses, so every receiving card
            // gets the byte.
            PackageRequestWriteData request = new PackageRequestWriteData(
                base.SelectedPortName, 
                (byte)254,
                SystemAddress.SENDER_BROADCAST_ADDRESS,
                (byte)1,
                SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                (ushort)512,
                (ushort)398,
                (byte)OperationType.NULL,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "",
                false,
                sendbuffer,
                sendbuffer.Length,
                null,
                delegate(object s, CompletePackageRequestEventArgs cpkea)
                {
                    // Success needs a zero ack code and OK results from both the port and the
                    // package layer.
                    if (0 == cpkea.Request.AckCode && cpkea.Request.CommResult == CommResults.OK && cpkea.Request.PackResult == PackageResults.OK)
                        res = true;
                    else
                        res = false;

                    autoEvent.Set();
                });

            if (!base.ServerProxy.SendRequestWriteData(request))
            {
                res = false;


                // Signal at once when the request is not accepted, so the wait below returns
                // without the full timeout.
                autoEvent.Set();
            }

            // Blocks the UI thread for up to 3000 ms. A timeout counts as failure.
            bool ode = autoEvent.WaitOne(3000);

            if (false == ode)
            {
                res = false;

                autoEvent.Set();
            }

            string strInfo = string.Empty;

            if (res)
            {
                strInfo = CustomTransform.GetLanguageStringDefault("SendExtendDataSuccessd", base.LanguageTable,"发送成功！");
                CustomMessageBox.ShowCustomMessageBox(base.ParentForm, strInfo, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
            }
            else
            {
                strInfo = CustomTransform.GetLanguageStringDefault("SendExtendDataFault", base.LanguageTable, "发送失败！");
                CustomMessageBox.ShowCustomMessageBox(base.ParentForm, strInfo, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
            }
        }

        #endregion 


    }
}

/*
 * Windows Forms control that edits the HX6016ND shadow elimination level and writes it to the
 * hardware. It keeps its own clone of the chip parameter. The ScanBdProp setter clones the board's
 * parameter in, and the numeric box is filled from it on Load. SaveDecodeParam and the Send button
 * write the box back into it, and the ScanBdProp getter copies it out to the board's parameter.
 * Send writes level + 7 to register address 0x0200018e asynchronously, and CompleteRequestDealing
 * reports the result on the UI thread using messages loaded on Load.
 */
using Nova.Control;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using Nova.Message;
using Nova.Message.Common;
using Nova.Windows.Forms;
using System;
using System.ComponentModel.Composition;


namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>
    /// HX6016ND译码芯片设置
    /// </summary>
    [Export(typeof(UC_DecodeMode_Base))]
    public partial class UC_HX6016NDDecode : UC_DecodeMode_Base
    {
        /// <summary>
        /// HX6016ND译码芯片参数类
        /// </summary>
        private ChipHX6016NDDecodeParam _decodeChipProperty = new ChipHX6016NDDecodeParam();

        /// <summary>
        /// HX6016ND译码芯片参数类
        /// </summary>
        public ChipHX6016NDDecodeParam DecodeChipProperty { get => _decodeChipProperty; set => _decodeChipProperty = (ChipHX6016NDDecodeParam)value.Clone(); }

        /// <summary>
        /// 接收卡属性
        /// </summary>
        private Common.ScanBoardProperty _scanBdProp = null;

        /// <summary>
        /// 接收卡属性
        /// </summary>
        public override Common.ScanBoardProperty ScanBdProp
        {
            get
            {
                // Every read pushes the edited values into the board's own parameter object; if
                // that object is not an HX6016ND parameter, CopyTo returns false and nothing is
                // copied.
                _decodeChipProperty.CopyTo(_scanBdProp.DecodeChipParamExtendProp as ChipHX6016NDDecodeParam);

                return _scanBdProp;
            }
            set
            {
                // A null board is ignored and the previous board is kept.
                if (value != null)
                {
                    ChipHX6016NDDecodeParam decodeParam = value.DecodeChipParamExtendProp as ChipHX6016NDDecodeParam;
                    // When the board holds another chip's parameter, the current edited values are
                    // kept while the board reference is still replaced.
                    if (decodeParam != null)
                    {
                        // Cloned so that edits in this control leave the board unchanged until the
                        // getter copies them back.
                        _decodeChipProperty = (ChipHX6016NDDecodeParam)decodeParam.Clone();
                    }

                    _scanBdProp = value;
                }
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_HX6016NDDecode()
        {
            InitializeComponent();
            // Marks this control as the editor for the HX6016ND decode type.
            DecodeType = DecodeType.DECODE_TYPE_HX6016ND;
        }
        /// <summary>
        /// 保存译码类型设置界面的参数到临时表，该方法的执行时机应该是关闭译码芯片设置窗口时。
        /// </summary>
        public override void SaveDecodeParam()
        {
            if (_decodeChipProperty != null)
            {
                // The box range is 1 to 16, so the stored register lands between 8 and 23.
                _decodeChipProperty.ShadowEliminationLevel = (byte)this.numericUpDown_EliminateShadowLevel.Value;
            }
        }
        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender">发送信息源</param>
        /// <param name="e">发送数据事件</param>
        private void UC_HX6016NDDecode_Load(object sender, EventArgs e)
        {
            if (this._decodeChipProperty == null)
            {
                return;
            }

            // Shows whatever parameter is held when Load fires; if neither ScanBdProp nor
            // DecodeChipProperty was set before that, this is the default level 8.
            this.numericUpDown_EliminateShadowLevel.Value = _decodeChipProperty.ShadowEliminationLevel;

            // Localized texts for CompleteRequestDealing, with built-in fallbacks when the
            // language table lacks the key.
            if (!CustomTransform.GetLanguageString("SendExtendDataSuccessd", LanguageTable, out _successStr))
                _successStr = "发送成功！";
            if (!CustomTransform.GetLanguageString("SendExtendDataFault", LanguageTable, out _failStr))
                _failStr = "发送失败！";
        }

        /// <summary>
        /// 下发消影电位（译码芯片仅此1个走线方式）
        /// </summary>
        /// <param name="sender">发送源</param>
        /// <param name="e">点击事件</param>
        private void Bt_Send_Click(object sender, EventArgs e)
        {
            _decodeChipProperty.ShadowEliminationLevel = (byte)this.numericUpDown_EliminateShadowLevel.Value;
            // Sends level + 7, the same value the setter stores in Registor; for example level 3
            // is sent as 10.
            var value = _decodeChipProperty.ShadowEliminationLevel + 7;
            // The tag selects the success message in CompleteRequestDealing.
            SendRegDataToHW(0x0200018e, new byte[] { (byte)value }, "SendDecodeData");
        }

        public virtual void SendRegDataToHW(uint dataAddr, byte[] data, string strTag)
        {
            // 计算数据段地址
            ushort destAdd = (ushort)(dataAddr >> 16);            //先对32位右移16位，结果转为16位
            // The low 16 bits give the register address, so 0x0200018e splits into 0x0200 and
            // 0x018e, the pair used by GetDecodeParamSendList.
            ushort registerAddr = (ushort)(dataAddr);

            PackageRequestWriteData lPackRequest = new PackageRequestWriteData(this.SelectedPortName, 0xFE,
                       0xFF, 1, 0xFF, 0xFFFF, destAdd,
                       registerAddr, 0x00,
                       CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, strTag, false,
                       data, data.Length, null, CompleteRequestDealing);
            // The write is asynchronous; CompleteRequestDealing runs when it finishes, possibly
            // off the UI thread.
            ServerProxy.SendRequestWriteData(lPackRequest);
        }

        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            // Calls from another thread are marshalled to the UI thread through Invoke and handled
            // there by this same method.
            if (!this.InvokeRequired)
            {
                // Success needs a zero ack code plus successful communication and packaging; any
                // other outcome shows the failure message whatever the tag.
                if ((e.Request.AckCode == 0) && (e.Request.CommResult == Nova.IO.Port.CommResults.Success) &&
                    (e.Request.PackResult == PackageResults.Success))
                {
                    // Only the SendDecodeData tag shows a success message; other tags succeed
                    // silently.
                    switch (e.Request.Tag)
                    {
                        case "SendDecodeData":
                            CustomMessageBox.ShowCustomMessageBox(ParentForm, _successStr, "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconType.Inform);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, _failStr, "", System.Windows.Forms.MessageBoxButtons.OK,
                                                          MessageBoxIconType.Error);
                }
            }
            else
            {
                CompletePackageRequestEventHandler cb = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(cb, new object[] { sender, e });
            }
        }

        /// <summary>
        /// Set on Load; both stay null until the control has loaded.
        /// </summary>
        private string _successStr;
        private string _failStr;
    }
}

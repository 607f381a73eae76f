/*
 * Hosts a WinForms settings panel that edits the decode-chip parameters of a scan board and sends
 * them as a one-byte register write. A cloned working copy of the parameters is taken from the
 * assigned ScanBoardProperty. InitUI loads that copy into the controls when the panel loads.
 * SaveDecodeParam reads the controls back into it, and the ScanBdProp getter copies it onto the
 * board's own parameter object. SendData saves the controls, packs the copy's Registor byte into a
 * broadcast write request, and reports the asynchronous result in a message box on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Composition;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Windows.Forms;
using Nova.Control;
namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Exported through MEF under the base type, so a host importing UC_DecodeMode_Base instances
    /// can find this panel without referencing it directly; DecodeType identifies which chip it
    /// edits.
    /// </summary>
    [Export(typeof(UC_DecodeMode_Base))]
    public class UC_MBS7986Decode : UC_DecodeMode_Base
    {
        /// <summary>
        /// Working copy edited by the controls. It starts as a default instance and is replaced by
        /// a clone whenever a matching board property or DecodeChipProperty is assigned, so edits
        /// never touch the caller's object until the ScanBdProp getter copies them across.
        /// </summary>
        private ChipMBS7986DecodeParam _decodeChipProperty = new ChipMBS7986DecodeParam();
        /// <summary>
        /// Board property supplied by the host; its DecodeChipParamExtendProp is the target that
        /// the ScanBdProp getter writes the working copy into.
        /// </summary>
        private ScanBoardProperty _scanBdProp = null;

        public UC_MBS7986Decode()
        {
            InitializeComponent();

            this.DecodeType = DecodeType.MBS7986;
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent. The working copy must therefore be
        /// assigned before the panel first loads; assigning it later does not refresh the controls.
        /// </summary>
        private void UC_FM7519Decode_Load(object sender, EventArgs e)
        {
            InitUI();
        }

        /// <summary>
        /// The getter returns the live working copy, while the setter stores a clone, so later
        /// changes to the assigned object are not seen here.
        /// </summary>
        public ChipMBS7986DecodeParam DecodeChipProperty
        {
            get { return _decodeChipProperty; }
            set { _decodeChipProperty = (ChipMBS7986DecodeParam)value.Clone(); }
        }

        public override ScanBoardProperty ScanBdProp
        {
            get
            {
                // Requires a non-null ScanBdProp to have been set earlier. If the board's extend
                // property is not an MBS7986 parameter object, the as-cast yields null as the
                // CopyTo target.
                this._decodeChipProperty.CopyTo(this._scanBdProp.DecodeChipParamExtendProp as ChipMBS7986DecodeParam);

                return _scanBdProp;
            }
            set
            {
                // Null assignments are ignored, so the previous board and working copy stay in
                // place.
                if (value != null)
                {
                    // A board whose extend property has a different type is still stored, but the
                    // working copy keeps its previous values.
                    if (value.DecodeChipParamExtendProp is ChipMBS7986DecodeParam)
                    {
                        ChipMBS7986DecodeParam p = value.DecodeChipParamExtendProp as ChipMBS7986DecodeParam;
                        _decodeChipProperty = (ChipMBS7986DecodeParam)p.Clone();
                    }

                    _scanBdProp = value;
                }
            }
        }

        /// <summary>
        /// Writes every control back into the working copy. Each combo box must have a selected
        /// item; InitUI guarantees this by falling back to index 0. The cast of SelectedItem and
        /// the byte conversion rely on that.
        /// </summary>
        public override void SaveDecodeParam()
        {
            if (_decodeChipProperty == null)
            {
                return;
            }

            // Data holds the zero-based code, not the displayed text. For example, choosing "3"
            // stores 2.
            _decodeChipProperty.GhostEliminationLevelCloseTime = Convert.ToByte(((ComboBoxDataSet)comboBox_GhostEliminationLevelCloseTime.SelectedItem).Data);
            _decodeChipProperty.GhostLevelSustainEn = checkBox_GhostLevelSustainEn.Checked;
            _decodeChipProperty.OvertemperatureProtectionEn = checkBox_OvertemperatureProtectionEn.Checked;
            _decodeChipProperty.ConstantCurrentSwitchEn = checkBox_ConstantCurrentSwitchEn.Checked;
            _decodeChipProperty.SelectionOfConstantCurrentCapability = Convert.ToByte(((ComboBoxDataSet)comboBox_SelectionOfConstantCurrentCapability.SelectedItem).Data);
            _decodeChipProperty.ShadowEliminationEnhancedEnable = checkBox_ShadowEliminationEnhanced.Checked;
            _decodeChipProperty.BlankVoltage = Convert.ToByte(((ComboBoxDataSet)comboBox_EliminationVoltage.SelectedItem).Data);
            _decodeChipProperty.BlankMoudle = Convert.ToByte(((ComboBoxDataSet)comboBox_BlankMoudle.SelectedItem).Data);
            _decodeChipProperty.RepeatDecodingEnable = checkBox_RepeatDecoding.Checked;
            // The up-down control is limited to 1..16, so the conversion to byte cannot overflow.
            _decodeChipProperty.NumOfICsInSeries = Convert.ToByte(numericUpDown_NumOfICsInSeries.Value);
        }

        #region 相关数据列表

        /// <summary>
        /// Each entry pairs a one-based display Name with a zero-based Data code, such as "1" to 0
        /// and "4" to 3. InitUI binds DisplayMember to Name and ValueMember to Data.
        /// </summary>
        private static List<ComboBoxDataSet> InitGhostEliminationLevelCloseTimeList()
        {
            List<ComboBoxDataSet> list = new List<ComboBoxDataSet>();

            list.Add(new ComboBoxDataSet("1", 0));
            list.Add(new ComboBoxDataSet("2", 1));
            list.Add(new ComboBoxDataSet("3", 2));
            list.Add(new ComboBoxDataSet("4", 3));

            return list;
        }

        private static List<ComboBoxDataSet> InitSelectionOfConstantCurrentCapabilityList()
        {
            List<ComboBoxDataSet> list = new List<ComboBoxDataSet>();

            list.Add(new ComboBoxDataSet("1", 0));
            list.Add(new ComboBoxDataSet("2", 1));

            return list;
        }

        /// <summary>
        /// Eight entries, display "1" to "8" mapping to codes 0 to 7.
        /// </summary>
        private static List<ComboBoxDataSet> InitBlankMoudleList()
        {
            List<ComboBoxDataSet> list = new List<ComboBoxDataSet>();

            list.Add(new ComboBoxDataSet("1", 0));
            list.Add(new ComboBoxDataSet("2", 1));
            list.Add(new ComboBoxDataSet("3", 2));
            list.Add(new ComboBoxDataSet("4", 3));
            list.Add(new ComboBoxDataSet("5", 4));
            list.Add(new ComboBoxDataSet("6", 5));
            list.Add(new ComboBoxDataSet("7", 6));
            list.Add(new ComboBoxDataSet("8", 7));
            return list;
        }
        #endregion

        #region 用户界面

        /// <summary>
        /// Binds each combo box to a freshly built list and selects the entry whose code equals the
        /// stored value. A new list per combo keeps them from sharing one binding position, so
        /// changing one combo does not move another.
        /// </summary>
        private void InitUI()
        {
            List<ComboBoxDataSet> ghostEliminationLevelCloseTimeList = InitGhostEliminationLevelCloseTimeList();
            this.comboBox_GhostEliminationLevelCloseTime.DataSource = ghostEliminationLevelCloseTimeList;
            this.comboBox_GhostEliminationLevelCloseTime.DisplayMember = "Name";
            this.comboBox_GhostEliminationLevelCloseTime.ValueMember = "Data";

            // If no entry matches, the first entry is selected instead. For example, a stored
            // GhostEliminationLevelCloseTime of 7 shows "1", and the next SaveDecodeParam writes
            // 0.
            ComboBoxDataSet ghostEliminationLevelCloseTimesSelectedItem = (from x in ghostEliminationLevelCloseTimeList
                                                                           where Convert.ToByte(x.Data) == _decodeChipProperty.GhostEliminationLevelCloseTime
                                                                           select x).FirstOrDefault();

            if (ghostEliminationLevelCloseTimesSelectedItem != null)
            {
                comboBox_GhostEliminationLevelCloseTime.SelectedItem = ghostEliminationLevelCloseTimesSelectedItem;
            }
            else
            {
                comboBox_GhostEliminationLevelCloseTime.SelectedIndex = 0;
            }

            List<ComboBoxDataSet> selectionOfConstantCurrentCapabilityList = InitSelectionOfConstantCurrentCapabilityList();
            this.comboBox_SelectionOfConstantCurrentCapability.DataSource = selectionOfConstantCurrentCapabilityList;
            this.comboBox_SelectionOfConstantCurrentCapability.DisplayMember = "Name";
            this.comboBox_SelectionOfConstantCurrentCapability.ValueMember = "Data";

            ComboBoxDataSet SelectionOfConstantCurrentCapabilitySelectedItem = (from x in selectionOfConstantCurrentCapabilityList
                                                                                where Convert.ToByte(x.Data) == _decodeChipProperty.SelectionOfConstantCurrentCapability
                                                                                select x).FirstOrDefault();

            if (SelectionOfConstantCurrentCapabilitySelectedItem != null)
            {
                comboBox_SelectionOfConstantCurrentCapability.SelectedItem = SelectionOfConstantCurrentCapabilitySelectedItem;
            }
            else
            {
                comboBox_SelectionOfConstantCurrentCapability.SelectedIndex = 0;
            }

            // The elimination-voltage combo uses the four-entry list from
            // InitGhostEliminationLevelCloseTimeList, so it offers codes 0 to 3.
            List<ComboBoxDataSet> blankVoltageList = InitGhostEliminationLevelCloseTimeList();
            this.comboBox_EliminationVoltage.DataSource = blankVoltageList;
            this.comboBox_EliminationVoltage.DisplayMember = "Name";
            this.comboBox_EliminationVoltage.ValueMember = "Data";

            ComboBoxDataSet blankVoltageSelectedItem = (from x in blankVoltageList
                                                                           where Convert.ToByte(x.Data) == _decodeChipProperty.BlankVoltage
                                                                           select x).FirstOrDefault();

            if (blankVoltageSelectedItem != null)
            {
                comboBox_EliminationVoltage.SelectedItem = blankVoltageSelectedItem;
            }
            else
            {
                comboBox_EliminationVoltage.SelectedIndex = 0;
            }

            checkBox_ShadowEliminationEnhanced.Checked = _decodeChipProperty.ShadowEliminationEnhancedEnable;
            checkBox_GhostLevelSustainEn.Checked = _decodeChipProperty.GhostLevelSustainEn;
            checkBox_OvertemperatureProtectionEn.Checked = _decodeChipProperty.OvertemperatureProtectionEn;
            checkBox_ConstantCurrentSwitchEn.Checked = _decodeChipProperty.ConstantCurrentSwitchEn;

            List<ComboBoxDataSet> blankMoudleList = InitBlankMoudleList();
            this.comboBox_BlankMoudle.DataSource = blankMoudleList;
            this.comboBox_BlankMoudle.DisplayMember = "Name";
            this.comboBox_BlankMoudle.ValueMember = "Data";

            ComboBoxDataSet blankMoudleSelectedItem = (from x in blankMoudleList
                                                 where Convert.ToByte(x.Data) == _decodeChipProperty.BlankMoudle
                                                 select x).FirstOrDefault();

            if (blankMoudleSelectedItem != null)
            {
                comboBox_BlankMoudle.SelectedItem = blankMoudleSelectedItem;
            }
            else
            {
                comboBox_BlankMoudle.SelectedIndex = 0;
            }

            checkBox_RepeatDecoding.Checked = _decodeChipProperty.RepeatDecodingEnable;
            // The stored count must lie within the control's 1..16 range; NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside it.
            numericUpDown_NumOfICsInSeries.Value =(decimal)(_decodeChipProperty.NumOfICsInSeries);
        }

        private void crystalButton_SewndData_Click(object sender, EventArgs e)
        {
            SendData();
        }
        #endregion

        #region 发送模组数据

        /// <summary>
        /// Returns without sending when no working copy exists. Otherwise it saves the controls
        /// first, so the working copy holds the on-screen values before its Registor byte is read
        /// into the one-byte payload.
        /// </summary>
        private void SendData()
        {
            if (_decodeChipProperty == null)
            {
                return;
            }

            SaveDecodeParam();

            byte[] b = new byte[] { _decodeChipProperty.Registor };

            //组包请求
            PackageRequestWriteData writeData = new PackageRequestWriteData(this.SelectedPortName, //选择的端口名称
                                                    (byte)254,  //发送者层地址
                                                    SystemAddress.SENDER_BROADCAST_ADDRESS,   //发送者逻辑地址
                                                    (byte)1,//接受者地层地址
                                                    SystemAddress.PORT_BROADCAST_ADDRESS,   //接受者数据端口
                                                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,  //接受者逻辑地址
                                                    (ushort)512, //命令类型
                                                    (ushort)398,   //命令码
                                                    (byte)0, //保留
                                                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,  //超时设置
                                                    "SetRegConfigData", //标签字符串
                                                    false,  //是否校验
                                                    b,   //数据内容
                                                    b.Length,  //数据内容长度
                                                    null,  //发送前处理句柄
                                                    new CompletePackageRequestEventHandler(CompleteRequestDealing));  //完成后处理句柄
            // Sending is asynchronous; the outcome arrives later through CompleteRequestDealing.
            this.ServerProxy.SendRequestWriteData(writeData);
        }

        //完成后处理
        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            // The completion callback may run on a non-UI thread. Invoke re-enters this same
            // method on the control's thread and blocks until it finishes, so the message boxes
            // are always shown from the UI thread.
            if (this.InvokeRequired)
            {
                CompletePackageRequestEventHandler h = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(h, new object[] { sender, e });
            }
            else
            {
                HandleRequestResult(e); 
            }
        }

        //解析后的结果
        private void HandleRequestResult(CompletePackageRequestEventArgs e)
        {
            // A request counts as successful only when the acknowledgement code is 0 and both the
            // communication and packing results report success.
            bool isSucceed = e.Request.AckCode == 0 
                                && e.Request.CommResult == CommResults.CommSuccess 
                                && e.Request.PackResult == PackageResults.PackSuccess;

            if (isSucceed)
            {
                // A success with any other tag shows nothing, but every failure shows the error
                // message whatever its tag.
                if (e.Request.Tag == "SetRegConfigData")
                {
                    ShowSuccessMessage();    
                }
            }
            else  
            {
                ShowFailureMessage();
            }
        }

        //消息框显示
        private void ShowSuccessMessage()
        {
            // The text is looked up by key in LanguageTable; the built-in literal is used only
            // when the lookup reports failure.
            string val = string.Empty;

            if (!CustomTransform.GetLanguageString("SendExtendDataSuccessd", this.LanguageTable, out val))
            {
                val = "发送成功！";
            }

            // Owned by ParentForm so the box appears over the window that hosts this panel.
            CustomMessageBox.ShowCustomMessageBox(this.ParentForm, val, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
        }

        private void ShowFailureMessage()
        {
            string val = string.Empty;

            // Same lookup-with-fallback as the success message, but with a different key and the
            // error icon.
            if (!CustomTransform.GetLanguageString("SendExtendDataFault", this.LanguageTable, out val))
            {
                val = "发送失败！";
            }

            CustomMessageBox.ShowCustomMessageBox(this.ParentForm, val, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
        }

        #endregion

        #region 界面设计

        /// <summary>
        /// Container for designer-created components; it is disposed in Dispose when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CrystalButton crystalButton_SewndData;
        private System.Windows.Forms.Label label_GhostEliminationIntensity;
        private System.Windows.Forms.ComboBox comboBox_EliminationVoltage;
        private System.Windows.Forms.CheckBox checkBox_ShadowEliminationEnhanced;
        private System.Windows.Forms.Label checkBox_GhostElimination;
        private System.Windows.Forms.Label label_GhostEliminationLevel;
        private System.Windows.Forms.ComboBox comboBox_BlankMoudle;
        private System.Windows.Forms.Label NumOfICsInSeries;
        private System.Windows.Forms.NumericUpDown numericUpDown_NumOfICsInSeries;
        private System.Windows.Forms.CheckBox checkBox_RepeatDecoding;
        private System.Windows.Forms.Label RepeatDecoding;
        private System.Windows.Forms.ComboBox comboBox_SelectionOfConstantCurrentCapability;
        private System.Windows.Forms.Label label_SelectionOfConstantCurrentCapability;
        private System.Windows.Forms.CheckBox checkBox_ConstantCurrentSwitchEn;
        private System.Windows.Forms.Label label_ConstantCurrentSwitchEn;
        private System.Windows.Forms.CheckBox checkBox_OvertemperatureProtectionEn;
        private System.Windows.Forms.Label label_OvertemperatureProtectionEn;
        private System.Windows.Forms.CheckBox checkBox_GhostLevelSustainEn;
        private System.Windows.Forms.Label label_GhostLevelSustainEn;
        private System.Windows.Forms.ComboBox comboBox_GhostEliminationLevelCloseTime;
        private System.Windows.Forms.Label label_GhostEliminationLevelCloseTime;

        /// <summary>
        /// Disposes the component container only on explicit disposal, not during finalization,
        /// then lets the base class release the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and positions every control and wires the send button's Click and the panel's
        /// Load events. The combo boxes use DropDownList, so users can only pick listed entries.
        /// The up-down control is bounded to 1..16 with a default of 1, which matches the range
        /// that SaveDecodeParam converts to a byte.
        /// </summary>
        private void InitializeComponent()
        {
            this.crystalButton_SewndData = new CrystalButton();
            this.label_GhostEliminationIntensity = new System.Windows.Forms.Label();
            this.comboBox_EliminationVoltage = new System.Windows.Forms.ComboBox();
            this.checkBox_ShadowEliminationEnhanced = new System.Windows.Forms.CheckBox();
            this.checkBox_GhostElimination = new System.Windows.Forms.Label();
            this.label_GhostEliminationLevel = new System.Windows.Forms.Label();
            this.comboBox_BlankMoudle = new System.Windows.Forms.ComboBox();
            this.NumOfICsInSeries = new System.Windows.Forms.Label();
            this.numericUpDown_NumOfICsInSeries = new System.Windows.Forms.NumericUpDown();
            this.checkBox_RepeatDecoding = new System.Windows.Forms.CheckBox();
            this.RepeatDecoding = new System.Windows.Forms.Label();
            this.comboBox_SelectionOfConstantCurrentCapability = new System.Windows.Forms.ComboBox();
            this.label_SelectionOfConstantCurrentCapability = new System.Windows.Forms.Label();
            this.checkBox_ConstantCurrentSwitchEn = new System.Windows.Forms.CheckBox();
            this.label_ConstantCurrentSwitchEn = new System.Windows.Forms.Label();
            this.checkBox_OvertemperatureProtectionEn = new System.Windows.Forms.CheckBox();
            this.label_OvertemperatureProtectionEn = new System.Windows.Forms.Label();
            this.checkBox_GhostLevelSustainEn = new System.Windows.Forms.CheckBox();
            this.label_GhostLevelSustainEn = new System.Windows.Forms.Label();
            this.comboBox_GhostEliminationLevelCloseTime = new System.Windows.Forms.ComboBox();
            this.label_GhostEliminationLevelCloseTime = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NumOfICsInSeries)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalButton_SewndData
            // 
            this.crystalButton_SewndData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_SewndData.AutoEllipsis = true;
            this.crystalButton_SewndData.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_SewndData.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SewndData.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SewndData.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_SewndData.ButtonCornorRadius = 5;
            this.crystalButton_SewndData.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SewndData.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SewndData.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_SewndData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_SewndData.IsButtonFoucs = false;
            this.crystalButton_SewndData.Location = new System.Drawing.Point(341, 372);
            this.crystalButton_SewndData.Name = "crystalButton_SewndData";
            this.crystalButton_SewndData.Size = new System.Drawing.Size(83, 30);
            this.crystalButton_SewndData.TabIndex = 307;
            this.crystalButton_SewndData.Text = "发送";
            this.crystalButton_SewndData.Transparency = 50;
            this.crystalButton_SewndData.UseVisualStyleBackColor = false;
            this.crystalButton_SewndData.Click += new System.EventHandler(this.crystalButton_SewndData_Click);
            // 
            // label_GhostEliminationIntensity
            // 
            this.label_GhostEliminationIntensity.AutoEllipsis = true;
            this.label_GhostEliminationIntensity.Location = new System.Drawing.Point(26, 225);
            this.label_GhostEliminationIntensity.Name = "label_GhostEliminationIntensity";
            this.label_GhostEliminationIntensity.Size = new System.Drawing.Size(111, 22);
            this.label_GhostEliminationIntensity.TabIndex = 310;
            this.label_GhostEliminationIntensity.Text = "上鬼影消除强度：";
            this.label_GhostEliminationIntensity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_EliminationVoltage
            // 
            this.comboBox_EliminationVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_EliminationVoltage.FormattingEnabled = true;
            this.comboBox_EliminationVoltage.Location = new System.Drawing.Point(204, 227);
            this.comboBox_EliminationVoltage.Name = "comboBox_EliminationVoltage";
            this.comboBox_EliminationVoltage.Size = new System.Drawing.Size(93, 20);
            this.comboBox_EliminationVoltage.TabIndex = 311;
            // 
            // checkBox_ShadowEliminationEnhanced
            // 
            this.checkBox_ShadowEliminationEnhanced.Location = new System.Drawing.Point(204, 191);
            this.checkBox_ShadowEliminationEnhanced.Name = "checkBox_ShadowEliminationEnhanced";
            this.checkBox_ShadowEliminationEnhanced.Size = new System.Drawing.Size(216, 22);
            this.checkBox_ShadowEliminationEnhanced.TabIndex = 313;
            this.checkBox_ShadowEliminationEnhanced.Text = "开启";
            this.checkBox_ShadowEliminationEnhanced.UseVisualStyleBackColor = true;
            // 
            // checkBox_GhostElimination
            // 
            this.checkBox_GhostElimination.AutoEllipsis = true;
            this.checkBox_GhostElimination.Location = new System.Drawing.Point(26, 190);
            this.checkBox_GhostElimination.Name = "checkBox_GhostElimination";
            this.checkBox_GhostElimination.Size = new System.Drawing.Size(111, 22);
            this.checkBox_GhostElimination.TabIndex = 312;
            this.checkBox_GhostElimination.Text = "上鬼影消除：";
            this.checkBox_GhostElimination.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_GhostEliminationLevel
            // 
            this.label_GhostEliminationLevel.AutoEllipsis = true;
            this.label_GhostEliminationLevel.Location = new System.Drawing.Point(26, 260);
            this.label_GhostEliminationLevel.Name = "label_GhostEliminationLevel";
            this.label_GhostEliminationLevel.Size = new System.Drawing.Size(111, 22);
            this.label_GhostEliminationLevel.TabIndex = 314;
            this.label_GhostEliminationLevel.Text = "上鬼影消除等级：";
            this.label_GhostEliminationLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_BlankMoudle
            // 
            this.comboBox_BlankMoudle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_BlankMoudle.FormattingEnabled = true;
            this.comboBox_BlankMoudle.Location = new System.Drawing.Point(204, 262);
            this.comboBox_BlankMoudle.Name = "comboBox_BlankMoudle";
            this.comboBox_BlankMoudle.Size = new System.Drawing.Size(93, 20);
            this.comboBox_BlankMoudle.TabIndex = 315;
            // 
            // NumOfICsInSeries
            // 
            this.NumOfICsInSeries.AutoEllipsis = true;
            this.NumOfICsInSeries.Location = new System.Drawing.Point(26, 336);
            this.NumOfICsInSeries.Name = "NumOfICsInSeries";
            this.NumOfICsInSeries.Size = new System.Drawing.Size(111, 22);
            this.NumOfICsInSeries.TabIndex = 706;
            this.NumOfICsInSeries.Text = "IC串联个数：";
            this.NumOfICsInSeries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_NumOfICsInSeries
            // 
            this.numericUpDown_NumOfICsInSeries.Location = new System.Drawing.Point(204, 337);
            this.numericUpDown_NumOfICsInSeries.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.numericUpDown_NumOfICsInSeries.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_NumOfICsInSeries.Name = "numericUpDown_NumOfICsInSeries";
            this.numericUpDown_NumOfICsInSeries.Size = new System.Drawing.Size(94, 21);
            this.numericUpDown_NumOfICsInSeries.TabIndex = 705;
            this.numericUpDown_NumOfICsInSeries.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // checkBox_RepeatDecoding
            // 
            this.checkBox_RepeatDecoding.Location = new System.Drawing.Point(204, 304);
            this.checkBox_RepeatDecoding.Name = "checkBox_RepeatDecoding";
            this.checkBox_RepeatDecoding.Size = new System.Drawing.Size(93, 22);
            this.checkBox_RepeatDecoding.TabIndex = 704;
            this.checkBox_RepeatDecoding.UseVisualStyleBackColor = true;
            // 
            // RepeatDecoding
            // 
            this.RepeatDecoding.AutoEllipsis = true;
            this.RepeatDecoding.Location = new System.Drawing.Point(26, 303);
            this.RepeatDecoding.Name = "RepeatDecoding";
            this.RepeatDecoding.Size = new System.Drawing.Size(111, 22);
            this.RepeatDecoding.TabIndex = 703;
            this.RepeatDecoding.Text = "重复译码：";
            this.RepeatDecoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_SelectionOfConstantCurrentCapability
            // 
            this.comboBox_SelectionOfConstantCurrentCapability.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SelectionOfConstantCurrentCapability.FormattingEnabled = true;
            this.comboBox_SelectionOfConstantCurrentCapability.Location = new System.Drawing.Point(204, 155);
            this.comboBox_SelectionOfConstantCurrentCapability.Name = "comboBox_SelectionOfConstantCurrentCapability";
            this.comboBox_SelectionOfConstantCurrentCapability.Size = new System.Drawing.Size(93, 20);
            this.comboBox_SelectionOfConstantCurrentCapability.TabIndex = 708;
            // 
            // label_SelectionOfConstantCurrentCapability
            // 
            this.label_SelectionOfConstantCurrentCapability.AutoEllipsis = true;
            this.label_SelectionOfConstantCurrentCapability.Location = new System.Drawing.Point(26, 153);
            this.label_SelectionOfConstantCurrentCapability.Name = "label_SelectionOfConstantCurrentCapability";
            this.label_SelectionOfConstantCurrentCapability.Size = new System.Drawing.Size(123, 22);
            this.label_SelectionOfConstantCurrentCapability.TabIndex = 707;
            this.label_SelectionOfConstantCurrentCapability.Text = "恒定电流能力选择：";
            this.label_SelectionOfConstantCurrentCapability.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_ConstantCurrentSwitchEn
            // 
            this.checkBox_ConstantCurrentSwitchEn.Location = new System.Drawing.Point(204, 118);
            this.checkBox_ConstantCurrentSwitchEn.Name = "checkBox_ConstantCurrentSwitchEn";
            this.checkBox_ConstantCurrentSwitchEn.Size = new System.Drawing.Size(216, 22);
            this.checkBox_ConstantCurrentSwitchEn.TabIndex = 710;
            this.checkBox_ConstantCurrentSwitchEn.Text = "开启";
            this.checkBox_ConstantCurrentSwitchEn.UseVisualStyleBackColor = true;
            // 
            // label_ConstantCurrentSwitchEn
            // 
            this.label_ConstantCurrentSwitchEn.AutoEllipsis = true;
            this.label_ConstantCurrentSwitchEn.Location = new System.Drawing.Point(26, 117);
            this.label_ConstantCurrentSwitchEn.Name = "label_ConstantCurrentSwitchEn";
            this.label_ConstantCurrentSwitchEn.Size = new System.Drawing.Size(111, 22);
            this.label_ConstantCurrentSwitchEn.TabIndex = 709;
            this.label_ConstantCurrentSwitchEn.Text = "恒定电流开关：";
            this.label_ConstantCurrentSwitchEn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_OvertemperatureProtectionEn
            // 
            this.checkBox_OvertemperatureProtectionEn.Location = new System.Drawing.Point(204, 90);
            this.checkBox_OvertemperatureProtectionEn.Name = "checkBox_OvertemperatureProtectionEn";
            this.checkBox_OvertemperatureProtectionEn.Size = new System.Drawing.Size(216, 22);
            this.checkBox_OvertemperatureProtectionEn.TabIndex = 712;
            this.checkBox_OvertemperatureProtectionEn.Text = "开启";
            this.checkBox_OvertemperatureProtectionEn.UseVisualStyleBackColor = true;
            // 
            // label_OvertemperatureProtectionEn
            // 
            this.label_OvertemperatureProtectionEn.AutoEllipsis = true;
            this.label_OvertemperatureProtectionEn.Location = new System.Drawing.Point(26, 89);
            this.label_OvertemperatureProtectionEn.Name = "label_OvertemperatureProtectionEn";
            this.label_OvertemperatureProtectionEn.Size = new System.Drawing.Size(111, 22);
            this.label_OvertemperatureProtectionEn.TabIndex = 711;
            this.label_OvertemperatureProtectionEn.Text = "过温度保护：";
            this.label_OvertemperatureProtectionEn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_GhostLevelSustainEn
            // 
            this.checkBox_GhostLevelSustainEn.Location = new System.Drawing.Point(204, 59);
            this.checkBox_GhostLevelSustainEn.Name = "checkBox_GhostLevelSustainEn";
            this.checkBox_GhostLevelSustainEn.Size = new System.Drawing.Size(216, 22);
            this.checkBox_GhostLevelSustainEn.TabIndex = 714;
            this.checkBox_GhostLevelSustainEn.Text = "开启";
            this.checkBox_GhostLevelSustainEn.UseVisualStyleBackColor = true;
            // 
            // label_GhostLevelSustainEn
            // 
            this.label_GhostLevelSustainEn.AutoEllipsis = true;
            this.label_GhostLevelSustainEn.Location = new System.Drawing.Point(26, 58);
            this.label_GhostLevelSustainEn.Name = "label_GhostLevelSustainEn";
            this.label_GhostLevelSustainEn.Size = new System.Drawing.Size(140, 22);
            this.label_GhostLevelSustainEn.TabIndex = 713;
            this.label_GhostLevelSustainEn.Text = "上鬼影消除等级持续：";
            this.label_GhostLevelSustainEn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_GhostEliminationLevelCloseTime
            // 
            this.comboBox_GhostEliminationLevelCloseTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_GhostEliminationLevelCloseTime.FormattingEnabled = true;
            this.comboBox_GhostEliminationLevelCloseTime.Location = new System.Drawing.Point(204, 25);
            this.comboBox_GhostEliminationLevelCloseTime.Name = "comboBox_GhostEliminationLevelCloseTime";
            this.comboBox_GhostEliminationLevelCloseTime.Size = new System.Drawing.Size(93, 20);
            this.comboBox_GhostEliminationLevelCloseTime.TabIndex = 716;
            // 
            // label_GhostEliminationLevelCloseTime
            // 
            this.label_GhostEliminationLevelCloseTime.AutoEllipsis = true;
            this.label_GhostEliminationLevelCloseTime.Location = new System.Drawing.Point(26, 23);
            this.label_GhostEliminationLevelCloseTime.Name = "label_GhostEliminationLevelCloseTime";
            this.label_GhostEliminationLevelCloseTime.Size = new System.Drawing.Size(162, 22);
            this.label_GhostEliminationLevelCloseTime.TabIndex = 715;
            this.label_GhostEliminationLevelCloseTime.Text = "上鬼影消除等级关闭时间：";
            this.label_GhostEliminationLevelCloseTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UC_MBS7986Decode
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.comboBox_GhostEliminationLevelCloseTime);
            this.Controls.Add(this.label_GhostEliminationLevelCloseTime);
            this.Controls.Add(this.checkBox_GhostLevelSustainEn);
            this.Controls.Add(this.label_GhostLevelSustainEn);
            this.Controls.Add(this.checkBox_OvertemperatureProtectionEn);
            this.Controls.Add(this.label_OvertemperatureProtectionEn);
            this.Controls.Add(this.checkBox_ConstantCurrentSwitchEn);
            this.Controls.Add(this.label_ConstantCurrentSwitchEn);
            this.Controls.Add(this.comboBox_SelectionOfConstantCurrentCapability);
            this.Controls.Add(this.label_SelectionOfConstantCurrentCapability);
            this.Controls.Add(this.NumOfICsInSeries);
            this.Controls.Add(this.numericUpDown_NumOfICsInSeries);
            this.Controls.Add(this.checkBox_RepeatDecoding);
            this.Controls.Add(this.RepeatDecoding);
            this.Controls.Add(this.comboBox_BlankMoudle);
            this.Controls.Add(this.label_GhostEliminationLevel);
            this.Controls.Add(this.checkBox_ShadowEliminationEnhanced);
            this.Controls.Add(this.checkBox_GhostElimination);
            this.Controls.Add(this.comboBox_EliminationVoltage);
            this.Controls.Add(this.label_GhostEliminationIntensity);
            this.Controls.Add(this.crystalButton_SewndData);
            this.Name = "UC_MBS7986Decode";
            this.Size = new System.Drawing.Size(459, 421);
            this.Load += new System.EventHandler(this.UC_FM7519Decode_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NumOfICsInSeries)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

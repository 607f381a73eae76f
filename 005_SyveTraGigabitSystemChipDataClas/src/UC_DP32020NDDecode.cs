/*
 * Provides the WinForms control for editing the DP3202 ND blank voltage and blank pattern,
 * exported through MEF as a UC_DecodeMode_Base. The control edits its own clone of the chip
 * parameter object. The ScanBdProp setter takes a fresh clone from the assigned board, and the
 * getter copies the edited values back into that board before returning it. On load the combo box
 * and radio buttons are filled from the clone, and SaveDecodeParam moves their states back into
 * it. The send button saves first, then sends the object and the raw register byte.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using System.ComponentModel.Composition;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Export(typeof(UC_DecodeMode_Base))]
    public partial class UC_DP32020NDDecode : UC_DecodeMode_Base
    {
        #region Property

        /// <summary>
        /// 芯片参数对象
        /// </summary>
        public ChipDP32020NDDecodeParam DecodeChipProperty
        {
            get
            {
                return _decodeChipProperty;
            }
            set
            {
                // Storing a clone keeps edits made here off the caller's object; a null value
                // throws NullReferenceException at the Clone call.
                _decodeChipProperty = (ChipDP32020NDDecodeParam)(value.Clone());
            }
        }


        /// <summary>
        /// 当前扫描板对象
        /// </summary>
        public override ScanBoardProperty ScanBdProp
        {
            get
            {

                // Requires ScanBdProp to have been set first. If the board's extension object is
                // not this chip type, the as cast gives null, CopyTo returns false and the board
                // keeps its old values.
                _decodeChipProperty.CopyTo(_scanBdProp.DecodeChipParamExtendProp as ChipDP32020NDDecodeParam);
                return _scanBdProp;

            }


            set
            {
                if (value != null)
                {
                    // A null board is ignored; a board whose extension is another chip type is
                    // still adopted, but the previous clone stays in use.
                    if (value.DecodeChipParamExtendProp is ChipDP32020NDDecodeParam)
                    {
                        ChipDP32020NDDecodeParam decodeChipPrm = value.DecodeChipParamExtendProp as ChipDP32020NDDecodeParam;
                        // Edits stay in this clone until the ScanBdProp getter writes them back.
                        _decodeChipProperty = (ChipDP32020NDDecodeParam)(decodeChipPrm.Clone());
                    }
                    _scanBdProp = value;
                }

            }
        }
        #endregion

        #region 字段
        /// <summary>
        /// 芯片参数对象
        /// </summary>
        private ChipDP32020NDDecodeParam _decodeChipProperty = new ChipDP32020NDDecodeParam();
        /// <summary>
        /// 当前扫描板对象
        /// </summary>
        private ScanBoardProperty _scanBdProp = null;
        #endregion


        # region ======构造函数和窗体加载事件======
        public UC_DP32020NDDecode()
        {
            InitializeComponent();
            // Tells the base control which decoder type this control edits.
            this.DecodeType = Common.DecodeType.EnumDecTypeDP3202_ND;
        }

        private void UC_DP32020NDDecode_Load(object sender, EventArgs e)
        {
            InitUI();
        }
        #endregion

        # region ======界面初始化======
        /// <summary>
        /// 界面初始化时
        /// </summary>
        private void InitUI()
        {
            InitBlankVoltage();
            // Defaults that UpdateBlankPattern then overwrites from the parameter object.
            radioButton_CommonMoudle.Checked = true;
            radioButton_OpenPlusMoudle.Checked = false;

            // InitBlankVoltage must run first, because selecting an index needs the items to
            // exist.
            UpdateBlankVoltage();
            UpdateBlankPattern();
        }

        #endregion

        #region ======控件事件======

        /// <summary>
        /// 发送参数
        /// </summary>
        private void Bt_Send_Click(object sender, EventArgs e)
        {
            SendData();
        }

        /// <summary>
        /// 保存解码参数对象
        /// </summary>
        public override void SaveDecodeParam()
        {
            // Each save goes through a property setter, so ramTable is rebuilt after each of the
            // two assignments.
            SaveBlankVoltage();
            SaveBlankPattern();
        }

        #endregion

        #region ======Logic======

        /// <summary>
        /// 初始化CB中的消隐电压数据
        /// </summary>
        private void InitBlankVoltage()
        {
            cb_BlankVoltage.Items.Clear();

            // Item index equals the 3-bit voltage code, rising by 0.25V per step from 1.75V, so
            // the default code 4 selects "2.75V"; reordering or removing items changes the stored
            // codes.
            cb_BlankVoltage.Items.Add("1.75V");
            cb_BlankVoltage.Items.Add("2.00V");
            cb_BlankVoltage.Items.Add("2.25V");
            cb_BlankVoltage.Items.Add("2.50V");
            cb_BlankVoltage.Items.Add("2.75V");
            cb_BlankVoltage.Items.Add("3.00V");
            cb_BlankVoltage.Items.Add("3.25V");
            cb_BlankVoltage.Items.Add("3.50V");
        }

        /// <summary>
        /// 刷新消隐电压
        /// </summary>
        private void UpdateBlankVoltage()
        {
            // BlankVoltage is always 0 to 7, within the eight items added by InitBlankVoltage.
            cb_BlankVoltage.SelectedIndex = _decodeChipProperty.BlankVoltage;
        }

        /// <summary>
        /// 刷新消隐模式
        /// </summary>
        private void UpdateBlankPattern()
        {
            if (_decodeChipProperty.BlankPattern == true)
            {
                radioButton_OpenPlusMoudle.Checked = true;
                radioButton_CommonMoudle.Checked = false;
            }
            else
            {
                radioButton_OpenPlusMoudle.Checked = false;
                radioButton_CommonMoudle.Checked = true;
            }

            // These checks make sure at least one of the two radio buttons ends up checked.
            if (radioButton_CommonMoudle.Checked == false)
            {
                radioButton_OpenPlusMoudle.Checked = true;
            }

            if (radioButton_OpenPlusMoudle.Checked == false)
            {
                radioButton_CommonMoudle.Checked = true;
            }


        }

        /// <summary>
        /// 保存消隐电压
        /// </summary>
        private void SaveBlankVoltage()
        {
            // With nothing selected SelectedIndex is -1, which casts to 255, and the BlankVoltage
            // setter keeps only its low three bits, storing code 7.
            _decodeChipProperty.BlankVoltage = (byte)cb_BlankVoltage.SelectedIndex;
        }

        /// <summary>
        /// 保存消隐模式
        /// </summary>
        private void SaveBlankPattern()
        {
            // The second check runs last, so if neither button is checked the pattern ends up
            // false.
            if (radioButton_CommonMoudle.Checked == false)
            {
                _decodeChipProperty.BlankPattern = true;
            }

            if (radioButton_OpenPlusMoudle.Checked == false)
            {
                _decodeChipProperty.BlankPattern = false;
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        private void SendData()
        {
            // Saving first makes both sends below carry the current control values.
            SaveDecodeParam();
            this.SendDecode2_0ParamData(this._decodeChipProperty);
            // 0x200 << 16 | 398 packs high address 0x200 and low address 398 into 0x0200018E, the
            // same register GetDecodeParamSendList targets, and the full register byte is sent.
            this.SendData(new byte[] { _decodeChipProperty.Registor }, 0x200 << 16 | 398, _strDecodeParamTag);
        }

        #endregion
    }
}

/*
 * A WinForms control that edits a DP32019ND decode parameter: a drop-down for the eight blank
 * voltages and two radio buttons for the blank pattern. It works on a private clone of the board's
 * parameter object. The ScanBdProp setter takes that clone and refreshes the controls, and the
 * getter copies the clone back into the board. On Load the drop-down is filled and the controls
 * show the clone. The send button first saves the controls into the clone, then sends the decode
 * table and the single register byte.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.ChipDataClass;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    [Export(typeof(UC_DecodeMode_Base))]
    public partial class UC_DP32019NDDecode : UC_DecodeMode_Base
    {
        #region 成员变量-私有

        /// <summary>
        /// The working copy that every control reads and writes. The board's object changes only
        /// through the ScanBdProp getter.
        /// </summary>
        private ChipDP32019NDDecodeParam _decodeChipProperty = new ChipDP32019NDDecodeParam();
        private ScanBoardProperty _scanBdProp = new ScanBoardProperty();
        #endregion

        #region 成员属性-public 

        /// <summary>
        /// 解耦芯片自定义属性参数
        /// </summary>
        public ChipDP32019NDDecodeParam DecodeChipProperty
        {
            get
            {
                return _decodeChipProperty;
            }
            set
            {
                // Stores a clone, so later edits do not reach the caller's object. A null value
                // throws here.
                _decodeChipProperty = (ChipDP32019NDDecodeParam)value.Clone();
            }
        }

        public override ScanBoardProperty ScanBdProp
        {
            get
            {
                // If the board's extension object is not a ChipDP32019NDDecodeParam, the cast
                // gives null, CopyTo returns false, and the board is left unchanged.
                _decodeChipProperty.CopyTo(_scanBdProp.DecodeChipParamExtendProp as ChipDP32019NDDecodeParam);
                return _scanBdProp;
            }
            set
            {
                if (value != null)
                {
                    if (value.DecodeChipParamExtendProp is ChipDP32019NDDecodeParam)
                    {
                        ChipDP32019NDDecodeParam param = value.DecodeChipParamExtendProp as ChipDP32019NDDecodeParam;
                        // The control edits this copy, and the board only sees the changes when
                        // the getter is read. The controls are refreshed here once they are loaded.
                        _decodeChipProperty = (ChipDP32019NDDecodeParam)param.Clone();
                        // Before Load fills the drop-down, setting SelectedIndex would be out of
                        // range, so the refresh is skipped. InitUI shows the clone later.
                        if (cb_BlankVoltage.Items.Count > 0)
                        {
                            UpdateBlankVoltage();
                            UpdateBlankPattern();
                        }
                    }
                    // The board is kept even when its extension is another chip type. In that case
                    // the getter copies nothing into it.
                    _scanBdProp = value;
                }
            }
        }

        #endregion
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_DP32019NDDecode()
        {
            //初始化界面控件
            InitializeComponent();
            //解码IC类型
            DecodeType = DecodeType.DP32019ND;
        }
        #endregion

        #region  成员方法

        /// <summary>
        /// 保存解码芯片属性值
        /// </summary>
        public override void SaveDecodeParam()
        {
            // The voltage is saved before the pattern. Each setter rebuilds the chip's RAM table.
            SaveBlankVoltage();
            SaveBlankPattern();
        }

        #endregion

        #region 界面交互
        private void UC_DP32129NDDecode_Load(object sender, EventArgs e)
        {
            InitUI();
        }

        private void crystalButton_SewndData_Click(object sender, EventArgs e)
        {
            // Pulls the current control values into the copy, so both sends below use them.
            SaveDecodeParam();
            //发解码表
            SendDecode2_0ParamData(_decodeChipProperty as DecodeChipParamBase);
            // Sends only the register byte, with a fixed address and the decode-parameter tag.
            SendData(new byte[] { _decodeChipProperty.Registor }, 0x0200018Eu, _strDecodeParamTag);

        }

        private void cb_BlankVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The voltage is written to the copy on every selection change, including the changes
            // made while filling and refreshing the list. The pattern radio buttons have no
            // handler and reach the copy only through SaveDecodeParam.
            SaveBlankVoltage();

        }
        #endregion

        #region 界面初始化 更新数据

        private void InitUI()
        {
            InitBlankVoltage();
            // These are defaults only, and UpdateBlankPattern below replaces them from the copy.
            radioButton_CommonMoudle.Checked = true;
            radioButton_OpenPlusMoudle.Checked = false;

            UpdateBlankVoltage();
            UpdateBlankPattern();
        }

        private void InitBlankVoltage()
        {
            cb_BlankVoltage.Items.Clear();
            cb_BlankVoltage.Items.Add("1.75V");
            cb_BlankVoltage.Items.Add("2.00V");
            cb_BlankVoltage.Items.Add("2.25V");
            cb_BlankVoltage.Items.Add("2.50V");
            cb_BlankVoltage.Items.Add("2.75V");
            cb_BlankVoltage.Items.Add("3.00V");
            cb_BlankVoltage.Items.Add("3.25V");
            cb_BlankVoltage.Items.Add("3.50V");
        }

        private void UpdateBlankVoltage()
        {
            // The 3-bit code is 0–7, which matches the eight items added in InitBlankVoltage, so
            // it works directly as the index.
            cb_BlankVoltage.SelectedIndex = _decodeChipProperty.BlankVoltage;
        }

        private void UpdateBlankPattern()
        {
            if (_decodeChipProperty.BlankPattern)
            {
                radioButton_OpenPlusMoudle.Checked = true;
                radioButton_CommonMoudle.Checked = false;
            }
            else
            {
                radioButton_OpenPlusMoudle.Checked = false;
                radioButton_CommonMoudle.Checked = true;
            }
            if (!radioButton_CommonMoudle.Checked)
            {
                radioButton_OpenPlusMoudle.Checked = true;
            }
            if (!radioButton_OpenPlusMoudle.Checked)
            {
                radioButton_CommonMoudle.Checked = true;
            }
        }

        private void SaveBlankVoltage()
        {
            _decodeChipProperty.BlankVoltage = (byte)cb_BlankVoltage.SelectedIndex;
        }

        private void SaveBlankPattern()
        {
            // If neither button is checked, both conditions are true and the pattern ends up
            // false. If only the open-circuit button is checked, it ends up true.
            if (!radioButton_CommonMoudle.Checked)
            {
                _decodeChipProperty.BlankPattern = true;
            }
            if (!radioButton_OpenPlusMoudle.Checked)
            {
                _decodeChipProperty.BlankPattern = false;
            }
        }

        #endregion
    }
}

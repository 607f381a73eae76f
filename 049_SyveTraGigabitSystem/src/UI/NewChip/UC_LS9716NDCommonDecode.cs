/*
 * A WinForms control for editing and sending this chip's blanking voltage. It keeps its own cloned
 * parameter object. That clone is loaded from the assigned scan board's extended decode
 * parameters, shown in a 5–15 numeric box, and pushed back from the box by SaveDecodeParam.
 * Reading ScanBdProp copies the edited voltage back into the board object. Sending first saves
 * from the box, then transmits both the 2.0 decode parameters and the raw byte.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    [Export(typeof(UC_DecodeMode_Base))]
    public partial class UC_LS9716NDCommonDecode : UC_DecodeMode_Base
    {
        /// <summary>
        /// 解码参数
        /// </summary>
        private ChipLS9716NDCommonDecodeParam _decodeChipProperty = new ChipLS9716NDCommonDecodeParam();
        /// <summary>
        /// 解码参数
        /// </summary>
        public ChipLS9716NDCommonDecodeParam DecodeChipProperty
        {
            get
            {
                return _decodeChipProperty;
            }
            set
            {
                // Stores a clone, so edits here do not reach the caller's object until copied
                // back. A null value would throw here.
                _decodeChipProperty = (ChipLS9716NDCommonDecodeParam)value.Clone();
            }
        }

        private ScanBoardProperty _scanBdProp;
        /// <summary>
        /// 扫描板参数
        /// </summary>
        public override ScanBoardProperty ScanBdProp
        {
            get
            {
                // Needs ScanBdProp to have been set first. If the board's extended parameter is
                // another type, `as` yields null, CopyTo returns false, and the board is returned
                // unchanged.
                _decodeChipProperty.CopyTo(_scanBdProp.DecodeChipParamExtendProp as ChipLS9716NDCommonDecodeParam);
                return _scanBdProp;
            }
            set
            {
                if (null != value)
                {
                    // When the board carries another parameter type, the previous
                    // _decodeChipProperty is kept, but the board is still stored below.
                    if (null != value.DecodeChipParamExtendProp && value.DecodeChipParamExtendProp is ChipLS9716NDCommonDecodeParam)
                    {
                        ChipLS9716NDCommonDecodeParam tmp = value.DecodeChipParamExtendProp as ChipLS9716NDCommonDecodeParam;
                        //存储解码芯片参数
                        _decodeChipProperty = (ChipLS9716NDCommonDecodeParam)tmp.Clone();
                    }
                    _scanBdProp = value;
                }
            }
        }
        public override void SaveDecodeParam()
        {
            if (null == _decodeChipProperty)
            {
                return;
            }
            // The box's 5–15 range fits in a byte without loss.
            _decodeChipProperty.ShadowEliminationVoltage = (byte)nud_ShadowEliminationVoltage.Value;
        }

        /// <summary>
        /// 构造
        /// </summary>
        public UC_LS9716NDCommonDecode()
        {
            InitializeComponent();
            DecodeType = DecodeType.ChipLS9716NDCommonT300;
        }

        /// <summary>
        /// 初始化加载参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UC_LS9716CommonDecode_Load(object sender, EventArgs e)
        {
            // Fills the box before the memo is computed, so the memo matches the loaded voltage.
            UpdateDecodeParam();

            UpdateVoltageMemo();
        }
        private void nud_ShadowEliminationVoltage_ValueChanged(object sender, EventArgs e)
        {
            UpdateVoltageMemo();
        }

        private void Bt_Send_Click(object sender, EventArgs e)
        {
            SendData();
        }

        private void UpdateVoltageMemo()
        {
            // Shows (value + 2) / 21 as a fraction of VDD. For example, 12 gives 14/21 = 0.67, 5
            // gives 0.33, and 15 gives 0.81.
            lblVoltageMemo.Text = string.Format("({0:0.00}×VDD)", (float)(nud_ShadowEliminationVoltage.Value + 2) / 21f);
        }
        /// <summary>
        /// 解码参数
        /// </summary>
        private void UpdateDecodeParam()
        {
            if (null == _decodeChipProperty)
            {
                return;
            }
            SetValidateControl(nud_ShadowEliminationVoltage, _decodeChipProperty.ShadowEliminationVoltage);

        }
        /// <summary>
        /// 发送数据
        /// </summary>
        private void SendData()
        {
            #region 数据上传
            if (null == _decodeChipProperty)
            {
                return;
            }

            // Reads the box first, so the send uses what is on screen even if nothing else has
            // saved it.
            SaveDecodeParam();

            //2.0设置解码参数
            SendDecode2_0ParamData(_decodeChipProperty);
            byte[] data = new byte[]
            {
                 _decodeChipProperty.ShadowEliminationVoltage
            };

            // Sends the same single byte that GetDecodeParamSendList builds, to the combined
            // address of its 0x200 and 0x18E parts.
            SendData(data, 0x0200018E, _strDecodeParamTag);
            #endregion
        }
    }
}

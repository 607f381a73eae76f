using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SyveTra.GigabitSystem.Common;

using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.DataClass;
using SyveTra.GigabitSystem.UI.NewChip;

using SyveTra.GigabitSystem.ProtocolEnum;
using Nova.Message.Common;

using SyveTra.GigabitSystem.HardwareCaculator;

using Nova.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// SM16399扩展功能界面类
    /// </summary>
    public partial class UC_SM16399Extend : SyveTra.GigabitSystem.UI.NewChip.UC_ChipExtendBase
    {
        #region 选择电流增益控件

        /// <summary>
        /// Fills both gain controls from the working copy and returns without touching either
        /// control when given null.
        /// </summary>
        private void InitCurrentGain(ChipSM16399RGBVExtendProperty extendProperty)
        {
            if (extendProperty == null)
            {
                return;
            }

            #region 电流增益1
            this.uC_ChipCurrentGain1.GainStepInfo = _extendProperty.CurrentGainStepInfo;

            SetCurrentGain1();
            #endregion

            #region 电流增益2
            this.uC_ChipCurrentGain2.GainStepInfo = _extendProperty.CurrentGainStepInfo;

            SetCurrentGain2();
            #endregion
        }

        /// <summary>
        /// 界面上设置电流增益
        /// </summary>
        private void SetCurrentGain1()
        {
            int tmpRedStepMod = 0;
            float tmpRedActGain = 0;
            // GetStepCurrentGain turns the stored gain into a step index. Only that index reaches
            // the control; the actual gain it returns is not used here.
            _extendProperty.GetStepCurrentGain(_extendProperty.RedGain, out tmpRedStepMod, out tmpRedActGain);

            int tmpGreenStepMod = 0;
            float tmpGreenActGain = 0;
            _extendProperty.GetStepCurrentGain(_extendProperty.GreenGain, out tmpGreenStepMod, out tmpGreenActGain);

            int tmpBlueStepMod = 0;
            float tmpBlueActGain = 0;
            _extendProperty.GetStepCurrentGain(_extendProperty.BlueGain, out tmpBlueStepMod, out tmpBlueActGain);

            this.uC_ChipCurrentGain1.SetCurrentGain(tmpRedStepMod, tmpGreenStepMod, tmpBlueStepMod);
        }

        /// <summary>
        ///  界面上设置电流增益
        /// </summary>
        private void SetCurrentGain2()
        {
            int tmpRedStepMod = 0;
            float tmpRedActGain = 0;
            // Same conversion for the Err gains, which drive the second control used for bad-point
            // removal.
            _extendProperty.GetStepCurrentGain(_extendProperty.ErrRedGain, out tmpRedStepMod, out tmpRedActGain);

            int tmpGreenStepMod = 0;
            float tmpGreenActGain = 0;
            _extendProperty.GetStepCurrentGain(_extendProperty.ErrGreenGain, out tmpGreenStepMod, out tmpGreenActGain);

            int tmpBlueStepMod = 0;
            float tmpBlueActGain = 0;
            _extendProperty.GetStepCurrentGain(_extendProperty.ErrBlueGain, out tmpBlueStepMod, out tmpBlueActGain);

            this.uC_ChipCurrentGain2.SetCurrentGain(tmpRedStepMod, tmpGreenStepMod, tmpBlueStepMod);
        }
        #endregion

        #region 高级模式
        private void InitRegistorList()
        {
            //设置宽度为列表宽度的1/4（减去RowHeadersWidth像素）
            int colWidth = (this.dataGridView_RegistorList.Width - this.dataGridView_RegistorList.RowHeadersWidth) / 4 - 5;


            // Width example: a 628-pixel grid with a 40-pixel row header gives (628 - 40) / 4 - 5
            // = 142 per column. The grid scrolls only vertically, so the 20 pixels kept back
            // matter. Columns and rows are cleared first, so a second call rebuilds the grid
            // instead of appending to it.
            this.dataGridView_RegistorList.Columns.Clear();

            //列标题包含芯片寄存器编号
            DataGridViewTextBoxColumn col0 = new DataGridViewTextBoxColumn();
            col0.Name = "RegistorIndex";
            // Headers come from _strRegistor, so Translate has to run before this method.
            col0.HeaderText = _strRegistor[0];
            col0.DataPropertyName = "RegistorIndex";
            col0.ReadOnly = true;
            col0.SortMode = DataGridViewColumnSortMode.NotSortable;
            col0.Width = colWidth;
            this.dataGridView_RegistorList.Columns.Add(col0);

            //创建红芯片寄存器列
            DataGridViewTextBoxColumn Col1 = new DataGridViewTextBoxColumn();
            Col1.Name = "RedChipRegistor";
            Col1.HeaderText = _strRegistor[1];
            Col1.DataPropertyName = "RedChipRegistor";
            Col1.ReadOnly = true;
            Col1.SortMode = DataGridViewColumnSortMode.NotSortable;
            Col1.Width = colWidth;
            this.dataGridView_RegistorList.Columns.Add(Col1);

            //创建绿芯片寄存器列
            DataGridViewTextBoxColumn Col2 = new DataGridViewTextBoxColumn();
            Col2.Name = "GreenChipRegistor";
            Col2.HeaderText = _strRegistor[2];
            Col2.DataPropertyName = "GreenChipRegistor";
            Col2.ReadOnly = true;
            Col2.SortMode = DataGridViewColumnSortMode.NotSortable;
            Col2.Width = colWidth;
            this.dataGridView_RegistorList.Columns.Add(Col2);

            //创建蓝芯片寄存器列
            DataGridViewTextBoxColumn Col3 = new DataGridViewTextBoxColumn();
            Col3.Name = "BlueChipRegistor";
            Col3.HeaderText = _strRegistor[3];
            Col3.DataPropertyName = "BlueChipRegistor";
            Col3.ReadOnly = true;
            Col3.SortMode = DataGridViewColumnSortMode.NotSortable;
            Col3.Width = colWidth;
            this.dataGridView_RegistorList.Columns.Add(Col3);

            this.dataGridView_RegistorList.Rows.Clear();
            //关闭tab
            this.dataGridView_RegistorList.TabStop = false;

            int idx = 0;
            #region 循环添加表格内容
            // Only REG_LENGTH - 2 registers are listed, so the last two never appear in the grid
            // and are never written back from it. Each colour's RegisterArray needs at least that
            // many entries.
            for (int item = 0; item < (_extendProperty.REG_LENGTH - 2); item++)
            {
                DataGridViewRow tmpRow = new DataGridViewRow();
                tmpRow.Height = 30;
                idx = this.dataGridView_RegistorList.Rows.Add(tmpRow);

                // Column 0 shows a 1-based number, so the row labelled n edits RegisterArray[n -
                // 1]. Values use four uppercase hex digits, a form GetAdvancedFromUI can parse
                // back.
                this.dataGridView_RegistorList.Rows[idx].Cells[0].Value = (item + 1).ToString();
                this.dataGridView_RegistorList.Rows[idx].Cells[1].Value = _extendProperty.RedProperty.RegisterArray[item].ToString("X4");
                this.dataGridView_RegistorList.Rows[idx].Cells[2].Value = _extendProperty.GreenProperty.RegisterArray[item].ToString("X4");
                this.dataGridView_RegistorList.Rows[idx].Cells[3].Value = _extendProperty.BlueProperty.RegisterArray[item].ToString("X4");

                this.dataGridView_RegistorList.Rows[idx].Cells[0].ReadOnly = true;
                this.dataGridView_RegistorList.Rows[idx].Cells[1].ReadOnly = false;
                this.dataGridView_RegistorList.Rows[idx].Cells[2].ReadOnly = false;
                this.dataGridView_RegistorList.Rows[idx].Cells[3].ReadOnly = false;
            }
            #endregion
        }
        /// <summary>
        /// 切换界面模式
        /// </summary>
        /// <param name="enable">切换到高级模式，参数为真；反之，则为假</param>
        private void UpDateModel(bool enable)
        {
            // Needs both the board property and the chip property; with either null the panels,
            // the button text and the stored mode stay as they are.
            if ((_scanBdProp == null) || (_extendProperty == null))
                return;

            // Set while the button text is rewritten, so crystalButton_expert_TextChanged leaves
            // that text alone.
            _isInitUI = true;
            string str = "";
            //判断是否切换至高级模式界面
            if (enable)
            {
                //显示高级模式界面
                panel_Expert.Visible = true;
                //设置按钮显示内容

                if (!CustomTransform.GetLanguageString("CommonsMode",this.LanguageTable,out str))
                {
                    str = "普通模式";
                }
                // The button names the mode it switches to, not the one being shown.
                crystalButton_Advance.Text = str;
                // Values are copied across only after a user toggle. The normal widgets are read
                // into the property first, so the grid refreshed next shows those edits. On load
                // the grid was already filled by InitRegistorList.
                if (_isClick)
                {
                    GetNormalFromUI();
                    UpdateAdvancedUI();

                    _isClick = false;
                }

            }
            else
            {
                //隐藏高级模式界面
                panel_Expert.Visible = false;
                //设置按钮显示内容
                if (!CustomTransform.GetLanguageString("AdvancedMode", this.LanguageTable, out str))
                {
                    str = "高级模式";
                }
                crystalButton_Advance.Text = str;
                if (_isClick)
                {
                    // Grid cells are parsed back into the register arrays here, so a cell holding
                    // non-hex text throws during the switch.
                    GetAdvancedFromUI();
                    _isClick = false;
                }

                // The normal widgets are refreshed on every switch to normal, including the first
                // load.
                UpdateNormalUI();

            }

            // Keeps the stored mode equal to the visible panel; SaveDataParam picks its source
            // from it.
            _extendProperty.IsAdvancedMode = enable;

            _isInitUI = false;
        }
        #endregion
    }
}

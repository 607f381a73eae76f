using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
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
    public partial class UC_SM16399Extend : NewChip.UC_ChipExtendBase
    {
        #region 成员变量

        private ChipSM16399RGBVExtendProperty _extendProperty = new ChipSM16399RGBVExtendProperty();

        private ScanBoardProperty _scanBdProp = new ScanBoardProperty();
        public override ScanBoardProperty ScanBdProp
        {
            get { return _scanBdProp; }
            set
            {
                // value must not be null, because ChipPropey is read before any check. When it
                // holds another chip type, the old working copy and held fields are kept, but the
                // board property is still replaced.
                ChipSM16399RGBVExtendProperty tmpExtendProperty = value.ChipPropey as ChipSM16399RGBVExtendProperty;
                if (tmpExtendProperty != null)
                {
                    // A clone, so this panel's edits reach the caller's object only through
                    // SaveDataParam or the defaults button.
                    _extendProperty = tmpExtendProperty.Clone() as ChipSM16399RGBVExtendProperty;

                    //自己处理的属性，单独hold住
                    _lineScanGrayScale = tmpExtendProperty.LineScanGrayScale;
                    // ResetScanBdPropData writes each of these back after every save, default load
                    // and preset. A field added to this list must be added there too.
                    _refreshMagnificationR = tmpExtendProperty.RefreshMagnificationR;
                    _lowGrayHighEn = tmpExtendProperty.LowGrayHighEn;
                    _lowGrayHigh = tmpExtendProperty.LowGrayHigh;
                    _smartValue = tmpExtendProperty.SmartValue;
                    _littlePeriodCount = tmpExtendProperty.LittlePeriodCount;
                    _setGclkFreqPByMySelfToConfigfile = tmpExtendProperty.SetGclkFreqPByMySelfToConfigfile;
                    _refreshMagnificationP1 = tmpExtendProperty.RefreshMagnificationP1;
                    _refreshMagnificationP2 = tmpExtendProperty.RefreshMagnificationP2;
                    _refreshMagnificationP3 = tmpExtendProperty.RefreshMagnificationP3;
                }

                _scanBdProp = value;
            }
        }

        /// <summary>
        /// These stay 0 or false until a ChipSM16399RGBVExtendProperty is assigned through
        /// ScanBdProp.
        /// </summary>
        int _lineScanGrayScale;
        byte _refreshMagnificationR;
        byte _lowGrayHigh;

        byte _refreshMagnificationP1;
        byte _refreshMagnificationP2;
        byte _refreshMagnificationP3;
        bool _lowGrayHighEn;
        byte _smartValue;
        byte _littlePeriodCount;
        bool _setGclkFreqPByMySelfToConfigfile;

        /// <summary>
        /// Chinese fallbacks. Translate overwrites them in place before InitRegistorList reads them
        /// as headers.
        /// </summary>
        private string[] _strRegistor = new string[] { "寄存器编号", "红芯片", "绿芯片", "蓝芯片" };
        /// <summary>
        /// Set only by the mode button. It tells UpDateModel to copy values between the panels, and
        /// UpDateModel then clears it.
        /// </summary>
        private bool _isClick = false;
        /// <summary>
        /// True only inside UpDateModel.
        /// </summary>
        private bool _isInitUI = false;
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_SM16399Extend()
        {
            // 初始化界面控件
            InitializeComponent();

            this.ChipType = new ChipType(407, false);
        }
        #endregion

        #region 界面控件事件
        /// <summary>
        /// UC_SM16399Extend_Load窗体加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UC_SM16399Extend_Load(object sender, EventArgs e)
        {

            //翻译
            this.UpdateLanguage();

            // Translate has to run before InitRegistorList, which uses the translated header
            // strings.
            this.Translate();

            // The grid rows have to exist before UpDateModel, because UpdateAdvancedUI indexes
            // them directly.
            InitRegistorList();

            InitCurrentGain(_extendProperty);

            // _isClick is false here, so no values are copied between the panels. Only visibility,
            // the button text and, in normal mode, the widgets are set.
            UpDateModel(_extendProperty.IsAdvancedMode);    //修改界面

            // The designer places the expert panel beside the normal one. Moving it onto the same
            // spot and narrowing the control from 1308 to 654 pixels shows one panel at a time.
            panel_Expert.Location = panel_Normal.Location;
            this.Size = new System.Drawing.Size(654, this.Size.Height);
        }

        /// <summary>
        /// 保存对话框上的参数
        /// </summary>
        public override void SaveDataParam()
        {
            // Reads only the active panel; the hidden panel may hold stale values.
            if (_extendProperty.IsAdvancedMode)
            {
                GetAdvancedFromUI();
            }
            else
            {
                GetNormalFromUI();
            }

            // Restores the held-aside fields after the UI read, so the widgets cannot change them.
            ResetScanBdPropData();

            //保存结果
            _scanBdProp.ChipPropey = _extendProperty as ChipBaseExtendPropey;
            // After the assignment above, the board property and the working copy are the same
            // object, so later edits in this panel reach it without another save.
            _extendProperty.CopyTo(ScanBdProp.ChipPropey as ChipSM16399RGBVExtendProperty);

        }

        private void ResetScanBdPropData()
        {
            // The scan type is cast to byte, so only its low 8 bits survive.
            _extendProperty.ScanType = (byte)_scanBdProp.StandardLedModuleProp.ScanType;
            _extendProperty.LineScanGrayScale = _lineScanGrayScale;
            _extendProperty.LowGrayHighEn = _lowGrayHighEn;
            _extendProperty.LowGrayHigh = _lowGrayHigh;
            _extendProperty.SmartValue = _smartValue;
            _extendProperty.LittlePeriodCount = _littlePeriodCount;
            _extendProperty.SetGclkFreqPByMySelfToConfigfile = _setGclkFreqPByMySelfToConfigfile;

            _extendProperty.RefreshMagnificationR = _refreshMagnificationR;
            _extendProperty.RefreshMagnificationP1 = _refreshMagnificationP1;
            _extendProperty.RefreshMagnificationP2 = _refreshMagnificationP2;
            _extendProperty.RefreshMagnificationP3 = _refreshMagnificationP3;
        }

        private void Translate()
        {
            _strRegistor[0] = GetLangControlText(this.LanguageTable, "RegisterID", _strRegistor[0]);
            _strRegistor[1] = GetLangControlText(this.LanguageTable, "RedChip", _strRegistor[1]);
            _strRegistor[2] = GetLangControlText(this.LanguageTable, "GreenChip", _strRegistor[2]);
            _strRegistor[3] = GetLangControlText(this.LanguageTable, "BlueChip", _strRegistor[3]);


            string str;
            if (!CustomTransform.GetLanguageString("CurrentGainOfDecayingPoint", this.LanguageTable, out str))
            {
                str = "去坏点电流增益";
            }
            uC_ChipCurrentGain2.SetTitleText(str);
        }

        /// <summary>
        /// 更新高级模式界面
        /// </summary>
        private void UpdateAdvancedUI()
        {
            // Assumes InitRegistorList has built REG_LENGTH - 2 rows; with fewer rows this throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < (_extendProperty.REG_LENGTH - 2); i++)
            {
                this.dataGridView_RegistorList.Rows[i].Cells[1].Value = _extendProperty.RedProperty.RegisterArray[i].ToString("X4");
                this.dataGridView_RegistorList.Rows[i].Cells[2].Value = _extendProperty.GreenProperty.RegisterArray[i].ToString("X4");
                this.dataGridView_RegistorList.Rows[i].Cells[3].Value = _extendProperty.BlueProperty.RegisterArray[i].ToString("X4");
            }
        }
        /// <summary>
        /// 获取高级模式页面值
        /// </summary>
        private void GetAdvancedFromUI()
        {
            if (this.dataGridView_RegistorList != null)
            {
                // Walks the grid's rows rather than REG_LENGTH. AllowUserToAddRows is off, so
                // there is no blank new row to parse.
                for (int i = 0; i < (this.dataGridView_RegistorList.RowCount); i++)
                {
                    DataGridViewRow dgvrTmp = this.dataGridView_RegistorList.Rows[i];
                    // The base-16 parse accepts either letter case and an optional "0x", so edited
                    // cells need not be in X4 form. Text above FFFF throws OverflowException and
                    // non-hex text throws FormatException; CellEndEdit normally resets such cells
                    // to "0000" before this point.
                    _extendProperty.RedProperty.RegisterArray[i] = Convert.ToUInt16(dgvrTmp.Cells[1].Value.ToString(), 16);
                    _extendProperty.GreenProperty.RegisterArray[i] = Convert.ToUInt16(dgvrTmp.Cells[2].Value.ToString(), 16);
                    _extendProperty.BlueProperty.RegisterArray[i] = Convert.ToUInt16(dgvrTmp.Cells[3].Value.ToString(), 16);
                }
            }
        }
        /// <summary>
        /// 更新普通模式界面
        /// </summary>
        private void UpdateNormalUI()
        {
            #region 红芯片
            SetNumericUpDownControlValue(this.numericUpDown_BlankingGrade1_R, (int)_extendProperty.RedProperty.ShadowEliminationLevel1);
            SetNumericUpDownControlValue(this.numericUpDown_GhostedText_R, (int)_extendProperty.RedProperty.EliminationGhostedText);
            this.checkBox_BlankingOpen2En_R.Checked = _extendProperty.RedProperty.ShadowEliminationLevel2En;
            SetNumericUpDownControlValue(this.numericUpDown_BlankingGrade2_R, (int)_extendProperty.RedProperty.ShadowEliminationLevel2);
            SetNumericUpDownControlValue(this.numericUpDown_FirstLineDarkCompensationGrade_R, (int)_extendProperty.RedProperty.FirstLineDarkCompensationLevel);
            SetNumericUpDownControlValue(this.numericUpDown_FirstLineCompensation_R, (int)_extendProperty.RedProperty.FirstLineDarkCompensationTime);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayHomogeneity_R, (int)_extendProperty.RedProperty.LowAshUniformity);

            SetNumericUpDownControlValue(this.numericUpDown_LowGrayOptimize1_R, (int)_extendProperty.RedProperty.LowAshCompensation1);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayOptimize2_R, (int)_extendProperty.RedProperty.LowAshCompensation2);
            SetNumericUpDownControlValue(this.numericUpDown_GradientTransOptim1_R, (int)_extendProperty.RedProperty.GradientTransitionOptimization1);
            SetNumericUpDownControlValue(this.numericUpDown_GradientTransOptim2_R, (int)_extendProperty.RedProperty.GradientTransitionOptimization2);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayAcrossStripeOptimize_R, (int)_extendProperty.RedProperty.CrossCouplingToAdjust);
            this.checkBox_LedShortCircuitOptim1En_R.Checked = _extendProperty.RedProperty.LedShortCircuitOptimization1En;
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim1_R, (int)_extendProperty.RedProperty.LedShortCircuitOptimization1);
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim2_R, (int)_extendProperty.RedProperty.LedShortCircuitOptimization2);

            this.checkBox_LedShortCircuitOptim3En_R.Checked = _extendProperty.RedProperty.LedShortCircuitOptimization3En;
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim3_R, (int)_extendProperty.RedProperty.LedShortCircuitOptimization3);
            SetNumericUpDownControlValue(this.numericUpDown_CouplingOptimization_R, (int)_extendProperty.RedProperty.CouplingOptimization);
            SetNumericUpDownControlValue(this.numericUpDown_CrossVersionOptim1_R, (int)_extendProperty.RedProperty.CrossVersionOptimization1);
            this.checkBox_CrossVersionOptim2En_R.Checked = _extendProperty.RedProperty.CrossVersionOptimization2En;
            SetNumericUpDownControlValue(this.numericUpDown_CrossVersionOptim2_R, (int)_extendProperty.RedProperty.CrossVersionOptimization2);
            SetNumericUpDownControlValue(this.numericUpDown_CouplingLevel_R, (int)_extendProperty.RedProperty.CouplingLevel);

            SetNumericUpDownControlValue(this.numericUpDown_EliminateOpenCrossGrade_R, (int)_extendProperty.RedProperty.CrossEliminationLevel); 
            #endregion


            #region 绿芯片
            SetNumericUpDownControlValue(this.numericUpDown_BlankingGrade1_G, (int)_extendProperty.GreenProperty.ShadowEliminationLevel1);
            SetNumericUpDownControlValue(this.numericUpDown_GhostedText_G, (int)_extendProperty.GreenProperty.EliminationGhostedText);
            this.checkBox_BlankingOpen2En_G.Checked = _extendProperty.GreenProperty.ShadowEliminationLevel2En;
            SetNumericUpDownControlValue(this.numericUpDown_BlankingGrade2_G, (int)_extendProperty.GreenProperty.ShadowEliminationLevel2);
            SetNumericUpDownControlValue(this.numericUpDown_FirstLineDarkCompensationGrade_G, (int)_extendProperty.GreenProperty.FirstLineDarkCompensationLevel);
            SetNumericUpDownControlValue(this.numericUpDown_FirstLineCompensation_G, (int)_extendProperty.GreenProperty.FirstLineDarkCompensationTime);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayHomogeneity_G, (int)_extendProperty.GreenProperty.LowAshUniformity);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayOptimize1_G, (int)_extendProperty.GreenProperty.LowAshCompensation1);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayOptimize2_G, (int)_extendProperty.GreenProperty.LowAshCompensation2);
            SetNumericUpDownControlValue(this.numericUpDown_GradientTransOptim1_G, (int)_extendProperty.GreenProperty.GradientTransitionOptimization1);
            SetNumericUpDownControlValue(this.numericUpDown_GradientTransOptim2_G, (int)_extendProperty.GreenProperty.GradientTransitionOptimization2);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayAcrossStripeOptimize_G, (int)_extendProperty.GreenProperty.CrossCouplingToAdjust);
            this.checkBox_LedShortCircuitOptim1En_G.Checked = _extendProperty.GreenProperty.LedShortCircuitOptimization1En;
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim1_G, (int)_extendProperty.GreenProperty.LedShortCircuitOptimization1);
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim2_G, (int)_extendProperty.GreenProperty.LedShortCircuitOptimization2);

            this.checkBox_LedShortCircuitOptim3En_G.Checked = _extendProperty.GreenProperty.LedShortCircuitOptimization3En;
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim3_G, (int)_extendProperty.GreenProperty.LedShortCircuitOptimization3);
            SetNumericUpDownControlValue(this.numericUpDown_CouplingOptimization_G, (int)_extendProperty.GreenProperty.CouplingOptimization);
            SetNumericUpDownControlValue(this.numericUpDown_CrossVersionOptim1_G, (int)_extendProperty.GreenProperty.CrossVersionOptimization1);
            this.checkBox_CrossVersionOptim2En_G.Checked = _extendProperty.GreenProperty.CrossVersionOptimization2En;
            SetNumericUpDownControlValue(this.numericUpDown_CrossVersionOptim2_G, (int)_extendProperty.GreenProperty.CrossVersionOptimization2);
            SetNumericUpDownControlValue(this.numericUpDown_CouplingLevel_G, (int)_extendProperty.GreenProperty.CouplingLevel);

            SetNumericUpDownControlValue(this.numericUpDown_EliminateOpenCrossGrade_G, (int)_extendProperty.GreenProperty.CrossEliminationLevel);

            #endregion

            #region 蓝芯片
            SetNumericUpDownControlValue(this.numericUpDown_BlankingGrade1_B, (int)_extendProperty.BlueProperty.ShadowEliminationLevel1);
            SetNumericUpDownControlValue(this.numericUpDown_GhostedText_B, (int)_extendProperty.BlueProperty.EliminationGhostedText);
            this.checkBox_BlankingOpen2En_B.Checked = _extendProperty.BlueProperty.ShadowEliminationLevel2En;
            SetNumericUpDownControlValue(this.numericUpDown_BlankingGrade2_B, (int)_extendProperty.BlueProperty.ShadowEliminationLevel2);
            SetNumericUpDownControlValue(this.numericUpDown_FirstLineDarkCompensationGrade_B, (int)_extendProperty.BlueProperty.FirstLineDarkCompensationLevel);
            SetNumericUpDownControlValue(this.numericUpDown_FirstLineCompensation_B, (int)_extendProperty.BlueProperty.FirstLineDarkCompensationTime);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayHomogeneity_B, (int)_extendProperty.BlueProperty.LowAshUniformity);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayOptimize1_B, (int)_extendProperty.BlueProperty.LowAshCompensation1);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayOptimize2_B, (int)_extendProperty.BlueProperty.LowAshCompensation2);
            SetNumericUpDownControlValue(this.numericUpDown_GradientTransOptim1_B, (int)_extendProperty.BlueProperty.GradientTransitionOptimization1);
            SetNumericUpDownControlValue(this.numericUpDown_GradientTransOptim2_B, (int)_extendProperty.BlueProperty.GradientTransitionOptimization2);
            SetNumericUpDownControlValue(this.numericUpDown_LowGrayAcrossStripeOptimize_B, (int)_extendProperty.BlueProperty.CrossCouplingToAdjust);
            this.checkBox_LedShortCircuitOptim1En_B.Checked = _extendProperty.BlueProperty.LedShortCircuitOptimization1En;
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim1_B, (int)_extendProperty.BlueProperty.LedShortCircuitOptimization1);
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim2_B, (int)_extendProperty.BlueProperty.LedShortCircuitOptimization2);

            this.checkBox_LedShortCircuitOptim3En_B.Checked = _extendProperty.BlueProperty.LedShortCircuitOptimization3En;
            SetNumericUpDownControlValue(this.numericUpDown_LedShortCircuitOptim3_B, (int)_extendProperty.BlueProperty.LedShortCircuitOptimization3);
            SetNumericUpDownControlValue(this.numericUpDown_CouplingOptimization_B, (int)_extendProperty.BlueProperty.CouplingOptimization);
            SetNumericUpDownControlValue(this.numericUpDown_CrossVersionOptim1_B, (int)_extendProperty.BlueProperty.CrossVersionOptimization1);
            this.checkBox_CrossVersionOptim2En_B.Checked = _extendProperty.BlueProperty.CrossVersionOptimization2En;


            SetNumericUpDownControlValue(this.numericUpDown_CrossVersionOptim2_B, (int)_extendProperty.BlueProperty.CrossVersionOptimization2);
            SetNumericUpDownControlValue(this.numericUpDown_CouplingLevel_B, (int)_extendProperty.BlueProperty.CouplingLevel);
            
            SetNumericUpDownControlValue(this.numericUpDown_EliminateOpenCrossGrade_B, (int)_extendProperty.BlueProperty.CrossEliminationLevel);

            #endregion

            this.checkBox_SleepMode.Checked = _extendProperty.SleepMode;
            this.checkBox_SmartEnergySaving.Checked = _extendProperty.SmartEnergySaving;
            this.checkBox_TakePhotoOptim.Checked = _extendProperty.TakePhotosOptimization;
            this.checkBox_OpenCircuitCheckEnable.Checked = _extendProperty.OpenCircuitCheckEnable;
            // The bad-point button follows the open-circuit box here, as it does in the box's
            // Click handler. Setting Checked does not raise Click, so this refresh sends nothing
            // to the hardware.
            this.crystalButton_SetConfig.Enabled = checkBox_OpenCircuitCheckEnable.Checked;

            SetCurrentGain2();

            #region 电流增益1
            SetCurrentGain1();
            #endregion
        }
        /// <summary>
        /// 获取普通模式界面值
        /// </summary>
        private void GetNormalFromUI()
        {
            #region 红芯片
            // Casts from decimal to byte are range-checked and throw OverflowException. Every
            // widget read as byte here has a designer maximum of 31 or less.
            _extendProperty.RedProperty.ShadowEliminationLevel1 = (byte)this.numericUpDown_BlankingGrade1_R.Value;
            _extendProperty.RedProperty.EliminationGhostedText = (byte)this.numericUpDown_GhostedText_R.Value;
            _extendProperty.RedProperty.ShadowEliminationLevel2En = this.checkBox_BlankingOpen2En_R.Checked;
            _extendProperty.RedProperty.ShadowEliminationLevel2 = (byte)this.numericUpDown_BlankingGrade2_R.Value;
            _extendProperty.RedProperty.FirstLineDarkCompensationLevel = (byte)this.numericUpDown_FirstLineDarkCompensationGrade_R.Value;
            _extendProperty.RedProperty.FirstLineDarkCompensationTime = (byte)this.numericUpDown_FirstLineCompensation_R.Value;
            _extendProperty.RedProperty.LowAshUniformity = (byte)this.numericUpDown_LowGrayHomogeneity_R.Value;

            _extendProperty.RedProperty.LowAshCompensation1 = (byte)this.numericUpDown_LowGrayOptimize1_R.Value;
            _extendProperty.RedProperty.LowAshCompensation2 = (byte)this.numericUpDown_LowGrayOptimize2_R.Value;
            _extendProperty.RedProperty.GradientTransitionOptimization1 = (byte)this.numericUpDown_GradientTransOptim1_R.Value;
            _extendProperty.RedProperty.GradientTransitionOptimization2 = (byte)this.numericUpDown_GradientTransOptim2_R.Value;
            _extendProperty.RedProperty.CrossCouplingToAdjust = (byte)this.numericUpDown_LowGrayAcrossStripeOptimize_R.Value;
            _extendProperty.RedProperty.LedShortCircuitOptimization1En = this.checkBox_LedShortCircuitOptim1En_R.Checked;
            _extendProperty.RedProperty.LedShortCircuitOptimization1 = (byte)this.numericUpDown_LedShortCircuitOptim1_R.Value;
            _extendProperty.RedProperty.LedShortCircuitOptimization2 = (byte)this.numericUpDown_LedShortCircuitOptim2_R.Value;

            _extendProperty.RedProperty.LedShortCircuitOptimization3En = this.checkBox_LedShortCircuitOptim3En_R.Checked;
            _extendProperty.RedProperty.LedShortCircuitOptimization3 = (byte)this.numericUpDown_LedShortCircuitOptim3_R.Value;
            _extendProperty.RedProperty.CouplingOptimization = (byte)this.numericUpDown_CouplingOptimization_R.Value;
            // Cross-board optimisation 1 and coupling level allow up to 1023, so they are read as
            // ushort; a byte cast of 1023 would throw.
            _extendProperty.RedProperty.CrossVersionOptimization1 = (ushort)this.numericUpDown_CrossVersionOptim1_R.Value;
            _extendProperty.RedProperty.CrossVersionOptimization2En = this.checkBox_CrossVersionOptim2En_R.Checked;
            _extendProperty.RedProperty.CrossVersionOptimization2 = (byte)this.numericUpDown_CrossVersionOptim2_R.Value;
            _extendProperty.RedProperty.CouplingLevel = (ushort)this.numericUpDown_CouplingLevel_R.Value;

            _extendProperty.RedProperty.CrossEliminationLevel = (byte)this.numericUpDown_EliminateOpenCrossGrade_R.Value;
            #endregion


            #region 绿芯片
            _extendProperty.GreenProperty.ShadowEliminationLevel1 = (byte)this.numericUpDown_BlankingGrade1_G.Value;
            _extendProperty.GreenProperty.EliminationGhostedText = (byte)this.numericUpDown_GhostedText_G.Value;
            _extendProperty.GreenProperty.ShadowEliminationLevel2En = this.checkBox_BlankingOpen2En_G.Checked;
            _extendProperty.GreenProperty.ShadowEliminationLevel2 = (byte)this.numericUpDown_BlankingGrade2_G.Value;
            _extendProperty.GreenProperty.FirstLineDarkCompensationLevel = (byte)this.numericUpDown_FirstLineDarkCompensationGrade_G.Value;
            _extendProperty.GreenProperty.FirstLineDarkCompensationTime = (byte)this.numericUpDown_FirstLineCompensation_G.Value;
            _extendProperty.GreenProperty.LowAshUniformity = (byte)this.numericUpDown_LowGrayHomogeneity_G.Value;
            _extendProperty.GreenProperty.LowAshCompensation1 = (byte)this.numericUpDown_LowGrayOptimize1_G.Value;
            _extendProperty.GreenProperty.LowAshCompensation2 = (byte)this.numericUpDown_LowGrayOptimize2_G.Value;
            _extendProperty.GreenProperty.GradientTransitionOptimization1 = (byte)this.numericUpDown_GradientTransOptim1_G.Value;
            _extendProperty.GreenProperty.GradientTransitionOptimization2 = (byte)this.numericUpDown_GradientTransOptim2_G.Value;
            _extendProperty.GreenProperty.CrossCouplingToAdjust = (byte)this.numericUpDown_LowGrayAcrossStripeOptimize_G.Value;
            _extendProperty.GreenProperty.LedShortCircuitOptimization1En = this.checkBox_LedShortCircuitOptim1En_G.Checked;
            _extendProperty.GreenProperty.LedShortCircuitOptimization1 = (byte)this.numericUpDown_LedShortCircuitOptim1_G.Value;
            _extendProperty.GreenProperty.LedShortCircuitOptimization2 = (byte)this.numericUpDown_LedShortCircuitOptim2_G.Value;

            _extendProperty.GreenProperty.LedShortCircuitOptimization3En = this.checkBox_LedShortCircuitOptim3En_G.Checked;
            _extendProperty.GreenProperty.LedShortCircuitOptimization3 = (byte)this.numericUpDown_LedShortCircuitOptim3_G.Value;
            _extendProperty.GreenProperty.CouplingOptimization = (byte)this.numericUpDown_CouplingOptimization_G.Value;
            _extendProperty.GreenProperty.CrossVersionOptimization1 = (ushort)this.numericUpDown_CrossVersionOptim1_G.Value;
            _extendProperty.GreenProperty.CrossVersionOptimization2En = this.checkBox_CrossVersionOptim2En_G.Checked;
            _extendProperty.GreenProperty.CrossVersionOptimization2 = (byte)this.numericUpDown_CrossVersionOptim2_G.Value;
            _extendProperty.GreenProperty.CouplingLevel = (ushort)this.numericUpDown_CouplingLevel_G.Value;

            _extendProperty.GreenProperty.CrossEliminationLevel = (byte)this.numericUpDown_EliminateOpenCrossGrade_G.Value;
            #endregion

            #region 蓝芯片
            _extendProperty.BlueProperty.ShadowEliminationLevel1 = (byte)this.numericUpDown_BlankingGrade1_B.Value;
            _extendProperty.BlueProperty.EliminationGhostedText = (byte)this.numericUpDown_GhostedText_B.Value;
            _extendProperty.BlueProperty.ShadowEliminationLevel2En = this.checkBox_BlankingOpen2En_B.Checked;
            _extendProperty.BlueProperty.ShadowEliminationLevel2 = (byte)this.numericUpDown_BlankingGrade2_B.Value;
            _extendProperty.BlueProperty.FirstLineDarkCompensationLevel = (byte)this.numericUpDown_FirstLineDarkCompensationGrade_B.Value;
            _extendProperty.BlueProperty.FirstLineDarkCompensationTime = (byte)this.numericUpDown_FirstLineCompensation_B.Value;
            _extendProperty.BlueProperty.LowAshUniformity = (byte)this.numericUpDown_LowGrayHomogeneity_B.Value;
            _extendProperty.BlueProperty.LowAshCompensation1 = (byte)this.numericUpDown_LowGrayOptimize1_B.Value;
            _extendProperty.BlueProperty.LowAshCompensation2 = (byte)this.numericUpDown_LowGrayOptimize2_B.Value;
            _extendProperty.BlueProperty.GradientTransitionOptimization1 = (byte)this.numericUpDown_GradientTransOptim1_B.Value;
            _extendProperty.BlueProperty.GradientTransitionOptimization2 = (byte)this.numericUpDown_GradientTransOptim2_B.Value;
            _extendProperty.BlueProperty.CrossCouplingToAdjust = (byte)this.numericUpDown_LowGrayAcrossStripeOptimize_B.Value;
            _extendProperty.BlueProperty.LedShortCircuitOptimization1En = this.checkBox_LedShortCircuitOptim1En_B.Checked;
            _extendProperty.BlueProperty.LedShortCircuitOptimization1 = (byte)this.numericUpDown_LedShortCircuitOptim1_B.Value;
            _extendProperty.BlueProperty.LedShortCircuitOptimization2 = (byte)this.numericUpDown_LedShortCircuitOptim2_B.Value;

            this._extendProperty.BlueProperty.LedShortCircuitOptimization3En = this.checkBox_LedShortCircuitOptim3En_B.Checked;
            _extendProperty.BlueProperty.LedShortCircuitOptimization3 = (byte)this.numericUpDown_LedShortCircuitOptim3_B.Value;
            _extendProperty.BlueProperty.CouplingOptimization = (byte)this.numericUpDown_CouplingOptimization_B.Value;
            _extendProperty.BlueProperty.CrossVersionOptimization1 = (ushort)this.numericUpDown_CrossVersionOptim1_B.Value;
            _extendProperty.BlueProperty.CrossVersionOptimization2En = this.checkBox_CrossVersionOptim2En_B.Checked;
            _extendProperty.BlueProperty.CrossVersionOptimization2 = (byte)this.numericUpDown_CrossVersionOptim2_B.Value;
            _extendProperty.BlueProperty.CouplingLevel = (ushort)this.numericUpDown_CouplingLevel_B.Value;

            _extendProperty.BlueProperty.CrossEliminationLevel = (byte)this.numericUpDown_EliminateOpenCrossGrade_B.Value;     
            #endregion

            _extendProperty.SleepMode = checkBox_SleepMode.Checked;
            _extendProperty.SmartEnergySaving = this.checkBox_SmartEnergySaving.Checked;
            _extendProperty.TakePhotosOptimization = checkBox_TakePhotoOptim.Checked;
            _extendProperty.OpenCircuitCheckEnable = checkBox_OpenCircuitCheckEnable.Checked;

            int gainRedStep = 0;
            int gainGreenStep = 0;
            int gainBlueStep = 0;
            // Stores the step values the control returns. SetCurrentGain1 converts the stored
            // value again with GetStepCurrentGain when it redraws.
            this.uC_ChipCurrentGain1.GetCurrentGain(out gainRedStep, out gainGreenStep, out gainBlueStep);

            _extendProperty.RedGain = gainRedStep;
            _extendProperty.GreenGain = gainGreenStep;
            _extendProperty.BlueGain = gainBlueStep;

            int errgainRedStep = 0;
            int errgainGreenStep = 0;
            int errgainBlueStep = 0;
            // The second control's values feed the Err gains used by bad-point removal.
            this.uC_ChipCurrentGain2.GetCurrentGain(out errgainRedStep, out errgainGreenStep, out errgainBlueStep);
            _extendProperty.ErrRedGain = errgainRedStep;
            _extendProperty.ErrGreenGain = errgainGreenStep;
            _extendProperty.ErrBlueGain = errgainBlueStep;
        }
        /// <summary>
        /// 单击高级模式按钮时，调整的页面显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_expert_Click(object sender, EventArgs e)
        {
            // Has to be set before UpDateModel, which copies values between the panels only when
            // it is true.
            _isClick = true;
            //点击改变界面模式
            _extendProperty.IsAdvancedMode = !_extendProperty.IsAdvancedMode;
            UpDateModel(_extendProperty.IsAdvancedMode);

        }
        /// <summary>
        /// 手动更新界面上模式按钮名称，需要改变界面模式
        /// 注意：不允许尝试设置属性中的模式名称_extendProperty.IsAdvancedMode； 
        /// 而是设置界面上的模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_expert_TextChanged(object sender, EventArgs e)
        {
            //输出的属性非法，设定为界面模式
            if (!_isInitUI)
            {
                // Runs only for text changes made outside UpDateModel. The text is forced back to
                // the label of the mode opposite the visible panel. Reassigning Text re-enters
                // this handler, and the second pass works out the same label.
                string str;
                if (panel_Expert.Visible)
                {
                    if (!CustomTransform.GetLanguageString("CommonsMode", this.LanguageTable, out str))
                    {
                        str = "普通模式";
                    }
                }
                else
                {
                    if (!CustomTransform.GetLanguageString("SeniorSMode", this.LanguageTable, out str))
                    {
                        str = "高级模式";
                    }
                }

                crystalButton_Advance.Text = str;
            }
        }

        /// <summary>
        /// 按“确认”按钮时，对非法输入进行提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_RegistorList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string str = string.Empty;
            //获取当前行、列的标识
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;


            // The message is loaded before parsing, so both failure paths show the same text.
            if (!CustomTransform.GetLanguageString("InputDataFormatError", this.LanguageTable, out str))
            {
                str = "格式不正确！（请输入0x0000~0xFFFF之间四位十六进制数）";
            }
            //非法输入进行弹出对话框进行提示
            try
            {
                // Parsed as 32-bit, so eight hex digits get through: "1FFFF" gives 131071 and
                // "FFFFFFFF" gives -1. That is why both ends are checked.
                int value = Convert.ToInt32(this.dataGridView_RegistorList.Rows[rowIndex].Cells[columnIndex].Value.ToString(), 16);
                if (value < 0 || value > 0xFFFF)
                {
                    // Out-of-range text becomes "0000", and so does unparsable text in the catch
                    // below, including an emptied cell. Valid input is left as typed, not
                    // reformatted to four digits.
                    this.dataGridView_RegistorList.Rows[rowIndex].Cells[columnIndex].Value = 0.ToString("X4");
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm,str, "", MessageBoxButtons.OK,MessageBoxIconType.Warning);
                }
            }
            catch
            {
                this.dataGridView_RegistorList.Rows[rowIndex].Cells[columnIndex].Value = 0.ToString("X4");
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm,str, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
            }

        }

        #region 下发配置
        /// <summary>
        /// 优化去坏点的基准电流增益
        /// </summary>
        private void SendRemovePointsRegValue()
        {
            //0表基准电流和偏移温度
            byte[] byTmp00 = { 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 0x00, 0x00 };
            byte[] byTmp10 = { 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 0x00, 0x00 };
            // The gains are cast to byte, so only their low 8 bits are kept. This block is 6
            // bytes, while the others are 8.
            byte[] byTmp1 = new byte[6] { ((byte)_extendProperty.ErrRedGain), 0x16, ((byte)_extendProperty.ErrGreenGain), 0x16, ((byte)_extendProperty.ErrBlueGain), 0x16 };//16表电流增益
            byte[] subTmp11 = _extendProperty.GetGroupBytes(0x12);//18表:2002Clk
            byte[] subTmp10 = _extendProperty.GetGroupBytes(0x11);//17表:10Clk

            //0表基准电流和偏移温度
            byte[] byTmp01 = { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 0x00, 0x00 };
            byte[] byTmp11 = { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 0x00, 0x00 };

            // The seven blocks fill consecutive 8-byte slots from 0x1B000300 to 0x1B000330, and
            // they are written only when both group tables are available.
            if ((subTmp10 != null) && (subTmp11 != null))
            {
                //依次配置各个信息
                SendRegDataToHW(0x1B000300u, byTmp00, "");
                SendRegDataToHW(0x1B000308u, byTmp10, "");

                SendRegDataToHW(0x1B000310u, byTmp1, "");

                SendRegDataToHW(0x1B000318u, subTmp11, "");
                SendRegDataToHW(0x1B000320u, subTmp10, "");
                SendRegDataToHW(0x1B000328u, byTmp01, "");
                SendRegDataToHW(0x1B000330u, byTmp11, "");
            }

            // Blocks the UI thread for 50 ms between the table writes and the reset. The reset is
            // sent even when the table writes above were skipped.
            System.Threading.Thread.Sleep(50);

            byte[] reset = { 0x02 };
            // The tag makes CompleteRequestDealing restore the normal gains once this reset is
            // acknowledged.
            SendRegDataToHW(0x0100009Eu, reset, "RemovePointResetCmd");
        }

        /// <summary>
        /// 切换开关路测试配置
        /// </summary>
        private void checkBox_OpenCircuitCheckEnable_Click(object sender,EventArgs e)
        {
            // Takes effect at once: the flag is stored and sent to the hardware on each click,
            // without waiting for the Send button.
            crystalButton_SetConfig.Enabled = checkBox_OpenCircuitCheckEnable.Checked;
            _extendProperty.OpenCircuitCheckEnable = checkBox_OpenCircuitCheckEnable.Checked;
            SetBadPointEnToHW(checkBox_OpenCircuitCheckEnable.Checked);
            // Table 0x11 goes to the lower address and table 0x12 to the higher one here;
            // SendRemovePointsRegValue writes them the other way round.
            SendRegDataToHW(0x1B000088u, _extendProperty.GetGroupBytes(0x11), "");//17表:10Clk
            SendRegDataToHW(0x1B000090u, _extendProperty.GetGroupBytes(0x12), "");//18表:2002Clk
            
        }

        /// <summary>
        /// 去除坏点
        /// </summary>
        private void crystalButton_GetRidOfTheBadPoints_Click(object sender, EventArgs e)
        {
            //需要在界面上发送基准电流增益
            
            int redGain = 0;
            int greenGain = 0;
            int blueGain = 0;
            // Reads the second control now, so removal uses the gains on screen rather than the
            // last saved ones.
            this.uC_ChipCurrentGain2.GetCurrentGain(out redGain, out greenGain, out blueGain);
            _extendProperty.ErrRedGain = redGain;
            _extendProperty.ErrGreenGain = greenGain;
            _extendProperty.ErrBlueGain = blueGain;

            SendRemovePointsRegValue();
        }

        /// <summary>
        /// 发送
        /// </summary>
        private void crystalButton_SewndData_Click(object sender, EventArgs e)
        {
            SendRegData();
        }

        private void SendRegData()
        {
            if (_extendProperty == null)
                return;

            // Saves first, so the property matches the panel before any bytes are built.
            SaveDataParam();

            if (_extendProperty.TakePhotosOptimization)
            {
                // 0x5A turns photo optimisation on and a zero byte turns it off.
                SendRegDataToHW(0x02000168u, new byte[] { 0x5a }, "");//打开拍照优化
            }
            else
            {
                SendRegDataToHW(0x02000168u, new byte[1], "");//关闭拍照优化
            }
            if (_extendProperty.SleepMode)
            {
                // 85 turns sleep mode on and a zero byte turns it off.
                SendRegDataToHW(0x0200015Fu, new byte[] { 85 }, "");//睡眠模式
            }
            else
            {
                SendRegDataToHW(0x0200015Fu, new byte[1], "");//睡眠模式
            }
            byte[] regSpTmp = _extendProperty.GetSpecialGroupBytes();
            // Only this last write is tagged, so a single success message appears after it. The
            // untagged writes above show nothing when they succeed.
            if(regSpTmp != null)
                SendRegDataToHW(0x1B000000u, regSpTmp, "SendRegistorDataToHW");

        }
        protected override void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            // Completion can arrive off the UI thread. Invoke re-runs this handler on the UI
            // thread and waits for it.
            if (this.InvokeRequired)
            {

                CompletePackageRequestEventHandler appenddataevent = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(appenddataevent, new object[] { sender, e });
                return;
            }

            // Success needs a zero ack code plus a successful send and package. Any other result
            // shows the failure message whatever the tag, so every failed write, tagged or not,
            // shows its own box.
            if ((e.Request.AckCode == 0) && (e.Request.CommResult == CommResults.SUCCEED)
                && (e.Request.PackResult == PackageResults.SUCCESS))
            {
                //发送拓展数据成功
                if (e.Request.Tag == "SendRegistorDataToHW")
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm,CustomTransform.GetLanguageStringDefault("SendExtendDataSuccessd", this.LanguageTable, "发送成功！"), "",MessageBoxButtons.OK, MessageBoxIconType.Others);
                }
                if (e.Request.Tag == "RemovePointResetCmd")
                {
                    // Second step of bad-point removal: once the reset is acknowledged, the normal
                    // gains from the first control go back into the property and the register
                    // block is sent again.
                    int redGain = 0;
                    int greenGain = 0;
                    int blueGain = 0;
                    this.uC_ChipCurrentGain1.GetCurrentGain(out redGain, out greenGain, out blueGain);
                    _extendProperty.RedGain = redGain;
                    _extendProperty.GreenGain = greenGain;
                    _extendProperty.BlueGain = blueGain;
                    byte[] subTmp3 = _extendProperty.GetSpecialGroupBytes();
                    if (subTmp3 != null)
                        SendRegDataToHW(0x1B000000u, subTmp3, "RecoverCurrentGain");
                }
                // Third step: removal is reported as done only after the resend with the restored
                // gains is acknowledged.
                if (e.Request.Tag == "RecoverCurrentGain")
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm,CustomTransform.GetLanguageStringDefault("SetDataSuccessd",this.LanguageTable,"去除坏点成功！"), "", MessageBoxButtons.OK, MessageBoxIconType.Others);
                }
            }
            else
            {
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm,CustomTransform.GetLanguageStringDefault("SendExtendDataFault",this.LanguageTable,"发送失败！"), "",MessageBoxButtons.OK, MessageBoxIconType.Others);
            }
        }
        #endregion

        #region button的默认值
        /// <summary>
        /// 恢复高级模式的参数至默认值
        /// </summary>
        private void crystalButton_DefalutValue_Click(object sender, EventArgs e)
        {
            string str = this.GetLangControlText(this.LanguageTable, "MessageBoxContent","恢复默认值?");

            DialogResult res = CustomMessageBox.ShowCustomMessageBox(this.ParentForm,str , "", MessageBoxButtons.OKCancel, MessageBoxIconType.Query);
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // Loads the defaults, restores the held-aside fields, then stores the result into
                // the board property. Nothing is sent to the hardware.
                _extendProperty.SetChipRegisterDefaultValue();

                ResetScanBdPropData();
                //保存结果
                _scanBdProp.ChipPropey = _extendProperty as ChipBaseExtendPropey;
                _extendProperty.CopyTo(ScanBdProp.ChipPropey as ChipSM16399RGBVExtendProperty);

                // Only the visible panel is refreshed, and the stored mode is forced to match it.
                if (panel_Expert.Visible)
                {
                    _extendProperty.IsAdvancedMode = true;
                    UpdateAdvancedUI();
                }
                else
                {
                    _extendProperty.IsAdvancedMode = false;
                    UpdateNormalUI();
                }
            }
        }

        private void CrystalButton_DefaultOne_Click(object sender, EventArgs e)
        {
            // Preset 1 is the plain chip defaults with no overrides.
            SetDefaultRegValueByIndex(1);
        }

        private void CrystalButton_DefaultTwo_Click(object sender, EventArgs e)
        {
            SetDefaultRegValueByIndex(2);
        }

        private void CrystalButton_DefaultThree_Click(object sender, EventArgs e)
        {
            SetDefaultRegValueByIndex(3);
        }

        private void CrystalButton_DefaultFour_Click(object sender, EventArgs e)
        {
            SetDefaultRegValueByIndex(4);
        }
        private void SetDefaultRegValueByIndex(int index)
        {
            // Each preset starts from the chip defaults, so overrides from an earlier preset never
            // carry over.
            _extendProperty.SetChipRegisterDefaultValue();

            ResetScanBdPropData();

            if (index == 2)
            {
                _extendProperty.SetRegDefaultValue(0x03, 0x562);
                _extendProperty.SetRegDefaultValue(0x05, 0x70C, 0x702, 0x702);
                _extendProperty.SetRegDefaultValue(0x06, 0x810);
                _extendProperty.SetRegDefaultValue(0x07, 0x998);
                _extendProperty.SetRegDefaultValue(0x09, 0xB1C);
                _extendProperty.SetRegDefaultValue(0x0A, 0xC32, 0xC0A, 0xC0A);
                _extendProperty.SetRegDefaultValue(0x12, 0x1434, 0x1412, 0x1412);
                _extendProperty.SetRegDefaultValue(0x16, 0x1843, 0x1831, 0x1821);

            }
            else if (index == 3)
            {
                _extendProperty.SetRegDefaultValue(0x03, 0x564);
                _extendProperty.SetRegDefaultValue(0x05, 0x702, 0x70C, 0x719);
                _extendProperty.SetRegDefaultValue(0x06, 0x840);
                _extendProperty.SetRegDefaultValue(0x07, 0x998, 0x998, 0x9D8);
                _extendProperty.SetRegDefaultValue(0x09, 0xB5C);
                _extendProperty.SetRegDefaultValue(0x0A, 0xC0A, 0xC32, 0xC67);
            }
            else if (index == 4)
            {
                _extendProperty.SetRegDefaultValue(0x03, 0x566);
                _extendProperty.SetRegDefaultValue(0x06, 0x880);
                _extendProperty.SetRegDefaultValue(0x07, 0x998, 0x998, 0x9D8);
                _extendProperty.SetRegDefaultValue(0x0C, 0xE01, 0xE04, 0xE07);
                _extendProperty.SetRegDefaultValue(0x12, 0x1414, 0x1412, 0x1422);
                _extendProperty.SetRegDefaultValue(0x16, 0x1821, 0x1831, 0x1842);
            }
            // The preset buttons sit on panel_Normal, so only the normal widgets need refreshing.
            // A preset is neither saved nor sent until SaveDataParam or Send runs.
            UpdateNormalUI();
        }
        #endregion
        #endregion

    }

}

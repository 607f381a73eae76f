/*
 * A WinForms user control, derived from UC_ChipExtendBase and given ChipType.GCT6850, that holds
 * the extended scan-board chip parameters for that chip in many labelled NumericUpDown, ComboBox
 * and CheckBox controls. Assigning ScanBdProp copies the chip-specific part of the incoming board
 * property into a private ChipLS6850ExtendProperty and keeps the board object itself for later
 * reads. AddEventHandlers detaches and then reattaches the input handlers, so the wiring can be
 * redone without duplicates. Translate rewrites the option-text arrays in place from the language
 * table. The control's load work is deferred to OnLoad through the Load event hooked in the
 * constructor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ProtocolEnum;
using Nova.Windows.Forms;
using System.Xml.Schema;
using Nova.Control;
using System.Resources;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class  UC_LS6850Extend : UC_ChipExtendBase
    {
        /// <summary>
        /// Texts for the elimination-mode options. The constructor fills this array before
        /// InitializeComponent, and Translate overwrites it entry by entry, with indexes 0, 1 and 2
        /// paired to the "Close", "Right" and "Left" language keys.
        /// </summary>
        private string[] _eliminateModle;
        /// <summary>
        /// Highest valid low-power mode index. NormalizeLowPowerMode6850Index clamps any mode into
        /// 0..this value, which matches the two entries of _lowPrower.
        /// </summary>
        private const int MaxLowPowerMode6850Index = 1;
        private const int MinGammaStartValue6850 = 1;
        private ScanBoardProperty _scanBdProp;         //自身保存一份扩展属性参数,以备后续设置和读取使用
        private bool _isChangeValue;     //后台程序修改控件环境中控件值时设置为false，前台手动修改控件值为true

        private Hashtable _hsTable;         //界面翻译的内容
        private bool _isInitUI;              //界面初始化

        /// <summary>
        /// Being static readonly, this value is shared by every instance and can be assigned only
        /// in a static initializer or static constructor. With no initializer here, it holds false
        /// until such an assignment.
        /// </summary>
        private static readonly bool SupportColumnBlankingMode6850;

        /// <summary>
        /// Per-instance booleans that start as false for each new control. Each control therefore
        /// tracks these states on its own.
        /// </summary>
        private bool _6850ParamControlsCreated;
        private bool _extendTabControlsShifted;
        private bool _anotherConfigControlsShifted;

        /// <summary>
        /// The full delta is exactly twice the compact one (62 = 2 × 31), and the compact delta
        /// equals HighGrayCompRowHeight.
        /// </summary>
        private const int ExtendTabShiftDeltaFull = 62;
        private const int ExtendTabShiftDeltaCompact = 31;
        private const int NormalSetExtraRowHeight = 112;
        private const int HighGrayCompRowHeight = 31;
        private const int AnotherConfigShiftThresholdY = 300;

        /// <summary>
        /// Inputs for the 6850 parameter rows. Most rows pair a caption label and a range label
        /// with three inputs named for R, G and B. The high-gray row instead uses Box1 to Box3. The
        /// blanking-mode row uses three ComboBoxes and has no range label.
        /// </summary>
        private Label label_BlankingMod;
        private ComboBox comboBox_RColumnBlankingMode;
        private ComboBox comboBox_GColumnBlankingMode;
        private ComboBox comboBox_BColumnBlankingMode;
        private Label label_FirstCompsation;
        private Label label_FirstCompsationRange;
        private NumericUpDown numericUpDown_FirstCompsationR;
        private NumericUpDown numericUpDown_FirstCompsationG;
        private NumericUpDown numericUpDown_FirstCompsationB;
        private Label label_CouplingOptimizationTwo;
        private Label label_CouplingOptimizationTwoRange;
        private NumericUpDown numericUpDown_RCoupOptTwo;
        private NumericUpDown numericUpDown_GCoupOptTwo;
        private NumericUpDown numericUpDown_BCoupOptTwo;
        private Label label_CouplingOptimizationTime1;
        private Label label_CouplingOptTime1Range;
        private NumericUpDown numericUpDown_RCoupOptTime1;
        private NumericUpDown numericUpDown_GCoupOptTime1;
        private NumericUpDown numericUpDown_BCoupOptTime1;
        private Label label_MidGrayCompsention;
        private Label label_MidGrayColorComp6850Range;
        private NumericUpDown numericUpDown_RMidGrayColorComp;
        private NumericUpDown numericUpDown_GMidGrayColorComp;
        private NumericUpDown numericUpDown_BMidGrayColorComp;
        private Label label_ColBlankTimeOne;
        private Label label_ColBlankTime1Range;
        private NumericUpDown numericUpDown_RColBlankTime1;
        private NumericUpDown numericUpDown_GColBlankTime1;
        private NumericUpDown numericUpDown_BColBlankTime1;
        private Label label_CouplingOptimizationTime2;
        private Label label_CouplingOptTime2Range;
        private NumericUpDown numericUpDown_RCoupOptTime2;
        private NumericUpDown numericUpDown_GCoupOptTime2;
        private NumericUpDown numericUpDown_BCoupOptTime2;
        private Label label_HighGrayCompsentionHalf;
        private Label label_HighGrayCompensation12Range;
        private NumericUpDown numericUpDown_HighGrayCompBox1;
        private NumericUpDown numericUpDown_HighGrayCompBox2;
        private NumericUpDown numericUpDown_HighGrayCompBox3;

        private IContainer components;
        private TabControl tabControl_Extend;
        private TabPage tabPage_Common;
        private TabPage tabPage_Extend;
        private GroupBox groupBox_NormalSet;
        private GroupBox groupBox_AnotherConfig;
        /// <summary>
        /// Unlike the private fields around them, the public controls from here on can be reached
        /// from outside this class.
        /// </summary>
        public CrystalButton crystalButton_SendData;
        public GroupBox label_Gain;
        public FloatNumberTextbox floatNumberTextbox_BCurrentGain;
        public FloatNumberTextbox floatNumberTextbox_GCurrentGain;
        public FloatNumberTextbox floatNumberTextbox_RCurrentGain;
        public CheckBox checkBox_WhiteBalance;
        public Label label4;
        public Label label5;
        public Label label6;
        public HScrollBar hScrollBar_BCurrentGain;
        public HScrollBar hScrollBar_GCurrentGain;
        public HScrollBar hScrollBar_RCurrentGain;
        private Label label_BrightnessMaximumUnit;
        private NumericUpDown numericUpDown_BrightnessMaximum;
        private Label label_TheBrightness;
        private NumericUpDown numericUpDown_BLowGrayColorCompensation;
        private NumericUpDown numericUpDown_GLowGrayColorCompensation;
        private Label label_LowGrayColorCompensationUnit;
        private NumericUpDown numericUpDown_RLowGrayColorCompensation;
        private Label label_LowAshColorCastCompensation;
        private NumericUpDown numericUpDown_BVC1;
        private NumericUpDown numericUpDown_GVC1;
        private Label label_VC1Range;
        private NumericUpDown numericUpDown_RVC1;
        private Label label_VC1;
        private NumericUpDown numericUpDown_BBlankingLevel;
        private NumericUpDown numericUpDown_GBlankingLevel;
        private Label label_BlankingLevelRange;
        private NumericUpDown numericUpDown_RBlankingLevel;
        private Label label_ShadowEliminationLevel1;
        private NumericUpDown numericUpDown_BCouplingOptimizationOne;
        private NumericUpDown numericUpDown_GCouplingOptimizationOne;
        private Label label_CouplingOptimizationOneRange;
        private NumericUpDown numericUpDown_RCouplingOptimizationOne;
        private Label label_CrossCouplingToAdjust;
        private NumericUpDown numericUpDown_BCaterpillarOptimization;
        private NumericUpDown numericUpDown_GCaterpillarOptimization;
        private Label label_CaterpillarOptimizationRange;
        private NumericUpDown numericUpDown_RCaterpillarOptimization;
        private Label label_CaterpillarOptimization;
        private NumericUpDown numericUpDown_BTimeDivisionOpen;
        private NumericUpDown numericUpDown_GTimeDivisionOpen;
        private Label label_TimeDivisionOpenRange;
        private NumericUpDown numericUpDown_RTimeDivisionOpen;
        private Label label_TimeDivisionOpen;
        private Label label_PictureOptimizationRange;
        private NumericUpDown numericUpDown_PictureOptimization;
        private Label checkBox_TakePhotosOptimization;
        public Label label_OpenTestGradeRange;
        public NumericUpDown numericUpDown_blueOpenTest;
        public NumericUpDown numericUpDown_greenOpenTest;
        public Label label_OpenTestGrade;
        public NumericUpDown numericUpDown_redOpenTest;
        public CheckBox checkBox_OpenTestSwitch;
        public CheckBox checkBox_GammaParameter;
        public Panel panel_GammaParan;
        public Label label_GammaParaRange;
        public Label label_GammaShiftRange;
        public NumericUpDown numericUpDown_GammaValue;
        public Label label_GammaModulus9960;
        public NumericUpDown numericUpDown_GammaStep;
        public TextBox textBox_minGama;
        public Label label_minGama;
        public CrystalButton crystalButton_DefaultGamma;
        public Label label_MaxGama;
        public Label label_GammaStep;
        public CheckBox checkBox_65535Align;
        public CheckBox checkBox_CustomGamma;
        public Label label_GammaBits;
        public TextBox textBox_GammaBits;
        public NumericUpDown numericUpDown_LineCharge;
        public Label label_LineChargeval;
        public Label label_LineCharge9929;
        public Label label_ModePinControlRange;
        public NumericUpDown numericUpDown_ModePinControlThree;
        public NumericUpDown numericUpDown_ModePinControlTwo;
        public NumericUpDown numericUpDown_ModePinControlOne;
        public Label label_ModePinControl;
        public Label label_CourrentThresholdVoltageLimit;
        public NumericUpDown numericUpDown_CourrentThresholdVoltageThree;
        public NumericUpDown numericUpDown_CourrentThresholdVoltageTwo;
        public Label label_CourrentThresholdVoltage;
        public NumericUpDown numericUpDown_CourrentThresholdVoltageOne;
        private NumericUpDown numericUpDown_CommunicationPWMLow;
        private Label label_CommunicationPWMRange;
        private NumericUpDown numericUpDown_CommunicationPWMHigh;
        private Label label_CommunicationPWM;
        private Label label_MinPWMRange;
        private NumericUpDown numericUpDown_MinPWM;
        private Label label_MinPlus;
        public NumericUpDown numericUpDown_StartColorFour;
        public Label label_StartColorLimit;
        public Label label_StartColor;
        public CrystalButton crystalButton_LineClockPhaseDefual;
        public Label label_LineOutPutDalayLimit;
        public NumericUpDown numericUpDown_LineOutPutDalay;
        public Label label_LineOutPutDalay;
        public Label label_LineClockPhaseLimit;
        public NumericUpDown numericUpDown_LineClockPhase;
        public Label label_LineClockPhase;
        public Label label_RowMergeModeLimit;
        public NumericUpDown numericUpDown_RowMergeMode;
        public Label label_RowMergeMode;
        public Label label_sysClkAndPhase_range;
        public NumericUpDown numericUpDown_sysClkAndPhase;
        public Label label_Frame_range;
        public NumericUpDown numericUpDown_Frame;
        public Label label_sysClkAndPhase;
        public Label label_MHz;
        public Label label_Frequence;
        public Label label_Frame;
        public Label label_FixValueRange;
        public Label label_FixValue;
        public NumericUpDown numericUpDown_FixValue;
        public ComboBoxWithTooltip comboBox_StartRefresh;
        public ComboBoxWithTooltip comboBox_highNumber;
        public Label label_highNumber;
        public Label label_Hz;
        public Label label_StartRefresh;
        public NumericUpDown numericUpDown_Conpensate;
        public ComboBox comboBox_RGBSort;
        public Label label_RGBSort;
        public CrystalButton crystalButton_Conpensate;
        public Label label_ConpenSation;
        private Label label_3DParamRange;
        private NumericUpDown numericUpDown_3DParam;
        private Label label_3DParam;
        private NumericUpDown numericUpDown_MultiRateR;
        private Label label_MultiRateRange;
        private Label label_CurrentResistance;
        public Label label_SlowOpen3;
        public NumericUpDown numericUpDown_ColEliminateUpPointTwo;
        public NumericUpDown numericUpDown_FirstLineBlue;
        public NumericUpDown numericUpDown_FirstLineGreen;
        public Label label_ColEliminateUpPointLimit;
        public Label label_FirstLineRedL;
        public NumericUpDown numericUpDown_ColEliminateUpPointOne;
        public NumericUpDown numericUpDown_FirstLineRed;
        public NumericUpDown numericUpDown_ColEliminateUpPointThree;
        public Label label_SlowOpen1;
        public Label label_SlowOpen2;
        public NumericUpDown numericUpDown_ColUpVoltateOne;
        public Label label__ColUpVoltateLimit;
        public NumericUpDown numericUpDown_ColUpVoltateThree;
        public NumericUpDown numericUpDown_ColUpVoltateTwo;
        public CheckBox checkBox_PassThrough;
        public CheckBox label_ElectricityAmend;
        public CrystalButton crystalButton_Test;
        private NumericUpDown numericUpDown_MultiRateB;
        private NumericUpDown numericUpDown_MultiRateG;
        public CheckBox checkBox_CorrectionEnable;
        public ComboBoxWithTooltip comboBoxWithTooltip1;
        public Label label_FlikerRange;
        public NumericUpDown numericUpDown_Filker;
        public Label label_showHigh;
        public TextBox textBox_MaxGama;

        /// <summary>
        /// Because the event is static, one invocation list is shared by every instance of the
        /// control. A subscriber stays referenced by this static field until it unsubscribes, which
        /// keeps the subscribing object alive for that long.
        /// </summary>
        public static event EventHandler ExtendMaxRefreshChanged;

        /// <summary>
        /// Removing each handler before adding it leaves exactly one subscription per event, even
        /// when this method runs more than once. This works because -= with a delegate that is not
        /// attached does nothing, and delegates to the same method on the same instance compare
        /// equal. The removal and addition halves must list the same pairs. A handler added below
        /// but not removed above would gain one extra call for every repeated run.
        /// </summary>
        private void AddEventHandlers()
        {
            //先取消所有事件
            numericUpDown_GammaValue.ValueChanged -= new EventHandler(this.WhenGammaValueChanged);
            textBox_minGama.TextChanged -= new EventHandler(this.WhenMinGamaTextChanged);
            this.comboBox_highNumber.SelectedIndexChanged -= new EventHandler(this.WhenHighNumberModeSelectedIndexChanged);
            this.comboBox_StartRefresh.SelectedIndexChanged -= new EventHandler(this.WhenStartRefreshSelectedIndexChanged);
            this.numericUpDown_sysClkAndPhase.ValueChanged -= new EventHandler(this.WhenSysClkAndPhaseValueChanged);

            this.crystalButton_SendData.Click -= new EventHandler(this.WhenSendDataClick);
            this.crystalButton_DefaultGamma.Click -= new EventHandler(this.WhenDefaultGammaClick);

            //设备黑场校正
            this.crystalButton_Conpensate.Click -= new EventHandler(this.WhenConpensateClick);
            // One shared handler serves the R, G and B multi-rate inputs, so it is attached once
            // per control, three times in all.
            this.numericUpDown_MultiRateR.ValueChanged -= new EventHandler(this.WhenMultiValueChanged);
            this.numericUpDown_MultiRateG.ValueChanged -= new EventHandler(this.WhenMultiValueChanged);
            this.numericUpDown_MultiRateB.ValueChanged -= new EventHandler(this.WhenMultiValueChanged);

            this.numericUpDown_Conpensate.ValueChanged -= new EventHandler(this.WhenConpensateValueChanged);

            //Gamma步进
            this.numericUpDown_GammaStep.ValueChanged -= this.WhenGammaStepValueChanged;

            //电流阈值电压
            this.numericUpDown_CourrentThresholdVoltageOne.ValueChanged -= 
                new EventHandler(this.numericUpDown_CourrentThresholdVoltage_ValueChanged);
            // The three threshold-voltage inputs share one handler. The three mode-pin inputs
            // below likewise all use the handler named for the first of them.
            this.numericUpDown_CourrentThresholdVoltageTwo.ValueChanged -=
                new EventHandler(this.numericUpDown_CourrentThresholdVoltage_ValueChanged);
            this.numericUpDown_CourrentThresholdVoltageThree.ValueChanged -=
                new EventHandler(this.numericUpDown_CourrentThresholdVoltage_ValueChanged);

            //验证模式引脚控制                     
            this.numericUpDown_ModePinControlOne.ValueChanged -=
                 new EventHandler(this.numericUpDown_ModePinControlOne_ValueChanged);
            this.numericUpDown_ModePinControlTwo.ValueChanged -=
                new EventHandler(this.numericUpDown_ModePinControlOne_ValueChanged);
            this.numericUpDown_ModePinControlThree.ValueChanged -=
                new EventHandler(this.numericUpDown_ModePinControlOne_ValueChanged);
            //电流增益
            this.floatNumberTextbox_RCurrentGain.LostFocus -= new EventHandler(this.floatNumberTextbox_RCurrentGain_LostFocus);
            // Each gain textbox has its own LostFocus handler, so edits reach these handlers only
            // when focus leaves the box, not on each keystroke.
            this.floatNumberTextbox_GCurrentGain.LostFocus -= new EventHandler(this.floatNumberTextbox_GCurrentGain_LostFocus);
            this.floatNumberTextbox_BCurrentGain.LostFocus -= new EventHandler(this.floatNumberTextbox_BCurrentGain_LostFocus);

            //表面打散保护
            this.checkBox_65535Align.CheckedChanged -= new EventHandler(this.checkBox_65535Align_CheckedChanged);
            this.checkBox_CustomGamma.CheckedChanged -= new EventHandler(this.checkBox_CustomGamma_CheckedChanged);

            //再增加事件

            numericUpDown_GammaValue.ValueChanged += new EventHandler(this.WhenGammaValueChanged);
            textBox_minGama.TextChanged += new EventHandler(this.WhenMinGamaTextChanged);
            this.comboBox_highNumber.SelectedIndexChanged += new EventHandler(this.WhenHighNumberModeSelectedIndexChanged);
            this.comboBox_StartRefresh.SelectedIndexChanged += new EventHandler(this.WhenStartRefreshSelectedIndexChanged);
            this.numericUpDown_sysClkAndPhase.ValueChanged += new EventHandler(this.WhenSysClkAndPhaseValueChanged);
            this.crystalButton_SendData.Click += new EventHandler(this.WhenSendDataClick);
            this.crystalButton_DefaultGamma.Click += new EventHandler(this.WhenDefaultGammaClick);

            //设备黑场校正
            this.crystalButton_Conpensate.Click += new EventHandler(this.WhenConpensateClick);

            this.numericUpDown_MultiRateR.ValueChanged += new EventHandler(this.WhenMultiValueChanged);
            this.numericUpDown_MultiRateG.ValueChanged += new EventHandler(this.WhenMultiValueChanged);
            this.numericUpDown_MultiRateB.ValueChanged += new EventHandler(this.WhenMultiValueChanged);

            this.numericUpDown_Conpensate.ValueChanged += new EventHandler(this.WhenConpensateValueChanged);

            //Gamma步进
            this.numericUpDown_GammaStep.ValueChanged += this.WhenGammaStepValueChanged;

            //电流阈值电压
            this.numericUpDown_CourrentThresholdVoltageOne.ValueChanged +=
                new EventHandler(this.numericUpDown_CourrentThresholdVoltage_ValueChanged);
            this.numericUpDown_CourrentThresholdVoltageTwo.ValueChanged +=
                new EventHandler(this.numericUpDown_CourrentThresholdVoltage_ValueChanged);
            this.numericUpDown_CourrentThresholdVoltageThree.ValueChanged +=
                new EventHandler(this.numericUpDown_CourrentThresholdVoltage_ValueChanged);

            //验证模式引脚控制                     
            this.numericUpDown_ModePinControlOne.ValueChanged +=
                 new EventHandler(this.numericUpDown_ModePinControlOne_ValueChanged);
            this.numericUpDown_ModePinControlTwo.ValueChanged +=
                new EventHandler(this.numericUpDown_ModePinControlOne_ValueChanged);
            this.numericUpDown_ModePinControlThree.ValueChanged +=
                new EventHandler(this.numericUpDown_ModePinControlOne_ValueChanged);
            //电流增益
            this.floatNumberTextbox_RCurrentGain.LostFocus += new EventHandler(this.floatNumberTextbox_RCurrentGain_LostFocus);
            this.floatNumberTextbox_GCurrentGain.LostFocus += new EventHandler(this.floatNumberTextbox_GCurrentGain_LostFocus);
            this.floatNumberTextbox_BCurrentGain.LostFocus += new EventHandler(this.floatNumberTextbox_BCurrentGain_LostFocus);

            //表面打散保护
            this.checkBox_65535Align.CheckedChanged += new EventHandler(this.checkBox_65535Align_CheckedChanged);
            this.checkBox_CustomGamma.CheckedChanged += new EventHandler(this.checkBox_CustomGamma_CheckedChanged);

        }

        /// <summary>
        /// The getter returns the stored board object. The setter first copies chip settings out of
        /// value.ChipPropey, when that is a ChipLS6850ExtendProperty, into this control's
        /// extendProperty, and then stores value.
        /// </summary>
        public override ScanBoardProperty ScanBdProp
        {
            get { return _scanBdProp; }
            set
            {
                // `as` yields null instead of throwing when ChipPropey is another property type or
                // null. In that case extendProperty keeps whatever it held before.
                var paramsss = value.ChipPropey as ChipLS6850ExtendProperty;
                // extendProperty is passed as the target, and the field keeps pointing at the same
                // object it had before the call.
                if (paramsss != null)
                    paramsss.CopyTo(extendProperty);
                // This is stored after the copy, so the getter hands back the caller's own board
                // object, not the copied settings.
                _scanBdProp = value;
            }
        }

        /// <summary>
        /// Default texts for the two low-power options. As an instance field initializer, this
        /// gives each control its own array, so Translate changing entries here does not affect
        /// other instances.
        /// </summary>
        private string[] _lowPrower = new[] { "低功耗关闭", "低功耗模式1" };

        /// <summary>
        /// Created along with the control. The ScanBdProp setter fills this object through CopyTo
        /// rather than replacing it.
        /// </summary>
        private ChipLS6850ExtendProperty extendProperty = new ChipLS6850ExtendProperty();

        /// <summary>
        /// Order matters here. _eliminateModle is built before InitializeComponent, and
        /// Initialization runs afterwards, so the chip type and the Load hook are set on a control
        /// whose child controls already exist.
        /// </summary>
        public UC_LS6850Extend()
        {
            _eliminateModle = new[] {"关闭", "启用右", "启用左"};
            InitializeComponent();
            this.Initialization();
        }

        private void Initialization()
        {
            // Marks this control as the GCT6850 editor. ChipType is a member inherited from the
            // base class.
            this.ChipType = ChipType.GCT6850;
           
            // The handler is a lambda, so this subscription cannot later be removed with -=.
            // OnLoad runs when the control loads, not during construction.
            this.Load += (s, e) => { OnLoad(); };
        }

        /// <summary>
        /// Item texts "0" and "1" for the column blanking-mode choices. readonly fixes the array
        /// reference but not its entries.
        /// </summary>
        private readonly string[] _columnBlankingModes = { "0", "1" };

        /// <summary>
        /// Loads the current language table into _hsTable, then replaces each option text through
        /// GetLangControlText. The current text is passed as the last argument, and the returned
        /// text overwrites the array entry. Because the arrays are overwritten in place, a second
        /// call passes already translated text in that argument.
        /// </summary>
        private void Translate()
        {
            // 按语言翻译
            _hsTable = LanguageTable;

            // These lines follow the constructor's array order, with entry 1 paired to the "Right"
            // key and entry 2 to the "Left" key. Reordering either place would mismatch text and
            // option.
            _eliminateModle[0] = GetLangControlText(_hsTable, "Close", _eliminateModle[0]);
            _eliminateModle[1] = GetLangControlText(_hsTable, "Right", _eliminateModle[1]);
            _eliminateModle[2] = GetLangControlText(_hsTable, "Left", _eliminateModle[2]);
            _lowPrower[0] = GetLangControlText(_hsTable, "LowPowerClose", _lowPrower[0]);
            _lowPrower[1] = GetLangControlText(_hsTable, "LowPowerOne", _lowPrower[1]);
            // Among the controls, only the custom-gamma checkbox text is set in this method.
            this.checkBox_CustomGamma.Text = GetLangControlText(_hsTable, "CustomGamma", this.checkBox_CustomGamma.Text);
        }

        /// <summary>
        /// 将低功耗模式索引限制在 0~1：0=关闭低功耗，1=低功耗模式1。
        /// </summary>
        private static int NormalizeLowPowerMode6850Index(int mode)
        {
            // Examples: -2 returns 0, 0 and 1 come back unchanged, and 7 returns
            // MaxLowPowerMode6850Index, which is 1. The result therefore always indexes inside the
            // two-entry _lowPrower array.
            if (mode < 0) return 0;
            if (mode > MaxLowPowerMode6850Index) return MaxLowPowerMode6850Index;
            return mode;
        }
    }
}

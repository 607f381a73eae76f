/*
 * Holds a WinForms panel of chip settings, mostly red, green and blue triples of numeric boxes,
 * plus gain text boxes, check boxes, combo boxes and buttons. The constructor builds the controls,
 * marks the control as serving ChipType.ChipLS6853 and defers further setup to the Load event,
 * which calls OnLoad. Assigning ScanBdProp stores the scan board and, when its chip property is a
 * ChipLS6853ExtendProperty, calls CopyTo on it with the panel's own extendProperty as target.
 * AddEventHandlers binds the controls' events to their handlers and can be called again without
 * doubling any binding. Translate swaps the two low-power option texts for entries from the base
 * class language table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.Common;
using System.ComponentModel;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_LS6853Extend : UC_ChipExtendBase
    {
         /// <summary>
         /// Two-entry string array that the constructor sets to "0" and "1" before the designer
         /// code runs, so it is filled by the time any control exists.
         /// </summary>
         private string[] _eliminateModle;
         /// <summary>
         /// Compile-time constant tag string; being const, it is fixed for every instance and
         /// cannot be changed at run time.
         /// </summary>
         private const string _completedTag = "SendLS6853Extend_Complete";
         /// <summary>
         /// Backing field for ScanBdProp; it stays null until a non-null board property is
         /// assigned, and a later null assignment never clears it.
         /// </summary>
         private ScanBoardProperty _scanBdProp;
         private bool _isChangeValue;
         /// <summary>
         /// Language table cached by Translate from base.LanguageTable; it is null until Translate
         /// has run.
         /// </summary>
         private Hashtable _hsTable;
         private bool _isInitUI;
         private int chipIP;
         /// <summary>
         /// Designer component container; the controls declared below are created and laid out by
         /// InitializeComponent, and the public ones can also be reached by code outside the class.
         /// </summary>
         private IContainer components;
         private TabControl tabControl_Extend;
         private TabPage tabPage_Common;
         private TabPage tabPage_Extend;
         private GroupBox groupBox_NormalSet;
         private GroupBox groupBox_AnotherConfig;
         public Nova.Control.CrystalButton crystalButton_SendData;
         public GroupBox label_Gain;
         public Nova.Control.FloatNumberTextbox floatNumberTextbox_BCurrentGain;
         public Nova.Control.FloatNumberTextbox floatNumberTextbox_GCurrentGain;
         public Nova.Control.FloatNumberTextbox floatNumberTextbox_RCurrentGain;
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
         private Label label_LowGrayColorCompRange;
         private NumericUpDown numericUpDown_RLowGrayColorCompensation;
         private Label label_LowAshColorCastCompensation;
         private NumericUpDown numericUpDown_BVC1;
         private NumericUpDown numericUpDown_GVC1;
         private Label label_VC1Range;
         private NumericUpDown numericUpDown_RVC1;
         private Label label_extendParm3;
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
         public Nova.Control.CrystalButton crystalButton_DefaultGamma;
         public Label label_MaxGama;
         public Label label_GammaStep;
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
         public Nova.Control.CrystalButton crystalButton_LineClockPhaseDefual;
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
         public Nova.Control.ComboBoxWithTooltip comboBox_StartRefresh;
         public Nova.Control.ComboBoxWithTooltip comboBox_highNumber;
         public Label label_highNumber;
         public Label label_Hz;
         public Label label_StartRefresh;
         public NumericUpDown numericUpDown_Conpensate;
         public ComboBox comboBox_RGBSort;
         public Label label_RGBSort;
         public Nova.Control.CrystalButton crystalButton_Conpensate;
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
         private NumericUpDown numericUpDown_MultiRateB;
         private NumericUpDown numericUpDown_MultiRateG;
         public CheckBox checkBox_CorrectionEnable;
         public Nova.Control.ComboBoxWithTooltip comboBoxWithTooltip1;
         public Label label_FlikerRange;
         public NumericUpDown numericUpDown_Filker;
         public Label label_showHigh;
         public TextBox textBox_MaxGama;
         private ComboBox comboBox_BColumnBlankingMode;
         private ComboBox comboBox_GColumnBlankingMode;
         private ComboBox comboBox_RColumnBlankingMode;
         private Label label_BlankingMod;
         private NumericUpDown numericUpDown_BHighGrayCompsention;
         private NumericUpDown numericUpDown_GHighGrayCompsention;
         private NumericUpDown numericUpDown_RHighGrayCompsention;
         private Label label_HighGrayCompsentionHalf;
         private NumericUpDown numericUpDown_BGrayBalanceColorCompsention;
         private NumericUpDown numericUpDown_GGrayBalanceColorCompsention;
         private NumericUpDown numericUpDown_RGrayBalanceColorCompsention;
         private Label label_MidGrayCompsention;
         private NumericUpDown numericUpDown_BExtendParam4;
         private NumericUpDown numericUpDown_GExtendParam4;
         private Label ExtendParam4Range;
         private NumericUpDown numericUpDown_RExtendParam4;
         private Label label_extendParm4;
         private NumericUpDown numericUpDown_BExtendParm6;
         private NumericUpDown numericUpDown_GExtendParm6;
         private Label label_ExtendParm6Range;
         private NumericUpDown numericUpDown_RExtendParm6;
         private Label label_extendParm6;
         private NumericUpDown numericUpDown_BCouplingOptTime;
         private NumericUpDown numericUpDown_GCouplingOptTime;
         private Label label8;
         private NumericUpDown numericUpDown_RCouplingOptTime;
         private Label label_OUHEADD;
         private Label label_GrayBalanceColorCompsentionRange;
         public Label label_FirstCompsationRange;
         public NumericUpDown numericUpDown_FirstCompsationB;
         public NumericUpDown numericUpDown_FirstCompsationG;
         public Label label_FirstCompsation;
         public NumericUpDown numericUpDown_FirstCompsationR;
         private NumericUpDown numericUpDown_BColBlankTime;
         private NumericUpDown numericUpDown_GColBlankTime;
         private Label label_ColBlankTimeRange;
         private NumericUpDown numericUpDown_RColBlankTime;
         private Label label_ColBlankTimeOne;
         /// <summary>
         /// The array reference is readonly but its elements are not, so Translate overwrites both
         /// entries in place. Each lookup passes the current text as its third argument, so the
         /// Chinese texts here are what the lookup starts from.
         /// </summary>
         private readonly string[] _lowPrower = new[] { "低功耗关闭", "低功耗模式1" };
         /// <summary>
         /// Private settings object created with the control and never reassigned in the code here.
         /// ScanBdProp passes it as the CopyTo target instead of keeping the board's own chip
         /// property object.
         /// </summary>
         private ChipLS6853ExtendProperty extendProperty = new ChipLS6853ExtendProperty();

         /// <summary>
         /// Order matters: the array is filled first, then InitializeComponent creates the
         /// controls, and Initialization runs last because it sets ChipType and subscribes to Load
         /// on an object whose controls already exist.
         /// </summary>
         public UC_LS6853Extend()
		 {
             // Set before InitializeComponent, so designer-time code can already read the two
             // entries.
             _eliminateModle = new string[] { "0", "1" };
			 // Must run before anything touches the control fields, which are null until it
			 // creates them.
			 this.InitializeComponent();
             // Only sets ChipType and subscribes to Load here; the rest of the setup waits until
             // the control is loaded.
             this.Initialization();
		 }

         /// <summary>
         /// 添加事件
         /// </summary>
         private void AddEventHandlers()
         {
             //先移除，避免重复添加
             this.numericUpDown_GammaValue.ValueChanged -= WhenGammaValueChanged;
             // In .NET, removing a handler that was never added does nothing, so the first call is
             // harmless too. Any event added to the second block below needs the matching removal
             // here, or every extra call binds it once more.
             this.textBox_minGama.TextChanged -= WhenMinGamaTextChanged;
             // Combo box handlers react to SelectedIndexChanged, which fires for user choices and
             // also for code that sets SelectedIndex.
             this.comboBox_highNumber.SelectedIndexChanged -= WhenHighNumberModeSelectedIndexChanged;
             this.comboBox_StartRefresh.SelectedIndexChanged -= WhenStartRefreshSelectedIndexChanged;
             this.numericUpDown_sysClkAndPhase.ValueChanged -= WhenSysClkAndPhaseValueChanged;
             this.crystalButton_SendData.Click -= WhenSendDataClick;
             this.crystalButton_DefaultGamma.Click -= WhenDefaultGammaClick;
             this.crystalButton_Conpensate.Click -= WhenConpensateClick;

             // One handler serves all three multi-rate boxes, so it receives the sender to know
             // which box changed.
             this.numericUpDown_MultiRateR.ValueChanged -= WhenMultiValueChanged;
             this.numericUpDown_MultiRateG.ValueChanged -= WhenMultiValueChanged;
             this.numericUpDown_MultiRateB.ValueChanged -= WhenMultiValueChanged;
             this.numericUpDown_Conpensate.ValueChanged -= WhenConpensateValueChanged;
             this.numericUpDown_GammaStep.ValueChanged -= WhenGammaStepValueChanged;

             // The three threshold voltage boxes share one handler, so a change in any channel
             // runs the same code.
             this.numericUpDown_CourrentThresholdVoltageOne.ValueChanged -= numericUpDown_CourrentThresholdVoltage_ValueChanged;
             this.numericUpDown_CourrentThresholdVoltageTwo.ValueChanged -= numericUpDown_CourrentThresholdVoltage_ValueChanged;
             this.numericUpDown_CourrentThresholdVoltageThree.ValueChanged -= numericUpDown_CourrentThresholdVoltage_ValueChanged;

             // The handler named after box One is also bound to boxes Two and Three; renaming or
             // splitting it means updating all six lines that name it.
             this.numericUpDown_ModePinControlOne.ValueChanged -= numericUpDown_ModePinControlOne_ValueChanged;
             this.numericUpDown_ModePinControlTwo.ValueChanged -= numericUpDown_ModePinControlOne_ValueChanged;
             this.numericUpDown_ModePinControlThree.ValueChanged -= numericUpDown_ModePinControlOne_ValueChanged;
             // Unlike the numeric boxes, each gain text box has its own handler and reacts on
             // LostFocus, so typing alone does not trigger it; leaving the box does.
             this.floatNumberTextbox_RCurrentGain.LostFocus -= floatNumberTextbox_RCurrentGain_LostFocus;
             this.floatNumberTextbox_GCurrentGain.LostFocus -= floatNumberTextbox_GCurrentGain_LostFocus;
             this.floatNumberTextbox_BCurrentGain.LostFocus -= floatNumberTextbox_BCurrentGain_LostFocus;

             //界面控件事件添加
             this.numericUpDown_GammaValue.ValueChanged += WhenGammaValueChanged;
             // Handlers are added back in the same order they were removed, one subscription per
             // event.
             this.textBox_minGama.TextChanged += WhenMinGamaTextChanged ;
             this.comboBox_highNumber.SelectedIndexChanged += WhenHighNumberModeSelectedIndexChanged;
             this.comboBox_StartRefresh.SelectedIndexChanged += WhenStartRefreshSelectedIndexChanged;
             this.numericUpDown_sysClkAndPhase.ValueChanged += WhenSysClkAndPhaseValueChanged ;
             // The send button is bound through this method, so data can be sent only after
             // AddEventHandlers has run at least once.
             this.crystalButton_SendData.Click += WhenSendDataClick ;
             this.crystalButton_DefaultGamma.Click += WhenDefaultGammaClick ;
             this.crystalButton_Conpensate.Click += WhenConpensateClick ;

             this.numericUpDown_MultiRateR.ValueChanged += WhenMultiValueChanged ;
             this.numericUpDown_MultiRateG.ValueChanged += WhenMultiValueChanged ;
             this.numericUpDown_MultiRateB.ValueChanged += WhenMultiValueChanged ;
             this.numericUpDown_Conpensate.ValueChanged += WhenConpensateValueChanged;
             this.numericUpDown_GammaStep.ValueChanged += WhenGammaStepValueChanged;

             this.numericUpDown_CourrentThresholdVoltageOne.ValueChanged += numericUpDown_CourrentThresholdVoltage_ValueChanged;
             this.numericUpDown_CourrentThresholdVoltageTwo.ValueChanged += numericUpDown_CourrentThresholdVoltage_ValueChanged;
             this.numericUpDown_CourrentThresholdVoltageThree.ValueChanged += numericUpDown_CourrentThresholdVoltage_ValueChanged;

             this.numericUpDown_ModePinControlOne.ValueChanged += numericUpDown_ModePinControlOne_ValueChanged;
             this.numericUpDown_ModePinControlTwo.ValueChanged += numericUpDown_ModePinControlOne_ValueChanged;
             this.numericUpDown_ModePinControlThree.ValueChanged += numericUpDown_ModePinControlOne_ValueChanged;
            // Re-adding the LostFocus handlers last means all value-change handlers are already
            // attached when focus leaves a gain box.
            this.floatNumberTextbox_RCurrentGain.LostFocus += floatNumberTextbox_RCurrentGain_LostFocus;
            this.floatNumberTextbox_GCurrentGain.LostFocus += floatNumberTextbox_GCurrentGain_LostFocus;
            this.floatNumberTextbox_BCurrentGain.LostFocus += floatNumberTextbox_BCurrentGain_LostFocus;
        }

        /// <summary>
        /// 存储传入控件扫描板属性
        /// </summary>
        public override ScanBoardProperty ScanBdProp
         {
             // Returns the last non-null value that was assigned, or null if none has been
             // assigned yet.
             get
             {
                 return _scanBdProp;
             }

             set
             {
                 // A null assignment is ignored, so the previous board and the contents of
                 // extendProperty both stay as they were.
                 if (value == null)
                 {
                     return;
                 }

                 // The type test is false when ChipPropey is null or some other chip property
                 // type; in that case extendProperty keeps whatever it held before, while the
                 // board below is still replaced.
                 if (value.ChipPropey is ChipLS6853ExtendProperty)
                 {
                     (value.ChipPropey as ChipLS6853ExtendProperty).CopyTo(this.extendProperty);
                 }

                 // Stored after the copy, so a reader of ScanBdProp finds extendProperty already
                 // matched to this board when its chip property was an LS6853 one.
                 this._scanBdProp = value;
             }
         }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialization()
        {
            // Set once per instance here, so code that reads ChipType from the base class sees
            // this chip type from the moment of construction.
            this.ChipType = ChipType.ChipLS6853;
            // Subscribed only from the constructor, so each instance gets one Load subscription
            // and OnLoad runs when the WinForms Load event fires for the control.
            this.Load += (s, e) =>
                             {
                                 // OnLoad is where work that depends on the loaded control
                                 // happens, rather than in the constructor.
                                 this.OnLoad();
                             };
        }
        /// <summary>
        /// 加载翻译语言
        /// </summary>
        private void Translate()
        {
            // The base class table is read at call time, so Translate should run after that table
            // is available.
            this._hsTable = base.LanguageTable;
            // Each entry is replaced by the lookup result, with the current text passed in, for
            // example the first entry looked up under the key "LowPowerClose".
            this._lowPrower[0] = this.GetLangControlText(this._hsTable, "LowPowerClose", this._lowPrower[0]);
            // The same lookup for the second entry, under the key "LowPowerOne".
            this._lowPrower[1] = this.GetLangControlText(this._hsTable, "LowPowerOne", this._lowPrower[1]);
        }
    }
}

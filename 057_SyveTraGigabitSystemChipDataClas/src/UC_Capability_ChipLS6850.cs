/*
 * Edits the LS6850 chip's performance, row-decoding and row-blanking parameters for one module,
 * working on a private clone of the module's chip extend property. Setting ScanBdProperty or
 * SenderProperty runs UpdateParameters. That call reads the stored values, clones ChipPropey into
 * _extendProperty, converts it, reapplies the stored values, fills the controls while _isChange is
 * set, and then refreshes the capability. Each user edit goes to the clone through an Update*
 * method, and SyncPerformanceParamsToChipPropey then copies the performance fields back onto the
 * module's ChipPropey and reapplies them to the SDK. SaveParameter does the full copy-back and
 * writes the gamma file. A static event from UC_LS6850Extend keeps the max-refresh list in step
 * with another panel, and PerformanceHighNumberChanged signals the other way.
 */
using log4net;

using Nova.Control;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using Nova.Windows.Forms;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_Capability_ChipLS6850 : UC_Capability_Base, ICapabilityUserControl
    {
        /// <summary>
        /// Every catch block in this control reports its exception through this logger at Info
        /// level rather than rethrowing it.
        /// </summary>
        private ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>Guards the chip property while the extend panel changes it from a worker.</summary>
        public static readonly object lockPropey = new object();

        /// <summary>
        /// True only inside UpdateParameters and OpCapValueChanged. UpdateCapability resyncs the
        /// field frequency and the 3D state only while this flag is set.
        /// </summary>
        private bool _isIntialUI = false;
        /// <summary>
        /// Set while code fills controls, so their ValueChanged and SelectedIndexChanged handlers
        /// return early instead of treating the fill as a user edit. The shift-clock handler
        /// instead only recomputes the scan-board data.
        /// </summary>
        private bool _isChange = false;
        /// <summary>
        /// Lowest DCLK frequency, in the MHz shown beside the combo box, that counts as valid. For
        /// example, 8.9 passes and 8.5 marks the shift-clock parameter invalid.
        /// </summary>
        private const double MinDclkFrequency6850 = 8.9;

        #region 成员变量

        // 芯片数据信息类
        private ChipLS6850Info _chipInfo = null;

        // 芯片的扩展属性,从_scanBoardProperty中传入的.
        private ChipLS6850ExtendProperty _extendProperty;

        // 模组集合数据信息类
        private SyveTra.GigabitSystem.Common.ScanBoardProperty _scanBoardProperty;

        // 与显示屏通信数据类
        private SyveTra.GigabitSystem.Common.SenderProperty _senderProperty;

        // 行消影模式下拉项
        private string[] _rowEliminateMode = new string[] { "关闭", "默认", "增强", "最强" };

        #endregion

        # region 构造函数

        /// <summary>
        /// 控件初始化
        /// </summary>
        public UC_Capability_ChipLS6850()
        {
            // Must run before Initialization, because AddEventHandlers attaches to combo boxes
            // that InitializeComponent creates.
            InitializeComponent();
            // Creates the chip info object that ScanBdCapability and UpdateCapability dereference,
            // so no property may be used before this point.
            Initialization();
        }

        // 针对UI事件进行部分UI间值同步的处理.
        private void AddEventHandlers()
        {
            // On Load, raises CapValueChanged and applies the SDK ranges through
            // OpCapValueChanged, then subscribes to the extend panel's static event.
            this.Load += (s, e) =>
            {
                OpCapValueChanged();

                // Removing the handler first means repeated Load events leave exactly one
                // subscription.
                UC_LS6850Extend.ExtendMaxRefreshChanged -= OnExtendMaxRefreshChanged;
                UC_LS6850Extend.ExtendMaxRefreshChanged += OnExtendMaxRefreshChanged;
            };
            // The static event keeps a reference to this instance, so the handler is removed on
            // dispose to stop callbacks reaching a disposed control.
            this.Disposed += (s, e) =>
            {
                UC_LS6850Extend.ExtendMaxRefreshChanged -= OnExtendMaxRefreshChanged;
            };

            // Both combo boxes are wired here rather than in the designer. Their handlers check
            // _isChange, so programmatic refills do not count as user choices.
            comboBox_ShiftClock.SelectedIndexChanged += (s, e) => { WhenCBShiftClockSelectedIndexChanged(); };
            comboBox_MaxRefresh.SelectedIndexChanged += (s, e) => { WhenCBMaxRefershSelectedIndexChanged(); };
        }

        #endregion

        #region 属性

        /// <summary>
        /// 能力信息类
        /// </summary>
        public IScanBoardNewCapability ScanBdCapability
        {
            // _chipInfo is created in the constructor, so this getter returns the capability
            // object owned by that chip info.
            get
            { return _chipInfo.ScanBdCap; }
        }
        
        /// <summary>
        /// 模组集合数据类
        /// </summary>
        public ScanBoardProperty ScanBdProperty
        {
            get
            { return _scanBoardProperty; }
            set
            {
                // The value is dereferenced on the next line, so it must not be null.
                _scanBoardProperty = value;

                // If ChipPropey is not an LS6850 extend property, the previous _extendProperty is
                // kept. If there was none, UpdateParameters does nothing.
                var extendProperty = _scanBoardProperty.ChipPropey as ChipLS6850ExtendProperty;
                if (extendProperty != null)
                {
                    _extendProperty = extendProperty;
                }

                // Rebuilds the clone and the UI from the new module. UpdateCapability inside it
                // does nothing until SenderProperty is also set.
                UpdateParameters();
            }
        }

        /// <summary>
        /// 系统数据类
        /// </summary>
        public SenderProperty SenderProperty
        {
            get
            { return _senderProperty; }
            set
            {
                _senderProperty = value;

                // Assigning either property triggers a full reload, so setting both reloads twice.
                UpdateParameters();
            }
        }

        /// <summary>
        /// 参数改变事件
        /// </summary>
        public event EventHandler CapValueChanged;

        /// <summary>
        /// 时钟和相位值
        /// </summary>
        public ClockAndPhaseValue ClkAndPhase { get; set; }

        /// <summary>
        ///性能参数是否有效
        /// </summary>
        public bool IsParametersValidate
        {
            get
            {
                // Delegates to the base-class validity check, which includes the flag set by the
                // DCLK minimum check.
                return IsAllParasValid();
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the base class's IsUseDSignal, so both views
        /// share one value.
        /// </summary>
        bool ICapabilityUserControl.IsUseDSignal
        {
            get
            {
                return base.IsUseDSignal;
            }
            set
            {
                base.IsUseDSignal = value;
            }
        }

        #endregion

        #region 消息的响应

        // 被別处UC触发，外部调用不要删
        public void OnExtendMaxRefreshChanged(object sender, EventArgs e)
        {
            // Raised by the extend panel through the static ExtendMaxRefreshChanged event after it
            // changes the module's max refresh rate.
            RefreshMaxRefreshFromChipPropey();
        }

        /// <summary>
        /// Pulls the field frequency, the max refresh rate and its list from the module's
        /// ChipPropey into the clone, then rebinds the combo box.
        /// </summary>
        public void RefreshMaxRefreshFromChipPropey()
        {
            // Without a clone there is no loaded UI to refresh.
            if (_extendProperty == null)
            {
                return;
            }

            // The clone and the module property are different objects, so their values can drift
            // apart until this copy runs.
            ChipLS6850ExtendProperty ls6850ExtendProperty = _scanBoardProperty?.ChipPropey as ChipLS6850ExtendProperty;

            if (ls6850ExtendProperty == null)
            {
                return;
            }

            _extendProperty.FriedFreuquance = ls6850ExtendProperty.FriedFreuquance;
            _extendProperty.MaxRefreshRate = ls6850ExtendProperty.MaxRefreshRate;
            if (ls6850ExtendProperty.MaxRefreshRateList != null)
            {
                // Copied into a new list, so the clone and the module property do not share one
                // list instance.
                _extendProperty.MaxRefreshRateList = new System.Collections.Generic.List<int>(ls6850ExtendProperty.MaxRefreshRateList);
            }

            // The rebind sets SelectedIndex. With _isChange set,
            // WhenCBMaxRefershSelectedIndexChanged returns early and does not recompute from the
            // panel's value.
            _isChange = true;
            BindMaxRefreshComboBox(_extendProperty);
            _isChange = false;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 保存参数
        /// </summary>
        public void SaveParameter()
        {
            // Writes the clone back into the module: it copies some geometry, pulls the
            // extend-panel values, pushes the performance values, recomputes sub-field data,
            // overwrites ChipPropey and saves the gamma file.
            if (_extendProperty == null)
            {
                return;
            }

            // ModuleSwitch is taken from the module's current property, so the clone's copy does
            // not overwrite it on save.
            int moduleSwitch = 0;
            ChipLS6850ExtendProperty extendProperty = _scanBoardProperty?.ChipPropey as ChipLS6850ExtendProperty;
            if (extendProperty != null)
            {
                moduleSwitch = extendProperty.ModuleSwitch;
            }

            // 同步参数
            _extendProperty.ScanType = (int)_scanBoardProperty.StandardLedModuleProp.ScanType;
            // ShiftUnitNum and ShiftLenth both take PointNumberPerDriver, so the shift length
            // always follows the module's points per driver.
            _scanBoardProperty.ShiftUnitNum = _scanBoardProperty.PointNumberPerDriver;
            _extendProperty.ShiftLenth = _scanBoardProperty.PointNumberPerDriver;
            _extendProperty.ModuleSwitch = moduleSwitch;

            // Order matters. Session values such as the gamma and the high number are first pulled
            // from the module, then the performance values are pushed, and only then does
            // UpdateParamaters(true) recompute the clone.
            SyncExtendSessionParamsFromChipPropey();
            SyncPerformanceParamsToChipPropey();
            // The sub-field sync and CopyTo below act on the clone as this call leaves it.
            _extendProperty.UpdateParamaters(true);

            // 同步到ChipExtendPropey后交给SubField 计算backgroud,shadoptimized等
            _extendProperty.SyncScanBoardSubFieldParams(_scanBoardProperty);
            // 同步到ScanBdProperty中来.
            _extendProperty.CopyTo(_scanBoardProperty.ChipPropey as ChipLS6850ExtendProperty);

            // The GammaValue is in tenths elsewhere in this control (for example, 22 is used as
            // 2.2), so 254 and 255 are the only marker values skipped here.
            var gammaValue = _scanBoardProperty.GammaValue;
            // 255的Gamma是GammaExtend单根调节界面的标记，不能传下去（UI界面上将橙色条条变为255）
            if (gammaValue != 255 && gammaValue != 254)
            {
                // The single GammaTable fills all three colour tables, so any earlier per-channel
                // difference is lost. Each target must hold at least GammaTable.Length entries.
                Array.Copy(_extendProperty.GammaTable, 0, _scanBoardProperty.RedGammaTable,
                    0, _extendProperty.GammaTable.Length);
                Array.Copy(_extendProperty.GammaTable, 0, _scanBoardProperty.GreenGammaTable,
                    0, _extendProperty.GammaTable.Length);
                Array.Copy(_extendProperty.GammaTable, 0, _scanBoardProperty.BlueGammaTable,
                    0, _extendProperty.GammaTable.Length);
            }

            // Runs even when the colour tables were skipped, so the gamma file is rewritten on
            // every save.
            SaveGammaTable();
        }

        /// <summary>
        /// 更新能力集
        /// </summary>
        public void UpdateCapability()
        {
            // Does nothing until both the module and the sender data are present.
            if (_scanBoardProperty != null && _senderProperty != null)
            {
                //因为是内部创建，所以外部属性只能通过Update来自动传入
                _chipInfo.ScanBdCap.UpdateParameters(_scanBoardProperty, _senderProperty.FieldRate);

                // The resync below runs only during UpdateParameters, not when UpdateCapability is
                // called from GetDataToScanBP.
                if (_extendProperty != null && _isIntialUI)
                {
                    // ----------同步内部UI显示信息----------
                    if (_extendProperty.FriedFreuquance != (int)_senderProperty.FieldRate)
                    {
                        // The clock phase is saved before the frequency change and reapplied
                        // afterwards, so the user's phase survives the recalculation. The
                        // max-refresh combo box is rebuilt between the two steps.
                        var beforeClockPhaseValue = _extendProperty.ClockPhase;
                        _extendProperty.UpdateFieldFrequency((int)_senderProperty.FieldRate);
                        UpdateMaxRefresh((ChipLS6850ExtendProperty)_extendProperty);
                        _extendProperty.UpdateClockPhase(beforeClockPhaseValue);
                    }

                    // Parses as (Value3D == -1) != Is3DEnable. A Value3D of -1 stands for 3D on,
                    // and the update runs only when the clone and the sender disagree.
                    if(_extendProperty.Value3D == -1 != _senderProperty.Is3DEnable)
                    {
                        _extendProperty.UpDate3DParam(_senderProperty.Is3DEnable ? -1 : 0);
                    }
                }

                if(null != _extendProperty)
                {
                    // MaxGammaValue and GrayDepth are recomputed on every call whenever a clone
                    // exists, not only during the reload.
                    _scanBoardProperty.MaxGammaValue = _extendProperty.GammaMaxValue;
                    var result = _extendProperty.GammaMaxValue * 1.0 / _extendProperty.GammaShift;
                    // GrayDepth is ceil(log2(GammaMaxValue / GammaShift)). For example, 4000 / 1
                    // gives log2 of about 11.97, so the depth is 12, and 65536 / 16 = 4096 also
                    // gives 12.
                    _scanBoardProperty.GrayDepth = (byte)Math.Ceiling(Math.Log(result,2.0));
                }

                // 发送修改通知事件
                CapValueChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// 更新控件参数状态
        /// </summary>
        public void UpdateParameters()
        {
            // Marks the reload, so UpdateCapability performs the field-frequency and 3D resync
            // described above.
            _isIntialUI = true;

            // Builds the clone and fills the controls before the capability is recomputed from it.
            InitializationFromData();
            UpdateCapability();

            _isIntialUI = false;
        }

        #endregion

        # region 初始化方法

        /// <summary>
        /// 控件数据初始化
        /// </summary>
        private void Initialization()
        {
            // Set first, because SetRange looks up its range strings by ChipType.
            ChipType = ChipType.ChipLS6850;
            _chipInfo = new ChipLS6850Info();
            // Reduces flicker while the combo boxes and labels are repopulated.
            this.DoubleBuffered = true;
            AddEventHandlers();
        }

        /// <summary>
        /// Looks up the default gamma start value and shift for the current clock settings, then
        /// stores each one both as a field and through its Update method. It is called after a
        /// shift-clock change.
        /// </summary>
        private void UpdateGammaParam()
        {
            int maxValue, shift;
            _extendProperty.GetGammaDefaultClock(out maxValue, out shift);
            _extendProperty.GammaStartValue = maxValue;
            _extendProperty.UpdateGammaStartValue(maxValue);
            _extendProperty.GammaShift = shift;
            _extendProperty.UpdateGammaLengthValue(shift);
        }

        /// <summary>
        /// 根据SDK代码 设置其范围
        /// </summary>
        public void SetRange()
        {
            // Slots 1 to 6 of both arrays pair with the phase, row-shadow, shadow-zone,
            // shadow-three, voltage-point and clamp controls. Slot 0 is not used here.
            string[] range = SDKRange.GetRangeStrArr(ChipType);
            ValueRange[] sdkRange = SDKRange.GetMinMaxValueArr();

            this.label_ClockPhase1.Text = range[1];
            SyveTra.GigabitSystem.ChipDataClass.ExtendFunction.SetRange(numericUpDown_Conpensate, sdkRange[1]);

            this.label_LineShadowLimit.Text = range[2];
            SyveTra.GigabitSystem.ChipDataClass.ExtendFunction.SetRange(numericUpDown_LineShadow, sdkRange[2]);

            this.label_shadowArange.Text = range[3];
            SyveTra.GigabitSystem.ChipDataClass.ExtendFunction.SetRange(numericUpDown_shadow, sdkRange[3]);

            this.label_ShadowThreeArange.Text = range[4];
            SyveTra.GigabitSystem.ChipDataClass.ExtendFunction.SetRange(this.numericUpDown_ShadowThree, sdkRange[4]);

            this.label_RowDownVoltagePointLimit.Text = range[5];
            // All three voltage-point spinners share slot 5, so they always have the same range.
            SyveTra.GigabitSystem.ChipDataClass.ExtendFunction.SetRange(this.numericUpDown_RowDownVoltagePointOne, sdkRange[5]);
            SyveTra.GigabitSystem.ChipDataClass.ExtendFunction.SetRange(this.numericUpDown_RowDownVoltagePointTwo, sdkRange[5]);
            SyveTra.GigabitSystem.ChipDataClass.ExtendFunction.SetRange(this.numericUpDown_RowDownVoltagePointThree, sdkRange[5]);

            this.label_RowDownClampLimit.Text = range[6];
            SyveTra.GigabitSystem.ChipDataClass.ExtendFunction.SetRange(this.numericUpDown_RowDownClampOne, sdkRange[6]);
        }

        /// <summary>
        /// 计算模组参数
        /// </summary>
        private void GetDataToScanBP()
        {
            // The byte cast keeps only the low 8 bits of FrequenceDivsion.
            _scanBoardProperty.DclkUnitCycle = (byte)_extendProperty.FrequenceDivsion;
            _scanBoardProperty.ShiftUnitNum = _extendProperty.ShiftLenth;

            // The sub-field sync must come after the divisor and shift length are copied, because
            // it reads the scan board.
            _extendProperty.SyncScanBoardSubFieldParams(_scanBoardProperty);

            // Ends with UpdateCapability, which raises CapValueChanged when both properties are
            // set.
            UpdateCapability();
        }

        /// <summary>
        /// 更新最高刷新率(有扩展参数时)
        /// </summary>
        /// <param name="lsData"></param>
        private void UpdateMaxRefresh(ChipLS6850ExtendProperty lsData)
        {
            // Rebuilds the max-refresh combo box from the clone's list and selects the stored
            // rate. If the rate is missing, it falls back to the last entry.
            try
            {
                if (lsData == null)
                {
                    return;
                }

                // Ends as the stored rate's position, or as Count when the rate is absent. For the
                // list [60, 120, 240] and rate 120 the index is 1. For rate 100 it is 3, so index
                // 2 (240) is selected.
                int index = 0;
                // _isChange is not set here, so the selection below fires
                // WhenCBMaxRefershSelectedIndexChanged. That handler acts only when the selected
                // rate differs from MaxRefreshRate, as happens with the last-entry fallback.
                comboBox_MaxRefresh.Items.Clear();

                foreach (int value in lsData.MaxRefreshRateList)
                {
                    comboBox_MaxRefresh.Items.Add(value.ToString());
                }

                foreach (int value in lsData.MaxRefreshRateList)
                {
                    if (value.ToString() == lsData.MaxRefreshRate.ToString())
                    {
                        break;
                    }

                    index++;

                }
                // With an empty list the index is 0 and equals Count, so SelectedIndex becomes -1,
                // which clears the selection.
                if (index == lsData.MaxRefreshRateList.Count)
                {
                    comboBox_MaxRefresh.SelectedIndex = index - 1;
                }
                else
                {
                    comboBox_MaxRefresh.SelectedIndex = index;
                }
            }
            catch (Exception _exception)
            {
                // A null list or any other failure is only logged, and the combo box keeps
                // whatever was added before the failure.
                this._logger.InfoFormat(_exception.ToString());
            }
        }

        #endregion

        #region  数据换算

        /// <summary>
        /// 从模组获取参数
        /// </summary>
        private void InitializationFromData()
        {
            // Requires both an earlier clone and a module. Otherwise the UI is left as it is.
            if (_extendProperty == null || _scanBoardProperty == null)
            {
                return;
            }

            // A zero means the value was not read. The fields tested with > 0 below are reapplied
            // only when positive.
            int moduleSwitch = 0;
            int maxFresh = 0;
            double shiftClock = 0;
            int clockPhase = 0;
            int highNumber = 0;
            int fixValue = 0;
            double roScale = 0;
            int gammaStartValue = 0;
            int gammaShift = 0;

            // The stored values are read before cloning and reapplied after ReadParamaters, so
            // they take precedence over whatever that call produces. If ChipPropey is not a
            // ChipLS6850ExtendProperty, the previous panel property stands in for it.
            ChipLS6850ExtendProperty extendProperty = (_scanBoardProperty.ChipPropey as ChipLS6850ExtendProperty) ?? _extendProperty;
            // The ?? above cannot yield null here, because _extendProperty was checked first, so
            // this branch always runs.
            if (extendProperty != null)
            {
                moduleSwitch = extendProperty.ModuleSwitch;
                maxFresh = extendProperty.MaxRefreshRate;
                shiftClock = extendProperty.ShiftClock;
                clockPhase = extendProperty.ClockPhase;
                highNumber = extendProperty.HighNumber;
                fixValue = extendProperty.FixValue;
                roScale = extendProperty.PictureOptimizationValue;
                gammaStartValue = extendProperty.GammaStartValue;
                gammaShift = extendProperty.GammaShift;
            }

            // From here on the panel works on a clone. The module's ChipPropey changes only
            // through the Sync methods and through CopyTo in SaveParameter.
            _extendProperty = (ChipLS6850ExtendProperty)(extendProperty.Clone());

            //转换参数
            _extendProperty.ReadParamaters( false, _scanBoardProperty.StandardLedModuleProp.DecType);

            // Each Apply method is used instead of a plain field write, so values that depend on
            // it are recalculated in the clone.
            if (moduleSwitch > 0)
            {
                _extendProperty.ModuleSwitch = moduleSwitch;
            }

            if (maxFresh > 0)
            {
                _extendProperty.ApplyMaxRefreshRate(maxFresh);
            }

            if (shiftClock > 0)
            {
                _extendProperty.ApplyDclkParams(shiftClock, clockPhase);
            }

            // Unlike the positive-only fields, the gamma start and shift are always reapplied,
            // even when they are 0.
            _extendProperty.GammaStartValue = gammaStartValue;
            _extendProperty.GammaShift = gammaShift;

            if (highNumber > 0)
            {
                _extendProperty.ApplyHighNumber(highNumber);
            }

            // The fix value is always reapplied together with the picture-optimization value read
            // above.
            _extendProperty.ApplyFixValue(fixValue, roScale);

            // Runs after all the Apply calls, so the gamma lengths are computed from the final
            // clock and refresh settings.
            _extendProperty.UpdateGammaStartValue(gammaStartValue);
            _extendProperty.UpdateGammaLengthValue(gammaShift);

            // Fills every control from the finished clone while _isChange suppresses the handlers.
            UpdateParamtersUI(_extendProperty);
            // The module stores gamma in tenths, so 22 becomes 2.2 in the clone.
            _extendProperty.GammaValue = _scanBoardProperty.GammaValue / 10.0f;
        }

        #endregion

        #region 数据校验

        /// <summary>
        /// Both objects are needed before any control can be filled from the clone.
        /// </summary>
        private bool IsVaildProperties
        {
            get { return _scanBoardProperty != null && _extendProperty != null; }
        }

        /// <summary>
        /// 保存GammaTable,GammaValue文件
        /// </summary>
        private void SaveGammaTable()
        {
            // The file is deleted before writing, so it holds only this save. File.Delete does not
            // throw when the file is absent.
            string FileName = ConstValue.CONFIG_FOLDER + "Sc6618.gamdat";

            System.IO.File.Delete(FileName);

            try
            {
                using (System.Diagnostics.TextWriterTraceListener writer
                               = new System.Diagnostics.TextWriterTraceListener(FileName, "GammaValueFile"))
                {
                    // The table is built from the gamma in tenths (22 gives 2.2) and the clone's
                    // start, shift and max values.
                    int[] Inputgam = _extendProperty.GetNewGammaTable((double)(_scanBoardProperty.GammaValue / 10.0f)
                                , _extendProperty.GammaStartValue, _extendProperty.GammaShift, _extendProperty.GammaMaxValue, 0);
                    // Writes the line gamma*0#255#start#max# followed by the comma-separated
                    // table. For example, the line begins "22*0#255#".
                    writer.Write(_scanBoardProperty.GammaValue.ToString() + "*");
                    writer.Write(0.ToString() + "#");
                    writer.Write(255.ToString() + "#");

                    writer.Write(_extendProperty.GammaStartValue.ToString() + "#");
                    writer.Write(_extendProperty.GammaMaxValue.ToString() + "#");

                    if (Inputgam != null)
                    {
                        // Writes every entry except the last with a trailing comma, then writes
                        // the last one alone, so the line has no trailing comma. An empty array
                        // fails at index -1 and is caught below.
                        for (int _index = 0; _index < (Inputgam.Length - 1); _index++)
                        {
                            writer.Write((Inputgam[_index]).ToString() + ",");
                        }
                        writer.Write(Inputgam[Inputgam.Length - 1].ToString());
                    }

                    writer.Flush();
                }
            }
            catch (Exception _exception)
            {
                this._logger.InfoFormat(_exception.ToString());
            }
        }

        /// <summary>
        /// 刷新控件界面的值
        /// </summary>
        private void UpdateParamtersUI(ChipLS6850ExtendProperty _extendProperty)
        {
            // The parameter shadows the field of the same name. The only caller passes that field,
            // so both refer to one object.
            try
            {
                // Covers the whole fill. The finally block clears it even if one step throws.
                _isChange = true;
                if (IsVaildProperties)
                {
                    this.comboBox_ShiftClock.Items.Clear();
                    int index = 0;
                    foreach (double cValue in _extendProperty.ShiftClockList)
                    {
                        // Formatting with "f2" matches the lookup below. For example, 12.5 becomes
                        // "12.50" in both places, so IndexOf finds it.
                        this.comboBox_ShiftClock.Items.Add(cValue.ToString("f2"));
                    }

                    string shiftClock = _extendProperty.ShiftClock.ToString("f2");
                    index = this.comboBox_ShiftClock.Items.IndexOf(shiftClock);//IndexOf
                    // Validates the stored clock rather than the selection, so the flag reflects
                    // the stored value even when the lookup falls back to index 0.
                    UpdateDclkFrequencyValidation(_extendProperty.ShiftClock);
                    comboBox_ShiftClock.SelectedIndex = (index >= 0) ? index : 0;

                    // Rebuilds the max-refresh list, recalculating it if it does not contain the
                    // stored rate.
                    BindMaxRefreshComboBox(_extendProperty);

                    // Visibility is set for the decode type before the mode list for that type is
                    // chosen.
                    UpdateUIShowByDecodeType(_scanBoardProperty.StandardLedModuleProp.DecType);

                    // Replaces _rowEliminateMode before the combo box is refilled below, so the
                    // entries match the decode type.
                    UpdateUCDataByDecodeType(_scanBoardProperty.StandardLedModuleProp.DecType);
                    //两个Bar条初始赋值
                    lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";

                    // Fills the phase spinner from the clone's ClockPhase.
                    SetNumericUpDownControlValue(this.numericUpDown_Conpensate,_extendProperty.ClockPhase);

                    comboBox_RowEliminateModeOne.Items.Clear();
                    for (int index1 = 0; index1 < _rowEliminateMode.Length; index1++)
                    {
                        comboBox_RowEliminateModeOne.Items.Add(_rowEliminateMode[index1]);
                    }
                    if (comboBox_RowEliminateModeOne.Items.Count > 0)
                    {
                        // The stored mode is an index into the list just built, so its meaning
                        // depends on the decode type. For example, 0 is the default mode for the
                        // 138 types but the off mode for most others. An index outside the list
                        // throws into the catch, and the spinners below keep their old values.
                        comboBox_RowEliminateModeOne.SelectedIndex = _extendProperty.RowEliminateModeOne;
                    }
					
					SetNumericUpDownControlValue(numericUpDown_ShadowThree, _extendProperty.ShadowThree);
					SetNumericUpDownControlValue(numericUpDown_shadow, _extendProperty.ShadowZone);
                    SetNumericUpDownControlValue(numericUpDown_LineShadow, _extendProperty.RowShadow);

                    SetNumericUpDownControlValue(this.numericUpDown_RowDownVoltagePointOne, _extendProperty.RowDownVoltagePointOne);
                    SetNumericUpDownControlValue(this.numericUpDown_RowDownVoltagePointTwo, _extendProperty.RowDownVoltagePointTwo);
                    SetNumericUpDownControlValue(this.numericUpDown_RowDownVoltagePointThree, _extendProperty.RowDownVoltagePointThree);
                    SetNumericUpDownControlValue(this.numericUpDown_RowDownClampOne, _extendProperty.RowDownVoltageClampPointOne);
                }
            }
            catch (Exception _exception)
            {
                this._logger.InfoFormat(_exception.ToString());
            }
            finally
            {
                _isChange = false;
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 菜单显示事件
        /// </summary>
        private void OpCapValueChanged()
        {
            // Run from Load. It raises CapValueChanged and then applies the SDK ranges to the
            // spinners.
            this._isIntialUI = true;

            //发送修改通知事件
            if (CapValueChanged != null)
            {
                CapValueChanged(this, new EventArgs());
            }
            SetRange();
            _isIntialUI = false;
        }

        /// <summary>
        /// Handles a DCLK frequency choice. It recalculates the clone for the new clock, refreshes
        /// the dependent controls, pushes the mode-related values to the module and notifies
        /// listeners.
        /// </summary>
        private void WhenCBShiftClockSelectedIndexChanged()
        {
            try
            {
                // 因为调用函数会判断selectedItem是否为null，剔除后继续计算时可能会变为空，此时将继续运行设置控件，完全没必要，直接退出即可
                // 直接运行后会清空OEHiLevel引发扩展界面打开后效果改变然后确认【每次换模式OEHiLevel都不一样】
                if (_isChange || _extendProperty == null)
                {
                    // During a programmatic refill, only the scan-board geometry and the
                    // capability are recomputed. The clone's clock values stay untouched.
                    if (IsVaildProperties && _senderProperty != null)
                    {
                        GetDataToScanBP();
                    }
                    return;
                }
                // The item text such as "12.50" is parsed back into 12.5.
                _extendProperty.ShiftClock = Convert.ToDouble(comboBox_ShiftClock.SelectedItem);
                _extendProperty.UpdateShiftClock(_extendProperty.ShiftClock);
                // Max refresh is recalculated for the new clock while keeping the current rate as
                // the target, and the gamma defaults for that clock are taken next.
                _extendProperty.UpdateMaxRefreshFromPerformance(_extendProperty.MaxRefreshRate);

                UpdateGammaParam();
                ExtendFunction.SetNumericUpDownControlValueEx(this.numericUpDown_LineShadow, (Int32)_extendProperty.RowShadow);

                // Rebuilding the combo box can select a different rate, which then runs the
                // max-refresh handler.
                UpdateMaxRefresh((ChipLS6850ExtendProperty)_extendProperty);

                // Passing true pushes the clone's recalculated high number and gamma values,
                // instead of first pulling the module's older ones over them.
                SyncPerformanceParamsToChipPropey(true);
                UpdateDclkFrequencyValidation();

                // Raises CapValueChanged and the static PerformanceHighNumberChanged event.
                NotifyCapValueChanged();
            }
            catch (Exception exception)
            {
                _logger.InfoFormat(exception.ToString());
            }
        }

        // 最低频率检查，异步问题，不重新设计了，直接这样挪出来去掉else
        private void UpdateDclkFrequencyValidation()
        {
            // No selection means there is nothing to validate, and the flag keeps its last state.
            if (comboBox_ShiftClock.SelectedItem == null)
            {
                return;
            }

            UpdateDclkFrequencyValidation(Convert.ToDouble(comboBox_ShiftClock.SelectedItem));
        }

        private void UpdateDclkFrequencyValidation(double dclk)
        {
            // Marks the shift-clock parameter valid only when the frequency is at least
            // MinDclkFrequency6850.
            SetParametesValid(SBCapNameType.ShiftClock, comboBox_ShiftClock, dclk >= MinDclkFrequency6850);
        }

        /// <summary>
        /// 内嵌补偿点
        /// </summary>
        private void numericUpDown_Conpensate_ValueChanged(object sender, EventArgs e)
        {
            // Same guard as the other handlers: no clone, or a programmatic fill, means no change
            // is written.
            if (_isChange || _extendProperty == null)
            {
                return;
            }

            int value = (Int32)numericUpDown_Conpensate.Value;
            // Only the clock phase changes. The default sync first pulls the module's session
            // values into the clone.
            _extendProperty.UpdateClockPhase(value);

            SyncPerformanceParamsToChipPropey();
        }

        /// <summary>
        /// Handles a max-refresh choice. Nothing happens unless the selected rate differs from the
        /// clone's.
        /// </summary>
        private void WhenCBMaxRefershSelectedIndexChanged()
        {
            if (_isChange || _extendProperty == null)
            {
                return;
            }

            // Despite its name, oldValue holds the newly selected rate.
            int oldValue = Convert.ToInt32(comboBox_MaxRefresh.SelectedItem);

            //改变最大刷新率(影响以下扩展参数:大数目和起始刷新率)
            if (oldValue != _extendProperty.MaxRefreshRate)
            {
                // Recalculates the clone for the new rate, then reapplies the current OEHiLevel so
                // dependent values follow the recalculation.
                _extendProperty.UpdateMaxRefreshFromPerformance(oldValue);

                _extendProperty.UpdateOEHiLevel(_extendProperty.OEHiLevel);

                // Passing true pushes the recalculated high number and gamma values to the module,
                // then notifies listeners.
                SyncPerformanceParamsToChipPropey(true);
                NotifyCapValueChanged();

                //两个bar显示
                lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";
                // The shadow spinners are refreshed from the recalculated clone, and SetRange then
                // reapplies the SDK ranges.
                ExtendFunction.SetNumericUpDownControlValueEx(this.numericUpDown_ShadowThree, (Int32)_extendProperty.ShadowThree);
                ExtendFunction.SetNumericUpDownControlValueEx(this.numericUpDown_shadow, (Int32)_extendProperty.ShadowZone);
                ExtendFunction.SetNumericUpDownControlValueEx(this.numericUpDown_LineShadow, (Int32)_extendProperty.RowShadow);

                SetRange();
            }
        }

        /// <summary>
        /// 默认相位点
        /// </summary>
        //默认点
        private void crystalButton_Default_Click(object sender, EventArgs e)
        {
            // Only the spinner is set here. ClockPhase reaches the clone through the spinner's own
            // ValueChanged handler.
            if (_isChange || _extendProperty == null)
            {
                return;
            }

            int value = _extendProperty.GetDefaultPhase9929Self();
            SetNumericUpDownControlValue(this.numericUpDown_Conpensate, value);
        }

        /// <summary>
        /// 滚动消影区域时刻
        /// </summary>
        private void numericUpDown_LineShadow_ValueChanged(object sender, EventArgs e)
        {
            // Shared pattern for the three shadow spinners: write one value to the clone, push it,
            // and refresh the brightness-efficiency label computed from it.
            if (_extendProperty == null || _isChange)
            {
                return;
            }

            Int32 value = (Int32)numericUpDown_LineShadow.Value;
            // The label is updated only after the push, so it shows the efficiency the clone
            // computed for the new value.
            _extendProperty.UpdateRowShadow(value);

            SyncPerformanceParamsToChipPropey();

            lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";
        }


        /// <summary>
        /// 余辉结束时刻
        /// </summary>
        private void numericUpDown_ShadowThree_ValueChanged(object sender, EventArgs e)
        {
            if (_extendProperty == null || _isChange)
            {
                return;
            }

            Int32 value = (Int32)numericUpDown_ShadowThree.Value;

            _extendProperty.UpdateShadowThree(value);

            SyncPerformanceParamsToChipPropey();

            lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";

        }

        /// <summary>
        /// 余辉开始时刻
        /// </summary>
        private void numericUpDown_shadow_ValueChanged(object sender, EventArgs e)
        {
            if (_extendProperty == null || _isChange)
            {
                return;
            }

            Int32 value = (Int32)numericUpDown_shadow.Value;

            _extendProperty.UpdateShadowZone(value);

            SyncPerformanceParamsToChipPropey();

            lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";

        }

        /// <summary>
        /// 行消影
        /// </summary>
        private void comboBox_RowEliminateModeOne_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All three mode combo boxes are wired to this handler in the designer, so any of them
            // sends the full triple.
            SetRowEliminateMode();
        }

        /// <summary>
        /// 行消隐点
        /// </summary>
        private void numericUpDown_RowDownVoltagePointOne_ValueChanged(object sender, EventArgs e)
        {
            // Shared by all three voltage-point spinners. Each change reads all three, so hidden
            // spinners still contribute their current values.
            if (_extendProperty == null || _isChange)
            {
                return;
            }
            Int32 value1 = (Int32)numericUpDown_RowDownVoltagePointOne.Value;
            Int32 value2 = (Int32)numericUpDown_RowDownVoltagePointTwo.Value;
            Int32 value3 = (Int32)numericUpDown_RowDownVoltagePointThree.Value;
            _extendProperty.UpdateRowDownVoltagePoint(value1, value2, value3);

            SyncPerformanceParamsToChipPropey();
        }

        /// <summary>
        /// 行消隐钳位
        /// </summary>
        private void numericUpDown_RowDownClampOne_ValueChanged(object sender, EventArgs e)
        {
            // Clamp changes go through SetRowDownClamp, which sends only the first clamp point.
            SetRowDownClamp();
        }
        #endregion

        #region 界面"行消影&行译码"显示和范围设置

        // 点击芯片名称时调用
        public void UpdateUCDataByDecodeType(DecodeType decodeType)
        {
            // Localized labels for the mode list, falling back to the Chinese defaults when the
            // table has no entry.
            string close = CustomTransform.GetLanguageStringDefault("Close", _hsTable, "关闭");
            string _default = CustomTransform.GetLanguageStringDefault("Default", _hsTable, "默认");
            string Ehanced = CustomTransform.GetLanguageStringDefault("Ehanced", _hsTable, "增强");
            string MostEhanced = CustomTransform.GetLanguageStringDefault("MostEhanced", _hsTable, "最强");
            string Reduce = CustomTransform.GetLanguageStringDefault("MostDecrease", _hsTable, "最弱");
            // 不在此区域内的都是默认值
            // 1.默认:Close,Default,Ehanced,MostEhanced 4个
            // 3.155Mode ： Default ,Ehanced 2个
            switch (decodeType)
            {
                // The 138 and 155 types get a two-entry list with no off mode.
                case DecodeType.Standard_138_Normal:
                case DecodeType.Standard_138_Quick:
                    _rowEliminateMode = new string[] { _default, Ehanced };    //24F去掉“关闭”
                    break;
                case DecodeType.Standard_155_Normal:
                case DecodeType.Standard_155_Quick:
                    _rowEliminateMode = new string[] { _default, Ehanced };    //下拉框去掉“关闭”
                    break;
                // These decode types replace the off entry with a reduced entry, giving four
                // entries.
                case DecodeType.Standard_233_Quick:
                    _rowEliminateMode = new string[] { Reduce, _default, Ehanced, MostEhanced };
                    break;
                case DecodeType.Standard_184:
                case DecodeType.Standard_185:
                    _rowEliminateMode = new string[] { Reduce, _default, Ehanced, MostEhanced };
                    break;
                case DecodeType.Standard_136_Quick:
                case DecodeType.Standard_136_Normal:
                case DecodeType.Standard_139_Quick:
                case DecodeType.DecType_155_7674d_2020:
                    _rowEliminateMode = new string[] { Reduce, _default, Ehanced, MostEhanced };
                    break;
                // These types share the default four-entry list that starts with the off mode.
                case DecodeType.DecType_2121ms1:
                case DecodeType.DecType_2738:
                case DecodeType.DecType_2738m1:
                    _rowEliminateMode = new string[] { close, _default, Ehanced, MostEhanced };
                    break;
                default:
                    _rowEliminateMode = new string[] { close, _default, Ehanced, MostEhanced };
                    break;
            }

            // 改变行译箝位,行消隐电位后，换行消影模式后恢复最小一项
            SetRange();
        }

        // 其他地方也会触发，LS6842的 DecodeType.Standard_92 至少
        public virtual void UpdateUIShowByDecodeType(DecodeType decodeType)
        {
            // Resets every row to a baseline first, so settings left by the previous decode type
            // do not carry over.
            label_RowEliminateVoltage.Visible = label_RowDownVoltagePointLimit.Visible = numericUpDown_RowDownVoltagePointOne.Visible = numericUpDown_RowDownVoltagePointTwo.Visible = numericUpDown_RowDownVoltagePointThree.Visible = true;
            comboBox_RowEliminateModeTwo.Visible = comboBox_RowEliminateModeThree.Visible = false;

            // These three types use three mode combo boxes and three voltage spinners, and the
            // limit label moves to the right of the third spinner.
            if (decodeType == DecodeType.DecType_1921s1 || decodeType == DecodeType.DecType_2121m1 || decodeType == DecodeType.DecType_2738m1)
            {
                comboBox_RowEliminateModeTwo.Visible = comboBox_RowEliminateModeThree.Visible = numericUpDown_RowDownVoltagePointTwo.Visible = numericUpDown_RowDownVoltagePointThree.Visible = true;
                label_RowDownVoltagePointLimit.Location = new Point(numericUpDown_RowDownVoltagePointThree.Location.X + numericUpDown_RowDownVoltagePointThree.Size.Width, label_RowDownVoltagePointLimit.Location.Y);
            }
            else
            {
                // The 244 and 245 types hide the whole voltage-point row. The limit label is moved
                // to the third spinner's left edge.
                if (decodeType == DecodeType.Standard_244 || decodeType == DecodeType.Standard_245)
                {
                    comboBox_RowEliminateModeTwo.Visible = comboBox_RowEliminateModeThree.Visible = false;
                    label_RowEliminateVoltage.Visible = label_RowDownVoltagePointLimit.Visible = numericUpDown_RowDownVoltagePointOne.Visible = numericUpDown_RowDownVoltagePointTwo.Visible = false;
                    numericUpDown_RowDownVoltagePointThree.Visible = false;
                    label_RowDownVoltagePointLimit.Location = new Point(numericUpDown_RowDownVoltagePointThree.Location.X, label_RowDownVoltagePointLimit.Location.Y);
                }
                else
                {
                    // Every other type shows two voltage spinners and one mode combo box. Both
                    // limit labels move next to the last visible spinner.
                    comboBox_RowEliminateModeTwo.Visible = comboBox_RowEliminateModeThree.Visible = false;
                    numericUpDown_RowDownVoltagePointTwo.Visible = true;
                    numericUpDown_RowDownVoltagePointThree.Visible = false;
                    label_RowDownVoltagePointLimit.Location = new Point(numericUpDown_RowDownVoltagePointTwo.Location.X + numericUpDown_RowDownVoltagePointTwo.Size.Width, label_RowDownVoltagePointLimit.Location.Y);
                    label_RowDownClampLimit.Location = new Point(numericUpDown_RowDownClampOne.Location.X + numericUpDown_RowDownClampOne.Size.Width, label_RowDownClampLimit.Location.Y);
                }
            }
        }

        #endregion

        #region 设置行消影

        /// <summary>
        /// Sends all three combo-box indices. A hidden combo box with no selection sends -1.
        /// </summary>
        private void SetRowEliminateMode()
        {
            if (_extendProperty == null || _isChange)
            {
                return;
            }
            // comboBox_RowEliminateModeOne's index is an index into _rowEliminateMode, not a fixed
            // mode code.
            var rowEliminateModeOne = comboBox_RowEliminateModeOne.SelectedIndex;
            var rowEliminateModeTwo = comboBox_RowEliminateModeTwo.SelectedIndex;
            var rowEliminateModeThree = comboBox_RowEliminateModeThree.SelectedIndex;
            _extendProperty.UpdateRowEliminateMode(rowEliminateModeOne, rowEliminateModeTwo, rowEliminateModeThree);

            SyncPerformanceParamsToChipPropey();
        }
        /// <summary>
        /// Only the first clamp point comes from the UI. The second and third are always sent as 0.
        /// </summary>
        private void SetRowDownClamp()
        {
            if (_extendProperty == null || _isChange)
            {
                return;
            }

            Int32 value1 = (Int32)numericUpDown_RowDownClampOne.Value;
            _extendProperty.UpdateRowDownVoltageClampPoint(value1, 0, 0);
            SyncPerformanceParamsToChipPropey();
        }
        #endregion

        /// <summary>
        /// 同步硬件模式生成的基础的ChipExtendPropey扩展界面的相关参数.
        /// </summary>
        private void SyncExtendSessionParamsFromChipPropey()
        {
            // Pulls the values owned by the extend panel from the module's ChipPropey into the
            // clone, so a later push or save does not revert them.
            if (_extendProperty == null)
            {
                return;
            }

            var ls6850ExtendProperty = _scanBoardProperty?.ChipPropey as ChipLS6850ExtendProperty;
            if (ls6850ExtendProperty == null)
            {
                return;
            }

            _extendProperty.GammaStartValue = ls6850ExtendProperty.GammaStartValue;
            _extendProperty.GammaShift = ls6850ExtendProperty.GammaShift;
            _extendProperty.HighNumber = ls6850ExtendProperty.HighNumber;
            _extendProperty.FixValue = ls6850ExtendProperty.FixValue;
            _extendProperty.PictureOptimizationValue = ls6850ExtendProperty.PictureOptimizationValue;
            _extendProperty.CompensateValue = ls6850ExtendProperty.CompensateValue;
            // ROScale is set from PictureOptimizationValue, the same source as the line above.
            _extendProperty.ROScale = ls6850ExtendProperty.PictureOptimizationValue;

            // Copied into a new list, so the clone never shares the module's list.
            if (ls6850ExtendProperty.HighNumberList != null)
            {
                _extendProperty.HighNumberList = new List<int>(ls6850ExtendProperty.HighNumberList);
            }

            // PmData is copied only when the module's data passes PmDataIsValid and fits in the
            // clone's array. A shorter source replaces only the leading entries.
            if (ls6850ExtendProperty.PmDataIsValid(ls6850ExtendProperty.PmData)
                && ls6850ExtendProperty.PmData != null && _extendProperty.PmData != null
                && ls6850ExtendProperty.PmData.Length <= _extendProperty.PmData.Length)
            {
                Array.Copy(ls6850ExtendProperty.PmData, _extendProperty.PmData, ls6850ExtendProperty.PmData.Length);
            }
        }

        /// <summary>
        /// Performance 分组相关内部 ChipExtendPropey 属性同步回模组的 ChipExtendPropey.
        ///
        /// 按目前产线编解码使用SDK下发的数值，不会去做数值的计算，直接将Performance参数绑定UI后，
        /// 需要只刷新Performance的参数的话，内部的数值已经反映在SDK的数值上，将他同步到扩展界面使用
        /// 的ChipExtendPropey capture的ChipExtendPropey上面即可.
        ///
        /// 这里会重新投递扩展界面使用的ChipExtendPropey控制SDK.
        /// </summary>
        private void SyncPerformanceParamsToChipPropey(bool adoptSdkHighNumber = false)
        {
            // Copies the clone's performance fields onto the module's ChipPropey, reapplies the
            // session values to the SDK, and copies the resulting PmData back.
            if (_extendProperty == null)
            {
                return;
            }

            var scanBoardChipExtendPropey = _scanBoardProperty?.ChipPropey as ChipLS6850ExtendProperty;
            if (scanBoardChipExtendPropey == null)
            {
                return;
            }

            // With the default false, the module's session values first overwrite the clone's. The
            // clock and refresh handlers pass true so their recalculated values win.
            if (!adoptSdkHighNumber)
            {
                SyncExtendSessionParamsFromChipPropey();
            }

            scanBoardChipExtendPropey.ShiftClock = _extendProperty.ShiftClock;
            scanBoardChipExtendPropey.ClockPhase = _extendProperty.ClockPhase;
            scanBoardChipExtendPropey.FrequenceDivsion = _extendProperty.FrequenceDivsion;
            // The list is copied into a new instance.
            if (_extendProperty.ShiftClockList != null)
            {
                scanBoardChipExtendPropey.ShiftClockList = new List<double>(_extendProperty.ShiftClockList);
            }

            scanBoardChipExtendPropey.RowShadow = _extendProperty.RowShadow;
            scanBoardChipExtendPropey.ShadowThree = _extendProperty.ShadowThree;
            scanBoardChipExtendPropey.ShadowZone = _extendProperty.ShadowZone;

            scanBoardChipExtendPropey.RowEliminateModeOne = _extendProperty.RowEliminateModeOne;
            scanBoardChipExtendPropey.RowEliminateModeTwo = _extendProperty.RowEliminateModeTwo;
            scanBoardChipExtendPropey.RowEliminateModeThree = _extendProperty.RowEliminateModeThree;

            scanBoardChipExtendPropey.RowDownVoltagePointOne = _extendProperty.RowDownVoltagePointOne;
            scanBoardChipExtendPropey.RowDownVoltagePointTwo = _extendProperty.RowDownVoltagePointTwo;
            scanBoardChipExtendPropey.RowDownVoltagePointThree = _extendProperty.RowDownVoltagePointThree;

            scanBoardChipExtendPropey.RowDownVoltageClampPointOne = _extendProperty.RowDownVoltageClampPointOne;
            scanBoardChipExtendPropey.RowDownVoltageClampPointTwo = _extendProperty.RowDownVoltageClampPointTwo;
            scanBoardChipExtendPropey.RowDownVoltageClampPointThree = _extendProperty.RowDownVoltageClampPointThree;

            scanBoardChipExtendPropey.OEHiLevel = _extendProperty.OEHiLevel;
            scanBoardChipExtendPropey.OELoLevel = _extendProperty.OELoLevel;
            scanBoardChipExtendPropey.CompensateValue = _extendProperty.CompensateValue;

            // The max refresh rate is always pushed. The high number, star refresh rate, gamma and
            // MinWidth are pushed only when adoptSdkHighNumber is true.
            SyncMaxRefreshRateToChipPropey();
            if (adoptSdkHighNumber)
            {
                SyncModeRelatedParamsToChipPropey();
            }

            // The SDK is updated before PmData is rebuilt, and PmData is then copied back only if
            // it fits in the module's array.
            _extendProperty.ApplySessionParamsToSdk();
            _extendProperty.SetPMDMData();

            if (_extendProperty.PmData != null && scanBoardChipExtendPropey.PmData != null
                && _extendProperty.PmData.Length <= scanBoardChipExtendPropey.PmData.Length)
            {
                Array.Copy(_extendProperty.PmData, scanBoardChipExtendPropey.PmData, _extendProperty.PmData.Length);
            }
        }

        /// <summary>
        /// Pushes the max refresh rate and a copy of its list to the module's ChipPropey.
        /// </summary>
        private void SyncMaxRefreshRateToChipPropey()
        {
            if (_extendProperty == null)
            {
                return;
            }

            var scanBoardChipExtendPropey = _scanBoardProperty?.ChipPropey as ChipLS6850ExtendProperty;
            if (scanBoardChipExtendPropey == null)
            {
                return;
            }

            scanBoardChipExtendPropey.MaxRefreshRate = _extendProperty.MaxRefreshRate;
            if (_extendProperty.MaxRefreshRateList != null)
            {
                scanBoardChipExtendPropey.MaxRefreshRateList = new List<int>(_extendProperty.MaxRefreshRateList);
            }
        }

        /// <summary>
        /// Pushes the values that a clock or refresh change recalculates. Every list is copied.
        /// </summary>
        private void SyncModeRelatedParamsToChipPropey()
        {
            if (_extendProperty == null)
            {
                return;
            }

            var scanBoardChipExtendPropey = _scanBoardProperty?.ChipPropey as ChipLS6850ExtendProperty;
            if (scanBoardChipExtendPropey == null)
            {
                return;
            }

            scanBoardChipExtendPropey.HighNumber = _extendProperty.HighNumber;
            if (_extendProperty.HighNumberList != null)
            {
                scanBoardChipExtendPropey.HighNumberList = new List<int>(_extendProperty.HighNumberList);
            }

            scanBoardChipExtendPropey.StarRefreshRate = _extendProperty.StarRefreshRate;
            if (_extendProperty.StarRefreshRateList != null)
            {
                scanBoardChipExtendPropey.StarRefreshRateList = new List<int>(_extendProperty.StarRefreshRateList);
            }

            scanBoardChipExtendPropey.GammaStartValue = _extendProperty.GammaStartValue;
            scanBoardChipExtendPropey.GammaShift = _extendProperty.GammaShift;
            scanBoardChipExtendPropey.GammaMaxValue = _extendProperty.GammaMaxValue;

            scanBoardChipExtendPropey.OEHiLevel = _extendProperty.OEHiLevel;
            scanBoardChipExtendPropey.OELoLevel = _extendProperty.OELoLevel;

            scanBoardChipExtendPropey.MinWidth = _extendProperty.MinWidth;
            scanBoardChipExtendPropey.CompensateValue = _extendProperty.CompensateValue;
        }

        /// <summary>
        /// Raises the instance event and then the static event. The static event always has a null
        /// sender, so its subscribers cannot tell which control raised it.
        /// </summary>
        private void NotifyCapValueChanged()
        {
            CapValueChanged?.Invoke(this, EventArgs.Empty);

            PerformanceHighNumberChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Static, so each subscriber hears changes from every LS6850 panel. Subscribers should
        /// remove their handlers.
        /// </summary>
        public static event EventHandler PerformanceHighNumberChanged;

        /// <summary>
        /// 扩展刷新率联动主界面相关方法
        /// </summary>
        /// <param name="extendProperty"></param>
        private void BindMaxRefreshComboBox(ChipLS6850ExtendProperty extendProperty)
        {
            // Used by the reload and by the extend-panel refresh. Unlike UpdateMaxRefresh, it
            // falls back to the first entry when the rate is not in the list.
            if (extendProperty == null)
            {
                return;
            }

            // A positive rate that is missing from the list, or a null list, makes
            // ApplyMaxRefreshRate recalculate the list before the combo box is bound.
            if (extendProperty.MaxRefreshRate > 0)
            {
                if (extendProperty.MaxRefreshRateList == null
                    || !extendProperty.MaxRefreshRateList.Contains(extendProperty.MaxRefreshRate))
                {
                    // 依赖于换算掉MaxRefreshRateList
                    extendProperty.ApplyMaxRefreshRate(extendProperty.MaxRefreshRate);
                }
            }

            comboBox_MaxRefresh.Items.Clear();
            if (extendProperty.MaxRefreshRateList != null)
            {
                foreach (int value in extendProperty.MaxRefreshRateList)
                {
                    comboBox_MaxRefresh.Items.Add(value.ToString());
                }
            }

            string maxRefreshRate = extendProperty.MaxRefreshRate.ToString();
            // The lookup compares text, so the rate 120 matches the item "120".
            int index = comboBox_MaxRefresh.Items.IndexOf(maxRefreshRate);
            comboBox_MaxRefresh.SelectedIndex = index >= 0 ? index : 0;
        }
    }
}

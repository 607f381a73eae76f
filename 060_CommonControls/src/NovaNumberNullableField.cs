/*
 * A WPF TextBox that edits a nullable decimal. It filters keystrokes and typed text to digits, a
 * minus sign and one decimal point, with limits on integer and fraction digits. Text moves into
 * Value on focus loss, on Enter or through PushCurrentTextToValueProperty, where it is clamped or
 * flagged against MinValue and MaxValue depending on VerifyMode and IsChangeWhenNotInRange.
 * Changes to Value flow back into Text through the Value property callback, unless
 * _suppressMetaDataTextSync is set during a commit. The mouse wheel, the Up and Down keys and the
 * template's add and reduce buttons step Value by ValueModifyRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Common.Log;
using Common.Public.Enums;
using System.ComponentModel;
using System.Windows.Data;
using System.Globalization;

namespace Common.Controls
{
    [ToolboxItem(true)]
    public class NovaNumberNullableField : TextBox, IDisposable
    {
        #region 依赖属性

        /// <summary>
        /// Property fields are assigned in the static constructor rather than inline; each public
        /// wrapper below reads and writes one of them.
        /// </summary>
        public static readonly DependencyProperty TitleProperty;
        public static readonly DependencyProperty TitleWidthProperty;
        public static readonly DependencyProperty TitleTipProperty;
        public static readonly DependencyProperty TitleTipVisibilityProperty;
        public static readonly DependencyProperty IsChangeWhenNotInRangeProperty;
        public static readonly DependencyProperty TitleHorizontalAlignmentProperty;
        public static readonly DependencyProperty ToolTipTextProperty;
        public static readonly DependencyProperty txtWidthProperty;
        public static readonly DependencyProperty NumTypeProperty;
        public static readonly DependencyProperty MaxValueProperty;
        public static readonly DependencyProperty MinValueProperty;
        public static readonly DependencyProperty PointLenthProperty;
        public static readonly DependencyProperty NumberLengthProperty;
        public static readonly DependencyProperty ValueProperty;
        public static readonly DependencyProperty ValueModifyRangeProperty;
        public static readonly DependencyProperty IsErrorProperty;
        public static readonly DependencyProperty IsOutRangeProperty;
        public static readonly DependencyProperty CanSetNullProperty;
        public static readonly DependencyProperty CanNullCheckProperty;
        public static readonly DependencyProperty VerifyModeProperty;
        public static readonly DependencyProperty NumberFieldDescProperty;
        public static readonly DependencyProperty UnitProperty;
        public static readonly DependencyProperty NullableProperty;
        public static readonly DependencyProperty IsShowAddProperty;
        public static readonly DependencyProperty HeardOrNullProperty;

        /// <summary>
        /// Read only by ConvertKeyToChar.
        /// </summary>
        private static readonly char[] allowedChars;
        /// <summary>
        /// Whitelist used by OnPreviewKeyDown: once the length rule passes, any key not listed here
        /// (Tab or Delete, for example) is marked handled and never reaches the TextBox.
        /// </summary>
        private static readonly Key[] allowKeys;

        static NovaNumberNullableField()
        {
            TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(NovaNumberNullableField));
            TitleWidthProperty = DependencyProperty.Register("TitleWidth", typeof(int), typeof(NovaNumberNullableField));
            TitleTipProperty = DependencyProperty.Register("TitleTip", typeof(string), typeof(NovaNumberNullableField));
            TitleTipVisibilityProperty = DependencyProperty.Register("TitleTipVisibility", typeof(Visibility), typeof(NovaNumberNullableField));
            IsChangeWhenNotInRangeProperty = DependencyProperty.Register("IsChangeWhenNotInRange", typeof(bool), typeof(NovaNumberNullableField), new PropertyMetadata(false));
            TitleHorizontalAlignmentProperty = DependencyProperty.Register("TitleHorizontalAlignment", typeof(HorizontalAlignment), typeof(NovaNumberNullableField), new PropertyMetadata(HorizontalAlignment.Right));
            ToolTipTextProperty = DependencyProperty.Register("ToolTipText", typeof(string), typeof(NovaNumberNullableField));
            txtWidthProperty = DependencyProperty.Register("txtWidth", typeof(int), typeof(NovaNumberNullableField));
            NumTypeProperty = DependencyProperty.Register("NumType", typeof(EnumNumberTypes), typeof(NovaNumberNullableField));
            // The MaxValue callback re-evaluates IsOutRange against the current Text, so lowering
            // the limit below a displayed number flags it at once.
            MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(decimal), typeof(NovaNumberNullableField), new FrameworkPropertyMetadata(MaxValueCheckProperty));
            MinValueProperty = DependencyProperty.Register("MinValue", typeof(decimal), typeof(NovaNumberNullableField), new FrameworkPropertyMetadata(MinValueCheckProperty));
            PointLenthProperty = DependencyProperty.Register("PointLenth", typeof(int), typeof(NovaNumberNullableField));
            NumberLengthProperty = DependencyProperty.Register("NumberLength", typeof(int), typeof(NovaNumberNullableField));
            // The default value is null. MetaDataValueChanged rewrites Text on every change of
            // Value, whether the change comes from code or from a binding.
            ValueProperty = DependencyProperty.Register("Value", typeof(decimal?), typeof(NovaNumberNullableField), new FrameworkPropertyMetadata(MetaDataValueChanged));
            // The step for the wheel, the Up and Down keys and the add and reduce buttons defaults
            // to 1.
            ValueModifyRangeProperty = DependencyProperty.Register("ValueModifyRange", typeof(decimal), typeof(NovaNumberNullableField), new PropertyMetadata(decimal.One));
            IsErrorProperty = DependencyProperty.Register("IsError", typeof(bool), typeof(NovaNumberNullableField));
            IsOutRangeProperty = DependencyProperty.Register("IsOutRange", typeof(bool), typeof(NovaNumberNullableField));
            CanSetNullProperty = DependencyProperty.Register("CanSetNull", typeof(bool), typeof(NovaNumberNullableField));
            CanNullCheckProperty = DependencyProperty.Register("CanNullCheck", typeof(bool), typeof(NovaNumberNullableField));
            VerifyModeProperty = DependencyProperty.Register("VerifyMode", typeof(VerifyModeEnum), typeof(NovaNumberNullableField));
            NumberFieldDescProperty = DependencyProperty.Register("NumberFieldDesc", typeof(string), typeof(NovaNumberNullableField), new FrameworkPropertyMetadata((s, e) => { }));
            UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(NovaNumberNullableField));
            NullableProperty = DependencyProperty.Register("Nullable", typeof(bool), typeof(NovaNumberNullableField));
            IsShowAddProperty = DependencyProperty.Register("IsShowAdd", typeof(Visibility), typeof(NovaNumberNullableField));
            HeardOrNullProperty = DependencyProperty.Register("HeardOrNull", typeof(string), typeof(NovaNumberField));

            allowedChars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '-', '.' };
            allowKeys = new Key[]
            {
                Key.NumPad0, Key.NumPad1, Key.NumPad2, Key.NumPad3, Key.NumPad4,
                Key.Subtract, Key.OemMinus, Key.OemPeriod,
                Key.NumPad5, Key.NumPad6, Key.NumPad7, Key.NumPad8, Key.NumPad9,
                Key.Left, Key.Right, Key.Up, Key.Down, Key.Decimal, Key.Back,
                Key.D0, Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6, Key.D7, Key.D8, Key.D9,
                Key.Return
            };

            // Makes the control look up its own default style, whose template supplies the buttons
            // that Init wires up.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NovaNumberNullableField), new FrameworkPropertyMetadata(typeof(NovaNumberNullableField)));
        }

        #endregion

        /// <summary>
        /// Constructor defaults: range -99999 to 999999, 8 fraction digits and no nulling. Handlers
        /// are attached here, and the template buttons are attached later in OnApplyTemplate.
        /// </summary>
        public NovaNumberNullableField()
        {
            //禁止输入法
            InputMethod.SetIsInputMethodEnabled(this, false);

            // MinValue and MaxValue are registered without defaults, so both are 0 until these
            // assignments run. Setting MaxValue also runs MaxValueCheckProperty against the
            // still-empty Text.
            MinValue = -99999;
            MaxValue = 999999;
            PointLength = 8;
            CanSetNull = false;
            CanNullCheck = false;
            NumberLength = Params.ConstValue.MaxLengthControls;
            // Text is read before Value is assigned. The assignment runs MetaDataValueChanged,
            // which writes Text, so the test on the next line reads the text that callback
            // produced and not the text checked here.
            Value = !string.IsNullOrWhiteSpace(this.Text) ? MinValue : 0;
            if (!string.IsNullOrWhiteSpace(this.Text))
            {
                // This format call has no culture argument, so the decimal separator follows the
                // current culture. Commits elsewhere use the invariant culture.
                Text = MinValue.ToString("f" + PointLength);
            }
            else
            {
                Text = "";
            }
            // Removing each handler before adding it leaves exactly one subscription even if these
            // lines run twice.
            this.LostFocus -= NovaNumberNullableField_LostFocus;
            this.LostFocus += NovaNumberNullableField_LostFocus;

            this.PreviewKeyDown -= NovaNumberNullableField_PreviewKeyDown;
            this.PreviewKeyDown += NovaNumberNullableField_PreviewKeyDown;

            this.MouseEnter -= MouseEnterEvent;
            this.MouseEnter += MouseEnterEvent;

            this.MouseWheel -= NovaNumberNullableField_MouseWheel;
            this.MouseWheel += NovaNumberNullableField_MouseWheel;

            TitleTip = "";
            TitleWidth = 0;
            IsShowInching = Visibility.Visible;

            // A null FocusVisualStyle hides the default dashed focus rectangle.
            this.FocusVisualStyle = null;

            this.PreviewTextInput -= TextBox_PreviewTextInput;
            this.PreviewTextInput += TextBox_PreviewTextInput;
        }

        #region 变量

        /// <summary>
        /// Set by CommitTextToValueCore while it assigns Value, so MetaDataValueChanged does not
        /// overwrite Text in the middle of the commit. The finally block always clears it.
        /// </summary>
        private bool _suppressMetaDataTextSync;

        /// <summary>
        /// Guards Dispose(bool) so its cleanup runs only once.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Set after Enter commits the text, so the LostFocus that may follow does not commit a
        /// second time. MouseEnterEvent and OnTextChanged clear it.
        /// </summary>
        private bool isEnter = false;

        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public Visibility MajorVisibility { get; set; } = Visibility.Hidden;

        /// <summary>
        /// 是否已加载到可视化树中
        /// </summary>
        private bool _IsInited = false;

        /// <summary>
        /// MetaDataValueChanged sets this to true on every path.
        /// </summary>
        private bool useDpFlag = true;
        #endregion

        #region 事件
        private void MouseEnterEvent(object sender, MouseEventArgs e)
        {
            // Entering with the mouse re-arms the LostFocus commit after an earlier Enter.
            isEnter = false;
        }

        //滚轮调整数值
        private void NovaNumberNullableField_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel only steps the value while the field has focus, so scrolling over an
            // unfocused field leaves it unchanged.
            if (!this.IsFocused)
                return;

            // Marking the event handled keeps the wheel from also scrolling a parent ScrollViewer.
            e.Handled = true;

            string num = (sender as NovaNumberNullableField).Text;
            if (string.IsNullOrEmpty(num))
            {
                // With empty text, scrolling up starts at ValueModifyRange (1 by default) and
                // scrolling down leaves Value unchanged.
                Value = e.Delta > 0 ? ValueModifyRange : Value;
            }
            else
            {
                // Text that does not parse under the invariant culture makes the wheel do nothing.
                if (!decimal.TryParse(num, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal m_Num))
                    return;

                // A step is taken only if the result stays within the limit.
                if (e.Delta > 0 && m_Num <= MaxValue - ValueModifyRange)
                    Value = m_Num + ValueModifyRange;
                else if (e.Delta < 0 && m_Num >= MinValue + ValueModifyRange)
                    Value = m_Num - ValueModifyRange;
            }

        }

        /// <summary>
        /// True only for Decimal and DecimalSign. Every other NumType is formatted as a whole
        /// number.
        /// </summary>
        private bool SupportsFractionalInput
        {
            get => NumType == EnumNumberTypes.Decimal || NumType == EnumNumberTypes.DecimalSign;
        }

        /// <summary>
        /// Display format once a value is committed. For whole-number types 3.2 becomes "3". For
        /// fractional types with PointLength 2, 3.5 becomes "3.50". A PointLength of 0 or less also
        /// gives a whole number.
        /// </summary>
        private string FormatCommittedText(decimal val)
        {
            if (!SupportsFractionalInput)
            {
                return val.ToString("0", CultureInfo.InvariantCulture);
            }

            return PointLength > 0
                ? val.ToString("f" + PointLength, CultureInfo.InvariantCulture)
                : val.ToString("0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Format used while the field has keyboard focus. It does not pad to PointLength, so 2.5
        /// shows as "2.5" rather than "2.50000000", and the text being edited does not grow under
        /// the caret.
        /// </summary>
        private string FormatBoundTextWhileFocused(decimal val)
        {
            if (!SupportsFractionalInput)
            {
                return val.ToString("0", CultureInfo.InvariantCulture);
            }

            return val.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 将 Text 提交到 Value（与 LostFocus 相同）。
        /// </summary>
        public void PushCurrentTextToValueProperty()
        {
            // Passing false updates Value but leaves the typed text exactly as it is.
            CommitTextToValueCore(normalizeTextDisplay: false);
        }

        /// <summary>
        /// Parses Text with the invariant culture and NumberStyles.Number, then assigns Value in
        /// two stages. First, HintContinue clamps the parsed number. Second, IsChangeWhenNotInRange
        /// decides between clamping again and only flagging IsOutRange. Text is reformatted only
        /// when normalizeTextDisplay is true.
        /// </summary>
        private void CommitTextToValueCore(bool normalizeTextDisplay)
        {
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal val))
            {
                // Value assignments below would otherwise make MetaDataValueChanged rewrite Text,
                // undoing the choice made by normalizeTextDisplay.
                _suppressMetaDataTextSync = true;
                try
                {
                    // Stage one: in HintContinue mode an out-of-range number is replaced by the
                    // nearest limit. Example with range -99999..999999: 1200000 becomes 999999.
                    // Other modes keep the number as typed.
                    if (val < MinValue && VerifyMode == VerifyModeEnum.HintContinue)
                    {
                        Value = MinValue;
                        if (normalizeTextDisplay)
                        {
                            Text = FormatCommittedText(MinValue);
                        }
                    }
                    else if (val > MaxValue && VerifyMode == VerifyModeEnum.HintContinue)
                    {
                        Value = MaxValue;
                        if (normalizeTextDisplay)
                        {
                            Text = FormatCommittedText(MaxValue);
                        }
                    }
                    else
                    {
                        Value = val;
                        if (normalizeTextDisplay)
                        {
                            Text = FormatCommittedText(val);
                        }
                    }

                    // Stage two without auto-correct. HintContinue clamps once more, which has no
                    // effect after stage one unless the limits changed. Other modes keep the
                    // out-of-range Value and only set IsOutRange.
                    if (!IsChangeWhenNotInRange)
                    {
                        if (VerifyMode == VerifyModeEnum.HintContinue)
                        {
                            if (Value < MinValue)
                            {
                                Value = MinValue;
                                if (normalizeTextDisplay)
                                {
                                    Text = FormatCommittedText(MinValue);
                                }
                            }

                            if (Value > MaxValue)
                            {
                                Value = MaxValue;
                                if (normalizeTextDisplay)
                                {
                                    Text = FormatCommittedText(MaxValue);
                                }
                            }
                        }
                        else
                        {
                            if (Value < MinValue || Value > MaxValue)
                            {
                                IsOutRange = true;
                            }
                            else
                            {
                                IsOutRange = false;
                            }
                        }
                    }
                    else
                    {
                        // Stage two with auto-correct: Value is clamped in every VerifyMode, so
                        // 1200000 is stored as 999999 even outside HintContinue.
                        if (Value < MinValue)
                        {
                            Value = MinValue;
                            if (normalizeTextDisplay)
                            {
                                Text = FormatCommittedText(MinValue);
                            }
                        }
                        else if (Value > MaxValue)
                        {
                            Value = MaxValue;
                            if (normalizeTextDisplay)
                            {
                                Text = FormatCommittedText(MaxValue);
                            }
                        }
                        else
                        {
                            // Reached when stage one already clamped Value to a limit. Text is
                            // rewritten from the clamped Value.
                            if (val < this.MinValue || val > this.MaxValue)
                            {
                                if (normalizeTextDisplay)
                                {
                                    Text = FormatCommittedText(Value.Value);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even if a Value assignment throws, so later Value changes still update
                    // Text.
                    _suppressMetaDataTextSync = false;
                }
            }
            else
            {
                // Empty or unparsable text counts as out of range unless auto-correct or null
                // checking is on. Value is cleared only when CanSetNull is set. Otherwise it keeps
                // its last number while Text shows something else.
                if (!IsChangeWhenNotInRange && !CanNullCheck)
                {
                    IsOutRange = true;
                }
                if (CanSetNull) Value = null;
            }
        }

        private void NovaNumberNullableField_LostFocus(object sender, RoutedEventArgs e)
        {
            // Skips the commit right after Enter, because the Enter handler has already run it.
            if (isEnter) return;
            if (sender is NovaNumberNullableField numberControl)
            {
                // Normalizes the text, so a committed 2.5 with PointLength 2 reads "2.50" once
                // focus leaves.
                numberControl.CommitTextToValueCore(normalizeTextDisplay: true);
            }
            isEnter = false;
            // Puts the caret after the last character.
            SelectionStart = Text.Length;
        }

        /// <summary>
        /// OnPreviewKeyDown never marks Return as handled, so this handler sees it.
        /// </summary>
        private void NovaNumberNullableField_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Runs the same commit as focus loss, with normalized text. The event argument is
                // unused there, so null is passed.
                NovaNumberNullableField_LostFocus(sender, null);
                // Set after the call because the LostFocus handler resets isEnter to false at its
                // end.
                this.isEnter = true;
            }
        }
        /// <summary>
        /// Parses with the current culture and always clamps to MinValue..MaxValue before
        /// formatting, whatever VerifyMode is.
        /// </summary>
        private void OnEnter(object sender, KeyEventArgs e)
        {

            var obj = sender as NovaNumberNullableField;
            if (obj != null)
            {
                decimal val;
                if (decimal.TryParse(this.Text, out val))
                {
                    if (val < this.MinValue)
                    {
                        val = this.MinValue;
                    }
                    if (val > this.MaxValue)
                    {
                        val = this.MaxValue;
                    }
                    obj.Value = val;
                    this.Text = FormatCommittedText(val);
                }
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// The wrapper is named TxtWidth, but the property is registered as "txtWidth".
        /// </summary>
        public int TxtWidth
        {
            get { return (int)GetValue(txtWidthProperty); }
            set { SetValue(txtWidthProperty, value); }
        }


        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// 标题宽度
        /// </summary>
        public int TitleWidth
        {
            get { return (int)GetValue(TitleWidthProperty); }
            set { SetValue(TitleWidthProperty, value); }
        }

        /// <summary>
        /// 取值提示
        /// </summary>
        public string TitleTip
        {
            get { return (string)GetValue(TitleTipProperty); }
            set { SetValue(TitleTipProperty, value); }
        }

        /// <summary>
        /// 取值提示是否可见
        /// </summary>
        public Visibility TitleTipVisibility
        {
            get { return (Visibility)GetValue(TitleTipVisibilityProperty); }
            set { SetValue(TitleTipVisibilityProperty, value); }
        }

        /// <summary>
        /// 自动纠正
        /// </summary>
        public bool IsChangeWhenNotInRange
        {
            get { return (bool)GetValue(IsChangeWhenNotInRangeProperty); }
            set { SetValue(IsChangeWhenNotInRangeProperty, value); }
        }

        /// <summary>
        /// 标题对齐方式
        /// </summary>
        public HorizontalAlignment TitleHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(TitleHorizontalAlignmentProperty); }
            set { SetValue(TitleHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// 文本框的ToolTip
        /// </summary>
        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        /// <summary>
        /// 越界提示
        /// </summary>
        public bool IsOutRange
        {
            get { return (bool)GetValue(IsOutRangeProperty); }
            set { SetValue(IsOutRangeProperty, value); }
        }

        /// <summary>
        /// 错误提示
        /// </summary>
        public bool IsError
        {
            get { return (bool)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, value); }
        }

        /// <summary>
        /// 超过范围是否初始化
        /// </summary>
        public bool CanSetNull
        {
            get { return (bool)GetValue(CanSetNullProperty); }
            set { SetValue(CanSetNullProperty, value); }
        }

        /// <summary>
        /// 空数据是否检查
        /// </summary>
        public bool CanNullCheck
        {
            get { return (bool)GetValue(CanNullCheckProperty); }
            set { SetValue(CanNullCheckProperty, value); }
        }

        /// <summary>
        /// 校准模式（0 提示并继续）
        /// </summary>
        public VerifyModeEnum VerifyMode
        {
            get { return (VerifyModeEnum)GetValue(VerifyModeProperty); }
            set { SetValue(VerifyModeProperty, value); }
        }

        /// <summary>
        /// 控件描述信息
        /// </summary>
        public string NumberFieldDesc
        {
            get { return (string)GetValue(NumberFieldDescProperty); }
            set { SetValue(NumberFieldDescProperty, value); }
        }


        /// <summary>
        /// 可输入数的类型
        /// </summary>
        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public EnumNumberTypes NumType
        {
            get { return (EnumNumberTypes)GetValue(NumTypeProperty); }
            set { SetValue(NumTypeProperty, value); }
        }

        /// <summary>
        /// 单位
        /// </summary>
        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        /// <summary>
        /// 上限
        /// </summary>
        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public decimal MaxValue
        {
            get { return (decimal)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// 下限
        /// </summary>
        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public decimal MinValue
        {
            get { return (decimal)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// 当前显示值
        /// </summary>
        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public decimal? Value
        {
            // Bindings and styles call SetValue directly and skip this setter, so the IsOutRange
            // update below runs only for assignments made in code.
            get { return (decimal?)GetValue(ValueProperty); }
            set
            {
                if (VerifyMode == VerifyModeEnum.HintRollBack)
                {
                    // In HintRollBack mode null counts as out of range unless CanNullCheck is set.
                    // A number is flagged when it lies outside MinValue..MaxValue, and Value is
                    // stored unclamped either way.
                    if (value == null && CanNullCheck == false)
                    {
                        IsOutRange = true;
                    }
                    else if (value > MaxValue || value < MinValue)
                        IsOutRange = true;
                    else
                        IsOutRange = false;
                }

                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// 使用上下键盘修改数值加减值
        /// </summary>
        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public decimal ValueModifyRange
        {
            get { return (decimal)GetValue(ValueModifyRangeProperty); }
            set { SetValue(ValueModifyRangeProperty, value); }
        }

        /// <summary>
        /// 整数位数限制
        /// </summary>
        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public int NumberLength
        {
            get { return (int)GetValue(NumberLengthProperty); }
            set { SetValue(NumberLengthProperty, value); }
        }

        /// <summary>
        /// 小数位数限制
        /// </summary>
        [System.ComponentModel.Category("NovaAttributes")]
        [System.ComponentModel.Bindable(true)]
        public int PointLength
        {
            // The wrapper is spelled PointLength, while the field and registered name are spelled
            // PointLenth.
            get { return (int)GetValue(PointLenthProperty); }
            set { SetValue(PointLenthProperty, value); }
        }

        /// <summary>
        /// Read by SetNumAdd and SetNumReduce to decide what stepping from a null value does.
        /// </summary>
        public bool Nullable
        {
            get { return (bool)GetValue(NullableProperty); }
            set { SetValue(NullableProperty, value); }
        }

        /// <summary>
        /// 加减号
        /// </summary>
        public Visibility IsShowInching
        {
            // The registered name is "IsShowAdd". Both names read and write the same
            // IsShowAddProperty.
            get { return (Visibility)GetValue(IsShowAddProperty); }
            set { SetValue(IsShowAddProperty, value); }
        }

        public string HeardOrNull
        {
            get { return (string)GetValue(HeardOrNullProperty); }
            set { SetValue(HeardOrNullProperty, value); }
        }
        #endregion

        #region 重写

        /// <summary>
        /// Filters every key except Return, which goes straight to the base class and then to the
        /// Enter handler. The tests form one else-if chain, so the first rule that matches decides
        /// and the rules after it are skipped.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                //输入位数限制
                if (e.Key != Key.Back && Text.Length >= NumberLength)
                {
                    if (SelectionLength == 0)
                        e.Handled = true;
                }
                //小键盘按键限制
                else if (!allowKeys.Contains(e.Key))
                {
                    e.Handled = true;
                }
                else if (e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                {
                    // Whole-number types never accept a decimal point.
                    if (NumType == EnumNumberTypes.Int || NumType == EnumNumberTypes.IntSign)
                    {
                        e.Handled = true;
                    }
                    else if (Text.Length == 0)//输入框还没有输入任何字符时禁止输入小数点
                    {
                        e.Handled = true;
                    }
                    else if (Text.Count(x => x == '.') > 0)
                    {
                        if (SelectionLength > 0)
                        {
                            // With a selection, the dot is blocked only when more than one dot
                            // would remain outside the selection. Example: Text "1.2" with "."
                            // selected gives 1 - 1 = 0, so the new dot is allowed to replace it.
                            if (Text.Count(x => x == '.') - SelectedText.Count(x => x == '.') > 1)
                            {
                                e.Handled = true;
                            }
                        }
                        else//当有小数点存在时禁止输入第二次小数点
                        {
                            e.Handled = true;
                        }
                    }
                    else if (Text.Count(x => x == '.') == 0)
                    {
                        e.Handled = false;
                    }
                }
                else if (e.Key == Key.Subtract || e.Key == Key.OemMinus)
                {
                    // A minus is blocked when the caret is at the end of the text, or when NumType
                    // is IntSign or DecimalSign. Example: Text "5" with the caret at 0 and NumType
                    // Int passes the key through.
                    if (!(SelectionStart != Text.Length && NumType != EnumNumberTypes.IntSign) || NumType == EnumNumberTypes.DecimalSign)
                    {
                        e.Handled = true;
                    }
                }
                else if (Text.Contains('.'))
                {
                    // With a dot present, a digit is checked against the side of the dot the caret
                    // is on. Example: Text "12.345" with PointLength 3 and the caret after the dot
                    // has 3 fraction digits, so another digit is blocked.
                    if (e.Key != Key.Left && e.Key != Key.Right)
                    {
                        string[] splited = Text.Split('.');
                        int dotIndex = Text.IndexOf('.');
                        if (dotIndex >= SelectionStart)
                        {
                            if (splited.First().Count() >= NumberLength && e.Key != Key.Back)
                            {
                                e.Handled = true;
                            }
                        }
                        else
                        {
                            if (splited.Last().Count() >= PointLength && e.Key != Key.Back)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
                else if (e.Key == Key.NumPad0 || e.Key == Key.D0)
                {
                    // Stops a second leading zero, so "0" cannot become "00".
                    if (Text.Count() == 1 && Text[0] == '0')
                    {
                        e.Handled = true;
                    }
                }

                try
                {
                    // Convert.ToDecimal uses the current culture. Text that fails to convert
                    // throws, is logged below, and leaves the key unhandled by this step.
                    if (e.Key == Key.Up && !string.IsNullOrWhiteSpace(Text))
                    {
                        var value = Convert.ToDecimal(Text);
                        SetNumAdd(value);
                        // Handling Up and Down here keeps them from moving the caret, and they
                        // step the value instead.
                        e.Handled = true;
                    }

                    if (e.Key == Key.Down && !string.IsNullOrWhiteSpace(Text))
                    {
                        var value = Convert.ToDecimal(Text);
                        SetNumReduce(value);
                        e.Handled = true;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("NovaNumberNullableField.OnPreviewKeyDown", ex);
                }
            }
            base.OnPreviewKeyDown(e);
        }

        //小数点开关，Text设置值时让小数点生效一次  E.g:设置值为25.3200，只会显示25.32；文本操作配合useFDflag小数点生效
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // A lone "." is not passed through as handled text, while "12." and similar partial
            // input stay as typed.
            if (Text.Length == 1 && Text[0] == '.')
            {
                e.Handled = true;
            }
            else
            {
                if (useDpFlag)
                {
                    if (!string.IsNullOrEmpty(Text) && Text.Last() == '.' && Text.Length > 1)
                    {
                        e.Handled = false;
                    }
                }
            }

            // Runs on every text change and parses with the current culture. Example with range
            // -99999..999999: "1000000" sets IsOutRange.
            if (!string.IsNullOrEmpty(Text) && decimal.TryParse(this.Text, out decimal value))
            {
                if (value < MinValue || value > MaxValue)
                {
                    IsOutRange = true;
                }
                else
                    IsOutRange = false;
            }
            else
            {
                // Empty or unparsable text with CanNullCheck set clears IsError and leaves
                // IsOutRange as it was. Without it, the text is flagged out of range.
                if (CanNullCheck)
                {
                    IsError = false;
                }
                else
                {
                    IsOutRange = true;
                }
            }

            // Any edit re-arms the LostFocus commit after an earlier Enter.
            isEnter = false;
            base.OnTextChanged(e);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Template buttons only exist after the template is applied, so they are wired here
            // and not in the constructor.
            Init();
        }
        #endregion


        /// <summary>
        /// Repeats the IsOutRange check from OnTextChanged against the new MaxValue. Registration
        /// on this type means d is always this control.
        /// </summary>
        private static void MaxValueCheckProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NovaNumberNullableField numberControl = d as NovaNumberNullableField;

            if (!string.IsNullOrEmpty(numberControl.Text) && decimal.TryParse(numberControl.Text, out decimal value))
            {
                if (value < numberControl.MinValue || value > numberControl.MaxValue)
                {
                    numberControl.IsOutRange = true;
                }
                else
                    numberControl.IsOutRange = false;
            }
            else
            {
                if (numberControl.CanNullCheck)
                {
                    numberControl.IsError = false;
                }
                else
                {
                    numberControl.IsOutRange = true;
                }
            }
        }

        private static void MinValueCheckProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NovaNumberNullableField numberControl = d as NovaNumberNullableField;
        }

        /// <summary>
        /// Handler for the template's addButton; steps up from the current Value.
        /// </summary>
        private void Child_Click(object sender, RoutedEventArgs e)
        {
            SetNumAdd(Value);
        }

        /// <summary>
        /// Handler for the template's reduceButton; steps down from the current Value.
        /// </summary>
        private void Child_Click1(object sender, RoutedEventArgs e)
        {
            SetNumReduce(Value);
        }

        /// <summary>
        /// Turns a new Value into display text. A null value gives empty text. The IntSign and
        /// DecimalSign types show the absolute value, and HintContinue clamps the number that is
        /// shown. These adjustments change only the text, never the stored Value.
        /// </summary>
        private static void MetaDataValueChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var novaNumber = (NovaNumberNullableField)dependencyObject;

            //设值操作会使用到TEXT属性，会跳转到OnTextChanged，但效果是相同的
            var newValue = dependencyPropertyChangedEventArgs.NewValue?.ToString();

            decimal? value = null;


            if (decimal.TryParse(newValue, out var result))
            {
                value = result;
            }

            if (value != null &&
                (novaNumber.NumType == EnumNumberTypes.IntSign ||
                novaNumber.NumType == EnumNumberTypes.DecimalSign))
            {
                // Example: with NumType DecimalSign, a Value of -3.5 is displayed as "3.5".
                value = Math.Abs(value.Value);
            }

            if (novaNumber.VerifyMode == VerifyModeEnum.HintContinue)
            {
                if (value != null)
                {
                    if (value < novaNumber.MinValue)
                    {
                        value = novaNumber.MinValue;
                    }
                    else if (value > novaNumber.MaxValue)
                    {
                        value = novaNumber.MaxValue;
                    }
                }
                novaNumber.useDpFlag = true;
            }

            // During a commit the text was already chosen by CommitTextToValueCore, so it is left
            // alone here.
            if (novaNumber._suppressMetaDataTextSync)
            {
                novaNumber.useDpFlag = true;
                return;
            }

            if (value == null)
            {
                novaNumber.Text = "";
            }
            else if (novaNumber.IsKeyboardFocused)
            {
                // Example with Value 2.5, NumType Decimal and PointLength 2: a focused field shows
                // "2.5", and an unfocused one shows "2.50". Each assignment runs OnTextChanged,
                // which recomputes IsOutRange from the new text.
                novaNumber.Text = novaNumber.FormatBoundTextWhileFocused(value.Value);
            }
            else
            {
                novaNumber.Text = novaNumber.FormatCommittedText(value.Value);
            }

            novaNumber.useDpFlag = true;
        }

        /// <summary>
        /// 遍历所有内部放大缩小按钮绑定事件
        /// </summary>
        private void Init()
        {
            // Finds every Button in the visual tree below this control and matches them by the
            // names used in the template.
            List<Button> buttons = Commom.Helper.ExtensionsHelper.GetVisualChilds<Button>(this);

            foreach (Button item in buttons)
            {
                if (item.Name == "addButton")
                {
                    item.Click += Child_Click;
                }
                else if (item.Name == "reduceButton")
                {
                    item.Click += Child_Click1;
                }
            }
        }

        /// <summary>
        /// Maps digit, point and minus keys to their characters and returns '*' for any other key.
        /// </summary>
        private static char ConvertKeyToChar(Key key)
        {
            var key1 = (int)key;

            if ((key1 >= 34 && key1 <= 43))
            {// 0-9
                return allowedChars[(key1 - 34)];
            }

            if ((key1 >= 74 && key1 <= 83))
            {
                return allowedChars[(key1 - 74)];
            }

            if ((key == Key.OemPeriod) || (key == Key.Decimal))
            {
                return Convert.ToChar(".");
            }

            if ((key == Key.OemMinus) || key == Key.Subtract)
            {
                return Convert.ToChar("-");
            }

            return '*';
        }

        #region Dispose
        /// <summary>
        /// Undoes the subscriptions made in the constructor and detaches bindings, captures,
        /// resources and DataContext. The disposedValue flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue == false)
            {
                if (disposing)
                {
                    this.LostFocus -= NovaNumberNullableField_LostFocus;
                    this.PreviewKeyDown -= NovaNumberNullableField_PreviewKeyDown;
                    this.MouseWheel -= NovaNumberNullableField_MouseWheel;
                    this.MouseEnter -= MouseEnterEvent;
                    BindingOperations.ClearAllBindings(this);
                    this.Clip = null;
                    this.ReleaseMouseCapture();
                    this.ReleaseStylusCapture();
                    this.ReleaseAllTouchCaptures();
                    this.Resources.Clear();
                    this.DataContext = null;
                };
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector that no finalizer needs to run for this instance.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Steps up by ValueModifyRange when the result stays at or below MaxValue. Example with
        /// step 1 and MaxValue 999999: 5 becomes 6, while 999998.5 is left unchanged.
        /// </summary>
        private void SetNumAdd(decimal? value)
        {
            if (value == null && !Nullable)
            {
                Value = MinValue;
            }
            else if (value <= (MaxValue - ValueModifyRange))
            {
                Value = (value + ValueModifyRange);
            }
            // This runs after the branches above, so a null value always ends at ValueModifyRange
            // (1 by default), whatever Nullable is.
            if (value == null)
            {
                Value = ValueModifyRange;
            }
        }

        /// <summary>
        /// Steps down when the result stays at or above MinValue. Example with step 1 and MinValue
        /// -99999: 5 becomes 4. A null value becomes MinValue when Nullable is false and is left
        /// null otherwise.
        /// </summary>
        private void SetNumReduce(decimal? value)
        {
            if (value == null && !Nullable)
            {
                Value = MinValue;
            }
            else if (value >= (MinValue + ValueModifyRange))
            {
                Value = (value - ValueModifyRange);
            }
        }

        /// <summary>
        /// Second filter on composed text. Any input containing "-" passes, and any other input is
        /// blocked if it has a character outside digits and '.'. Example: "a" is blocked and "1.5"
        /// passes.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0 && e.Text.Contains("-"))
            {
            }
            else
                e.Handled = new Regex("[^0-9\\.]+").IsMatch(e.Text);
        }

        #endregion
    }
}

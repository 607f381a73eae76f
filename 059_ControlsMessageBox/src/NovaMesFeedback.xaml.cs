/*
 * A modal confirm dialog. Its markup is loaded by URI, and it binds to a NovaMesFeedbackViewModel.
 * Its public dependency properties for captions and button texts copy each new value into the view
 * model through change callbacks, so bindings follow the view model. TipIconImage instead sets the
 * image element directly. Enter, Escape and the two click handlers set DialogResult, which ends a
 * ShowDialog call with true or false.
 */
using Common.Log;
using LangStrResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;

namespace Controls.MessageBox
{
    /// <summary>
    /// NovaMesFeedback.xaml 的交互逻辑
    /// </summary>
    public partial class NovaMesFeedback : Window
    {
        /// <summary>
        /// One view model per window; it is fed only through the property-changed callbacks below.
        /// </summary>
        private NovaMesFeedbackViewModel viewModel = new NovaMesFeedbackViewModel();
        public NovaMesFeedback()
        {
            // Markup is loaded by URI instead of InitializeComponent; if loading fails, named
            // elements such as image are not created.
            Extension.LoadViewFromUri(this, "/Controls.MessageBox;component/NovaMesFeedback.xaml");
            this.DataContext = viewModel;
            // The handler is attached to KeyDown even though its name says KeyUp.
            this.KeyDown += NovaMesFeedback_KeyUp;
        }

        /// <summary>
        /// 提供键盘操作款功能
        /// 在构造函数中挂接到KeyDown事件
        /// </summary>
        private void NovaMesFeedback_KeyUp(object sender, KeyEventArgs e)
        {
            // Setting DialogResult closes the window; WPF allows this only on a window shown with
            // ShowDialog.
            if (e.Key == Key.Return)
            {
                this.DialogResult = true;
            }
            if (e.Key == Key.Escape)
            {
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// The callback runs only when the value changes, so assigning null (the default) never
        /// reaches the view model.
        /// </summary>
        public static readonly DependencyProperty CaptionMainProperty = DependencyProperty.Register(
            "CaptionMain", typeof(string), typeof(NovaMesFeedback), new PropertyMetadata(CaptionMainPropertyChangedCallback));

        /// <summary>
        /// <para>外部函数简单地更改类型，如果不注册依赖属性，传入的值可能不是像预期那样字符串</para>
        /// <para>类型转换方法和常规属性类似的方法　public string CaptionMain，为了更改简单 暂时不考虑</para>
        /// </summary>
        public string CaptionMain
        {
            get
            {
                return (string)GetValue(CaptionMainProperty);
            }
            set
            {
                SetValue(CaptionMainProperty, value);
            }
        }

        private static void CaptionMainPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var feedback = sender as NovaMesFeedback;
            if (feedback != null)
            {
                // Interpolation turns a null value into an empty string.
                feedback.viewModel.CaptionMain = $"{e.NewValue}";
            }
        }

        public static readonly DependencyProperty CaptionSecondaryProperty = DependencyProperty.Register(
            "CaptionSecondary", typeof(string), typeof(NovaMesFeedback), new PropertyMetadata(CaptionSecondaryPropertyChangedCallback));

        public string CaptionSecondary
        {
            get
            {
                return (string)GetValue(CaptionSecondaryProperty);
            }
            set
            {
                SetValue(CaptionSecondaryProperty, value);
            }
        }

        private static void CaptionSecondaryPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var feedback = sender as NovaMesFeedback;
            if (feedback != null)
            {
                // In the view model, a blank value here collapses the secondary caption.
                feedback.viewModel.CaptionSecondary = $"{e.NewValue}";
            }
        }

        public static readonly DependencyProperty TextCancelProperty = DependencyProperty.Register(
            "TextCancel", typeof(string), typeof(NovaMesFeedback), new PropertyMetadata(TextCancelPropertyChangedCallback));

        /// <summary>
        /// <para>外部函数简单地更改类型，如果不注册依赖属性，传入的值可能不是像预期那样字符串</para>
        /// <para>类型转换方法和常规属性类似的方法　public string TextCancel，为了更改简单 暂时不考虑</para>
        /// </summary>
        public string TextCancel
        {
            get
            {
                return (string)GetValue(TextCancelProperty);
            }
            set
            {
                SetValue(TextCancelProperty, value);
            }
        }

        private static void TextCancelPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var feedback = sender as NovaMesFeedback;
            if (feedback != null)
            {
                // In the view model, a blank value collapses the cancel button.
                feedback.viewModel.TextCancel = $"{e.NewValue}";
            }
        }

        public static readonly DependencyProperty TextOKProperty = DependencyProperty.Register(
            "TextOK", typeof(string), typeof(NovaMesFeedback), new PropertyMetadata(TextOKPropertyChangedCallback));

        /// <summary>
        /// <para>外部函数简单地更改类型，如果不注册依赖属性，传入的值可能不是像预期那样字符串</para>
        /// <para>类型转换方法和常规属性类似的方法　public string TextOK，为了更改简单 暂时不考虑</para>
        /// </summary>
        public string TextOK
        {
            get
            {
                return (string)GetValue(TextOKProperty);
            }
            set
            {
                SetValue(TextOKProperty, value);
            }
        }

        private static void TextOKPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var feedback = sender as NovaMesFeedback;
            if (feedback != null)
            {
                // Copies the OK button text into the view model, null becoming empty.
                feedback.viewModel.TextOK = $"{e.NewValue}";
            }
        }

        private static System.Windows.Media.SolidColorBrush colorDefault = new SolidColorBrush(Color.FromRgb(240, 167, 23));
        /// <summary>
        /// The default is Warning and the callback fires only on change, so a window that never
        /// gets a different value, or is set to Warning explicitly, gets no icon from this code.
        /// </summary>
        public static readonly DependencyProperty TipIconImageProperty = DependencyProperty.Register(
            "TipIconImage", typeof(NovaMessageBoxImage), typeof(NovaMesFeedback), new PropertyMetadata(NovaMessageBoxImage.Warning, TipIconImagePropertyChangedCallback));

        public NovaMessageBoxImage TipIconImage
        {
            get
            {
                return (NovaMessageBoxImage)GetValue(TipIconImageProperty);
            }
            set
            {
                SetValue(TipIconImageProperty, value);
            }
        }

        private static void TipIconImagePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var feedback = sender as NovaMesFeedback;
            if (feedback != null)
            {
                var tipIss = (NovaMessageBoxImage)e.NewValue;
                // Question, OK, Error and Information each pick their own image; every other
                // value, Warning included, falls to the warning icon.
                switch (tipIss)
                {
                    case NovaMessageBoxImage.Question:
                        feedback.image.Source = new BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_question.png", UriKind.RelativeOrAbsolute));
                        break;
                    case NovaMessageBoxImage.OK:
                        feedback.image.Source = new BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_success.png", UriKind.RelativeOrAbsolute));
                        break;
                    case NovaMessageBoxImage.Error:
                        feedback.image.Source = new BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_fail.png", UriKind.RelativeOrAbsolute));
                        break;
                    case NovaMessageBoxImage.Information:
                        feedback.image.Source = new BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_info.png", UriKind.RelativeOrAbsolute));
                        break;
                    default:
                        feedback.image.Source = new BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_warning.png", UriKind.RelativeOrAbsolute));
                        break;

                }
            }
        }

        /// <summary>
        /// 处理ClickCancel事件
        /// xaml:  MouseLeftButtonUp="ClickCancel"
        /// </summary>
        private void ClickCancel(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only sets a result while a modal loop runs on this thread, so a dialog opened
                // with Show ignores the click.
                if (ComponentDispatcher.IsThreadModal)
                    this.DialogResult = false;
            }
            catch (Exception ex)
            {
                MsgInfo msgInfo = new MsgInfo() { Content = ex.ToString() };
                LogHelper.WriteLog(msgInfo);
                return;
            }
        }

        /// <summary>
        /// 处理ClickOK事件
        /// xaml:  MouseLeftButtonUp="ClickOK"
        /// </summary>
        private void ClickOK(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (ComponentDispatcher.IsThreadModal)
                    this.DialogResult = true;
            }
            catch (Exception ex)
            {
                // Any failure while setting the result is logged, and the dialog stays open.
                MsgInfo msgInfo = new MsgInfo() { Content = ex.ToString() };
                LogHelper.WriteLog(msgInfo);
                return;
            }
        }

        /// <summary>
        /// 用于处理鼠标拖拽窗体的函数
        /// </summary>
        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }
    }
}

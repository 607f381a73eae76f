/*
 * Implements the message box window and its view model. Public dependency properties on the window
 * receive the caller's texts and icon choice. Their change callbacks copy the values into a
 * UC_NovaMessageBoxViewModel that serves as the window's DataContext. The view model raises
 * PropertyChanged for each property and sets the visibility of the secondary caption, the radio
 * options and the cancel button from whether their texts are blank. The OK, cancel and key
 * handlers set DialogResult, which ends ShowDialog and becomes the value NovaMessageBox reads. The
 * icon callback loads one of the packaged PNG images into the image element.
 */
using Common.Log;
using LangStrResource;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Controls.MessageBox
{
    public partial class UC_NovaMessageBox : Window
    {
        /// <summary>
        /// Created by the field initializer, so the view model exists before the constructor
        /// assigns DataContext and before any property callback writes into it.
        /// </summary>
        UC_NovaMessageBoxViewModel viewModel = new UC_NovaMessageBoxViewModel();
        public UC_NovaMessageBox()
        {
            // The view is loaded first so that named elements such as image exist before
            // properties are assigned. Callers set properties through object initializers, which
            // run after the constructor.
            this.LoadViewFromUri("/Controls.MessageBox;component/UC_NovaMessageBox.xaml");
            DataContext = viewModel;
            // Hooked to KeyDown: Enter sets DialogResult true and Escape false, and either closes
            // the dialog. Like the click handlers it checks for a modal window first, so it does
            // nothing for windows opened with Show.
            KeyDown += UC_NovaMessageBox_KeyUp;
        }
        private void UC_NovaMessageBox_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (System.Windows.Interop.ComponentDispatcher.IsThreadModal)
                {
                    if (e.Key == Key.Return) this.DialogResult = true;
                    if (e.Key == Key.Escape) this.DialogResult = false;
                }
            }
            catch (Exception ex) { LogHelper.WriteLog(new MsgInfo() { Content = ex.ToString() }); }
        }
        /// <summary>
        /// 窗口标题
        /// </summary>
        public string TitleValue
        {
            get { return (string)GetValue(TitleValueProperty); }
            set { SetValue(TitleValueProperty, value); }
        }

        // Using a DependencyProperty as the backing store for TitleValue.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TitleValueProperty =
            DependencyProperty.Register("TitleValue", typeof(string), typeof(UC_NovaMessageBox), new PropertyMetadata(TitleValuePropertyChangedCallback));

        /// <summary>
        /// Copies the new title into the view model. Interpolating e.NewValue turns null into an
        /// empty string, so the view model gets "" rather than null. Like each callback here, it
        /// runs only when the value actually changes.
        /// </summary>
        private static void TitleValuePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UC_NovaMessageBox messageBox)
            {
                messageBox.viewModel.Title = $"{ e.NewValue }";
            }
        }




        /// <summary>
        /// 提示主文字
        /// </summary>
        public string CaptionMain
        {
            get { return (string)GetValue(CaptionMainProperty); }
            set { SetValue(CaptionMainProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CaptionMain.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CaptionMainProperty =
            DependencyProperty.Register("CaptionMain", typeof(string), typeof(UC_NovaMessageBox), new PropertyMetadata(CaptionMainPropertyChangedCallback));

        /// <summary>
        /// Same copy for the main caption, with null again becoming an empty string.
        /// </summary>
        private static void CaptionMainPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UC_NovaMessageBox messageBox)
            {
                messageBox.viewModel.CaptionMain = $"{ e.NewValue }";
            }
        }



        /// <summary>
        /// 副提示文字
        /// </summary>
        public string CaptionSecondary
        {
            get { return (string)GetValue(CaptionSecondaryProperty); }
            set { SetValue(CaptionSecondaryProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CaptionSecondary.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CaptionSecondaryProperty =
            DependencyProperty.Register("CaptionSecondary", typeof(string), typeof(UC_NovaMessageBox), new PropertyMetadata(CaptionSecondaryPropertyChangedCallback));

        /// <summary>
        /// Copying the secondary caption also sets its visibility in the view model: a blank value
        /// collapses that line.
        /// </summary>
        private static void CaptionSecondaryPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UC_NovaMessageBox messageBox)
            {
                messageBox.viewModel.CaptionSecondary = $"{ e.NewValue }";
            }
        }



        /// <summary>
        /// 点击Cancel的文字
        /// </summary>
        public string TextCancel
        {
            get { return (string)GetValue(TextCancelProperty); }
            set { SetValue(TextCancelProperty, value); }
        }

        // Using a DependencyProperty as the backing store for TextCancel.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TextCancelProperty =
            DependencyProperty.Register("TextCancel", typeof(string), typeof(UC_NovaMessageBox), new PropertyMetadata(TextCancelPropertyChangedCallback));

        /// <summary>
        /// Pushing the cancel text recomputes VisibilityCancel, and assigning "" collapses the
        /// button. The callback runs only on a change from the default null, so a window whose
        /// TextCancel is never changed keeps the view model's starting visibility.
        /// </summary>
        private static void TextCancelPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UC_NovaMessageBox messageBox)
            {
                messageBox.viewModel.TextCancel = $"{ e.NewValue }";
            }
        }



        /// <summary>
        /// 点击OK的文字
        /// </summary>
        public string TextOK
        {
            get { return (string)GetValue(TextOKProperty); }
            set { SetValue(TextOKProperty, value); }
        }

        // Using a DependencyProperty as the backing store for TextOK.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TextOKProperty =
            DependencyProperty.Register("TextOK", typeof(string), typeof(UC_NovaMessageBox), new PropertyMetadata(TextOKPropertyChangedCallback));

        /// <summary>
        /// Only the text is copied; the view model derives no visibility from the OK text.
        /// </summary>
        private static void TextOKPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UC_NovaMessageBox messageBox)
            {
                messageBox.viewModel.TextOK = $"{ e.NewValue }";
            }
        }


        /// <summary>
        /// 第一个单选的文字
        /// </summary>
        public string TextRadioButton1
        {
            get { return (string)GetValue(TextRadioButton1Property); }
            set { SetValue(TextRadioButton1Property, value); }
        }

        // Using a DependencyProperty as the backing store for TextRadioButton1.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TextRadioButton1Property =
            DependencyProperty.Register("TextRadioButton1", typeof(string), typeof(UC_NovaMessageBox), new PropertyMetadata(TextRadioButton1PropertyChangedCallback));

        /// <summary>
        /// A non-blank text in either radio option makes the radio area visible. When
        /// TextRadioButton1 is set first, as in NovaMessageBox, visibility is first checked while
        /// TextRadioButton2 is still null. A later TextRadioButton2 assignment checks it again with
        /// both texts.
        /// </summary>
        private static void TextRadioButton1PropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UC_NovaMessageBox messageBox)
            {
                messageBox.viewModel.TextRadioButton1 = $"{ e.NewValue }";

            }
        }


        /// <summary>
        /// 第二个单选的文字
        /// </summary>
        public string TextRadioButton2
        {
            get { return (string)GetValue(TextRadioButton2Property); }
            set { SetValue(TextRadioButton2Property, value); }
        }

        // Using a DependencyProperty as the backing store for TextRadioButton2.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TextRadioButton2Property =
            DependencyProperty.Register("TextRadioButton2", typeof(string), typeof(UC_NovaMessageBox), new PropertyMetadata(TextRadioButton2PropertyChangedCallback));

        /// <summary>
        /// Applies the same visibility rule when the second text changes.
        /// </summary>
        private static void TextRadioButton2PropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UC_NovaMessageBox messageBox)
            {
                messageBox.viewModel.TextRadioButton2 = $"{ e.NewValue }";

            }
        }

        private static SolidColorBrush colorDefault = new SolidColorBrush(Color.FromRgb(240, 167, 23));

        public NovaMessageBoxImage TipIconImage
        {
            get { return (NovaMessageBoxImage)GetValue(TipIconImageProperty); }
            set { SetValue(TipIconImageProperty, value); }
        }

        // Using a DependencyProperty as the backing store for TipIconImage.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TipIconImageProperty =
            DependencyProperty.Register("TipIconImage", typeof(NovaMessageBoxImage), typeof(UC_NovaMessageBox), new PropertyMetadata(NovaMessageBoxImage.Warning, TipIconImagePropertyChangedCallback));

        /// <summary>
        /// Maps the icon choice to a packaged PNG through a pack URI and sets it on the image
        /// element. The property's default is Warning, so assigning Warning to a new window is no
        /// change and this callback does not run. Other values, or a later switch back to Warning,
        /// reach the switch, where Warning and any unlisted value fall to the default branch.
        /// </summary>
        private static void TipIconImagePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UC_NovaMessageBox messageBox)
            {
                NovaMessageBoxImage novaMessageBoxImage = (NovaMessageBoxImage)e.NewValue;
                switch (novaMessageBoxImage)
                {
                    case NovaMessageBoxImage.Question:
                        messageBox.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_question.png", UriKind.RelativeOrAbsolute));
                        break;

                    case NovaMessageBoxImage.OK:
                        messageBox.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_success.png", UriKind.RelativeOrAbsolute));
                        break;

                    case NovaMessageBoxImage.Error:
                        messageBox.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_fail.png", UriKind.RelativeOrAbsolute));
                        break;
                    case NovaMessageBoxImage.ErrorX:
                        messageBox.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_errorX.png", UriKind.RelativeOrAbsolute));
                        break;
                    case NovaMessageBoxImage.Information:
                        messageBox.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_info.png", UriKind.RelativeOrAbsolute));
                        break;
                    default: //warning
                        messageBox.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Controls.MessageBox;component/Image/icon_warning.png", UriKind.RelativeOrAbsolute));
                        break;
                }
            }
        }

        /// <summary>
        /// Cancel click: DialogResult false closes the modal window and makes ShowDialog return
        /// false. WPF throws InvalidOperationException when DialogResult is set on a window not
        /// shown with ShowDialog; any exception here is logged instead of thrown.
        /// </summary>
        private void ClickCancel(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (System.Windows.Interop.ComponentDispatcher.IsThreadModal)
                {
                    this.DialogResult = false;
                }
            }
            catch (Exception ex) { LogHelper.WriteLog(new MsgInfo() { Content = ex.ToString() }); }
        }


        /// <summary>
        /// OK click: DialogResult true closes the window and is the only outcome that
        /// NovaMessageBox turns into true or into the confirm part of its int results.
        /// </summary>
        private void ClickOK(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (System.Windows.Interop.ComponentDispatcher.IsThreadModal)
                {
                    this.DialogResult = true;
                }
            }
            catch (Exception ex) { LogHelper.WriteLog(new MsgInfo() { Content = ex.ToString() }); }
        }

        /// <summary>
        /// A left-button press on the grid starts DragMove, so the window can be moved by its body.
        /// DragMove throws InvalidOperationException when the left button is no longer down, so the
        /// call is wrapped and the failure only logged.
        /// </summary>
        private void Grid_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                try { DragMove(); }
                catch (Exception exp) { LogHelper.WriteLog("UC_NovaMessageBox.Grid_PreviewMouseDown", exp, ErrLevel.ErrLog, PathEnum.sys); }
            }
        }

    }
    /// <summary>
    /// Bindable state for the message box. Each setter stores its value and raises PropertyChanged
    /// with the property name. The caption, radio and cancel setters also update the matching
    /// Visibility properties, which raise their own notifications.
    /// </summary>
    public class UC_NovaMessageBoxViewModel : INotifyPropertyChanged
    {
        private string _Title;

        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");

            }
        }

        private string _CaptionMain;

        public string CaptionMain
        {
            get { return _CaptionMain; }
            set
            {
                _CaptionMain = value;
                OnPropertyChanged("CaptionMain");
            }
        }

        private string _CaptionSecondary;

        public string CaptionSecondary
        {
            get { return _CaptionSecondary; }
            set
            {
                _CaptionSecondary = value;
                OnPropertyChanged("CaptionSecondary");
                // Reads back the value just stored: empty or whitespace-only text collapses the
                // secondary line, anything else shows it.
                if (string.IsNullOrWhiteSpace(CaptionSecondary))
                {
                    CaptionSecondaryVisibility = Visibility.Collapsed;
                }
                else
                {
                    CaptionSecondaryVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Starts collapsed, so the secondary line stays hidden until a non-blank caption arrives.
        /// </summary>
        private Visibility _CaptionSecondaryVisibility = Visibility.Collapsed;
        public Visibility CaptionSecondaryVisibility
        {
            get { return _CaptionSecondaryVisibility; }
            set
            {
                _CaptionSecondaryVisibility = value;
                OnPropertyChanged("CaptionSecondaryVisibility");

            }
        }

        /// <summary>
        /// Starts collapsed; the radio options appear only after a non-blank text arrives for
        /// either option.
        /// </summary>
        private Visibility _RadioButtonVisibility = Visibility.Collapsed;
        public Visibility RadioButtonVisibility
        {
            get { return _RadioButtonVisibility; }
            set
            {
                _RadioButtonVisibility = value;
                OnPropertyChanged("RadioButtonVisibility");
            }
        }

        private string _TextRadioButton1;

        public string TextRadioButton1
        {
            get { return _TextRadioButton1; }
            set
            {
                _TextRadioButton1 = value;
                OnPropertyChanged("TextRadioButton1");
                // Visible when at least one of the two texts is non-blank. Example: ("", "Save as
                // new") gives Visible, while ("", null) gives Collapsed.
                if (string.IsNullOrWhiteSpace(TextRadioButton1) && string.IsNullOrWhiteSpace(TextRadioButton2))
                {
                    RadioButtonVisibility = Visibility.Collapsed;
                }
                else
                {
                    RadioButtonVisibility = Visibility.Visible;
                }
            }
        }

        private string _TextRadioButton2;

        public string TextRadioButton2
        {
            get { return _TextRadioButton2; }
            set
            {
                _TextRadioButton2 = value;
                OnPropertyChanged("TextRadioButton2");
                if (string.IsNullOrWhiteSpace(TextRadioButton1) && string.IsNullOrWhiteSpace(TextRadioButton2))
                {
                    RadioButtonVisibility = Visibility.Collapsed;
                }
                else
                {
                    RadioButtonVisibility = Visibility.Visible;
                }
            }
        }

        private string _TextCancel;

        public string TextCancel
        {
            get { return _TextCancel; }
            set
            {
                _TextCancel = value;
                // Visibility is updated before TextCancel's own notification is raised; blank text
                // collapses the button.
                VisibilityCancel = string.IsNullOrWhiteSpace(_TextCancel) ? Visibility.Collapsed : Visibility.Visible;
                OnPropertyChanged("TextCancel");
            }
        }

        private string _TextOK;

        public string TextOK
        {
            get { return _TextOK; }
            set
            {
                _TextOK = value;

                OnPropertyChanged("TextOK");
            }
        }


        /// <summary>
        /// Has no initializer, so it starts as default(Visibility), which is Visible, until a
        /// TextCancel assignment sets it.
        /// </summary>
        private Visibility _VisibilityCancel;

        public Visibility VisibilityCancel
        {
            get { return _VisibilityCancel; }
            set
            {
                _VisibilityCancel = value;

                OnPropertyChanged("VisibilityCancel");
            }
        }




        #region INotifier Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when there are subscribers. The name passed must match the
        /// property name for bindings to refresh.
        /// </summary>
        protected internal virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion



    }
}

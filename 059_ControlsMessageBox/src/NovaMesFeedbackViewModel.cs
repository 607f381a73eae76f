/*
 * Bindable texts for the feedback dialog. Setters store and notify every time, without checking
 * for equality. CaptionSecondary and TextCancel also derive a visibility: a blank value collapses
 * the matching element.
 */
namespace Controls.MessageBox
{
    using System.ComponentModel;
    using System.Windows;

    public class NovaMesFeedbackViewModel : INotifyPropertyChanged
    {
        private string _CaptionMain;
        private string _CaptionSecondary;
        private string _TextCancel;
        private string _TextOK;
        /// <summary>
        /// Defaults to Visible, the enum's zero value, so the cancel button shows until TextCancel
        /// is set.
        /// </summary>
        private Visibility _VisibilityCancel;

        /// <summary>
        /// Raises for every call, even when the value did not change.
        /// </summary>
        protected internal virtual void OnPropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
		/// 对画面文章字段的控件名字
		/// </summary>
		public string CaptionMain
        {
            get
            {
                return _CaptionMain;
            }
            set
            {
                _CaptionMain = value;
                OnPropertyChanged("CaptionMain");
            }
        }

        /// <summary>
		/// 对画面文章字段的控件名字
		/// </summary>
		public string CaptionSecondary
        {
            get
            {
                return _CaptionSecondary;
            }
            set
            {
                _CaptionSecondary = value;
                OnPropertyChanged("CaptionSecondary");
                // Checked after storing, so null, empty or whitespace collapse the secondary
                // caption.
                if (string.IsNullOrWhiteSpace(CaptionSecondary))
                {
                    CaptionSecondaryVisibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    CaptionSecondaryVisibility = System.Windows.Visibility.Visible;
                }
            }
        }

        public Visibility CaptionSecondaryVisibility
        {
            get
            {
                return _CaptionSecondaryVisibility;
            }
            set
            {
                _CaptionSecondaryVisibility = value;
                OnPropertyChanged("CaptionSecondaryVisibility");
            }
        }

        /// <summary>
        /// Starts collapsed, so the secondary caption stays hidden until a non-blank value is set.
        /// </summary>
        private Visibility _CaptionSecondaryVisibility = Visibility.Collapsed;

        /// <summary>
		/// 对画面文章字段的控件名字
		/// </summary>
		public string TextCancel
        {
            get
            {
                return _TextCancel;
            }
            set
            {
                _TextCancel = value;
                // Visibility is updated and notified before TextCancel itself is notified.
                VisibilityCancel = string.IsNullOrWhiteSpace(_TextCancel) ? Visibility.Collapsed : Visibility.Visible;
                OnPropertyChanged("TextCancel");
            }
        }

        /// <summary>
		/// 对画面文章字段的控件名字
		/// </summary>
		public string TextOK
        {
            get
            {
                return _TextOK;
            }
            set
            {
                _TextOK = value;
                OnPropertyChanged("TextOK");
            }
        }

        /// <summary>
		/// 取消按钮的可见性
		/// </summary>
		public Visibility VisibilityCancel
        {
            get
            {
                return _VisibilityCancel;
            }
            set
            {
                _VisibilityCancel = value;
                OnPropertyChanged("VisibilityCancel");
            }
        }
    }
}

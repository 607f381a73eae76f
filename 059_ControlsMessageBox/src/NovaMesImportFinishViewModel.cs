/*
 * Holds the two import counts for binding; each setter notifies every time, even when the value
 * did not change.
 */
namespace Controls.MessageBox
{
    using System.ComponentModel;
    using System.Windows;

    public class NovaMesImportFinishViewModel : INotifyPropertyChanged
    {
        private int _successNum;
        private int _failNum;

        protected internal virtual void OnPropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
		/// 导入成功的数量
		/// </summary>
		public int SuccessNum
        {
            get
            {
                return _successNum;
            }
            set
            {
                // No range check: negative counts are stored as given.
                _successNum = value;
                OnPropertyChanged("SuccessNum");
            }
        }

        /// <summary>
		/// 导入失败的数量
		/// </summary>
		public int FailNum
        {
            get
            {
                return _failNum;
            }
            set
            {
                _failNum = value;
                OnPropertyChanged("FailNum");
            }
        }
    }
}

/*
 * Holds the state of the progress window for WPF binding and keeps it consistent. Total is at
 * least 1 and Current stays between 0 and Total. Setters notify only on real change, and they also
 * notify derived properties such as ProgressPercent, ProgressText and the two button visibilities.
 * Cancelling goes through a small nested command whose enabled state follows CanCancel and which
 * runs the action given to SetCancelAction.
 */
using LangStrResource;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Controls.MessageBox
{
    // 实现了INotifyPropertyChanged接口，意图在于通知Wpf控件，VM发生了变化，赶快更新Ui
    internal class CommonProgressDialogViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Title, status and cancel text start from localized defaults and are overwritten by the
        /// service.
        /// </summary>
        private string _title = ModeBase.GetLangStrEx("执行任务", "CommonProgress_DefaultTitle");
        private string _statusText = ModeBase.GetLangStrEx("处理中...", "CommonProgress_DefaultStatus");
        /// <summary>
        /// Total starts at 1 and the setter keeps it at 1 or more, so ProgressPercent never divides
        /// by zero.
        /// </summary>
        private int _total = 1;
        private int _current;
        private bool _canCancel = true;
        private Visibility _cancelButtonVisible = Visibility.Visible;
        private string _cancelText = ModeBase.GetLangStrEx("取消", "Cabinet_Cancel");
        private Action _cancelAction;
        private bool _usePercentProgressText;
        private bool _useMainButtonStyle;

        public CommonProgressDialogViewModel()
        {
            // CanExecute reads CanCancel each time it is queried, so the button's enabled state
            // follows the property.
            CancelCommand = new DelegateCommand(TryCancel, () => CanCancel);
        }

        public ICommand CancelCommand { get; private set; }

        public string Title
        {
            get => _title;
            set
            {
                if (_title == value) return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string StatusText
        {
            get => _statusText;
            set
            {
                if (_statusText == value) return;
                _statusText = value;
                OnPropertyChanged(nameof(StatusText));
            }
        }

        public int Current
        {
            get => _current;
            set
            {
                // Clamps to the range 0 to Total: with Total 10, setting 15 stores 10 and setting
                // -3 stores 0.
                int normalizedValue = Math.Max(0, Math.Min(value, Total));
                if (_current == normalizedValue) return;
                _current = normalizedValue;
                OnPropertyChanged(nameof(Current));
                // Percent and text are derived from Current, so bindings to them need their own
                // notifications.
                OnPropertyChanged(nameof(ProgressPercent));
                OnPropertyChanged(nameof(ProgressText));
            }
        }

        public int Total
        {
            get => _total;
            set
            {
                // Zero or negative totals become 1: setting 0 stores 1.
                int normalizedTotal = value <= 0 ? 1 : value;
                if (_total == normalizedTotal) return;
                _total = normalizedTotal;
                // Lowering Total below Current pulls Current down with it: Current 8, then Total
                // 5, leaves Current at 5.
                if (_current > _total)
                {
                    _current = _total;
                    OnPropertyChanged(nameof(Current));
                }
                OnPropertyChanged(nameof(Total));
                OnPropertyChanged(nameof(ProgressPercent));
                OnPropertyChanged(nameof(ProgressText));
            }
        }

        /// <summary>
        /// The guard branch cannot be taken because Total is always at least 1; Current 3 with
        /// Total 8 gives 37.5.
        /// </summary>
        public double ProgressPercent => Total <= 0 ? 0 : (Current * 100.0 / Total);

        public bool UsePercentProgressText
        {
            get => _usePercentProgressText;
            set
            {
                if (_usePercentProgressText == value) return;
                _usePercentProgressText = value;
                OnPropertyChanged(nameof(UsePercentProgressText));
                OnPropertyChanged(nameof(ProgressText));
            }
        }

        /// <summary>
        /// Percent mode rounds with Math.Round, which rounds halves to even: 37.5 shows "38%" and
        /// 12.5 shows "12%"; otherwise the text reads "3/8".
        /// </summary>
        public string ProgressText => UsePercentProgressText
            ? string.Format("{0}%", (int)Math.Round(ProgressPercent))
            : string.Format("{0}/{1}", Current, Total);

        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                if (_canCancel == value) return;
                _canCancel = value;
                // Tells the bound cancel button to re-query CanExecute, so it enables or disables
                // at once.
                OnPropertyChanged(nameof(CanCancel));
                (CancelCommand as DelegateCommand)?.RaiseCanExecuteChanged();
            }
        }

        public Visibility CancelButtonVisible
        {
            get => _cancelButtonVisible;
            set
            {
                if (_cancelButtonVisible == value) return;
                _cancelButtonVisible = value;
                OnPropertyChanged(nameof(CancelButtonVisible));
            }
        }

        public bool UseMainButtonStyle
        {
            get => _useMainButtonStyle;
            set
            {
                if (_useMainButtonStyle == value) return;
                _useMainButtonStyle = value;
                OnPropertyChanged(nameof(UseMainButtonStyle));
                OnPropertyChanged(nameof(ConfirmButtonVisibility));
                OnPropertyChanged(nameof(CancelStyleButtonVisibility));
            }
        }

        /// <summary>
        /// The two visibilities are always opposite, so exactly one of the two button styles is
        /// shown.
        /// </summary>
        public Visibility ConfirmButtonVisibility => _useMainButtonStyle ? Visibility.Visible : Visibility.Collapsed;

        public Visibility CancelStyleButtonVisibility => _useMainButtonStyle ? Visibility.Collapsed : Visibility.Visible;

        public string CancelText
        {
            get => _cancelText;
            set
            {
                if (_cancelText == value) return;
                _cancelText = value;
                OnPropertyChanged(nameof(CancelText));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Replaces any earlier action; a null action makes cancelling do nothing.
        /// </summary>
        public void SetCancelAction(Action cancelAction)
        {
            _cancelAction = cancelAction;
        }

        private void TryCancel()
        {
            _cancelAction?.Invoke();
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Minimal ICommand: a null canExecute means always enabled, and Execute runs the action
        /// without checking CanExecute.
        /// </summary>
        private class DelegateCommand : ICommand
        {
            private readonly Action _execute;
            private readonly Func<bool> _canExecute;

            public event EventHandler CanExecuteChanged;

            public DelegateCommand(Action execute, Func<bool> canExecute)
            {
                _execute = execute;
                _canExecute = canExecute;
            }

            public bool CanExecute(object parameter)
            {
                return _canExecute == null || _canExecute();
            }

            public void Execute(object parameter)
            {
                _execute?.Invoke();
            }

            public void RaiseCanExecuteChanged()
            {
                // The event is raised later through BeginInvoke on the application dispatcher, so
                // the handlers run on the UI thread; with no Application it is never raised.
                Application.Current?.Dispatcher?.BeginInvoke(new Action(() =>
                {
                    CanExecuteChanged?.Invoke(this, EventArgs.Empty);
                }));
            }
        }
    }
}

/*
 * Shows, updates and closes one modeless progress window and lets callers do this from any thread.
 * Every public call goes through ExecuteOnUi, which runs the work inline on the UI thread or
 * blocks on Dispatcher.Invoke from other threads. The _dialog and _viewModel fields hold the
 * current instance. Show creates both, Update changes the view model, and TryCancel runs its
 * cancel command. Close, or the user closing the window, sets both fields back to null so the next
 * Show builds a fresh window.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using LangStrResource;

namespace Controls.MessageBox
{
    public class CommonProgressDialogService : ICommonProgressDialogService
    {
        private CommonProgressDialog _dialog;
        private CommonProgressDialogViewModel _viewModel;

        public void Show(string title, string statusText, int total, Action cancelAction, string cancelText = null, bool canCancel = true, bool isCancelButtonVisible = true, bool usePercentProgressText = false)
        {
            ExecuteOnUi(() =>
            {
                // If a window is already open it is only brought to the front, and every argument
                // of this call is ignored; call Close first to start over with a new title or
                // total.
                if (_dialog != null)
                {
                    _dialog.Activate();
                    return;
                }

                // A blank cancelText falls back to the localized default, and the Total setter
                // turns a total of zero or less into 1.
                _viewModel = new CommonProgressDialogViewModel
                {
                    Title = title,
                    StatusText = statusText,
                    Total = total,
                    Current = 0,
                    CancelText = string.IsNullOrWhiteSpace(cancelText) ? ModeBase.GetLangStrEx("取消", "Cabinet_Cancel") : cancelText,
                    CanCancel = canCancel,
                    CancelButtonVisible = isCancelButtonVisible ? Visibility.Visible : Visibility.Collapsed,
                    UsePercentProgressText = usePercentProgressText
                };
                // The cancel action is stored before the window exists, so the cancel button works
                // from its first render.
                _viewModel.SetCancelAction(cancelAction);

                _dialog = new CommonProgressDialog
                {
                    DataContext = _viewModel,
                    Owner = Application.Current?.MainWindow
                };
                // Clears shared state when the window closes by any route, including the user
                // closing it, so Update and TryCancel become no-ops afterwards.
                _dialog.Closed += (_, __) =>
                {
                    _dialog = null;
                    _viewModel = null;
                };
                _dialog.Show();
            });
        }

        /// <summary>
        /// Null arguments mean "leave as is", and blank strings are ignored too, so status or
        /// cancel text can never be cleared to empty here.
        /// </summary>
        public void Update(int? current = null, int? total = null, string statusText = null, bool? canCancel = null, bool? isCancelButtonVisible = null, string cancelText = null, bool? useMainButtonStyle = null)
        {
            ExecuteOnUi(() =>
            {
                // Update after Close, or before Show, does nothing.
                if (_viewModel == null)
                {
                    return;
                }

                // Total is applied before Current so Current is clamped against the new total:
                // with Total 10, passing total 100 and current 50 gives 50, while the reverse
                // order would clamp it to 10.
                if (total.HasValue)
                {
                    _viewModel.Total = total.Value;
                }

                if (current.HasValue)
                {
                    _viewModel.Current = current.Value;
                }

                if (!string.IsNullOrWhiteSpace(statusText))
                {
                    _viewModel.StatusText = statusText;
                }

                if (!string.IsNullOrWhiteSpace(cancelText))
                {
                    _viewModel.CancelText = cancelText;
                }

                if (canCancel.HasValue)
                {
                    _viewModel.CanCancel = canCancel.Value;
                }

                if (isCancelButtonVisible.HasValue)
                {
                    _viewModel.CancelButtonVisible = isCancelButtonVisible.Value ? Visibility.Visible : Visibility.Collapsed;
                }

                if (useMainButtonStyle.HasValue)
                {
                    _viewModel.UseMainButtonStyle = useMainButtonStyle.Value;
                }
            });
        }

        public void Close()
        {
            ExecuteOnUi(() =>
            {
                if (_dialog != null)
                {
                    _dialog.Close();
                    // Close raises Closed, whose handler already nulls both fields; the explicit
                    // resets keep the state cleared either way.
                    _dialog = null;
                }

                _viewModel = null;
            });
        }

        public void TryCancel()
        {
            ExecuteOnUi(() =>
            {
                // DelegateCommand.Execute does not consult CanExecute, so the cancel action runs
                // whatever CanCancel is.
                _viewModel?.CancelCommand?.Execute(null);
            });
        }

        private static void ExecuteOnUi(Action action)
        {
            if (action == null)
            {
                return;
            }

            // With no Application, or when already on the UI thread, the action runs inline;
            // otherwise Invoke blocks the caller until the UI thread has run it.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return;
            }

            dispatcher.Invoke(action);
        }
    }
}

using System;

namespace Controls.MessageBox
{
    /// <summary>One progress dialog at a time: show, update, close, cancel.</summary>
    public interface ICommonProgressDialogService
    {
        void Show(string title, string statusText, int total, Action cancelAction, string cancelText = null, bool canCancel = true, bool isCancelButtonVisible = true, bool usePercentProgressText = false);

        void Update(int? current = null, int? total = null, string statusText = null, bool? canCancel = null, bool? isCancelButtonVisible = null, string cancelText = null, bool? useMainButtonStyle = null);

        void Close();

        void TryCancel();
    }
}

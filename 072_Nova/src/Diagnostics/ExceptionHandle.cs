using System;
using System.Threading;
using System.Windows.Forms;

namespace Nova.Diagnostics
{
    /// <summary>Handler of an exception caught by <see cref="ExceptionHandle"/>.</summary>
    public delegate void ExceptionProcessHandler(object sender, Exception ex, string exText);

    /// <summary>
    /// Catches exceptions nobody handled (UI thread, other threads, WPF dispatcher) and hands
    /// them to the program's handlers instead of letting the process die silently.
    /// </summary>
    public static class ExceptionHandle
    {
        /// <summary>Raised for an exception of the UI thread.</summary>
        public static event ExceptionProcessHandler UIExceptionEvent;

        /// <summary>Raised for an exception of any other thread.</summary>
        public static event ExceptionProcessHandler NonUIExceptionEvent;

        /// <summary>Routes WinForms UI thread exceptions to <see cref="UIExceptionEvent"/>.</summary>
        public static void InitializeUIThreadExceptionHandler()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException -= OnThreadException;
            Application.ThreadException += OnThreadException;
        }

        /// <summary>Routes other threads' unhandled exceptions to <see cref="NonUIExceptionEvent"/>.</summary>
        public static void InitializeNonUIUnhandledExceptionHandler()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        /// <summary>Routes exceptions of the WPF dispatcher (WPF chip panels) to <see cref="UIExceptionEvent"/>.</summary>
        public static void InitializeWpfDispatcherExceptionHandler()
        {
            System.Windows.Threading.Dispatcher dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            dispatcher.UnhandledException += (sender, e) =>
            {
                Raise(UIExceptionEvent, sender, e.Exception);
                e.Handled = true;
            };
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Raise(UIExceptionEvent, sender, e.Exception);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Raise(NonUIExceptionEvent, sender, e.ExceptionObject as Exception);
        }

        private static void Raise(ExceptionProcessHandler handler, object sender, Exception ex)
        {
            if (ex == null)
            {
                return;
            }
            string text = ex.GetType().Name + ": " + ex.Message + Environment.NewLine + ex.StackTrace;
            handler?.Invoke(sender, ex, text);
        }
    }
}

using System;
using System.Windows;
using System.Windows.Threading;

namespace Nova.Base.SplashToWPF
{
    /// <summary>
    /// Shows one splash (wait) window of the given type while long work runs, with a status text;
    /// message boxes close it before they show.
    /// </summary>
    public static class Splasher
    {
        private static Window _splash;
        private static string _status;

        /// <summary>Text shown on the open splash window (its Content when it is a WaitWindow).</summary>
        public static string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                Window splash = _splash;
                if (splash is WaitWindow wait)
                {
                    Invoke(splash.Dispatcher, () => wait.StatusText = value);
                }
            }
        }

        /// <summary>Opens a window of <paramref name="splashType"/> (a Window type); an open one is closed first.</summary>
        public static void Show(Type splashType, bool topmost = false, Window owner = null)
        {
            Close();
            if (splashType == null || !typeof(Window).IsAssignableFrom(splashType))
            {
                return;
            }
            Window window = (Window)Activator.CreateInstance(splashType);
            window.Topmost = topmost;
            if (owner != null)
            {
                window.Owner = owner;
            }
            if (window is WaitWindow wait && _status != null)
            {
                wait.StatusText = _status;
            }
            _splash = window;
            window.Show();
        }

        /// <summary>Closes the splash window, if one is open.</summary>
        public static void Close()
        {
            Window splash = _splash;
            _splash = null;
            _status = null;
            if (splash != null)
            {
                Invoke(splash.Dispatcher, () => splash.Close());
            }
        }

        private static void Invoke(Dispatcher dispatcher, Action action)
        {
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// After the program kills its helper processes (monitor, device service), their icons stay
    /// in the taskbar's notification area until the mouse passes over them. These methods pass a
    /// mouse move over every icon of the area so Windows drops the dead ones. Where there is no
    /// Windows shell (user32 missing, no tray window), they do nothing.
    /// </summary>
    public static class KillProcessHelper
    {
        private const uint WM_MOUSEMOVE = 0x0200;

        /// <summary>The visible notification area (Shell_TrayWnd → TrayNotifyWnd → SysPager → ToolbarWindow32).</summary>
        public static void RefreshTrayIcon()
        {
            SweepToolbar(Find(Find(Find(Find(IntPtr.Zero, "Shell_TrayWnd"), "TrayNotifyWnd"), "SysPager"), "ToolbarWindow32"));
        }

        /// <summary>The overflow area of hidden icons (NotifyIconOverflowWindow → ToolbarWindow32).</summary>
        public static void RefreshNotifyIcon()
        {
            SweepToolbar(Find(Find(IntPtr.Zero, "NotifyIconOverflowWindow"), "ToolbarWindow32"));
        }

        private static IntPtr Find(IntPtr parent, string className)
        {
            if (className == null || (parent == IntPtr.Zero && className != "Shell_TrayWnd" && className != "NotifyIconOverflowWindow"))
            {
                return IntPtr.Zero;
            }
            try
            {
                return FindWindowEx(parent, IntPtr.Zero, className, null);
            }
            catch (DllNotFoundException)
            {
                return IntPtr.Zero;
            }
            catch (EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        private static void SweepToolbar(IntPtr toolbar)
        {
            if (toolbar == IntPtr.Zero)
            {
                return;
            }
            try
            {
                RECT rect;
                if (!GetClientRect(toolbar, out rect))
                {
                    return;
                }
                // One move every 5 pixels reaches every icon (icons are at least 16 pixels wide).
                for (int x = 0; x < rect.Right; x += 5)
                {
                    for (int y = 0; y < rect.Bottom; y += 5)
                    {
                        SendMessage(toolbar, WM_MOUSEMOVE, IntPtr.Zero, (IntPtr)((y << 16) | (x & 0xFFFF)));
                    }
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    }
}

/*
 * Exposes the Win32 SetProcessWorkingSetSize call so callers can set working-set size limits for a
 * process.
 */
using System;
using System.Runtime.InteropServices;

namespace Commom.Helper
{
    public class OptimizeHelper
    {
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public extern static int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);
    }
}

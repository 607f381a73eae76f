using System.Windows;
using ChipCommon.Interfaces;

namespace LCTDataContext
{
    /// <summary>
    /// What the LCT side sets up before it shows chip pages: the WPF application the chip views
    /// need, and the chip control now bound (the one ChipFactoryHelper.CreateUserControl made).
    /// </summary>
    public static class InitHelper
    {
        /// <summary>The chip control now shown.</summary>
        public static IChipUserControl BindUserControl { get; set; }

        /// <summary>Makes the WPF application when the host has none (WpfResourceHelper needs it).</summary>
        public static void InitApplication()
        {
            if (Application.Current == null)
            {
                new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            }
        }
    }
}

namespace Nova.Lct.Framework.Common
{
    /// <summary>Commands of user32 ShowWindow (its nCmdShow values, SW_*).</summary>
    public enum WindowShowStyle
    {
        /// <summary>SW_RESTORE: shows a minimized or maximized window at its normal size and place.</summary>
        Restore = 9
    }
}

namespace SyveTra.LctCommon
{
    /// <summary>
    /// The program-wide flags as the common library (LctCommon) sees them; they are the same
    /// state as Nova.Lct.Framework.Global.Global's, so a flag set through one is seen through the other.
    /// </summary>
    public static class Global
    {
        /// <summary>Set while the program runs in demo mode (no device; the demo proxy answers).</summary>
        public static bool IsDemoMode
        {
            get { return Nova.Lct.Framework.Global.Global.IsDemoMode; }
            set { Nova.Lct.Framework.Global.Global.IsDemoMode = value; }
        }
    }
}

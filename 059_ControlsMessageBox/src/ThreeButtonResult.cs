namespace Controls.MessageBox
{
    /// <summary>Which button closed a three-button message box (Cancel is also any other close).</summary>
    public enum ThreeButtonResult
    {
        None = 0,
        Cancel = 1,
        Button2 = 2,
        Button3 = 3
    }
}

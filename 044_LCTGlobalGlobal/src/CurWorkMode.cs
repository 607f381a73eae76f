namespace LCT.Global.Global
{
	public enum CurWorkMode
	{
		/// <summary>
		/// Mode65W is value 0, so it is the enum's default and also TwoMillionMode's initial value.
		/// </summary>
		Mode65W = 0,
		Mode220W = 1,
		/// <summary>
		/// The main window's name for the default mode it sets before it reads the sending card
		/// (the same value as Mode65W).
		/// </summary>
		AsynchronousMode = Mode65W
	}
}

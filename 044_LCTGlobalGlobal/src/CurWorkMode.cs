namespace LCT.Global.Global
{
	public enum CurWorkMode
	{
		/// <summary>
		/// Mode65W is value 0, so it is the enum's default and also TwoMillionMode's initial value.
		/// </summary>
		Mode65W = 0,
		Mode220W = 1
	}
}

namespace ChipCommon.Interfaces
{
	/// <summary>
	/// All, None and RGB are separate values, not flags combining R, G and B.
	/// </summary>
	public enum RGBType
	{
		R = 0,
		G = 1,
		B = 2,
		V = 3,
		All = 4,
		None = 5,
		RGB = 6,
	}
}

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
		// Spellings the plug-ins use for the same word.
		Red = R, RED = R, RType = R, RGB_R = R,
		Green = G, GREEN = G, GType = G, RGB_G = G,
		Blue = B, BLUE = B, BType = B, RGB_B = B,
		VRed = V, VRED = V, VR = V, Virtual = V, VRGBType = V,
		ALL = All, RGB_All = All,
		RBG = RGB, RedGreenBlue = RGB,
		// Kinds of register the plug-ins name on their own. RegisterModel and WriteRegisterHelper
		// write every value other than R, G, B, V, None and RGB into all four words.
		Other = 7, OTHER = Other,
		Common = 8, COMMON = Common, Com = Common, CommonReg = Common,
		AllWithV = 9,
		AllAge = 10,
		Base = 11,
		BYTE2 = 12,
		BYTE3 = 13,
		DEdit = 14,
		Adaptive = 15,
		GrayScaleB = 16,
		LatchCombine = 17,
		P = 18,
		Ra = 19,
		RG = 20,
		RGBCominate = 21,
		Reg = 22,
		RrGgBb = 23,
		SYNC = 24,
		// Chinese spellings (039).
		红色 = R, 绿色 = G, 蓝色 = B, 全部 = All, 公共 = Common,
	}
}

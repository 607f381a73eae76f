/*
 * Gain kinds: Common is 0, the default, and Slider is 1.
 */
namespace ChipCommon.Model
{
	public enum GainType
	{
		Common = 0,
		Slider = 1,
	}
}

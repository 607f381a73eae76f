/*
 * Kinds of parameter control, numbered 0 to 6; FrequencyAttribute defaults to Int.
 */
namespace ChipCommon.Enums
{
	public enum ParamTypeEnum
	{
		Int = 0,
		Combox = 1,
		Checkbox = 2,
		TextBlock = 3,
		IntEx = 4,
		TextBox = 5,
		Button = 6,
	}
}

/*
 * Holds the constant that FrequencyAttribute uses as its default maximum.
 */
namespace ChipCommon.Attributes
{
	public struct DefaultParm
	{
		/// <summary>
		/// Must stay const, because FrequencyAttribute's maxValue default needs a compile-time
		/// constant.
		/// </summary>
		public const double MaxValue = 5000d;
	}
}

/*
 * Answers, for a chip name, whether frequency is supported.
 */
namespace ChipCommon.Interfaces
{
	public interface IGetIsSupportFrequency
	{
		bool GetIsSupportFrequency(string chipName);
	}
}

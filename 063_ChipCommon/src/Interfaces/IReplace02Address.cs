/*
 * Rewrites a byte array passed by ref, so the implementation may replace it; isSmartMode defaults
 * to false.
 */
namespace ChipCommon.Interfaces
{
	public interface IReplace02Address
	{
		void IReplace02Address(ref byte[] data, bool isSmartMode = false);
	}
}

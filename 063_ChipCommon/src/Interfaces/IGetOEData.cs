/*
 * Returns OE data bytes; callers through this interface get isSmartMode false by default.
 */
namespace ChipCommon.Interfaces
{
	public interface IGetOEData
	{
		byte[] GetOEData(bool isSmartMode = false);
	}
}

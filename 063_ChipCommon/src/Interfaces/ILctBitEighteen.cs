/*
 * Switches bit eighteen on or off, together with an increment value.
 */
namespace ChipCommon.Interfaces
{
	public interface ILctBitEighteen
	{
		void SetBitEighteenSwitch(bool enable, int incrementValue);
	}
}

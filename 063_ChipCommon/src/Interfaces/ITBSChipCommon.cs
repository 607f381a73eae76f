/*
 * Switch contract for opening and closing the MG and chip special switches, plus a PAM state
 * query, all returning bool.
 */
namespace ChipCommon.Interfaces
{
	public interface ITBSChipCommon
	{
		bool OpenMGSwitch();

		bool CloseMGSwitch();

		bool CloseChipSpecialSwitch();

		bool OpenChipSpecialSwitch();

		bool IsPAMOpen();
	}
}

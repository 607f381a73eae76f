/*
 * Pushes a ChipLSExtendProperty's values into a chip user control.
 */
using ChipCommon.Model.LSExtend;

namespace ChipCommon.Interfaces
{
	public interface ILSChipUCPropertyNotify
	{
		void SetLSChipUCPropertyValue(ChipLSExtendProperty chipLSExtend);
	}
}

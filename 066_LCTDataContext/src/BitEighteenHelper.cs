using ChipCommon.Interfaces;

namespace LCTDataContext
{
	/// <summary>
	/// BIT18开关帮助类 - 通过接口与芯片交互
	/// </summary>
	public class BitEighteenHelper
	{
		/// <summary>
		/// 设置BIT18开关
		/// </summary>
		/// <param name="isChecked">开关状态</param>
		/// <param name="value">校正值，默认为2</param>
		public static void SetBitEighteenSwitch(bool isChecked, int value = 2)
		{
			// Chips that do not implement ILctBitEighteen are skipped without any error or log
			// entry.
			ILctBitEighteen lctBitEighteen = ChipCommon.ConstValue.NowSelectChipCommon as ILctBitEighteen;
			if (lctBitEighteen != null)
			{
				lctBitEighteen.SetBitEighteenSwitch(isChecked, value);
			}
		}
	}
}

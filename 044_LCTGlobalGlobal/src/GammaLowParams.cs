/*
 * Fills four low-gray settings from a 512-byte block, keeping each current value when its byte is
 * out of range.
 */
using SyveTra.GigabitSystem.Log;

namespace LCT.Global.Global
{
	public class GammaLowParams
	{
		public byte LowGrayXbitClose { get; set; } = 2;

		public byte LowGrayXbitOpen { get; set; } = 2;

		public byte LowPayXbitClose { get; set; }

		public byte LowPayXbitOpen { get; set; }

		public void ToArray(byte[] data)
		{
			if (data.Length != 512)
			{
				SystemLogCtrl.Error("GammaLowParams -> ToArray Error");
				return;
			}
			// For example, if data[458] is 7, LowGrayXbitClose keeps its default of 2.
			if (data[458] <= 6)
			{
				this.LowGrayXbitClose = data[458];
			}
			if (data[465] <= 6)
			{
				this.LowGrayXbitOpen = data[465];
			}
			if (data[464] <= 15)
			{
				this.LowPayXbitClose = data[464];
			}
			if (data[466] <= 15)
			{
				this.LowPayXbitOpen = data[466];
			}
		}
	}
}

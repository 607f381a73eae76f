/*
 * Converts R values between decimal UI form and integer register form scaled by ten; ToRegValue
 * rounds halves away from zero, so 1.25 becomes 13. It also maps a resistance to a range code 0–3
 * using three thresholds chosen by gear.
 */
using System;

namespace Chip_SM16380SK_Pro.Utils
{
	internal static class RextHelper
	{
		public static int ToRegValue(decimal uiValue)
		{
			return (int)Math.Round(uiValue * 10m, MidpointRounding.AwayFromZero);
		}

		public static decimal FromRegValue(int regValue)
		{
			return regValue / 10m;
		}

		public static int CalcRangeCode(int gear, decimal rextKohm)
		{
			decimal t1, t2, t3;
			// Only the low two bits of gear count, so gear 6 selects the 2.5/7.5/16 row. For
			// example, gear 3 with 20 falls in (15, 32] and gives 2.
			switch (gear & 0x3)
			{
				case 0x3:
					t1 = 5m;
					t2 = 15m;
					t3 = 32m;
					break;
				case 0x2:
					t1 = 2.5m;
					t2 = 7.5m;
					t3 = 16m;
					break;
				case 0x1:
					t1 = 1.25m;
					t2 = 3.75m;
					t3 = 8m;
					break;
				default:
					t1 = 0.6m;
					t2 = 1.8m;
					t3 = 4m;
					break;
			}

			if (rextKohm >= 0 && rextKohm <= t1)
			{
				return 0;
			}
			if (rextKohm > t1 && rextKohm <= t2)
			{
				return 1;
			}
			if (rextKohm > t2 && rextKohm <= t3)
			{
				return 2;
			}
			// Reached for values above t3 and also for negative values.
			return 3;
		}
	}
}

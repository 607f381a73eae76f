/*
 * Decodes raw byte blocks read back from receiving and scan cards into the program's frequency,
 * grayscale, colour-gamut, register and common-parameter models, and checks the headers those
 * blocks start with. The header checks test fixed marker bytes and derived values; the overloads
 * with an out parameter also build an AddFrequencyModel from the same fields.
 * GetImageLinkFromCoefData classifies the coefficient data, and MergeGrayData then prepends
 * extension bytes to each colour's coefficients; HandleImageLinkData and HandleImageDataV2_1 run
 * these two steps in that order. ConvertImageEngineData and its variants copy the inputs into a
 * PreciseGrayscaleCoef, which ConvertImageEngineInfoToReceiverCard later serializes per entry into
 * the card. Multi-byte values are read low byte first throughout, and all methods are static with
 * no shared state.
 */
using ChipCommon.Model;
using Common.ImageQuality.CommonData;
using Common.ImageQuality.Enum;
using Common.Log;
using Common.Params;
using Newtonsoft.Json.Linq;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.ProductPlatform.Common.Helper;
using Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ChipCommon.Helper
{
	public static class ReadScanBoardParamHelper
	{
		/// <summary>
		/// Dividend used to turn each 24-bit header count into a frequency; a larger count gives a
		/// smaller frequency.
		/// </summary>
		private const float FixedNS = 1.25E8f;

		/// <summary>
		/// 校验自动3号头
		/// </summary>
		/// <param name="headData"></param>
		/// <returns></returns>
		public static bool VertifyAutoFre3Head(byte[] headData)
		{
			// A 3 header needs at least 32 bytes, although only bytes 0 to 7 are inspected here.
			if (headData == null || headData.Length < 32)
			{
				return false;
			}

			//第一个数值固定为3
			if (headData[0] != 3)
			{
				return false;
			}

			//第二个数值可为1,2,3
			if ((headData[1] != 1)
				&& (headData[1] != 3)
				&& (headData[1] != 2))
			{
				return false;
			}

			//判下第3,4,5的3个数值不能为0
			if (((headData[4] << 16) | (headData[3] << 8) | headData[2]) == 0)
			{
				return false;
			}

			//判下第6，7，8的3个数值不能为0
			if (((headData[7] << 16) | (headData[6] << 8) | headData[5]) == 0)
			{
				return false;
			}

			//第3，4，5数值组成的频率不能大于第6，7，8数值组成的频率，否则非法头
			float upperFre = FixedNS / ((headData[4] << 16)
				| (headData[3] << 8)
				| headData[2]);
			float lowFre = FixedNS / ((headData[7] << 16)
				| (headData[6] << 8)
				| headData[5]);
			if (upperFre > lowFre)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 校验自动3号头
		/// </summary>
		/// <param name="headData"></param>
		/// <returns></returns>
		public static bool VertifyAutoFre3Head(byte[] headData, out AddFrequencyModel addFrequencyModel)
		{
			// The model is created before any check, so the out value is never null even when the
			// method returns false.
			addFrequencyModel = new AddFrequencyModel();
			if (headData == null || headData.Length < 32)
			{
				return false;
			}

			//第一个数值固定为3
			if (headData[0] != 3)
			{
				return false;
			}

			//第二个数值可为1,2,3
			if ((headData[1] != 1)
				&& (headData[1] != 3)
				&& (headData[1] != 2))
			{
				return false;
			}

			//判下第3,4,5的3个数值不能为0
			if (((headData[4] << 16) | (headData[3] << 8) | headData[2]) == 0)
			{
				return false;
			}

			//判下第6，7，8的3个数值不能为0
			if (((headData[7] << 16) | (headData[6] << 8) | headData[5]) == 0)
			{
				return false;
			}

			//第3，4，5数值组成的频率不能大于第6，7，8数值组成的频率，否则非法头
			float upperFre = FixedNS / ((headData[4] << 16)
				| (headData[3] << 8)
				| headData[2]);
			float lowFre = FixedNS / ((headData[7] << 16)
				| (headData[6] << 8)
				| headData[5]);
			if (upperFre > lowFre)
			{
				return false;
			}

			// Both limits are rounded to two decimals by formatting and parsing back, e.g. 62.5
			// stays 62.5 and 41.6666 becomes 41.67; the maximum comes from bytes 5 to 7 and the
			// minimum from bytes 2 to 4.
			addFrequencyModel.RangeValueMax = float.Parse(lowFre.ToString("f2"));
			addFrequencyModel.RangeValueMin = float.Parse(upperFre.ToString("f2"));
			// Byte 1 equal to 1 marks a fixed frequency, with FixedValue taking the unrounded
			// bytes 5 to 7 frequency; values 2 and 3 mark a range and leave FixedValue at 0.
			addFrequencyModel.FrequencyType = headData[1] == 1 ? FrequencyTypeEnum.Fixed : FrequencyTypeEnum.Range;
			addFrequencyModel.FixedValue = headData[1] == 1 ? lowFre : 0;
			return true;
		}

		/// <summary>
		/// 校验自动2.1号头
		/// </summary>
		/// <param name="headData"></param>
		/// <returns></returns>
		public static bool VertifyAutoFre2_1Head(byte[] headData)
		{
			//主要验证下固定值数据头的有效性

			if (headData == null || headData.Length < 8)
			{
				// A 2.1 header is accepted on its length and the two marker bytes alone; no
				// frequency is derived from it.
				return false;
			}

			//第4、5个字节，分别为0x55、0xAA，为固定值头
			if ((headData[3] != 0x55)
				|| (headData[4] != 0xAA))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 校验自动2号头
		/// </summary>
		/// <param name="headData"></param>
		/// <returns></returns>
		public static bool VertifyAutoFre2Head(byte[] headData)
		{
			//主要验证下固定值数据头的有效性

			if (headData == null || headData.Length < 16)
			{
				return false;
			}

			//第3、4个字节，分别为0x55、0xAA，为固定值头
			if ((headData[2] != 0x55)
				|| (headData[3] != 0xAA))
			{
				return false;
			}

			//rCtrlClkDiv字段 --> fclk = 6*2^dclk_div*rCtrlClkDiv -->fclk = 6*2^dclk_div*(mainfreq/16)
			if (((headData[4] << 8) | headData[0]) <= 0
				|| ((headData[4] << 8) | headData[0]) > 360)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 校验自动2号头
		/// </summary>
		/// <param name="headData"></param>
		/// <returns></returns>
		public static bool VertifyAutoFre2Head(byte[] headData, out AddFrequencyModel addFrequencyModel)
		{
			addFrequencyModel = new AddFrequencyModel();
			if (headData == null || headData.Length < 16)
			{
				return false;
			}

			//第3、4个字节，分别为0x55、0xAA，为固定值头
			if ((headData[2] != 0x55)
				|| (headData[3] != 0xAA))
			{
				return false;
			}

			//rCtrlClkDiv字段 --> fclk = 6*2^dclk_div*rCtrlClkDiv -->fclk = 6*2^dclk_div*(mainfreq/16)
			var calcRctrlClk_div = (headData[4] << 8) | headData[0];
			if (calcRctrlClk_div <= 0 || calcRctrlClk_div > 360)
			{
				return false;
			}

			//取第2个字节来做小数点后两位解析
			var calcDclkFre = float.Parse((calcRctrlClk_div + headData[1] / 100f).ToString("f2"));
			// Rechecked after adding the fraction, so a divider of 360 with any nonzero byte 1 is
			// rejected.
			if (calcDclkFre <= 0 || calcDclkFre > 360)
			{
				return false;
			}

			// A 2 header always describes a single frequency, so the fixed value and both range
			// limits are the same number.
			addFrequencyModel.FixedValue = calcDclkFre;
			addFrequencyModel.RangeValueMax = calcDclkFre;
			addFrequencyModel.RangeValueMin = calcDclkFre;
			addFrequencyModel.FrequencyType = FrequencyTypeEnum.Fixed;
			return true;
		}

		/// <summary>
		/// 组合下数据用于下发
		/// </summary>
		/// <param name="frequencyModel"></param>
		/// <param name="rGrayCoefData"></param>
		/// <param name="gGrayCoefData"></param>
		/// <param name="bGrayCoefData"></param>
		/// <param name="magnitude"></param>
		/// <param name="colorManagement"></param>
		/// <returns></returns>
		public static PreciseGrayscaleCoef ConvertImageEngineData(
			AddFrequencyModel frequencyModel, byte[] rGrayCoefData, byte[] gGrayCoefData, byte[] bGrayCoefData,
			byte[] magnitude, byte[] colorManagement)
		{
			// Any null input gives null rather than a partially filled object.
			if (frequencyModel == null || rGrayCoefData == null || gGrayCoefData == null || bGrayCoefData == null
				|| magnitude == null || colorManagement == null)
			{
				return null;
			}

			try
			{
				// Each array is copied into a new array of the same length, so later changes to
				// the caller's buffers do not reach the returned coefficients.
				PreciseGrayscaleCoef grayCoef = new PreciseGrayscaleCoef();
				grayCoef.RGrayCoefData = new byte[rGrayCoefData.Length];
				Array.Copy(rGrayCoefData, grayCoef.RGrayCoefData, rGrayCoefData.Length);
				grayCoef.GGrayCoefData = new byte[gGrayCoefData.Length];
				Array.Copy(gGrayCoefData, grayCoef.GGrayCoefData, gGrayCoefData.Length);
				grayCoef.BGrayCoefData = new byte[bGrayCoefData.Length];
				Array.Copy(bGrayCoefData, grayCoef.BGrayCoefData, bGrayCoefData.Length);
				grayCoef.RangeValueMax = frequencyModel.RangeValueMax;
				grayCoef.RangeValueMin = frequencyModel.RangeValueMin;
				grayCoef.FixedValue = frequencyModel.FixedValue;
				grayCoef.FrequencyType = frequencyModel.FrequencyType;
				grayCoef.Magnitude = new byte[magnitude.Length];
				Array.Copy(magnitude, grayCoef.Magnitude, magnitude.Length);
				grayCoef.ColorManageData = new byte[colorManagement.Length];
				Array.Copy(colorManagement, grayCoef.ColorManageData, colorManagement.Length);
				// The first two bytes of the colour-management block act as feature flags, each on
				// only when equal to 5; an empty block throws here, which the catch turns into a
				// logged null result.
				grayCoef.IsHaveColorGamut = colorManagement[0] == 5;
				grayCoef.IsHavePreciseGray = colorManagement[1] == 5;
				return grayCoef;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("ReadScanBoardParamHelper.ConvertImageEngineData", ex);
				return null;
			}
		}

		/// <summary>
		/// 组合下数据用于下发（有imageLink，24bit是4096）
		/// </summary>
		/// <param name="frequencyModel"></param>
		/// <param name="rGrayCoefData"></param>
		/// <param name="gGrayCoefData"></param>
		/// <param name="bGrayCoefData"></param>
		/// <param name="magnitude"></param>
		/// <param name="colorManagement"></param>
		/// <returns></returns>
		public static PreciseGrayscaleCoef ConvertImageEngineData(
			AddFrequencyModel frequencyModel, byte[] rGrayCoefData, byte[] gGrayCoefData, byte[] bGrayCoefData,
			byte[] magnitude, byte[] colorManagement,int imageLink)
		{
			if (frequencyModel == null || rGrayCoefData == null || gGrayCoefData == null || bGrayCoefData == null
				|| magnitude == null || colorManagement == null)
			{
				return null;
			}

			try
			{
				PreciseGrayscaleCoef grayCoef = new PreciseGrayscaleCoef();
				// Link values below 2 keep the coefficients in the regular fields at their own
				// length; 2 and above move them into the 24-bit fields.
				grayCoef.ImageLink = imageLink;
				if (imageLink<2)
				{
					grayCoef.RGrayCoefData = new byte[rGrayCoefData.Length];
					Array.Copy(rGrayCoefData, grayCoef.RGrayCoefData, rGrayCoefData.Length);
					grayCoef.GGrayCoefData = new byte[gGrayCoefData.Length];
					Array.Copy(gGrayCoefData, grayCoef.GGrayCoefData, gGrayCoefData.Length);
					grayCoef.BGrayCoefData = new byte[bGrayCoefData.Length];
					Array.Copy(bGrayCoefData, grayCoef.BGrayCoefData, bGrayCoefData.Length);
					grayCoef.Magnitude = new byte[magnitude.Length];
					Array.Copy(magnitude, grayCoef.Magnitude, magnitude.Length);
				}
				else
				{
					// The 24-bit buffers are always 4096 bytes, with the source copied to the
					// start and the rest left zero; a source longer than 4096 bytes throws and the
					// method returns null through the catch.
					grayCoef.RGray24bitCoefData = new byte[4096];
					Array.Copy(rGrayCoefData, grayCoef.RGray24bitCoefData, rGrayCoefData.Length);
					grayCoef.GGray24bitCoefData = new byte[4096];
					Array.Copy(gGrayCoefData, grayCoef.GGray24bitCoefData, gGrayCoefData.Length);
					grayCoef.BGray24bitCoefData = new byte[4096];
					Array.Copy(bGrayCoefData, grayCoef.BGray24bitCoefData, bGrayCoefData.Length);
					grayCoef.Magnitude = new byte[magnitude.Length];
					Array.Copy(magnitude, grayCoef.Magnitude, magnitude.Length);
				}

				grayCoef.RangeValueMax = frequencyModel.RangeValueMax;
				grayCoef.RangeValueMin = frequencyModel.RangeValueMin;
				grayCoef.FixedValue = frequencyModel.FixedValue;
				grayCoef.FrequencyType = frequencyModel.FrequencyType;
				grayCoef.ColorManageData = new byte[colorManagement.Length];
				Array.Copy(colorManagement, grayCoef.ColorManageData, colorManagement.Length);
				grayCoef.IsHaveColorGamut = colorManagement[0] == 5;
				grayCoef.IsHavePreciseGray = colorManagement[1] == 5;
				return grayCoef;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("ReadScanBoardParamHelper.ConvertImageEngineData", ex);
				return null;
			}
		}

		/// <summary>
		/// Unlike ConvertImageEngineData, this variant always fills the 24-bit coefficient fields,
		/// sized to the inputs, and leaves ImageLink at its default.
		/// </summary>
		public static PreciseGrayscaleCoef ConvertNewImageEngineData(ChipCommon.Model.AddFrequencyModel frequencyModel, byte[] rGrayCoefData, byte[] gGrayCoefData, byte[] bGrayCoefData, byte[] magnitude, byte[] colorManagement)
		{
			if (frequencyModel == null || rGrayCoefData == null || gGrayCoefData == null || bGrayCoefData == null
			|| magnitude == null || colorManagement == null)
			{
				return null;
			}

			try
			{
				PreciseGrayscaleCoef grayCoef = new PreciseGrayscaleCoef();
				grayCoef.RangeValueMax = frequencyModel.RangeValueMax;
				grayCoef.RangeValueMin = frequencyModel.RangeValueMin;
				grayCoef.FixedValue = frequencyModel.FixedValue;
				grayCoef.FrequencyType = frequencyModel.FrequencyType;
				grayCoef.RGray24bitCoefData = new byte[rGrayCoefData.Length];
				Array.Copy(rGrayCoefData, grayCoef.RGray24bitCoefData, rGrayCoefData.Length);
				grayCoef.GGray24bitCoefData = new byte[gGrayCoefData.Length];
				Array.Copy(gGrayCoefData, grayCoef.GGray24bitCoefData, gGrayCoefData.Length);
				grayCoef.BGray24bitCoefData = new byte[bGrayCoefData.Length];
				Array.Copy(bGrayCoefData, grayCoef.BGray24bitCoefData, bGrayCoefData.Length);
				grayCoef.Magnitude = new byte[magnitude.Length];
				Array.Copy(magnitude, grayCoef.Magnitude, magnitude.Length);
				grayCoef.ColorManageData = new byte[colorManagement.Length];
				Array.Copy(colorManagement, grayCoef.ColorManageData, colorManagement.Length);
				grayCoef.IsHaveColorGamut = colorManagement[0] == 5;
				grayCoef.IsHavePreciseGray = colorManagement[1] == 5;
				return grayCoef;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("ReadScanBoardParamHelper.ConvertNewImageEngineData", ex);
				return null;
			}
		}

		/// <summary>
		/// Each register takes an 8-byte group holding R, G, B and V as 16-bit little-endian
		/// values, so register i reads bytes 8i to 8i+7; e.g. bytes 0x34, 0x12 at the group start
		/// give R = 0x1234.
		/// </summary>
		public static void ConvertRegisterData(byte[] data, List<Register> regList)
		{
			if (data != null && data.Length == 0)
			{
				return;
			}

			// Too little data for every register leaves the whole list unchanged rather than
			// filling part of it.
			if (regList.Count * 8 > data.Length)
			{
				return;
			}

			for (int i = 0; i < regList.Count; i++)
			{
				regList[i].R = ((uint)(data[(i * 8) + 1]) << 8) | data[i * 8];
				regList[i].G = ((uint)(data[(i * 8) + 3]) << 8) | data[(i * 8) + 2];
				regList[i].B = ((uint)(data[(i * 8) + 5]) << 8) | data[(i * 8) + 4];
				regList[i].V = ((uint)(data[(i * 8) + 7]) << 8) | data[(i * 8) + 6];
			}
		}

		/// <summary>
		/// Only the odd-numbered 8-byte groups are decoded, so register k comes from group 2k+1 at
		/// byte offset (2k+1)*8; e.g. register 0 reads bytes 8 to 15 and register 1 reads bytes 24
		/// to 31.
		/// </summary>
		public static void ConvertTBSChipRegisterData(byte[] data, List<Register> regList)
		{
			if (data != null && data.Length == 0)
			{
				return;
			}

			if (regList.Count * 8 > data.Length)
			{
				return;
			}

			int index = 0;
			// The loop counter walks every group index while index counts only the registers
			// filled, advancing once per odd group.
			for (int i = 0; i < regList.Count * 2; i++)
			{
				if (i % 2 == 0)//偶数
				{
					continue;
				}

				regList[index].R = ((uint)(data[(i * 8) + 1]) << 8) | data[i * 8];
				regList[index].G = ((uint)(data[(i * 8) + 3]) << 8) | data[(i * 8) + 2];
				regList[index].B = ((uint)(data[(i * 8) + 5]) << 8) | data[(i * 8) + 4];
				regList[index].V = ((uint)(data[(i * 8) + 7]) << 8) | data[(i * 8) + 6];
				index++;
			}
		}

		/// <summary>
		/// Decodes the same odd-group layout as ConvertTBSChipRegisterData: register k from the 8
		/// bytes at offset (2k+1)*8.
		/// </summary>
		public static void ConvertICND3289_TTLChipRegisterData(byte[] data, List<Register> regList)
		{
			if (data != null && data.Length == 0)
			{
				return;
			}

			if (regList.Count * 8 > data.Length)
			{
				return;
			}

			int index = 0;
			for (int i = 0; i < regList.Count * 2; i++)
			{
				if (i % 2 == 0)//偶数
				{
					continue;
				}

				regList[index].R = ((uint)(data[(i * 8) + 1]) << 8) | data[i * 8];
				regList[index].G = ((uint)(data[(i * 8) + 3]) << 8) | data[(i * 8) + 2];
				regList[index].B = ((uint)(data[(i * 8) + 5]) << 8) | data[(i * 8) + 4];
				regList[index].V = ((uint)(data[(i * 8) + 7]) << 8) | data[(i * 8) + 6];
				index++;
			}
		}

		/// <summary>
		/// Registers take 6-byte groups with only R, G and B, so V is left as it was; register i
		/// reads bytes 6i to 6i+5.
		/// </summary>
		public static void ConvertXMChipRegisterData(byte[] data, List<Register> regList)
		{
			if (data != null && data.Length == 0)
			{
				return;
			}

			if (regList.Count * 6 > data.Length)
			{
				return;
			}

			for (int i = 0; i < regList.Count; i++)
			{
				regList[i].R = ((uint)(data[(i * 6) + 1]) << 8) | data[i * 6];
				regList[i].G = ((uint)(data[(i * 6) + 3]) << 8) | data[(i * 6) + 2];
				regList[i].B = ((uint)(data[(i * 6) + 5]) << 8) | data[(i * 6) + 4];
			}
		}

		public static bool ConvertImageEngineInfoToReceiverCard(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard card)
		{
			// Only the first mode's coefficient list is read; a null card, a missing calibration
			// info or an empty mode list gives false without touching the card.
			if (card == null || (card.MutiModeCalibrationInfo?.PreciseGrayscaleCoefsList?.Any() != true))
			{
				return false;
			}

			// Keys and values are JSON strings, the key from the frequency and mode description
			// and the value from the collected engine data; entries whose keys serialize equal
			// overwrite one another.
			var gammaDic = new Dictionary<object, object>();
			var gammas = card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList[0].PreciseGrayscaleCoefsList;
			if (gammas == null)
			{
				return false;
			}

			foreach (var v in gammas)
			{
				var coll = new Common.ImageQuality.CommonData.CollectModelParent
				{
					CollectHz = v.RangeValueMax,
					isComplete = v.IsHaveColorGamut && v.IsHavePreciseGray,
					ModeName = card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList[0].ModeName,
				};

				var imgEngineData = new ImageEngineCollectInfo();

				//v.IsMG20Link == true为magic灰  ==  >性能采集了，都读回magic灰信息
				if (v.IsMG20Link)
				{
					var mgdata = new MGCoefficientRam(v.MagicGrayInfoR, v.MagicGrayInfoG, v.MagicGrayInfoB, v.PeakCaliGammaMax);

					imgEngineData.MagicGrayInfo = MagicGrayInfo.FromMGCoefficientRam(mgdata);
					// Software-space byte 481 equal to 2 marks the magic-gray data as collected.
					imgEngineData.MagicGrayInfo.IsCollectedMG20 = cardReadParam.SoftWareSpaceData[481] == 2;
					imgEngineData.GrayExtendBit = v.GrayExtendBit;
					// Total depth is the collected depth plus the extension bits, e.g. 14 + 2
					// gives 16.
					imgEngineData.MagicGrayInfo.XBitGrayDepth = v.CollectGrayDepth + v.GrayExtendBit;
					imgEngineData.MagicGrayInfo.CollectGrayDepth = v.CollectGrayDepth;
					///性能采回的数据作为PAM数据
					imgEngineData.MagicGrayInfo.PAMPWMGrayDepth = v.CollectGrayDepth;
				}
				else
				{
					imgEngineData.FineGrayInfo = new LEDFineGrayInfo();
					imgEngineData.FineGrayInfo.RGrayCoeffs = v.RGrayCoefData;
					imgEngineData.FineGrayInfo.GGrayCoeffs = v.GGrayCoefData;
					imgEngineData.FineGrayInfo.BGrayCoeffs = v.BGrayCoefData;
					imgEngineData.FineGrayInfo.RGray24bitCoeffs = v.RGray24bitCoefData;
					imgEngineData.FineGrayInfo.GGray24bitCoeffs = v.GGray24bitCoefData;
					imgEngineData.FineGrayInfo.BGray24bitCoeffs = v.BGray24bitCoefData;
					imgEngineData.FineGrayInfo.Magnitudes = v.Magnitude;
					imgEngineData.FineGrayInfo.CollectLink = (ImageLink)v.ImageLink;
					imgEngineData.FineGrayInfo.GammaBitMax = v.GammaBitMax;
					imgEngineData.GrayExtendBit = v.GrayExtendBit;
					imgEngineData.FineGrayInfo.CollectGrayDepth = v.CollectGrayDepth;
				}

				// The colour gamut is attached only when the colour-management block passes
				// GetColorGamutFromCoefficient; otherwise ColorGamutInfo stays unset.
				if (GetColorGamutFromCoefficient(v.ColorManageData, out var ori, out var traget))
				{
					imgEngineData.ColorGamutInfo = new LEDColorGamutInfo();
					imgEngineData.ColorGamutInfo.LEDColorGamnut = ori;
					imgEngineData.ColorGamutInfo.TargetColorGamnut = traget;
				}

				///当前灯板亮度改为详情读取时取值
				imgEngineData.LEDBrightInfo = new LEDBrightInfo();
				imgEngineData.LEDBrightInfo.MaxBrightness = card.NcpSpace.MaxBrightness;
				imgEngineData.LEDBrightInfo.PeakBrightness = card.NcpSpace.PeakBrightness;
				// Gain is the little-endian 16-bit value at bytes 352 and 353 divided by 4096 and
				// rounded to two decimals, e.g. 4096 gives 1.0 and 2048 gives 0.5.
				imgEngineData.LEDBrightInfo.BrightnessGain =
					Math.Round((double)
							(cardReadParam.Address200Offset400Data[352] + (cardReadParam.Address200Offset400Data[353] << 8)) /
							(double)4096, 2);

				// Replaces the peak brightness set just above with the card's peak brightness
				// scaled by that gain, e.g. 1000 at gain 0.5 becomes 500.
				imgEngineData.LEDBrightInfo.PeakBrightness =
					card.NcpSpace.PeakBrightness * imgEngineData.LEDBrightInfo.BrightnessGain;

				// The stored gain is read as a percentage, e.g. 85 becomes 0.85.
				imgEngineData.LEDBrightInfo.MaxBrightGain =
					Math.Round(card.NcpSpace.MaxBrihtGain * 1d / 100, 2);


				imgEngineData.ImageQualityConfig = new ImageQualityConfig();
				imgEngineData.ImageQualityConfig.CollectHz = 60;
				// True only when the high nibble of byte 412 is nonzero and its low nibble is 5,
				// e.g. 0x15 passes while 0x05 and 0x16 do not.
				imgEngineData.ImageQualityConfig.IsO22bit = cardReadParam.Address200Data[412] >> 4 != 0 &&
															(cardReadParam.Address200Data[412] & 15) == 5;
				imgEngineData.ImageQualityConfig.IsOGrayscale = cardReadParam.Address200Data[370] == 3;
				// The bit width comes from the field of byte 412 that ByteOperation.GetBitsValue
				// returns for the bounds 6 and 4.
				imgEngineData.ImageQualityConfig.SelectBitWide =
					(int)ByteOperation.GetBitsValue(cardReadParam.Address200Data[412], 6, 4);
				imgEngineData.ImageQualityConfig.SelectBitDepth = cardReadParam.Address200Data[472];

				///读取32bit状态下RGB灰度值
				if (cardReadParam.Address200Offset400Data?.Any() == true)
				{
					///x200+c8h
					imgEngineData.ImageQualityConfig.IsCheckStartGrayLevel =
						cardReadParam.Address200Offset400Data[200] == 0x55;
					///x200+c9d是红绿灰度值
					imgEngineData.ImageQualityConfig.SelectGrayLevelR = (int)ByteOperation.GetBitsValue(
						cardReadParam.Address200Offset400Data[201], 3, 0);
					///x200+c9h
					imgEngineData.ImageQualityConfig.SelectGrayLevelG = (int)ByteOperation.GetBitsValue(
						cardReadParam.Address200Offset400Data[201], 7, 4);
					///x200+cah
					imgEngineData.ImageQualityConfig.SelectGrayLevelB = cardReadParam.Address200Offset400Data[202];
				}

				if (cardReadParam.SoftWareSpaceData != null)
				{
					// ElementAtOrDefault yields 0 when the block is shorter than 0x184 bytes, so a
					// short block reads as off instead of throwing.
					imgEngineData.ImageQualityConfig.IsColorTemperatureSpeedUp =
						cardReadParam.SoftWareSpaceData.ElementAtOrDefault(0x183) == 0x05;
				}

				// Is18Bit is assigned only when the feature list enables it; otherwise it keeps
				// the value the new ImageQualityConfig starts with.
				if (ConstFunctionList.Instance.IsSupport18Bit)
					imgEngineData.ImageQualityConfig.Is18Bit = (cardReadParam.Address200Data[412] & 15) == 5;

				// Derived from the two flags above, so it must be computed after both are set.
				imgEngineData.ImageQualityConfig.IsOMagicGray = imgEngineData.ImageQualityConfig.IsO22bit ||
																imgEngineData.ImageQualityConfig.IsOGrayscale;

				gammaDic[JsonHelper.ToJson(coll)] = JsonHelper.ToJson(imgEngineData);

			}

			// The dictionary replaces any earlier image-quality data on the card rather than
			// merging with it.
			card.ChipListImageQuality = gammaDic;
			return true;
		}

		/// <summary>
		/// 关于图像引擎取出色域和目标色域信息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="originalInfo"></param>
		/// <param name="targetNameInfo"></param>
		/// <returns></returns>
		public static bool GetColorGamutFromCoefficient(byte[] data, out ColorGamut originalInfo, out ColorGamut targetNameInfo)
		{
			// Both outputs are created with empty points before any check, so callers get non-null
			// objects even when the method returns false.
			originalInfo = new ColorGamut()
			{
				RedPoint = new OneColorPoint(),
				GreenPoint = new OneColorPoint(),
				BluePoint = new OneColorPoint(),
				WhitePoint = new OneColorPoint(),
			};
			targetNameInfo = new ColorGamut()
			{
				RedPoint = new OneColorPoint(),
				GreenPoint = new OneColorPoint(),
				BluePoint = new OneColorPoint(),
				WhitePoint = new OneColorPoint(),
			};
			// A block shorter than 256 bytes or without 0x05 in its first byte is treated as
			// carrying no colour gamut.
			if (data == null || data.Length < 256)
			{
				return false;
			}
			if (data[0] != 0x05)
			{
				return false;
			}

			try
			{
				// Each point uses 8 bytes: an X pair, a Y pair, and a luminance made of a
				// little-endian 16-bit value plus the CovertToDouble result of the following pair;
				// each pair is passed with its higher-index byte first.
				originalInfo.RedPoint.X = ColorManageConvert.CovertToDouble((byte)(data[17]), (byte)(data[16]));
				originalInfo.RedPoint.Y = ColorManageConvert.CovertToDouble((byte)(data[19]), (byte)(data[18]));
				originalInfo.RedPoint.Lum = ((data[21] << 8) | (data[20])) + ColorManageConvert.CovertToDouble((byte)(data[23]), (byte)(data[22]));

				originalInfo.GreenPoint.X = ColorManageConvert.CovertToDouble((byte)(data[25]), (byte)(data[24]));
				originalInfo.GreenPoint.Y = ColorManageConvert.CovertToDouble((byte)(data[27]), (byte)(data[26]));
				originalInfo.GreenPoint.Lum = ((data[29] << 8) | (data[28])) + ColorManageConvert.CovertToDouble((byte)(data[31]), (byte)(data[30]));

				originalInfo.BluePoint.X = ColorManageConvert.CovertToDouble((byte)(data[33]), (byte)(data[32]));
				originalInfo.BluePoint.Y = ColorManageConvert.CovertToDouble((byte)(data[35]), (byte)(data[34]));
				originalInfo.BluePoint.Lum = ((data[37] << 8) | (data[36])) + ColorManageConvert.CovertToDouble((byte)(data[39]), (byte)(data[38]));

				originalInfo.WhitePoint.X = ColorManageConvert.CovertToDouble((byte)(data[41]), (byte)(data[40]));
				originalInfo.WhitePoint.Y = ColorManageConvert.CovertToDouble((byte)(data[43]), (byte)(data[42]));
				originalInfo.WhitePoint.Lum = ((data[45] << 8) | (data[44])) + ColorManageConvert.CovertToDouble((byte)(data[47]), (byte)(data[46]));

				// The target gamut uses the same layout at bytes 64 to 95.
				targetNameInfo.RedPoint.X = ColorManageConvert.CovertToDouble((byte)(data[65]), (byte)(data[64]));
				targetNameInfo.RedPoint.Y = ColorManageConvert.CovertToDouble((byte)(data[67]), (byte)(data[66]));
				targetNameInfo.RedPoint.Lum = ((data[69] << 8) | (data[68])) + ColorManageConvert.CovertToDouble((byte)(data[71]), (byte)(data[70]));

				targetNameInfo.GreenPoint.X = ColorManageConvert.CovertToDouble((byte)(data[73]), (byte)(data[72]));
				targetNameInfo.GreenPoint.Y = ColorManageConvert.CovertToDouble((byte)(data[75]), (byte)(data[74]));
				targetNameInfo.GreenPoint.Lum = ((data[77] << 8) | (data[76])) + ColorManageConvert.CovertToDouble((byte)(data[79]), (byte)(data[78]));

				targetNameInfo.BluePoint.X = ColorManageConvert.CovertToDouble((byte)(data[81]), (byte)(data[80]));
				targetNameInfo.BluePoint.Y = ColorManageConvert.CovertToDouble((byte)(data[83]), (byte)(data[82]));
				targetNameInfo.BluePoint.Lum = ((data[85] << 8) | (data[84])) + ColorManageConvert.CovertToDouble((byte)(data[87]), (byte)(data[86]));

				targetNameInfo.WhitePoint.X = ColorManageConvert.CovertToDouble((byte)(data[89]), (byte)(data[88]));
				targetNameInfo.WhitePoint.Y = ColorManageConvert.CovertToDouble((byte)(data[91]), (byte)(data[90]));
				targetNameInfo.WhitePoint.Lum = ((data[93] << 8) | (data[92])) + ColorManageConvert.CovertToDouble((byte)(data[95]), (byte)(data[94]));
				return true;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("ReadScanBoardParamHelper.GetColorGamutFromCoefficient", ex);
				return false;
			}
		}

		public static bool ConvertModelCommonParamsToReceiverCard(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard card)
		{
			///如果当前机型没有模式信息，则已mode信息补充
			List<Tuple<string, ModelCommonParam>> lsParam = null;
			// A null ModelCommonParams also differs from the mode count, so a card without stored
			// parameters gets one fresh entry per mode name.
			if (card.ModelCommonParams?.Count != card.Modes.Count())
			{
				lsParam = card.Modes.Select(s => Tuple.Create(s, new ModelCommonParam())).ToList();
			}
			else
			{
				// Only elements that are string-parameter tuples survive this filter; any others
				// are dropped when the list is written back.
				lsParam = card.ModelCommonParams.OfType<Tuple<string, ModelCommonParam>>().ToList();
			}

			foreach (var tu in lsParam)
			{
				///0x200+c3d
				if (cardReadParam.Address200Offset400Data?.Any() == true)
				{
					// Bytes 195 and 196 are each on only when equal to 0x55, and every mode entry
					// receives the same values from the one data block.
					tu.Item2.IsCheckAirspace = cardReadParam.Address200Offset400Data[195] == 0x55;
					///0x200+c4d
					tu.Item2.PhaseJitter = cardReadParam.Address200Offset400Data[196] == 0x55;
				}

				// The length check covers index 466, so the two gray values are read only when
				// both bytes exist.
				if (cardReadParam.SoftWareSpaceData?.Length >= 467)
				{
					tu.Item2.GrayCoefficient = cardReadParam.SoftWareSpaceData[465];
					tu.Item2.GrayNumber = cardReadParam.SoftWareSpaceData[466];
				}
			}

			// The list is always written back, even when it was rebuilt from the modes, and the
			// method always returns true.
			card.ModelCommonParams = lsParam.OfType<object>().ToList();
			return true;
		}

		public static bool RCFGXCommonParamsToReceiverCard(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard card)
		{
			// Nothing on the card changes unless the block is present and non-empty.
			if (cardReadParam == null || cardReadParam.Address3720ffset1280Data == null || cardReadParam.Address3720ffset1280Data.Length == 0)
			{
				return false;
			}

			var data1280Offset400 = cardReadParam.Address3720ffset1280Data;
			// Each value is a little-endian 16-bit pair, e.g. byte 150 = 0x01 and byte 149 = 0x40
			// give 0x140 = 320.
			card.ConstData.DecodeParamCBB.RowChangPointEndLabCbbSend = (data1280Offset400[150] << 8) + data1280Offset400[149];
			card.ConstData.DecodeParamCBB.RowCtrlEndSend = (data1280Offset400[152] << 8) + data1280Offset400[151];
			card.ConstData.DecodeParamCBB.BlankTimeSend = (data1280Offset400[154] << 8) + data1280Offset400[153];
			card.ConstData.DecodeParamCBB.BalnkStartTimecbbSend = (data1280Offset400[158] << 8) + data1280Offset400[157];
			card.ConstData.CapabilityParam.BlankOptPreSet = (ushort)((data1280Offset400[172] << 8) + data1280Offset400[171]);//RCFG X后发送无该参数

			// The derived fields are the sent values divided by 8, so they must be computed after
			// the sent values above.
			card.ConstData.DecodeParamCBB.RowChangPointEndLabCbb = card.ConstData.DecodeParamCBB.RowChangPointEndLabCbbSend / 8;
			card.ConstData.DecodeParamCBB.RowCtrlEnd = card.ConstData.DecodeParamCBB.RowCtrlEndSend / 8;
			card.ConstData.DecodeParamCBB.BlankTime = card.ConstData.DecodeParamCBB.BlankTimeSend / 8;
			card.ConstData.DecodeParamCBB.BalnkStartTimecbb = card.ConstData.DecodeParamCBB.BalnkStartTimecbbSend / 8;
			return true;
		}

		/// <summary>
		/// Splits one 64 KB frequency block into its seven fixed regions, returned in address order
		/// as fresh copies; bytes from 8208 onward are not returned.
		/// </summary>
		public static Tuple<byte[], byte[], byte[], byte[], byte[], byte[], byte[]> ParseFre3OneFrequencyData(byte[] oneFrequencyData)
		{
			//数据长度：0x10000     //64K
			//地址：0~31
			//地址：32~1023
			//1024~2047
			//2048~4095
			//4096~6143
			//6144~8191
			//8192~8207
			//8208~65535		后面目前都是填充0

			//第一步：检查oneFrequencyData有效性


			//先按照默认的参数长度进行截取数据；
			if (oneFrequencyData == null || oneFrequencyData.Length < 0x10000)
			{
				// Any block shorter than 0x10000 bytes gives null, even though the regions only
				// reach byte 8207.
				return null;
			}
			byte[] bnkHeadData = new byte[32];
			byte[] addr32Data = new byte[992];

			byte[] addr1024Data = new byte[1024];
			byte[] addr2048Data = new byte[2048];
			byte[] addr4096Data = new byte[2048];
			byte[] addr6144Data = new byte[2048];
			byte[] addr8192Data = new byte[16];

			Array.Copy(oneFrequencyData, 0, bnkHeadData, 0, bnkHeadData.Length);
			Array.Copy(oneFrequencyData, 32, addr32Data, 0, addr32Data.Length);
			Array.Copy(oneFrequencyData, 1024, addr1024Data, 0, addr1024Data.Length);
			Array.Copy(oneFrequencyData, 2048, addr2048Data, 0, addr2048Data.Length);
			Array.Copy(oneFrequencyData, 4096, addr4096Data, 0, addr4096Data.Length);
			Array.Copy(oneFrequencyData, 6144, addr6144Data, 0, addr6144Data.Length);
			Array.Copy(oneFrequencyData, 8192, addr8192Data, 0, addr8192Data.Length);
			return Tuple.Create(bnkHeadData, addr32Data, addr1024Data, addr2048Data, addr4096Data, addr6144Data, addr8192Data);
		}

		/// <summary>
		/// The first two registers use 6-byte R, G, B groups at bytes 0 and 6; the next six use
		/// three separate planes of 16-bit values.
		/// </summary>
		public static void ConvertChipMBI5850RegisterData(byte[] data, List<Register> regList)
		{
			if (data != null && data.Length == 0)
			{
				return;
			}

			if (regList.Count * 6 > data.Length)
			{
				return;
			}

			for (int i = 0; i < 2; i++)
			{
				regList[i].R = ((uint)(data[(i * 6) + 1]) << 8) | data[i * 6];
				regList[i].G = ((uint)(data[(i * 6) + 3]) << 8) | data[(i * 6) + 2];
				regList[i].B = ((uint)(data[(i * 6) + 5]) << 8) | data[(i * 6) + 4];
			}

			//填充后6个寄存器数据
			for (int i = 0; i < 6; i++)
			{
				// Register i+2 takes R from byte 12+2i, G from byte 24+2i and B from byte 36+2i,
				// e.g. register 2 reads R at 12 and 13, G at 24 and 25, and B at 36 and 37, so all
				// eight registers span bytes 0 to 47.
				regList[i + 2].R = ((uint)(data[12 + (i * 2) + 1]) << 8) | data[12 + i * 2];
				regList[i + 2].G = ((uint)(data[24 + (i * 2) + 1]) << 8) | data[24 + (i * 2)];
				regList[i + 2].B = ((uint)(data[36 + (i * 2) + 1]) << 8) | data[36 + (i * 2)];
			}
		}

		public static void ConvertChipMY9758RegisterData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, List<Register> regList)
		{
			// The chip group block must be present and non-empty, and the address block present,
			// before any register is written.
			if (readScanBoardParam == null || readScanBoardParam.ChipRegGoupsData == null ||
			readScanBoardParam.Address200Data == null || readScanBoardParam.ChipRegGoupsData.Length == 0)
			{
				return;
			}

			var addr200 = readScanBoardParam.Address200Data;
			// Registers 0 and 1 come from the address block, at bytes 141 to 148 and 234 to 241,
			// as R, G, B and V little-endian pairs.
			regList[0].R = ((uint)(addr200[142]) << 8) | addr200[141];
			regList[0].G = ((uint)(addr200[144]) << 8) | addr200[143];
			regList[0].B = ((uint)(addr200[146]) << 8) | addr200[145];
			regList[0].V = ((uint)(addr200[148]) << 8) | addr200[147];
			regList[1].R = ((uint)(addr200[235]) << 8) | addr200[234];
			regList[1].G = ((uint)(addr200[237]) << 8) | addr200[236];
			regList[1].B = ((uint)(addr200[239]) << 8) | addr200[238];
			regList[1].V = ((uint)(addr200[241]) << 8) | addr200[240];
			var lsControllerRegGroupList = readScanBoardParam.ChipRegGoupsData;
			// When the chip groups are too short, only registers 0 and 1 are filled and the rest
			// keep their earlier values.
			if (lsControllerRegGroupList.Length < (regList.Count - 2) * 8)
			{
				return;
			}
			// Register i reads chip group i-2, so register 2 uses chip bytes 0 to 7.
			for (int i = 2; i < regList.Count; i++)
			{
				regList[i].R = ((uint)(lsControllerRegGroupList[(i - 2) * 8 + 1]) << 8) | lsControllerRegGroupList[(i - 2) * 8];
				regList[i].G = ((uint)(lsControllerRegGroupList[(i - 2) * 8 + 3]) << 8) | lsControllerRegGroupList[(i - 2) * 8 + 2];
				regList[i].B = ((uint)(lsControllerRegGroupList[(i - 2) * 8 + 5]) << 8) | lsControllerRegGroupList[(i - 2) * 8 + 4];
				regList[i].V = ((uint)(lsControllerRegGroupList[(i - 2) * 8 + 7]) << 8) | lsControllerRegGroupList[(i - 2) * 8 + 6];
			}
		}

		public static void ConvertMY9758ARegisterData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, List<Register> regList)
		{
			const int step2 = 2;
			const int step4 = 4;

			var chipRegData = readScanBoardParam.ChipRegGoupsData;
			var a200Data1280 = readScanBoardParam.Address200Data;
			var addrData = new byte[8];
			// The one 8-byte buffer is fully overwritten by each copy, so each register sees only
			// its own slice.
			Array.Copy(a200Data1280, 141, addrData, 0, addrData.Length);
			BytesToRegister(addrData, regList[0]);

			Array.Copy(a200Data1280, 234, addrData, 0, addrData.Length);
			BytesToRegister(addrData, regList[1]);

			// Register 6 must be read before the CT test below, because that test looks at its B
			// value.
			Array.Copy(a200Data1280, 113, addrData, 0, addrData.Length);
			BytesToRegister(addrData, regList[6]);

			Array.Copy(a200Data1280, 245, addrData, 0, addrData.Length);
			BytesToRegister(addrData, regList[7]);

			// Takes the field UIntOperation.GetBitsValue returns for bounds 15 and 8 of register
			// 6's B value; nonzero selects the chip-group source for register 8.
			bool isCT = UIntOperation.GetBitsValue(regList[6].B, 15, 8) != 0;
			if (isCT)
			{
				// Registers 6 and 7 already came from the address block and are skipped; registers
				// 2 to 5 read chip groups 0 to 3.
				for (int i = 2; i < 9; i++)
				{
					if (i == 6 || i == 7)
					{
						continue;
					}
					if (i == 8)
					{
						// In this branch register 8 reads chip group 4, the group that directly
						// follows register 5's.
						regList[i].R = ((uint)(chipRegData[(i - step4) * 8 + 1]) << 8) | chipRegData[(i - step4) * 8];
						regList[i].G = ((uint)(chipRegData[(i - step4) * 8 + 3]) << 8) | chipRegData[(i - step4) * 8 + 2];
						regList[i].B = ((uint)(chipRegData[(i - step4) * 8 + 5]) << 8) | chipRegData[(i - step4) * 8 + 4];
						regList[i].V = ((uint)(chipRegData[(i - step4) * 8 + 7]) << 8) | chipRegData[(i - step4) * 8 + 6];

						continue;
					}

					regList[i].R = ((uint)(chipRegData[(i - step2) * 8 + 1]) << 8) | chipRegData[(i - step2) * 8];
					regList[i].G = ((uint)(chipRegData[(i - step2) * 8 + 3]) << 8) | chipRegData[(i - step2) * 8 + 2];
					regList[i].B = ((uint)(chipRegData[(i - step2) * 8 + 5]) << 8) | chipRegData[(i - step2) * 8 + 4];
					regList[i].V = ((uint)(chipRegData[(i - step2) * 8 + 7]) << 8) | chipRegData[(i - step2) * 8 + 6];
				}
			}
			else
			{
				for (int i = 2; i < 9; i++)
				{
					if (i == 6 || i == 7)
					{
						continue;
					}
					if (i == 8)
					{
						// Without CT, register 8 comes from address-block bytes 344 to 351 instead
						// of the chip groups.
						Array.Copy(a200Data1280, 344, addrData, 0, addrData.Length);
						BytesToRegister(addrData, regList[8]);
						continue;
					}
					regList[i].R = ((uint)(chipRegData[(i - step2) * 8 + 1]) << 8) | chipRegData[(i - step2) * 8];
					regList[i].G = ((uint)(chipRegData[(i - step2) * 8 + 3]) << 8) | chipRegData[(i - step2) * 8 + 2];
					regList[i].B = ((uint)(chipRegData[(i - step2) * 8 + 5]) << 8) | chipRegData[(i - step2) * 8 + 4];
					regList[i].V = ((uint)(chipRegData[(i - step2) * 8 + 7]) << 8) | chipRegData[(i - step2) * 8 + 6];
				}
			}

		}

		/// <summary>
		/// At least 6 bytes give R, G and B; V is written only when 8 or more bytes are given, so a
		/// 6-byte input keeps the earlier V.
		/// </summary>
		public static void BytesToRegister(byte[] data, Register register)
		{
			if (data == null || data.Length < 6)
			{
				return;
			}
			if (register == null) register = new Register();
			register.R = ((uint)(data[1]) << 8) | data[0];
			register.G = ((uint)(data[3]) << 8) | data[2];
			register.B = ((uint)(data[5]) << 8) | data[4];
			if (data.Length >= 8)
			{
				register.V = ((uint)(data[7]) << 8) | data[6];
			}
		}

		/// <summary>
		/// Same layout as BytesToRegister into the red, green, blue and VRed values; a short array
		/// or a null target leaves everything unchanged.
		/// </summary>
		public static void BytesToReceiverCard(byte[] data, Nova.DMLayer.Object.RegValue.RegValueGroup card)
		{
			if (data == null || data.Length < 6)
			{
				return;
			}

			if (card == null)
			{
				return;
			}

			card.Red = ((uint)(data[1]) << 8) | data[0];
			card.Green = ((uint)(data[3]) << 8) | data[2];
			card.Blue = ((uint)(data[5]) << 8) | data[4];
			if (data.Length >= 8)
			{
				card.VRed = ((uint)(data[7]) << 8) | data[6];
			}
		}

		public static void ConvertChipMBI5864RegisterData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, List<Register> regList)
		{
			// Missing or empty chip group data leaves the list unchanged.
			if (readScanBoardParam == null || readScanBoardParam.ChipRegGoupsData == null ||
				readScanBoardParam.Address200Data == null || readScanBoardParam.ChipRegGoupsData.Length == 0)
			{
				return;
			}

			var lsControllerRegGroupList = readScanBoardParam.ChipRegGoupsData;
			// Needs one full 8-byte group per register, otherwise nothing is written.
			if (lsControllerRegGroupList.Length < regList.Count * 8)
			{
				return;
			}

			//前两个寄存器的数据顺序互换
			for (int i = 0; i < regList.Count; i++)
			{
				if (i == 0 || i == 1)
				{
					// For i = 0 and 1 the group index 1 - i swaps the pair, so register 0 reads
					// bytes 8 to 15 and register 1 reads bytes 0 to 7.
					regList[i].R = ((uint)(lsControllerRegGroupList[(1 - i) * 8 + 1]) << 8) | lsControllerRegGroupList[(1 - i) * 8];
					regList[i].G = ((uint)(lsControllerRegGroupList[(1 - i) * 8 + 3]) << 8) | lsControllerRegGroupList[(1 - i) * 8 + 2];
					regList[i].B = ((uint)(lsControllerRegGroupList[(1 - i) * 8 + 5]) << 8) | lsControllerRegGroupList[(1 - i) * 8 + 4];
					regList[i].V = ((uint)(lsControllerRegGroupList[(1 - i) * 8 + 7]) << 8) | lsControllerRegGroupList[(1 - i) * 8 + 6];
					continue;
				}
				// From register 2 onward, register i reads group i directly.
				regList[i].R = ((uint)(lsControllerRegGroupList[i * 8 + 1]) << 8) | lsControllerRegGroupList[i * 8];
				regList[i].G = ((uint)(lsControllerRegGroupList[i * 8 + 3]) << 8) | lsControllerRegGroupList[i * 8 + 2];
				regList[i].B = ((uint)(lsControllerRegGroupList[i * 8 + 5]) << 8) | lsControllerRegGroupList[i * 8 + 4];
				regList[i].V = ((uint)(lsControllerRegGroupList[i * 8 + 7]) << 8) | lsControllerRegGroupList[i * 8 + 6];
			}
		}

		/// <summary>
		/// 校验自动3.1号头
		/// </summary>
		/// <param name="headData"></param>
		/// <returns></returns>
		public static bool VertifyAutoFre3_1Head(byte[] headData)
		{
			// A 3.1 header needs 8 bytes and starts with 6; only bytes 0 to 6 are inspected.
			if (headData == null || headData.Length < 8)
			{
				return false;
			}

			//第1个字节固定为06
			if (headData[0] != 6)
			{
				return false;
			}

			// Bytes 1 to 3 and bytes 4 to 6 each fail the header only when all three are zero,
			// e.g. 0, 0, 1 passes.
			if (headData[1] == 0 && headData[2] == 0 && headData[3] == 0)
			{
				return false;
			}

			//CLO下限
			if (headData[4] == 0 && headData[5] == 0 && headData[6] == 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The tests run in order and the first match wins: byte 8 of the magnitude block equal to
		/// 7 or 23 decides by itself before the compression block is looked at, so a null
		/// compression block is never dereferenced. The magnitude block must hold at least 9 bytes.
		/// </summary>
		public static ImageLink GetImageLinkFromCoefData(byte[] magnitude, byte[] coeffcientOfCompress)
		{
			if (magnitude[8] == 7)
			{
				return ImageLink.GammaCollect;
			}
			else if (magnitude[8] == 23)
			{
				return ImageLink.Gamma_32bit_24bit;
			}
			//性能采集之后也使用微调的解压缩，写如左图像引擎的中幅值
			else if (magnitude[8] != 0 && coeffcientOfCompress != null && coeffcientOfCompress[0] != 0)
			{
				// E.g. byte 8 = 5 with a compression block starting at 1 gives MG20Collect, while
				// byte 8 = 5 with a null compression block falls through to GammaOnBoard.
				return ImageLink.MG20Collect;
			}
			else if (coeffcientOfCompress == null || coeffcientOfCompress[0] == 0)
			{
				return ImageLink.GammaOnBoard;
			}
			else
			{
				// Reached only when byte 8 is zero and the compression block starts with a nonzero
				// byte.
				return ImageLink.CoChipOnBoard;
			}
		}

		/// <summary>
		/// The three coefficient fields must be loaded before this call, because they are read
		/// first and written back at the end.
		/// </summary>
		public static void HandleImageLinkData(CabinetConvertHelper.RecviverCardReadParam cardReadParam, out ImageLink imageLink)
		{
			var rGrayData = cardReadParam.RPreciseGrayCoefData;
			var gGrayData = cardReadParam.GPreciseGrayCoefData;
			var bGrayData = cardReadParam.BPreciseGrayCoefData;
			// Without magnitude data no classification runs, the link stays CoChipOnBoard and the
			// coefficients are written back unchanged.
			imageLink = ImageLink.CoChipOnBoard;//初始化颜色校正
			if (cardReadParam.Magnitude == null || cardReadParam.Magnitude.Length == 0)
			{
				///什么都不做
			}
			else
			{
				imageLink = GetImageLinkFromCoefData(cardReadParam.Magnitude, cardReadParam.CoeffcientOfCompress);
				MergeGrayData(imageLink, cardReadParam.RPreciseGrayCoefExtendData, cardReadParam.GPreciseGrayCoefExtendData,
					cardReadParam.BPreciseGrayCoefExtendData, ref rGrayData, ref gGrayData, ref bGrayData);
			}

			//在这里重新赋值3组GrayCoeffs	
			cardReadParam.RPreciseGrayCoefData = rGrayData;
			cardReadParam.GPreciseGrayCoefData = gGrayData;
			cardReadParam.BPreciseGrayCoefData = bGrayData;
		}

		public static void MergeGrayData(ImageLink imageLink, byte[] rPreciseGrayCoefExtendData, byte[] gPreciseGrayCoefExtendData, byte[] bPreciseGrayCoefExtendData,
			ref byte[] rGrayCoefData, ref byte[] gGrayCoefData, ref byte[] bGrayCoefData)
		{
			// Other link types leave all three arrays as they are.
			if (imageLink == ImageLink.Gamma_32bit_24bit || imageLink == ImageLink.GammaCollect)
			{
				//hw支持3组数据
				//rGrayCoefData   2234
				//gGrayCoefData   2234
				//bGrayCoefData   2234
				//rPreciseGrayCoefExtendData   512 --- 扩展数据
				//gPreciseGrayCoefExtendData   512 --- 扩展数据
				//bPreciseGrayCoefExtendData   512  --- 扩展数据

				var step = imageLink == ImageLink.GammaCollect ? 256 : 512;
				var totalLen = imageLink == ImageLink.GammaCollect ? 2234 : 2490;
				// A colour is merged only when both its base and its extension are present; the
				// ref parameter then points to a new array and the caller's original stays
				// untouched.
				if (rGrayCoefData != null && rPreciseGrayCoefExtendData != null)
				{
					byte[] data = new byte[totalLen];

					Array.Copy(rPreciseGrayCoefExtendData, 0, data, 0, step);
					Array.Copy(rGrayCoefData, 0, data, step, totalLen - step);
					rGrayCoefData = data;
				}

				if (gGrayCoefData != null && gPreciseGrayCoefExtendData != null)
				{
					byte[] data = new byte[totalLen];

					Array.Copy(gPreciseGrayCoefExtendData, 0, data, 0, step);
					Array.Copy(gGrayCoefData, 0, data, step, totalLen - step);
					gGrayCoefData = data;
				}

				if (bGrayCoefData != null && bPreciseGrayCoefExtendData != null)
				{
					byte[] data = new byte[totalLen];

					Array.Copy(bPreciseGrayCoefExtendData, 0, data, 0, step);
					Array.Copy(bGrayCoefData, 0, data, step, totalLen - step);
					bGrayCoefData = data;
				}
			}
		}

		public static void HandleImageDataV2_1(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, int freIndex, ref byte[] rGrayCoefData, ref byte[] gGrayCoefData, ref byte[] bGrayCoefData, out int imageLink)
		{
			// Unlike HandleImageLinkData, the magnitude block is classified without a null or
			// empty check.
			imageLink = (int)GetImageLinkFromCoefData(readScanBoardParam.Magnitude, readScanBoardParam.CoeffcientOfCompress);
			// Merging is attempted only for the link values 2 and 3; other links leave the three
			// coefficient arrays as given.
			if (imageLink == 2 || imageLink == 3)
			{
				//hw支持3组数据
				//rGrayCoefData   2234
				//gGrayCoefData   2234
				//bGrayCoefData   2234
				//rPreciseGrayCoefExtendData   512 --- 扩展数据
				//gPreciseGrayCoefExtendData   512 --- 扩展数据
				//bPreciseGrayCoefExtendData   512  --- 扩展数据

				var gDataTemp = new byte[Common.Params.ConstValue.Instance.ExtendGrayLen];
				// Each frequency's extension data is one ExtendGrayLen slice of the combined
				// buffer, so frequency index 2 starts at 2 * ExtendGrayLen.
				Array.Copy(readScanBoardParam.ChipAutoAdjustRefreshGrayExtendData, freIndex * Common.Params.ConstValue.Instance.ExtendGrayLen, gDataTemp, 0, gDataTemp.Length);

				byte[] rPreciseGrayCoefExtendData = new byte[512];
				byte[] gPreciseGrayCoefExtendData = new byte[512];
				byte[] bPreciseGrayCoefExtendData = new byte[512];

				// The slice holds red, green and blue extensions in that order at offsets 0, 512
				// and 1024, so ExtendGrayLen must be at least 1536.
				Array.Copy(gDataTemp, 0, rPreciseGrayCoefExtendData, 0, rPreciseGrayCoefExtendData.Length);
				Array.Copy(gDataTemp, 512, gPreciseGrayCoefExtendData, 0, gPreciseGrayCoefExtendData.Length);
				Array.Copy(gDataTemp, 1024, bPreciseGrayCoefExtendData, 0, bPreciseGrayCoefExtendData.Length);

				MergeGrayData((ImageLink)imageLink, rPreciseGrayCoefExtendData, gPreciseGrayCoefExtendData, bPreciseGrayCoefExtendData,
					ref rGrayCoefData, ref gGrayCoefData, ref bGrayCoefData);
			}
		}

		public static bool VerifyHead(byte[] headData, Common.Public.Enums.FreVerionEnum? freVerionEnum)
		{
			var ret = false;
			// Versions with no case here, including a null version, leave the result false.
			switch (freVerionEnum)
			{
				case Common.Public.Enums.FreVerionEnum.V2:
					ret = VertifyAutoFre2Head(headData);
					break;
				case Common.Public.Enums.FreVerionEnum.V21:
					ret = VertifyAutoFre2_1Head(headData);
					break;

				case Common.Public.Enums.FreVerionEnum.V31:
					ret = VertifyAutoFre3_1Head(headData);
					break;
			}

			return ret;
		}

		/// <summary>
		/// Builds an MG20-linked coefficient set with 4096-byte buffers per colour: the base data
		/// copied from offset 0 and the extension from offset 2048.
		/// </summary>
		public static PreciseGrayscaleCoef ConvertMG20CoefData(byte[] magicGrayInfoR, byte[] magicGrayInfoG, byte[] magicGrayInfoB,
			byte[] magicGrayExtendR, byte[] magicGrayExtendG, byte[] magicGrayExtendB,
			byte[] peakCaliGamma)
		{
			var model = new PreciseGrayscaleCoef();


			model.MagicGrayInfoR = new byte[4096];
			model.MagicGrayInfoG = new byte[4096];
			model.MagicGrayInfoB = new byte[4096];

			model.PeakCaliGammaMax = new byte[2];

			model.IsMG20Link = true;

			// A colour is filled only when both its base and its extension are given; otherwise
			// its buffer stays all zeros.
			if (magicGrayInfoR != null && magicGrayExtendR != null)
			{
				Array.Copy(magicGrayInfoR, 0, model.MagicGrayInfoR, 0, magicGrayInfoR.Length);
				Array.Copy(magicGrayExtendR, 0, model.MagicGrayInfoR, 2048, magicGrayExtendR.Length);
			}

			if (magicGrayInfoG != null && magicGrayExtendG != null)
			{
				Array.Copy(magicGrayInfoG, 0, model.MagicGrayInfoG, 0, magicGrayInfoG.Length);
				Array.Copy(magicGrayExtendG, 0, model.MagicGrayInfoG, 2048, magicGrayExtendG.Length);
			}

			if (magicGrayInfoB != null && magicGrayExtendB != null)
			{
				Array.Copy(magicGrayInfoB, 0, model.MagicGrayInfoB, 0, magicGrayInfoB.Length);
				Array.Copy(magicGrayExtendB, 0, model.MagicGrayInfoB, 2048, magicGrayExtendB.Length);
			}

			// A null or empty peak value leaves the 2-byte buffer at zeros; a non-empty one is
			// copied to its start.
			if (peakCaliGamma != null && peakCaliGamma.Length != 0)
			{
				Array.Copy(peakCaliGamma, 0, model.PeakCaliGammaMax, 0, peakCaliGamma.Length);
			}

			return model;
		}
	}
}

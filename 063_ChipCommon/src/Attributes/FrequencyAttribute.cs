/*
 * Attribute describing one frequency parameter for the UI: its name and keys, the bound property,
 * numeric range, step, unit, group, control type, validation mode, binding element names,
 * visibilities and width. Of its two constructors, the long one fills every property from
 * arguments that have defaults. The empty one leaves most properties at their type defaults.
 */
using ChipCommon.Enums;
using Common.Public.Enums;
using Nova.SampleFrameWork.UI.Wpf;
using System;
using System.Windows;

namespace ChipCommon.Attributes
{
	public class FrequencyAttribute : Attribute
	{
		public Visibility TextBlockDescVisibility { get; set; } = Visibility.Collapsed;
		public string TextBlockDesc { get; set; } = string.Empty;
		public Visibility TitleTipVisibility { get; set; } = Visibility.Collapsed;

		/// <summary>
		/// Unlike the long constructor, this one leaves MinValue, MaxValue, StepValue and
		/// TextMaxWidth at 0 and IsEnable false. ParamVisibility becomes Visible, the zero value of
		/// Visibility. Only the three initialized properties keep Collapsed or an empty string.
		/// </summary>
		public FrequencyAttribute()
		{
		}

		public string Name { get; set; }
		public string BindProName { get; set; }
		public EnumNumberTypes EnumNumberTypes { get; set; }
		public string Unit { get; set; }
		public FreqyencyGroupEnum FreqyencyGroupEnum { get; set; }
		public double MinValue { get; set; }
		public double MaxValue { get; set; }
		public bool IsEnable { get; set; }
		public string IsEnableBindingElementName { get; set; }
		public string IsMaxValueBindingElementName { get; set; }
		public ParamTypeEnum ParamTypeEnum { get; set; }
		public VerifyModeEnum VerifyMode { get; set; }
		public double StepValue { get; set; }
		public string DisplayName { get; set; }
		public int Index { get; set; }
		public string StrToolTip { get; set; }
		public string SourceKeyName { get; set; }
		public string TipKeyName { get; set; }
		public Visibility ParamVisibility { get; set; }
		public ChipMode ChipModeEnum { get; set; }
		public bool IsBPDataGroupExtend { get; set; }
		public double TextMaxWidth { get; set; }

		/// <summary>
		/// Positional order is name, sourceKeyName, proName, so the second argument fills
		/// SourceKeyName and the third fills BindProName. Both are strings, so swapping them still
		/// compiles. The visibility argument fills ParamVisibility, not TextBlockDescVisibility.
		/// </summary>
		public FrequencyAttribute(string name, string sourceKeyName, string proName, EnumNumberTypes enumNumberTypes, string unit,
			FreqyencyGroupEnum freqyencyGroupEnum, double minValue = 0d, double maxValue = DefaultParm.MaxValue, bool isEnable = true,
			ParamTypeEnum paramTypeEnum = ParamTypeEnum.Int, double stepValue = 1d, VerifyModeEnum verifyMode = (VerifyModeEnum)1,
			string displayName = "", int index = 0, string strToolTip = "", string tipKeyName = "", string isEnableBindingElementName = "",
			string IsMaxValueBindingElementName = "", ChipMode chipMode = (ChipMode)1, bool isBPDataGroupExtend = false,
			Visibility TextBlockDescVisibility = Visibility.Collapsed, string TextBlockDesc = "", Visibility visibility = Visibility.Visible,
			Visibility titleTipVisibility = Visibility.Collapsed, double textMaxWidth = double.PositiveInfinity)
		{
			StepValue = stepValue;
			ParamTypeEnum = paramTypeEnum;
			Name = name;
			EnumNumberTypes = enumNumberTypes;
			Unit = unit;
			FreqyencyGroupEnum = freqyencyGroupEnum;
			MinValue = minValue;
			MaxValue = maxValue;
			IsEnable = isEnable;
			DisplayName = displayName;
			Index = index;
			VerifyMode = verifyMode;
			StrToolTip = strToolTip;
			BindProName = proName;
			SourceKeyName = sourceKeyName;
			TipKeyName = tipKeyName;
			IsEnableBindingElementName = isEnableBindingElementName;
			// Parameters named like properties shadow them here, so this. is needed. Without it
			// the parameter would be assigned to itself and the property would keep its
			// initializer, such as Collapsed.
			this.IsMaxValueBindingElementName = IsMaxValueBindingElementName;
			ChipModeEnum = chipMode;
			IsBPDataGroupExtend = isBPDataGroupExtend;
			ParamVisibility = visibility;
			this.TextBlockDescVisibility = TextBlockDescVisibility;
			this.TextBlockDesc = TextBlockDesc;
			TitleTipVisibility = titleTipVisibility;
			TextMaxWidth = textMaxWidth;
		}
	}
}

/*
 * Builds a version summary for a chip code from the chip list held by ArrayChipMarker.Instance.
 * The code is first matched as a chip code, then as a group code. Every entry sharing the matched
 * entry's version ChipID is copied out with its sub-versions and localised notices. IsSupport
 * stays false for code 0 or no match, and becomes true once any match is found, even without
 * version data.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LangStrResource;
using ChipCommon.Model;


namespace LCTDataContext
{
	/// <summary>
	/// 芯片版本信息帮助类
	/// </summary>
	public static class ChipsVersionHelper
	{
		/// <summary>
		/// 根据芯片代码获取芯片版本信息
		/// </summary>
		/// <param name="chipCode">芯片代码</param>
		/// <returns>芯片版本信息</returns>
		public static ChipsVersionInfo GetChipsVersionInfo(int chipCode)
		{
			ChipsVersionInfo chipsVersionInfo = new ChipsVersionInfo
			{
				ChipsVersion = new List<ChipVersion>(),
				IsSupport = false
			};

			if (chipCode == 0)
			{
				return chipsVersionInfo;
			}

			var arrayChipMarker = new ArrayChipMarker();
			var instance = ArrayChipMarker.Instance;
			var chips = instance.GetChipInfo();
			bool isUseGroupCode = false;
			// Entries with a GroupCode above zero are skipped here, so a code that only belongs to
			// grouped chips falls through to the group-code search below.
			var chipInfoTemp = chips.FirstOrDefault(r => r.ChipCode == chipCode && r.GroupCode <= 0);
			if (chipInfoTemp == null)
			{
				//判断是属于GroupID
				isUseGroupCode = true;
				chipInfoTemp = chips.FirstOrDefault(r => r.GroupCode == chipCode);
			}
			//没有匹配到芯片
			if (chipInfoTemp == null)
			{
				return chipsVersionInfo;
			}


			//匹配到芯片 但是没有版本信息 目前芯片面板中有版本不兼容会提示 所以到这一步了 就是没有配置芯片版本号
			if (chipInfoTemp.ChipVersion == null)
			{
				chipsVersionInfo.IsSupport = true;
				return chipsVersionInfo;
			}

			chipsVersionInfo.IsSupport = true;
			//查找相同ChipID的芯片
			List<ChipConfig> chipInfo = chips.Where(t => t.ChipVersion?.ChipID == chipInfoTemp.ChipVersion.ChipID).ToList();


			if (!chipInfo.Any())
			{
				return chipsVersionInfo;
			}

			// 无应用程序时使用英文语言资源
			var langDictionary = new System.Windows.ResourceDictionary();
			if (System.Windows.Application.Current == null)
			{
				langDictionary = Language.LanguageHelper.GetLanguage("en");
			}

			foreach (var chip in chipInfo)
			{
				// When the match came through the group code, each copied entry reports its
				// GroupCode as ChipID; otherwise it reports its ChipCode.
				var temp = new ChipVersion
				{
					ChipID = isUseGroupCode ? chip.GroupCode : chip.ChipCode,
					Version = chip.ChipVersion.Version,
					IsFirstVer = chip.ChipVersion.IsFirstVer,
					SubVers = new List<SubVersionInfo>()
				};

				if (chip.ChipVersion.SubVers != null)
				{
					foreach (var item in chip.ChipVersion.SubVers)
					{
						// Without a running WPF Application the notice key is looked up in the
						// English resource dictionary, and a missing key gives an empty string;
						// otherwise ModeBase.GetLangStrEx resolves it.
						string tempSubNotice = System.Windows.Application.Current == null
						? (item.Notice != null && langDictionary.Contains(item.Notice) ? langDictionary[item.Notice].ToString() : "")
						: ModeBase.GetLangStrEx("", item.Notice);
						//外层需要判断备注是否存在
						temp.SubVers.Add(new SubVersionInfo { Notice = !string.IsNullOrEmpty(item.Notice) ? tempSubNotice : "", Revision = item.Revision, Version = item.Version });
					}

				}

				chipsVersionInfo.ChipsVersion.Add(temp);
			}

			return chipsVersionInfo;
		}
	}
}

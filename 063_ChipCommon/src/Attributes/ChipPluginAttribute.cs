/*
 * Attribute describing a chip plug-in. The constructor fills name, type, frequency support, frame
 * version and description. The remaining properties are set only through named arguments where the
 * attribute is applied.
 */
using Common.Public.Enums;
using System;

namespace ChipCommon.Attributes
{
	public class ChipPluginAttribute: Attribute
	{
		/// <summary>
		/// 芯片性能类唯一构造函数
		/// </summary>
		/// <param name="chipName">选择芯片时显示的名称</param>
		/// <param name="chipType">用于选择插件的芯片型号,和芯片寄存器文件内的chiptype对应</param>
		/// <param name="isSupportFrequency">是否支持频率，目前穿透版插件用</param>
		/// <param name="frameVersion">帧频框架版本号</param>
		/// <param name="chipDesc">芯片的描述</param>
		public ChipPluginAttribute(string chipName, string chipType, bool isSupportFrequency, string frameVersion, string chipDesc)
		{
			ChipName = chipName;
			ChipType = chipType;
			FrameVersion = frameVersion;
			ChipDesc = chipDesc;
			IsSupportFrequency = isSupportFrequency;
		}

		public string ChipName { get; set; }
		public string ChipType { get; set; }
		/// <summary>
		/// MainFrmDllFullName, AddFrequencyFullName and UpdateCapabilityFullName have no
		/// constructor parameter, so they stay null unless the attribute usage names them.
		/// VsFreqVersion instead starts at OLD.
		/// </summary>
		public string MainFrmDllFullName { get; set; }
		public string AddFrequencyFullName { get; set; }
		public string UpdateCapabilityFullName { get; set; }
		public bool IsSupportFrequency { get; set; }
		public string FrameVersion { get; set; }
		public string ChipDesc { get; set; }

		/// <summary>
		/// VS频率版本
		/// </summary>
		public FreVerionEnum VsFreqVersion { get; set; } = FreVerionEnum.OLD;
	}
}

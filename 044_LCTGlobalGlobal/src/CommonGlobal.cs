/*
 * Holds process-wide settings as static auto-properties that any code can read or assign at any
 * time. Nothing here validates values or guards concurrent writes, so readers get whatever was
 * last assigned. Unset bools read false, and the language and hardware-info file paths start as
 * empty strings rather than null.
 */
using System.Drawing;

namespace LCT.Global.Global
{
	public static class CommonGlobal
	{
		public static Font SoftwareFont { get; set; }

		public static bool IsSupportTwoMillionSend { get; set; }

		public static bool IsSupportTwoMillionScan { get; set; }

		public static bool IsSupportScanCBB { get; set; }

		public static bool IsSupportChipAutoRate { get; set; }

		public static bool IsSupportTBS6330 { get; set; }

		public static string DistributorLangFile { get; set; } = string.Empty;

		public static string Sender3DLangFile { get; set; } = string.Empty;

		public static bool IsSenderEnable { get; set; } = false;

		public static bool IsTest { get; set; } = false;
		/// <summary>
		/// Defaults to Mode65W, which has the same value (0) as AsynchronousMode.
		/// </summary>
		public static CurWorkMode TwoMillionMode { get; set; } = CurWorkMode.Mode65W;
		public static bool IsVisiable { get; set; } = false;
		/// <summary>
		/// These credentials have no initializer, so they stay null until assigned.
		/// </summary>
		public static string PingDrUserName { get; set; }

		public static string PingDrPassword { get; set; }

		public static bool IsModuleRunLineTableExt { get; set; } = false;

		public static string SaveFilePath { get; set; }

		public static string ReceiveFilePath { get; set; }

		public static bool IsPingDrLogin { get; set; } = false;

		public static bool IsScanboardAccelerateSend { get; set; }

		public static string HwInfoFile { get; set; } = string.Empty;

		public static string ProHDLangFile { get; set; } = string.Empty;

		public static string ProtocalLangFile { get; set; } = string.Empty;

		public static string LedScreenConfigLangFile { get; set; } = string.Empty;

		/// <summary>
		/// The readonly tags are fixed at type initialization and, unlike the properties, cannot be
		/// reassigned.
		/// </summary>
		public static readonly string ResumeMonitorDataSendTag = "FormMain->OnOpenUIStopMonitor";

		public static readonly string MonitorDataSendTag = "LoadProgramsControl";

		public static bool IsThreeBytesPointTable { get; set; }

		public static bool IsThreeBytesPointTableByConfig { get; set; }

		public static bool IsSupportTenGPort { get; set; }
	}
}

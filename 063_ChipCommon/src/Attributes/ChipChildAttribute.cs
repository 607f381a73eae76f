using System;

namespace ChipCommon.Attributes
{
	/// <summary>
	/// Carries only the full name of a drive user control, as a plain string.
	/// </summary>
	public class ChipChildAttribute : Attribute
	{
		public string DriveUCFullName { get; set; }
		public ChipChildAttribute(string driveUCFullName)
		{
			DriveUCFullName = driveUCFullName;
		}

		/// <summary>047 names its drive user control by type: its full name is kept.</summary>
		public ChipChildAttribute(Type driveUC) : this(driveUC?.FullName)
		{
		}
	}
}

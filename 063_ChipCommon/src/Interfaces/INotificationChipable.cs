/*
 * Exposes a parameterless callback for chip algorithm update notifications.
 */
using System;

namespace ChipCommon.Interfaces
{
	public interface INotificationChipable
	{
		Action NotificationChipAlgorithUpdate { get; set; }
	}
}

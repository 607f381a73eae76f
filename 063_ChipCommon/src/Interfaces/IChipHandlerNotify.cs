/*
 * Notification contract with the same tuple shape as IChipHandler, sending one tuple or a list.
 */
using System;
using System.Collections.Generic;

namespace ChipCommon.Interfaces
{
	public interface IChipHandlerNotify
	{
		event Action<List<Tuple<uint, byte[], int>>> ChipHandlerNotify;

		void SendLctDataEvent(Tuple<uint, byte[], int> data);

		void SendLctDataEvent(List<Tuple<uint, byte[], int>> list);
	}
}

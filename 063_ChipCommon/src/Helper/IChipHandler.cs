/*
 * Event contract carrying lists of (uint, byte[], int) tuples, raised with either one tuple or a
 * list.
 */
using System;
using System.Collections.Generic;

namespace ChipCommon.Helper
{
	public interface IChipHandler
	{
		event Action<List<Tuple<uint, byte[], int>>> OnChipEvent;

		void TriggerChipEvent(List<Tuple<uint, byte[], int>> data);

		void TriggerChipEvent(Tuple<uint, byte[], int> data);
	}
}

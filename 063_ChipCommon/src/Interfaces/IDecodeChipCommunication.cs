/*
 * Returns decode parameter packages typed by the caller's type argument.
 */
using System.Collections.Generic;

namespace ChipCommon.Interfaces
{
	public interface IDecodeChipCommunication
	{
		List<TSource> GetDecodeParamPackages<TSource>();
	}
}

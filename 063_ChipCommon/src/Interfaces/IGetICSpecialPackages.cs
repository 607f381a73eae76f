/*
 * Returns chip-specific packages typed by the caller's type argument.
 */
using System.Collections.Generic;

namespace ChipCommon.Interfaces
{
	public interface IGetICSpecialPackages
	{
		List<TSource> GetICSpecialPackages<TSource>();
	}
}

/*
 * Point detection contract. It supplies configuration parameters, builds send packages from a
 * configuration and builds read packages, both as PackageRequestV3 lists.
 */
using System.Collections.Generic;
using ThirdGenProtocolLib;

namespace ChipCommon.Interfaces
{
	public interface IChipPointDetect
	{
		Nova.DMLayer.Object.DetectPointConfig.DetectPointConfigParam GetPointDetectParameters();

		IList<PackageRequestV3> GetSendPackages(Nova.DMLayer.Object.DetectPointConfig.DetectPointConfigParam detectPointConfig);

		IList<PackageRequestV3> GetReadPackages();
	}
}

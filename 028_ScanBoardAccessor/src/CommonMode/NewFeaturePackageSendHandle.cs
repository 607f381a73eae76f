/*
 * Declares a callback type that turns new-feature send parameters into a list of packages.
 */
using Nova.SILayer.InternalObject;
using System.Collections.Generic;

namespace ScanBoardAccessor.CommonMode {
    public delegate List<PackageBase> NewFeaturePackageSendHandle(SendNewFeaturePackageParams packParams);
}

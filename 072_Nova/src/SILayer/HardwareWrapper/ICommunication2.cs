using System.Collections.Generic;

namespace Nova.SILayer.HardwareWrapper
{
    /// <summary>
    /// A chip that builds its own packages for the receiving card (chip register blocks and the
    /// like); the caller chooses the package type (SelnoTor.Bin.Block, PackageRequestV3…).
    /// </summary>
    public interface ICommunication2
    {
        List<TSource> GetPackages<TSource>();
    }
}

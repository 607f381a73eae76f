namespace ThirdGenProtocolLib.Common
{
    /// <summary>
    /// Hooks that take over DataAccessor's sending.
    /// </summary>
    public class LCTDelegate
    {
        /// <summary>Receives every V3 package DataAccessor.SendData is given, instead of the device.</summary>
        public delegate void SendDelegate(PackageRequestV3 package);
    }
}

namespace ProtocalLibComomon
{
    /// <summary>
    /// Any package an IDataAccessor carries. Accessors test the concrete type (PackageRequestV3,
    /// PackageRequestCardV3) and answer ProtocolUnSupported for any other.
    /// </summary>
    public interface IPackage
    {
    }
}

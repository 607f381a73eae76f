namespace Nova.SILayer.InternalObject
{
    /// <summary>
    /// A package of a new feature, as the new-feature send handlers return them.
    /// </summary>
    public class PackageBase
    {
    }
}

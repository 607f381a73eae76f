namespace Nova.SILayer.InternalObject
{
    /// <summary>
    /// The parameters a new-feature send handler turns into packages.
    /// </summary>
    public class SendNewFeaturePackageParams
    {
    }
}

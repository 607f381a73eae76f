namespace TBSGamma
{
    /// <summary>
    /// The colour a gamma table is for.
    /// </summary>
    public enum GammaSource
    {
    }
}

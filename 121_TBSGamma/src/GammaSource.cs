namespace TBSGamma
{
    /// <summary>
    /// The colour a gamma table is for.
    /// </summary>
    public enum GammaSource
    {
        /// <summary>The tables shared by the three colours (GammaCommon: the two 256-entry tables).</summary>
        Common,
        Red,
        Green,
        Blue
    }
}

namespace Common.Params
{
    /// <summary>
    /// gamma曲线值
    /// </summary>
    public enum GammaStateEnum
    {
        /// <summary>
        /// 普通Gamma
        /// </summary>
        OrdinaryGamma,

        /// <summary>
        /// HDRGamma
        /// </summary>
        HDRGamma,

        /// <summary>
        /// Numbers follow declaration order: OrdinaryGamma 0, HDRGamma 1, HLGGamma 2. Add new
        /// members at the end.
        /// </summary>
        HLGGamma,

        Simple
    }
}

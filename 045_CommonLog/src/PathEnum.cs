namespace Common.Log
{
    /// <summary>
    /// Member names become subfolder names. Unknown writes directly into the day folder.
    /// </summary>
    public enum PathEnum
    {
        Unknown =0,
        /// <summary>
        /// 画质调试
        /// </summary>
        ImageQuality = 1,
        /// <summary>
        /// Gamma校正
        /// </summary>
        GammaCalibration = 2,
        /// <summary>
        /// 热调临时方法
        /// </summary>
        HotTemp = 3,
        RL = 4,
        GammaCorrect = 5,
        MG20 = 6
    }
    
}

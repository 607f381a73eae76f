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
        MG20 = 6,
        Log = 7,
        Base = 8,
        SystemException = 9,
        Protocol = 10,
        File = 11,
        Debug = 12,
        DeBug = 20,
        WinSvrLog = 13,
        sys = 14,
        User = 15,
        Run = 16,
        Send = 17,
        None = Unknown,
        CoolingFanLib = 18,
        Controls = 19,
        // Log path of 001's channel (clocking) setting.
        打拍 = 21,
    }
    
}

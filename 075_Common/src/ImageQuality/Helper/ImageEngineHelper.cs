namespace Common.ImageQuality.Helper
{
    /// <summary>
    /// The image-engine helper under the name 028 and ImageQualityHelper call it by
    /// (Common.ImageQuality.Helper.ImageEngineHelper.IsMG20Link()...): its static members are
    /// those of ChipCommon.Factory.ImageEngineHelper, which this class inherits.
    /// </summary>
    public class ImageEngineHelper : ChipCommon.Factory.ImageEngineHelper
    {
    }
}

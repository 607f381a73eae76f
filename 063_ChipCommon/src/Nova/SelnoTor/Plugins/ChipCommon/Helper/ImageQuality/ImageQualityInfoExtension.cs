namespace Nova.SelnoTor.Plugins.ChipCommon.Helper.ImageQuality
{
    /// <summary>
    /// Checks on the image-engine values of ReceiverCard.ChipListImageQuality (held as object)
    /// that 028 calls on each value.
    /// </summary>
    public static class ImageQualityInfoExtension
    {
        /// <summary>Whether the value is image-engine data whose MG2.0 was collected (ImageQualityHelper.CheckMG20Collected).</summary>
        public static bool CheckMG20Collected(this object imageQualityInfoObject)
        {
            return ImageQualityHelper.CheckMG20Collected(imageQualityInfoObject);
        }
    }
}

namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Image-engine data collected for one mode of a chip (the value side of ReceiverCard.ChipListImageQuality,
    /// keyed by its CollectModelParent). Its members come with the image-engine helpers (063), not yet in the build.
    /// </summary>
    public class ImageEngineCollectInfo
    {
    }
}

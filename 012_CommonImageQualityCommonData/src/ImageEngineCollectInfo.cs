namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Image-engine data collected for one mode of a chip (the value side of ReceiverCard.ChipListImageQuality,
    /// keyed by its CollectModelParent): fine-gray coefficients, MG2.0 data, colour gamut, board
    /// brightness, the image-quality settings and the extended grey bits.
    /// </summary>
    public class ImageEngineCollectInfo
    {
        public LEDFineGrayInfo FineGrayInfo { get; set; }
        public MagicGrayInfo MagicGrayInfo { get; set; }
        public LEDColorGamutInfo ColorGamutInfo { get; set; }
        public LEDBrightInfo LEDBrightInfo { get; set; }
        public ImageQualityConfig ImageQualityConfig { get; set; }
        public int GrayExtendBit { get; set; }
    }
}

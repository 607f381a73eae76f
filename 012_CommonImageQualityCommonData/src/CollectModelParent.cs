namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Key of a mode's image-quality (image engine) collection in ReceiverCard.ChipListImageQuality.
    /// </summary>
    public class CollectModelParent
    {
        /// <summary>Whether the collection of this mode is complete; null when not recorded.</summary>
        public bool? IsComplete { get; set; }

        public double CollectHz { get; set; }
        public string ModeName { get; set; }

        /// <summary>The spelling ReadScanBoardParamHelper sets: the same flag as IsComplete.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool? isComplete { get => IsComplete; set => IsComplete = value; }
    }
}

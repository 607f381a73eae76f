/*
 * Six independent integer properties with no logic; nothing ties a colour's percent to its
 * brightness value or limits the range of either.
 */
namespace Nova.DMLayer.Object.DisplayParam
{
    /// <summary>
    /// Brightness per colour: value and percent.
    /// </summary>
    public class RGBBrightness
    {
        public int RBrightpercent { get; set; }
        public int GBrightpercent { get; set; }
        public int BBrightpercent { get; set; }
        public int RBrightness { get; set; }
        public int GBrightness { get; set; }
        public int BBrightness { get; set; }
    }
}

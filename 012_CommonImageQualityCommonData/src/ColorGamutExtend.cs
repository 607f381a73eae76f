using System.Collections.Generic;

namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// A named colour gamut as a list of measured points (read from a .nicc file), placed into the
    /// colour management block by LED type.
    /// </summary>
    public class ColorGamutExtend
    {
        public string ColorGamutName { get; set; }
        public List<ColorItem> ColorItemList { get; set; } = new List<ColorItem>();
    }
}

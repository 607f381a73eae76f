/*
 * Holds a float Y_Nit reading, a float X value and a ColorLiveChart string, with no behavior.
 */
using Nova.DMLayer.Object.Model;

namespace Common.ImageQuality.CommonData
{
    public class MeauureModel
    {
        public float Y_Nit { get; set; }
        public float X { get; set; }
        public string ColorLiveChart { get; set; }
    }
}

/*
 * Converts raw integers into VideoSourceFormatEnum and GammaStateEnum values. A number that is not
 * a defined member falls back to that enum's Simple member, so out-of-range values are never cast.
 */
using Common.Params;

namespace Commom.Helper
{
   public class VideoSourceHelper
    {
        public static VideoSourceFormatEnum GetVideoSourceFormat(int data)
        {
            // 检查枚举是否定义了特定值  
            if (typeof(VideoSourceFormatEnum).IsEnumDefined(data))
            {
                return (VideoSourceFormatEnum)data;
            }
            else
            {
                return VideoSourceFormatEnum.Simple;
            }
        }
        public static GammaStateEnum GetGammaState(int data)
        {
            // 检查枚举是否定义了特定值  
            if (typeof(GammaStateEnum).IsEnumDefined(data))
            {
                return (GammaStateEnum)data;
            }
            else
            {
                return GammaStateEnum.Simple;
            }
        }
    }
}

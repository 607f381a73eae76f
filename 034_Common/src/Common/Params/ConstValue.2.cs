using FrameWork.GlobalCommon.CommonClass.Authorize;
using System.IO.Ports;
using System.Windows;
using Common.Log;
using System.Collections.Concurrent;
using System.ComponentModel;

namespace Common.Params
{
    /// <summary>
    /// The Description attributes give the display names. Declaration order fixes the numbers, so
    /// CabinetTool is 0.
    /// </summary>
    public enum AppTypeEnum
    {
        [Description("CabinetTool")]
        CabinetTool,

        [Description("CreativePixels")]
        CreativePixels,
    }

    /// <summary>
    /// 授权方式
    /// </summary> 
    public enum AuthorizingType
    {
        /// <summary>
        /// Unknown is 0, so a default AuthorizingType means no authorization source.
        /// </summary>
        Unknown,
        License,
        Dog
    }
}

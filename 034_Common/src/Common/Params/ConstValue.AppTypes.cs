/*
 * Defines the application kinds with a Description attribute on most members, an extension that
 * reads that attribute back through reflection, and the three ways the program can be authorized.
 */
using FrameWork.GlobalCommon.CommonClass.Authorize;
using System.IO.Ports;
using System.Windows;
using Common.Log;
using System.Collections.Concurrent;
using System;
using System.ComponentModel;

namespace Common.Params
{
    public enum AppTypeEnum
    {
        [Description("CabinetTool")]
        CabinetTool,

        [Description("CreativePixels")]
        CreativePixels,

        /// <summary>
        /// Creative has the same underlying value as CreativePixels and has no Description
        /// attribute of its own.
        /// </summary>
        Creative = CreativePixels,

        [Description("Receive")]
        Receive,

        [Description("IrregularApp")]
        IrregularApp,

        [Description("NormalGigMatrix")]
        NormalGigMatrix,

        [Description("XcEnd")]
        XcEnd,
    }

    public static class AppTypeEnumExtensions
    {
        /// <summary>
        /// The display name from the member's Description attribute, or its name.
        /// </summary>
        public static string Description(this AppTypeEnum appType)
        {
            // GetField finds nothing when ToString gives no member name; for example,
            // (AppTypeEnum)99 gives "99", so the method returns "99".
            var field = typeof(AppTypeEnum).GetField(appType.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            // A member without a Description attribute falls back to its own name.
            return attribute?.Description ?? appType.ToString();
        }
    }

    /// <summary>
    /// 授权方式
    /// </summary> 
    public enum AuthorizingType
    {
        /// <summary>
        /// Unknown is 0, so it is also the default value of an unset field.
        /// </summary>
        Unknown,
        License,
        Dog
    }
}

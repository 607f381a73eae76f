using System.ComponentModel;

namespace Common.Model
{
    /// <summary>
    /// Cabinet file states and package kinds as shown in the library.
    /// </summary>
    public static class CabinetPropertySet
    {
        /// <summary>State text of a cabinet file.</summary>
        public enum SateInfoAll
        {
            /// <summary>The cabinet carries image-quality modes whose collection is not complete.</summary>
            [Description("包含未完成画质模式")]
            isContainsMode = 0,
        }

        /// <summary>Kind of package a cabinet library was published as.</summary>
        public enum PublishingTypeInfo
        {
            NCF = 0,
            NCP = 1,
        }
    }
}

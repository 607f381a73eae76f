using System;
using System.ComponentModel;
using System.Reflection;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>Enum helpers.</summary>
    public static class EnumExtensions
    {
        /// <summary>The [Description] text of an enum value; its name when it has none.</summary>
        public static string Description(this Enum value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            string name = value.ToString();
            FieldInfo field = value.GetType().GetField(name);
            DescriptionAttribute attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? name;
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Attributes;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object;

namespace ChipCommon.Factory
{
    /// <summary>
    /// Decoder-chip plug-ins: like ChipFactoryHelper for driver chips, loads the first .dll of
    /// Resource\CodeChipLib\&lt;chip&gt;_Dic (once per path, from its bytes) and takes its first
    /// [ChipPlugin] class that implements IDecodeChipCommon.
    /// </summary>
    public static class CodeChipFactoryHelper
    {
        /// <summary>A new decoder chip of the type, its ChipPlugin set; null when there is no plug-in.</summary>
        public static IDecodeChipCommon GetDecodeChip(string codeChipType)
        {
            try
            {
                Type type = GetChipType(codeChipType);
                if (type == null)
                {
                    return null;
                }
                IDecodeChipCommon chip = (IDecodeChipCommon)Activator.CreateInstance(type);
                chip.ChipPlugin = GetPlugin(type);
                return chip;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CodeChipFactoryHelper", Content = "GetDecodeChip Exception =" + ex.Message, ErrLevel = ErrLevel.Serious });
                return null;
            }
        }

        /// <summary>A decoder chip of the type read back from its saved JSON; null when there is no plug-in or the JSON can't be read.</summary>
        public static IDecodeChipCommon GetChipByJson(string json, string codeChipType)
        {
            try
            {
                Type type = GetChipType(codeChipType);
                if (type == null)
                {
                    return null;
                }
                IDecodeChipCommon chip = Newtonsoft.Json.JsonConvert.DeserializeObject(json, type) as IDecodeChipCommon;
                if (chip != null && chip.ChipPlugin == null)
                {
                    chip.ChipPlugin = GetPlugin(type);
                }
                return chip;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CodeChipFactoryHelper", Content = "GetChipByJson Exception =" + ex.Message, ErrLevel = ErrLevel.Serious });
                return null;
            }
        }

        private static ChipPluginAttribute GetPlugin(Type type)
        {
            return type.GetCustomAttributes(typeof(ChipPluginAttribute), false).FirstOrDefault() as ChipPluginAttribute;
        }

        private static Type GetChipType(string codeChipType)
        {
            string name = ChipNameHelper.ChipRealNameToLogicalName(codeChipType);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string path = FileHelper.GetAllFilePath(Path.Combine(ConstValue.CodeChipDllPath, name + "_Dic"))
                .FirstOrDefault(p => p.EndsWith(".dll", StringComparison.OrdinalIgnoreCase));
            if (path == null)
            {
                LogHelper.WriteLog("CodeChipFactoryHelper", "no decoder plug-in for " + codeChipType);
                return null;
            }
            if (!CommonConstValue.loadedAssemblies.TryGetValue(path, out Assembly assembly))
            {
                assembly = Assembly.Load(File.ReadAllBytes(path));
                CommonConstValue.loadedAssemblies[path] = assembly;
            }
            return assembly.GetTypes().FirstOrDefault(t => GetPlugin(t) != null && typeof(IDecodeChipCommon).IsAssignableFrom(t));
        }
    }
}

/*
 * Reads the chip's logical name, lists its plug-in folder and loads the first .dll there. It then
 * answers true as soon as any type in that assembly carries a ChipPluginAttribute with
 * IsSupportFrequency set. Loaded assemblies are cached by full path in
 * CommonConstValue.loadedAssemblies, so later calls skip the disk. Any load or reflection failure
 * is logged and answered false.
 */
using System;
using System.Linq;
using System.Reflection;
using ChipCommon.Attributes;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object;

namespace ChipCommon.Instances
{
    /// <summary>
    /// Answers from the chip's plug-in folder (Resource\ChipLib\&lt;chip&gt;_Dic): a chip supports
    /// frame frequencies when one of its plug-in classes says so in its [ChipPlugin].
    /// </summary>
    public class GetIsSupportFrequencyByName : IGetIsSupportFrequency
    {
        public bool GetIsSupportFrequency(string chipName)
        {
            string name = ChipNameHelper.ChipRealNameToLogicalName(chipName);
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // The listing is sorted ignoring case and the extension test ignores case too, so with
            // a.DLL and b.dll in the folder, a.DLL is picked.
            string path = FileHelper.GetAllFilePath(System.IO.Path.Combine(ConstValue.ChipDllPath, name + "_Dic"))
                .FirstOrDefault(p => p.EndsWith(".dll", StringComparison.OrdinalIgnoreCase));
            if (path == null)
            {
                return false;
            }
            try
            {
                if (!CommonConstValue.loadedAssemblies.TryGetValue(path, out Assembly assembly))
                {
                    // Loading from the bytes rather than the path leaves the file itself unlocked
                    // on disk.
                    assembly = Assembly.Load(System.IO.File.ReadAllBytes(path));
                    CommonConstValue.loadedAssemblies[path] = assembly;
                }
                // GetTypes throws ReflectionTypeLoadException when any type cannot load, and the
                // catch below then answers false.
                return assembly.GetTypes()
                    .Select(t => t.GetCustomAttributes(typeof(ChipPluginAttribute), false).FirstOrDefault() as ChipPluginAttribute)
                    .Any(a => a != null && a.IsSupportFrequency);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("GetIsSupportFrequencyByName.GetIsSupportFrequency", ex);
                return false;
            }
        }
    }
}

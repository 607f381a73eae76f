/*
 * Finds and builds the chip data-group extension object. It takes a DLL from the configured
 * extension folder and scans its types for one marked with ChipPluginAttribute whose VsFreqVersion
 * matches the requested version, or the first marked type for FreVerionEnum.all. It then creates
 * that type through its parameterless constructor or deserializes it from JSON. Both factory
 * methods share the RetrunFrequency lookup, log any exception and return null instead of throwing.
 * The JSON path keeps loaded assemblies in the shared CommonConstValue.loadedAssemblies cache,
 * keyed by file path.
 */
using ChipCommon.Attributes;
using ChipCommon.Interfaces;
using Common.Log;
using Common.Public.Enums;
using Newtonsoft.Json;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.ProductPlatform.Common.Helper;
using Nova.SampleFrameWork.Utilities.Helper;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ChipCommon.Factory
{
    /// <summary>
    /// 芯片的Extend
    /// </summary>
    public static class ChipBPExtendHelper
    {
        /// <summary>
        /// 芯片的数据
        /// </summary>
        public static IBPDataGroupExtend GeChipDataGroupExtend(FreVerionEnum freVerionEnum)
        {
            try
            {
                // 原数据组里面缺少通信延时，Extend里面有。
                var dllFolderPath = ConstValue.BPDataGroupExtendDllPath;
                // The filter is a case-sensitive suffix test, so a file ending in ".DLL" is not
                // picked up.
                var dllPaths = FileHelper.GetAllFilePath(dllFolderPath).Where(x => x.EndsWith(".dll"));

                // 目前BPDataGroup统一是ChipCommon.dll里面，如果分开需要更改这里逻辑
                var dllPath = dllPaths.ToList()[0];
                // Only the first matching file is used. If the folder holds none, indexing the
                // empty list throws, and the catch below logs it and returns null.
                var src = Assembly.LoadFrom(dllPath);

                var decodeInfo = RetrunFrequency(src, freVerionEnum);
                // No attributed type matched the requested version, so there is nothing to create.
                if (decodeInfo == null)
                {
                    return null;
                }
                // CreateInstance needs a public parameterless constructor. The as-cast gives null
                // when the found type does not implement IBPDataGroupExtend.
                var returnObj = src.CreateInstance(decodeInfo.FullName) as IBPDataGroupExtend;
                return returnObj;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CodeChipFactoryHelper", Content = "GetDecodeChip Exception =" + ex.Message, ErrLevel = ErrLevel.Serious });
                return null;
            }
        }

        /// <summary>
        /// 芯片的数据
        /// </summary>
        public static IBPDataGroupExtend GeChipDataGroupExtendByJson(string json, FreVerionEnum freVerionEnum)
        {
            try
            {
                // 原数据组里面缺少通信延时，Extend里面有。
                var dllFolderPath = ConstValue.BPDataGroupExtendDllPath;
                var dllPaths = FileHelper.GetAllFilePath(dllFolderPath).Where(x => x.EndsWith(".dll"));

                // 目前BPDataGroup统一是ChipCommon.dll里面，如果分开需要更改这里逻辑
                var dllPath = dllPaths.ToList()[0];

                // 检查缓存中是否已存在该程序集
                if (!CommonConstValue.loadedAssemblies.ContainsKey(dllPath))
                {
                    // The assembly is loaded from its bytes and cached, so later calls reuse the
                    // same Assembly object. Loading the bytes again would give a separate assembly
                    // whose types differ from the cached ones.
                    byte[] assemblyBytes = File.ReadAllBytes(dllPath);
                    Assembly assembly = Assembly.Load(assemblyBytes);
                    CommonConstValue.loadedAssemblies[dllPath] = assembly;
                }
                Assembly src = CommonConstValue.loadedAssemblies[dllPath];

                var decodeInfo = RetrunFrequency(src, freVerionEnum);
                if (decodeInfo == null)
                {
                    return null;
                }

                var helperType = typeof(JsonHelper);                             // 目标类
                var methodInfo = helperType.GetMethod("FromJson");               // 泛型方法
                // The generic argument is known only from the attribute scan, so FromJson is
                // closed over it at run time; a matched type T makes this FromJson<T>(json).
                var closedMethod = methodInfo.MakeGenericMethod(decodeInfo);             // 绑定参数类型
                var returnObj = closedMethod.Invoke(null, new object[] { json }) as IBPDataGroupExtend; // 静态方法调用（null）
                return returnObj;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CodeChipFactoryHelper", Content = "GetChipByJson Exception =" + ex.Message, ErrLevel = ErrLevel.Serious });
                return null;
            }
        }

        /// <summary>
        /// 返回版本类型
        /// </summary>
        public static Type RetrunFrequency(Assembly assembly)
        {

            // Returns the first type, in the order GetTypes lists them, that carries
            // ChipPluginAttribute directly, whatever its version. Inherited attributes are not
            // searched, and null comes back when no type carries the attribute.
            Type[] types = assembly.GetTypes();

            foreach (var type in types)
            {
                ChipPluginAttribute att = type.GetCustomAttributes(typeof(ChipPluginAttribute), false).FirstOrDefault() as ChipPluginAttribute;
                if (att != null)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// 返回指定的芯片类型
        /// </summary>
        public static Type RetrunFrequency(Assembly assembly, FreVerionEnum freVerionEnum)
        {

            Type[] types = assembly.GetTypes();

            foreach (var type in types)
            {
                ChipPluginAttribute att = type.GetCustomAttributes(typeof(ChipPluginAttribute), false).FirstOrDefault() as ChipPluginAttribute;
                if (att == null)
                {
                    continue;
                }
                // With FreVerionEnum.all, the first attributed type wins regardless of its
                // VsFreqVersion. Otherwise the loop goes on until a type's VsFreqVersion equals
                // the request.
                if (freVerionEnum == FreVerionEnum.all) return type;
                if (att.VsFreqVersion == freVerionEnum) return type;
            }
            // Null here makes both factory methods return null.
            return null;
        }
    }
}

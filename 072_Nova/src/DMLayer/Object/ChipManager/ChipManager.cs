using System;
using System.Collections.Generic;
using System.IO;
using ChipCommon.Helper;
using Common.Log;
using Jint;
using Jint.Native;
using Newtonsoft.Json;
using Nova.DMLayer.Common;
using Singleton;

namespace Nova.DMLayer.Object.ChipManager
{
    /// <summary>
    /// Runs a driver chip's script: Resource\ChipJs\&lt;logical chip name&gt;.js beside the
    /// program (the name as for the chip's plug-in folder, "Chip_" left off), loaded once per
    /// chip into its own JavaScript engine. A function's result comes back as text: JSON for an
    /// object or array, the value itself for a string, number or boolean; null when the chip has
    /// no script, the function is missing or fails (logged).
    /// </summary>
    public class ChipManager : AbstractService<ChipManager>
    {
        private readonly Dictionary<string, Engine> _engines = new Dictionary<string, Engine>();
        private readonly object _lock = new object();

        /// <summary>Folder of the chip scripts.</summary>
        public static string ScriptFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "ChipJs");

        public object CallToJs(ModuleChipType chipType, string functionName, params object[] args)
        {
            string chipName = ChipNameHelper.ChipRealNameToLogicalName(ModuleChipTypeHelper.GetChipName(chipType));
            lock (_lock)
            {
                Engine engine = GetEngine(chipName);
                if (engine == null)
                {
                    return null;
                }
                try
                {
                    JsValue result = engine.Invoke(functionName, args ?? new object[0]);
                    if (result.IsUndefined() || result.IsNull())
                    {
                        return null;
                    }
                    if (result.IsObject())
                    {
                        return engine.Invoke("__toJson", result).AsString();
                    }
                    return result.ToObject()?.ToString();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo { Caption = "ChipManager.CallToJs", Content = chipName + "." + functionName + ": " + ex.Message, ErrLevel = ErrLevel.Warning });
                    return null;
                }
            }
        }

        /// <summary>The chip's base properties (its script's getBaseProp); null when it has none.</summary>
        public ChipBaseProp GetChipBaseProp(ModuleChipType chipType)
        {
            object json = CallToJs(chipType, "getBaseProp");
            return json == null ? null : JsonConvert.DeserializeObject<ChipBaseProp>(json.ToString());
        }

        /// <summary>The chip's X-bit data (its script's getXBitData, JSON); null when it has none.</summary>
        public ChipXBitData GetChipXBitData(ModuleChipType chipType)
        {
            object json = CallToJs(chipType, "getXBitData");
            return json == null ? null : JsonConvert.DeserializeObject<ChipXBitData>(json.ToString());
        }

        private Engine GetEngine(string chipName)
        {
            if (string.IsNullOrEmpty(chipName))
            {
                return null;
            }
            if (_engines.TryGetValue(chipName, out Engine engine))
            {
                return engine;
            }
            string path = Path.Combine(ScriptFolder, chipName + ".js");
            if (File.Exists(path))
            {
                try
                {
                    engine = new Engine();
                    engine.Execute("function __toJson(v) { return JSON.stringify(v); }");
                    engine.Execute(File.ReadAllText(path));
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo { Caption = "ChipManager", Content = path + ": " + ex.Message, ErrLevel = ErrLevel.Warning });
                    engine = null;
                }
            }
            _engines[chipName] = engine;
            return engine;
        }
    }
}

using System;
using System.IO;
using ChipCommon;
using ChipCommon.Helper;
using Common.Log;
using Newtonsoft.Json;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.SelnoTor.Plugins.ChipsLoader
{
    /// <summary>
    /// Loads a driver chip's default receiving-card parameters for fourth-generation cards (chip
    /// register groups, capability and decode parameters) from
    /// CommonData\FourthChip\&lt;logical chip name&gt;.json, a serialised ReceiverCard.
    /// </summary>
    public static class FourthChipLoader
    {
        public static string FolderPath => Path.Combine(ConstValue.ChipCommonData, "FourthChip");

        /// <summary>The chip's default card, or null when the chip has no default file or it can't be read.</summary>
        public static ReceiverCard GetFourthGenerationReceiverCard(ModuleChipType chipType)
        {
            if (chipType == null)
            {
                return null;
            }
            string path = Path.Combine(FolderPath, ChipNameHelper.ChipRealNameToLogicalName(ModuleChipTypeHelper.GetChipName(chipType)) + ".json");
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<ReceiverCard>(File.ReadAllText(path));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FourthChipLoader.GetFourthGenerationReceiverCard", ex);
                return null;
            }
        }
    }
}

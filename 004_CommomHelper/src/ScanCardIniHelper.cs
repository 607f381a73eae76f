/*
 * Merges chip-support data for a main scan card with a per-version JSON file kept under the
 * program's ini config path. ExsitIniInfoByScanVersion builds that file's path from ScanCBBVersion
 * and checks that the file exists. GetChipSupportsFromBasicIniFile then reads the file and writes
 * a merged list into the card's ChipSupports, changing the card object in place.
 */
using Common.Log;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Commom.Helper
{
    public static class ScanCardIniHelper
    {
        public static bool ExsitIniInfoByScanVersion(this Nova.SampleFrameWork.Utilities.ScanCardIni scanCardIni ,out string filePath)
        {
            // For example, version "1.2" gives "ScanCardIni_V1.2.ini". filePath is set even when
            // the file is missing.
            string fileName = $"ScanCardIni_V{scanCardIni.ScanCBBVersion}.ini";
            filePath = System.IO.Path.Combine(Common.Params.ConstPathValue.PragramIniFileConfigPath, fileName);
            return System.IO.File.Exists(filePath);
        }
        public static void GetChipSupportsFromBasicIniFile(this Nova.SampleFrameWork.Utilities.ScanCardIni scanCardIni)
        {
            // Only main cards with a non-empty version are processed; any other card, including a
            // null one, is left unchanged.
            if(scanCardIni?.IsScanCBBMain!=true ||string.IsNullOrEmpty( scanCardIni.ScanCBBVersion))
            {
                return;
            }
            try
            {
              
                if (!ExsitIniInfoByScanVersion(scanCardIni,out string existIniFilePath))
                {
                    return;
                }
                // The .ini file is parsed as JSON. If the result is null or has no chip list, the
                // method stops without touching the card.
                Nova.SampleFrameWork.Utilities.ScanCardIni jsonIni = JsonHelper.FromJson<Nova.SampleFrameWork.Utilities.ScanCardIni>(JsonHelper.GetJsonFile(existIniFilePath));
                if(jsonIni?.ChipSupports==null)
                {
                    return;
                }
                if(scanCardIni?.ChipSupports == null|| scanCardIni?.ChipSupports?.Count == 0)
                {
                    // When the card has no chips, it gets a copy of the file's list as-is.
                    scanCardIni.ChipSupports = new List<Nova.SampleFrameWork.Utilities.IniChipInfo>(jsonIni.ChipSupports);
                    return;
                }
               
                foreach (var programChip in scanCardIni.ChipSupports)
                {
                    // Chip codes are compared as hexadecimal integers, so "1A" and "1a" match. A
                    // code that is not valid hex throws and goes to the catch, and the card's list
                    // stays as it was.
                    var temp = jsonIni.ChipSupports.FirstOrDefault(c => Convert.ToInt32( c.ChipCode.ToLower(),16) == Convert.ToInt32(programChip.ChipCode.ToLower(),16));
                    if(temp == null)
                    {
                        jsonIni.ChipSupports.Add(programChip);
                        continue;
                    }
                    if (programChip.FieldFreqAdaps == null)
                        continue;
                    if (temp.FieldFreqAdaps == null)
                        temp.FieldFreqAdaps = new Dictionary<string, bool>();
                    // Only these four keys are merged, and flags are OR-ed: file V2.0=false with
                    // card V2.0=true gives true. A key the card has but the file lacks is copied
                    // over.
                    string[] keys = new string[] { "V1.0", "V2.0", "V2.1", "V3.0" };
                    foreach (var key in keys)
                    {
                        if(programChip.FieldFreqAdaps.ContainsKey(key))
                        {
                            if(temp.FieldFreqAdaps.ContainsKey(key))
                            {
                                temp.FieldFreqAdaps[key] = temp.FieldFreqAdaps[key] || programChip.FieldFreqAdaps[key];
                            }
                            else
                            {
                                temp.FieldFreqAdaps.Add(key,programChip.FieldFreqAdaps[key]);
                            }
                        }    
                    }   
                }
                // The merged file list replaces the card's list. For matched chips the file's
                // entry is kept and only its flags change, and card-only chips follow at the end.
                scanCardIni.ChipSupports = new List<Nova.SampleFrameWork.Utilities.IniChipInfo>(jsonIni.ChipSupports);
            }
            catch (Exception ex)
            {

                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "加载 ScanCBBMaster 芯片信息失败:",
                    Content = ex.ToString()
                });
            }
        }
    }
}

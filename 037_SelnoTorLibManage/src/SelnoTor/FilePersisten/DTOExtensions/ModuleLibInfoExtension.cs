/*
 * Converts a module library DTO into the ModuleFile model shown in the UI, formatting resolution,
 * status, time and chip type names as display strings. A null DTO yields null. If any exception
 * occurs during conversion, it is logged and a model holding only the module name is returned, so
 * callers get a partial row rather than an error.
 */
using SelnoTor;
using SelnoTor.LibManage;
using SelnoTor.LibManage.Models;
using SelnoTor.LibManage.FileOperation;
using Nova.DMLayer.Common;
using System;
using Nova.DMLayer.Object.CabinetPropertySet;
using Common.Log;

namespace SelnoTor.FilePersisten.DTOExtensions
{
    public static class ModuleLibInfoExtension
    {
        /// <summary>
        /// dto类型 转换为显示的Model
        /// </summary>
        public static ModuleFile ToModel(ModuleLibInfo dto)
        {
            try
            {
                // The DTO itself is changed: a decode chip of "2012WEA" is rewritten to "ICN2013"
                // on the caller's object before conversion.
                if (dto != null && dto.DecodeChip.Equals("2012WEA"))
                {
                    dto.DecodeChip = "ICN2013";
                }
                if (null != dto)
                {
                    var result = new ModuleFile() { ModuleName = dto.ModuleName };
                    // A width of 128 and a height of 64 give "128*64".
                    result.Resolution = (dto.Width + "*" + dto.Height).ToString();
                    result.State = GetStateStr(dto.State);
                    result.DriverChip = dto.DriverChip;
                    result.ScanCount = dto.ScanCount;
                    result.FolderID = dto.FolderID;
                    result.DataGroupCount = dto.DataGroupCount;
                    // Formatted as year-month-day followed by 24-hour time.
                    result.ModifyTime = dto.ModifyTime.ToString("yyyy-MM-dd HH:mm:ss");
                    result.DecodeChip = ModuleChipTypeHelper.GetDecodeTypeNameStr(dto.DecodeChipType, dto.DecodeTypePro);
                    result.ModuleScreenDriverType = ModuleChipTypeHelper.GetChipType(dto.ScreenDriverType, dto.SerialColorNum, dto.SerialDotsNumPerColor);
                    return result;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("ModuleLibInfoExtension.ToModel", e);
                if (null != dto)
                {
                    var result = new ModuleFile() { ModuleName = dto.ModuleName };
                    return result;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 模块状态
        /// </summary>
        private static string GetStateStr(ModuleStatusType type)
        {
            // Only Uncompleted gives the uncompleted text, and every other status is shown as
            // completed; FileBase.GetState maps that same uncompleted text back to Uncompleted.
            if (type == ModuleStatusType.Uncompleted)
            {
                return "未完成";
            }
            else
            {
                return "已完成";
            }
        }
    }
}

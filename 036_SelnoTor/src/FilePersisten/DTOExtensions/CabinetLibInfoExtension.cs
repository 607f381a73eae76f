/*
 * Turns a cabinet library record into the CabinetFile model by copying fields one to one and
 * building a few combined strings. ToModel is the only public entry. When NewState is still 未发布,
 * it calls GetCabStateStr to map the older State enum onto the newer status enum. A null record is
 * logged as a warning and yields null. An exception during mapping is logged and yields a model
 * that carries only the cabinet name.
 */
using System;

namespace SelnoTor.FilePersisten.DTOExtensions
{
    /// <summary>
    /// 箱体扩展
    /// </summary>
    public static class CabinetLibInfoExtension
    {
        public static SelnoTor.LibManage.Models.CabinetFile ToModel(SelnoTor.LibManage.CabinetLibInfo dto)
        {
            // A null record gives null rather than throwing, so callers must handle a null model.
            if (null == dto)
            {
                Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo() { Caption = "CabinetLibInfoExtension.ToModel", Content = "dto == null", ErrLevel = Common.Log.ErrLevel.Warn });
                return null;
            }
            try
            {
                // An empty publish number is filled from the amendment number and written back
                // onto dto itself, so the caller's object changes too; for example, AmendmentNum 3
                // gives "3".
                if (string.IsNullOrEmpty(dto.NCPPublishNum))
                {
                    dto.NCPPublishNum = dto.AmendmentNum.ToString();
                }
                string ClientOrderNo = dto.ClientOrderNo;
                // Resolution joins width and height with "*" (128 and 256 give "128*256"), and
                // AllInfo joins driver chip and scan count with " & ". ModifyTime becomes a
                // 24-hour "yyyy-MM-dd HH:mm:ss" string, and AmendmentNum is narrowed to byte.
                SelnoTor.LibManage.Models.CabinetFile model = new SelnoTor.LibManage.Models.CabinetFile
                {
                    CabinetName = dto.CabinetName,
                    Resolution = (dto.Width.ToString() + "*" + dto.Height.ToString()).ToString(),
                    CabinetType = dto.CabinetType,
                    ReceiveCardType = dto.ReceiveCardType,
                    ProgramName = dto.ProgramName,
                    DriverChip = dto.DriverChip,
                    DriverChipVersion = dto.DriverChipVersion,
                    DecodeChip = dto.DecodeChip,
                    ScanCount = dto.ScanCount,
                    FolderID = dto.FolderId,
                    ClientOrderNo = ClientOrderNo,
                    ModifyTime = dto.ModifyTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    NewState = dto.NewState == Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew.未发布 ? GetCabStateStr(dto.State) : dto.NewState,
                    Version = dto.Version,
                    StateInfo = dto.StateInfo,
                    Manufacturer = dto.Manufacturer,
                    CabinetReport = dto.CabinetReport,
                    AllInfo = string.Format("{0} & {1}", dto.DriverChip, dto.ScanCount),
                    AmendmentNum = (byte)dto.AmendmentNum,
                    MCUNote = dto.MCUNote,
                    MCUVersion = dto.MCUVersion,
                    FPGANote = dto.FPGANote,
                    FPGAVersion = dto.FPGAVersion,
                    NCPPublishNum = dto.NCPPublishNum,
                    FileID = dto.FileID,
                    IsIrRegular = dto.IsIrRegular
                };
                return model;
            }
            catch (System.Exception ex)
            {
                // This path returns a name-only model instead of null, so a mapping failure stays
                // distinguishable from a null input.
                Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo()
                {
                    Caption = "CabinetLibInfoExtension.ToModel",
                    Content = Commom.Helper.JsonHelper.ToJson(ex, false),
                    ErrLevel = Common.Log.ErrLevel.Warn
                });
                return new SelnoTor.LibManage.Models.CabinetFile { CabinetName = dto.CabinetName };
            }
        }


        /// <summary>
        /// Maps 已调试 to 保存过, 已验证 to 验证中, and both 发布中 and 已发布 to 已发布. Any other status falls back to
        /// 保存过.
        /// </summary>
        private static Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew GetCabStateStr(Nova.DMLayer.Object.CabinetPropertySet.CabinetFileStatus type)
        {
            if (type == Nova.DMLayer.Object.CabinetPropertySet.CabinetFileStatus.已调试)
            {
                return Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew.保存过;
            }
            else if (type == Nova.DMLayer.Object.CabinetPropertySet.CabinetFileStatus.已验证)
            {
                return Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew.验证中;
            }
            else if (type == Nova.DMLayer.Object.CabinetPropertySet.CabinetFileStatus.发布中 || type == Nova.DMLayer.Object.CabinetPropertySet.CabinetFileStatus.已发布)
            {
                return Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew.已发布;
            }
            else
            {
                return Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew.保存过;
            }
        }
    }
}

using System;
using SI.ControllerMode.Equipment;
using Nova.SILayer;
using Common.ImageQuality;

namespace ProtocalLibComomon
{
    /// <summary>
    /// Readback contract for controllers and receiving cards. Reads that can fail return a
    /// PackageResult or PackageReadResult, so check that result before using any payload returned
    /// with it, such as the bytes paired with ReadFunctionList.
    /// </summary>
    public interface IParamReadCommand
    {
        /// <summary>
        /// 读取读卡模组内部cabId和batId
        /// </summary>
        Tuple<string, string> ReadCabIdBatId();

        /// <summary>
        /// 读取接收卡节目版本
        /// </summary>
        string ReadModuleProgramVersion();

        /// <summary>
        /// 读取接收卡内部编码
        /// </summary>
        string ReadModuleId();

        /// <summary>
        /// 是否支持下拉
        /// </summary>
        byte IsSupportFlashOrProgram();

        /// <summary>
        /// 下拉回读检验
        /// </summary>
        PackageReadResult ReadFlashCheck();

        /// <summary>
        /// 功能列表
        /// </summary>
        Tuple<PackageResult, byte[]> ReadFunctionList();

        /// <summary>
        /// 读取视源信息
        /// </summary>
        PackageReadResult ReadVideoSourceFormat();

        /// <summary>
        /// 解析NCP箱体内部编码
        /// </summary>
        PackageReadResult ReadNCPCabinetType(AbstractEquipment abstractEquipment);

        /// <summary>
        /// 读取NCP低亮度均匀性数据
        /// </summary>
        PackageReadResult ReadLow_Effect();

        /// <summary>
        /// 解析接收卡参数，支持设置亮度系数
        /// </summary>
        PackageReadResult ReadReceiverCardParam(AbstractEquipment abstractEquipment);

        /// <summary>
        /// 解析接收卡参数，支持设置亮度系数
        /// </summary>
        PackageReadResult ReadReceiverCardParam(string fileName, Common.Public.Enums.ImportFileType type, AbstractEquipment abstractEquipment = null);

        /// <summary>
        /// Parses receiver-card parameters from bytes already held in memory, without reading a
        /// device or an imported file.
        /// </summary>
        PackageReadResult ReadReceiverCardParam(byte[] bin);

        /// <summary>
        /// 获取帧频
        /// </summary>
        double GetDeviceFrameRate();

        #region 色彩管理参数
        /// <summary>
        ///  读取程序版本信息
        /// </summary>
        bool ReadProgramVerInfo(  MxControllerEquipment equip);


        /// <summary>
        ///  取主程序版本
        /// </summary>
        bool ReadProgramMainVerInfo(MxControllerEquipment equip, out ProgramVerInfo info);

        #endregion

    }
}

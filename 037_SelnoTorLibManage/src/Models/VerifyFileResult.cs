using System.Windows.Forms;

namespace SelnoTor.LibManage.Models
{
    /// <summary>
    /// Only the first two values are explicit; the rest count on from 1, so MissConfigFile is 2 and
    /// InvalidImagePackage is 8. Inserting a member shifts every later value.
    /// </summary>
    public enum VerifyResult:int
    {
        //磁盘空间不足
        DiskSpaceError = 0,
        //非压缩格式
        NotZipFormat = 1,
        //缺少配置文件
        MissConfigFile,
        //配置文件无法解析
        ConfigCannotDeserialize,
        //未包含逻辑文件
        NotFoundLogicFile,
        //未包含物理文件
        NotFoundPhysicalFile,
        //错误的包路径
        InvalidPackagePath,
        //解包失败
        UnpackFailed,
        //错误的图片包 校验图片包失败
        InvalidImagePackage
    }

    /// <summary>
    /// Unknown is 0, so a default-initialized value reads as Unknown.
    /// </summary>
    public enum ProgramFileEnum
    {
        /// <summary>
        /// 未知格式
        /// </summary>
        Unknown = 0,        
        /// <summary>
        /// Image文件
        /// </summary>
        Image,
        /// <summary>
        /// Ini文件
        /// </summary>
        Ini,
        /// <summary>
        /// ZIP文件
        /// </summary>
        Zip,
        /// <summary>
        /// 配置文件
        /// </summary>
        Config_Xml,
        /// <summary>
        /// fpga文件
        /// </summary>
        FPGA_Dat,
        /// <summary>
        /// mcu文件
        /// </summary>
        MCU_Dat,
        /// <summary>
        /// 背光调节文件
        /// </summary>
        MCU_NDA_Dat,
        /// <summary>
        /// 文字显示DAT文件
        /// </summary>
        FONT_Dat,
        /// <summary>
        /// 表格DAT文件
        /// </summary>
        TABLE_Dat,
        /// <summary>
        /// 算法
        /// </summary>
        FUNCTION_Dat
    }
}

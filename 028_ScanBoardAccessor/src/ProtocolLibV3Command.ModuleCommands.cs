using Nova.DMLayer.Object.ModuleFlash;
using ProtocalLibComomon;

namespace ScanBoardAccessor
{
    /// <summary>
    /// The module commands of IParamCommand. The restart is the card's 0x01000012 command, written
    /// as the smart setting writes it (one zero byte, 5 s wait). No code of the program names a
    /// register for the module program, the module serial numbers, the module ID, the flash
    /// write-back or its solidify, nor for the preview image: those answer notSupport and send
    /// nothing.
    /// </summary>
    public partial class ProtocolLibV3Command
    {
        /// <summary>
        /// 发送程序到模组
        /// </summary>
        public PackageResult SendModuleProgram(string fileName)
        {
            return PackageResult.notSupport;
        }

        /// <summary>
        /// 发送重新启动指令给模组或扫描板
        /// </summary>
        public PackageResult SendRestart()
        {
            return SendPackage(GetPackage(new byte[1], 0x01000012, 5000, 0, 0, 0), true);
        }

        /// <summary>
        /// 刷新预览图像
        /// </summary>
        public PackageResult SendPreImage(byte[] imageBytes)
        {
            return PackageResult.notSupport;
        }

        /// <summary>
        /// 一键设置一键数据
        /// </summary>
        public PackageResult SendModuleSeq(string[,] arraySN)
        {
            return PackageResult.notSupport;
        }

        /// <summary>
        /// 一键写入发送ID
        /// </summary>
        public PackageResult SendModuleID(FlashMessageInfo messageInfo)
        {
            return PackageResult.notSupport;
        }

        /// <summary>
        /// 将字库写回Flash
        /// </summary>
        public PackageResult SendFlashCheck()
        {
            return PackageResult.notSupport;
        }

        /// <summary>
        /// 固化FlashID信息
        /// </summary>
        public PackageResult SendModuleIDSolid()
        {
            return PackageResult.notSupport;
        }
    }
}

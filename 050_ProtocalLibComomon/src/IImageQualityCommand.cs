using Common.ImageQuality.Enum;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using TBSGamma;

namespace ProtocalLibComomon
{
    public interface IImageQualityCommand
    {
        /// <summary>
        /// Copies from SourceEquipment to the listed equipments, or broadcasts when isBroadCast is
        /// set.
        /// </summary>
        bool TestData(AbstractEquipment SourceEquipment, List<AbstractEquipment> equipments, bool isBroadCast);

        /// <summary>
        /// Reads 2048 bytes unless packageLength says otherwise. Check the bool before using the
        /// array.
        /// </summary>
        Tuple<bool, byte[]> ReadScanBoardCapabilityParamData(AbstractEquipment equipment, int packageLength = 2048);

        /// <summary>
        /// The CBB read defaults to 1024 bytes, half the capability read.
        /// </summary>
        Tuple<bool, byte[]> ReadScanBoardCBBParamData(AbstractEquipment equipment, int packageLength = 1024);

        /// <summary>
        /// 设置全局亮度
        /// </summary>
        /// <returns></returns>
        PackageResult SetGlobalBrightness(uint globalBrightness, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置RGB亮度
        /// </summary>
        /// <returns></returns>
        PackageResult SetRGBBrightness(Tuple<uint, uint, uint> RGBBrightness, List<AbstractEquipment> equipments = null, bool isBroadCast = false);


        /// <summary>
        /// 设置亮色度校正使能
        /// </summary>
        /// <returns></returns>
        PackageResult SetColorAdjustEnable(byte data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);


        /// <summary>
        /// 获取亮色度校正使能状态
        /// </summary>
        /// <returns></returns>
        Tuple<bool, byte[]> GetColorAdjustEnable(AbstractEquipment equipments = null);
        
        /// <summary>
        /// 获取屏温校正开关
        /// </summary>
        /// <returns></returns>
        Tuple<bool, byte[]> GetThermaCalEn(AbstractEquipment equipments = null);

        /// <summary>
        /// 设置校正开关
        /// </summary>
        /// <returns></returns>
        PackageResult SetCorrectionSwitch(byte data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置校正开关
        /// </summary>
        /// <returns></returns>
        PackageResult SetCorrectionSwitch(byte[] data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置自检模式
        /// </summary>
        /// <returns></returns>
        PackageResult SetSelfTestMode(byte data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置自检模式（DZZB）
        /// </summary>
        /// <returns></returns>
        PackageResult SetSelfTestModeSingle(byte data, bool isisPublicDevice = false, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置指定的单色画面
        /// </summary>
        /// <returns></returns>
        PackageResult SetSpecifyColorFrame(LEDColorType colorType, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置指定的单色画面（DZZB）
        /// </summary>
        /// <returns></returns>
        PackageResult SetSpecifyColorFrameSigle(LEDColorType colorType, bool isisPublicDevice = false, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// Raw-bytes form of SetSpecifyColorFrame. The LEDColorType overload is the typed form, and
        /// the two never clash on overload resolution.
        /// </summary>
        PackageResult SetSpecifyColorFrame(byte[] data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 上载色域系数
        /// </summary>
        /// <returns></returns>
        PackageResult UpLoadColorGamutCoefficient(byte[] data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 读取色域系数
        /// </summary>
        /// <returns></returns>
        Tuple<bool, byte[]> ReadColorGamutCoefficient(AbstractEquipment equipment);

        /// <summary>
        /// 上载亮色度校正系数
        /// </summary>
        /// <returns></returns>
        PackageResult UpLoadColorAdjustCoefficient(bool isEnable, short[] data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 发送色域选择序号
        /// </summary>
        /// <returns></returns>
        PackageResult SendColorGamutIndex(int index, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 读取色域选择序号
        /// </summary>
        /// <returns></returns>
        Tuple<bool, byte[]> ReadColorGamutIndex();

        PackageResult SetGrayCoefficientEN(byte data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// Byte form of the XBit enable. The next overload takes a bool, and an int constant
        /// argument binds here, not to it.
        /// </summary>
        PackageResult SetScannerXBitEN(byte data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        PackageResult SetScannerXBitEN(bool isOpen, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// Returns the command result and the enable state. Check the PackageResult before trusting
        /// the bool. The next overload names the equipment to read.
        /// </summary>
        Tuple<PackageResult, bool> GetScannerXBitEN();

        Tuple<PackageResult, bool> GetScannerXBitEN(AbstractEquipment equipments);

        /// <summary>
        /// Has no equipment parameter, unlike the second GetScannerXBitEN overload.
        /// </summary>
        Tuple<PackageResult, bool> GetGrayCoefficientEN();

        /// <summary>
        /// 读取16比特伽玛表
        /// </summary>
        /// <returns></returns>
        Tuple<bool, byte[], byte[], byte[]> Read16BitGammaTable(AbstractEquipment equipment);

        /// <summary>
        /// 设置16比特伽玛表
        /// </summary>
        /// <returns></returns>
        PackageResult Set16BitGammaTable(Tuple<byte[], byte[], byte[]> gammaTable, LEDColorType lEDColorType = LEDColorType.ALL, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 读取18比特伽玛表
        /// </summary>
        /// <returns></returns>
        Tuple<bool, byte[], byte[], byte[], byte[], byte[], byte[]> Read18BitGammaTable(AbstractEquipment equipment);

        /// <summary>
        /// 设置18比特伽玛表
        /// </summary>
        /// <returns></returns>
        PackageResult Set18BitGammaTable(Tuple<byte[], byte[], byte[], byte[], byte[], byte[]> gammaTable, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 读取24比特伽玛表
        /// </summary>
        /// <returns></returns>
        Tuple<PackageResult, GammaSource, uint, byte[]> Read24BitGammaTable(AbstractEquipment equipment);
        /// <summary>
        /// 设置24bit伽玛表
        /// </summary>
        /// <param name="package"></param>
        /// <param name="equipments"></param>
        /// <param name="isBroadCast"></param>
        /// <returns></returns>
        PackageResult Set24BitGammaTable(IPackage package, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置灰度系数位深(100)
        /// </summary>
        /// <returns></returns>
        PackageResult SetGrayDepth(byte data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 上载灰度系数101-103
        /// </summary>
        /// <returns></returns>
        PackageResult UpLoadGrayCoefficient(Tuple<byte[], byte[], byte[]> data, ImageLink imageLink, List<AbstractEquipment> equipments = null, bool isBroadCast = false, uint Addr37 = 0);

        /// <summary>
        /// 上载灰度亮度校正系数
        /// </summary>
        /// <returns></returns>
        PackageResult UpLoadGrayMagnitude(byte[] data, ImageLink imageLink, List<AbstractEquipment> equipments = null, bool isBroadCast = false, uint Addr37 = 0);

        /// <summary>
        /// 板级灰度亮度校正系数
        /// </summary>
        /// <returns></returns>
        PackageResult UpLoadGrayMagnitudeCBB(byte[] data, ImageLink imageLink, List<AbstractEquipment> equipments = null, bool isBroadCast = false, uint Addr37 = 0);

        /// <summary>
        /// 读取扫描板软件空间
        /// </summary>
        /// <returns></returns>
        Tuple<bool, byte[]> ReadScanSoftWareSpace(AbstractEquipment equipment);

        /// <summary>
        /// 发送数据至扫描板软件空间
        /// </summary>
        /// <returns></returns>
        PackageResult SendDataToScanSoftWareSpace(byte[] data, List<AbstractEquipment> equipments = null, bool isBroadCast = false, string Addr = null);

        /// <summary>
        /// 发送二进制数据
        /// </summary>
        /// <returns></returns>
        PackageResult SendBinData(byte[] data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// ABL开关
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult SetABLSwitch(bool data);

        /// <summary>
        /// 初始模组开关
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult SetItmoSwitch(bool data);

        /// <summary>
        /// 设置EDE开关
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult SetEdeSwitch(bool data);

        /// <summary>
        /// 发送亮度增益
        /// </summary>
        /// <param name="brightGain">0.0~4.0</param>
        /// <returns></returns>
        PackageResult SetBrightnessGain(double brightGain);

        /// <summary>
        /// 发送EDE增益
        /// </summary>
        /// <param name="data">0~255</param>
        /// <returns></returns>
        PackageResult SetEdeGain(int data);

        /// <summary>
        /// 发送ABL测量
        /// </summary>
        /// <param name="data">1对应1.25，每加1对应增加0.25</param>
        /// <returns></returns>
        PackageResult SetABLMeasure(int measure);

        /// <summary>
        /// 发送ABL系数
        /// </summary>
        /// <returns></returns>
        PackageResult SetABLCoef(int maxLum, int peakLum = 255);

        /// <summary>
        /// 设置峰值亮度
        /// </summary>
        /// <param name="peakBrightness"></param>
        /// <returns></returns>
        PackageResult SetBrightness(int peakBrightness, int maxBrightness);

        /// <summary>
        /// 设置固定帧率
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult SetFrameData(float data);

        /// <summary>
        /// 灰度采集点显
        /// </summary>
        /// <param name="grayValue"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult GrayCollectionHitScreen(LEDColorType lEDColorType, int grayValue, List<AbstractEquipment> equipments = null, bool isBroadCast = false);


        /// <summary>
        /// 色温采集点显
        /// </summary>
        /// <param name="grayValue"></param>
        /// <returns></returns>
        PackageResult ColorTemptureCollectionHitScreen(uint grayValue, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 亮度采集点显
        /// </summary>
        /// <param name="grayValue"></param>
        /// <returns></returns>
        PackageResult PowerCollectionHitScreen(LEDColorType lEDColorType, uint grayValue, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 校正开关
        /// </summary>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        PackageResult SetCorrectionSwitch(bool isOpen, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 获取校正开关
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        Tuple<bool, byte[]> GetCorrectionSwitch(AbstractEquipment equipment);

        /// <summary>
        /// 获取依赖强度配置1（此处为4.3g的温度触发阙值）
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        Tuple<bool, byte[]> GetLightSwitch(AbstractEquipment equipment);

        /// <summary>
        /// 灰度校正点显
        /// </summary>
        /// <param name="isOpen"></param>
        /// <param name="is24BitImageLink">0为16bit,1为24bit</param>
        /// <returns></returns>
        PackageResult SetFineGrayHitScreenSwitch(bool isOpen, bool is24BitImageLink, bool isGrayCollet, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 点显-设置采集参数
        /// </summary>
        /// <param name="data">80+79=159字节</param>
        /// <returns></returns>
        PackageResult ColorAssessHitScreen(byte[] data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置校正方式
        /// </summary>
        /// <param name="data"></param>
        /// <param name="listEquipment"></param>
        /// <param name="isBroadCast"></param>
        /// <returns></returns>
        PackageResult SetCorrectionMode(byte[] data);

        /// <summary>
        /// 设置校正强制模式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult SetCalibrationForceMode(byte[] data);

        /// <param name="videoSource">27H,模组源24bit，RGB</param>
        /// <param name="Color">137H,正常是0x01,逐位是0x00</param>
        /// <returns></returns>
        Tuple<PackageResult, byte[]> Get24bitGammaTable(int videoSource, int Color = 0x01 , bool isOpen = false);

        /// <summary>
        /// 扫描板16bit灰度lut
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="is24BitImageLink"></param>
        /// <returns></returns>
        Tuple<bool, byte[]> ReadScanBoardGrayGamma(AbstractEquipment equipment, bool is24BitImageLink, int color = 1);

        /// <summary>
        /// 读取扫描板色温Gamma
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="is24BitLink"></param>
        /// <returns></returns>
        Tuple<bool, byte[]> ReadScanBoardColorTempretureGamma(AbstractEquipment equipment, bool is24BitLink);

        /// <summary>
        /// 设置18bit伽玛表生效
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult Set18bitSwitc(byte[] data);

        /// <summary>
        /// 读取24bitLut表生效
        /// </summary>
        /// <returns></returns>
        Tuple<PackageResult, bool> Read18bitSwitc();

        /// <summary>
        /// 上载灰阶跳级标志（105、106）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Addr37"></param>
        /// <returns></returns>
        PackageResult UploadSkipGray(byte[] data, uint Addr37);

        /// <summary>
        /// 发送灰度系数生效命令
        /// </summary>
        /// <param name="equipments"></param>
        /// <param name="isBroadCast"></param>
        /// <returns></returns>
        PackageResult Set8bitGammaTableApply(List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 返回bin格式数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        byte[] GetBinFileBytes(byte[] data);

        /// <summary>
        /// 发送数据到任意地址
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="length"></param>
        /// <param name="equipment"></param>
        /// <returns></returns>
        Tuple<bool, byte[]> ReadCommonData(uint addr, int length, AbstractEquipment equipment);

        /// <summary>
        /// 发送数据到任意地址
        /// </summary>
        /// <param name="data"></param>
        /// <param name="addr"></param>
        /// <param name="equipments"></param>
        /// <param name="isBroadCast"></param>
        /// <returns></returns>
        PackageResult SetCommonData(byte[] data, uint addr, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置灰度X位开关，可级联（9高位，8低位）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="equipments"></param>
        /// <param name="isBroadCast"></param>
        /// <returns></returns>
        PackageResult SetXBitGrayDepth(byte data, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 设置串行链路高低比特
        /// </summary>
        /// <param name="isOpen"></param>
        /// <param name="is24Bit"></param>
        /// <param name="isSend1d8">是否发送18.8位数据</param>
        /// <param name="grayExtend"></param>
        /// <param name="equipments"></param>
        /// <param name="isBroadCast"></param>
        /// <returns></returns>
        PackageResult SetScanner24BitEN(bool isOpen, bool is24Bit, bool isSend1d8, int grayExtend, List<AbstractEquipment> equipments = null, bool isBroadCast = false);

        /// <summary>
        /// 强制输出指定灰度值
        /// </summary>
        /// <param name="lEDColorType"></param>
        /// <param name="grayValue"></param>
        /// <param name="equipments"></param>
        /// <param name="isBroadCast"></param>
        /// <returns></returns>
        PackageResult ForceToScreen(LEDColorType lEDColorType, int grayValue, List<AbstractEquipment> equipments = null, bool isBroadCast = false);
        /// <summary>
        /// 上传8x3维查找表(380和381)
        /// </summary>
        /// <param name="data"></param>
        /// <param name="equipments"></param>
        /// <param name="isBroadCast"></param>
        /// <returns></returns>
        PackageResult UpLoadGray24BitPwmLut(Tuple<byte[], byte[], byte[]> data, byte[] quantilize_Model, List<AbstractEquipment> equipments = null, bool isBroadCast = false, uint Addr37 = 0);

        /// <summary>
        /// mgip开关
        /// </summary>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        PackageResult SetMGIPSwitch(bool isOpen);
    }
}

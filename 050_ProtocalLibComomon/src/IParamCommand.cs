using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ModuleFlash;
using Nova.DMLayer.Object.ScanBoard;
using SI.ControllerMode.Equipment;
using System.Collections.Generic;

namespace ProtocalLibComomon
{
    /// <summary>
    /// Parameter commands. A call that passes only the leading arguments binds to the overload with
    /// no optional parameters, as in SendTestFrame(x), SendNomalTestFrame(), SendBlackTestFrame(b),
    /// SendLockTestFrame(b) and SendNomalBright(p). SendBlackTestFrame(b, null) fits both the
    /// AbstractEquipment and the List overloads and will not compile until the null is cast.
    /// SetSmartMode() and SetSmartMode(SmartSetMode) are separate commands. GetSleepOrPollingTime
    /// follows count × (rows × columns × coefficient + base); its second term defaults to mul2 0,
    /// plus2 0, ex2 1 and delay2 0. SendGroupMapping maps each int key to a flag and defaults
    /// isClose to true.
    /// </summary>
    public interface IParamCommand
    {
        /// <summary>
        /// 发送固定值（演示模式）
        /// </summary>
        void SendFixVlaue(float data);

        /// <summary>
        /// 发送普通亮度
        /// </summary>
        /// <param name="brightPercent">亮度百分比</param>
        /// <returns>PackageResult</returns>
        PackageResult SendNomalBright(float brightPercent,bool isSendData=true);

        /// <summary>
        /// 补充 可以指定设备发送亮度数据
        /// </summary>
        /// <param name="brightPercent"></param>
        /// <param name="listEquip"></param>
        /// <returns></returns>
        PackageResult SendNomalBright(float brightPercent, List<AbstractEquipment>listEquip,bool isSendData =  true);
        /// <summary>
        /// 发送扫描板
        /// </summary>
        /// <param name="isSmart">智能设置 缺省false</param>
        /// <returns></returns>
        PackageResult SendScanBord(bool isNCP = false, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false,bool isSend=true);

        /// <summary>
        /// Shares SendScanBord's target defaults: isNCP off, public device on, no list, no
        /// broadcast.
        /// </summary>
        PackageResult SetMutiModeData(bool isNCP = false, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false);

        /// <summary>
        /// 发送扫描板频率数据
        /// </summary>
        /// <returns></returns>
        PackageResult SendFrequencyData(bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false);

        /// <summary>
        /// 发送伽玛值
        /// </summary>
        /// <param name="gammaValue"></param>
        /// <returns>PackageResult</returns>
        PackageResult SendGamma(double gammaValue, bool inCabinet);
        /// <summary>
        /// 发送用户定制伽玛值
        /// </summary>
        /// <param name="gammaValue"></param>
        /// <returns>PackageResult</returns>
        PackageResult SendCustomGamma(int[] gammaValue);

        /// <summary>
        /// 发送测试帧
        /// </summary>
        /// <param name="testValue">测试帧类型</param>
        /// <returns>返回PackageResult.success表示成功</returns>
        PackageResult SendTestFrame(byte testValue);

        /// <summary>
        /// 发送白屏（演示模式）
        /// </summary>
        /// <param name="testValue"></param>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        /// <returns></returns>
        PackageResult SendTestFrame(byte testValue, List<AbstractEquipment> listEquip=null, bool isBroad=false);

        /// <summary>
        /// 发送平常测试帧
        /// </summary>
        /// <returns></returns>
        PackageResult SendNomalTestFrame();
        /// <summary>
        /// 发送平常测试帧（演示模式）
        /// </summary>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        /// <returns></returns>
        PackageResult SendNomalTestFrame(List<AbstractEquipment> listEquip = null, bool isBroad = false);
        /// <summary>
        /// 发送黑帧 (演示模式)
        /// </summary>
        /// <param name="isBlack"></param>
        /// <returns></returns>
        PackageResult SendBlackTestFrame(bool isBlack);
        /// <summary>
        /// 发送黑帧 (演示模式)
        /// </summary>
        /// <param name="isBlack"></param>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        /// <returns></returns>
        PackageResult SendBlackTestFrame(bool isBlack,AbstractEquipment Equip=null, bool isBroad = false);
        /// <summary>
        /// 发送锁灰帧(演示模式)
        /// </summary>
        /// <param name="isLock"></param>
        /// <returns></returns>
        PackageResult SendLockTestFrame(bool isLock);

        /// <summary>
        /// 激光屏发送黑场（演示模式）
        /// </summary>
        /// <param name="isBlack"></param>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        /// <returns></returns>
        PackageResult SendBlackTestFrame(bool isBlack, List<AbstractEquipment> listEquip, bool isBroad = false);

        /// <summary>
        /// 激光屏发送锁灰（演示模式）
        /// </summary>
        /// <param name="isLock"></param>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        /// <returns></returns>
        PackageResult SendLockTestFrame(bool isLock, List<AbstractEquipment> listEquip, bool isBroad = false);

        #region Thermal Camera

        /// <summary>
        /// 智能画点
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult SendSmartDrawPoint(byte[] data);

        /// <summary>
        /// 发送频率
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult SendFrequency(int frequency);

        #endregion
        /// <summary>
        /// 发送显示刷新指令
        /// </summary>
        /// <returns></returns>
        PackageResult UpdateState();

        /// <summary>
        /// 发送扫描板数据
        /// </summary>
        /// <returns></returns>
        PackageResult SolidParam(bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, byte[] data = null);

        /// <summary>
        /// Sends the raw bytes to the chip register at offset.
        /// </summary>
        PackageResult SendChipRegisterData(byte[] data, uint offset);

        PackageResult SendFailEliminationEn(byte[] data);

        PackageResult SendSmartColorEn(byte[] data, uint tag);

        PackageResult SendFailEliminationCommand(byte[] data);

        /// <summary>
        /// 获取固化等待时间
        /// </summary>
        /// <returns></returns>
        int GetSolidTime(ReceiverCard card);

        /// <summary>
        /// 获取校正固化等待时间
        /// </summary>
        /// <returns></returns>
        int GetCalibrationSolidTime(ReceiverCard card);

        /// <summary>
        /// 获取校正固化超时时间
        /// </summary>
        /// <returns></returns>
        int GetCalibrationSolidOverTime(ReceiverCard card);


        /// <summary>
        /// 发送寄存器复位命令
        /// </summary>
        /// <returns></returns>
        PackageResult SendRegisterResetCommand(byte[] data);

        /// <summary>
        /// 发送计时清零开关
        /// </summary>
        /// <returns></returns>
        PackageResult SendTimeReset(byte[] data);

        /// <summary>
        /// 发送OE计数开启开关
        /// </summary>
        /// <returns></returns>
        PackageResult SendStartCount(byte[] data);


        /// <summary>
        /// 发送程序到模组
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        PackageResult SendModuleProgram(string fileName);

        /// <summary>
        /// 发送重新启动指令给模组或扫描板
        /// </summary>
        /// <returns></returns>
        PackageResult SendRestart();

        /// <summary>
        /// 刷新预览图像
        /// </summary>
        /// <param name="btmp"></param>
        /// <returns></returns>
        PackageResult SendPreImage(byte[] imageBytes);

        /// <summary>
        /// 一键设置一键数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PackageResult SendModuleSeq(string[,] arraySN);


        /// <summary>
        /// 一键写入发送ID
        /// </summary>
        /// <returns></returns>
        PackageResult SendModuleID(FlashMessageInfo messageInfo);

        /// <summary>
        /// 将字库写回Flash
        /// </summary>
        /// <returns></returns>
        PackageResult SendFlashCheck();

        /// <summary>
        /// 固化FlashID信息
        /// </summary>
        /// <returns></returns>
        PackageResult SendModuleIDSolid();

        /// <summary>
        /// 智能设置发送扫描板参数
        /// </summary>
        /// <param name="isSmart">是否智能</param>
        /// <returns></returns>
        PackageResult SendScanBordSmartParam(bool isSmart, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, bool isNCP = false, bool isChannel = false);

        PackageResult SetOEPority(ModuleOEPolarityType OEPority);

        PackageResult SetSmartMode(SmartSetMode smartMode);

        PackageResult SetKillMode(KillMode killMode);

        PackageResult SetSerialRGBCode(byte data);

        PackageResult SetConcurrentRGBCode(byte data);

        PackageResult SetScancbbRGBCode(byte data);

        PackageResult SetDataGroupInModule(byte dataGroup);


        //将扫描板中的FLASH数据重新加载到FPGA和DLINK芯片中
        PackageResult ReloadScanParamFromSpiFlash();

        //设置模组分组的顺序
        PackageResult SetDataGroupSequenceInModule(byte[] dataGroupSequence);

        //设置模组每个分组的OE行数（分组行数控制方式）
        PackageResult SetRowsCtrlByDataGroupInModule(byte[] rowsCtrlByDataGroup);

        //设置每个分组在模组显示数据中的起始OE行（分组起始行）
        PackageResult SetStartPositionOfDataGroupInModule(byte[] startPositionOfDataGroup);

        //设置模组的显示数据方式
        PackageResult SeModuleDataDirectionType(ModuleDataDirectionType dataDirectionType);

        //设置模组的点表
        PackageResult SetModulePointTable(byte[] data);

        /// <summary>
        /// 发送扫描板产生有效行控制命令
        /// </summary>
        /// <returns></returns>
        PackageResult SetSmartModeGenerateLineTable();


        /// <summary>
        /// 发送鉴屏前设置扫描板寄存器指令
        /// </summary>
        /// <returns></returns>
        PackageResult SendParamBeforeDistribute(bool isPublicD=true, List<AbstractEquipment> listEquip=null, bool isBroad=false);

        /// <summary>
        /// 按需拉通分组
        /// </summary>
        /// <param name="dataGroup"></param>
        void DataGroupControl(int dataGroup);

        /// <summary>
        /// 识别灯点表及其他测试通道信息
        /// </summary>
        /// <param name="ScanCount"></param>
        /// <param name="DataGroupNum"></param>
        /// <param name="lightPonitNum"></param>
        /// <returns></returns>
        PackageResult SendChannelInfoDrawPoint(int ScanCount, int DataGroupNum, int lightPonitNum);

        /// <summary>
        /// 进入等待智能灯点识别模式
        /// </summary>
        /// <returns></returns>
        PackageResult SetSmartMode();

        /// <summary>
        /// 设置灯点识别通道信息
        /// </summary>
        /// <returns></returns>
        PackageResult SetChannelInfoDrawPoint();

        /// <summary>
        /// 获取校正超时时间
        /// </summary>
        /// <returns></returns>
        int GetCalibrationCorrectTime(ReceiverCard card);

        /// <summary>
        /// 获取校正超时时间
        /// </summary>
        /// <returns></returns>
        int GetCalibrationCorrectOverTime(ReceiverCard card);

        /// <summary>
        /// 获取超时时间
        /// </summary>
        /// <returns></returns>
        /// 次数*（行数*列数*系数+基准时间）
        int GetSleepOrPollingTime(ReceiverCard card, uint maxWidth,uint maxHeight, int mul1, int plus1,int ex1,double delay1,int mul2 = 0, int plus2 = 0,int ex2=1,double delay2=0);

        /// 发送“一键设置”命令
        /// </summary>
        /// <returns>PackageResult</returns>
        PackageResult SendGroupMapping(Dictionary<int, bool> dic, bool isPublicD = true, AbstractEquipment equip = null, bool isBroad = false, bool isClose = true);
    }
}

/*
 * Builds V3 scan-board write packages and sends them to fixed register addresses: gamma tables,
 * chip registers, bad-point elimination flags, smart lighting and dark points, data-group settings
 * and power parameters. It also fetches screen and display information over HTTP for some
 * connection modes. It computes wait and timeout durations from a receiver card's width times
 * height. Most writes wrap the payload with GetPackage(data, address) and pass it to SendPackage,
 * while a few build a PackageRequestV3 and call the scan-board accessor directly.
 * Set18BitV2GammaTable sends the gray depth before the three gamma tables, and SendGrayDepth reads
 * the board's gray-depth bytes before it writes the value back.
 */
using Singleton;
using ProtocalLibComomon;
using ScanBoardAccessor.Opration;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer;
using SI.ControllerNetworkLayer.XCenter;
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdGenProtocolLib;
using Common.Log;
using Common.Params;
using ChipCommon.Interfaces;
using Nova.DMLayer.Object.ScanBoard;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        /// <summary>
        /// Set once, from SendScanBoardParameters.Instance.Accessor, when the instance is
        /// constructed. SendGrayDepth sends through this stored reference, while the other direct
        /// sends read SendScanBoardParameters.Instance.Accessor again at call time.
        /// </summary>
        public IDataAccessor dataAccessor = SendScanBoardParameters.Instance.Accessor;
        public List<PackageRequestV3> binPackAge = new List<PackageRequestV3>();
        public bool isSaveFile = false;
        public byte[] RGBdata = new byte[4];
        /// <summary>
        /// Keys are listed in ascending order, and each offset is 10240 above the one before it, so
        /// the n-th key (counting from 0) maps to n × 10240. For example, 60 is at position 5,
        /// giving 5 × 10240 = 51200.
        /// </summary>
        protected Dictionary<int, uint> FrequencyAddressOffsetMapping = new Dictionary<int, uint>
            {
                { 24, 0 },
                { 25, 10240 },
                { 30, 20480 },
                { 48, 30720 },
                { 50, 40960 },
                { 60, 51200 },
                { 72, 61440 },
                { 75, 71680 },
                { 100, 81920 },
                { 120, 92160 },
                { 144, 102400 },
                { 240, 112640 },
            };
        /// <summary>
        /// Fallback durations that the matching Get…Time methods return when the card is null, so
        /// no width or height is needed.
        /// </summary>
        public readonly int SolidTime = 2672;
        public readonly int CalibrationSolidTime = 2412;
        public readonly int CalibrationSolidOverTime = 13072;
        public readonly int FactoryAreaTheoryTime = 4200;
        public readonly int FactoryAreaOverTime = 11452;

        public ProtocolLibV3Command()
        {
        }

        /// <summary>
        /// 发送定标数据
        /// </summary>
        /// <returns></returns>
        public PackageResult SendCustomGamma(int[] gammaValue)
        {

            // Each value becomes two bytes, low byte first, and any bits above the lowest 16 are
            // dropped. For example, 0x1234 gives 0x34, 0x12, so a table of n values is 2n bytes
            // long. The table goes only to 0x05000000, the first of the three addresses that
            // Set18BitV2GammaTable writes.
            byte[] gammaTable = new byte[gammaValue.Length * 2];
            for (int j = 0; j < gammaValue.Length; j++)
            {
                for (int i = 0; i < 2; i++)
                {
                    gammaTable[j * 2 + i] = (byte)(gammaValue[j] >> (8 * i));
                }
            }

            LogHelper.WriteLog(new MsgInfo { Caption = "QZ>>下发gamma", Content = $"gamma：{0x05000000.ToString("X8")}>>>>{string.Join("-", gammaTable)}", ErrLevel = ErrLevel.Debug });

            return SendPackage(GetPackage(gammaTable, 0x05000000));
        }

        /// <summary>
        /// 发送芯片专有寄存器 20210818
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public PackageResult SendChipRegisterData(byte[] data, uint offset)
        {
            // The target address is the base 0x1B000000 plus the caller's offset. For example,
            // offset 0x10 writes at 0x1B000010. The same sum is logged and sent.
            LogHelper.WriteLog(new MsgInfo { Caption = "QZ>>芯片寄存器", Content = $"寄存器：{(0x1B000000u + offset).ToString("X8")}>>>>{string.Join("-", data)}", ErrLevel = ErrLevel.Debug });
            return SendPackage(GetPackage(data, 0x1B000000u + offset));
        }

        /// <summary>
        /// 发送去坏点标志位
        /// </summary>
        /// <returns></returns>
        public PackageResult SendFailEliminationEn(byte[] data)
        {
            // Logs the payload, then writes it to 0x020001A9. The caller's bytes are sent as
            // given.
            LogHelper.WriteLog(new MsgInfo { Caption = "QZ>>去坏点标志", Content = $"寄存器：{0x020001A9.ToString("X8")}>>>>{string.Join("-", data)}", ErrLevel = ErrLevel.Debug });
            return SendPackage(GetPackage(data, 0x020001A9));
        }

        /// <summary>
        /// MCU 初始  单色亮灭点  初始设置地址
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public PackageResult SendSmartDrawPoint(byte[] data)
        {
            // Writes to 0x02000189, the same register that SendChannelInfoDrawPoint and
            // SetChannelInfoDrawPoint use. It targets the public device with no equipment list and
            // no broadcast, and passes 200 as the last argument. Nothing is logged.
            return SendPackage(GetPackage(data, 0x02000189), true, null, false, 200);
        }

        /// <summary>
        /// 发送去坏点命令
        /// </summary>
        /// <param name="data">0表示关，1表示开</param>
        /// <returns></returns>
        public PackageResult SendFailEliminationCommand(byte[] data)
        {
            // Per the parameter doc, the payload switches the function off (0) or on (1). It is
            // logged and then written to 0x0100009E.
            LogHelper.WriteLog(new MsgInfo { Caption = "QZ>>去坏点指令", Content = $"寄存器：{0x0100009E.ToString("X8")}>>>>{string.Join("-", data)}", ErrLevel = ErrLevel.Debug });
            return SendPackage(GetPackage(data, 0x0100009E));
        }

        /// <summary>
        /// 发送三色智能校正使能
        /// </summary>
        /// <param name="data">地址为对应三色智能校正uint的地址</param>
        /// <param name="tag">地址为对应三色智能校正uint的地址</param>
        /// <returns></returns>
        public PackageResult SendSmartColorEn(byte[] data, uint tag)
        {
            // The register address comes entirely from the caller's tag, so the caller picks which
            // colour's enable register is written. The last argument here is 20 rather than the
            // 200 used by SendSmartDrawPoint.
            return SendPackage(GetPackage(data, tag), true, null, false, 20);
        }

        /// <summary>
        /// Writes the caller's bytes to 0x01000090 with SendPackage's default routing.
        /// </summary>
        public PackageResult SendRegisterResetCommand(byte[] data)
        {
            return SendPackage(GetPackage(data, 0x01000090));
        }

        /// <summary>
        /// Returns null for a null or empty ip, or when the selected equipment is a UServer. The
        /// log only shows whether ip was null, so an empty string logs false. XCenter equipment is
        /// served by XCenterService before the connection mode is checked. For XController, the
        /// result is a List&lt;XServerDisplayParams&gt; boxed as object. GCenter and every other
        /// mode return null.
        /// </summary>
        public object GetDisplayParamsOfTopologicalScreen(string ip)
        {
            if (string.IsNullOrEmpty(ip) || NormalSingleton<SelectedEquipmentManager>.Instance.IsUServer)
            {
                LogHelper.WriteLog(new MsgInfo { Content = $"GetScreenInfo ip is null-{ip == null}" });
                return null;
            }
            if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
            {
                return NormalSingleton<XCenterService>.Instance.GetXServerDisplayParams(ip);
            }

            switch (NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.XController:
                    string dispParamsUrl = "/api/v1/device/cabinet/displayparams";
                    return NormalSingleton<XxControllerCabinetController>.Instance.RequestGet<List<XServerDisplayParams>>(ip, dispParamsUrl);
                case EquipmentConnectionMode.GCenter:
                    break;
            }
            return null;
        }

        /// <summary>
        /// 获取屏体信息
        /// </summary>
        /// <returns>返回XServerScreenInfo对象</returns>
        public object GetScreenInfo(string ip)
        {
            // Has the same guard as GetDisplayParamsOfTopologicalScreen but no XCenter branch.
            // Only XController mode fetches anything, through XCenterAPI, and callers must cast
            // the object back to List<XServerScreenInfo>. All other modes return null.
            if (string.IsNullOrEmpty(ip) || NormalSingleton<SelectedEquipmentManager>.Instance.IsUServer)
            {
                LogHelper.WriteLog(new MsgInfo { Content = $"GetScreenInfo ip is null-{ip == null}" });
                return null;
            }
            switch (NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.XController:
                    string url = "/api/v1/screen/output";
                    return NormalSingleton<XCenterAPI>.Instance.RequestGet<List<XServerScreenInfo>>(ip, url);
                case EquipmentConnectionMode.GCenter:
                    break;
            }
            return null;
        }

        /// <summary>
        /// 根据接收卡参数获取固化时间
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public int GetSolidTime(ReceiverCard card)
        {
            if (card == null)
            {
                return SolidTime;
            }

            // Uses uint arithmetic, so each division truncates before the scaling. Example with
            // 256 × 256: 65536 × 16 = 1048576. 1048576 / 65535 = 16, and 16 × 380 = 6080. 1048576
            // / 255 = 4112, and 4112 × 1.1 = 4523. Then (6080 + 4523) / 4 = 2650.
            int time = ((int)(card.VarData.Width * card.VarData.Height * 16u / 65535u * 380u) + (int)(card.VarData.Width * card.VarData.Height * 16u / 255u * 1.1)) / 4;
            // Results below 1000 are raised to 1000, and results above 100000 are replaced by
            // 10000.
            if (time < 1000)
            {
                time = 1000;
            }
            if (time > 100000)
            {
                time = 10000;
            }
            return time;
        }

        /// <summary>
        /// The try block turns any exception, for example a card whose VarData is null, into a
        /// logged message and a result of 10000.
        /// </summary>
        public int GetCalibrationSolidTime(ReceiverCard card)
        {
            try
            {
                if (card == null)
                {
                    return CalibrationSolidTime;
                }

                // Adding 0xFFFF before dividing by 0x10000 pushes the gamma term close to the
                // rounded-up block count. Example with 256 × 256: (262144 + 65535) × 380 / 65536 ≈
                // 1899.99. The flash term is 262144 / 256 × 0.5 = 512. The total truncates to
                // 2411.
                float timeByGamma = (float)(card.VarData.Width * card.VarData.Height * 4u + 0xffff) * 380f / 0x10000;//时间乘以380是最大值，因为芯片厂提供的时间在那个温度的寄存器下是未知的，但当温度变得更高的时候，时间会变长
                float timeByFlash = (float)(card.VarData.Width * card.VarData.Height * 4u / 0x100) * 0.5F;

                int time = (int)(timeByGamma + timeByFlash);
                if (time < 1000)
                {
                    time = 1000;
                }
                // The upper limit here is 120000 rather than the 100000 used by GetSolidTime. A
                // larger result is replaced by 10000.
                if (time > 120000)
                {
                    time = 10000;
                }
                return time;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo { Content = "获取固化时间异常" + e.Message });
                return 10000;
            }

        }

        public int GetCalibrationSolidOverTime(ReceiverCard card)
        {
            try
            {
                if (card == null)
                {
                    return CalibrationSolidOverTime;
                }
                // Same shape as GetCalibrationSolidTime but with factors 2000 and 1.5. Example
                // with 256 × 256: about 9999.97 + 1536, which truncates to 11535. Results are kept
                // at 1000 or more, and anything above 100000 becomes 10000.
                float timeByGamma = (float)(card.VarData.Width * card.VarData.Height * 4u + 0xffff) * 2000f / 0x10000;

                float timeByFlash = (float)(card.VarData.Width * card.VarData.Height * 4u / 0x100) * 1.5F;

                int time = (int)(timeByGamma + timeByFlash);
                if (time < 1000)
                {
                    time = 1000;
                }
                if (time > 100000)
                {
                    time = 10000;
                }
                return time;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo { Content = "GetCalibrationSolidOverTime异常" + e.Message });
                return 10000;
            }
        }


        /// <summary>
        /// There is no try block here, so a card whose VarData is null throws to the caller.
        /// </summary>
        public int GetFactoryAreaTheoryTime(ReceiverCard card)
        {
            if (card == null)
            {
                return FactoryAreaTheoryTime;
            }
            float timeByCmdRe = 2300;
            // Uses three bytes per pixel instead of four, on top of a fixed 2300. Example with 256
            // × 256: 2300 + (196608 + 65535) × 380 / 65536 ≈ 1519.99, plus 196608 / 256 / 2 = 384.
            // The total truncates to 4203.
            float timeBySetGamma = (float)(card.VarData.Width * card.VarData.Height * 3u + 0xffff) * 380f / 0x10000;
            float timeByFlash = (float)(card.VarData.Width * card.VarData.Height * 3u / 0x100) / 2;
            int time = (int)(timeByCmdRe + timeBySetGamma + timeByFlash);
            if (time < 1000)
            {
                time = 1000;
            }
            if (time > 120000)
            {
                time = 10000;
            }
            return time;
        }

        public int GetFactoryAreaOverTime(ReceiverCard card)
        {
            if (card == null)
            {
                return FactoryAreaOverTime;
            }
            float timeByCmdRe = 2300;
            // Same as GetFactoryAreaTheoryTime but with 2000 and 1.5. Example with 256 × 256: 2300
            // + about 7999.97 + 768 × 1.5 = 1152, which truncates to 11451. The upper cut here is
            // 100000.
            float timeBySetGamma = (float)(card.VarData.Width * card.VarData.Height * 3u + 0xffff) * 2000f / 0x10000;
            float timeByFlash = (float)(card.VarData.Width * card.VarData.Height * 3u / 0x100) * 1.5F;
            int time = (int)(timeByCmdRe + timeBySetGamma + timeByFlash);
            if (time < 1000)
            {
                time = 1000;
            }
            if (time > 100000)
            {
                time = 10000;
            }
            return time;
        }

        public PackageResult Set18BitV2GammaTable(ReceiverCard card, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000)
        {
            bool isFirstPlaceLow = card.ConstData.CapabilityParam.IsHighValid;
            uint maxGamma = card.ConstData.CapabilityParam.MaxGamma;
            int grayDepth = (int)card.ConstData.CapabilityParam.GrayDepth;

            // Padding is 16 minus the gray depth, capped at 2, and the depth is raised by 2,
            // capped at 16. Examples: depth 13 gives padding 2 and depth 15. Depth 14 gives
            // padding 2 and depth 16. Depth 15 gives padding 1 and depth 16.
            int padding = 16 - grayDepth > 2 ? 2 : 16 - grayDepth;
            grayDepth = (grayDepth + 2 > 16) ? 16 : grayDepth + 2;

            // The maximum gamma is shifted left by the same padding, so the table is generated for
            // the widened depth. The capability's IsHighValid is passed inverted to the generator.
            maxGamma <<= padding;
            var gammaTable = GammaOperate.Get18BitV2GammaTable(!isFirstPlaceLow, maxGamma, grayDepth,
                card.VarData.DisplayParam.GammaLumRatio).GammaTable;

            byte[] dataGammaTable = new byte[gammaTable.Length * 2];

            if (gammaTable != null)
            {
                for (int i = 0; i < gammaTable.Length; i++)
                {
                    // Each table entry is split little-endian into two bytes, so an entry of
                    // 0x0102 is stored as 0x02, 0x01.
                    dataGammaTable[i * 2] = (byte)(gammaTable[i]);
                    dataGammaTable[i * 2 + 1] = (byte)(gammaTable[i] >> 8);
                }
            }
            // Gray depth goes out before the table, and the same table then goes to three
            // addresses 0x200 apart. All four sends run, and their results are combined with
            // bitwise OR, so anything other than Success is returned.
            PackageResult result = SendPackage(GetPackage(new byte[] { (byte)grayDepth }, 0x02000025), isPublicDevice, listEquipment, isBroadcast);
            result |= SendPackage(GetPackage(dataGammaTable, 0x05000000), isPublicDevice, listEquipment, isBroadcast);
            result |= SendPackage(GetPackage(dataGammaTable, 0x05000200), isPublicDevice, listEquipment, isBroadcast);
            result |= SendPackage(GetPackage(dataGammaTable, 0x05000400), isPublicDevice, listEquipment, isBroadcast);
            return result;
        }

        /// <summary>
        /// Returns (true, bytes) only when every read succeeds with exactly the requested length. A
        /// null Data also counts as a failure, because null never equals the length. Any failed
        /// read returns (false, null).
        /// </summary>
        private Tuple<bool, byte[]> GetGrayDepth(bool isSendScanCBBParam)
        {
            if (isSendScanCBBParam == false)
            {
                // Without the CBB flag, both gray-depth bytes come from one 2-byte read at
                // 33554904.
                var graydeptharr = new PackageRequestV3();
                graydeptharr.Length = 2;
                graydeptharr.ScanboardAddr = 33554904;
                var readResult = SendScanBoardParameters.Instance.Accessor.ReadData(graydeptharr);
                if (readResult.State != PackageResult.Success || readResult.Data?.Length != graydeptharr.Length)
                {
                    return new Tuple<bool, byte[]>(false, null);
                }
                else
                {
                    return new Tuple<bool, byte[]>(true, readResult.Data);
                }
            }
            else
            {
                var graydeptharr = new PackageRequestV3();
                graydeptharr.Length = 1;
                // With the CBB flag, the bytes are read one at a time from two registers. The
                // result is ordered as [byte from 33557026, byte from 33556992], and the request
                // object is reused for the second read.
                graydeptharr.ScanboardAddr = 33557026;
                var readResult = SendScanBoardParameters.Instance.Accessor.ReadData(graydeptharr);
                if (readResult.State != PackageResult.Success || readResult.Data?.Length != graydeptharr.Length)
                {
                    return new Tuple<bool, byte[]>(false, null);
                }
                else
                {
                    byte graydepthbyte1 = readResult.Data[0];
                    graydeptharr.Length = 1;
                    graydeptharr.ScanboardAddr = 33556992;
                    readResult = SendScanBoardParameters.Instance.Accessor.ReadData(graydeptharr);
                    if (readResult.State != PackageResult.Success || readResult.Data?.Length != graydeptharr.Length)
                    {
                        return new Tuple<bool, byte[]>(false, null);
                    }
                    byte graydepthbyte2 = readResult.Data[0];
                    return new Tuple<bool, byte[]>(true, new byte[] { graydepthbyte1, graydepthbyte2 });
                }
            }
        }

        private void SendGrayDepth(bool isSendScanCBBParam, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // If the read fails, nothing is sent. Every write below goes to 0x02000025 through the
            // stored dataAccessor with polling off, and its result is discarded.
            var graydeptharr = GetGrayDepth(isSendScanCBBParam);
            if (graydeptharr.Item1)
            {
                // Uses the driver chip type of the first module in the card's cabinet construction
                // info, which requires at least one module info.
                var chipXbitInfo = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipXBitData((Nova.DMLayer.Common.ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                // The top bit of the second gray-depth byte is masked off, leaving a value from 0
                // to 127.
                byte DriverChipType = (byte)(graydeptharr.Item2[1] & 0x7F);
                // On the 18-bit V2 path, which needs chip X-bit data, the 18-bit switch and the
                // feature flag, the depth plus 2 is sent, capped at 16, and the method returns.
                // For example, 14 sends 16 and 10 sends 12.
                if (chipXbitInfo != null && Common.ImageQuality.CommonData.ON_OFF_State.Instance.Bit18Switch && Common.Params.ConstFunctionList.Instance.IsSupport18BitV2)
                {
                    dataAccessor.SendData(GetPackage(new byte[] { (byte)((DriverChipType + 2) > 16 ? 16 : (DriverChipType + 2)) }, 0x02000025), isPublicD, listEquip, isBroad, isPolling: false);
                    return;
                }
                // With X-bit enabled, 24-bit and MG20 links send the first gray-depth byte masked
                // to 7 bits, and other links send a fixed 18. Without X-bit, the masked second
                // byte is sent as is.
                if (Common.ImageQuality.CommonData.ON_OFF_State.Instance.IsXbitEN)
                {
                    bool is24bitLink = Common.ImageQuality.Helper.ImageEngineHelper.Is24bitLink();
                    bool isMG20bitLink = Common.ImageQuality.Helper.ImageEngineHelper.IsMG20Link();
                    if (is24bitLink || isMG20bitLink)
                        dataAccessor.SendData(GetPackage(new byte[] { (byte)(graydeptharr.Item2[0] & 0x7F) }, 0x02000025), isPublicD, listEquip, isBroad, isPolling: false);
                    else
                        dataAccessor.SendData(GetPackage(new byte[] { 18 }, 0x02000025), isPublicD, listEquip, isBroad, isPolling: false);
                }
                else
                    dataAccessor.SendData(GetPackage(new byte[] { DriverChipType }, 0x02000025), isPublicD, listEquip, isBroad, isPolling: false);
            }
        }

        private void OtherDataGroupSmartSrtting(bool isOpenDataGroup, byte[] dataGroup)
        {
            // Send results are only logged, never returned, so callers cannot detect a failed
            // write.
            PackageResult smartAdjust1;
            PackageResult smartAdjust2;
            MsgInfo opslog;
            if (isOpenDataGroup)//智能设置明显或者暗显其他组
            {
                // When opening, a null or empty group array sends nothing at all. Otherwise 0x05
                // is written to 0x020000B7, and then the group bytes go to 0x1C000000.
                if (dataGroup != null && dataGroup.Length > 0)
                {
                    smartAdjust1 = SendPackage(GetPackage(new byte[] { 0x05 }, 0x020000B7));
                    opslog = new MsgInfo();
                    opslog.Caption = "QZ>>智能设置其他组";
                    opslog.Content = $"其他组开：{0x020000B7.ToString("X8")}>>>>{string.Join("-",new byte[] { 0x05})}>>>>{smartAdjust1.ToString()}";
                    opslog.ErrLevel = ErrLevel.Debug;
                    LogHelper.WriteLog(opslog);
                    smartAdjust2 = SendPackage(GetPackage(dataGroup, 0x1C000000));
                    LogHelper.WriteLog(new MsgInfo { Caption = "QZ>>智能设置其他组", Content = $"其他组开：{0x1C000000.ToString("X8")}>>>>{string.Join("-", dataGroup)}>>>>{smartAdjust2.ToString()}", ErrLevel = ErrLevel.Debug });
                }
            }
            else//否则关闭该功能
            {
                // Closing writes a single zero byte to the same 0x020000B7 register and does not
                // touch 0x1C000000.
                smartAdjust1 = SendPackage(GetPackage(new byte[1], 0x020000B7));
                opslog = new MsgInfo();
                opslog.Caption = "QZ>>智能设置其他组";
                opslog.Content = $"其他组关：{0x020000B7.ToString("X8")}>>>>{string.Join("-", new byte[] { 0x00})}>>>>{smartAdjust1.ToString()}";
                opslog.ErrLevel = ErrLevel.Debug;
                LogHelper.WriteLog(opslog);
            }
        }

        /// <summary>
        /// 【智能设置】其他组设置亮灭点
        /// </summary>
        /// <param name="dataGroup">当使用 indexOfDataGrou 时，表示在数据集为 3 的时候，是否需要在 1 数据集的灭灯点</param>
        public void DataGroupControl(int dataGroup)
        {
            // A value of -1 leaves the board unchanged, and 0 switches the other-group setting
            // off. Any other value must be 1 to 15, because it is used as an index into a 16-byte
            // array. Other values throw IndexOutOfRangeException.
            if (dataGroup == -1)
            {
                return;
            }
            if (dataGroup == 0)
            {
                OtherDataGroupSmartSrtting(false, null);
            }
            else
            {
                // The array starts as the identity mapping 0 to 15. Byte 0 is then set to the
                // chosen group, and that group's own slot is set to 0. For example, 3 gives {3, 1,
                // 2, 0, 4, 5, …, 15}.
                var dateGroupData = new byte[16];
                for (int i = 0; i < dateGroupData.Length; i++)
                {
                    dateGroupData[i] = (byte)i;
                }
                dateGroupData[0] = (byte)dataGroup;
                dateGroupData[dataGroup] = 0;
                OtherDataGroupSmartSrtting(true, dateGroupData);
            }
        }

        /// <summary>
        /// 设置智能设置分组确定的亮灭点
        /// </summary>
        /// <param name="dic">key:行,value:true-关灭点，false-亮灭点</param>
        /// <param name="isPublicD"></param>
        /// <param name="equip"></param>
        /// <param name="isBroad"></param>
        /// <returns></returns>
        public PackageResult SendGroupMapping(Dictionary<int, bool> dic, bool isPublicD = true, AbstractEquipment equip = null, bool isBroad = false, bool isClose = true)
        {
            // An empty mapping is rejected with DataError before any connection check.
            if (dic == null || dic.Count == 0)
            {
                return PackageResult.DataError;
            }
            // Because && binds tighter than ||, this reads as (public with no selected equipment)
            // or (not public with no equipment given). Either case returns NoConnection.
            if (isPublicD && NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.Count == 0 || !isPublicD && equip == null)
            {
                return PackageResult.NoConnection;
            }
            PackageRequestV3 package = new PackageRequestV3();
            package.ScanboardAddr = 0x1C000180;
            // The table has one byte per row for rows 0 to 127, and keys outside that range are
            // ignored. With isClose, which is the default, all 128 bytes stay zero.
            var data = new byte[128];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = 0;
            }
            // When not closing, every row gets bit 0x80. Rows whose key maps to true also get
            // 0x05, giving 0x85, while false or missing rows stay 0x80.
            if (!isClose)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = (byte)(data[i] | 0x80);
                    if (dic.Keys.Contains(i))
                    {
                        if (dic[i] == true)
                        {
                            data[i] = (byte)(data[i] | 0x05);
                        }
                    }
                }
            }

            package.DataThree = data;
            // Only the first selected equipment is targeted on the public path, or the single
            // given equipment otherwise. The broadcast argument is passed as false.
            return SendScanBoardParameters.Instance.Accessor.SendData(package, isPublicD, isPublicD ? new List<AbstractEquipment> { NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList[0] } : new List<AbstractEquipment> { equip }, false, isPolling: false);
        }

        /// <summary>
        /// 根据参数返回动态显示固化时间
        /// </summary>
        /// <param name="card"></param>
        /// <param name="timeA">默认4的固: 高位不通算时间，低位通算时间时的 13696 -> delay1 = 380，新芯片 40936 -> delay1 = 380</param>
        /// <param name="timeb">默认256的固: 高低位都算时间的 32588 -> 2000 * 1.5 原来 1.5 是 256 是 0.5, 新芯片 13696 -> delay1 = 0, delay2 = 1.5, 40936 -> delay1 = 380, delay2 = 1.5</param>
        /// <returns></returns>
        public int GetDynamicSolidTime(ReceiverCard card, int timeA = 4, int timeb = 256, double timeC = 1.5)
        {
            // The uint width times height times the int timeA promotes to long, so the divisions
            // truncate as integers. Example with 256 × 256 and the defaults: 262144 / 65535 = 4,
            // and 4 × 380 = 1520. 262144 / 256 = 1024, and 1024 × 1.5 = 1536, for a total of 3056.
            // A null card or a timeb of 0 throws, because there is no try block.
            int time = (int)(card.VarData.Width * card.VarData.Height * timeA / 65535 * 380) + (int)(card.VarData.Width * card.VarData.Height * timeA / timeb * timeC);
            if (time < 1000)
            {
                time = 1000;
            }
            if (time > 100000)
            {
                time = 10000;
            }
            return time;
        }

        /// <summary>
        /// Uses exactly the formula and limits of GetCalibrationSolidTime. Only the null-card
        /// result differs: 10000 here instead of the CalibrationSolidTime constant.
        /// </summary>
        public int GetCalibrationCorrectTime(ReceiverCard card)
        {
            try
            {
                if (card == null)
                {
                    return 10000;
                }

                float timeByGamma = (float)(card.VarData.Width * card.VarData.Height * 4u + 0xffff) * 380f / 0x10000;//时间乘以380是最大值，因为芯片厂提供的时间在那个温度的寄存器下是未知的，但当温度变得更高的时候，时间会变长
                float timeByFlash = (float)(card.VarData.Width * card.VarData.Height * 4u / 0x100) * 0.5F;

                int time = (int)(timeByGamma + timeByFlash);
                if (time < 1000)
                {
                    time = 1000;
                }
                if (time > 120000)
                {
                    time = 10000;
                }
                return time;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo { Content = "获取固化时间异常" + e.Message });
                return 10000;
            }
        }

        public int GetCalibrationCorrectOverTime(ReceiverCard card)
        {
            if (card == null)
            {
                return 64000;
            }
            // Counts 65536-sized blocks of 16 bytes per pixel, rounded up, at 2000 each, with no
            // clamping. Example with 256 × 256: 1048576 / 65536 = 16 blocks, giving 32000. A null
            // card returns 64000.
            return (int)Math.Ceiling(card.VarData.Width * card.VarData.Height * 16u / 65536d) * 2000;
        }

        /// <summary>
        /// 查询或轮询的时间
        /// </summary>
        /// <param name="card"></param>
        /// <param name="maxWidth"></param>
        /// <param name="maxHeight"></param>
        /// <param name="mul1"></param>
        /// <param name="plus1"></param>
        /// <param name="ex1"></param>
        /// <param name="delay1"></param>
        /// <param name="mul2"></param>
        /// <param name="plus2"></param>
        /// <param name="ex2"></param>
        /// <param name="delay2"></param>
        /// <returns></returns>
        public int GetSleepOrPollingTime(ReceiverCard card, uint maxWidth, uint maxHeight, int mul1, int plus1, int ex1, double delay1, int mul2 = 0, int plus2 = 0, int ex2 = 1, double delay2 = 0)
        {
            try
            {
                uint width = 0;
                uint height = 0;
                // The maximum size is used only when there is no card and both maxima are
                // non-zero. A null card with a zero maximum throws inside the try block and
                // returns 10000.
                if (card == null && maxWidth != 0 && maxHeight != 0)
                {
                    width = maxWidth;
                    height = maxHeight;
                }
                else
                {
                    width = card.VarData.Width;
                    height = card.VarData.Height;
                }

                // Each term is (pixels × mul + plus) / ex × delay in double arithmetic. The second
                // term's defaults make it 0. Example with 256 × 256, mul1 4, plus1 65535, ex1
                // 65536 and delay1 380: about 1899.99, which truncates to 1899.
                double timeno2 = (width * height * mul1 + plus1) / (double)ex1 * delay1;
                double timeno1 = (width * height * mul2 + plus2) / (double)ex2 * delay2;

                // Unlike the other timing methods, this result is not clamped.
                int time = (int)(timeno2 + timeno1);

                return time;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo { Content = "获取固化时间异常" + e.Message });
                return 10000;
            }
        }

        private static readonly int conveyingGammaDataTime = 200;

        /// <summary>
        /// 芯片功率值信息
        /// </summary>
        /// <param name="chip"></param>
        /// <param name="isPublicD"></param>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        private void SendPowerCollectInfo(IChipCommon chip, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // Does nothing unless at least one of the dynamic engine V12, peak brightness or power
            // collection features is supported.
            if (!ConstFunctionList.Instance.IsSupportDynEngineV12 && !ConstFunctionList.Instance.IsSupportPeakBrightness && !ConstFunctionList.Instance.IsSupportPowerCollect)
            {
                return;
            }

            List<Tuple<string, Common.ImageQuality.CommonData.ModelCommonParam>> allModel = new List<Tuple<string, Common.ImageQuality.CommonData.ModelCommonParam>>();
            ImageQuiltyHelper.GetModelCommonParams(card, ref allModel);

            if (allModel is null || !allModel.Any())
            {
                return;
            }
            // Picks the model entry whose name matches the card's currently selected chip mode. If
            // none matches, or its parameters are null, nothing is sent.
            var mode = allModel.FirstOrDefault(x => x.Item1.ToString() == card.Modes[card.SelectChipModelIndex].ToString());
            if (mode?.Item2 != null)
            {
                List<double> floatList = new List<double>
                {
                    mode.Item2.SroucePower,
                    mode.Item2.GrayLevel0Power,
                    mode.Item2.GrayLevel200WPower,
                    mode.Item2.GrayLevel200WBright,
                    mode.Item2.GrayLevel200RPower,
                    mode.Item2.GrayLevel200GPower,
                    mode.Item2.GrayLevel200BPower
                };

                // Seven values, each 4 bytes, are laid out in list order: source power, gray-0
                // power, gray-200 white power, gray-200 white brightness, then the red, green and
                // blue power values.
                byte[] dataTable = new byte[7 * 4];
                int countIndex = 0;
                foreach (var item in floatList)
                {
                    var wordWidth = (float)item;
                    // Each value is stored as fixed point with 8 fraction bits, rounded up. For
                    // example, 1.5 × 256 = 384. BitConverter then writes it in the machine's byte
                    // order, which on little-endian hosts is 0x80, 0x01, 0x00, 0x00.
                    var intWidth = (int)Math.Ceiling(wordWidth * 256F);
                    var byteArry = BitConverter.GetBytes(intWidth);
                    Buffer.BlockCopy(byteArry, 0, dataTable, countIndex, 4);
                    countIndex += 4;
                }

                SendPackage(GetPackage(dataTable, 0x3D004000), isPublicD, listEquip, isBroad, 30000);
                LogHelper.WriteLog(new MsgInfo
                {
                    Content = $"发送功率参数:"
                    + $"model.Item2.SroucePower：{mode.Item2.SroucePower}，"
                    + $"model.Item2.GrayLevel200WPower：{mode.Item2.GrayLevel200WPower}，"
                    + $"model.Item2.GrayLevel200WBright：{mode.Item2.GrayLevel200WBright}，"
                    + $"model.Item2.GrayLevel200RPower：{mode.Item2.GrayLevel200RPower}，"
                    + $"model.Item2.GrayLevel200GPower：{mode.Item2.GrayLevel200GPower}，"
                    + $"model.Item2.GrayLevel200BPower：{mode.Item2.GrayLevel200BPower}"
                    ,
                    ErrLevel = ErrLevel.Info
                });

                // The enable register 0x06000386 gets 0x05 only when the six values other than
                // gray-0 power are all positive. Otherwise it gets 0, so a zero or missing
                // calibration value turns the function off.
                if (mode.Item2.SroucePower > 0 && mode.Item2.GrayLevel200WBright > 0 &&
                    mode.Item2.GrayLevel200WPower > 0 && mode.Item2.GrayLevel200RPower > 0 && mode.Item2.GrayLevel200GPower > 0 && mode.Item2.GrayLevel200BPower > 0)
                {
                    SendPackage(GetPackage(new byte[] { 0x05 }, 0x06000386), isPublicD, listEquip, isBroad, 30000);
                }
                else
                {
                    SendPackage(GetPackage(new byte[1] { 0x00 }, 0x06000386), isPublicD, listEquip, isBroad, 30000);
                }
            }
        }

        /// <summary>
        /// 发送智能亮灭点
        /// </summary>
        /// <param name="ScanCount"></param>
        /// <param name="DataGroupNum"></param>
        /// <param name="lightPonitNum"></param>
        /// <returns></returns>
        public PackageResult SendChannelInfoDrawPoint(int ScanCount, int DataGroupNum, int lightPonitNum)
        {
            var accessor = SendScanBoardParameters.Instance.Accessor;

            // The payload is the scan count's low byte, the light point count as a little-endian
            // 16-bit value (for example, 300 gives 0x2C, 0x01), and the data group's low byte.
            // 33554825 is 0x02000189, the register that SendSmartDrawPoint writes.
            return accessor.SendData(new PackageRequestV3()
            {
                DataThree = new byte[] { (byte)ScanCount, (byte)lightPonitNum, (byte)(lightPonitNum >> 8), (byte)DataGroupNum },
                ScanboardAddr = 33554825
            });
        }

        /// <summary>
        /// 下发智能扫描模式
        /// </summary>
        /// <returns></returns>
        public PackageResult SetSmartMode()
        {
            // Writes the single byte 0xF8 to 0x2000104 through the accessor directly, with an
            // AfterTimeout of 1000 on the request.
            var tmp = new PackageRequestV3 { DataThree = new byte[] { 0xF8 }, ScanboardAddr = 0x2000104, AfterTimeout = 1000 };
            return SendScanBoardParameters.Instance.Accessor.SendData(tmp);
        }

        /// <summary>
        /// 下发智能亮灯点
        /// </summary>
        /// <returns></returns>
        public PackageResult SetChannelInfoDrawPoint()
        {
            // Writes four zero bytes to the same 0x2000189 register that SendChannelInfoDrawPoint
            // fills, setting the scan count, light point count and data group all to zero.
            var tmp = new PackageRequestV3 { DataThree = new byte[4], ScanboardAddr = 0x2000189, AfterTimeout = 1000 };
            return SendScanBoardParameters.Instance.Accessor.SendData(tmp);
        }
    }
}

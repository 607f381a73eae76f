/*
 * Builds register packages for image-quality settings and sends them to the selected cards.
 * SetImageQuality20 finds the config entry for the card's current chip mode. Its flags, or global
 * switches, then decide which settings go out: a 22-bit gamma table with bit depth and
 * video-stream settings, grayscale correction, and 18-bit mode. The BP-extend and IC-special
 * helpers turn chip-supplied blocks into packages. Every write goes through GetPackage and then
 * SendPackage, which either queues the package into binPackAge while isSaveFile is set or sends it
 * through dataAccessor. UpdateState and UpdateGamma act on the selected-equipment list through
 * singletons.
 */
using Common.ImageQuality.Helper;
using Common.ImageQuality.CommonData;
using Common.Log;
using Newtonsoft.Json;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.ModuleFlash;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Common;
using Singleton;
using Nova.SILayer.CommunicationProtocol;
using Nova.SILayer.HardwareWrapper;
using SelnoTor.Bin;
using ProtocalLibComomon;
using ScanBoardAccessor.Opration;
using SI.ControllerMode.Equipment;
using SI.ControllerNetworkLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdGenProtocolLib;
using Common.SmartSetting;
using Common.Params;
using ChipCommon.Interfaces;
using Common.ConfigAPPSet;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {

        /// <summary>
        /// 各种伽马要求 22位V3大卡 18位
        /// 3/3.5 => 2K/K => 18bit
        /// 3 => 2.5K/G => 22bit
        /// 2.5 => 1K => 18bit
        /// 其你的其他状态都是1 2.2
        /// </summary>
        #region SetImageQuality2.0
        private void SetImageQuality20(bool isNCP, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, bool isMode = false) // hw01
        {
            // Parsed image-engine config for this card, keyed by mode objects; the next line
            // searches it by mode name.
            var jsonObj = ImageQuiltyHelper.GetConfigByJson(card);

            // Reads each key's ModeName through reflection and matches it against the mode at
            // SelectChipModelIndex; a key type without that property yields null and never
            // matches, and no match gives a default pair whose Value is null.
            KeyValuePair<CollectModelParent, ImageEngineCollectInfo> imageTemp = jsonObj.FirstOrDefault(x => x.Key.GetType().GetProperty("ModeName")?.GetValue(x.Key, null).ToString() == card.Modes[card.SelectChipModelIndex]);

            //旧方式
            List<Tuple<string, ModelCommonParam>> tempModelCommons = new List<Tuple<string, ModelCommonParam>>();
            // Fills the per-mode common parameter list by ref; it is only used below to check that
            // the current mode has an entry.
            ImageQuiltyHelper.GetModelCommonParams(card, ref tempModelCommons);

            // Nothing is sent when the current mode has no config entry.
            if (imageTemp.Value == null) return;

            #region 22bit 20220926 针对存在22bit的芯片:P6R/HuimingV3

            // Either the mode's IsO22bit flag or the global IsXbitEN switch enables the 22-bit
            // gamma path.
            if (imageTemp.Value?.ImageQualityConfig?.IsO22bit == true || ON_OFF_State.Instance.IsXbitEN == true)
            {
                #region //帧率16 4ms 伽马修正模式 第一帧：0：21bit  8/12 /162.5K 非激活状态时（伽马线修正模式

                // The shared NewGammaParam is only adjusted when a common parameter entry exists
                // for this mode name; otherwise it keeps its previous values.
                if (tempModelCommons != null && tempModelCommons.Any() == true && tempModelCommons.FirstOrDefault(x => x.Item1 == imageTemp.Key.ModeName) is Tuple<string, ModelCommonParam> tempValue)
                {
                    // 20221021 dBG-2062 8/12芯片模组模式伽马修正设置    暂时关闭
                    NewGammaParam.gamma_comp = 0;
                    //30% -> 18 Bit,  70% -> 18 Bit , 100% -> 22 Bit
                    NewGammaParam.data_path_bit_depth = 18;
                    NewGammaParam.lowgray_set = 2; //小灰度修正系数 避免修正导致切换模组显示灰阶同步信号丢失
                }

                #endregion

                bool is24bitLink = ImageEngineHelper.Is24bitLink();
                int grayDepth = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.GrayDepth;

                // Gamma table depth is the receiver's gray depth plus the extension bits for the
                // current frame rate; for example, a gray depth of 16 with 2 extension bits gives
                // an 18-bit table.
                int gamma_bit_depth = grayDepth + GammaOperate.GetGrayExtendBit(is24bitLink, Common.Params.ConstValue.Instance.CurrentFrame);
                NewGammaParam.is24bitGamma = is24bitLink;

                //22bit
                uint[] tableGamma = GammaOperate.Get22BitGammaTable(card.ConstData.CapabilityParam.IsHighValid, card.ConstData.CapabilityParam.MaxGamma, gamma_bit_depth, card.VarData.DisplayParam.Gamma.RGammaInfo.Value, card.VarData.DisplayParam.GammaLumRatio);

                // With no table, the depth and video-stream packages below are skipped as well.
                if (tableGamma == null) return;

                // Each 32-bit entry yields two bytes per array, so both arrays are twice the table
                // length.
                byte[] red = new byte[tableGamma.Length * 2], blue = new byte[tableGamma.Length * 2];

                for (int i = 0; i < tableGamma.Length; i++)
                {
                    // The low 16 bits go little-endian into red and the high 16 bits into blue;
                    // for example, 0x12345678 gives red 78 56 and blue 34 12.
                    red[i * 2] = (byte)tableGamma[i];
                    red[i * 2 + 1] = (byte)(tableGamma[i] >> 8); ;

                    blue[i * 2] = (byte)(tableGamma[i] >> 16);
                    blue[i * 2 + 1] = (byte)(tableGamma[i] >> 24);
                }

                // The same red array fills the first three tuple slots and the same blue array the
                // last three.
                Set18BitGammaTable(new Tuple<byte[], byte[], byte[], byte[], byte[], byte[]>(red, red, red, blue, blue, blue), isPublicD, listEquip, isBroad, 30000);

                // Uses gray depth plus the extension bits at 60 frames only when the link is
                // 24-bit and the mode config itself asks for 22 bits; a path enabled only by the
                // global switch sends 18.
                int depth = is24bitLink && imageTemp.Value?.ImageQualityConfig?.IsO22bit == true ? (int)card.ConstData.CapabilityParam.GrayDepth + GammaOperate.GetGrayExtendBit(is24bitLink, 60) : 18;

                // Sends the chosen bit depth as a single byte.
                SendPackage(this.GetPackage(new byte[] { (byte)depth }, 33554469, 0, 0, 0), isPublicD, listEquip, isBroad, 30000); //点检模式FPGA位深  20221021

                //模式切换时不发22比特视频流设置
                if (!isMode)
                {
                    //20250916 支持22比特视频流 ,这个指令可以保留
                    SendPackage(GetPackage(ConstFunctionList.Instance.IsSupport22Bit ? new byte[] { 101 } : new byte[] { 100 }, 0x10000A7, conveyingGammaDataTime, 0, 0), isPublicD, listEquip, isBroad, 30000);
                }

            }
            #endregion

            #region 灰度修正

            // Skipped during a mode switch; sends 3 when FineGrayScale3 is set, else one zero
            // byte.
            if (isMode == false && (imageTemp.Value?.ImageQualityConfig?.IsOGrayscale == true || ON_OFF_State.Instance.IsGrayCoefficientEN == true))
            {
                SendPackage(GetPackage(ConstFunctionList.Instance.FineGrayScale3 ? new byte[] { 3 } : new byte[1], 33554802, 0, 0, 0), isPublicD, listEquip, isBroad, 30000);
            }
            #endregion

            #region 18bit
            //模式切换 新需求不发倍频和bit位深
            if (isMode == false && (imageTemp.Value?.ImageQualityConfig?.Is18Bit == true || ON_OFF_State.Instance.Bit18Switch == true))
            {
                // Either 18-bit capability flag selects 5, else one zero byte. Unlike the other
                // sends, this one uses fixed arguments (public device, no list, no broadcast, 2000
                // ms) and ignores the method's parameters.
                bool Is18bit = ConstFunctionList.Instance.IsSupport18BitV2 || ConstFunctionList.Instance.IsSupport18Bit;
                SendPackage(GetPackage(Is18bit ? new byte[] { 5 } : new byte[1], 0x200019C, 0, 0, 0), true, null, false, 2000);

            }
            #endregion
        }
        #endregion

        #region BP Data Group 扩展
        /// <summary>
        /// Sends the chip's BP data-group extension blocks only when a chip is given and
        /// IsBPDataGroupExtend is on; each block carries its own register address, sleep and
        /// timeouts.
        /// </summary>
        private void SetSetpBPDataGroupExtend(IChipBPExtendCommunication chip, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            if (chip != null)
            {
                if (ConstFunctionList.Instance.IsBPDataGroupExtend == true)
                {
                    var packages = chip.GetPackages<Block>(card);

                    // A null list makes the comparison false, so the loop never runs; null blocks
                    // or blocks without data are skipped.
                    for (int i = 0; i < packages?.Count; i++)
                    {
                        if (packages[i] == null || packages[i].Data == null) { continue; }
                        else SendPackage(this.GetPackage(packages[i].Data, packages[i].RegisterAddr, packages[i].SleepTime, packages[i].OverTime, packages[i].AfterOverTime), isPublicD, listEquip, isBroad, 30000);
                    }
                }
            }
        }

        #endregion

        #region IC Special

        /// <summary>
        /// Same block-to-package sending as the BP extension, but without a feature-flag check.
        /// </summary>
        private void SetICSpecialPackage(IGetICSpecialPackages chip, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            if (chip == null) return;

            var packages = chip.GetICSpecialPackages<Block>();

            for (int i = 0; i < packages?.Count; i++)
            {
                if (packages[i] == null || packages[i].Data == null) { continue; }


                SendPackage(this.GetPackage(packages[i].Data, packages[i].RegisterAddr, packages[i].SleepTime, packages[i].OverTime, packages[i].AfterOverTime), isPublicD, listEquip, isBroad, 30000);
            }
        }

        #endregion

        /// <summary>
        /// Collects the IDs of all selected equipment and sends the update to the first item's IP
        /// address with the value 2.
        /// </summary>
        public PackageResult UpdateState()
        {
            try
            {
                var receiverCardIdList = new List<UInt64>();
                Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.ForEach((r) => receiverCardIdList.Add(r.Id));
                Singleton.NormalSingleton<XxControllerCabinetController>.Instance.MxPutReceiverCardUpdate(Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList[0].IpAddress,
                                                                               receiverCardIdList,
                                                                               UInt32.Parse("2"));
            }
            catch (Exception err)
            {
                LogHelper.WriteLog(new MsgInfo { Content = string.Format("刷新指定接收卡异常：{0}", err) });
                // An empty selection makes the index access throw, so it ends here with Fail after
                // logging.
                return PackageResult.Fail;
            }
            return PackageResult.Ok;
        }

        /// <summary>
        /// SetGammaValue
        /// </summary>
        /// <returns></returns>
        public PackageResult UpdateGamma(float gamma = 2.35f, int gammatype = 3)
        {
            // Builds the gamma JSON from the selected IDs, gamma value and type and posts it to
            // the gamma URL; the result is returned unchanged, and exceptions are not caught.
            List<UInt64> idList = new List<UInt64>();
            Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.ForEach((c)
                => idList.Add(c.Id));

            var result = NormalSingleton<ControlBase>.Instance.SendURLData(NormalSingleton<ControlBase>.Instance.GetGamamJsonStr(idList, gamma, gammatype), NormalSingleton<ControlBase>.Instance.GetGamamUrl());
            return result;
        }

        /// <summary>
        /// Only changes the in-memory card value; no package is sent, and a null card is ignored.
        /// </summary>
        private void SetCardBrightness(float brightPercent)
        {
            try
            {
                if (card == null) return;

                card.VarData.DisplayParam.BrightPercent = brightPercent;

            }
            catch (Exception e)
            {
                LogHelper.WriteLog("ProtocolLibV3Command.SetCardBrightness", e, ErrLevel.Normal);
            }
        }

        /// <summary>
        /// Only updates the red gamma value held on the card; sending it is left to the gamma-table
        /// code that reads it.
        /// </summary>
        private void SetCardGammaValue(double gammaValue)
        {
            try
            {
                if (card == null) return;

                card.VarData.DisplayParam.Gamma.RGammaInfo.Value = (float)gammaValue;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("ProtocolLibV3Command.SetCardGammaValue", e, ErrLevel.Normal);
            }
        }

        //参数发送包装
        private PackageResult SendPackage(IPackage package, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000)
        {
            // In save-file mode the package is collected instead of sent, and FlashMode tells
            // callers that nothing went out; a package that is not PackageRequestV3 is added as
            // null.
            if (isSaveFile)
            {
                binPackAge.Add(package as PackageRequestV3);

                return PackageResult.FlashMode;
            }

            // Any result other than Ok is logged with the target register address and returned to
            // the caller.
            PackageResult retFlag = dataAccessor.SendData(package, isPublicDevice, listEquipment, isBroadcast, clientTimeout, false, true);
            if (retFlag != PackageResult.Ok)
            {
                LogHelper.WriteLog("SendPackage参数下发失败", string.Format("失败结果{0}，下发地址{1}", retFlag, (package as PackageRequestV3).ScanboardAddr), ErrLevel.Normal);
            }
            return retFlag;
        }
        /// <summary>
        /// Null data becomes an empty array; the tag becomes the register address. Note that
        /// sleepTime comes before timeout in the parameter order.
        /// </summary>
        public PackageRequestV3 GetPackage(byte[] data, uint tag, int sleepTime = 0, int timeout = 0, int afterTimeOut = 0, int scanboardindex = 0)
        {
            var package = new PackageRequestV3();
            package.DataThree = data == null ? new byte[0] : data;
            package.ScanboardAddr = tag;
            package.Timeout = timeout;
            package.SleepTime = sleepTime;
            package.ScanBoardIndex = scanboardindex;
            package.AfterTimeout = afterTimeOut;
            return package;
        }
    }
}

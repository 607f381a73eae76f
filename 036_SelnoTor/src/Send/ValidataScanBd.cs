/*
 * Checks the preconditions for sending cabinet data to the selected equipment and then performs
 * the send. ValidEquipment and ValidataData both require a nonempty selected-equipment list.
 * ValidEquipment also requires authorization, while ValidataData requires the card's cabinet
 * construction info to be complete. Send transmits the card's binary data only in network
 * connection mode. SendSolidData issues a put-solid command to the first selected device's IP,
 * listing every selected device id. Every method reports failure through an ErrorCode plus a
 * message, and both send methods close the splash screen whatever the outcome.
 */
using System;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerNetworkLayer;
using Nova.SampleFrameWork.Common;
using Nova.Base.SplashToWPF;
using Singleton;

namespace SelnoTor.Send
{
    public class ValidataScanBd : AbstractService<ValidataScanBd>
    {
        public bool ValidEquipment(out ErrorCode code, out string errorStr)
        {
            // The outputs are preset to normal and empty, so a true return always carries those
            // values.
            code = ErrorCode.normal;
            errorStr = string.Empty;
            if (SelectedEquipmentManager.Instance.SelectedEquipmentList == null || SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
            {
                code = ErrorCode.errorEquipment;
                errorStr = LangStrResource.ModeBase.GetLangStrEx("请先选择设备！", "CabinetStr_PleaseSelectEq");
                return false;
            }
            // Authorization is only checked after a device has been selected, so an empty
            // selection reports the selection message first.
            if (!EquipmentAuthorizingService.Instance.AuthorizingSolid())
            {
                code = ErrorCode.errorEquipment;
                errorStr = LangStrResource.ModeBase.GetLangStrEx("请确认是否有验证权限!", "CabinetStr_PleaseIsCheck");
                return false;
            }
            return true;
        }

        public bool ValidataData(ReceiverCard receiverCard, out ErrorCode code, out string errorStr)
        {
            code = ErrorCode.normal;
            errorStr = string.Empty;
            if (SelectedEquipmentManager.Instance.SelectedEquipmentList == null || SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
            {
                code = ErrorCode.errorEquipment;
                errorStr = LangStrResource.ModeBase.GetLangStrEx("请先选择设备！", "CabinetStr_PleaseSelectEq");
                return false;
            }
            // On failure CheckIsExistCabinet sets codeindex. 0 means cabinet info is not
            // configured, 1 means no data group is configured, and anything else means the
            // configuration is incomplete. The last two share the errorCabinetDataGroup code and
            // differ only in message.
            int codeindex = 1;
            if (!receiverCard.ConstData.CabinetConstructionInfo.CheckIsExistCabinet(out codeindex))
            {
                if (codeindex == 0)
                {
                    code = ErrorCode.errorCabinetConfigure;
                    errorStr = LangStrResource.ModeBase.GetLangStrEx("箱体信息未配置，不能验证", "Cabinte_FailTip");
                }
                else if (codeindex == 1)
                {
                    code = ErrorCode.errorCabinetDataGroup;
                    errorStr = LangStrResource.ModeBase.GetLangStrEx("箱体信息未配置数据组，不能验证", "Cabinte_FailTip1");
                }
                else
                {
                    code = ErrorCode.errorCabinetDataGroup;
                    errorStr = LangStrResource.ModeBase.GetLangStrEx("箱体信息未配置完整，不能验证", "Cabinte_FailTip2");
                }
                return false;
            }
            return true;
        }


        public bool Send(ReceiverCard receiverCard, out ErrorCode code, out string errorStr)
        {
            code = ErrorCode.normal;
            errorStr = string.Empty;
            bool result = false;
            switch (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.LocalConnectionMode:
                case EquipmentConnectionMode.AuthorizationType:
                    break;

                case EquipmentConnectionMode.NetworkConnectionMode:
                    //获取输运数据
                    ScanBdPropertySendData scanBdSendValidDataServiceInstance = ScanBdPropertySendData.Instance;



                    // SendBinData is only reached in network mode, where its result becomes the
                    // method's outcome.
                    result = scanBdSendValidDataServiceInstance.SendBinData(receiverCard, false);
                    break;

                default:
                    break;
            }
            // The splash closes before the result is examined, so any error message appears after
            // it is gone.
            Splasher.Close();

            if (!result)
            {
                code = ErrorCode.errorNetworking;
                errorStr = LangStrResource.ModeBase.GetLangStrEx("下发失败，请检查网卡连接状态！", "Cabinte_FailTip3");
                return false;
            }

            return true;
        }


        public bool SendSolidData(out ErrorCode code, out string errorStr)
        {
            // The first selected device is indexed before anything else, so a null or empty
            // selection throws here. ValidEquipment checks for that state.
            var ipAddreess = (int)SelectedEquipmentManager.Instance.SelectedEquipmentList[0].Index;
            code = ErrorCode.normal;
            errorStr = string.Empty;
            bool isUnicast = !SelectedEquipmentManager.Instance.IsBroadcast;
            bool result = true;
            switch (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.LocalConnectionMode:
                    break;

                case EquipmentConnectionMode.NetworkConnectionMode:
                    {
                        var equipment = SelectedEquipmentManager.Instance.SelectedEquipmentList[0];
                        System.Collections.Generic.List<ulong> equipmentList = new System.Collections.Generic.List<ulong>();
                        // Ids from the whole selection are collected, but the command is addressed
                        // to the first device's IpAddress.
                        SelectedEquipmentManager.Instance.SelectedEquipmentList.ForEach(r => equipmentList.Add(r.Id));
                        XxControllerCabinetController.Instance.PutSolid(equipment.IpAddress, equipmentList);
                    }
                    break;

                case EquipmentConnectionMode.AuthorizationType:
                    break;

                default:
                    break;
            }
            Splasher.Close();
            if (!result)
            {
                code = ErrorCode.errorNetworking;
                // Unlike Send, this message is a fixed Chinese string and is not looked up through
                // LangStrResource.
                errorStr = "固化失败，请检查网卡连接状态！";
                return false;
            }
            return true;
        }
    }
}

/*
 * Writes log entries that describe which devices an operation targets and how a parameter send
 * ended, each built as a MsgInfo and passed to LogHelper.WriteLog. The device methods take a flag:
 * when it is true they read the shared SelectedEquipmentManager singleton and ignore the equipment
 * argument, and otherwise they log only the argument. The device methods catch their own
 * exceptions, but the result overloads do not.
 */
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Log;
using Newtonsoft.Json;
using Singleton;
using ProtocalLibComomon;

namespace DeviceLogHelper
{
    public class DeviceLog
    {
        /// <summary>
        /// Logs the flag first, then the device list as JSON with only IpAddress, OutputId and
        /// Index for each device, and appends a trailing comma.
        /// </summary>
        public static void LogDevices(bool isPublicDevice, List<AbstractEquipment> listEquipment)
        {
            try
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "是否全局设备：",
                    Content = string.Format("isPublicDevice:{0}", isPublicDevice),
                    ErrLevel = ErrLevel.info
                });
                // In the shared-device branch, listEquipment is not read at all.
                if (isPublicDevice)
                {
                    // The null-conditional accesses let null entries in the selected list
                    // serialize as objects whose fields are all null instead of throwing.
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "设备列表",
                        Content = "listEquipment:" + JsonConvert.SerializeObject(
                            NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.Select(r =>
                                new { IpAddress = r?.IpAddress, OutputId = r?.OutputId, Index = r?.Index })) + ",",
                        ErrLevel = ErrLevel.info
                    });
                }
                else
                {
                    // A null list is logged at error level. A null element inside a non-null list
                    // throws on r.IpAddress, and the catch below logs that exception.
                    if (listEquipment != null)
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "设备列表",
                            Content = "listEquipment:" + JsonConvert.SerializeObject(listEquipment.Select(r =>
                                new { IpAddress = r.IpAddress, OutputId = r.OutputId, Index = r.Index })) + ",",
                            ErrLevel = ErrLevel.info
                        });
                    else
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "设备列表：",
                            Content = "设备列表为空",
                            ErrLevel = ErrLevel.error
                        });
                }


            }
            catch (Exception ex)
            {
                // Turns any failure, such as a serialization error, into an error-level entry so
                // the caller is not interrupted.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "设备列表：",
                    Content = ex.Message ?? "",
                    ErrLevel = ErrLevel.error
                });
            }


        }

        /// <summary>
        /// Logs a single device as "OutputId-Index". Nothing is logged when there is no device to
        /// show, and any exception is swallowed silently.
        /// </summary>
        public static void LogDevice(bool isPublicDevice, AbstractEquipment Equipment)
        {
            try
            {
                if (isPublicDevice)
                {
                    // Only the first selected device is logged. An empty selection writes nothing,
                    // and the Equipment argument is ignored.
                    if (NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.Count > 0)
                    {
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "设备列表",
                            Content = string.Format("Equipment:{0}-{1}", NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList[0].OutputId, NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList[0].Index),
                            ErrLevel = ErrLevel.info
                        });
                    }

                }
                else
                {
                    if (Equipment != null)
                    {
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "设备列表",
                            Content = string.Format("Equipment:{0}-{1}", Equipment.OutputId, Equipment.Index),
                            ErrLevel = ErrLevel.info
                        });
                    }

                }
            }
            catch
            {

            }


        }

        /// <summary>
        /// 记录写结果日志
        /// </summary>
        public static void LogResult(PackageResult result)
        {
            // string.Format relies on the result's ToString, and a null result formats as an empty
            // string.
            LogHelper.WriteLog(new MsgInfo()
            {
                Caption = "参数下发结果",
                Content = string.Format("{0}", result),
                ErrLevel = ErrLevel.info
            });
        }

        /// <summary>
        /// 记录读写结果日志
        /// </summary>
        public static void LogResult(PackageReadResult result)
        {

            // Only State is logged. A null result throws here because this overload has no
            // try/catch.
            LogHelper.WriteLog(new MsgInfo()
            {
                Caption = "参数下发结果",
                Content = string.Format("{0}", result.State),
                ErrLevel = ErrLevel.info
            });
        }

        /// <summary>
        /// 记录读写结果日志
        /// </summary>
        public static void LogResult(bool result)
        {
            // Logs "True" or "False" under the same caption as the other LogResult overloads.
            LogHelper.WriteLog(new MsgInfo()
            {
                Caption = "参数下发结果",
                Content = string.Format("{0}", result),
                ErrLevel = ErrLevel.info
            });
        }
    }
}

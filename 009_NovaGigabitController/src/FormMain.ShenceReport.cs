/*
 * Turns user actions and device connections in the controller UI into report events and passes
 * them to two senders, ShenceDataReport.DataReport and ShenceCommand.SendMessageBySC.
 * HandleShenceData is the main entry point. It takes an operation key and a Hashtable of extra
 * fields, gathers the logged-in card and the screen layout through GetCurrentLoginCardInfo and
 * GetScreenInfo, and then picks an event name and payload by key. reportShenCeData handles install
 * and screen-connection events, and uses the shared _DeviceList so that each synchronous sender is
 * reported once. All reporting runs on background tasks. The same partial class also creates the
 * default advanced-user password file and loads ADVANCED_USER_PW from the first password file it
 * finds.
 */
using CloudBuryPointManager;
using CloudBuryPointManager.Command;
using SyveTra.GigabitSystem.Common;
using CloudServerManager = SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.SystemConfig;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using Nova.Lct.Framework.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Configuration;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.Common.HardwareInfo;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region 点位上报
        /// <summary>
        /// Sends at most one report per call, chosen by comparing key against fixed literal
        /// strings; a key that matches no branch does nothing. tableData supplies the fields
        /// specific to each operation and is read only by the branches that need it. Most of those
        /// branches first check Contains for the fields they use and silently skip the event when
        /// any of them is missing.
        /// </summary>
        public void HandleShenceData(string key, Hashtable tableData)
        {
            // While this switch is on, this method produces no event of any kind.
            if (SystemConfigHelper.PingBossPrivatizationSwitch)
            {
                return;
            }
            // Runs on a thread-pool task, so the caller is not held up while device info is
            // gathered and the event is sent. As a result, events from rapid successive calls are
            // not guaranteed to arrive in call order.
            Task.Factory.StartNew(() =>
            {
                // Any exception inside a branch, such as calling ToString on a missing Hashtable
                // value, ends the event for this call and is only logged by the catch below.
                try
                {
                    #region 通用数据处理
                    string sn, model, type;
                    // sn, model and type describe the card currently selected in
                    // CloudServerManager.CurCare, and most branches reuse them. type is "异步" or
                    // "同步", or empty when the module ID is 0.
                    GetCurrentLoginCardInfo(out sn, out model, out type);

                    string widthList;
                    string heightList;
                    string combitionList;
                    // Comma-separated per-display lists for the current port, for example
                    // "1920,640", "1080,480" and "标准屏,复杂屏". All three stay empty when the port has
                    // no displays.
                    GetScreenInfo(out widthList, out heightList, out combitionList);
                    #endregion

                    // The start branch describes every known device rather than only the current
                    // card, so it builds its own lists instead of using sn, model and type.
                    if ("启动" == key)
                    {
                        // The start event is sent only while this flag is set. Because the flag is
                        // cleared after the report, later "启动" calls produce nothing.
                        if (_bIsFirstDataCome)
                        {
                            // A direct cast: if _proxy is some other kind of proxy it throws
                            // InvalidCastException, the catch below logs it, and no start event is
                            // sent.
                            var proxy = (LCTServerMessageProxyAsyncDevice)_proxy;

                            string otherSn = "";
                            string otherModeId = "";
                            string otherModeName = "";
                            string otherType = "";
                            string otherMainSn = "";
                            // Walks every device in OriginalEquipmentTable and builds parallel
                            // comma lists. Devices with ModuleID 0 are skipped entirely, so none
                            // of the lists gets a slot for them.
                            foreach (var item in proxy.OriginalEquipmentTable)
                            {
                                if (item.Value.ModuleID != 0)
                                {
                                    // Module IDs are joined with a leading comma, while the other
                                    // lists use trailing commas; the trimming below handles both
                                    // forms.
                                    otherModeId += string.Format(",{0}", item.Value.ModuleID);
                                    // The device type name comes from mapping the module ID
                                    // through ModelIdToNSCarType and then GetDeviceTypeLanguage,
                                    // the same mapping that GetCurrentLoginCardInfo and
                                    // GetRegisterScreensSnType use.
                                    otherModeName += CustomTransform.GetDeviceTypeLanguage(CustomTransform.ModelIdToNSCarType((int)item.Value.ModuleID));
                                    otherModeName += ",";
                                    // Overwrites the type variable set by GetCurrentLoginCardInfo.
                                    // After the loop it holds the last device's value, but the
                                    // start event reports otherType instead.
                                    type = HardwareInfoList.IsAsynchronous((int)item.Value.ModuleID) ? "异步" : "同步";
                                    otherType += type;
                                    otherType += ",";
                                    // For asynchronous devices the reported SN comes from
                                    // AsyncDeviceVersion rather than from the equipment entry.
                                    // otherMainSn still records FirstSenderSN for every device.
                                    if ("异步" == type)
                                    {
                                        otherSn += AsyncDeviceVersion.Instance().getIntSn();
                                    }
                                    else
                                    {
                                        otherSn += item.Value.FirstSenderSN;
                                    }
                                    otherSn += ",";
                                    otherMainSn += item.Value.FirstSenderSN;
                                    otherMainSn += ",";
                                }
                            }
                            // Both strings gain text for every non-zero module, so they are either
                            // both empty or both non-empty. When no device qualifies, all lists
                            // stay empty and are sent as they are.
                            if ("" != otherSn && "" != otherModeName)
                            {
                                otherSn = otherSn.Substring(0, otherSn.Length - 1);
                                otherModeName = otherModeName.Substring(0, otherModeName.Length - 1);
                                otherType = otherType.Substring(0, otherType.Length - 1);
                                otherMainSn = otherMainSn.Substring(0, otherMainSn.Length - 1);
                                // Example: modules 5 and 7 give ",5,7", which becomes "5,7"; an
                                // otherSn of "A,B," loses its final comma and becomes "A,B".
                                otherModeId = otherModeId.Substring(1);
                            }

                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                sn_var = otherSn,
                                model_id_var = otherModeId,
                                main_sn_var = otherMainSn,
                                model_var = otherModeName,
                                type_var = otherType,
                            };
                            // "lct_start" goes through ShenceDataReport.DataReport, as do the
                            // config-file, page-click, search and bind events. The backup, restore
                            // and troubleshooting events further down use
                            // ShenceCommand.SendMessageBySC instead.
                            ShenceDataReport.GetInstance().DataReport("lct_start", new List<object>() { ShenceData });
                            _bIsFirstDataCome = false;
                        }
                    }
                    else if ("保存下载" == key)
                    {
                        // Only file_id_var is checked. file_name_var is read without a check, and
                        // a missing key yields null from the Hashtable indexer rather than an
                        // exception.
                        if (tableData.Contains("file_id_var"))
                        {
                            // is_demo_var is "是" only when the current system type is
                            // SystemType.CtrlBox, and "否" otherwise. This same expression recurs
                            // in every later payload.
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                sn_var = sn,
                                lct_sn_var = CloudServerManager.CurCare._sn,
                                model_var = model,
                                model_id_var = CloudServerManager.CurCare._moduleID,
                                type_var = type,
                                operation_var = key,
                                type = 1,
                                file_id_var = tableData["file_id_var"],
                                file_name_var = tableData["file_name_var"],
                                sndWidth_var = widthList,
                                rcvWidth_var = heightList,
                                combine_var = combitionList
                            };
                            // Save/download, cloud load, batch download and local load all report
                            // under "lct_config_file", and operation_var tells them apart.
                            ShenceDataReport.GetInstance().DataReport("lct_config_file", new List<object>() { ShenceData });
                        }
                    }
                    else if ("云端加载" == key || "后门云端加载" == key)
                    {
                        // Follows the same pattern of checking one key and reading two as the
                        // save/download branch. This payload omits model_id_var and the type = 1
                        // field.
                        if (tableData.Contains("file_id_var"))
                        {
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                sn_var = sn,
                                lct_sn_var = CloudServerManager.CurCare._sn,
                                model_var = model,
                                type_var = type,
                                operation_var = key,
                                file_id_var = tableData["file_id_var"],
                                file_name_var = tableData["file_name_var"],
                                sndWidth_var = widthList,
                                rcvWidth_var = heightList,
                                combine_var = combitionList
                            };
                            ShenceDataReport.GetInstance().DataReport("lct_config_file", new List<object>() { ShenceData });
                        }
                    }
                    else if ("批量下载" == key || "后门批量下载" == key)
                    {
                        // file_num_var gates the event. file_name_var and value are read without a
                        // check, and value is sent as model_id_var.
                        if (tableData.Contains("file_num_var"))
                        {
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                sn_var = sn,
                                lct_sn_var = CloudServerManager.CurCare._sn,
                                model_var = model,
                                type_var = type,
                                operation_var = key,
                                file_num_var = tableData["file_num_var"],
                                file_name_var = tableData["file_name_var"],
                                model_id_var = tableData["value"],
                                sndWidth_var = widthList,
                                rcvWidth_var = heightList,
                                combine_var = combitionList
                            };
                            ShenceDataReport.GetInstance().DataReport("lct_config_file", new List<object>() { ShenceData });
                        }
                    }
                    else if ("本地加载" == key || "后门本地加载" == key)
                    {
                        // main_sn_var carries CurCare._sn here, where other branches send the same
                        // value as lct_sn_var.
                        if (tableData.Contains("file_name_var"))
                        {
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                sn_var = sn,
                                main_sn_var = CloudServerManager.CurCare._sn,
                                model_var = model,
                                type_var = type,
                                operation_var = key,
                                file_name_var = tableData["file_name_var"],
                                sndWidth_var = widthList,
                                rcvWidth_var = heightList,
                                combine_var = combitionList
                            };
                            ShenceDataReport.GetInstance().DataReport("lct_config_file", new List<object>() { ShenceData });
                        }
                    }
                    #region 屏参界面点击
                    else if ("接收卡从文件载入" == key)
                    {
                        // No tableData fields are read, so this branch reports even when tableData
                        // is null.
                        var ShenceData = new
                        {
                            mac_var = ShenceDataConfig.Instance().GetMac(),
                            os_var = ShenceDataConfig.Instance().GetOSVersion(),
                            version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                            is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                            sn_var = sn,
                            lct_sn_var = CloudServerManager.CurCare._sn,
                            model_var = model,
                            model_id_var = CloudServerManager.CurCare._moduleID,
                            type_var = type,
                            operation_var = key,
                            sndWidth_var = widthList,
                            rcvWidth_var = heightList,
                            combine_var = combitionList
                        };
                        // The offline-export branch reports under this same event name.
                        ShenceDataReport.GetInstance().DataReport("lct_screen_config_page_click", new List<object>() { ShenceData });
                    }
                    else if ("云端配置文件搜索" == key)
                    {
                        // Uses the SeacrhRcfgx type instead of an anonymous payload. The three
                        // tableData values are converted with ToString without null checks, so a
                        // missing search_type_var, value or result_var throws, and the event is
                        // lost apart from the logged error.
                        var ShenceData =
                            new SeacrhRcfgx
                            {
                                MacVar = ShenceDataConfig.Instance().GetMac(),
                                OsVar = ShenceDataConfig.Instance().GetOSVersion(),
                                VersionVar = ShenceDataConfig.Instance().GetLCTVersion(),
                                IsDemoVar = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                SnVar = sn,
                                LctSnVar = CloudServerManager.CurCare._sn,
                                ModelVar = model,
                                ModelId = CloudServerManager.CurCare._moduleID,
                                PlayerTypeVar = type,
                                WidthListVar = widthList,
                                HeightListVar = heightList,
                                CombitionListVar = combitionList,
                                SearchVar = tableData["search_type_var"].ToString(),
                                ValueVar = tableData["value"].ToString(),
                                ResultVar = tableData["result_var"].ToString()
                            };
                        ShenceDataReport.GetInstance().DataReport("lct_config_search", new List<object>() { ShenceData });
                    }
                    else if ("云端载入" == key || "本地载入" == key)
                    {
                        // Uses null-conditional ToString, so any of the five tableData keys may be
                        // absent and is then sent as null. tableData itself must still be
                        // non-null.
                        var ShenceData =
                            new SCConfigFile
                            {
                                MacVar = ShenceDataConfig.Instance().GetMac(),
                                OsVar = ShenceDataConfig.Instance().GetOSVersion(),
                                VersionVar = ShenceDataConfig.Instance().GetLCTVersion(),
                                IsDemoVar = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                SnVar = sn,
                                OperationVar = key,
                                LctSnVar = CloudServerManager.CurCare._sn,
                                ModelVar = model,
                                ModelId = CloudServerManager.CurCare._moduleID,
                                PlayerTypeVar = type,
                                WidthListVar = widthList,
                                HeightListVar = heightList,
                                CombitionListVar = combitionList,
                                FileIdVar = tableData["file_id_var"]?.ToString(),
                                FileNameVar = tableData["file_name_var"]?.ToString(),
                                FileNumVar = tableData["file_num_var"]?.ToString(),
                                ValueVar = tableData["value"]?.ToString(),
                                SearchTypeVar = tableData["search_type_var"]?.ToString()
                            };
                        // Cloud and local loads from the screen-config page share
                        // "lct_config_file" with the file branches above, using a typed
                        // SCConfigFile payload.
                        ShenceDataReport.GetInstance().DataReport("lct_config_file", new List<object>() { ShenceData });
                    }
                    #endregion
                    #region 离线文件导出
                    else if ("离线文件导出" == key)
                    {
                        // Reported under the screen-config page-click event name rather than a
                        // file event name.
                        if (tableData.Contains("file_name_var"))
                        {
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                sn_var = sn,
                                lct_sn_var = CloudServerManager.CurCare._sn,
                                model_var = model,
                                model_id_var = CloudServerManager.CurCare._moduleID,
                                type_var = type,
                                operation_var = key,
                                file_name_var = tableData["file_name_var"],
                                sndWidth_var = widthList,
                                rcvWidth_var = heightList,
                                combine_var = combitionList
                            };
                            ShenceDataReport.GetInstance().DataReport("lct_screen_config_page_click", new List<object>() { ShenceData });
                        }
                    }
                    #endregion
                    #region 首页点击上报
                    else if ("显示屏配置" == key || "一键配置" == key || "屏老板/屏博士" == key || "亮度" == key || "校正" == key
                        || "画面控制" == key || "监控" == key || "多功能卡" == key || "测试工具" == key || "画质引擎" == key
                        || "重新连接" == key || "多屏管理" == key || "硬件信息" == key || "预存画面" == key || "高级颜色配置" == key
                        || "显示屏效果调节" == key || "点检" == key || "多批次调节" == key || "控制器箱体配置文件导入" == key || "调节亮暗线" == key
                        || "灯板ID设置" == key || "亮点修正" == key || "液晶清零" == key || "误码率检测" == key || "本地备份文件" == key)
                    {
                        // Home-page clicks carry only the environment fields and the key. The card
                        // and screen lists computed at the top are not used in this branch.
                        var ShenceData = new
                        {
                            mac_var = ShenceDataConfig.Instance().GetMac(),
                            os_var = ShenceDataConfig.Instance().GetOSVersion(),
                            version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                            is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                            operation_var = key
                        };
                        // All listed home-page buttons share "lct_home_page_click", with the
                        // button's key in operation_var.
                        ShenceDataReport.GetInstance().DataReport("lct_home_page_click", new List<object>() { ShenceData });
                    }
                    #endregion
                    #region 绑定上报
                    else if ("备份绑定" == key)
                    {
                        // All five fields must be present. lct_node_var is reported as context_var
                        // and screen_name_list_var as screen_name_var.
                        if (tableData.Contains("username_var") && tableData.Contains("screen_name_list_var") &&
                            tableData.Contains("file_name_var") && tableData.Contains("result_var") && tableData.Contains("lct_node_var"))
                        {
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                sn_var = sn,
                                lct_sn_var = CloudServerManager.CurCare._sn,
                                model_var = model,
                                model_id_var = CloudServerManager.CurCare._moduleID,
                                type_var = type,
                                operation_var = key,
                                username_var = tableData["username_var"],
                                screen_name_var = tableData["screen_name_list_var"],
                                file_var = tableData["file_name_var"],
                                result_var = tableData["result_var"],
                                sndWidth_var = widthList,
                                rcvWidth_var = heightList,
                                combine_var = combitionList,
                                context_var = tableData["lct_node_var"]
                            };
                            // Backup, registration and delayed backup binding all report
                            // "lct_bind_screen", each with a different set of fields.
                            ShenceDataReport.GetInstance().DataReport("lct_bind_screen", new List<object>() { ShenceData });
                        }
                    }
                    else if ("注册绑定" == key)
                    {
                        if (tableData.Contains("username_var") && tableData.Contains("screen_name_list_var") &&
                            tableData.Contains("sn_list") && tableData.Contains("port_list") && tableData.Contains("width_list") &&
                            tableData.Contains("hight_list") && tableData.Contains("result_var"))
                        {
                            // Registration binding describes the screens listed in tableData
                            // rather than the current card. sn_list fills both sn_var and
                            // lct_sn_var, and the model, type and combine values come from sn_list
                            // and port_list through the helpers below.
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                sn_var = tableData["sn_list"],
                                lct_sn_var = tableData["sn_list"],
                                model_var = GetRegisterScreensDeviceType(tableData["sn_list"].ToString()),
                                type_var = GetRegisterScreensSnType(tableData["sn_list"].ToString()),
                                operation_var = key,
                                username_var = tableData["username_var"],
                                screen_name_var = tableData["screen_name_list_var"],
                                result_var = tableData["result_var"],
                                sndWidth_var = tableData["width_list"],
                                rcvWidth_var = tableData["hight_list"],
                                combine_var = GetRegisterScreensType(tableData["port_list"].ToString()),
                            };
                            ShenceDataReport.GetInstance().DataReport("lct_bind_screen", new List<object>() { ShenceData });
                        }
                    }
                    else if ("延迟备份绑定" == key)
                    {
                        // Requires context rather than lct_node_var, and carries no SN or
                        // screen-size data.
                        if (tableData.Contains("screen_name_list_var") &&
                            tableData.Contains("context") && tableData.Contains("username_var") && tableData.Contains("result_var"))
                        {
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                operation_var = key,
                                model_id_var = CloudServerManager.CurCare._moduleID,
                                username_var = tableData["username_var"],
                                screen_name_var = tableData["screen_name_list_var"],
                                context_var = tableData["context"],
                                result_var = tableData["result_var"]
                            };
                            ShenceDataReport.GetInstance().DataReport("lct_bind_screen", new List<object>() { ShenceData });
                        }
                    }
                    #endregion

                    #region 备份发送上报
                    else if ("点屏固化成功" == key || "确认备份" == key || "取消备份" == key || "发送" == key
                        || "发送到硬件" == key || "发送到接收卡" == key)
                    {
                        // These operations go through ShenceCommand.SendMessageBySC under
                        // "operation_LCT", the same event name reportShenCeData uses, with fixed
                        // context_var and file_name_var values.
                        var ShenceData = new
                        {
                            mac_var = ShenceDataConfig.Instance().GetMac(),
                            os_var = ShenceDataConfig.Instance().GetOSVersion(),
                            version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                            operation_var = key,
                            sn_var = sn,
                            lct_sn_var = CloudServerManager.CurCare._sn,
                            model_var = model,
                            type_var = type,
                            is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                            model_id_var = CloudServerManager.CurCare._moduleID,
                            context_var = "LCT",
                            file_name_var = "桌面软件",
                            sndWidth_var = widthList,
                            rcvWidth_var = heightList,
                            combine_var = combitionList
                        };
                        ShenceCommand.SendMessageBySC("operation_LCT", new List<object>() { ShenceData });
                    }
                    else if ("云端恢复发送卡" == key || "云端恢复接收卡" == key || "云端恢复连屏" == key || "本地恢复发送卡" == key
                        || "本地恢复接收卡" == key || "本地恢复连屏" == key)
                    {
                        // Restore operations need all four fields. Here context and lct_node_var
                        // are sent as separate fields, unlike in the backup-bind branch.
                        if (tableData.Contains("context") &&
                            tableData.Contains("lct_node_var") && tableData.Contains("file_name_var") && tableData.Contains("result_var"))
                        {
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                operation_var = key,
                                sn_var = sn,
                                lct_sn_var = CloudServerManager.CurCare._sn,
                                model_var = model,
                                type_var = type,
                                model_id_var = CloudServerManager.CurCare._moduleID,
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                                sndWidth_var = widthList,
                                rcvWidth_var = heightList,
                                combine_var = combitionList,
                                context_var = tableData["context"],
                                lct_node_var = tableData["lct_node_var"],
                                file_name_var = tableData["file_name_var"],
                                result_var = tableData["result_var"]
                            };
                            ShenceCommand.SendMessageBySC("lct_recovery", new List<object>() { ShenceData });
                        }
                    }
                    #endregion
                    #region 屏检测上报
                    else if ("全屏黑屏诊断" == key || "局部黑屏诊断" == key || "亮度诊断" == key || "4G问题诊断" == key
                        || "有线网络诊断" == key|| "点击获取帮助" == key)
                    {
                        // result and reason are read without a Contains check. When they are
                        // absent the Hashtable indexer returns null, so the event is still sent
                        // with those fields null.
                        var ShenceData = new
                        {
                            mac_var = ShenceDataConfig.Instance().GetMac(),
                            os_var = ShenceDataConfig.Instance().GetOSVersion(),
                            version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                            operation_var = key,
                            sn_var = sn,
                            lct_sn_var = CloudServerManager.CurCare._sn,
                            model_var = model,
                            type_var = type,
                            is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否",
                            model_id_var = CloudServerManager.CurCare._moduleID,
                            context_var = "LCT",
                            file_name_var = "桌面软件",
                            sndWidth_var = widthList,
                            rcvWidth_var = heightList,
                            combine_var = combitionList,
                            result_var = tableData["result"],
                            reason_var = tableData["reason"]
                        };
                        ShenceCommand.SendMessageBySC("lct_troubleshooting", new List<object>() { ShenceData });
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Catching here keeps a reporting failure from faulting the task; only the
                    // event for this call is lost.
                    SystemLogCtrl.Error("Error:" + ex.ToString());
                }
            });
        }
        /// <summary>
        /// Returns one "同步" entry for each comma-separated item in snList, joined by commas; the SN
        /// values themselves are not inspected. Example: "A,B,C" gives "同步,同步,同步". A null or empty
        /// list gives "".
        /// </summary>
        private string GetRegisterScreensDeviceType(string snList)
        {
            string deviceType = "";
            if (!string.IsNullOrEmpty(snList))
            {
                // Split keeps empty entries, so "A,,B" still counts as three items.
                string[] snArr = snList.Split(',');
                foreach (string sn in snArr)
                {
                    deviceType += "同步,";
                }
            }
            if (!string.IsNullOrEmpty(deviceType))
            {
                deviceType = deviceType.Substring(0, deviceType.Length - 1);
            }
            return deviceType;
        }
        /// <summary>
        /// For each SN in snList, finds the first device whose FirstSenderSN equals the SN without
        /// its last three characters, and appends that device's type name. An SN with no matching
        /// device adds nothing, so the result can be shorter than the input list.
        /// </summary>
        private string GetRegisterScreensSnType(string snList)
        {
            string snType = "";
            if (!string.IsNullOrEmpty(snList))
            {
                string[] snArr = snList.Split(',');
                foreach (string sn in snArr)
                {
                    // Reads _proxy.EquipmentTable, not the OriginalEquipmentTable that the start
                    // event walks.
                    foreach (string key in _proxy.EquipmentTable.Keys)
                    {
                        EquipmentInfo equipInfo = _proxy.EquipmentTable[key];
                        // Example: "ABC123001" is cut to "ABC123" before the comparison. An entry
                        // shorter than three characters makes Substring throw, and
                        // HandleShenceData's catch logs the exception.
                        if (sn.Substring(0, sn.Length - 3) == equipInfo.FirstSenderSN)
                        {
                            snType += CustomTransform.GetDeviceTypeLanguage(CustomTransform.ModelIdToNSCarType((int)equipInfo.ModuleID)) + ",";
                            break;
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(snType))
            {
                snType = snType.Substring(0, snType.Length - 1);
            }
            return snType;
        }
        /// <summary>
        /// Maps each port in portList to "标准屏" or "复杂屏" by looking up that port's display in
        /// _allCommPortLedDisplayDic. Consecutive repeats of the same port pick successive displays
        /// on that port.
        /// </summary>
        private string GetRegisterScreensType(string portList)
        {
            string registerScreensType = "";
            try
            {
                if (!string.IsNullOrEmpty(portList))
                {
                    string[] portArr = portList.Split(',');
                    // index and port track the current run of identical adjacent ports.
                    int index = 0;
                    string port = "";
                    foreach (string p in portArr)
                    {
                        // index counts only consecutive repeats. "COM3,COM3,COM4" uses COM3[0],
                        // COM3[1] and COM4[0], while "COM3,COM4,COM3" uses index 0 for every
                        // entry.
                        if (port == p)
                        {
                            index += 1;
                        }
                        else
                        {
                            index = 0;
                            port = p;
                        }
                        // Ports not in the dictionary add no entry, so the output can have fewer
                        // items than portList.
                        if (_allCommPortLedDisplayDic.ContainsKey(p))
                        {
                            // Uses the index-th display on the port. A run longer than the port's
                            // display list makes this indexer throw, and the catch below handles
                            // it.
                            LEDDisplyType ds = _allCommPortLedDisplayDic[p][index].Type;
                            // Because enum names are compared, only StandardType maps to "标准屏".
                            // Any other value, including one with no defined name, maps to "复杂屏".
                            registerScreensType += LEDDisplyType.StandardType.ToString() == Enum.GetName(typeof(LEDDisplyType), ds) ? "标准屏" : "复杂屏";
                            registerScreensType += ",";
                        }
                    }
                }
                if (!string.IsNullOrEmpty(registerScreensType))
                {
                    registerScreensType = registerScreensType.Substring(0, registerScreensType.Length - 1);
                }
            }
            catch (Exception)
            {

            }
            // If anything in the try block throws, the text built so far is returned as it is,
            // without its final comma trimmed.
            return registerScreensType;
        }
        /// <summary>
        /// Describes the card in CloudServerManager.CurCare. With module ID 0, detailtype and type
        /// both stay empty and sn stays CurCare._sn.
        /// </summary>
        private void GetCurrentLoginCardInfo(out string sn, out string detailtype, out string type)
        {
            sn = CloudServerManager.CurCare._sn;
            detailtype = "";
            type = "";
            if (CloudServerManager.CurCare._moduleID != 0)
            {
                detailtype = CustomTransform.GetDeviceTypeLanguage(CustomTransform.ModelIdToNSCarType((int)CloudServerManager.CurCare._moduleID));
                type = HardwareInfoList.IsAsynchronous((int)CloudServerManager.CurCare._moduleID) ? "异步" : "同步";
            }
            // For asynchronous cards the SN is replaced by AsyncDeviceVersion's RealSN. type is
            // only set when the module ID is non-zero, so an unset module never reaches this
            // branch.
            if (type.Equals("异步"))
            {
                sn = AsyncDeviceVersion.Instance().RealSN;
            }
        }
        /// <summary>
        /// Reads the displays on the current port, named by CurCare._port_name, and builds three
        /// comma lists in the same order, one entry per display.
        /// </summary>
        private void GetScreenInfo(out string widthList, out string heightList, out string combitionList)
        {
            widthList = "";
            heightList = "";
            combitionList = "";
            var key = CloudServerManager.CurCare._port_name;
            if (_allCommPortLedDisplayDic.ContainsKey(key))
            {
                foreach (var item in _allCommPortLedDisplayDic[key])
                {
                    // GetScreenSize is called separately for the width and the height of each
                    // display.
                    widthList += item.GetScreenSize().Width.ToString();
                    widthList += ",";
                    heightList += item.GetScreenSize().Height.ToString();
                    heightList += ",";
                    combitionList += LEDDisplyType.StandardType.ToString() == Enum.GetName(typeof(LEDDisplyType), item.Type) ? "标准屏" : "复杂屏";
                    combitionList += ",";
                }
            }
            // All three lists gain one entry per display, so they are empty or non-empty together,
            // and each loses exactly its trailing comma. Example: a 1920x1080 standard display
            // plus a 640x480 other display gives "1920,640", "1080,480" and "标准屏,复杂屏".
            if (!string.IsNullOrEmpty(widthList) && !string.IsNullOrEmpty(heightList) && !string.IsNullOrEmpty(combitionList))
            {
                widthList = widthList.Substring(0, widthList.Length - 1);
                heightList = heightList.Substring(0, heightList.Length - 1);
                combitionList = combitionList.Substring(0, combitionList.Length - 1);
            }
        }
        #endregion  上报

        /// <summary>
        /// Handles two operation values on a background task: "安装" reports a first launch, and "连屏"
        /// reports newly seen synchronous senders. Unlike HandleShenceData, this method has no
        /// try/catch, so an exception here is not logged by it.
        /// </summary>
        private void reportShenCeData(string operation)
        {
            Task.Factory.StartNew(() =>
            {
                if (operation == "安装")
                {
                    // The FirstLaunch app setting gates the install event. Convert.ToBoolean
                    // returns false for a missing (null) setting and throws FormatException for
                    // text other than true or false.
                    string strSta = ConfigurationManager.AppSettings["FirstLaunch"];
                    SystemLogCtrl.Info(string.Format("tester test0 :{0}", strSta));

                    if (Convert.ToBoolean(strSta))
                    {
                        // The flag is written as false before the event is sent, not after the
                        // send succeeds.
                        ShenceDataHelper.SetConfigValue("FirstLaunch", "false");
                        var ShenceData = new
                        {
                            mac_var = ShenceDataConfig.Instance().GetMac(),
                            os_var = ShenceDataConfig.Instance().GetOSVersion(),
                            version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                            operation_var = operation,
                            sn_var = "",
                            model_var = "",
                            type_var = "",
                            context_var = "LCT",
                            file_name_var = "桌面软件",
                        };
                        ShenceCommand.SendMessageBySC("operation_LCT", new List<object>() { ShenceData });
                    }
                }
                else if (operation == "连屏")
                {
                    // All new devices found in this call are collected into one list and sent in a
                    // single SendMessageBySC call.
                    List<object> ShenceDataList = new List<object>();
                    foreach (string key in _proxy.EquipmentTable.Keys)
                    {
                        var equipInfo = _proxy.EquipmentTable[key];
                        // _DeviceList remembers reported SNs across calls, so each synchronous
                        // sender is reported at most once while the list holds it. Asynchronous
                        // devices are skipped before being added, so they are checked again and
                        // skipped on every call.
                        if (!_DeviceList.Contains(equipInfo.FirstSenderSN))
                        {
                            if (HardwareInfoList.IsAsynchronous((int)equipInfo.ModuleID)) continue;
                            _DeviceList.Add(equipInfo.FirstSenderSN);
                            // model_var is the NSCardType member name for the module ID, or null
                            // when no member has that value. The sender SN fills both sn_var and
                            // lct_sn_var.
                            var ShenceData = new
                            {
                                mac_var = ShenceDataConfig.Instance().GetMac(),
                                os_var = ShenceDataConfig.Instance().GetOSVersion(),
                                version_var = ShenceDataConfig.Instance().GetLCTVersion(),
                                operation_var = "连屏",
                                type_var = "同步",
                                sn_var = equipInfo.FirstSenderSN,
                                model_var = Enum.GetName(typeof(NSCardType), equipInfo.ModuleID),
                                lct_sn_var = equipInfo.FirstSenderSN,
                                model_id_var = equipInfo.ModuleID,
                                context_var = "LCT",
                                file_name_var = "桌面软件",
                                is_demo_var = _curSystemType == SystemType.CtrlBox ? "是" : "否"
                            };
                            ShenceDataList.Add(ShenceData);
                        }
                    }

                    // Nothing is sent when no new synchronous sender was found.
                    if (ShenceDataList.Count > 0)
                    {
                        ShenceCommand.SendMessageBySC("operation_LCT", ShenceDataList);
                    }
                }
            });
        }
        /// <summary>
        /// Writes the default password file, with the Advanced password type, into Resource under
        /// the application's startup folder. GetPassWord reads this same path as its last fallback.
        /// </summary>
        private void CreateDefaultPasswordFile()
        {
            string strPath =
                string.Format(System.Windows.Forms.Application.StartupPath + "{0}", "\\Resource\\" + "PassWord.xml");
            string enmType = PasswordLogType.Advanced.ToString();
            SyveTra.GigabitSystem.Files.PasswordLogFile.CreateDefaultPasswordFile(strPath, enmType, "666");
        }

        /// <summary>
        /// Sets ADVANCED_USER_PW from the first password file found, checked in this order: the
        /// Config folder XML, the Config folder txt, then the XML in the install Resource folder.
        /// If none yields a password, the field keeps its previous value.
        /// </summary>
        private void GetPassWord()
        {
            string path = null;
            string password = null;
            //1.从Config文件夹下读取XML格式的密码文件读取
            path = string.Format(ConstValue.CONFIG_FOLDER + "{0}", "PassWord.xml");
            // Once this file exists the search ends here, even if reading it fails, so the txt and
            // Resource files are not consulted.
            if (File.Exists(path))
            {
                // Asks the XML reader for the Advanced-type entry, the same type
                // CreateDefaultPasswordFile writes.
                if (SyveTra.GigabitSystem.Files.PasswordLogFile.ReadPasswordFromXMLFile(path, PasswordLogType.Advanced.ToString(), out password))
                {
                    ADVANCED_USER_PW = password;
                    return;
                }
                return;
            }
            //2.从Config文件夹下读取txt格式的密码文件读取
            path = string.Format(ConstValue.CONFIG_FOLDER + "{0}", "PassWord.txt");
            // The same rule applies: an existing but unreadable txt file stops the search.
            if (File.Exists(path))
            {
                if (SyveTra.GigabitSystem.Files.PasswordLogFile.ReadPasswordFromTxTFile(path, out password))
                {
                    ADVANCED_USER_PW = password;
                    return;
                }
                return;
            }
            //3.从默认安装路径读取XML密码文件
            path = string.Format(Application.StartupPath + "{0}", "\\Resource\\" + "PassWord.xml");
            // No File.Exists check comes before this last attempt, so the outcome depends only on
            // the read call's return value.
            if (SyveTra.GigabitSystem.Files.PasswordLogFile.ReadPasswordFromXMLFile(path, PasswordLogType.Advanced.ToString(), out password))
            {
                ADVANCED_USER_PW = password;
            }
        }
    }
}

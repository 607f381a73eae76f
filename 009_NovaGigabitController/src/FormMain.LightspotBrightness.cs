/*
 * Saves each LED screen's global brightness before light-spot correction and writes it back
 * afterwards, over the service proxy `_proxy`. StartLightspotCorrection calls ReadScreenLum for
 * every screen. ReadScreenLum builds the screen's scanner addresses and starts an asynchronous
 * read of the global brightness register; the callback turns the byte into a percent and stores it
 * in lastscreenLum under the screen index. CloseLightspotCorrection then calls SetScreenLum for
 * each stored value, which broadcasts the percent back as a byte to the same master and
 * hot-standby ports. Restoring only works for screens whose read callback has already stored a
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Nova.Lct.Framework.Common;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.LEDScreenConfig;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;
using SyveTra.GigabitSystem.SystemConfig;
using Assistant = SyveTra.GigabitSystem.Assistant;
using HWConfigAccessor = SyveTra.GigabitSystem.HWConfigAccessor;
using Common.Log;

namespace Nova.GigabitController
{
    /// <summary>
    /// 程序主窗体
    /// </summary>
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region 变量定义
        /// <summary>
        /// Created in the signaled state, so the first WaitOne on it returns at once and the event
        /// then resets itself.
        /// </summary>
        private static AutoResetEvent autoResetEvent = new AutoResetEvent(true);

        /// <summary>
        /// Built from the application base directory, so the Lang folder is looked up beside the
        /// executable rather than in the working directory.
        /// </summary>
        private static String APPLICATION_LANG_PATH = AppDomain.CurrentDomain.BaseDirectory + "\\Lang\\";
        public static bool IsPingBossReloadShow = false;
        /// <summary>
        /// These SM_ numbers are the metric indexes passed to Win32 GetSystemMetrics, not sizes in
        /// pixels; the pixel widths in the comments are what the calls return.
        /// </summary>
        public static int SM_CYCAPTION = 4;
        //窗口标题栏高度
        public static int SM_CYSMCAPTION = 51;    //工具条标题栏高度
        public static int SM_CXFIXEDFRAME = 7;    //20px 左右边框宽度(不可变)
        public static int SM_CYFIXEDFRAME = 8;    //20px 上下边框宽度(不可变)
        public static int SM_CXFRAME = 32;    //4px   左右边框宽度
        public static int SM_CYFRAME = 33;
        public static int SM_CXEDGE = 45;    //1px 单侧边框
        public static int SM_CYEDGE = 46;
        /// <summary>
        /// Win32 SetWindowPos flag bits; they can be OR-ed together, for example SWP_NOSIZE |
        /// SWP_NOMOVE moves only the Z order.
        /// </summary>
        public static uint SWP_NOACTIVATE = 0x0010;
        public static uint SWP_NOSIZE = 0x0001;
        public static uint SWP_NOMOVE = 0x0002;
        public static uint SWP_SHOWWINDOW = 0x0040;
        public static uint SWP_HIDEWINDOW = 0x0080;
        public static uint SWP_NOZORDER = 0x0004;
        /// <summary>
        /// 异常通知参数描述
        /// </summary>
        private static List<OEDiscriptionItem> _oeDiscriptionItemList = null;
        #endregion 变量定义

        #region 图片质量引擎
        private static readonly object _imagequalityObj = new object();
        /// <summary>
        /// 16bit GammaBrightMinValue
        /// </summary> 
        public static int GammaBrightMinValueFor2053 = 13;
        /// <summary>
        /// 8BIt GammaBrightMinValue
        /// </summary>
        public static byte GammaBrightMinValuePercentFor2053 = 5;
        #endregion 图片质量引擎

        #region 功能
        /// <summary>
        /// 窗口类型
        /// </summary>
        private enum CurDisplayModule
        {
            /// <summary>
            /// 空
            /// </summary>
            None = 0,

            /// <summary>
            /// 屏幕配置
            /// </summary>
            ScreenConfig = 1,

            /// <summary>
            /// 屏幕参数
            /// </summary>
            Brightness = 2,

            /// <summary>
            /// 资源管理
            /// </summary>
            LibraryManager = 3,

            /// <summary>
            /// 校正
            /// </summary>
            Correction = 4,

            /// <summary>
            /// 节目控制
            /// </summary>
            DisplayCtrl = 5,

            /// <summary>
            /// 监控
            /// </summary>
            Monitor = 6,

            /// <summary>
            /// 功能卡
            /// </summary>
            FuncCard = 7,

            /// <summary>
            /// 全局设置
            /// </summary>
            GlobalSetting = 8,

            /// <summary>
            /// 组合屏幕
            /// </summary>
            CombineManager = 9,

            /// <summary>
            /// 检点
            /// </summary>
            PointDetect = 10,

            /// <summary>
            /// 图片预存
            /// </summary>
            PicturePrestore = 11,

            /// <summary>
            /// 颜色恢复
            /// </summary>
            ColorRestroe = 12,

            /// <summary>
            /// 专家模式
            /// </summary>
            ProfessorSetting = 13,

            /// <summary>
            /// 批量修改
            /// </summary>
            MultiBatchControl = 14,

            /// <summary>
            /// 屏幕效果矫正
            /// </summary>
            ScreenEffectAdjust = 15, 

            /// <summary>
            /// 型号库管理
            /// </summary>
            ModelId = 16,

            /// <summary>
            /// 误码率检测
            /// </summary>
            ErrorBitTest = 17,

            /// <summary>
            /// 快速屏幕片数配置
            /// </summary>
            QuickScreenConfig = 18,
            /// <summary>
            /// 画质参数调试
            /// </summary>
            Imagequality = 19,

            /// <summary>
            /// 配置捆绑程序
            /// </summary>
            PingBossReload= 20,
            /// <summary>
            /// 捆绑程序配置
            /// </summary>
            PingBossConfig=21,
            /// <summary>
            /// 配置在线检测信息
            /// </summary>
            OnlineCheckCfg = 22,
            /// <summary>
            /// 捆绑程序
            /// </summary>
            PingBossPrivatization = 23,
            /// <summary>
            /// 箱体除湿
            /// </summary>
            BoxDehumid = 24,
            /// <summary>
            /// 黑屏待机配置
            /// </summary>
            BlackScreenSleep=25,
        }
        #endregion

        #region 属性

        /// <summary>
        /// Maps a screen's index in LEDDisplayInfoList to its last read global brightness as a
        /// percent from 0 to 100. Only the ReadBrightness callback fills it, and
        /// CloseLightspotCorrection reads it.
        /// </summary>
        private Dictionary<int, int> lastscreenLum = new Dictionary<int, int>();
        #endregion

        #region MyRegion
        #region read
        /// <summary>
        /// 定时清理历史日志
        /// </summary>
        private void ClearLogTimer(int maxRemainDay = 5)
        {
            // Runs on a background task, so the hourly-scale sleep never blocks the UI thread.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The loop has no exit condition; it ends only if ClearHistoryLog or Sleep
                    // throws, and the catch below then logs the error and the task finishes.
                    while (true)
                    {
                        LogHelper.ClearHistoryLog(maxRemainDay);
                        // 3600 * 1000 * 6 = 21,600,000 ms, which is six hours and still within int
                        // range.
                        Thread.Sleep(3600 * 1000 * 6);//每6小时操作一次
                    };
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error(
                   "Error:" + ex.Message);
                }
            });
        }

        private void StartLightspotCorrection()
        {
            // Screens are addressed by their position in LEDDisplayInfoList, and the same index is
            // used as the key in lastscreenLum.
            if (LEDDisplayInfoList != null && LEDDisplayInfoList.Count > 0)
            {
                for (int i = 0; i < LEDDisplayInfoList.Count; i++)
                {
                    // Each call only starts an asynchronous read, so lastscreenLum fills in later
                    // as the replies arrive, not when this loop ends.
                    ReadScreenLum(i);
                }
            }
        }
        private void CloseLightspotCorrection()
        {
            if (LEDDisplayInfoList != null && LEDDisplayInfoList.Count > 0)
            {
                for (int i = 0; i < LEDDisplayInfoList.Count; i++)
                {
                    // A screen whose read failed or has not completed yet has no entry and keeps
                    // its current brightness.
                    if (lastscreenLum.ContainsKey(i))
                    {
                        int lum = lastscreenLum[i];
                        // Only values that are not -1 are ever stored, so any entry found here is
                        // a real percent.
                        if (lum != -1)
                        {
                            SetScreenLum(i, lum);
                        }
                    }
                }
            }
        }
        private void ReadScreenLum(int selectedScreen)
        {
            try
            {
                // Gives up when there is no proxy or no equipment is connected; nothing is read,
                // and lastscreenLum keeps any older value.
                if (false == DetectSeverWhenSetInfo())
                {
                    return;
                }
                // Also needs the scan-board and module properties to be loaded before any hardware
                // access.
                if (_scanBoardProp == null
                    || _scanBoardProp.StandardLedModuleProp == null)
                {
                    return;
                }

                // isRead = true builds addresses with scanner index 0. Looking up
                // _selectedPortName in the dictionary throws if the key is missing, and the catch
                // below ends the call.
                List<Assistant.ScannerAddr> scanners = GetScreenAllPort(_selectedPortName, _allCommPortLedDisplayDic[_selectedPortName], selectedScreen, _senderRedundancyDic, true);
                ReadBrightness(scanners, selectedScreen);
            }
            catch (Exception e)
            {
                // The exception is only turned into a string and thrown away, so a failed read
                // leaves no trace apart from a missing entry in lastscreenLum.
                e.ToString();
            }
            return;
        }

        /// <summary>
        /// 读取亮度
        /// </summary>
        /// <param name="scanners"></param>
        /// <param name="selectedScreen"></param>
        private void ReadBrightness(List<Assistant.ScannerAddr> scanners, int selectedScreen)
        {
            if (false == DetectSeverWhenSetInfo())
            {
                return;
            }

            if (scanners != null && scanners.Count > 0)
            {
                // Only one scanner is read: the first whose SenderIndex is not 255, with all
                // screens assumed to share one global brightness. If none qualifies, First throws,
                // and ReadScreenLum's catch ends the read.
                Assistant.ScannerAddr asca = scanners.First(a => a.SenderIndex != 255);
                List<Assistant.ScannerAddr> scannerAddrs = new List<Assistant.ScannerAddr>();
                scannerAddrs.Add(asca);
                // Reads one byte from the global brightness register address.
                Assistant.ReadDataStruct readGlobalBrightness = new Assistant.ReadDataStruct(Nova.Equipment.Protocol.TGProtocol.AddressMapping.GlobalBrightnessAddr, 1, "ReadGlobalBrightness", 1000);
            
                // Returns at once; the lambda runs when the reply arrives, so any code that needs
                // lastscreenLum must not expect it to be set right after this call.
                SyveTra.GigabitSystem.Assistant.ScannerReader.ReadAllScannerData(_proxy, scannerAddrs, readGlobalBrightness).Then((List<Message.Common.PackageRequestReadData> res) =>
                {
                    if (res != null && res.Count > 0)
                    {
                        int lum = -1;
                        // Only the first reply is used, matching the single address sent.
                        var exp = res[0];
                        if (VerifyPackageResult(exp))
                        {
                            // Scales the 0–255 register byte to a percent, for example 128 → 12800
                            // / 255.0 = 50.196 → 50, and 255 → 100.
                            lum = (int)Math.Round(exp.Data[0] * 100 / 255.0);
                        }

                        // A failed package leaves lum at -1, and the earlier stored value for that
                        // screen is kept.
                        if (lum != -1 && lastscreenLum != null)
                        {
                            if (lastscreenLum.ContainsKey(selectedScreen))
                            {
                                // Overwrites an existing entry instead of adding it, because
                                // Dictionary.Add would throw on a duplicate key.
                                lastscreenLum[selectedScreen] = lum;
                            }
                            else
                            {
                                lastscreenLum.Add(selectedScreen, lum);
                            }
                        }

                    }
                });
            }
        }

        #endregion

        #region write
        private void SetScreenLum(int selectedScreen, int lum)
        {
            try
            {
                // Uses the same preconditions as ReadScreenLum; if they fail, the screen keeps
                // whatever brightness the correction left.
                if (false == DetectSeverWhenSetInfo())
                {
                    return;
                }

                if (_scanBoardProp == null
                    || _scanBoardProp.StandardLedModuleProp == null)
                {
                    return;
                }
                // isRead = false uses the scan-board broadcast address, so every scan board behind
                // each port gets the write, not just one scanner.
                List<Assistant.ScannerAddr> scanners = GetScreenAllPort(_selectedPortName, _allCommPortLedDisplayDic[_selectedPortName], selectedScreen, _senderRedundancyDic,false);
                SendBrightness(scanners,lum);
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
        #endregion
        private List<Assistant.ScannerAddr> GetScreenAllPort(string selectedPortName, List<ILEDDisplayInfo> lEDDisplayInfoList, int selectedScreen, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, bool isRead)
        {
            // Returns null rather than an empty list when there are no screens. SendBrightness
            // then passes the null on, and ReadBrightness skips it.
            if (lEDDisplayInfoList == null || lEDDisplayInfoList.Count == 0)
            {
                return null;
            }
            List<ScreenPortAddrInfo> screenPortAddrInfoList;
            // selectedScreen must be a valid index in the list; otherwise the indexer throws.
            lEDDisplayInfoList[selectedScreen].GetScreenPortAddrInfo(out screenPortAddrInfoList);
            if (screenPortAddrInfoList == null)
            {
                return null;
            }
            List<Assistant.ScannerAddr> scanners = new List<Assistant.ScannerAddr>();

            // Both branches build the same set of ports and differ only in the scanner address: 0
            // for reading, broadcast for writing.
            if (isRead)
            {
                //主Sender口
                screenPortAddrInfoList.ForEach(masterPort =>
                {
                    scanners.Add(new Assistant.ScannerAddr(selectedPortName, masterPort.SenderIndex, masterPort.PortIndex, 0));
                });

                //热备Sender口
                if (senderRedundancyDic != null && senderRedundancyDic.Count != 0 && senderRedundancyDic.ContainsKey(selectedPortName))
                {
                    if (senderRedundancyDic[selectedPortName] != null && senderRedundancyDic[selectedPortName].Count != 0)
                    {
                        // Adds a hot-standby sender port only when its master sender and port are
                        // already in the list. For example, master (sender 0, port 1) plus
                        // redundancy entry 0/1 → 1/1 gives two addresses. FindAll finishes before
                        // ForEach adds anything, so only master ports are matched.
                        senderRedundancyDic[selectedPortName].FindAll(w =>
                            scanners.FindIndex(w1 => w1.SenderIndex == w.MasterSenderIndex &&
                                                     w1.PortIndex == w.MasterPortIndex) >= 0).ForEach(slavePort =>
                        {
                            scanners.Add(new Assistant.ScannerAddr(selectedPortName, slavePort.SlaveSenderIndex, slavePort.SlavePortIndex, 0));
                        });
                    }
                }
            }
            else
            {
                //主Sender口
                screenPortAddrInfoList.ForEach(masterPort =>
                {
                    scanners.Add(new Assistant.ScannerAddr(selectedPortName, masterPort.SenderIndex, masterPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS));
                });

                //热备Sender口
                if (senderRedundancyDic != null && senderRedundancyDic.Count != 0 && senderRedundancyDic.ContainsKey(selectedPortName))
                {
                    if (senderRedundancyDic[selectedPortName] != null && senderRedundancyDic[selectedPortName].Count != 0)
                    {
                        senderRedundancyDic[selectedPortName].FindAll(w =>
                            scanners.FindIndex(w1 => w1.SenderIndex == w.MasterSenderIndex &&
                                                     w1.PortIndex == w.MasterPortIndex) >= 0).ForEach(slavePort =>
                        {
                            scanners.Add(new Assistant.ScannerAddr(selectedPortName, slavePort.SlaveSenderIndex, slavePort.SlavePortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS));
                        });
                    }
                }
            }
            return scanners;
        }
        private static HWConfigAccessor.Accessors.PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo GetAliveScan(ILCTServerBaseProxy serverProxy, string selectedPortName, ILEDDisplayInfo ledDisplay)
        {
            // Turns the asynchronous GetFirstAliveScan into a blocking call: the callback stores
            // the result and signals locker.
            AutoResetEvent locker = new AutoResetEvent(false);
            HWConfigAccessor.Accessors.PollingScannerRegister.PollingScannerRegisterAccessor pollingScannerRegisterAccessor = new HWConfigAccessor.Accessors.PollingScannerRegister.PollingScannerRegisterAccessor(serverProxy);

            HWConfigAccessor.Accessors.PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo linkInfo = null;
            // Returns before any request is sent if the port name is empty or there is no display.
            if (string.IsNullOrEmpty(selectedPortName) || ledDisplay == null)
            {
                SystemLogCtrl.Info(string.Format("param is null,_selectedPortName：{0}", selectedPortName));
                return null;
            }
            pollingScannerRegisterAccessor.GetFirstAliveScan(selectedPortName, ledDisplay).Then((HWConfigAccessor.Accessors.PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo ren) =>
            {
                linkInfo = ren;
                locker.Set();
            });
            // Waits up to 20 seconds. On timeout, it logs and returns whatever linkInfo holds,
            // which is still null unless the callback has already run.
            if (false == locker.WaitOne(20 * 1000, false))
            {
                SystemLogCtrl.Info("locker.WaitOne == false");
            }
            return linkInfo;
        }

        /// <summary>
        /// 发送亮度
        /// </summary>
        /// <param name="scanners"></param>
        /// <param name="brightValuePercent"></param>
        private void SendBrightness(List<Assistant.ScannerAddr> scanners, int brightValuePercent)
        {
    
            if (false == DetectSeverWhenSetInfo())
            {
                return;
            }
            // Converts the percent back to a byte, for example 50 / 100 * 255 = 127.5 → 128 and
            // 100 → 255. Math.Round rounds halves to even, so a value read as 128 (50%) writes
            // back 128.
            Assistant.WriteDataStruct writeGlobalBrightness = new Assistant.WriteDataStruct(Nova.Equipment.Protocol.TGProtocol.AddressMapping.GlobalBrightnessAddr, new byte[] { (byte)Math.Round(brightValuePercent / 100.0f * 255.0f) }, "", 1000);
            Assistant.ScannerSender.SendAllScannerData(_proxy, scanners, writeGlobalBrightness).Then(
            (List<bool> res) =>
            {
                // Marks the brightness for saving to hardware only when every scanner reported
                // success.
                if (VertifyResIsOk(res) && _saveDataToHWInfo != null)
                {
                    _saveDataToHWInfo.IsSaveBrightAdjustInfo = true;
                }
            });
        }


        /// <summary>
        /// 数据线写数据包是否成功
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        private bool VerifyPackageResult(Nova.Message.Common.PackageBase package)
        {
            if (package == null)
            {
                return false;
            }

            // A package counts as good only when all three are true: a method acknowledgement, a
            // successful port transfer and an ack code of 0.
            if (package.PackResult == Message.Common.PackageResults.PK_METHODACK &&
                   package.CommResult == Nova.IO.Port.CommResults.CR_SUCCESS &&
                    package.AckCode == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断资源集是否全部发送成功
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        bool VertifyResIsOk(List<bool> res)
        {
            // An empty or null result list counts as failure, so a send to no scanners never sets
            // the save flag.
            if (res == null || res.Count == 0)
            {
                return false;
            }
            // Stops at the first false; each entry must be true.
            for (int i = 0; i < res.Count; i++)
            {
                if (!res[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null if either list is empty. Otherwise it pairs every scanner with every write,
        /// scanner by scanner; for example, 2 scanners × 3 writes give 6 items.
        /// </summary>
        private List<Assistant.SpecifySendScannerData> GetspecifySendScannerDatas(List<Assistant.ScannerAddr> scanners, List<Assistant.WriteDataStruct> writeDataStructs)
        {
            if (scanners == null || scanners.Count == 0 ||
                writeDataStructs == null || writeDataStructs.Count == 0)
            {
                return null;
            }

            List<Assistant.SpecifySendScannerData> specifySends = new List<Assistant.SpecifySendScannerData>();
            for (int i = 0; i < scanners.Count; i++)
            {
                for (int j = 0; j < writeDataStructs.Count; j++)
                {
                    specifySends.Add(new Assistant.SpecifySendScannerData(scanners[i], writeDataStructs[j]));
                }
            }

            return specifySends;
        }

        /// <summary>
        /// 判断是否已连接服务及设备
        /// </summary>
        /// <returns></returns>
        private bool DetectSeverWhenSetInfo()
        {
            // Hardware access needs both a proxy and at least one entry in its equipment table;
            // every read and write path in this class checks this first.
            if (_proxy == null)
            {
                return false;
            }
            if (_proxy.EquipmentTable.Count <= 0)
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Pairs a serial port name with the card type found on it.
        /// </summary>
        private class ReadSysCOMInfo
        {
            public string PortName;
            public NSCardType HWCardType;

            public ReadSysCOMInfo(string portName, NSCardType hwCardType)
            {
                PortName = portName;
                HWCardType = hwCardType;
            }
        }

        /// <summary>
        /// Point-detection totals for one screen. Equality and ordering both depend only on
        /// ScreenName, so two entries with the same name but different counts are equal.
        /// </summary>
        private class EmailPointDetectInfo : ICloneable, IComparable, IEquatable<EmailPointDetectInfo>
        {
            public string ScreenName;
            public int AllPointCount;
            public int AllErrPointCount;
            public int AllScanBCount;
            public int ErrScanBCount;

            /// <summary>
            /// Copies all five fields into a new instance.
            /// </summary>
            public object Clone()
            {
                return new EmailPointDetectInfo()
                {
                    ScreenName = ScreenName,
                    AllErrPointCount = AllErrPointCount,
                    AllPointCount = AllPointCount,
                    AllScanBCount = AllScanBCount,
                    ErrScanBCount = ErrScanBCount
                };
            }

            public bool Equals(EmailPointDetectInfo other)
            {
                if (other == null)
                {
                    return false;
                }
                // The counts are ignored, so Contains or IndexOf on a list finds a screen's entry
                // by name alone.
                if (other.ScreenName == ScreenName)
                {
                    return true;
                }
                return false;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                // Any object that is not EmailPointDetectInfo, or is null, is unequal; otherwise
                // the typed Equals compares names.
                EmailPointDetectInfo info = obj as EmailPointDetectInfo;
                if (info == null)
                {
                    return false;
                }
                return Equals(info);
            }

            public int CompareTo(object obj)
            {
                EmailPointDetectInfo info = obj as EmailPointDetectInfo;
                // Sorting uses ordinary string comparison of the screen names.
                return ScreenName.CompareTo(info.ScreenName);
            }
        }

        /// <summary>
        /// Delegate types that fix the signatures of methods called through them; each one takes
        /// just the arguments its name suggests, such as the message and cancel-button flag for the
        /// progress form.
        /// </summary>
        private delegate void AsyscOpenMonitorDel(bool isDisplay, string commandText);

        private delegate void ChangeDeviceListDele(Dictionary<string, EquipmentInfo> equipmentTable);

        private delegate void ChangeProcessStatusDele(string strMsg);

        private delegate void ChangeSoftwareModeDele(bool isNoHardware);

        private delegate void ChangeSystemDisplayDele();

        private delegate void CloseProcessFormDele();

        private delegate void ReadSoftwareInfoCompeleteDele(object sender, SyveTra.GigabitSystem.CommonInfoAccessor.CommonInfoCompeleteArgs args);

        private delegate bool RegisterToServerDele(SystemType sysType);

        /// <summary>
        /// Takes the owner form, text, title, buttons and icon type, and returns the button the
        /// user chose as a DialogResult.
        /// </summary>
        private delegate DialogResult ShowCustomMessageBoxDele(Form parent, string sMsg, string sTitle, MessageBoxButtons Button, Nova.Windows.Forms.MessageBoxIconType messageType);

        private delegate void ShowProcessFormDele(string msg, bool isShowCancelButton);

        private delegate void StartPowerForm(bool enable);

        private delegate void UpdateAsynControlDele(bool enable);
    }

    
}

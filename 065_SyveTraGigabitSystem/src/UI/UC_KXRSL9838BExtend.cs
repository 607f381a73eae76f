/*
 * Edits and sends settings for one LED chip type. Gain levels and a signal output direction are
 * held in an extend-property object, which is copied to and from the screen controls, merged into
 * a scan board property and written to hardware registers. A shared flag, _isSyncingFromRegister,
 * is raised whenever code fills controls, so their change handlers do not write those values back.
 * Values assigned through ScanBdProp before the Load event are what the controls first show.
 * Settings can also be exported to, and imported from, a plain text file of "key: value" lines.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass;
using Nova.Windows.Forms;
using Nova.Message.Common;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.UI.NewChip;

namespace SyveTra.GigabitSystem.UI
{
    public partial class UC_KXRSL9838BExtend : UC_ChipExtendBase
    {
        /// <summary>
        /// Folder under the application base directory where import and export dialogs start; both
        /// click handlers create it if it is missing.
        /// </summary>
        const string CONFIG_DIR_NAME = "RZV2ConfigFile";//配置文件夹名
        /// <summary>
        /// Baseline timing values taken from the last scan board property assigned through
        /// ScanBdProp or from a successful import; ResetScanBdPropData writes them back before each
        /// save. _RZ_T1L holds the RZ_T1H value.
        /// </summary>
        private ushort _RZ_T1L;
        private ushort _RZ_T0L;
        private ushort _RZ_T;
        /// <summary>
        /// True while code, not the user, changes controls; the change handlers return early so
        /// these updates do not feed back into _extendProperty.
        /// </summary>
        private bool _isSyncingFromRegister;
        /// <summary>
        /// Working copy edited by this page; it is replaced by a clone whenever a matching scan
        /// board property is assigned.
        /// </summary>
        private ChipKXRSL9838BRGBVExtendProperty _extendProperty = new ChipKXRSL9838BRGBVExtendProperty();
        private ScanBoardProperty _scanBoardProperty = new ScanBoardProperty();

        public override byte ChipLibVersion
        {
            get
            {
                return 0;
            }
        }

        public override ScanBoardProperty ScanBdProp
        {
            get
            {
                // The getter pushes the page's current values onto the scan board's chip property,
                // but only when that property has this chip's extend type.
                if (_scanBoardProperty?.ChipPropey is ChipKXRSL9838BRGBVExtendProperty extend)
                {
                    _extendProperty.CopyTo(extend);//同步属性 【页面属性 >>> 扫描板属性】
                }
                return _scanBoardProperty;
            }
            set
            {
                // A clone is kept so edits on this page do not touch the assigned object until
                // saved, and the three timing fields become the baseline. If the chip property has
                // another type, _extendProperty and the baseline are left unchanged.
                if (value.ChipPropey is ChipKXRSL9838BRGBVExtendProperty extProp)
                {
                    _extendProperty = (ChipKXRSL9838BRGBVExtendProperty)extProp.Clone();
                    _RZ_T1L = extProp.RZ_T1H;
                    _RZ_T0L = extProp.RZ_T0L;
                    _RZ_T = extProp.RZ_T;
                }
                _scanBoardProperty = value;//更新历史配置属性
            }
        }

        public UC_KXRSL9838BExtend()
        {
            InitializeComponent();
            // Fixes the chip type for this control; export writes its code into the file and uses
            // its text in the default file name.
            ChipType = new ChipType(577, false);
        }

        #region 初始化
        private void UC_KXRSL9838BExtend_Load(object sender, EventArgs e)
        {
            UpdateLanguage();
            UpdateNormalUI();
            InitCurrentGain();
            // Width is forced to 674 while the height set by the host is kept.
            Size = new System.Drawing.Size(674, Size.Height);
        }
        #endregion

        #region 获取扫描板属性数据
        /// <summary>
        /// 获取保存页面常规数据
        /// </summary>
        public override void SaveDataParam()
        {
            // Order matters: controls are read into _extendProperty first, then the timing
            // baseline overwrites the timing fields, then gains are copied onto the scan board
            // property.
            GetNormalFromUI();//获取页面属性 >>> 扫描板保存属性
            ResetScanBdPropData();
            uC_ChipCurrentGain1.GetCurrentGain(out int ra, out int ga, out int ba);
            _scanBoardProperty.RedGain = ra;
            _scanBoardProperty.GreenGain = ga;
            _scanBoardProperty.BlueGain = ba;
            // VRedGain receives the red gain as well.
            _scanBoardProperty.VRedGain = ra;
            _scanBoardProperty.ChipPropey = _extendProperty;
            // Reading ScanBdProp runs its getter, which copies _extendProperty onto the chip
            // property once more.
            _extendProperty?.CopyTo(ScanBdProp?.ChipPropey as ChipKXRSL9838BRGBVExtendProperty);
        }

        /// <summary>
        /// 恢复扫描板属性值
        /// </summary>
        private void ResetScanBdPropData()
        {
            // Timing fields are not edited on this page, so only values from ScanBdProp's setter
            // or a successful import reach the saved property.
            _extendProperty.RZ_T1H = _RZ_T1L;
            _extendProperty.RZ_T0L = _RZ_T0L;
            _extendProperty.RZ_T = _RZ_T;
        }

        private void ApplyLinkedParam(Action applyAction)
        {
            // A null action is ignored.
            if (_isSyncingFromRegister) return;
            applyAction?.Invoke();
        }
        #endregion

        #region UI 属性交互逻辑
        private void UpdateNormalUI()
        {
            // Restoring the previous value instead of clearing it keeps the flag raised when this
            // is called from LoadConfigFromFile, which has raised it too.
            bool previousState = _isSyncingFromRegister;
            _isSyncingFromRegister = true;
            try
            {
                uC_ChipCurrentGain1.SetCurrentGain(_extendProperty.RedGain, _extendProperty.GreenGain, _extendProperty.BlueGain);
                if (comboBox_SignalOutputDirection.Items.Count > 0)
                {
                    // Direction 1 selects the second item ("DR"); any other value selects the
                    // first.
                    comboBox_SignalOutputDirection.SelectedIndex = _extendProperty.SignalOutputDirection == 1 ? 1 : 0;
                }
            }
            finally
            {
                _isSyncingFromRegister = previousState;
            }
        }

        private void GetNormalFromUI()
        {
            // Gain configuration is switched on every time the page is read.
            _extendProperty.OpenGainConfig = true;
            uC_ChipCurrentGain1.GetCurrentGain(out int red, out int green, out int blue);
            _extendProperty.RedGain = red;
            _extendProperty.GreenGain = green;
            _extendProperty.BlueGain = blue;
            // SelectedIndex −1 (nothing selected) maps to direction 0.
            _extendProperty.SignalOutputDirection = (ushort)(comboBox_SignalOutputDirection.SelectedIndex == 1 ? 1 : 0);
        }
        #endregion

        #region 发送命令
        private void crystalButton_SendData_Click(object sender, EventArgs e)
        {
            SendRegData();
        }

        private void SendRegData()
        {
            if (_extendProperty == null) return;
            // SaveDataParam runs first so the bytes sent reflect the current controls.
            SaveDataParam();
            byte[] AFAInfoData = _extendProperty.GetFirstGroupBytes();
            byte[] AFABInfoData = _extendProperty.GetSecondGroupBytes();
            byte[] SelfCheckData = _extendProperty.GetThirdGroupBytes();
            byte[] RDrvData = _extendProperty.GetFourthGroupBytes();
            // Five writes go to fixed register addresses; only the last carries a tag, which the
            // completion handler uses to decide what message to show.
            SendRegDataToHW(0x0200008D, AFAInfoData, "");
            SendRegDataToHW(0x020000EA, AFABInfoData, "");
            SendRegDataToHW(0x02000071, SelfCheckData, "");
            SendRegDataToHW(0x020000F5, RDrvData, "");
            SendRegDataToHW(0x1B000000, _extendProperty.GetSpecialGroupBytes(), "SetConfigRegisterFor1B");
        }
        private void SendRegDataToHW(uint dataAddr, byte[] data, string strTag)
        {
            // Example: 0x0200008D splits into high word 0x0200 and low word 0x008D.
            ushort addrHigh = (ushort)(dataAddr >> 16);
            ushort addrLow = (ushort)dataAddr;
            //发送的数据结构.
            PackageRequestWriteData regData = new PackageRequestWriteData(
                        SelectedPortName,
                        254,
                        255,
                        0x01,
                        0xFF,
                        0xFFFF,
                        addrHigh,
                        addrLow,
                        0x00,
                        CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                        strTag,
                        false,
                        data,
                        data.Length,
                        null,
                        new CompletePackageRequestEventHandler(CompleteRequestSendExtendData)
                        );

            ServerProxy.SendRequestWriteData(regData);
        }
        private void CompleteRequestSendExtendData(object sender, CompletePackageRequestEventArgs e)
        {
            // Completion may arrive off the UI thread; it then re-enters itself through Invoke if
            // the control still has a live handle, otherwise the result is dropped.
            if (InvokeRequired == false)
            {
                string msg = string.Empty;
                // Only the request tagged SetConfigRegisterFor1B can show success; requests with
                // an empty tag show no message whether they succeed or fail.
                if (e.Request.AckCode == 0 && e.Request.CommResult == Nova.IO.Port.CommResults.Success && e.Request.PackResult == PackageResults.OK && e.Request.Tag == "SetConfigRegisterFor1B")
                {
                    msg = CustomTransform.GetLanguageStringDefault("SendExtendDataSuccessd", LanguageTable, "发送成功！");
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Infomation);
                }
                else if (e.Request.Tag != "")
                {
                    //发送失败
                    msg = CustomTransform.GetLanguageStringDefault("SendExtendDataFault", LanguageTable, "发送失败！");
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
            }
            else
            {
                if (!IsDisposed && Disposing == false && IsHandleCreated)
                {
                    CompletePackageRequestEventHandler eh = new CompletePackageRequestEventHandler(CompleteRequestSendExtendData);
                    Invoke(eh, new object[] { sender, e });
                }
            }
        }
        #endregion

        #region 电流增益
        /// <summary>
        /// 初始化电流增益
        /// </summary>
        private void InitCurrentGain()
        {
            if (_extendProperty == null) return;
            // Step info is handed to the gain control before any gain value is set on it.
            uC_ChipCurrentGain1.GainStepInfo = _extendProperty.CurrentGainStepInfo;

            // Upper bound used both to accept stored gains and to clamp the final values.
            int defaultMaxStep = 31;
            int red = _extendProperty.RedGain;
            int green = _extendProperty.GreenGain;
            int blue = _extendProperty.BlueGain;

            // 从历史扫描板属性恢复
            if (_scanBoardProperty != null)
            {
                // Example: a stored RedGain of 40 is out of range and ignored, so the extend value
                // is used; if that is 35, the clamp below makes it 31.
                if (_scanBoardProperty.RedGain >= 0 && _scanBoardProperty.RedGain <= defaultMaxStep)
                    red = _scanBoardProperty.RedGain;
                if (_scanBoardProperty.GreenGain >= 0 && _scanBoardProperty.GreenGain <= defaultMaxStep)
                    green = _scanBoardProperty.GreenGain;
                if (_scanBoardProperty.BlueGain >= 0 && _scanBoardProperty.BlueGain <= defaultMaxStep)
                    blue = _scanBoardProperty.BlueGain;
            }

            uC_ChipCurrentGain1.SetCurrentGain(
                Math.Max(0, Math.Min(defaultMaxStep, red)),
                Math.Max(0, Math.Min(defaultMaxStep, green)),
                Math.Max(0, Math.Min(defaultMaxStep, blue)));

            // Detaching first keeps a single subscription if Load runs more than once.
            uC_ChipCurrentGain1.CurrentGainChanged -= OnCurrentGainChanged;
            uC_ChipCurrentGain1.CurrentGainChanged += OnCurrentGainChanged;
        }

        private void OnCurrentGainChanged(int red, int green, int blue)
        {
            // Ignores gain events raised while code sets the gains, such as from UpdateNormalUI.
            if (_isSyncingFromRegister) return;
            ApplyLinkedParam(() =>
            {
                _extendProperty.RedGain = red;
                _extendProperty.GreenGain = green;
                _extendProperty.BlueGain = blue;
            });
        }
        #endregion

        #region UI 属性交互逻辑
        private void comboBox_SignalOutputDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            ApplyLinkedParam(() =>
            {
                _extendProperty.SignalOutputDirection = (ushort)(comboBox_SignalOutputDirection.SelectedIndex == 1 ? 1 : 0);
            });
        }
        #endregion

        #region 导入导出
        /// <summary>
        /// Writes one "key: value" line per setting; ChipName, OneSymbolPeriod and ZeroSymbolPeriod
        /// are written for reading only and are skipped on import.
        /// </summary>
        private void SaveConfigToFile(string filePath)
        {
            using (StreamWriter sw = new StreamWriter(filePath))
            {
                sw.WriteLine("ChipCode: {0}", ChipType.ChipCode);
                sw.WriteLine("ChipName: {0}", ChipTypeHelper.ChipName(ChipType));
                sw.WriteLine("Color: {0}", _scanBoardProperty.StandardLedModuleProp.SerialColorNum);
                sw.WriteLine("Dot: {0}", _scanBoardProperty.StandardLedModuleProp.SerialDotsNumPerColor);
                sw.WriteLine("comboxBaudRateRZ_T: {0}", _extendProperty.RZ_T);
                sw.WriteLine("numericUpDownBaudRate: {0}", _scanBoardProperty.DclkUnitCycle);
                sw.WriteLine("isOpenBaudRate: {0}", _extendProperty.Open_BTL);
                sw.WriteLine("OneSymbolPeriod: {0}", _extendProperty.RZ_T);
                sw.WriteLine("T1H: {0}", _extendProperty.RZ_T1H);
                // T1L is stored as DclkUnitCycle minus RZ_T, e.g. 20 − 6 = 14; the T1L case in
                // GetExtendValue adds RZ_T back.
                sw.WriteLine("T1L: {0}", _scanBoardProperty.DclkUnitCycle - _extendProperty.RZ_T);
                sw.WriteLine("ZeroSymbolPeriod: {0}", _extendProperty.RZ_T);
                sw.WriteLine("T0H: {0}", _extendProperty.RZ_T);
                sw.WriteLine("T0L: {0}", _extendProperty.RZ_T0L);
                uC_ChipCurrentGain1.GetCurrentGain(out int red, out int green, out int blue);
                sw.WriteLine("hScrollBar_RGain: {0}", red);
                sw.WriteLine("hScrollBar_GGain: {0}", green);
                sw.WriteLine("hScrollBar_BGain: {0}", blue);
                // An unselected box (index −1) is written as 0.
                sw.WriteLine("comboBox_SignalOutputDirection: {0}", comboBox_SignalOutputDirection.SelectedIndex == 1 ? 1 : 0);
            }
        }

        public bool LoadConfigFromFile(string filePath)
        {
            bool previousState = _isSyncingFromRegister;
            // The flag stays raised for the whole import so control changes made while parsing do
            // not trigger the handlers.
            _isSyncingFromRegister = true;
            try
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    string tmp;
                    while ((tmp = sr.ReadLine()) != null)
                    {
                        // Only text before the first colon is the key and text between the first
                        // and second colons is the value; lines with no colon are skipped.
                        string[] strArray = tmp.Split(':');
                        if (strArray.Length < 2) continue;
                        string strKey = strArray[0].Trim();
                        string strValue = strArray[1].Trim();
                        // Keys are applied in file order, so a bad line leaves earlier keys
                        // applied, skips the baseline update and UI refresh below, and returns
                        // false.
                        if (!GetExtendValue(strKey, strValue))
                            return false;
                    }
                    // A successful import becomes the new timing baseline that ResetScanBdPropData
                    // restores.
                    _RZ_T1L = _extendProperty.RZ_T1H;
                    _RZ_T0L = _extendProperty.RZ_T0L;
                    _RZ_T = _extendProperty.RZ_T;
                    UpdateNormalUI();
                }
            }
            finally
            {
                _isSyncingFromRegister = previousState;
            }
            return true;
        }

        private bool GetExtendValue(string key, string value)
        {
            try
            {
                switch (key)
                {
                    case "ChipCode":
                        // Parsing through decimal accepts values like "3.7", which truncate to 3;
                        // decimal values outside the target integer range throw and end in false.
                        ChipType.ChipCode = (int)decimal.Parse(value);
                        break;
                    case "Color":
                        _scanBoardProperty.StandardLedModuleProp.SerialColorNum = (byte)decimal.Parse(value);
                        break;
                    case "Dot":
                        _scanBoardProperty.StandardLedModuleProp.SerialDotsNumPerColor = (byte)decimal.Parse(value);
                        break;
                    case "comboxBaudRateRZ_T":
                        _extendProperty.RZ_T = (byte)decimal.Parse(value);
                        break;
                    case "numericUpDownBaudRate":
                        _scanBoardProperty.DclkUnitCycle = (byte)decimal.Parse(value);
                        break;
                    case "isOpenBaudRate":
                        _extendProperty.Open_BTL = Convert.ToBoolean(value);
                        break;
                    case "T1H":
                        _extendProperty.RZ_T1H = (ushort)decimal.Parse(value);
                        break;
                    case "T1L":
                        // Depends on RZ_T already being read; in an exported file
                        // comboxBaudRateRZ_T comes before T1L, so 14 + 6 restores 20.
                        _scanBoardProperty.DclkUnitCycle = (byte)((ushort)decimal.Parse(value) + _extendProperty.RZ_T);
                        break;
                    case "T0H":
                        // Overwrites RZ_T again; export writes the same RZ_T value under both
                        // keys.
                        _extendProperty.RZ_T = (ushort)decimal.Parse(value);
                        break;
                    case "T0L":
                        _extendProperty.RZ_T0L = (ushort)decimal.Parse(value);
                        break;
                    case "hScrollBar_RGain":
                        _extendProperty.RedGain = (int)decimal.Parse(value);
                        break;
                    case "hScrollBar_GGain":
                        _extendProperty.GreenGain = (int)decimal.Parse(value);
                        break;
                    case "hScrollBar_BGain":
                        _extendProperty.BlueGain = (int)decimal.Parse(value);
                        break;
                    case "comboBox_SignalOutputDirection":
                        // Parsed as int, not decimal, so "1.0" fails here.
                        int dirVal = int.Parse(value);
                        if (comboBox_SignalOutputDirection.Items.Count > 0)
                        {
                            comboBox_SignalOutputDirection.SelectedIndex = dirVal == 1 ? 1 : 0;
                        }
                        _extendProperty.SignalOutputDirection = (ushort)(dirVal == 1 ? 1 : 0);
                        break;
                    // Unknown keys are ignored and do not fail the import.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any parse or conversion error is logged and reported to the caller as false
                // instead of being thrown.
                SystemLogCtrl.Error("UC_KXRSL9838BExtend >> GetExtendValue >> " + ex.ToString());
                return false;
            }
            return true;
        }

        private void crystalButton_import_Click(object sender, EventArgs e)
        {
            string configDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME);
            if (!Directory.Exists(configDir))
            {
                Directory.CreateDirectory(configDir);
            }

            using (OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "TXT File (*.txt)|*.txt|All File (*.*)|*.*",
                InitialDirectory = configDir
            })
            {
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Cancelling the dialog changes nothing and shows no message.
                    if (!LoadConfigFromFile(openFileDialog.FileName))
                    {
                        string msg = CustomTransform.GetLanguageStringDefault("ImportFail", LanguageTable, "导入失败！");
                        CustomMessageBox.ShowCustomMessageBox(ParentForm, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    }
                    else
                    {
                        string msg = CustomTransform.GetLanguageStringDefault("ImportSuccess", LanguageTable, "导入成功！");
                        CustomMessageBox.ShowCustomMessageBox(ParentForm, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Infomation);
                    }

                }
            }
        }

        private void crystalButton_export_Click(object sender, EventArgs e)
        {
            string configDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME);
            if (!Directory.Exists(configDir))
            {
                Directory.CreateDirectory(configDir);
            }
            // Default file name is the chip type's text plus the current date as yyyyMMdd.
            string tmpFileName = $"{ChipType}_{DateTime.Now:yyyyMMdd}.txt";
            using (SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = "TXT File (*.txt)|*.txt|All File (*.*)|*.*",
                FileName = tmpFileName,
                InitialDirectory = configDir
            })
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The success message follows the write; an exception from the writer is not
                    // caught here.
                    SaveConfigToFile(saveFileDialog.FileName);
                    string msg = CustomTransform.GetLanguageStringDefault("ExportSuccess", LanguageTable, "导出成功！");
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Infomation);
                }
            }
        }
        #endregion
    }
}

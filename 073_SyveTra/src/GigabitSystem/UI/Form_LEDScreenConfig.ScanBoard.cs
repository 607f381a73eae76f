using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Factory;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Common.Public.Enums;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using ProtocalLibComomon;
using ScanBoardAccessor;
using ScanBoardFormatPainter;
using ScanBoardFormatPainter.Mode;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SyveTra.GigabitSystem.ChipMaker;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using SyveTra.GigabitSystem.Log;
using ThirdGenProtocolLib;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// The receiving-card tab of the screen configuration: reads the selected receiving card
    /// (output port and card of the window's sending card), shows and changes its parameters,
    /// sends and solidifies them, loads and saves them as a file and copies them to another card
    /// (format painter). ScanBdShow decides the route: CommonNewScanBd through 028's V3 commands
    /// (SendScanBoardParameters, the card's chip plug-in), NormalScanBd through the old stack
    /// (ScanBoardProperty, 055's reader, ScannerPropertyAccessor).
    /// </summary>
    public partial class Form_LEDScreenConfig
    {
        private NumericUpDown _numScanPort;
        private NumericUpDown _numScanCard;
        private NumericUpDown _numChipFrameRate;
        private NumericUpDown _numPaintPort;
        private NumericUpDown _numPaintCard;
        private PropertyGrid _gridScanBoard;
        private Panel _panelChip;

        /// <summary>The card read into the CommonNewScanBd page (028's shared card).</summary>
        public ReceiverCard ScanBoardCard { get; private set; }

        /// <summary>The card's chip plug-in on the CommonNewScanBd page.</summary>
        public IChipCommon ScanBoardChip { get; private set; }

        private void InitScanBoardTab()
        {
            _numScanPort = new NumericUpDown { Name = "numericUpDown_scanPort", Maximum = 255, Width = 50 };
            _numScanCard = new NumericUpDown { Name = "numericUpDown_scanCard", Maximum = 65534, Width = 60 };
            _numChipFrameRate = new NumericUpDown { Name = "numericUpDown_chipFrameRate", DecimalPlaces = 1, Minimum = 1, Maximum = 10000, Value = 60, Width = 70 };
            _numPaintPort = new NumericUpDown { Name = "numericUpDown_paintPort", Maximum = 255, Width = 50 };
            _numPaintCard = new NumericUpDown { Name = "numericUpDown_paintCard", Maximum = 65534, Width = 60 };
            FlowLayoutPanel bar = new FlowLayoutPanel { Name = "panel_scanBoard", Dock = DockStyle.Top, Height = 64 };
            bar.Controls.AddRange(new System.Windows.Forms.Control[]
            {
                new Label { Text = "Port", AutoSize = true }, _numScanPort, new Label { Text = "Card", AutoSize = true }, _numScanCard,
                ScanBoardButton("button_readScanBoard", "Read", () => ReadScanBoard()),
                new Label { Text = "Frame rate", AutoSize = true }, _numChipFrameRate,
                ScanBoardButton("button_sendScanBoard", "Send", () => SendScanBoard()),
                ScanBoardButton("button_solidScanBoard", "Solidify", () => SolidScanBoard()),
                ScanBoardButton("button_loadScanBoard", "Load File", () => ChooseScanBoardFile(new OpenFileDialog(), LoadScanBoardFile)),
                ScanBoardButton("button_saveScanBoard", "Save File", () => ChooseScanBoardFile(new SaveFileDialog(), SaveScanBoardFile)),
                new Label { Text = "Copy to port", AutoSize = true }, _numPaintPort, new Label { Text = "card", AutoSize = true }, _numPaintCard,
                ScanBoardButton("button_formatPainter", "Format Painter",
                    () => CopyScanBoardTo(new List<ScanBoardPositionNew> { ScanBoardPositionAt((int)_numPaintPort.Value, (int)_numPaintCard.Value) })),
            });
            _gridScanBoard = new PropertyGrid { Name = "propertyGrid_scanBoard", Dock = DockStyle.Fill, ToolbarVisible = false };
            _panelChip = new Panel { Name = "panel_chip", Dock = DockStyle.Right, Width = 320, AutoScroll = true };
            _labelScanner.Dock = DockStyle.Bottom;
            _labelScanner.Height = 24;
            _tabScanner.Controls.Add(_gridScanBoard);
            _tabScanner.Controls.Add(_panelChip);
            _tabScanner.Controls.Add(bar);
        }

        private static Button ScanBoardButton(string name, string text, Action click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += (s, e) => click();
            return button;
        }

        private void ChooseScanBoardFile(FileDialog dialog, Func<string, bool> job)
        {
            using (dialog)
            {
                dialog.Filter = ScanBdShow == ScanBdShowType.CommonNewScanBd ? "Receiving card (*.rcfgx)|*.rcfgx" : "Receiving card (*.rcfgx;*.xml)|*.rcfgx;*.xml";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    job(dialog.FileName);
                }
            }
        }

        private ScanBoardPositionNew ScanBoardPositionAt(int port, int card)
        {
            return new ScanBoardPositionNew { SelectedPortName = _selectedPortName, SenderIndex = 0, PortIndex = port, ScanBdIndex = card };
        }

        /// <summary>The card chosen on the tab.</summary>
        private ScanBoardPositionNew ScanBoardPosition => ScanBoardPositionAt((int)_numScanPort.Value, (int)_numScanCard.Value);

        private void ShowScanBoardStatus(string text)
        {
            _labelScanner.Text = text;
            SystemLogCtrl.Info("Form_LEDScreenConfig receiving card: " + text);
        }

        /// <summary>
        /// Selects the card for 028's V3 commands: the card of the window's sending card (the
        /// device service's port name) on the device-service route the main window joined.
        /// </summary>
        private MxControllerEquipment SelectScanBoard()
        {
            ScanBoardPositionNew position = ScanBoardPosition;
            MxControllerEquipment card = new MxControllerEquipment
            {
                IpAddress = _selectedPortName, OutputId = (uint)position.PortIndex, Index = (uint)position.ScanBdIndex, ConnectionMode = EquipmentConnectionMode.Mars
            };
            SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment> { card };
            SendScanBoardParameters.Instance.SetCommand(card);
            return card;
        }

        /// <summary>Reads the selected card into the page; false when it cannot be read.</summary>
        public bool ReadScanBoard()
        {
            if (ScanBdShow == ScanBdShowType.CommonNewScanBd)
            {
                MxControllerEquipment card = SelectScanBoard();
                return ShowReadCard(SendScanBoardParameters.Instance.ParamRead.ReadReceiverCardParam(card));
            }
            ScanBoardPositionNew position = ScanBoardPosition;
            FormatPainter painter = new FormatPainter(false);
            ScanBoardProperty read;
            ReadResult result = ReadResult.ReadFailed;
            if (!painter.ReadFormatPainterData(_serverProxy, position) || !painter.GetScanBoardPropertyByData(_serverProxy, position, out read, out result))
            {
                ShowScanBoardStatus("Receiving card not read: " + result);
                return false;
            }
            ShowScanBoardProperty(read);
            return true;
        }

        /// <summary>
        /// Shows a card 028 has read (from the card or a file). Its last step, the chip's page
        /// (ChipFactoryHelper.CreateUserControl, from Nova.SelnoTor.Plugins.ChipCommonUI.dll, which
        /// is not in this repository) leaves the card without its chip; the page then takes the
        /// chip's plug-in itself.
        /// </summary>
        private bool ShowReadCard(PackageReadResult read)
        {
            if (read.State != PackageResult.SuccessFul && read.ReadFailParamType != ReadFailType.NotKeepStaticParMode)
            {
                ShowScanBoardStatus("Receiving card not read: " + read.ReadFailParamType);
                return false;
            }
            ReceiverCard card = CommonConstValue.Instance.ReceiverCardInstance;
            if (card.ChipList == null || card.ChipList.Count == 0)
            {
                IChipCommon chip = NewChip(card);
                card.ChipList = chip == null ? new List<object>() : new List<object> { chip };
                card.SelectChipModelIndex = 0;
            }
            ScanBoardCard = card;
            ScanBoardChip = card.ChipList.Count > 0 ? card.ChipList[card.SelectChipModelIndex] as IChipCommon : null;
            if (ScanBoardChip != null && ScanBoardChip.FrequencyDefaults.Count > 0)
            {
                _numChipFrameRate.Value = (decimal)ScanBoardChip.FrequencyDefaults[ScanBoardChip.SelectIndex].FixedValue;
            }
            _gridScanBoard.SelectedObject = card.ConstData.CapabilityParam;
            ShowScanBoardStatus(ScanBoardChip == null ? "Receiving card read; its chip has no plug-in." : "Receiving card read: " + ScanBoardChip.ChipPlugin?.ChipName);
            return true;
        }

        /// <summary>
        /// The card's driver-chip plug-in, made on the card as ChipFactoryHelper.GetChip makes it
        /// (the dll of the chip's folder, loaded once into CommonConstValue.loadedAssemblies; the
        /// class of the card's frame-rate version, else its first; its plug-in attribute), without
        /// GetChip's WPF main page (ChipCommonUI) and page setting; initialised from the card.
        /// Null when the chip has no plug-in.
        /// </summary>
        private static IChipCommon NewChip(ReceiverCard card)
        {
            string name = ChipNameHelper.ChipRealNameToLogicalName((string)(ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            string path = ChipCommon.FileHelper.GetAllFilePath(ChipCommon.ConstValue.ChipDllPath + "\\" + name + "_Dic").FirstOrDefault(x => x.EndsWith(".dll"));
            if (path == null)
            {
                return null;
            }
            if (!CommonConstValue.loadedAssemblies.ContainsKey(path))
            {
                CommonConstValue.loadedAssemblies[path] = Assembly.Load(File.ReadAllBytes(path));
            }
            Assembly assembly = CommonConstValue.loadedAssemblies[path];
            Type type = ChipFactoryHelper.RetrunFrequency(assembly, card.FreqVersion ?? FreVerionEnum.None, null) ?? ChipFactoryHelper.RetrunFrequency(assembly, FreVerionEnum.None, null);
            if (type == null)
            {
                return null;
            }
            IChipCommon chip = (IChipCommon)Activator.CreateInstance(type);
            chip.ChipPlugin = (ChipPluginAttribute)type.GetCustomAttributes(typeof(ChipPluginAttribute), false)[0];
            chip.InitParam(TransferState.Received);
            return chip;
        }

        private void ShowScanBoardProperty(ScanBoardProperty prop)
        {
            ScanBoardProp = prop;
            _gridScanBoard.SelectedObject = prop;
            _panelChip.Controls.Clear();
            UserControl panel = ChipUIMaker.GetCapabilityControl(prop.StandardLedModuleProp.DriverChipType);
            if (panel != null)
            {
                // The chip panels take the card and the sending card as ScanBdProperty / SenderProperty (UC_Capability_Base has
                // neither), and the base clock of their DCLK divider tables (125 MHz) as ClkAndPhase, which they use for a
                // divider outside the table; the card's block holds no divider.
                panel.GetType().GetProperty("ClkAndPhase")?.SetValue(panel, new ClockAndPhaseValue { Clock = 125 });
                panel.GetType().GetProperty("ScanBdProperty")?.SetValue(panel, prop);
                panel.GetType().GetProperty("SenderProperty")?.SetValue(panel, _senderProp);
                panel.Dock = DockStyle.Fill;
                _panelChip.Controls.Add(panel);
            }
            ShowScanBoardStatus("Receiving card read: chip " + prop.StandardLedModuleProp.DriverChipType.ChipCode);
        }

        /// <summary>
        /// Sends the page's parameters to the selected card. CommonNewScanBd: the frame rate goes
        /// to the chip's selected preset (its capability recalculates the preset), then 028's
        /// SendScanBord. NormalScanBd: ScannerPropertyAccessor with the ScanBoardProperty.
        /// </summary>
        public bool SendScanBoard()
        {
            if (ScanBdShow == ScanBdShowType.CommonNewScanBd)
            {
                if (ScanBoardChip == null)
                {
                    ShowScanBoardStatus("Read a receiving card with a chip plug-in first.");
                    return false;
                }
                ScanBoardChip.FrequencyDefaults[ScanBoardChip.SelectIndex].FixedValue = (float)_numChipFrameRate.Value;
                ScanBoardChip.EditItem(ScanBoardChip.FrequencyDefaults[ScanBoardChip.SelectIndex]);
                SelectScanBoard();
                PackageResult sent = SendScanBoardParameters.Instance.Param.SendScanBord();
                ShowScanBoardStatus("Send: " + sent);
                return sent == PackageResult.SuccessFul;
            }
            WriteConfigRes result = SendScanBoardProperty(false);
            ShowScanBoardStatus("Send: " + result);
            return result == WriteConfigRes.WriteSuccess;
        }

        /// <summary>Stores the selected card's parameters in its flash.</summary>
        public bool SolidScanBoard()
        {
            if (ScanBdShow == ScanBdShowType.CommonNewScanBd)
            {
                SelectScanBoard();
                PackageResult solid = SendScanBoardParameters.Instance.Param.SolidParam();
                ShowScanBoardStatus("Solidify: " + solid);
                return solid == PackageResult.SuccessFul;
            }
            WriteConfigRes result = SendScanBoardProperty(true);
            ShowScanBoardStatus("Solidify: " + result);
            return result == WriteConfigRes.WriteSuccess;
        }

        /// <summary>Sends ScanBoardProp to the selected card (and stores it in flash) and waits for the result.</summary>
        private WriteConfigRes SendScanBoardProperty(bool isSaveToFlash)
        {
            if (_scanBoardProp == null)
            {
                return WriteConfigRes.SendFailed;
            }
            ScanBoardPositionNew position = ScanBoardPosition;
            WriteConfigRes result = WriteConfigRes.SendFailed;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                ScannerPropertyAccessor accessor = new ScannerPropertyAccessor(_serverProxy, _scanBoardProp, _selectedPortName, 0, ChipInherentPropertyDict,
                    false, null, res => { result = res; done.Set(); }, isSaveToFlash);
                accessor.SendParametersToAllScanBd(false, new List<ScanBoardPosition>
                {
                    new ScanBoardPosition { SenderIndex = position.SenderIndex, PortIndex = position.PortIndex, ScanBdIndex = position.ScanBdIndex }
                }, false, ScanBoardDataType.None, isSaveToFlash);
                done.WaitOne();
            }
            return result;
        }

        /// <summary>
        /// Loads a receiving-card file into the page: an .rcfgx through 028's reader (its blocks
        /// read as from the card), the old stack's .xml through CustomTransform.LoadScanProFileBySuffix.
        /// </summary>
        public bool LoadScanBoardFile(string fileName)
        {
            if (string.Equals(Path.GetExtension(fileName), ".rcfgx", StringComparison.OrdinalIgnoreCase))
            {
                MxControllerEquipment card = SelectScanBoard();
                return ShowReadCard(SendScanBoardParameters.Instance.ParamRcfgx.ReadReceiverCardParam(fileName, ImportFileType.ReceiverRcfgx, card));
            }
            ScanBoardProperty loaded = null;
            if (!CustomTransform.LoadScanProFileBySuffix(fileName, null, ref loaded))
            {
                ShowScanBoardStatus("File not loaded: " + fileName);
                return false;
            }
            ShowScanBoardProperty(loaded);
            return true;
        }

        /// <summary>
        /// Saves the page's card as an .rcfgx: a zip of the card's parameter bin (the blocks 028's
        /// SendScanBord builds for it, as ToBinPackage records them) and an xml naming the module,
        /// the two parts RcfgxFileHelper.ReadRcfgxFile reads. An .xml takes the NormalScanBd page's
        /// ScanBoardProperty as the old stack saves it, which LoadScanBoardFile reads back.
        /// </summary>
        public bool SaveScanBoardFile(string fileName)
        {
            if (string.Equals(Path.GetExtension(fileName), ".xml", StringComparison.OrdinalIgnoreCase))
            {
                return SaveScanBoardXml(fileName);
            }
            if (ScanBoardChip == null)
            {
                ShowScanBoardStatus("Read a receiving card with a chip plug-in first.");
                return false;
            }
            ProtocolLibV3Command command = (ProtocolLibV3Command)SendScanBoardParameters.Instance.Param;
            if (command.SendScanBord(isSend: false) != PackageResult.SuccessFul)
            {
                ShowScanBoardStatus("File not saved: " + fileName);
                return false;
            }
            string name = Path.GetFileNameWithoutExtension(fileName);
            File.Delete(fileName);
            using (ZipArchive zip = ZipFile.Open(fileName, ZipArchiveMode.Create))
            {
                WriteZipEntry(zip, name + ".bin", command.binPackAge.ToBinPackage().DataThree);
                WriteZipEntry(zip, name + ".xml", Encoding.UTF8.GetBytes(new System.Xml.Linq.XElement(RcfgxXmlRoot, new System.Xml.Linq.XElement("ModuleName", name)).ToString()));
            }
            ShowScanBoardStatus("Saved: " + fileName);
            return true;
        }

        /// <summary>
        /// Writes ScanBoardProp as FormMain.SaveScanProFile writes ScanPageInfo.xml: a copy stamped V2.0,
        /// its chip property taken from the module's chip where it has none, serialized with the chip classes.
        /// </summary>
        private bool SaveScanBoardXml(string fileName)
        {
            if (_scanBoardProp == null)
            {
                ShowScanBoardStatus("Read a receiving card first.");
                return false;
            }
            ScanBoardProperty saved = new ScanBoardProperty();
            _scanBoardProp.CopyTo(saved);
            saved.ProgramVersion = "V2.0";
            if (saved.ChipPropey == null && saved.StandardLedModuleProp != null)
            {
                saved.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(saved.StandardLedModuleProp.DriverChipType);
            }
            try
            {
                using (StreamWriter stream = new StreamWriter(fileName))
                {
                    new System.Xml.Serialization.XmlSerializer(typeof(ScanBoardProperty), ChipDataMaker.GetExtendPropertyTypeArr()).Serialize(stream, saved);
                }
            }
            catch (Exception ex)
            {
                ShowScanBoardStatus("File not saved: " + fileName + " " + ex.Message);
                return false;
            }
            ShowScanBoardStatus("Saved: " + fileName);
            return true;
        }

        /// <summary>Root element of an .rcfgx's xml (chosen: the reader takes only its ModuleName).</summary>
        private const string RcfgxXmlRoot = "ReceiverCard";

        private static void WriteZipEntry(ZipArchive zip, string name, byte[] data)
        {
            using (Stream stream = zip.CreateEntry(name).Open())
            {
                stream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Format painter: reads the selected card's parameter set (055's FormatPainter) and writes
        /// it to each target card; false when the set cannot be read or a card refuses a write.
        /// </summary>
        public bool CopyScanBoardTo(List<ScanBoardPositionNew> targets)
        {
            FormatPainter painter = new FormatPainter(false);
            if (!painter.ReadFormatPainterData(_serverProxy, ScanBoardPosition))
            {
                ShowScanBoardStatus("Format painter: the receiving card was not read.");
                return false;
            }
            List<RegisterFormatInfo> writes = painter.GetBinListData().Where(w => w.Data != null && w.Length > 0).ToList();
            bool ok = targets.All(target => writes.All(w => MarsDataSend.SendCommandByScanner(_serverProxy, target, w.ScanboardAddr, "FormatPainter", w.Data)));
            ShowScanBoardStatus("Format painter: " + (ok ? "copied" : "failed"));
            return ok;
        }
    }
}

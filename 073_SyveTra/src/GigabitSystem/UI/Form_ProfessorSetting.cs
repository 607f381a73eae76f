using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using LCT.Utils.Models;
using Nova.Resource.Language;
using ScanBoardFormatPainter;
using ScanBoardFormatPainter.Mode;
using SyveTra.GigabitSystem.Assistant;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.LEDScreenConfig;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Advanced colour settings: lists the screens of the physical displays handed over and the
    /// driver-chip current gain of the chosen screen. Each screen's first receiving card is read
    /// as 055's FormatPainter reads a card once the screens are handed over; ReadDataFinishEvent
    /// tells the main window when that read has finished. Send writes the chip's current-gain
    /// registers (GetCurrentGainSendCmds) to every card of the screen and its backup ports.
    /// </summary>
    public class Form_ProfessorSetting : ScreenListForm
    {
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly UC_ChipCurrentGain _currentGain;
        private readonly Button _buttonSend;
        private List<PhysicalDisplayInfo> _physicalDisplayInfoList;

        /// <summary>The chip read from each screen's card, when it has a current gain.</summary>
        private readonly Dictionary<ILEDDisplayInfo, ICurrentGainChip> _chips = new Dictionary<ILEDDisplayInfo, ICurrentGainChip>();

        public Form_ProfessorSetting(Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
            : base("Advanced colour settings", 640, 520)
        {
            _senderRedundancyDic = senderRedundancyDic;
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 120 };
            _currentGain = new UC_ChipCurrentGain { Name = "uC_ChipCurrentGain", Dock = DockStyle.Left, Enabled = false };
            _buttonSend = new Button { Name = "button_send", Text = "Send", Width = 80, Location = new Point(280, 80), Enabled = false };
            _buttonSend.Click += (s, e) => SendCurrentGain();
            bottom.Controls.Add(_currentGain);
            bottom.Controls.Add(_buttonSend);
            Controls.Add(bottom);
            ListScreens.SelectedIndexChanged += (s, e) => ShowCurrentGain();
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>Raised once the screens' cards are read (on the reading thread).</summary>
        public event Action ReadDataFinishEvent;

        public bool IsDemoMode { get; set; }

        /// <summary>What the main window saves to the hardware afterwards.</summary>
        public SaveDataToHWInfo SaveInfoToHW { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>The driver chips' built-in properties (gain steps per chip).</summary>
        public Dictionary<ChipType, ChipInfo> ScreenGainStepInfoDict { get; set; }

        /// <summary>The screens; handing them over (after ServerProxy, as the main window does) starts the read.</summary>
        public List<PhysicalDisplayInfo> PhysicalDisplayInfoList
        {
            get { return _physicalDisplayInfoList; }
            set
            {
                _physicalDisplayInfoList = value;
                ReadScreens();
            }
        }

        private void ReadScreens()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = ScreensOf(_physicalDisplayInfoList);
            ILCTServerBaseProxy proxy = ServerProxy;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                foreach (KeyValuePair<string, List<ILEDDisplayInfo>> port in displays)
                {
                    foreach (ILEDDisplayInfo screen in port.Value)
                    {
                        List<ScreenPortAddrInfo> ports;
                        if (!screen.GetScreenPortAddrInfo(out ports) || ports.Count == 0)
                        {
                            continue;
                        }
                        // Card 0 of the screen's first port, as the main window reads a screen.
                        ScanBoardPositionNew position = new ScanBoardPositionNew { SelectedPortName = port.Key, SenderIndex = ports[0].SenderIndex, PortIndex = ports[0].PortIndex, ScanBdIndex = 0 };
                        FormatPainter painter = new FormatPainter(false);
                        ScanBoardProperty prop;
                        ReadResult res;
                        if (painter.ReadFormatPainterData(proxy, position) && painter.GetScanBoardPropertyByData(proxy, position, out prop, out res) && prop.ChipPropey is ICurrentGainChip)
                        {
                            lock (_chips)
                            {
                                _chips[screen] = (ICurrentGainChip)prop.ChipPropey;
                            }
                        }
                    }
                }
                Action handler = ReadDataFinishEvent;
                if (handler != null)
                {
                    handler();
                }
            });
        }

        private void OnLoadJob()
        {
            FillScreenList(ScreensOf(PhysicalDisplayInfoList));
            if (ListScreens.Items.Count > 0)
            {
                ListScreens.Items[0].Selected = true;
            }
        }

        /// <summary>The chip read from the chosen row's screen.</summary>
        private ICurrentGainChip SelectedChip()
        {
            ICurrentGainChip chip = null;
            if (ListScreens.SelectedItems.Count > 0 && ListScreens.SelectedItems[0].Tag is KeyValuePair<string, ILEDDisplayInfo> screen)
            {
                lock (_chips)
                {
                    _chips.TryGetValue(screen.Value, out chip);
                }
            }
            return chip;
        }

        private void ShowCurrentGain()
        {
            ICurrentGainChip chip = SelectedChip();
            _currentGain.Enabled = _buttonSend.Enabled = chip != null;
            if (chip == null)
            {
                return;
            }
            _currentGain.GainStepInfo = chip.CurrentGainStepInfo;
            int red, green, blue;
            float gain;
            chip.GetStepCurrentGain(chip.RedGain, out red, out gain);
            chip.GetStepCurrentGain(chip.GreenGain, out green, out gain);
            chip.GetStepCurrentGain(chip.BlueGain, out blue, out gain);
            _currentGain.SetCurrentGain(red, green, blue);
        }

        private void SendCurrentGain()
        {
            ICurrentGainChip chip = SelectedChip();
            int red, green, blue;
            _currentGain.GetCurrentGain(out red, out green, out blue);
            Dictionary<int, ChipDataClass.RegistorGainMapping> steps = chip.CurrentGainStepInfo.GainStepMapping;
            chip.RedGain = steps[red].RegistorValue;
            chip.GreenGain = steps[green].RegistorValue;
            chip.BlueGain = steps[blue].RegistorValue;
            List<ScannerAddr> cards = SelectedScreenScanners(_senderRedundancyDic, false);
            foreach (RegisterCmdInfo cmd in chip.GetCurrentGainSendCmds())
            {
                uint address = ((uint)cmd.Address.HightAddress << 16) | cmd.Address.LowAddress;
                ScannerSender.SendAllScannerData(ServerProxy, cards, new WriteDataStruct(address, cmd.RegisterData, "SetCurrentGain", 1000)).Then(res =>
                {
                    if (res.Count > 0 && res.TrueForAll(ok => ok) && SaveInfoToHW != null)
                    {
                        SaveInfoToHW.IsSaveBrightAdjustInfo = true;
                    }
                });
            }
        }
    }
}

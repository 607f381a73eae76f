/*
 * Builds a settings window of three groups (detection of one screen, the schedule, the mail
 * account) over the inherited screen list, plus a Save button. On load it fills the screen list
 * and the chip list, then reads the schedule file and the mail configuration into the controls. If
 * the schedule file cannot be read, the defaults of a new TimePointDetectInfo are used. Changing
 * the selected screen or chip shows that pair's entry from the static PointDetectConfigDict, which
 * the main window must set before loading. Save puts the edited entry back into that dictionary
 * and rewrites the schedule and mail files. Closing is refused while a detection runs, unless the
 * main window is closing too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Point (LED) detection: lists the screens of every port whose receiving cards check their
    /// LEDs, with the chip data and detection settings the main window sets; it tells the main
    /// window when a detection begins and ends (monitoring pauses meanwhile).
    /// Edits what the main window's scheduled detection reads: the settings of the selected
    /// screen and chip (PointDetectConfigDict, saved with the program configuration), the
    /// schedule (config\TimePointDetectInfo.xml) and the mail account.
    /// </summary>
    public class FrmPointDetect : ScreenListForm
    {
        /// <summary>The schedule the main window's timer reads (its FILENAME).</summary>
        private static readonly string TimePointDetectFile = ConstValue.CONFIG_FOLDER + "TimePointDetectInfo.xml";

        /// <summary>
        /// Filled at load from the keys of ChipInherentDict; together with the selected screen it
        /// picks the PointDetectConfigDict entry.
        /// </summary>
        private readonly ComboBox _comboChip = new ComboBox { Name = "comboBox_chip", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly ComboBox _comboType = new ComboBox { Name = "comboBox_detectType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        /// <summary>
        /// The upper bound is int.MaxValue so that any non-negative stored threshold fits; negative
        /// ones are raised to 0 when shown.
        /// </summary>
        private readonly NumericUpDown _numericThreshold = new NumericUpDown { Name = "numericUpDown_threshold", Width = 150, Maximum = int.MaxValue };
        private readonly CheckBox _checkUseGain = new CheckBox { Name = "checkBox_useGain", Text = "Use gain", AutoSize = true };
        // A step is sent shifted left by 2 as a byte, so 63 is the highest that does not wrap.
        private readonly NumericUpDown _numericRed = new NumericUpDown { Name = "numericUpDown_red", Width = 150, Maximum = 63 };
        private readonly NumericUpDown _numericGreen = new NumericUpDown { Name = "numericUpDown_green", Width = 150, Maximum = 63 };
        private readonly NumericUpDown _numericBlue = new NumericUpDown { Name = "numericUpDown_blue", Width = 150, Maximum = 63 };

        /// <summary>
        /// The schedule controls are read from and written to TimePointDetectFile as a whole on
        /// each load and each save.
        /// </summary>
        private readonly CheckBox _checkSchedule = new CheckBox { Name = "checkBox_timePointDetect", Text = "Scheduled detection", AutoSize = true };
        private readonly ComboBox _comboModel = new ComboBox { Name = "comboBox_model", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly NumericUpDown _numericHour = new NumericUpDown { Name = "numericUpDown_hour", Width = 70, Maximum = 23 };
        private readonly NumericUpDown _numericMinute = new NumericUpDown { Name = "numericUpDown_minute", Width = 70, Maximum = 59 };
        private readonly ComboBox _comboWeek = new ComboBox { Name = "comboBox_week", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly NumericUpDown _numericDay = new NumericUpDown { Name = "numericUpDown_day", Width = 150, Minimum = 1, Maximum = 31 };
        private readonly ComboBox _comboMailType = new ComboBox { Name = "comboBox_mailType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly NumericUpDown _numericCount = new NumericUpDown { Name = "numericUpDown_errCount", Width = 150, Maximum = int.MaxValue };
        // Bad points per thousand of all points × 3 colours.
        private readonly NumericUpDown _numericPercent = new NumericUpDown { Name = "numericUpDown_errPercent", Width = 150, Maximum = 1000, DecimalPlaces = 2 };

        private readonly TextBox _textSource = new TextBox { Name = "textBox_sendSource", Width = 150 };
        private readonly TextBox _textSender = new TextBox { Name = "textBox_senderAddr", Width = 150 };
        private readonly TextBox _textPassword = new TextBox { Name = "textBox_senderPassword", Width = 150, UseSystemPasswordChar = true };
        private readonly TextBox _textSmtp = new TextBox { Name = "textBox_smtpServer", Width = 150 };
        /// <summary>
        /// The port range 1-65535 covers every TCP port; a stored port outside it is clamped when
        /// loaded.
        /// </summary>
        private readonly NumericUpDown _numericPort = new NumericUpDown { Name = "numericUpDown_smtpPort", Width = 150, Minimum = 1, Maximum = 65535 };
        private readonly CheckBox _checkSsl = new CheckBox { Name = "checkBox_ssl", Text = "SSL", AutoSize = true };
        private readonly DataGridView _gridReceivers = new DataGridView { Name = "dataGridView_receivers", Size = new Size(170, 60), RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public FrmPointDetect()
            : base("Point detection", 960, 680)
        {
            // The close is cancelled only when the main window has not set IsCloseWindow and a
            // detection is running.
            FormClosing += (s, e) => e.Cancel = !IsCloseWindow && !IsAllowCloseWin;
            Load += (s, e) => OnLoadJob();

            // The items are the boxed enum values, so SaveSettings can cast SelectedItem straight
            // back to the enum.
            _comboType.Items.AddRange(Enum.GetValues(typeof(DetectPointType)).Cast<object>().ToArray());
            // The item order must follow the numeric values of TimePointDetectModel, because the
            // selected index is cast to and from that enum.
            _comboModel.Items.AddRange(new object[] { "Daily", "Weekly", "Monthly" });
            _comboWeek.Items.AddRange(Enum.GetValues(typeof(DayOfWeek)).Cast<object>().ToArray());
            _comboMailType.Items.AddRange(Enum.GetValues(typeof(ErrPointSendMailType)).Cast<object>().ToArray());
            _gridReceivers.Columns.Add("Column_name", "Name");
            _gridReceivers.Columns.Add("Column_addr", "E-mail");
            Button buttonSave = new Button { Name = "button_save", Text = "Save", Dock = DockStyle.Bottom, Height = 30 };
            buttonSave.Click += (s, e) => SaveSettings();
            // The settings key depends on both the screen and the chip, so a change to either one
            // shows the matching entry again.
            ListScreens.SelectedIndexChanged += (s, e) => ShowPointDetectConfig();
            _comboChip.SelectedIndexChanged += (s, e) => ShowPointDetectConfig();

            FlowLayoutPanel panel = new FlowLayoutPanel { Name = "panel_settings", Dock = DockStyle.Bottom, Height = 250 };
            panel.Controls.Add(Group("groupBox_detect", "Detection of the selected screen",
                "Chip", _comboChip, "Type", _comboType, "Threshold", _numericThreshold, "", _checkUseGain,
                "Red gain step", _numericRed, "Green gain step", _numericGreen, "Blue gain step", _numericBlue));
            // The hour and minute boxes share one row; its height of 26 moves the next row 30
            // pixels lower in Group.
            FlowLayoutPanel time = new FlowLayoutPanel { Name = "panel_time", Size = new Size(155, 26), Margin = Padding.Empty };
            time.Controls.AddRange(new System.Windows.Forms.Control[] { _numericHour, _numericMinute });
            panel.Controls.Add(Group("groupBox_schedule", "Schedule",
                "", _checkSchedule, "Repeat", _comboModel, "Time", time, "Day of week", _comboWeek, "Day of month", _numericDay,
                "Mail when", _comboMailType, "Bad points", _numericCount, "Bad points (‰)", _numericPercent));
            panel.Controls.Add(Group("groupBox_mail", "Mail",
                "Sent by", _textSource, "Sender", _textSender, "Password", _textPassword, "SMTP server", _textSmtp,
                "Port", _numericPort, "", _checkSsl, "Receivers", _gridReceivers));
            Controls.Add(panel);
            Controls.Add(buttonSave);
        }

        /// <summary>The driver chips' built-in properties (which chips support point detection).</summary>
        public static Dictionary<ChipType, ChipInfo> ChipInherentDict { get; set; }

        /// <summary>The detection settings of the program configuration.</summary>
        public static Dictionary<string, PointDetectConfig> PointDetectConfigDict { get; set; }

        public event EventHandler BeginDetectEvent;

        public event EventHandler CompletedDetectEvent;

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public bool IsDemoMode { get; set; }

        public bool IsNoHardWare { get; set; }

        /// <summary>True while no detection runs: the window may be closed.</summary>
        public bool IsAllowCloseWin
        {
            // Follows _isDetecting, so the FormClosing handler blocks a close only while a
            // detection runs.
            get { return !_isDetecting; }
        }

        /// <summary>Set by the main window when it closes: the window closes even during a detection.</summary>
        public bool IsCloseWindow { get; set; }

        private bool _isDetecting;

        /// <summary>A group box of labelled controls, one pair a row.</summary>
        private static GroupBox Group(string name, string text, params object[] rows)
        {
            // Rows come in pairs: a label text at an even index and its control at the next index.
            // An odd count would fail on the missing control.
            GroupBox group = new GroupBox { Name = name, Text = text, Size = new Size(300, 240) };
            int y = 20;
            for (int i = 0; i < rows.Length; i += 2)
            {
                System.Windows.Forms.Control control = (System.Windows.Forms.Control)rows[i + 1];
                // An empty label text gives an empty label; check boxes carry their own text.
                group.Controls.Add(new Label { Text = (string)rows[i], Location = new Point(8, y + 3), AutoSize = true });
                control.Location = new Point(120, y);
                group.Controls.Add(control);
                // Each row starts 4 pixels below the previous control. For example, a 21-pixel
                // control at y 20 puts the next row at 45.
                y += control.Height + 4;
            }
            return group;
        }

        private void OnLoadJob()
        {
            // The chip list is cleared first, so loading again does not add the chips twice.
            FillScreenList(AllCommPortLedDisplayDic);
            _comboChip.Items.Clear();
            if (ChipInherentDict != null)
            {
                foreach (ChipType chip in ChipInherentDict.Keys)
                {
                    _comboChip.Items.Add(chip);
                }
            }

            TimePointDetectInfo info;
            // A failed read falls back to a new TimePointDetectInfo, so the controls then show its
            // defaults.
            if (!TimePointDetectInfo.ReadXmlFile(TimePointDetectFile, out info))
            {
                info = new TimePointDetectInfo();
            }
            _checkSchedule.Checked = info.OpenTimePointDetect;
            _comboModel.SelectedIndex = (int)info.TimePointDetectModelInfo;
            // Only the hour and minute of the stored time are used; its date is ignored.
            _numericHour.Value = info.PointDetectTime.Hour;
            _numericMinute.Value = info.PointDetectTime.Minute;
            _comboWeek.SelectedItem = info.WeekTimeTypeInfo;
            // NumericUpDown.Value throws outside Minimum..Maximum, so stored values are clamped
            // first. A stored day of 0 shows as 1, and 40 shows as 31.
            _numericDay.Value = Math.Max(_numericDay.Minimum, Math.Min(_numericDay.Maximum, info.PointDetectDay));
            _comboMailType.SelectedItem = info.ErrPointPersentType;
            _numericCount.Value = Math.Max(0, info.ErrPointCount);
            // The stored float is converted to decimal and kept within 0-1000 before it is shown.
            _numericPercent.Value = Math.Max(0m, Math.Min(_numericPercent.Maximum, (decimal)info.ErrorPointPersent));

            EMailNotifyConfig mail = EmailNotifyConfigFile.LoadEMailSettingConfigFile(ConstValue.EMAIL_NOTIFY_CONFIG_FILE);
            _textSource.Text = mail.EmailSendSource;
            _textSender.Text = mail.SenderAddr;
            _textPassword.Text = mail.SenderPassword;
            _textSmtp.Text = mail.SmtpServer;
            _numericPort.Value = Math.Max(_numericPort.Minimum, Math.Min(_numericPort.Maximum, mail.SmtpPort));
            _checkSsl.Checked = mail.EnableSsl;
            _gridReceivers.Rows.Clear();
            // Any rows already in the grid were cleared above, so the grid holds only the stored
            // receivers.
            foreach (ReceiveInfo receiver in mail.ReceiveInfoList)
            {
                _gridReceivers.Rows.Add(receiver.Name, receiver.EmailAddr);
            }
            // Called last so that the detection group matches the current selection, or shows
            // defaults when nothing is selected.
            ShowPointDetectConfig();
        }

        /// <summary>The key of the selected screen and chip in PointDetectConfigDict, or null.</summary>
        private string SelectedKey()
        {
            if (ListScreens.SelectedItems.Count == 0 || _comboChip.SelectedItem == null)
            {
                return null;
            }
            ListViewItem item = ListScreens.SelectedItems[0];
            // The screen column shows a 1-based number; taking 1 from it gives the index used in
            // the key, so screen 2 maps to index 1.
            return PointDetectConfig.GetKey(item.SubItems[0].Text, int.Parse(item.SubItems[1].Text) - 1, (ChipType)_comboChip.SelectedItem);
        }

        private void ShowPointDetectConfig()
        {
            string key = SelectedKey();
            PointDetectConfig config;
            // With no selection, no dictionary or no entry, a new PointDetectConfig is shown, so
            // the values of the last screen are not carried over.
            if (key == null || PointDetectConfigDict == null || !PointDetectConfigDict.TryGetValue(key, out config))
            {
                config = new PointDetectConfig();
            }
            _comboType.SelectedItem = config.DetectType;
            _numericThreshold.Value = Math.Max(0, config.DetectThreshold);
            _checkUseGain.Checked = config.IsUseGain;
            // Kept within 0-63 to match the Maximum of the gain-step boxes.
            _numericRed.Value = Math.Max(0, Math.Min(63, config.DetectRedGainStep));
            _numericGreen.Value = Math.Max(0, Math.Min(63, config.DetectGreenGainStep));
            _numericBlue.Value = Math.Max(0, Math.Min(63, config.DetectBlueGainStep));
        }

        /// <summary>
        /// Keeps the selected screen's settings (the main window saves them with the program
        /// configuration when it closes), writes the schedule and the mail account.
        /// </summary>
        private void SaveSettings()
        {
            string key = SelectedKey();
            // Without a selected screen and chip, no detection entry is stored, but the schedule
            // and mail are still written below.
            if (key != null && PointDetectConfigDict != null)
            {
                // The whole entry is replaced by a new object built from the controls; it stays in
                // memory only.
                PointDetectConfigDict[key] = new PointDetectConfig
                {
                    DetectType = (DetectPointType)_comboType.SelectedItem,
                    DetectThreshold = (int)_numericThreshold.Value,
                    IsUseGain = _checkUseGain.Checked,
                    DetectRedGainStep = (int)_numericRed.Value,
                    DetectGreenGainStep = (int)_numericGreen.Value,
                    DetectBlueGainStep = (int)_numericBlue.Value
                };
            }

            TimePointDetectInfo info = new TimePointDetectInfo
            {
                OpenTimePointDetect = _checkSchedule.Checked,
                TimePointDetectModelInfo = (TimePointDetectModel)_comboModel.SelectedIndex,
                PointDetectTime = DateTime.Today.AddHours((double)_numericHour.Value).AddMinutes((double)_numericMinute.Value),
                WeekTimeTypeInfo = (DayOfWeek)_comboWeek.SelectedItem,
                PointDetectDay = (int)_numericDay.Value,
                ErrPointPersentType = (ErrPointSendMailType)_comboMailType.SelectedItem,
                ErrPointCount = (int)_numericCount.Value,
                ErrorPointPersent = (float)_numericPercent.Value
            };
            TimePointDetectInfo.WriteXmlFile(TimePointDetectFile, info);

            EMailNotifyConfig mail = new EMailNotifyConfig
            {
                EmailSendSource = _textSource.Text,
                SenderAddr = _textSender.Text,
                SenderPassword = _textPassword.Text,
                SmtpServer = _textSmtp.Text,
                SmtpPort = (int)_numericPort.Value,
                EnableSsl = _checkSsl.Checked
            };
            foreach (DataGridViewRow row in _gridReceivers.Rows)
            {
                // The grid's blank new-entry row and any row without an address are skipped. A
                // missing name becomes an empty string through Convert.ToString.
                if (!row.IsNewRow && row.Cells[1].Value != null)
                {
                    mail.ReceiveInfoList.Add(new ReceiveInfo { Name = Convert.ToString(row.Cells[0].Value), EmailAddr = row.Cells[1].Value.ToString() });
                }
            }
            // The mail file is rewritten in full with the receivers collected above.
            EmailNotifyConfigFile.SaveEMailSettingConfigFile(ConstValue.EMAIL_NOTIFY_CONFIG_FILE, mail);
        }
    }
}

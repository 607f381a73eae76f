using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Nova.Drawing;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>
    /// Current gain of a chip for red, green and blue: one step box per colour over the chip's
    /// gain steps (GainStepInfo), showing the gain of the chosen step.
    /// </summary>
    public class UC_ChipCurrentGain : UserControl
    {
        private readonly GroupBox _group;
        private readonly NumericUpDown[] _steps = new NumericUpDown[3];
        private readonly Label[] _gains = new Label[3];
        private CurrentGainStepInfo _gainStepInfo;

        public UC_ChipCurrentGain()
        {
            _group = new GroupBox { Text = "Current gain", Dock = DockStyle.Fill };
            string[] names = { "Red", "Green", "Blue" };
            for (int i = 0; i < 3; i++)
            {
                _group.Controls.Add(new Label { Name = "label_" + names[i], Text = names[i], Location = new Point(8, 22 + i * 28), AutoSize = true });
                _steps[i] = new NumericUpDown { Name = "numericUpDown_" + names[i], Location = new Point(70, 20 + i * 28), Width = 70, Maximum = 255 };
                _gains[i] = new Label { Location = new Point(150, 22 + i * 28), AutoSize = true };
                int index = i;
                _steps[i].ValueChanged += (s, e) =>
                {
                    if (IsSupportGainSynchronous && !_synchronizing)
                    {
                        // One step for the three colours: the others follow the changed box.
                        _synchronizing = true;
                        foreach (NumericUpDown other in _steps)
                        {
                            other.Value = _steps[index].Value;
                        }
                        _synchronizing = false;
                    }
                    ShowGain(index);
                    CurrentGainChanged?.Invoke((int)_steps[0].Value, (int)_steps[1].Value, (int)_steps[2].Value);
                };
                _group.Controls.Add(_steps[i]);
                _group.Controls.Add(_gains[i]);
            }
            Controls.Add(_group);
            Size = new Size(260, 110);
        }

        private bool _synchronizing;

        /// <summary>Whether the three colours share one step (a change of one box sets the others).</summary>
        public bool IsSupportGainSynchronous { get; set; }

        /// <summary>A step box changed: the red, green and blue steps.</summary>
        public event Action<int, int, int> CurrentGainChanged;

        /// <summary>Adjusts the fonts of the control to the language.</summary>
        public FontAdjuster FontAdjuster { get; set; }

        public string LanguageFileName { get; set; }

        public string ProxyLangName { get; set; }

        /// <summary>Texts of the current language (keys: the names of the colour labels).</summary>
        public Hashtable LanguageTable { get; set; }

        /// <summary>The chip's gain steps; the step boxes run over them.</summary>
        public CurrentGainStepInfo GainStepInfo
        {
            get { return _gainStepInfo; }
            set
            {
                _gainStepInfo = value;
                foreach (NumericUpDown step in _steps)
                {
                    step.Maximum = value != null && value.TotalStep > 0 ? value.TotalStep - 1 : 255;
                }
                for (int i = 0; i < 3; i++)
                {
                    ShowGain(i);
                }
            }
        }

        /// <summary>Shows the registers' gain steps of red, green and blue.</summary>
        public void SetCurrentGain(int red, int green, int blue)
        {
            int[] values = { red, green, blue };
            for (int i = 0; i < 3; i++)
            {
                _steps[i].Value = Math.Max(_steps[i].Minimum, Math.Min(_steps[i].Maximum, values[i]));
            }
        }

        /// <summary>The gain steps chosen for red, green and blue.</summary>
        public void GetCurrentGain(out int red, out int green, out int blue)
        {
            red = (int)_steps[0].Value;
            green = (int)_steps[1].Value;
            blue = (int)_steps[2].Value;
        }

        public void SetTitleText(string text)
        {
            _group.Text = text;
        }

        private void ShowGain(int index)
        {
            RegistorGainMapping mapping;
            if (_gainStepInfo != null && _gainStepInfo.GainStepMapping.TryGetValue((int)_steps[index].Value, out mapping))
            {
                _gains[index].Text = mapping.CurrentGain.ToString("f3");
            }
            else
            {
                _gains[index].Text = string.Empty;
            }
        }
    }
}

/*
 * Builds an RGBW adjustment panel in code: four primary radio buttons, then four columns of a rod
 * with a name label and a value label, then four action buttons. The selected primary decides how
 * many rods are shown and which fields of the shared RgbwAdjustValues each rod reads and writes,
 * through RodNames, GetRodValue and SetRodValue. A rod change writes its field, redraws every rod
 * through RefreshRods, and then either raises ValuesChanged or, during a keyboard nudge, only
 * marks a pending send. RefreshRods runs with the _refreshing flag set, so the rod values it
 * writes are not taken back as user edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI.Controls
{
    /// <summary>
    /// RGBW adjustment panel: pick a primary (white, red, green, blue), then turn its rods
    /// (<see cref="UC_CoefRoller"/>): white has a main rod, which moves its three components
    /// together, and one rod per component; each colour has its own component first, then the
    /// other two. Every change updates <see cref="Values"/> and raises ValuesChanged, except
    /// keyboard nudges, which wait for <see cref="FlushPendingSend"/>. The buttons only raise
    /// their events; the window does the device work.
    /// </summary>
    public class UC_FourColorRgbwAdjust : UserControl
    {
        /// <summary>
        /// Number of rod slots built. White uses all four, and each single colour uses only the
        /// first three, with the fourth hidden.
        /// </summary>
        private const int RodCount = 4;

        /// <summary>
        /// Indexed by the integer value of FourColorPrimary. Each radio's Tag holds that value, and
        /// SelectedPrimary and TrySelectPrimaryByShortcut index into this array directly.
        /// </summary>
        private readonly RadioButton[] _primaryRadios = new RadioButton[4];
        /// <summary>
        /// Each rod's Tag is its slot index, which OnRodValueChanged passes to SetRodValue; the
        /// name and value labels at the same index belong to that rod.
        /// </summary>
        private readonly UC_CoefRoller[] _rods = new UC_CoefRoller[RodCount];
        private readonly Label[] _rodNames = new Label[RodCount];
        private readonly Label[] _rodValues = new Label[RodCount];
        private readonly Button _buttonResetPrimary;
        private readonly Button _buttonResetAll;
        private readonly Button _buttonCure;
        private readonly Button _buttonRestore;

        /// <summary>
        /// The model the rods edit in place. The Values setter replaces a null with a new instance,
        /// so this field is never null.
        /// </summary>
        private RgbwAdjustValues _values = new RgbwAdjustValues();
        private FourColorPrimary _selectedPrimary = FourColorPrimary.White;
        /// <summary>
        /// Set only while RefreshRods writes rod values, so OnRodValueChanged ignores the events
        /// those writes raise.
        /// </summary>
        private bool _refreshing;
        /// <summary>
        /// True only inside TryNudgeRodByShortcut, so a rod change made by a nudge sets
        /// _pendingSend instead of raising ValuesChanged at once.
        /// </summary>
        private bool _deferSend;
        /// <summary>
        /// Marks nudged changes not yet announced. FlushPendingSend clears it and raises
        /// ValuesChanged, and assigning Values drops it.
        /// </summary>
        private bool _pendingSend;

        public event EventHandler ValuesChanged;
        public event EventHandler PrimaryChanged;
        /// <summary>
        /// Raised by the button labelled Reset, whichever primary is selected.
        /// </summary>
        public event EventHandler ResetWhiteClicked;
        public event EventHandler ResetAllClicked;
        public event EventHandler CureClicked;
        public event EventHandler RestoreClicked;

        public UC_FourColorRgbwAdjust()
        {
            // Texts and colours are indexed like the radios; slot 0, the white one, starts
            // checked.
            string[] primaryTexts = { "W", "R", "G", "B" };
            Color[] primaryColors = { Color.Gray, Color.Red, Color.Green, Color.Blue };
            for (int i = 0; i < _primaryRadios.Length; i++)
            {
                // Checked is set in the initialiser before CheckedChanged is hooked, so
                // constructing the panel raises no PrimaryChanged.
                RadioButton radio = new RadioButton
                {
                    Name = "radioButton_" + (FourColorPrimary)i,
                    Text = primaryTexts[i],
                    ForeColor = primaryColors[i],
                    Tag = (FourColorPrimary)i,
                    Location = new Point(8 + i * 64, 6),
                    Size = new Size(60, 24),
                    Checked = i == 0
                };
                // The radios share this container, so checking one unchecks the others. Each
                // switch therefore runs this handler twice: once for the radio being unchecked,
                // which the handler skips, and once for the one being checked.
                radio.CheckedChanged += OnPrimaryRadioCheckedChanged;
                _primaryRadios[i] = radio;
                Controls.Add(radio);
            }

            for (int i = 0; i < RodCount; i++)
            {
                _rodNames[i] = new Label { Location = new Point(8 + i * 68, 34), Size = new Size(64, 18), TextAlign = ContentAlignment.MiddleCenter };
                _rods[i] = new UC_CoefRoller { Name = "roller_" + i, Location = new Point(20 + i * 68, 54), Size = new Size(41, 180), Tag = i };
                _rods[i].ValueChanged += OnRodValueChanged;
                _rodValues[i] = new Label { Location = new Point(8 + i * 68, 238), Size = new Size(64, 18), TextAlign = ContentAlignment.MiddleCenter };
                Controls.Add(_rodNames[i]);
                Controls.Add(_rods[i]);
                Controls.Add(_rodValues[i]);
            }

            _buttonResetPrimary = AddButton("button_ResetPrimary", "Reset", 0, (s, e) => Raise(ResetWhiteClicked));
            _buttonResetAll = AddButton("button_ResetAll", "Reset all", 1, (s, e) => Raise(ResetAllClicked));
            _buttonCure = AddButton("button_Cure", "Cure", 2, (s, e) => Raise(CureClicked));
            _buttonRestore = AddButton("button_Restore", "Restore", 3, (s, e) => Raise(RestoreClicked));
            // Fills in the names, values and visibility for the starting primary; before this call
            // every rod and label is shown with no text.
            RefreshRods();
        }

        /// <summary>The primary whose rods are shown.</summary>
        [DefaultValue(FourColorPrimary.White)]
        public FourColorPrimary SelectedPrimary
        {
            get { return _selectedPrimary; }
            set
            {
                // The enum value is the radio index, and values outside 0..3 are ignored without
                // an event. Checking a radio that is already checked raises no CheckedChanged, so
                // reselecting the current primary raises no PrimaryChanged.
                int index = (int)value;
                if (index < 0 || index >= _primaryRadios.Length)
                {
                    return;
                }
                // Checking the radio runs OnPrimaryRadioCheckedChanged, which refreshes and
                // raises PrimaryChanged.
                _primaryRadios[index].Checked = true;
            }
        }

        /// <summary>The adjustment shown (never null); setting it redraws the rods without raising ValuesChanged.</summary>
        [Browsable(false)]
        public RgbwAdjustValues Values
        {
            get { return _values; }
            set
            {
                // A null becomes an all-default RgbwAdjustValues. Clearing _pendingSend stops
                // FlushPendingSend from announcing nudges made to the replaced values. The redraw
                // runs under _refreshing, so no ValuesChanged is raised.
                _values = value ?? new RgbwAdjustValues();
                _pendingSend = false;
                RefreshRods();
            }
        }

        /// <summary>The colour that shows the selected primary on the screen.</summary>
        [Browsable(false)]
        public Color CurrentDisplayColor
        {
            get
            {
                // Returns the full-intensity colour of the selected primary; the default branch
                // returns white, for White and any other value.
                switch (_selectedPrimary)
                {
                    case FourColorPrimary.Red:
                        return Color.FromArgb(255, 0, 0);
                    case FourColorPrimary.Green:
                        return Color.FromArgb(0, 255, 0);
                    case FourColorPrimary.Blue:
                        return Color.FromArgb(0, 0, 255);
                    default:
                        return Color.FromArgb(255, 255, 255);
                }
            }
        }

        public void UpdateLanguage(string langFile)
        {
            // A null or empty file name is skipped, and the texts stay as they are.
            if (!string.IsNullOrEmpty(langFile))
            {
                MultiLanguageUtils.UpdateLanguage(langFile, this);
            }
        }

        /// <summary>Selects a primary from a key press; false when the panel does not take input.</summary>
        public bool TrySelectPrimaryByShortcut(FourColorPrimary primary)
        {
            int index = (int)primary;
            // Refuses when the panel is disabled or hidden, when the value is out of range, or
            // when the radio is disabled, as it is after SetAdjustEnabled(false).
            if (!Enabled || !Visible || index < 0 || index >= _primaryRadios.Length || !_primaryRadios[index].Enabled)
            {
                return false;
            }
            SelectedPrimary = primary;
            return true;
        }

        /// <summary>
        /// Moves rod rodIndex (0 = first rod of the selected primary) one step; the change waits
        /// for FlushPendingSend. False when that rod is absent or disabled.
        /// </summary>
        public bool TryNudgeRodByShortcut(int rodIndex, bool increase)
        {
            // Only visible rods can move. With a single colour selected, rod 3 is hidden, so the
            // call returns false.
            if (!Enabled || !Visible || rodIndex < 0 || rodIndex >= RodCount || !_rods[rodIndex].Visible)
            {
                return false;
            }
            // While this flag is set, OnRodValueChanged only marks _pendingSend. The finally block
            // resets the flag even if Nudge throws, so later mouse changes are sent at once again.
            _deferSend = true;
            try
            {
                return _rods[rodIndex].Nudge(increase ? 1 : -1);
            }
            finally
            {
                _deferSend = false;
            }
        }

        /// <summary>Raises ValuesChanged for the nudges not yet announced.</summary>
        public void FlushPendingSend()
        {
            // The flag is cleared before raising, so a handler that calls this method again does
            // not announce the same changes twice.
            if (_pendingSend)
            {
                _pendingSend = false;
                Raise(ValuesChanged);
            }
        }

        /// <summary>Rods, primaries and the reset/restore buttons.</summary>
        public void SetAdjustEnabled(bool enabled)
        {
            // The Cure button is left out here; SetCureEnabled controls it on its own.
            foreach (RadioButton radio in _primaryRadios)
            {
                radio.Enabled = enabled;
            }
            foreach (UC_CoefRoller rod in _rods)
            {
                rod.Enabled = enabled;
            }
            _buttonResetPrimary.Enabled = enabled;
            _buttonResetAll.Enabled = enabled;
            _buttonRestore.Enabled = enabled;
        }

        public void SetCureEnabled(bool enabled)
        {
            _buttonCure.Enabled = enabled;
        }

        private Button AddButton(string name, string text, int column, EventHandler click)
        {
            // Buttons sit on one row under the value labels, in the same 68-pixel columns as the
            // rods.
            Button button = new Button { Name = name, Text = text, Location = new Point(8 + column * 68, 264), Size = new Size(64, 26) };
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        private void Raise(EventHandler handler)
        {
            // With no subscriber, the click or change is dropped.
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnPrimaryRadioCheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            // Unchecking the previous radio also lands here; only the newly checked radio is
            // handled.
            if (!radio.Checked)
            {
                return;
            }
            _selectedPrimary = (FourColorPrimary)radio.Tag;
            RefreshRods();
            Raise(PrimaryChanged);
        }

        private void OnRodValueChanged(object sender, EventArgs e)
        {
            // Rod values written by RefreshRods come back through this handler. Ignoring them
            // keeps a redraw from being taken as an edit; for the main white rod, such an edit
            // would shift the three components again.
            if (_refreshing)
            {
                return;
            }
            UC_CoefRoller rod = (UC_CoefRoller)sender;
            // After the model changes, every rod is redrawn, because moving the main white rod
            // also changes the R, G and B rods and their value labels.
            SetRodValue((int)rod.Tag, rod.Value);
            RefreshRods();
            // A nudge only marks the change, and FlushPendingSend announces the marked changes
            // later in one event.
            if (_deferSend)
            {
                _pendingSend = true;
            }
            else
            {
                Raise(ValuesChanged);
            }
        }

        /// <summary>Names of the rods of the selected primary, in rod order.</summary>
        private string[] RodNames()
        {
            // Rod 0 is always the primary's own component, and the other rods follow in R, G, B
            // order without it. The array length is the number of rods RefreshRods shows.
            switch (_selectedPrimary)
            {
                case FourColorPrimary.Red:
                    return new[] { "R", "G", "B" };
                case FourColorPrimary.Green:
                    return new[] { "G", "R", "B" };
                case FourColorPrimary.Blue:
                    return new[] { "B", "R", "G" };
                default:
                    return new[] { "W", "R", "G", "B" };
            }
        }

        private int GetRodValue(int rod)
        {
            // Mirrors RodNames: for red, rod 0 reads RedR, rod 1 reads RedG, and any higher rod
            // reads RedB.
            RgbwAdjustValues v = _values;
            switch (_selectedPrimary)
            {
                case FourColorPrimary.Red:
                    return rod == 0 ? v.RedR : rod == 1 ? v.RedG : v.RedB;
                case FourColorPrimary.Green:
                    return rod == 0 ? v.GreenG : rod == 1 ? v.GreenR : v.GreenB;
                case FourColorPrimary.Blue:
                    return rod == 0 ? v.BlueB : rod == 1 ? v.BlueR : v.BlueG;
                default:
                    return rod == 0 ? v.WhiteMain : rod == 1 ? v.WhiteR : rod == 2 ? v.WhiteG : v.WhiteB;
            }
        }

        private void SetRodValue(int rod, int value)
        {
            // Writes into _values in place, using the same rod mapping as GetRodValue.
            RgbwAdjustValues v = _values;
            switch (_selectedPrimary)
            {
                case FourColorPrimary.Red:
                    if (rod == 0) v.RedR = value; else if (rod == 1) v.RedG = value; else v.RedB = value;
                    break;
                case FourColorPrimary.Green:
                    if (rod == 0) v.GreenG = value; else if (rod == 1) v.GreenR = value; else v.GreenB = value;
                    break;
                case FourColorPrimary.Blue:
                    if (rod == 0) v.BlueB = value; else if (rod == 1) v.BlueR = value; else v.BlueG = value;
                    break;
                default:
                    if (rod == 0)
                    {
                        // The main white rod carries its three components along.
                        int delta = value - v.WhiteMain;
                        // Each component keeps its offset from the main rod. With WhiteMain at 100
                        // and R, G, B at 90, 95, 100, moving the main rod to 110 gives a delta of
                        // 10, so the components become 100, 105 and 110.
                        v.WhiteMain = value;
                        v.WhiteR += delta;
                        v.WhiteG += delta;
                        v.WhiteB += delta;
                    }
                    else if (rod == 1) v.WhiteR = value;
                    else if (rod == 2) v.WhiteG = value;
                    else v.WhiteB = value;
                    break;
            }
        }

        private void RefreshRods()
        {
            string[] names = RodNames();
            // Set before the first rod value is written, so the ValueChanged events those writes
            // raise are ignored. The finally block clears it even if a write throws.
            _refreshing = true;
            try
            {
                for (int i = 0; i < RodCount; i++)
                {
                    // Slots beyond the primary's rod count are hidden and keep their last values.
                    // TryNudgeRodByShortcut checks visibility, so hidden rods cannot be nudged.
                    bool shown = i < names.Length;
                    _rods[i].Visible = shown;
                    _rodNames[i].Visible = shown;
                    _rodValues[i].Visible = shown;
                    if (shown)
                    {
                        int value = GetRodValue(i);
                        _rods[i].Value = value;
                        _rodNames[i].Text = names[i];
                        _rodValues[i].Text = value.ToString();
                    }
                }
            }
            finally
            {
                _refreshing = false;
            }
        }
    }
}

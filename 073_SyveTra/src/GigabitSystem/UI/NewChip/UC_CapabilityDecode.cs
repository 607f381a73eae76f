using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>
    /// Decoding part of a capability panel: the decode type of the card's module, chosen from the
    /// decode types the program knows; a change is taken into the card at once and told through
    /// DecodeValueChanged.
    /// </summary>
    public class UC_CapabilityDecode : UserControl
    {
        private readonly Label _label;
        private readonly ComboBox _decodeTypes;
        private bool _updating;

        public UC_CapabilityDecode()
        {
            _label = new Label { Text = "Decode type", Location = new Point(3, 6), AutoSize = true };
            _decodeTypes = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 3), Width = 200 };
            _decodeTypes.SelectedIndexChanged += OnSelectedDecodeTypeChanged;
            Controls.Add(_label);
            Controls.Add(_decodeTypes);
            UpdateParamsRange();
        }

        /// <summary>The card whose module decoding the panel edits.</summary>
        public ScanBoardProperty ScanBdProperty { get; set; }

        /// <summary>The decoder part of the chosen decode type, null when it has none.</summary>
        public DecodeChipParamBase DecodeChipType { get; set; }

        /// <summary>Whether the chip clocks its rows from DCLK (true) or GCLK.</summary>
        public bool IsDclkOrGclk { get; set; }

        public bool IsPWMChip { get; set; }

        /// <summary>Told when the decode type changes.</summary>
        public Action DecodeValueChanged { get; set; }

        /// <summary>Whether a decode type is chosen.</summary>
        public bool IsParametersValidate
        {
            get { return _decodeTypes.SelectedItem != null; }
        }

        public void UpdateLanguage(Hashtable langTable, Hashtable protocolTable)
        {
            _label.Text = CustomTransform.GetLanguageStringDefault("DecodeType", langTable, _label.Text);
        }

        /// <summary>Fills the list with the decode types the program knows.</summary>
        public void UpdateParamsRange()
        {
            _updating = true;
            object selected = _decodeTypes.SelectedItem;
            _decodeTypes.Items.Clear();
            foreach (DecodeType type in Enum.GetValues(typeof(DecodeType)).Cast<DecodeType>().Distinct())
            {
                _decodeTypes.Items.Add(type);
            }
            _decodeTypes.SelectedItem = selected;
            _updating = false;
        }

        /// <summary>Shows the decode type of the card's module.</summary>
        public void UpdateParameters()
        {
            if (ScanBdProperty == null)
            {
                return;
            }
            _updating = true;
            _decodeTypes.SelectedItem = ScanBdProperty.StandardLedModuleProp.DecType;
            DecodeChipType = ScanBdProperty.DecodeChipParamExtendProp;
            _updating = false;
        }

        /// <summary>Takes the chosen decode type into the card, with a new decoder part when the type changed.</summary>
        public void SaveParameter()
        {
            if (ScanBdProperty == null || _decodeTypes.SelectedItem == null)
            {
                return;
            }
            DecodeType type = (DecodeType)_decodeTypes.SelectedItem;
            if (ScanBdProperty.StandardLedModuleProp.DecType != type || ScanBdProperty.DecodeChipParamExtendProp == null)
            {
                ScanBdProperty.StandardLedModuleProp.DecType = type;
                ScanBdProperty.DecodeChipParamExtendProp = ScanBoardProperty.GetDecodeChipParamByDecodeType(type);
            }
            DecodeChipType = ScanBdProperty.DecodeChipParamExtendProp;
        }

        public void SetUCValid(bool valid)
        {
            Enabled = valid;
        }

        private void OnSelectedDecodeTypeChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            SaveParameter();
            DecodeValueChanged?.Invoke();
        }
    }
}

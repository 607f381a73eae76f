using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using SyveTra.GigabitSystem.Common;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>
    /// Capability panel of a driver chip (exported with MEF, found by ChipUIMaker): holds the
    /// language tables and the D-signal choice the chip panels share.
    /// </summary>
    public class UC_Capability_Base : UserControl
    {
        /// <summary>Texts of the current language.</summary>
        protected Hashtable _hsTable = new Hashtable();

        /// <summary>Protocol texts of the current language.</summary>
        protected Hashtable _hsProtocalTable = new Hashtable();

        /// <summary>Whether the card drives the D signal (18-bit display mode uses it).</summary>
        public bool IsUseDSignal { get; set; }

        /// <summary>Sets the language tables of the panel.</summary>
        public void SetLanguageTable(Hashtable table, Hashtable protocolTable)
        {
            _hsTable = table ?? new Hashtable();
            _hsProtocalTable = protocolTable ?? new Hashtable();
        }

        /// <summary>Shows the gray depth the 18-bit mode gives; the base panel has nothing to show.</summary>
        public virtual void Update18BitUI()
        {
        }

        /// <summary>Shows value in the box, kept within the box's range.</summary>
        protected void SetNumericUpDownControlValue(NumericUpDown control, decimal value)
        {
            control.Value = Math.Max(control.Minimum, Math.Min(control.Maximum, value));
        }
    
        private readonly Dictionary<SBCapNameType, bool> _paramValid = new Dictionary<SBCapNameType, bool>();

        /// <summary>The driver chip the panel serves.</summary>
        public ChipType ChipType { get; set; }

        /// <summary>Records whether a parameter is valid and marks its control (red when not).</summary>
        protected void SetParametesValid(SBCapNameType name, System.Windows.Forms.Control control, bool isValid)
        {
            _paramValid[name] = isValid;
            if (control != null)
            {
                control.BackColor = isValid ? SystemColors.Window : Color.Red;
            }
        }

        /// <summary>Whether every parameter marked so far is valid.</summary>
        protected bool IsAllParasValid()
        {
            foreach (bool valid in _paramValid.Values)
            {
                if (!valid)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

using System;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>A chip's capability panel: edits a card's timing and shows the figures its chip gives.</summary>
    public interface ICapabilityUserControl
    {
        ScanBoardProperty ScanBdProperty { set; }

        SenderProperty SenderProperty { set; }

        bool IsParametersValidate { get; }

        bool IsUseDSignal { get; set; }

        event EventHandler CapValueChanged;

        /// <summary>Takes the panel's values into ScanBdProperty.</summary>
        void SaveParameter();

        /// <summary>Shows ScanBdProperty's values.</summary>
        void UpdateParameters();

        /// <summary>Recomputes and shows the figures.</summary>
        void UpdateCapability();
    }
}

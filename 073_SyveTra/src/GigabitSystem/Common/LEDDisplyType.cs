namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How a screen's cabinets are laid out. The code spells the complex kind both ways.</summary>
    public enum LEDDisplyType
    {
        /// <summary>A regular grid of equal cabinets given by rows and columns.</summary>
        Simple = 0,
        /// <summary>A regular grid whose rows and columns may differ in size.</summary>
        Standard = 1,
        /// <summary>Cabinets placed freely, each with its own region.</summary>
        Complex = 2,
        COMPLEX = Complex,
        /// <summary>The main window's name for Standard in its usage reports.</summary>
        StandardType = Standard,
    }
}

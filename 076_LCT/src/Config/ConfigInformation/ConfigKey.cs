namespace LCT.Config.ConfigInformation
{
    /// <summary>Switches of the program's configuration (ConfigValue); each is the appSettings key of the same name.</summary>
    public enum ConfigKey
    {
        /// <summary>1 shows the voltage detection menu item.</summary>
        VoltageTesting,
        /// <summary>1 shows the black field debug menu item.</summary>
        BlackField,
        /// <summary>1 lets the accelerated receiving-card protocol be used where the card supports it.</summary>
        ScanboardAccelerateSendEnable,
        /// <summary>1 makes the point table use three bytes per point.</summary>
        ThreeBytesPointTableEnable
    }
}

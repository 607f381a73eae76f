namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The configuration files of combined displays and of the sending cards' serial numbers, in
    /// the per-user settings folder (ConstValue.CONFIG_FOLDER).
    /// </summary>
    public static class ConfigFile
    {
        /// <summary>Combined (super) displays: SupperDisplayConfigFile's list of SupperDisplayInfo.</summary>
        public static readonly string SUPPERDISPLAY_CONFIGSNFILE = ConstValue.CONFIG_FOLDER + "SupperDisplayConfigSN.xml";

        /// <summary>Which sending card serial number belongs to which combined display.</summary>
        public static readonly string SENDERSNMATCH_CONFIGFILE = ConstValue.CONFIG_FOLDER + "SenderSNMatchConfig.xml";

        /// <summary>Which comm port each sending card (by serial number) was last found on.</summary>
        public static readonly string LCT_SERIALMATCH_CONFIGFILE = ConstValue.CONFIG_FOLDER + "LCTSerialMatchConfig.xml";

        /// <summary>The serial numbers of the sending cards seen so far.</summary>
        public static readonly string LCT_SENDERSNLIST_CONFIGFILE = ConstValue.CONFIG_FOLDER + "LCTSenderSNList.xml";
    }
}

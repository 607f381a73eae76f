namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Kind of device found on a communication port. The value is the device's model ID as
    /// the device service reports it (callers cast ModuleID to this type).
    /// </summary>
    public enum NSCardType
    {
        UnInit = -1,
        CARD_None = 0,
        CARD_G1 = 1,
        ControlSystem = 2,
        Distibutor = 3,
        FuncCardControlSystem = 4,
        FunctionCard = 5,
        TV = 6,
        NS_Card_HubBoard = 7,
        KT8 = 8,
        S2WP = 9,
        S3800 = 10,
        S600 = 11,
        S80WP = 12,
        S933 = 13,
        TB60 = 14,
        TS802D = 15,
        VA4 = 16,
        /// <summary>TV card working as a receiving card.</summary>
        HW_TVCARD_RecvCard = 17,
        /// <summary>X3 scan board device.</summary>
        DEV_SCAN_BD_X3 = 18,
        TSUnknowCard = 255,
    }
}

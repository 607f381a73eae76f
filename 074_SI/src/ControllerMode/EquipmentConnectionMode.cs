namespace SI.ControllerMode
{
    /// <summary>
    /// How the selected equipment is reached, and (for a controller's own info) which hardware
    /// family it is. Names the parts use for one route share a value, so that a mode picked by one
    /// part routes the same way in the others:
    /// an Ethernet controller over its HTTP API (028 XControllerConnect, 038 TcpClient,
    /// DataAccessorMutiCard Second, PollingScannerLogic MxController, 028 XController, MX
    /// hardware) and the device service / Mars route (038 Mars, 028 XmController,
    /// PollingScannerLogic DirectController). Every other name is a mode of its own.
    /// </summary>
    public enum EquipmentConnectionMode
    {
        Offline = 0,

        TcpClient = 1,
        XControllerConnect = TcpClient,
        Second = TcpClient,
        MxController = TcpClient,
        XController = TcpClient,
        MX = TcpClient,

        Mars = 2,
        XmController = Mars,
        DirectController = Mars,

        CX = 3,
        Third = 4,
        GCenter = 5,
        Equipment = 6,
        NetCard = 7,
        MCTRL300 = 8,
        NetEquipment = 9,
        RCOverNet = 10,
        Controller = 11,
        Controller2 = 12,
        Gigabit = 13,
        GigabitCommunicationAndDualScanBoardEndiannessCorrect = 14,
        Direct = 15,
        DirectET = 16,
        HubET = 17,
        ExternalEquipment = 18,
        WIFIConnection = 19,
        Local = 20,
        LocalConnectionMode = 21,
        NetworkConnectionMode = 22,
        AuthorizationType = 23,
        NetTurnSerialDebug = 24,
        SerialDebug = 25,
        UsbDebug = 26,
        _100M = 27,
    }
}

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Who is logged in; decides which menus the main window shows.
    /// Synonyms used by the code share one value.
    /// </summary>
    public enum UserLoginType
    {
        /// <summary>Nobody logged in: ordinary user.</summary>
        NoLogin = 0,
        Common = NoLogin,
        Normal = NoLogin,
        /// <summary>Visitor: a type of its own (ChangeToolStripStatus leaves the menus as they are for it).</summary>
        Vistor = 13,

        /// <summary>Advanced (engineer) login.</summary>
        Advanced = 1,
        Engineer = Advanced,

        Debug = 2,
        Admin = 3,
        MaintenanceEngineer = 4,
        ProdTest = 5,

        /// <summary>Logged in to asynchronous devices.</summary>
        AsyncDevice = 6,
        AsyncDeviceLogin = AsyncDevice,

        FloorTilesScreen = 7,

        /// <summary>Point-display (cloud) engineer login.</summary>
        Pin = 8,
        PinbossEng = Pin,

        demoUser = 9,
        superUser = 10,
        independentUser = 11,
        softCoreUser = 12,
    }
}

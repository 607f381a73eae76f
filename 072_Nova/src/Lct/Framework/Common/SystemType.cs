namespace Nova.Lct.Framework.Common
{
    /// <summary>
    /// Working mode of the program and of the device service connection.
    /// The code names one mode several ways; the synonyms share one value so that every
    /// test of the mode holds whichever name it was set under.
    /// </summary>
    public enum SystemType
    {
        /// <summary>Local synchronous system: the program talks to the sending cards through the device service.</summary>
        Control = 0,
        GIGABIT_CTRLSEND = Control,
        UniqueVersion = Control,
        Normal = Control,
        SynchronousSystem = Control,
        Common = Control,
        Global = Control,
        LED = Control,
        ETHERNET = Control,

        /// <summary>Asynchronous (player) devices.</summary>
        Async = 2,
        AsynchronousSystem = Async,
        Professor = Async,

        /// <summary>Networked version: the device service runs on another host (IP and port).</summary>
        NetVersion = 3,
        /// <summary>
        /// Demonstration (factory test) mode: the main window builds and registers the test
        /// proxy (LCTServerProxyTest) for it, and its title and menus show the demo state.
        /// </summary>
        TestFactory = 4,
        DEMO = TestFactory,
        Demo = TestFactory,
        DemoSystem = TestFactory,
        Demonstrate = TestFactory,
        Office = TestFactory,
        CtrlBox = TestFactory,
        Professional = 5,
        LedCabinet = 6,
        Colorlight = 7,
        Publishing = 8,
    }
}

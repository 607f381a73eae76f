using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.DMLayer.Object
{
    /// <summary>
    /// The state the chip framework shares: the receiving card being edited (every chip plug-in
    /// reads and writes its parameters there), the chip plug-in assemblies already loaded (by path)
    /// and a few view flags.
    /// </summary>
    public class CommonConstValue
    {
        private static readonly CommonConstValue _instance = new CommonConstValue();

        /// <summary>Plug-in assemblies loaded so far, by file path, so each is loaded once.</summary>
        public static Dictionary<string, Assembly> loadedAssemblies = new Dictionary<string, Assembly>();

        public static CommonConstValue Instance => _instance;

        /// <summary>The receiving card whose chip parameters are being edited.</summary>
        public ReceiverCard ReceiverCardInstance { get; set; } = new ReceiverCard();

        /// <summary>A chip in the old (pre-plug-in) format still to be merged into the new chip; null once merged.</summary>
        public object IChip { get; set; }

        // Kept as int so the class loads where WPF is absent (Mono): only the accessors use Visibility.
        private int _isShowVirtualRColunm = 2;

        /// <summary>Whether register tables show the virtual-red column (Collapsed by default).</summary>
        public Visibility IsShowVirtualRColunm
        {
            get { return (Visibility)_isShowVirtualRColunm; }
            set { _isShowVirtualRColunm = (int)value; }
        }

        /// <summary>Whether a change of a driver-chip parameter is sent to the device at once.</summary>
        public bool IsDriverChipParamsSendRealTime { get; set; }

        /// <summary>Whether parameters are being sent to the device now (capabilities don't mark errors meanwhile).</summary>
        public bool IsSending { get; set; }

        public bool IsReadParamFromScan { get; set; }
    
        /// <summary>Set by a chip capability while it recalculates the chip parameters.</summary>
        public bool IsCaculateChipParam { get; set; }
}
}

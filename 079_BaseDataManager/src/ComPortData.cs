using System;
using System.Collections.Generic;
using System.Linq;
using HardwareFunctionManager.Mode;

namespace BaseDataManager
{
    /// <summary>
    /// What the program knows of the devices on the selected communication port: the function
    /// tables of the receiving card and of the sending card (054's ScanFunction and
    /// SendFunction flags), with whether each was read. One instance for the program.
    /// </summary>
    public class ComPortData
    {
        private static readonly ComPortData _instance = new ComPortData();

        public static ComPortData Instance
        {
            get { return _instance; }
        }

        public ComPortScanBoardInfo ScanBoardInfo { get; } = new ComPortScanBoardInfo();

        /// <summary>A flag dictionary holding every flag of the enum, all off.</summary>
        internal static Dictionary<T, bool> AllOff<T>() where T : struct
        {
            Dictionary<T, bool> dict = new Dictionary<T, bool>();
            foreach (T flag in Enum.GetValues(typeof(T)).Cast<T>().Distinct())
            {
                dict[flag] = false;
            }
            return dict;
        }
    }
}

using System.Runtime.InteropServices;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// P/Invoke declarations of the native LS "6619" configuration library that the LS chip slices
    /// (002, 053, 057, 070) call: the functions they call, with the signatures of their call sites
    /// and of 063's ConfigDll6619Sdk (same library). The library is not shipped, so every call
    /// throws DllNotFoundException, which the callers handle. Each returns the library's status;
    /// out values come back through the pointers.
    /// </summary>
    public static unsafe class SDK
    {
        /// <summary>File name of the native library, looked up beside the program.</summary>
        public const string DllName = "ConfigDll6619Sdk.dll";

        /// <summary>Starts the library for a chip family code (0x22, 37...).</summary>
        [DllImport(DllName, EntryPoint = "iniDLL6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int iniDLL6619(int chipCode);

        /// <summary>Loads a PM configuration buffer of length bytes.</summary>
        [DllImport(DllName, EntryPoint = "loadConfigBuffer6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int loadConfigBuffer6619(byte* buffer, int length);

        [DllImport(DllName, EntryPoint = "Get9832VC", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get9832VC(int p0, int* p1, int* p2, int* p3);

        [DllImport(DllName, EntryPoint = "GetError", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetError(int p0, double* p1, double* p2, double* p3, double* p4);

        [DllImport(DllName, EntryPoint = "GetFixValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFixValue(int* p0, double* p1);

        [DllImport(DllName, EntryPoint = "GetGammaMax6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGammaMax6619(int* p0);

        [DllImport(DllName, EntryPoint = "GetGammaSeries", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGammaSeries(int p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetGenParamBufLen6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGenParamBufLen6619(int p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetHighBitsNumList", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetHighBitsNumList(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetRefreshRateList6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRefreshRateList6619(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "Set16to16Mode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set16to16Mode(int p0);

        [DllImport(DllName, EntryPoint = "Set65535Align", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set65535Align(int p0);

        [DllImport(DllName, EntryPoint = "SetColBlankingStatusNew", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetColBlankingStatusNew(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetDeltaK", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetDeltaK(double p0);

        [DllImport(DllName, EntryPoint = "SetError", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetError(int p0, int p1, double p2, double p3, double p4, double p5);

        [DllImport(DllName, EntryPoint = "SetFixValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFixValue(int p0, double p1);

        [DllImport(DllName, EntryPoint = "SetHighBitsNum", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetHighBitsNum(int p0);

        [DllImport(DllName, EntryPoint = "SetIPVersion", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetIPVersion(int p0, int* p1);
    }
}

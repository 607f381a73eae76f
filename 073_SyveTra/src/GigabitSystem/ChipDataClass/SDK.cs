using System.Runtime.InteropServices;
using ChipCommon.Native;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// The native LS "6619" configuration library as the LS chip slices (002, 053, 057, 070) name it:
    /// 063's ConfigDll6619Sdk (same library), with the two calls that start it and load a PM buffer.
    /// The library is not shipped, so every call throws DllNotFoundException, which the callers
    /// handle. Each returns the library's status; out values come back through the pointers.
    /// </summary>
    public unsafe class SDK : ConfigDll6619Sdk
    {
        /// <summary>Starts the library for a chip family code (0x22, 37...).</summary>
        [DllImport(DllName, EntryPoint = "iniDLL6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int iniDLL6619(int chipCode);

        /// <summary>Loads a PM configuration buffer of length bytes.</summary>
        [DllImport(DllName, EntryPoint = "loadConfigBuffer6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int loadConfigBuffer6619(byte* buffer, int length);
    }
}

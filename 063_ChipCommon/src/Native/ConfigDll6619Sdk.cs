/*
 * Binds exports of the native LS configuration SDK as static extern methods; nothing here holds
 * state or runs managed logic, so every behaviour belongs to the native library. Each import names
 * its export explicitly and uses Cdecl, so renaming a C# method leaves its binding alone and two
 * overloads can share one export. Getters mostly take pointers to caller memory and setters mostly
 * take values, so callers need an unsafe context and must keep that memory fixed or on the stack
 * for the whole call. The runtime resolves each export on that method's first call, not when the
 * class loads.
 */
using System.Runtime.InteropServices;

namespace ChipCommon.Native
{
    /// <summary>
    /// P/Invoke declarations of the native LS configuration SDK (the "6619" family of line-scan
    /// driver chips) that ChipLSExtendProperty wraps. Declarations only: the SDK is not shipped,
    /// so each call throws DllNotFoundException/EntryPointNotFoundException, which the wrappers
    /// catch and log. Every function returns the SDK's status code (int); out values come back
    /// through the pointer arguments.
    /// </summary>
    public unsafe class ConfigDll6619Sdk
    {
        /// <summary>File name of the native SDK, looked up beside the program.</summary>
        public const string DllName = "ConfigDll6619Sdk.dll";

        /// <summary>
        /// One double and four ints go in by value; p5 must address writable caller memory, such as
        /// an int array pinned with fixed, and because this signature passes no size for it, the
        /// caller sizes it to what the SDK writes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "CreateGammaTable6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CreateGammaTable6619(double p0, int p1, int p2, int p3, int p4, int* p5);

        /// <summary>
        /// A single-pointer getter: declare a local and pass its address, e.g. int mode;
        /// Get16to16Mode(&amp;mode); the value lands in mode, and the int the call returns is kept
        /// apart from it.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get16to16Mode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get16to16Mode(int* p0);

        /// <summary>
        /// The read side of Set16to16Version, which takes the same int by value.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get16to16Version", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get16to16Version(int* p0);

        /// <summary>
        /// The two pointers address elements of different widths, 8 bytes per double for p0 and 4
        /// per int for p1, so each needs memory of its own type.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get16to16VersionList", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get16to16VersionList(double* p0, int* p1);

        /// <summary>
        /// Same one-int shape as Set32Port, so a read value can be written back unchanged.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get32Port", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get32Port(int* p0);

        /// <summary>
        /// A read returns two ints while Set3DPara takes only one, so a round trip has to pick
        /// which value goes back.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get3DPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get3DPara(int* p0, int* p1);

        /// <summary>
        /// Mirrors Set65535Align, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get65535Align", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get65535Align(int* p0);

        /// <summary>
        /// Mirrors Set9001HBitMode, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get9001HBitMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get9001HBitMode(int* p0);

        /// <summary>
        /// Mirrors Set9739Mode, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get9739Mode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get9739Mode(int* p0);

        /// <summary>
        /// p0 goes in by value and three ints come back; Set9832VC takes four ints, so a round trip
        /// passes p0 again followed by the three read values.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get9832VC", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get9832VC(int p0, int* p1, int* p2, int* p3);

        /// <summary>
        /// Three ints come back here and Set9930SetValue takes three ints by value, in the same
        /// order of arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get9930SetValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get9930SetValue(int* p0, int* p1, int* p2);

        /// <summary>
        /// Mirrors Set9931AddBrightMode, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get9931AddBrightMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get9931AddBrightMode(int* p0);

        /// <summary>
        /// Four ints come back, matching the four by-value arguments of Set9936BSVBL.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Get9936BSVBL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get9936BSVBL(int* p0, int* p1, int* p2, int* p3);

        /// <summary>
        /// Mirrors SetBackMode, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetBackMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetBackMode(int* p0);

        /// <summary>
        /// Three separate int pointers; they may point at three locals or at three elements of one
        /// fixed array.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetBitsSubFrameNum", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetBitsSubFrameNum(int* p0, int* p1, int* p2);

        /// <summary>
        /// Three ints come back, matching SetBlSel's three by-value arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetBlSel", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetBlSel(int* p0, int* p1, int* p2);

        /// <summary>
        /// The single-int form; GetBrightBFNew below is a three-int form bound to a different
        /// export.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetBrightBF", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetBrightBF(int* p0);

        /// <summary>
        /// Three ints come back, matching SetBrightBFNew; SDKRelation keeps a chip-name list under
        /// the name SetBrightBFNew.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetBrightBFNew", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetBrightBFNew(int* p0, int* p1, int* p2);

        /// <summary>
        /// One int comes back through p0.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetBrightUtilization6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetBrightUtilization6619(int* p0);

        /// <summary>
        /// Mirrors SetClockPhase6619, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetClockPhase6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetClockPhase6619(int* p0);

        /// <summary>
        /// Mirrors SetColBankingTime, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetColBankingTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetColBankingTime(int* p0);

        /// <summary>
        /// Mirrors SetColBankingWaitingTime, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetColBankingWaitingTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetColBankingWaitingTime(int* p0);

        /// <summary>
        /// The single-int form; SDKRelation keeps a chip-name list under the name
        /// SetColBlankingStatus6619.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetColBlankingStatus6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetColBlankingStatus6619(int* p0);

        /// <summary>
        /// The three-int form, matching SetColBlankingStatusNew's three by-value arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetColBlankingStatusNew", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetColBlankingStatusNew(int* p0, int* p1, int* p2);

        /// <summary>
        /// Mirrors SetColReleaseTime, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetColReleaseTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetColReleaseTime(int* p0);

        /// <summary>
        /// Mirrors SetColsPerChip, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetColsPerChip", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetColsPerChip(int* p0);

        /// <summary>
        /// Two ints come back, in the same order as SetCommonCurrent's two arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetCommonCurrent", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCommonCurrent(int* p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetContrastness6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetContrastness6619(int* p0);

        /// <summary>
        /// Four ints come back through four separate pointers.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetControlInfor", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetControlInfor(int* p0, int* p1, int* p2, int* p3);

        [DllImport(DllName, EntryPoint = "GetCorrection", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCorrection(int* p0);

        /// <summary>
        /// Three ints come back; GetCurrentMA below returns three doubles instead, and passing an
        /// int address where a double* is expected does not compile.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetCurrent6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCurrent6619(int* p0, int* p1, int* p2);

        /// <summary>
        /// Each pointer must address an 8-byte double; double a, b, c; GetCurrentMA(&amp;a, &amp;b,
        /// &amp;c); is the plain form.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetCurrentMA", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCurrentMA(double* p0, double* p1, double* p2);

        /// <summary>
        /// Mirrors SetCustomGammaFlag, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetCustomGammaFlag", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCustomGammaFlag(int* p0);

        /// <summary>
        /// Two ints come back, matching SetCutVol's two arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetCutVol", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCutVol(int* p0, int* p1);

        /// <summary>
        /// Three ints come back, matching SetDataPhase's three arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetDataPhase", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDataPhase(int* p0, int* p1, int* p2);

        /// <summary>
        /// A double comes back through p0, the same type that SetDeltaK takes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetDefaultDeltaK9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDefaultDeltaK9929(double* p0);

        /// <summary>
        /// Two ints come back through p0 and p1.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetDefaultGammaPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDefaultGammaPara(int* p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetDefaultPhase9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDefaultPhase9929(int* p0);

        [DllImport(DllName, EntryPoint = "GetDefaultRowPhase9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDefaultRowPhase9929(int* p0);

        /// <summary>
        /// Same type both ways: the double read here can go to SetDeltaK without conversion.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetDeltaK", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDeltaK(double* p0);

        [DllImport(DllName, EntryPoint = "GetDoubleClk", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDoubleClk(int* p0);

        /// <summary>
        /// Two ints come back, matching SetDryJoint's two arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetDryJoint", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDryJoint(int* p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetDryJointNum", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDryJointNum(int* p0);

        /// <summary>
        /// A read gives a double and an int, while SetDutyRation takes a single int, so the two
        /// sides do not carry the same values.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetDutyRation", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDutyRation(double* p0, int* p1);

        /// <summary>
        /// Two ints come back, matching SetEFUSE's two arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetEFUSE", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetEFUSE(int* p0, int* p1);

        /// <summary>
        /// p0 goes in by value and four doubles come back through p1 to p4.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetError", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetError(int p0, double* p1, double* p2, double* p3, double* p4);

        [DllImport(DllName, EntryPoint = "GetErrorBegin9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetErrorBegin9929(int* p0);

        [DllImport(DllName, EntryPoint = "GetFieldFrequence6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFieldFrequence6619(int* p0);

        /// <summary>
        /// Three ints come back, matching SetFirstLine9929; SDKRelation keeps a chip-name list
        /// under the name SetFirstLine9929.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetFirstLine9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFirstLine9929(int* p0, int* p1, int* p2);

        /// <summary>
        /// Both GetFixValue overloads bind the same export; the type of the second pointer picks
        /// the overload at compile time, so here p1 addresses an 8-byte double.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetFixValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFixValue(int* p0, double* p1);

        /// <summary>
        /// Here p1 addresses a 4-byte int instead, with the same export and the same p0.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetFixValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFixValue(int* p0, int* p1);

        /// <summary>
        /// Two ints come back through p0 and p1.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetFlashIndex", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFlashIndex(int* p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetGammaMax6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGammaMax6619(int* p0);

        /// <summary>
        /// A double comes back while SetGammaPara takes a float, so writing the value back narrows
        /// it: 2.2 read here is sent as 2.2000000476837158.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetGammaPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGammaPara(double* p0);

        /// <summary>
        /// p0 goes in by value and one int comes back through p1.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetGammaSeries", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGammaSeries(int p0, int* p1);

        /// <summary>
        /// Mirrors SetGammaStart6619, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetGammaStart6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGammaStart6619(int* p0);

        /// <summary>
        /// Mirrors SetGammaStep6619, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetGammaStep6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGammaStep6619(int* p0);

        /// <summary>
        /// Mirrors SetGearCurrent, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetGearCurrent", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGearCurrent(int* p0);

        /// <summary>
        /// p0 goes in by value and two ints come back through p1 and p2.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetGenParamBufLen6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGenParamBufLen6619(int p0, int* p1, int* p2);

        /// <summary>
        /// The buffer call carries a length in p1, e.g. fixed (byte* b = buf)
        /// GetGenParamToBuf6619(b, buf.Length).
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetGenParamToBuf6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGenParamToBuf6619(byte* p0, int p1);

        /// <summary>
        /// Two ints come back while SetGrayIndex takes one.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetGrayIndex", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGrayIndex(int* p0, int* p1);

        /// <summary>
        /// Three ints come back while SetHighBitsNum takes one int.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetHighBitsNumList", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetHighBitsNumList(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetHighFrequenceStatus", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetHighFrequenceStatus(int* p0);

        /// <summary>
        /// Mirrors SetICNum9961, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetICNum9961", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetICNum9961(int* p0);

        /// <summary>
        /// Mirrors SetICNumPerLine, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetICNumPerLine", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetICNumPerLine(int* p0);

        /// <summary>
        /// One int comes back; SetIPVersion takes an int plus an int pointer, so the two sides
        /// differ in shape.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetIPVersion", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetIPVersion(int* p0);

        /// <summary>
        /// Three ints come back, matching SetIges's three arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetIges", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetIges(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetJianMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetJianMode(int* p0);

        /// <summary>
        /// Two ints come back while SetLeakageIndex takes one.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetLeakageIndex", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLeakageIndex(int* p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetLevelEnable", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLevelEnable(int* p0);

        /// <summary>
        /// Three ints come back, matching SetLowFirstLine.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetLowFirstLine", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLowFirstLine(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetLowPower", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLowPower(int* p0);

        /// <summary>
        /// Three ints come back, matching SetMCup; SDKRelation keeps a chip-name list under the
        /// name SetSystemClock6619MCup.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetMCup", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMCup(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetMPad", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMPad(int* p0, int* p1, int* p2);

        /// <summary>
        /// Mirrors SetMinPulse; SDKRelation keeps a chip-name list under the name SetMinPulseGamma.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetMinPulse", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMinPulse(int* p0);

        [DllImport(DllName, EntryPoint = "GetNoSkipPointsSwitch", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetNoSkipPointsSwitch(int* p0);

        /// <summary>
        /// Mirrors SetOEHiLevel; SDKRelation keeps a chip-name list under the name GetOELevel.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetOEHiLevel", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetOEHiLevel(int* p0);

        /// <summary>
        /// Mirrors SetOELoLevel; SDKRelation keeps a list under that same name.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetOELoLevel", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetOELoLevel(int* p0);

        /// <summary>
        /// Five ints come back, matching SetOpenDetectionNew's five by-value arguments.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetOpenDetectionNew", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetOpenDetectionNew(int* p0, int* p1, int* p2, int* p3, int* p4);

        /// <summary>
        /// Two ints come back, matching SetOutCon.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetOutCon", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetOutCon(int* p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetPCBVersion", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPCBVersion(int* p0);

        /// <summary>
        /// A pointer plus an int by value, the same shape SetPadInfor9961 uses, where the pointer
        /// carries input instead.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetPadInfor9961", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPadInfor9961(int* p0, int p1);

        /// <summary>
        /// Only a byte pointer is passed and no length, so the caller provides a buffer large
        /// enough for what the SDK writes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetParaTable", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetParaTable(byte* p0);

        /// <summary>
        /// The int[] is marshalled as a pointer to its first element and, since int is blittable,
        /// pinned for the call, so native writes land in the managed array; a null array arrives as
        /// a null pointer.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetPortLowPower", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPortLowPower(int* p0, int[] p1);

        /// <summary>
        /// Mirrors SetPowerOnCycle, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetPowerOnCycle", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPowerOnCycle(int* p0);

        /// <summary>
        /// Two ints come back, matching SetPowerOnDelay.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetPowerOnDelay", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPowerOnDelay(int* p0, int* p1);

        /// <summary>
        /// Three ints come back, matching SetPowerOnTime.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetPowerOnTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPowerOnTime(int* p0, int* p1, int* p2);

        /// <summary>
        /// Three ints come back, matching SetPreCurrent.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetPreCurrent", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPreCurrent(int* p0, int* p1, int* p2);

        /// <summary>
        /// One int comes back, while SetPreSet9929 takes a buffer and an int.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetPreSet9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPreSet9929(int* p0);

        /// <summary>
        /// C# char is 16 bits, so p0 addresses UTF-16 units; pin a char[] for output, e.g. fixed
        /// (char* p = buf), rather than a string, whose characters must not be changed.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetPreSetList9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPreSetList9929(char* p0, int p1, int* p2);

        /// <summary>
        /// Taking the address of RGBSEQ requires it to be an unmanaged struct, and its layout is
        /// what the native side reads and writes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetRGBSeq9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRGBSeq9929(RGBSEQ* p0);

        /// <summary>
        /// Three ints come back, while SetRefreshRate6619 takes one.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetRefreshRateList6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRefreshRateList6619(int* p0, int* p1, int* p2);

        /// <summary>
        /// Three ints come back, matching SetResistance.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetResistance", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetResistance(int* p0, int* p1, int* p2);

        /// <summary>
        /// Three ints come back, matching SetRowBankVoltage.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetRowBankVoltage", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowBankVoltage(int* p0, int* p1, int* p2);

        /// <summary>
        /// Three ints come back, matching SetRowBankingMode.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetRowBankingMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowBankingMode(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetRowDownTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowDownTime(int* p0);

        /// <summary>
        /// Same shape as GetDutyRation: a double and an int come back, while SetRowDutyRation takes
        /// one int.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetRowDutyRation", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowDutyRation(double* p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetRowJiangPing", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowJiangPing(int* p0);

        [DllImport(DllName, EntryPoint = "GetRowMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowMode(int* p0);

        [DllImport(DllName, EntryPoint = "GetRowOEDelay", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowOEDelay(int* p0);

        /// <summary>
        /// Three ints come back, matching SetRowOEPara.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetRowOEPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowOEPara(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetRowPhase", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowPhase(int* p0);

        /// <summary>
        /// Three ints come back, matching SetRowPullVoltage.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetRowPullVoltage", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowPullVoltage(int* p0, int* p1, int* p2);

        /// <summary>
        /// Three ints come back, matching SetRowPullVoltageCut.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetRowPullVoltageCut", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowPullVoltageCut(int* p0, int* p1, int* p2);

        [DllImport(DllName, EntryPoint = "GetRowReverseFlag", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetRowReverseFlag(int* p0);

        /// <summary>
        /// Mirrors SetScanNum6619, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetScanNum6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetScanNum6619(int* p0);

        /// <summary>
        /// Three ints come back, matching SetSelVds.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetSelVds", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetSelVds(int* p0, int* p1, int* p2);

        /// <summary>
        /// Mirrors SetSendMode; SDKRelation keeps a chip-name list under the name SetSendMode.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetSendMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetSendMode(int* p0);

        /// <summary>
        /// A double comes back, the same type SetShiftClock6619 takes, so the value goes back
        /// unchanged.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetShiftClock6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetShiftClock6619(double* p0);

        /// <summary>
        /// A double pointer and an int pointer, 8-byte and 4-byte elements respectively.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetShiftClockList6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetShiftClockList6619(double* p0, int* p1);

        [DllImport(DllName, EntryPoint = "GetShiftLen6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetShiftLen6619(int* p0);

        [DllImport(DllName, EntryPoint = "GetShowFlicker", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetShowFlicker(int* p0);

        /// <summary>
        /// Four ints come back, matching SetStartColor.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetStartColor", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetStartColor(int* p0, int* p1, int* p2, int* p3);

        /// <summary>
        /// Three ints come back, while SetStartRefreshRate takes one.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetStartRefreshRateList", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetStartRefreshRateList(int* p0, int* p1, int* p2);

        /// <summary>
        /// Four ints come back, matching SetStartScan.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetStartScan", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetStartScan(int* p0, int* p1, int* p2, int* p3);

        /// <summary>
        /// Mirrors SetSystemClock6619, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetSystemClock6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetSystemClock6619(int* p0);

        [DllImport(DllName, EntryPoint = "GetTotalLine", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTotalLine(int* p0);

        [DllImport(DllName, EntryPoint = "GetUnitNum9961", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetUnitNum9961(int* p0);

        /// <summary>
        /// Six floats come back and LS9004SetCCPara takes six floats, so a round trip keeps each
        /// value exactly.
        /// </summary>
        [DllImport(DllName, EntryPoint = "LS9004GetCCPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LS9004GetCCPara(float* p0, float* p1, float* p2, float* p3, float* p4, float* p5);

        [DllImport(DllName, EntryPoint = "LS9004SetCCPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LS9004SetCCPara(float p0, float p1, float p2, float p3, float p4, float p5);

        /// <summary>
        /// Two struct pointers, then calitbl by ref: the native side gets its address, and since
        /// by-ref arguments marshal in and out by default, its changes come back in the caller's
        /// variable; six floats and an int follow.
        /// </summary>
        [DllImport(DllName, EntryPoint = "LS9937TransDataV2", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LS9937TransDataV2(int p0, int p1, int p2, int p3, int p4, calidata* p5, califor9937* p6, ref calitbl p7, float p8, float p9, float p10, float p11, float p12, float p13, int p14);

        /// <summary>
        /// The by-value counterpart of Get16to16Mode.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Set16to16Mode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set16to16Mode(int p0);

        [DllImport(DllName, EntryPoint = "Set16to16Version", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set16to16Version(int p0);

        [DllImport(DllName, EntryPoint = "Set32Port", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set32Port(int p0);

        [DllImport(DllName, EntryPoint = "Set3DPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set3DPara(int p0);

        [DllImport(DllName, EntryPoint = "Set65535Align", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set65535Align(int p0);

        [DllImport(DllName, EntryPoint = "Set9001HBitMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set9001HBitMode(int p0);

        [DllImport(DllName, EntryPoint = "Set9739Mode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set9739Mode(int p0);

        /// <summary>
        /// Four ints go in; the first matches the by-value p0 that Get9832VC also takes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "Set9832VC", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set9832VC(int p0, int p1, int p2, int p3);

        [DllImport(DllName, EntryPoint = "Set9930SetValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set9930SetValue(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "Set9931AddBrightMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set9931AddBrightMode(int p0);

        [DllImport(DllName, EntryPoint = "Set9936BSVBL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set9936BSVBL(int p0, int p1, int p2, int p3);

        [DllImport(DllName, EntryPoint = "SetBackMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetBackMode(int p0);

        [DllImport(DllName, EntryPoint = "SetBlSel", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetBlSel(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetBrightBF", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetBrightBF(int p0);

        [DllImport(DllName, EntryPoint = "SetBrightBFNew", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetBrightBFNew(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetClockPhase6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetClockPhase6619(int p0);

        [DllImport(DllName, EntryPoint = "SetColBankingTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetColBankingTime(int p0);

        [DllImport(DllName, EntryPoint = "SetColBankingWaitingTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetColBankingWaitingTime(int p0);

        [DllImport(DllName, EntryPoint = "SetColBlankingStatus6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetColBlankingStatus6619(int p0);

        [DllImport(DllName, EntryPoint = "SetColBlankingStatusNew", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetColBlankingStatusNew(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetColReleaseTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetColReleaseTime(int p0);

        [DllImport(DllName, EntryPoint = "SetColsPerChip", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetColsPerChip(int p0);

        [DllImport(DllName, EntryPoint = "SetCommonCurrent", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCommonCurrent(int p0, int p1);

        /// <summary>
        /// Takes a single int by value.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetControlCardID", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetControlCardID(int p0);

        [DllImport(DllName, EntryPoint = "SetCorrection", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCorrection(int p0);

        [DllImport(DllName, EntryPoint = "SetCurrent6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCurrent6619(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetCustomGammaFlag", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCustomGammaFlag(int p0);

        [DllImport(DllName, EntryPoint = "SetCutVol", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCutVol(int p0, int p1);

        [DllImport(DllName, EntryPoint = "SetDataPhase", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetDataPhase(int p0, int p1, int p2);

        /// <summary>
        /// Takes the same double type that GetDeltaK writes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetDeltaK", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetDeltaK(double p0);

        [DllImport(DllName, EntryPoint = "SetDoubleClk", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetDoubleClk(int p0);

        [DllImport(DllName, EntryPoint = "SetDryJoint", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetDryJoint(int p0, int p1);

        [DllImport(DllName, EntryPoint = "SetDryJointNum", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetDryJointNum(int p0);

        /// <summary>
        /// Takes one int, although GetDutyRation reads a double and an int.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetDutyRation", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetDutyRation(int p0);

        [DllImport(DllName, EntryPoint = "SetEFUSE", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetEFUSE(int p0, int p1);

        /// <summary>
        /// Both SetError overloads bind one export; this one sends two ints and four doubles, which
        /// is 40 bytes of arguments on x86. SDKRelation keeps chip-name lists under the names
        /// SetError1st and SetError2nd.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetError", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetError(int p0, int p1, double p2, double p3, double p4, double p5);

        /// <summary>
        /// This overload sends two ints, a float and three ints, which is 24 bytes of arguments on
        /// x86; the overload is picked by the C# argument types.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetError", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetError(int p0, int p1, float p2, int p3, int p4, int p5);

        [DllImport(DllName, EntryPoint = "SetErrorBegin9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetErrorBegin9929(int p0);

        [DllImport(DllName, EntryPoint = "SetFieldFrequence6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFieldFrequence6619(int p0);

        [DllImport(DllName, EntryPoint = "SetFirstLine9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFirstLine9929(int p0, int p1, int p2);

        /// <summary>
        /// This SetFixValue overload sends p1 as an 8-byte double.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetFixValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFixValue(int p0, double p1);

        /// <summary>
        /// This one sends p1 as a 4-byte int to the same export; an int literal such as 5 selects
        /// it, and 5.0 selects the double form.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetFixValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFixValue(int p0, int p1);

        /// <summary>
        /// Takes a float, while GetGammaPara reads a double.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetGammaPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetGammaPara(float p0);

        [DllImport(DllName, EntryPoint = "SetGammaStart6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetGammaStart6619(int p0);

        [DllImport(DllName, EntryPoint = "SetGammaStep6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetGammaStep6619(int p0);

        [DllImport(DllName, EntryPoint = "SetGearCurrent", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetGearCurrent(int p0);

        [DllImport(DllName, EntryPoint = "SetGrayIndex", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetGrayIndex(int p0);

        [DllImport(DllName, EntryPoint = "SetHighBitsNum", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetHighBitsNum(int p0);

        [DllImport(DllName, EntryPoint = "SetHighFrequenceStatus", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetHighFrequenceStatus(int p0);

        [DllImport(DllName, EntryPoint = "SetICNum9961", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetICNum9961(int p0);

        [DllImport(DllName, EntryPoint = "SetICNumPerLine", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetICNumPerLine(int p0);

        /// <summary>
        /// A setter that also passes an int pointer, so p1 needs valid caller memory just as in the
        /// getters.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetIPVersion", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetIPVersion(int p0, int* p1);

        [DllImport(DllName, EntryPoint = "SetIges", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetIges(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetJianMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetJianMode(int p0);

        [DllImport(DllName, EntryPoint = "SetLeakageIndex", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLeakageIndex(int p0);

        [DllImport(DllName, EntryPoint = "SetLevelEnable", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLevelEnable(int p0);

        [DllImport(DllName, EntryPoint = "SetLowFirstLine", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLowFirstLine(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetLowPower", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLowPower(int p0);

        [DllImport(DllName, EntryPoint = "SetMCup", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetMCup(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetMPad", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetMPad(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetMinPulse", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetMinPulse(int p0);

        [DllImport(DllName, EntryPoint = "SetNoSkipPointsSwitch", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetNoSkipPointsSwitch(int p0);

        [DllImport(DllName, EntryPoint = "SetNovaPortPhase", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetNovaPortPhase(int p0);

        [DllImport(DllName, EntryPoint = "SetOEHiLevel", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetOEHiLevel(int p0);

        [DllImport(DllName, EntryPoint = "SetOELoLevel", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetOELoLevel(int p0);

        [DllImport(DllName, EntryPoint = "SetOpenDetectionNew", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetOpenDetectionNew(int p0, int p1, int p2, int p3, int p4);

        [DllImport(DllName, EntryPoint = "SetOutCon", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetOutCon(int p0, int p1);

        [DllImport(DllName, EntryPoint = "SetPCBVersion", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPCBVersion(int p0);

        /// <summary>
        /// Same pointer-plus-int shape as GetPadInfor9961; here the memory behind p0 carries values
        /// to the SDK.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetPadInfor9961", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPadInfor9961(int* p0, int p1);

        /// <summary>
        /// The int[] is pinned and passed as a pointer to its first element, so the SDK reads the
        /// caller's elements in place; it takes an int by value before the array.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetPortLowPower", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPortLowPower(int p0, int[] p1);

        [DllImport(DllName, EntryPoint = "SetPowerOnCycle", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPowerOnCycle(int p0);

        [DllImport(DllName, EntryPoint = "SetPowerOnDelay", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPowerOnDelay(int p0, int p1);

        [DllImport(DllName, EntryPoint = "SetPowerOnTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPowerOnTime(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetPreCurrent", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPreCurrent(int p0, int p1, int p2);

        /// <summary>
        /// The char* overload passes UTF-16 units, e.g. fixed (char* p = name), with the int by
        /// value.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetPreSet9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPreSet9929(char* p0, int p1);

        /// <summary>
        /// The void* overload binds the same export and accepts any pointer without a cast, such as
        /// a byte* to a pinned byte[].
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetPreSet9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPreSet9929(void* p0, int p1);

        /// <summary>
        /// RGBSEQ goes by value, so the struct is copied into the call and the caller's copy is
        /// never changed.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetRGBSeq9929", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRGBSeq9929(RGBSEQ p0);

        /// <summary>
        /// Takes one int, while GetRefreshRateList6619 reads three.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetRefreshRate6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRefreshRate6619(int p0);

        [DllImport(DllName, EntryPoint = "SetResistance", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetResistance(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetRowBankVoltage", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowBankVoltage(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetRowBankingMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowBankingMode(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetRowDownTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowDownTime(int p0);

        [DllImport(DllName, EntryPoint = "SetRowDutyRation", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowDutyRation(int p0);

        [DllImport(DllName, EntryPoint = "SetRowJiangPing", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowJiangPing(int p0);

        [DllImport(DllName, EntryPoint = "SetRowMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowMode(int p0);

        [DllImport(DllName, EntryPoint = "SetRowOEDelay", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowOEDelay(int p0);

        [DllImport(DllName, EntryPoint = "SetRowOEPara", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowOEPara(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetRowPhase", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowPhase(int p0);

        [DllImport(DllName, EntryPoint = "SetRowPullVoltage", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowPullVoltage(int p0, int p1, int p2);

        [DllImport(DllName, EntryPoint = "SetRowPullVoltageCut", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRowPullVoltageCut(int p0, int p1, int p2);

        /// <summary>
        /// Mirrors GetScanNum6619, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetScanNum6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetScanNum6619(int p0);

        [DllImport(DllName, EntryPoint = "SetSelVds", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetSelVds(int p0, int p1, int p2);

        /// <summary>
        /// Mirrors GetSendMode, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetSendMode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetSendMode(int p0);

        /// <summary>
        /// Takes a double, the same type GetShiftClock6619 writes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetShiftClock6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetShiftClock6619(double p0);

        /// <summary>
        /// Mirrors GetShiftLen6619, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetShiftLen6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetShiftLen6619(int p0);

        [DllImport(DllName, EntryPoint = "SetShowFlicker", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetShowFlicker(int p0);

        /// <summary>
        /// Four ints go in, matching the four GetStartColor reads.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetStartColor", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetStartColor(int p0, int p1, int p2, int p3);

        /// <summary>
        /// Takes one int, while GetStartRefreshRateList reads three.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetStartRefreshRate", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetStartRefreshRate(int p0);

        /// <summary>
        /// Four ints go in, matching GetStartScan.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetStartScan", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetStartScan(int p0, int p1, int p2, int p3);

        /// <summary>
        /// Mirrors GetSystemClock6619, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetSystemClock6619", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetSystemClock6619(int p0);

        /// <summary>
        /// Only a char pointer is passed and no length; fixing a string, fixed (char* p = s),
        /// yields its UTF-16 characters followed by a null char.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetTestData", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetTestData(char* p0);

        /// <summary>
        /// Mirrors GetTotalLine, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetTotalLine", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetTotalLine(int p0);

        /// <summary>
        /// Mirrors GetUnitNum9961, one int each way.
        /// </summary>
        [DllImport(DllName, EntryPoint = "SetUnitNum9961", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetUnitNum9961(int p0);
    }
}

/*
 * Reads and writes the LS chips' screen parameters through a nested LSParameters object, which
 * derives from the shared ChipCommon LS base class and holds all the parameter state. Every public
 * property and most methods forward through the LS getter, which stamps this chip's ChipType onto
 * that object on each access. ReadParamaters has a fixed order: it initialises the SDK library,
 * optionally sets the IP version, then LoadPmData picks either the template or the held PmData and
 * hands a pinned copy to the library, and only then does Initailize run. LSParameters calls back
 * into this object for GammaBufferLen and SetPMDMData, so a chip's overrides apply even when the
 * base class calls those members itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SyveTra.GigabitSystem.ChipDataClass;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Driver-chip properties of the LS chips (LS9025, LS6850, LS6853, LS9001B): the screen parameters
    /// they keep in the native LS "6619" library (SDK), their PM/DM templates and gamma table. The
    /// parameters and their library calls are 063's ChipCommon.Model.LSExtend.ChipLSExtendProperty,
    /// held here (with this chip's ChipType, gamma buffer length and PM/DM tables) and handed on
    /// member by member; the PM template loading is this class's own. The library can't be had: its
    /// calls throw DllNotFoundException, which 063's members catch and log; ReadParamaters (as its
    /// LS9025 and LS6850 overrides) lets it through to the panel.
    /// </summary>
    [Serializable]
    public abstract class ChipLSExtendProperty : ChipBaseExtendPropey
    {
        /// <summary>Length of the chip's PM data read back from a module (4096 for the LS chips).</summary>
        public virtual int ReadPMDataLen
        {
            // The value is fixed for every LS chip that does not override this property; a chip
            // whose read-back PM block has a different size must override it.
            get { return 4096; }
        }

        /// <summary>Opens the chip's PM template for a data-combination type.</summary>
        public abstract StreamReader GetStreamReader(DecodeType decodeType);

        /// <summary>
        /// Loads the PM data into the library and reads the parameters back, as the LS9025 and LS6850
        /// classes do: the chip's template (two bytes a point, low first) on first load or when the held
        /// PM data is not valid, else the held data.
        /// </summary>
        public virtual void ReadParamaters(bool isFirstLoad, DecodeType decodeType)
        {
            // The library is initialised first, so that loadConfigBuffer6619 inside LoadPmData and
            // the read-back in Initailize act on an initialised library; the argument is passed to
            // it unchanged.
            SDK.iniDLL6619(0x22);
            // This may replace PmData with the parsed template; the flag only decides whether the
            // template is re-read when the held data would otherwise still pass PmDataIsValid.
            LoadPmData(isFirstLoad, decodeType);
            // This runs after the buffer is loaded, so it reads parameters derived from that PM
            // data. This overload does not call SetPMDMData, so the PM/DM sections are not rebuilt
            // here.
            Initailize(true);
        }

        /// <summary>As ReadParamaters, the chip's IP version given to the library first; the PM/DM sections and gamma table are rebuilt.</summary>
        public virtual unsafe void ReadParamaters(bool isFirstLoad, DecodeType decodeType, int chipIP)
        {
            // The same library initialisation as the two-argument overload; it must come before
            // SetIPVersion and before the PM data is loaded.
            SDK.iniDLL6619(0x22);
            // A local that the library writes through a pointer; it starts at 0 so it holds a
            // defined value whatever the call does.
            int is3055 = 0;
            // The IP version is set before LoadPmData, so the PM buffer is loaded and interpreted
            // under that version.
            SDK.SetIPVersion(chipIP, &is3055);
            LoadPmData(isFirstLoad, decodeType);
            // SetPMDMData is virtual, so a chip's override runs here. It comes after the load and
            // before Initailize, so the PM/DM tables reflect the buffer just loaded.
            SetPMDMData();
            Initailize(true);
        }

        /// <summary>
        /// This is the only place the template is parsed. Writing PmData goes through the
        /// forwarding property into _ls, so the parsed data becomes the held data that later calls
        /// reuse and that CopyTo carries over. The template must hold at least Constants.DataLength
        /// comma-separated hex words; fewer throws an index error, and a word that is not hex
        /// throws from Convert.ToInt32.
        /// </summary>
        private unsafe void LoadPmData(bool isFirstLoad, DecodeType decodeType)
        {
            // The template is re-read on a first load even if valid data is held. Otherwise it is
            // re-read only when the held data fails PmDataIsValid, which a chip may override.
            if (isFirstLoad || !PmDataIsValid(PmData))
            {
                string[] words;
                // The abstract GetStreamReader chooses the template for this decode type, and the
                // using block disposes the reader before any parsing is done.
                using (StreamReader reader = GetStreamReader(decodeType))
                {
                    // Trim drops the surrounding whitespace, and removing the CRLF breaks lets a
                    // template laid out over many lines split into plain words. Any words beyond
                    // Constants.DataLength, such as an empty one left by a trailing comma, are
                    // never read.
                    words = reader.ReadToEnd().Trim().Replace("\r\n", "").Split(',');
                }
                // Each 16-bit word takes two bytes, so the buffer is twice Constants.DataLength. A
                // new array is assigned rather than the old one being filled in place.
                PmData = new byte[Constants.DataLength * 2];
                for (int i = 0; i < Constants.DataLength; i++)
                {
                    // Base 16 parsing, so the word "1A2B" gives 0x1A2B (6699).
                    int word = Convert.ToInt32(words[i], 16);
                    // The low byte is stored first: for 0x1A2B, PmData[2*i] = 0x2B. The byte cast
                    // keeps only the low 8 bits.
                    PmData[2 * i] = (byte)word;
                    // The high byte follows: for 0x1A2B, PmData[2*i+1] = 0x1A. Any bits above 16
                    // in a word are dropped by the cast.
                    PmData[2 * i + 1] = (byte)(word >> 8);
                }
            }
            // The library is handed a clone, so it never writes into the held PmData, and the held
            // array itself does not need pinning.
            byte[] buffer = (byte[])PmData.Clone();
            // fixed pins the clone so the garbage collector cannot move it while native code holds
            // the pointer; the pointer is valid only inside this block.
            fixed (byte* p = &buffer[0])
            {
                // The length given is always the template's byte count (Constants.DataLength * 2),
                // whether the bytes came from the template or from the held data.
                SDK.loadConfigBuffer6619(p, Constants.DataLength * 2);
            }
        }

        /// <summary>Takes PM data read back from a module; the base chip takes none.</summary>
        public virtual bool FromLSChipPMDataBytes(byte[] data, DecodeType decodeType)
        {
            // A chip that can parse data read back from a module overrides this; returning false
            // tells the caller that nothing was taken or stored.
            return false;
        }

        /// <summary>
        /// Gives the card the chip's gamma maximum and the gray depth it needs: the bits of
        /// GammaMaxValue / GammaShift, rounded up (as the LS6850 capability panel works it).
        /// </summary>
        public void SetGammaMaxAndGrayDepth(ScanBoardProperty scanProperty)
        {
            // Without a card there is nothing to update, and a GammaShift of zero or less would
            // make the division below infinite or negative, so the card is left untouched.
            if (scanProperty == null || GammaShift <= 0)
            {
                return;
            }
            // The card's gamma maximum is set before the gray depth is derived from the same
            // value.
            scanProperty.MaxGammaValue = GammaMaxValue;
            // Multiplying by 1.0 keeps the division in floating point. For example, 16384 / 4 =
            // 4096 and log2 is exactly 12, so GrayDepth is 12; 5000 / 1 has log2 of about 12.29,
            // which rounds up to 13.
            scanProperty.GrayDepth = (byte)Math.Ceiling(Math.Log(GammaMaxValue * 1.0 / GammaShift, 2.0));
        }
        /// <summary>063's parameters, told this chip's ChipType before each use.</summary>
        private LSParameters LS
        {
            // The shared object's ChipType is set again on every access because a subclass may set
            // or change its own ChipType after construction, so every forwarding member works with
            // the current chip type.
            get
            {
                // The stamp is a plain assignment, so repeated accesses cost nothing beyond the
                // write.
                _ls.ChipType = ChipType;
                // The same instance is returned every time; there is one parameter set per chip
                // object.
                return _ls;
            }
        }

        /// <summary>
        /// This holds every parameter value and the PM, DM and gamma arrays. It is created once in
        /// the constructor and never replaced, so CopyTo can reach another chip's instance
        /// directly.
        /// </summary>
        private readonly LSParameters _ls;

        /// <summary>
        /// The constructor is protected because only concrete LS chip classes create instances.
        /// </summary>
        protected ChipLSExtendProperty()
        {
            // this is passed in so the nested object can call back into the chip's virtual
            // GammaBufferLen and SetPMDMData. The constructor only stores the reference, so it
            // does not matter that subclass constructors have not run yet.
            _ls = new LSParameters(this);
        }

        /// <summary>Copies the parameters into another LS chip's; false for null or another type.</summary>
        public override bool CopyTo(object obj)
        {
            // The pattern match returns false for null or a non-LS object without touching
            // anything. Otherwise the result is whatever the base class's CopyTo reports for
            // copying between the two parameter objects.
            return obj is ChipLSExtendProperty target && LS.CopyTo(target._ls);
        }

        /// <summary>Length of the gamma table in bytes (063's 256); the chips override it.</summary>
        public virtual int GammaBufferLen => _ls.BaseGammaBufferLen;

        /// <summary>Writes the parameters to the library, then reads the PM/DM tables (SetPMDMData) and gamma table back.</summary>
        public virtual void UpdateParamaters(bool isTrue) => LS.UpdateParamaters(isTrue);

        /// <summary>Reads the PM table and the three DM tables from the library into files named after the chip.</summary>
        public virtual void SetPMDMData() => LS.BaseSetPMDMData();

        /// <summary>Whether PM data holds at least 4096 bytes, not all zero.</summary>
        public virtual bool PmDataIsValid(byte[] pmData) => LS.PmDataIsValid(pmData);

        // The screen parameters and library calls the LS slices use, as 063 has them.
        public int BitsNum { get => LS.BitsNum; set => LS.BitsNum = value; }
        /// <summary>
        /// Every accessor in this block goes through LS, so each get or set stamps ChipType and
        /// reads or writes the value held in _ls, which is where the library calls and CopyTo find
        /// it.
        /// </summary>
        public byte BlankingLevelOne { get => LS.BlankingLevelOne; set => LS.BlankingLevelOne = value; }
        public byte BlankingLevelThree { get => LS.BlankingLevelThree; set => LS.BlankingLevelThree = value; }
        public byte BlankingLevelTwo { get => LS.BlankingLevelTwo; set => LS.BlankingLevelTwo = value; }
        public int BlueOpenDetection { get => LS.BlueOpenDetection; set => LS.BlueOpenDetection = value; }
        public int BlueResistance { get => LS.BlueResistance; set => LS.BlueResistance = value; }
        public int BrightnessEfficiency { get => LS.BrightnessEfficiency; set => LS.BrightnessEfficiency = value; }
        public byte CaterpillarOptimizationOne { get => LS.CaterpillarOptimizationOne; set => LS.CaterpillarOptimizationOne = value; }
        public byte CaterpillarOptimizationThree { get => LS.CaterpillarOptimizationThree; set => LS.CaterpillarOptimizationThree = value; }
        public byte CaterpillarOptimizationTwo { get => LS.CaterpillarOptimizationTwo; set => LS.CaterpillarOptimizationTwo = value; }
        public int ChannelNum { get => LS.ChannelNum; set => LS.ChannelNum = value; }
        public int ClockPhase { get => LS.ClockPhase; set => LS.ClockPhase = value; }
        public byte ColumnBlankingModeOne { get => LS.ColumnBlankingModeOne; set => LS.ColumnBlankingModeOne = value; }
        public byte ColumnBlankingModeThree { get => LS.ColumnBlankingModeThree; set => LS.ColumnBlankingModeThree = value; }
        public byte ColumnBlankingModeTwo { get => LS.ColumnBlankingModeTwo; set => LS.ColumnBlankingModeTwo = value; }
        public double CompensateValue { get => LS.CompensateValue; set => LS.CompensateValue = value; }
        public bool CorrectionState { get => LS.CorrectionState; set => LS.CorrectionState = value; }
        public byte CouplingOptimizationOneOne { get => LS.CouplingOptimizationOneOne; set => LS.CouplingOptimizationOneOne = value; }
        public byte CouplingOptimizationOneThree { get => LS.CouplingOptimizationOneThree; set => LS.CouplingOptimizationOneThree = value; }
        public byte CouplingOptimizationOneTwo { get => LS.CouplingOptimizationOneTwo; set => LS.CouplingOptimizationOneTwo = value; }
        public int CurrentBlue { get => LS.CurrentBlue; set => LS.CurrentBlue = value; }
        public int CurrentGreen { get => LS.CurrentGreen; set => LS.CurrentGreen = value; }
        public int CurrentRed { get => LS.CurrentRed; set => LS.CurrentRed = value; }
        public int CurrentThresholdVoltateOne { get => LS.CurrentThresholdVoltateOne; set => LS.CurrentThresholdVoltateOne = value; }
        public int CurrentThresholdVoltateThree { get => LS.CurrentThresholdVoltateThree; set => LS.CurrentThresholdVoltateThree = value; }
        public int CurrentThresholdVoltateTwo { get => LS.CurrentThresholdVoltateTwo; set => LS.CurrentThresholdVoltateTwo = value; }
        public bool CustomGammaFlag { get => LS.CustomGammaFlag; set => LS.CustomGammaFlag = value; }
        /// <summary>
        /// The three DM arrays sit in the same shared object; SetPMDMData and UpdateParamaters work
        /// on them there.
        /// </summary>
        public byte[] DmFirstData { get => LS.DmFirstData; set => LS.DmFirstData = value; }
        public byte[] DmSecondData { get => LS.DmSecondData; set => LS.DmSecondData = value; }
        public byte[] DmThridData { get => LS.DmThridData; set => LS.DmThridData = value; }
        public int Factor { get => LS.Factor; set => LS.Factor = value; }
        public int FirstLineBlue { get => LS.FirstLineBlue; set => LS.FirstLineBlue = value; }
        public int FirstLineGreen { get => LS.FirstLineGreen; set => LS.FirstLineGreen = value; }
        public int FirstLineRed { get => LS.FirstLineRed; set => LS.FirstLineRed = value; }
        public int FixValue { get => LS.FixValue; set => LS.FixValue = value; }
        public int Flicker { get => LS.Flicker; set => LS.Flicker = value; }
        public int FrequenceDivsion { get => LS.FrequenceDivsion; set => LS.FrequenceDivsion = value; }
        public int FriedFreuquance { get => LS.FriedFreuquance; set => LS.FriedFreuquance = value; }
        /// <summary>
        /// GammaMaxValue and GammaShift are the two inputs SetGammaMaxAndGrayDepth uses; a
        /// GammaShift of zero or less makes that method do nothing.
        /// </summary>
        public int GammaMaxValue { get => LS.GammaMaxValue; set => LS.GammaMaxValue = value; }
        public int GammaShift { get => LS.GammaShift; set => LS.GammaShift = value; }
        public int GammaStartValue { get => LS.GammaStartValue; set => LS.GammaStartValue = value; }
        /// <summary>
        /// The gamma table's length in bytes is given by GammaBufferLen, which a chip may override.
        /// </summary>
        public byte[] GammaTable { get => LS.GammaTable; set => LS.GammaTable = value; }
        public float GammaValue { get => LS.GammaValue; set => LS.GammaValue = value; }
        public int GreenOpenDetection { get => LS.GreenOpenDetection; set => LS.GreenOpenDetection = value; }
        public int GreenResistance { get => LS.GreenResistance; set => LS.GreenResistance = value; }
        public int HighFrequenceStatus { get => LS.HighFrequenceStatus; set => LS.HighFrequenceStatus = value; }
        public sbyte HighGraySacleCompensationOne { get => LS.HighGraySacleCompensationOne; set => LS.HighGraySacleCompensationOne = value; }
        public sbyte HighGraySacleCompensationThree { get => LS.HighGraySacleCompensationThree; set => LS.HighGraySacleCompensationThree = value; }
        public sbyte HighGraySacleCompensationTwo { get => LS.HighGraySacleCompensationTwo; set => LS.HighGraySacleCompensationTwo = value; }
        public int HighNumber { get => LS.HighNumber; set => LS.HighNumber = value; }
        public List<int> HighNumberList { get => LS.HighNumberList; set => LS.HighNumberList = value; }
        public int ICNumPerLine { get => LS.ICNumPerLine; set => LS.ICNumPerLine = value; }
        public int ICNumber { get => LS.ICNumber; set => LS.ICNumber = value; }
        public int Is18Bit { get => LS.Is18Bit; set => LS.Is18Bit = value; }
        public float JumpGrayCompensationOne { get => LS.JumpGrayCompensationOne; set => LS.JumpGrayCompensationOne = value; }
        public float JumpGrayCompensationThree { get => LS.JumpGrayCompensationThree; set => LS.JumpGrayCompensationThree = value; }
        public float JumpGrayCompensationTwo { get => LS.JumpGrayCompensationTwo; set => LS.JumpGrayCompensationTwo = value; }
        public int LineCharge { get => LS.LineCharge; set => LS.LineCharge = value; }
        public int LineClockPhase { get => LS.LineClockPhase; set => LS.LineClockPhase = value; }
        public int LineOutPutDalay { get => LS.LineOutPutDalay; set => LS.LineOutPutDalay = value; }
        public byte LowAshClampOpenPositionB { get => LS.LowAshClampOpenPositionB; set => LS.LowAshClampOpenPositionB = value; }
        public byte LowAshClampOpenPositionG { get => LS.LowAshClampOpenPositionG; set => LS.LowAshClampOpenPositionG = value; }
        public byte LowAshClampOpenPositionR { get => LS.LowAshClampOpenPositionR; set => LS.LowAshClampOpenPositionR = value; }
        public byte LowAshClampSwitchB { get => LS.LowAshClampSwitchB; set => LS.LowAshClampSwitchB = value; }
        public byte LowAshClampSwitchG { get => LS.LowAshClampSwitchG; set => LS.LowAshClampSwitchG = value; }
        public byte LowAshClampSwitchR { get => LS.LowAshClampSwitchR; set => LS.LowAshClampSwitchR = value; }
        public byte LowGrayColorCompensationOne { get => LS.LowGrayColorCompensationOne; set => LS.LowGrayColorCompensationOne = value; }
        public byte LowGrayColorCompensationThree { get => LS.LowGrayColorCompensationThree; set => LS.LowGrayColorCompensationThree = value; }
        public byte LowGrayColorCompensationTwo { get => LS.LowGrayColorCompensationTwo; set => LS.LowGrayColorCompensationTwo = value; }
        public int LowPowerMode { get => LS.LowPowerMode; set => LS.LowPowerMode = value; }
        public int MaxBrightness { get => LS.MaxBrightness; set => LS.MaxBrightness = value; }
        public int MaxRefreshRate { get => LS.MaxRefreshRate; set => LS.MaxRefreshRate = value; }
        public List<int> MaxRefreshRateList { get => LS.MaxRefreshRateList; set => LS.MaxRefreshRateList = value; }
        public sbyte MidGrayColorCompensationOne { get => LS.MidGrayColorCompensationOne; set => LS.MidGrayColorCompensationOne = value; }
        public sbyte MidGrayColorCompensationThree { get => LS.MidGrayColorCompensationThree; set => LS.MidGrayColorCompensationThree = value; }
        public sbyte MidGrayColorCompensationTwo { get => LS.MidGrayColorCompensationTwo; set => LS.MidGrayColorCompensationTwo = value; }
        public int MinWidth { get => LS.MinWidth; set => LS.MinWidth = value; }
        public int ModePinControlOne { get => LS.ModePinControlOne; set => LS.ModePinControlOne = value; }
        public int ModePinControlThree { get => LS.ModePinControlThree; set => LS.ModePinControlThree = value; }
        public int ModePinControlTwo { get => LS.ModePinControlTwo; set => LS.ModePinControlTwo = value; }
        public int ModuleSwitch { get => LS.ModuleSwitch; set => LS.ModuleSwitch = value; }
        public int NegetiveScan { get => LS.NegetiveScan; set => LS.NegetiveScan = value; }
        public byte[] OEData { get => LS.OEData; set => LS.OEData = value; }
        public int OEHiLevel { get => LS.OEHiLevel; set => LS.OEHiLevel = value; }
        public int OELoLevel { get => LS.OELoLevel; set => LS.OELoLevel = value; }
        public int PassThroughMode { get => LS.PassThroughMode; set => LS.PassThroughMode = value; }
        /// <summary>
        /// This is the array LoadPmData checks and replaces. Setting it to data that fails
        /// PmDataIsValid makes the next ReadParamaters load the template even when isFirstLoad is
        /// false.
        /// </summary>
        public byte[] PmData { get => LS.PmData; set => LS.PmData = value; }
        public int PositiveScan { get => LS.PositiveScan; set => LS.PositiveScan = value; }
        public int RGBSeq { get => LS.RGBSeq; set => LS.RGBSeq = value; }
        public double ROScale { get => LS.ROScale; set => LS.ROScale = value; }
        public int RedOpenDetection { get => LS.RedOpenDetection; set => LS.RedOpenDetection = value; }
        public int RedResistance { get => LS.RedResistance; set => LS.RedResistance = value; }
        public int RowDownVoltageClampPointOne { get => LS.RowDownVoltageClampPointOne; set => LS.RowDownVoltageClampPointOne = value; }
        public int RowDownVoltageClampPointThree { get => LS.RowDownVoltageClampPointThree; set => LS.RowDownVoltageClampPointThree = value; }
        public int RowDownVoltageClampPointTwo { get => LS.RowDownVoltageClampPointTwo; set => LS.RowDownVoltageClampPointTwo = value; }
        public int RowDownVoltagePointOne { get => LS.RowDownVoltagePointOne; set => LS.RowDownVoltagePointOne = value; }
        public int RowDownVoltagePointThree { get => LS.RowDownVoltagePointThree; set => LS.RowDownVoltagePointThree = value; }
        public int RowDownVoltagePointTwo { get => LS.RowDownVoltagePointTwo; set => LS.RowDownVoltagePointTwo = value; }
        public int RowEliminateModeOne { get => LS.RowEliminateModeOne; set => LS.RowEliminateModeOne = value; }
        public int RowEliminateModeThree { get => LS.RowEliminateModeThree; set => LS.RowEliminateModeThree = value; }
        public int RowEliminateModeTwo { get => LS.RowEliminateModeTwo; set => LS.RowEliminateModeTwo = value; }
        public int RowMergeMode { get => LS.RowMergeMode; set => LS.RowMergeMode = value; }
        public int RowShadow { get => LS.RowShadow; set => LS.RowShadow = value; }
        public int ScanType { get => LS.ScanType; set => LS.ScanType = value; }
        public int ShadowThree { get => LS.ShadowThree; set => LS.ShadowThree = value; }
        public int ShadowZeroVal0 { get => LS.ShadowZeroVal0; set => LS.ShadowZeroVal0 = value; }
        public int ShadowZeroVal1 { get => LS.ShadowZeroVal1; set => LS.ShadowZeroVal1 = value; }
        public int ShadowZeroVal2 { get => LS.ShadowZeroVal2; set => LS.ShadowZeroVal2 = value; }
        public int ShadowZone { get => LS.ShadowZone; set => LS.ShadowZone = value; }
        public double ShiftClock { get => LS.ShiftClock; set => LS.ShiftClock = value; }
        public List<double> ShiftClockList { get => LS.ShiftClockList; set => LS.ShiftClockList = value; }
        public int ShiftLenth { get => LS.ShiftLenth; set => LS.ShiftLenth = value; }
        public byte SlowOpen1One { get => LS.SlowOpen1One; set => LS.SlowOpen1One = value; }
        public byte SlowOpen1Three { get => LS.SlowOpen1Three; set => LS.SlowOpen1Three = value; }
        public byte SlowOpen1Two { get => LS.SlowOpen1Two; set => LS.SlowOpen1Two = value; }
        public int SlowOpen2One { get => LS.SlowOpen2One; set => LS.SlowOpen2One = value; }
        public int SlowOpen2Three { get => LS.SlowOpen2Three; set => LS.SlowOpen2Three = value; }
        public int SlowOpen2Two { get => LS.SlowOpen2Two; set => LS.SlowOpen2Two = value; }
        public byte SlowOpen3One { get => LS.SlowOpen3One; set => LS.SlowOpen3One = value; }
        public byte SlowOpen3Three { get => LS.SlowOpen3Three; set => LS.SlowOpen3Three = value; }
        public byte SlowOpen3Two { get => LS.SlowOpen3Two; set => LS.SlowOpen3Two = value; }
        public int StarRefreshRate { get => LS.StarRefreshRate; set => LS.StarRefreshRate = value; }
        public List<int> StarRefreshRateList { get => LS.StarRefreshRateList; set => LS.StarRefreshRateList = value; }
        public int StartColorFour { get => LS.StartColorFour; set => LS.StartColorFour = value; }
        public int StartColorOne { get => LS.StartColorOne; set => LS.StartColorOne = value; }
        public int StartColorThree { get => LS.StartColorThree; set => LS.StartColorThree = value; }
        public int StartColorTwo { get => LS.StartColorTwo; set => LS.StartColorTwo = value; }
        public int SubFrameNum { get => LS.SubFrameNum; set => LS.SubFrameNum = value; }
        public int SystemClock { get => LS.SystemClock; set => LS.SystemClock = value; }
        public byte TakePicturesOptimization { get => LS.TakePicturesOptimization; set => LS.TakePicturesOptimization = value; }
        public byte TimeDivisionOpenOne { get => LS.TimeDivisionOpenOne; set => LS.TimeDivisionOpenOne = value; }
        public byte TimeDivisionOpenThree { get => LS.TimeDivisionOpenThree; set => LS.TimeDivisionOpenThree = value; }
        public byte TimeDivisionOpenTwo { get => LS.TimeDivisionOpenTwo; set => LS.TimeDivisionOpenTwo = value; }
        public int VC1One { get => LS.VC1One; set => LS.VC1One = value; }
        public int VC1Three { get => LS.VC1Three; set => LS.VC1Three = value; }
        public int VC1Two { get => LS.VC1Two; set => LS.VC1Two = value; }
        public int Value3D { get => LS.Value3D; set => LS.Value3D = value; }

        /// <summary>
        /// The library methods from here down forward through LS as well, so each one stamps
        /// ChipType first; return values and out parameters are passed straight back from the base
        /// class.
        /// </summary>
        public void Get16To16VersionListSelf() => LS.Get16To16VersionListSelf();
        public int Get16To16VersionSelf() => LS.Get16To16VersionSelf();
        public int Get18bitValue() => LS.Get18bitValue();
        public void GetBrightUtilization6619Self() => LS.GetBrightUtilization6619Self();
        public void GetColumnBlankingMode() => LS.GetColumnBlankingMode();
        public void GetCorrectionDispersion() => LS.GetCorrectionDispersion();
        public int GetCurrent6619Self() => LS.GetCurrent6619Self();
        public int GetCustomGammaFlagSelf() => LS.GetCustomGammaFlagSelf();
        public byte[] GetDataFrom9935IC(int[] nPara, int nTotalByte, int tempCount, int index, string filePath) => LS.GetDataFrom9935IC(nPara, nTotalByte, tempCount, index, filePath);
        public double GetDefaultConpensate() => LS.GetDefaultConpensate();
        public double GetDefaultDeltaK9929Self() => LS.GetDefaultDeltaK9929Self();
        public int GetDefaultGammaParaSelf() => LS.GetDefaultGammaParaSelf();
        public int GetDefaultPhase9929Self() => LS.GetDefaultPhase9929Self();
        public int GetDefaultRowPhase9929Self() => LS.GetDefaultRowPhase9929Self();
        public void GetDeltaKSelf() => LS.GetDeltaKSelf();
        public void GetGamaTable(double gamaValue, int minGama, int step, int maxGama) => LS.GetGamaTable(gamaValue, minGama, step, maxGama);
        public int GetGammaDefaultClock(out int nStart, out int nStep) => LS.GetGammaDefaultClock(out nStart, out nStep);
        public int GetGammaDefaultClockSelf() => LS.GetGammaDefaultClockSelf();
        public int GetGammaMax6619Self() => LS.GetGammaMax6619Self();
        public int GetGammaStart6619Self() => LS.GetGammaStart6619Self();
        public int GetGammaStep6619Self() => LS.GetGammaStep6619Self();
        public int GetLowPowerMode() => LS.GetLowPowerMode();
        public int[] GetNewGammaTable(double dGammaPara, int nStart, int nStep, int nMaxVal, int nZeroNum) => LS.GetNewGammaTable(dGammaPara, nStart, nStep, nMaxVal, nZeroNum);
        public void GetParamByIndex(int index) => LS.GetParamByIndex(index);
        public void GetRowBankingModeSelf() => LS.GetRowBankingModeSelf();
        public int GetRowPullVoltageCutSelf() => LS.GetRowPullVoltageCutSelf();
        public int GetRowPullVoltageSelf() => LS.GetRowPullVoltageSelf();
        public void GetShiftClockSelf() => LS.GetShiftClockSelf();
        public int GetShiftLen6619Self() => LS.GetShiftLen6619Self();
        /// <summary>
        /// ReadParamaters calls this last, after the PM data is loaded; calling it before a load
        /// would read from whatever buffer the library already holds.
        /// </summary>
        public void Initailize(bool isTrue) => LS.Initailize(isTrue);
        public void SetCalibrationcorrectionparameters(int rVal, int gVal, int bVal) => LS.SetCalibrationcorrectionparameters(rVal, gVal, bVal);
        public int SetChannelNum(int value) => LS.SetChannelNum(value);
        public void SetColumnBlankingMode(int rVal, int gVal, int bVal) => LS.SetColumnBlankingMode(rVal, gVal, bVal);
        public int SetCorrectionState(bool flag) => LS.SetCorrectionState(flag);
        public int SetICNumber(int val) => LS.SetICNumber(val);
        public void SetLowGrayColorCompensation(int rVal, int gVal, int bVal) => LS.SetLowGrayColorCompensation(rVal, gVal, bVal);
        public int SetLowPowerMode(int val) => LS.SetLowPowerMode(val);
        public void SetParamByIndex(int index, int rVal, int gVal, int bVal) => LS.SetParamByIndex(index, rVal, gVal, bVal);
        public int SetPerLineICNumber(int val) => LS.SetPerLineICNumber(val);
        public void SetShowFlicker(int ntemp) => LS.SetShowFlicker(ntemp);
        public void SetTakePicturesOptimization(int dVal) => LS.SetTakePicturesOptimization(dVal);
        public void SetTimeDivisionOpen(int rVal, int gVal, int bVal) => LS.SetTimeDivisionOpen(rVal, gVal, bVal);
        public int UpDate3DParam(int nValue3D) => LS.UpDate3DParam(nValue3D);
        public int UpDateShadowZoneVal(int val0, int val1, int val2) => LS.UpDateShadowZoneVal(val0, val1, val2);
        public int UpdataSetRGBSeq(int val) => LS.UpdataSetRGBSeq(val);
        public int UpdateClockPhase(int val) => LS.UpdateClockPhase(val);
        public int UpdateConpensate(double val) => LS.UpdateConpensate(val);
        /// <summary>
        /// This forwarder and the other three-value setters below take the values in the order
        /// given, one per colour or per section.
        /// </summary>
        public int UpdateCurrent(int valR,int valG,int valB) => LS.UpdateCurrent(valR, valG, valB);
        public int UpdateCurrentThresholdVoltate(int valOne, int valTwo, int valThree) => LS.UpdateCurrentThresholdVoltate(valOne, valTwo, valThree);
        public int UpdateCustomGamma(bool isCustomGamma) => LS.UpdateCustomGamma(isCustomGamma);
        public int UpdateFieldFrequency(int val) => LS.UpdateFieldFrequency(val);
        public int UpdateFixvalueAndROScale(int fixVal, double roscale) => LS.UpdateFixvalueAndROScale(fixVal, roscale);
        public int UpdateFirstLine(int valR, int valG, int valB) => LS.UpdateFirstLine(valR, valG, valB);
        public int UpdateGammaLengthValue(int val) => LS.UpdateGammaLengthValue(val);
        public int UpdateGammaPara(float val) => LS.UpdateGammaPara(val);
        public int UpdateGammaStartValue(int val) => LS.UpdateGammaStartValue(val);
        public int UpdateHighFrequenceStatus(int val) => LS.UpdateHighFrequenceStatus(val);
        public int UpdateHighNumber(int highNum) => LS.UpdateHighNumber(highNum);
        public int UpdateLineCharge(int val) => LS.UpdateLineCharge(val);
        public int UpdateLineClockPhase(int val) => LS.UpdateLineClockPhase(val);
        public int UpdateMaxBright(int val) => LS.UpdateMaxBright(val);
        public int UpdateMaxRefresh(int maxRefresh) => LS.UpdateMaxRefresh(maxRefresh);
        public int UpdateMinPlus(int val) => LS.UpdateMinPlus(val);
        public int UpdateModePinControl(int valOne, int valTwo, int valThree) => LS.UpdateModePinControl(valOne, valTwo, valThree);
        public int UpdateNovaPortPhase(int val) => LS.UpdateNovaPortPhase(val);
        public int UpdateOEHiLevel(int val) => LS.UpdateOEHiLevel(val);
        public int UpdateOELoLevel(int val) => LS.UpdateOELoLevel(val);
        public int UpdateOpenDetectionNew(int detect, int moduleSwitch, int valR, int valG, int valB) => LS.UpdateOpenDetectionNew(detect, moduleSwitch, valR, valG, valB);
        public int UpdateResistance(int rval, int gval, int bval) => LS.UpdateResistance(rval, gval, bval);
        public int UpdateRowDownVoltageClampPoint(int valOne, int valTwo, int valThree) => LS.UpdateRowDownVoltageClampPoint(valOne, valTwo, valThree);
        public int UpdateRowDownVoltagePoint(int valOne, int valTwo, int valThree) => LS.UpdateRowDownVoltagePoint(valOne, valTwo, valThree);
        public int UpdateRowEliminateMode(int valOne,int valTwo,int valThree) => LS.UpdateRowEliminateMode(valOne, valTwo, valThree);
        public int UpdateRowMergeMode(int val) => LS.UpdateRowMergeMode(val);
        public int UpdateRowOEDelay(int val) => LS.UpdateRowOEDelay(val);
        public int UpdateRowShadow(int val) => LS.UpdateRowShadow(val);
        public int UpdateSet16to16Mode(bool val) => LS.UpdateSet16to16Mode(val);
        public int UpdateShadowThree(int val) => LS.UpdateShadowThree(val);
        public int UpdateShadowZone(int val) => LS.UpdateShadowZone(val);
        public int UpdateShiftClock(double val) => LS.UpdateShiftClock(val);
        public int UpdateStartColor(int valOne, int valTwo, int valThree, int valFour) => LS.UpdateStartColor(valOne, valTwo, valThree, valFour);
        public int UpdateStartRefresh(int startRefresh) => LS.UpdateStartRefresh(startRefresh);
        /// <summary>
        /// This is the last forwarder; no member of this class adds checks around any of these
        /// calls.
        /// </summary>
        public int UpdateSystemClock(int val) => LS.UpdateSystemClock(val);

        /// <summary>063's parameters, reaching back to the chip's overrides of the gamma buffer length and the PM/DM reading.</summary>
        private sealed class LSParameters : global::ChipCommon.Model.LSExtend.ChipLSExtendProperty
        {
            /// <summary>
            /// The back-reference that lets base-class code reach the chip's overrides; it is set
            /// once and never changes.
            /// </summary>
            private readonly ChipLSExtendProperty _owner;

            public LSParameters(ChipLSExtendProperty owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// This exposes the base value so the outer default GammaBufferLen can read it without
            /// looping. Reading _ls.GammaBufferLen instead would call the override below, which
            /// calls _owner.GammaBufferLen again.
            /// </summary>
            public int BaseGammaBufferLen => base.GammaBufferLen;

            /// <summary>
            /// When the base class uses GammaBufferLen itself, this sends the call to the chip's
            /// override, so a chip with a different table length gets a gamma buffer of its own
            /// size.
            /// </summary>
            public override int GammaBufferLen => _owner.GammaBufferLen;

            /// <summary>
            /// The outer default SetPMDMData uses this to run the base behaviour directly; going
            /// through the override below would call back into the owner without end.
            /// </summary>
            public void BaseSetPMDMData() => base.SetPMDMData();

            /// <summary>
            /// When the base class calls SetPMDMData during UpdateParamaters, this sends the call
            /// to the chip's override, so a chip's own PM/DM handling runs there too.
            /// </summary>
            public override void SetPMDMData() => _owner.SetPMDMData();
        }
    }
}

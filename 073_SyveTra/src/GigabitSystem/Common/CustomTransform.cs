using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common.HardwareInfo;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Conversions and small helpers shared by the windows: language table lookups, a delay
    /// that keeps the window responsive, device model classification, and the card parameters'
    /// code conversions and serial-decode rules.
    /// </summary>
    public static class CustomTransform
    {
        /// <summary>Data group order from a word: group i takes the i-th nibble from the low end (0x76543210 gives 0..7).</summary>
        public static void IntToDataGroupSequence(uint code, ref byte[] sequence)
        {
            NibblesTo(code, 8, ref sequence);
        }

        /// <summary>Row address codes from a word: scan line i takes the i-th nibble from the low end (0xFEDCBA9876543210 gives 0..15).</summary>
        public static void IntToABCDCode(ulong code, ref byte[] abcdCode)
        {
            NibblesTo(code, 16, ref abcdCode);
        }

        /// <summary>Colour codes from a byte: entry i takes the i-th bit pair from the low end (0xE4 gives 0, 1, 2, 3), as byte 92 of the card's block.</summary>
        public static void ByteToRGBCode(byte code, ref byte[] rgbCode)
        {
            if (rgbCode == null || rgbCode.Length < 4)
            {
                Array.Resize(ref rgbCode, 4);
            }
            for (int i = 0; i < 4; i++)
            {
                rgbCode[i] = (byte)((code >> (i * 2)) & 0x03);
            }
        }

        /// <summary>The first count entries from the nibbles of code, lowest first; a shorter array is lengthened.</summary>
        private static void NibblesTo(ulong code, int count, ref byte[] values)
        {
            if (values == null || values.Length < count)
            {
                Array.Resize(ref values, count);
            }
            for (int i = 0; i < count; i++)
            {
                values[i] = (byte)((code >> (i * 4)) & 0x0F);
            }
        }

        /// <summary>Logical data groups of the card: one a physical group (this card family has no double drive), at least 1.</summary>
        public static int RealDataGroupToLogical(ScanBoardProperty scanBdProp)
        {
            return Math.Max(1, scanBdProp.PhysicalDataGroupNum);
        }

        /// <summary>Whether the decoder takes its row address serially (the 74HC595 shift-register decoders).</summary>
        public static bool IsSerialDecode(DecodeType decodeType)
        {
            return decodeType == DecodeType.DecodeHC595FWBarely8x4 || decodeType == DecodeType.DecodeHC595FWBarely4x4;
        }

        /// <summary>
        /// Blank units a serial decoder needs a scan: the row address of every scan line shifted in,
        /// repeatTimes times (at least once). 1/32 scan repeated twice: 64.
        /// </summary>
        public static int GetSerialDecodeDefalutBlankTime(ScanType scanType, byte repeatTimes)
        {
            return (int)scanType * Math.Max((byte)1, repeatTimes);
        }

        /// <summary>Shift units of a sub-field for the module and card size (as CommonCaculator.CaculateShiftUnitNum).</summary>
        public static int CaculateShiftUnitNum(int modWidth, int modHeight, int modTotalPointInTable, DataDirectionType directionType, int cabinetRealWidth, int cabinetRealHeight)
        {
            return CommonCaculator.CaculateShiftUnitNum(modWidth, modHeight, modTotalPointInTable, directionType, cabinetRealWidth, cabinetRealHeight);
        }

        /// <summary>
        /// Looks a text up in a language table. True only when the table holds the key with a
        /// string value; otherwise value is empty and the caller uses its own default text.
        /// </summary>
        public static bool GetLanguageString(string key, Hashtable langTable, out string value)
        {
            value = string.Empty;
            if (langTable == null || key == null || !langTable.ContainsKey(key))
            {
                return false;
            }
            value = langTable[key] as string;
            if (value == null)
            {
                value = string.Empty;
                return false;
            }
            return true;
        }

        /// <summary>The text of the key, or defaultValue when it is missing or empty.</summary>
        public static string GetLanguageStringDefault(string key, Hashtable langTable, string defaultValue)
        {
            string value;
            if (GetLanguageString(key, langTable, out value) && !string.IsNullOrEmpty(value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Waits about totalMs milliseconds in cycles steps, handling window messages between
        /// steps so the UI stays responsive. Only the thread that owns the windows handles them, as
        /// each thread has its own message queue on Windows: under Mono's X11 driver a worker
        /// thread's pump takes the window thread's events (a box's map notice) from it. A pool
        /// thread is never the window thread; Mono's InvokeRequired says false until Load has ended.
        /// </summary>
        public static void Delay(int totalMs, int cycles)
        {
            if (cycles <= 0)
            {
                cycles = 1;
            }
            FormCollection forms = Application.OpenForms;
            bool ownsWindows = !Thread.CurrentThread.IsThreadPoolThread && forms.Count > 0 && !forms[0].InvokeRequired;
            int step = Math.Max(0, totalMs / cycles);
            Stopwatch sw = Stopwatch.StartNew();
            for (int i = 0; i < cycles && sw.ElapsedMilliseconds < totalMs; i++)
            {
                Thread.Sleep(step);
                if (ownsWindows)
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Device kind of a model ID: the card type named in config\HardwareInfo.xml, else the
        /// model ID itself when it names a kind, else TSUnknowCard.
        /// </summary>
        public static NSCardType ModelIdToNSCarType(int modelId)
        {
            HardwareInfo.HardwareInfo info = HardwareInfoList.GetHardwareInfo(modelId);
            NSCardType type;
            if (info != null && !string.IsNullOrEmpty(info.CardType)
                && Enum.TryParse(info.CardType, out type) && Enum.IsDefined(typeof(NSCardType), type))
            {
                return type;
            }
            if (Enum.IsDefined(typeof(NSCardType), modelId))
            {
                return (NSCardType)modelId;
            }
            return NSCardType.TSUnknowCard;
        }

        /// <summary>Controller systems (sending controllers, distributors, function-card controllers).</summary>
        public static bool IsSystemController(NSCardType cardType)
        {
            return cardType == NSCardType.ControlSystem
                || cardType == NSCardType.Distibutor
                || cardType == NSCardType.FuncCardControlSystem;
        }

        /// <summary>Whether the device of this model ID is a controller system.</summary>
        public static bool IsSystemController(int modelId)
        {
            return IsSystemController(ModelIdToNSCarType(modelId));
        }

        /// <summary>Taurus (TU) multimedia players: asynchronous devices handled as controllers.</summary>
        public static bool IsTUDevice(NSCardType cardType)
        {
            return cardType == NSCardType.TB60;
        }

        /// <summary>Synchronous devices: every known model that is not asynchronous.</summary>
        public static bool IsSyncDevice(NSCardType cardType)
        {
            if (cardType == NSCardType.UnInit || cardType == NSCardType.CARD_None || cardType == NSCardType.TSUnknowCard)
            {
                return false;
            }
            return !HardwareInfoList.IsAsynchronous((int)cardType) || IsTUDevice(cardType);
        }

        /// <summary>Whether a screen configuration can be made for this model.</summary>
        public static bool IsSupportScreenConfig(int modelId)
        {
            NSCardType type = ModelIdToNSCarType(modelId);
            return IsSystemController(type) || IsTUDevice(type) || type == NSCardType.TV;
        }

        /// <summary>Whether the screen configuration is saved to the hardware for this device.</summary>
        public static bool IsSaveScreenCfgToHW(NSCardType cardType)
        {
            return IsSystemController(cardType) || IsTUDevice(cardType);
        }

        /// <summary>Display name of a device kind (the language table of ConstValue.LangType is not needed: names are product names).</summary>
        public static string GetDeviceTypeLanguage(NSCardType cardType)
        {
            return cardType.ToString();
        }

        /// <summary>
        /// The irregular cabinet a receiving card keeps at 0x03004000: the block holds the
        /// cabinet as UTF-8 XML, padded with zero bytes. False (cabinet null) when the block is
        /// empty, all zero or no cabinet.
        /// </summary>
        public static bool LoadIrCabinetPropFromData(byte[] data, out IrRegularCabinetProperty irCabinet)
        {
            irCabinet = null;
            if (data == null)
            {
                return false;
            }
            int length = Array.IndexOf(data, (byte)0);
            if (length < 0)
            {
                length = data.Length;
            }
            if (length == 0)
            {
                return false;
            }
            try
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, 0, length))
                {
                    irCabinet = (IrRegularCabinetProperty)new System.Xml.Serialization.XmlSerializer(typeof(IrRegularCabinetProperty)).Deserialize(ms);
                }
                return irCabinet != null;
            }
            catch (InvalidOperationException)
            {
                irCabinet = null;
                return false;
            }
        }

        /// <summary>
        /// Reads a receiving card's parameters from a file chosen by its suffix: ".xml" is the
        /// XML the program saves (with the chip classes of ChipDataMaker). False, leaving
        /// scanBoardProp as it was, when the file is missing, has another suffix or cannot be
        /// read; the reason is logged in the language of langTable when it has one.
        /// </summary>
        public static bool LoadScanProFileBySuffix(string fileName, Hashtable langTable, ref ScanBoardProperty scanBoardProp)
        {
            string reason;
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
            {
                reason = GetLanguageStringDefault("FileNotExist", langTable, "File does not exist");
            }
            else if (!string.Equals(System.IO.Path.GetExtension(fileName), ".xml", StringComparison.OrdinalIgnoreCase))
            {
                reason = GetLanguageStringDefault("FileTypeError", langTable, "Unsupported file type");
            }
            else
            {
                try
                {
                    using (System.IO.FileStream fs = System.IO.File.OpenRead(fileName))
                    {
                        ScanBoardProperty loaded = (ScanBoardProperty)new System.Xml.Serialization.XmlSerializer(typeof(ScanBoardProperty),
                            SyveTra.GigabitSystem.ChipMaker.ChipDataMaker.GetExtendPropertyTypeArr()).Deserialize(fs);
                        if (loaded != null && loaded.StandardLedModuleProp != null)
                        {
                            scanBoardProp = loaded;
                            return true;
                        }
                    }
                    reason = GetLanguageStringDefault("FileContentError", langTable, "File content error");
                }
                catch (InvalidOperationException ex)
                {
                    reason = ex.Message;
                }
            }
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("LoadScanProFileBySuffix " + fileName + " >> " + reason);
            return false;
        }
    }
}

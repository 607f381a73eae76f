/*
 * Exercises a set of the program's shared helpers, one fact at a time: each fact builds its input
 * in memory or in a temporary file, calls one helper and checks what comes back or what the helper
 * writes into a singleton. Several facts change process-wide state (LogHelper.LogRootPath,
 * ConstFunctionList.Instance, ConstValue.Instance, the thread culture). Facts that flip a setting
 * other facts depend on restore it in a finally block. The facts that write an XML file or an ini
 * file delete it at their end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Commom.Helper;
using Common.ImageQuality.CommonData;
using Common.Log;
using Common.Params;
using FrameWork.GlobalCommon.CommonMode.AuthorizeHelper;
using LCT.Global.Global;
using Newtonsoft.Json;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using SelnoTor.Security;
using Xunit;

namespace Program.Tests
{
    public class FoundationTests
    {
        public class Holder
        {
            /// <summary>
            /// The converter stores the byte array as one quoted string of its numbers, as the
            /// assertion at the round-trip fact checks, rather than as base64.
            /// </summary>
            [JsonConverter(typeof(JsonByteArrayConverter))]
            public byte[] Data { get; set; }
        }

        [Fact]
        public void LogHelper_writes_a_message_into_its_log_file()
        {
            // A Guid-named root keeps this run's log apart from any earlier run, so the file found
            // can only hold messages written after this point.
            string root = Path.Combine(Path.GetTempPath(), "logtest" + Guid.NewGuid().ToString("N"));
            LogHelper.LogRootPath = root;
            LogHelper.WriteLog("Caption", "hello log", ErrLevel.ERROR, PathEnum.Log);
            string found = null;
            // Other tests log errors into the same process-wide log at the same time, so the file
            // may exist before this message is in it: wait for the message itself.
            for (int i = 0; i < 100 && (found == null || !File.ReadAllText(found).Contains("hello log")); i++)
            {
                Thread.Sleep(50);
                // The search covers subfolders and takes the first file named like an error log,
                // which is where an ErrLevel.ERROR message is expected; the loop gives it up to
                // 100 × 50 ms, about 5 s.
                found = Directory.Exists(root) ? Directory.GetFiles(root, "*Error.log", SearchOption.AllDirectories).FirstOrDefault() : null;
            }
            Assert.NotNull(found);
            Assert.Contains("hello log", File.ReadAllText(found));
        }

        [Fact]
        public void JsonHelper_round_trip_keeps_a_byte_array_as_the_converter_writes_it()
        {
            string json = new Holder { Data = new byte[] { 1, 2, 255 } }.ToJson();
            Assert.Contains("\"[1,2,255]\"", json);
            Assert.Equal(new byte[] { 1, 2, 255 }, json.FromJson<Holder>().Data);
        }

        [Fact]
        public void FunctionHelper_turns_the_function_table_into_flags_and_ignores_a_short_table()
        {
            // A 64-byte table with a few bits set; per the assertions these turn on HubEnabled and
            // IsSupport22Bit and leave SmartModEnabled and IsSupport18Bit off.
            var table = new byte[64];
            table[2] = 0x20;
            table[5] = 0x04;
            table[3] = 0x04;
            FunctionHelper.ConvertToFunctionByByte(table);
            Assert.True(ConstFunctionList.Instance.HubEnabled);
            Assert.False(ConstFunctionList.Instance.SmartModEnabled);
            Assert.True(ConstFunctionList.Instance.IsSupport22Bit);
            Assert.False(ConstFunctionList.Instance.IsSupport18Bit);

            // A 10-byte table is too short for the helper, so the flags from the 64-byte table
            // stay as they were and HubEnabled is still true.
            FunctionHelper.ConvertToFunctionByByte(new byte[10]);
            Assert.True(ConstFunctionList.Instance.HubEnabled);
        }

        [Fact]
        public void FunctionHelper_link_mode_follows_the_MG20_bit_of_the_same_table()
        {
            var table = new byte[64];
            // An all-zero table first, so the link mode starts from PusMode.Null and the change to
            // MX20 can only come from the 0x04 bit at byte 22.
            FunctionHelper.ConvertToFunctionByByte(table);
            table[22] = 0x04;
            FunctionHelper.ConvertToFunctionByByte(table);
            Assert.Equal((int)PusMode.MX20, ConstFunctionList.Instance.SelectBitLink);
            // A fresh all-zero table clears that bit again and the link mode goes back to
            // PusMode.Null, so the mode follows each conversion and does not stick.
            FunctionHelper.ConvertToFunctionByByte(new byte[64]);
            Assert.Equal((int)PusMode.Null, ConstFunctionList.Instance.SelectBitLink);
        }

        [Fact]
        public void CabinetInfoHelper_maps_hubs_by_module_position_and_fills_the_rest()
        {
            // The hub mapping is run as the cabinet tool; the setting stays on the singleton after
            // this fact.
            ConstValue.Instance.AppType = AppTypeEnum.CabinetTool;
            // Builds a module whose four groups all sit on connector 1 and take cabinet data
            // groups firstGroup to firstGroup + 3.
            ModuleInfo Module(int firstGroup) => new ModuleInfo
            {
                ModuleGroupInfoArr = Enumerable.Range(0, 4).Select(k => new ModuleGroupInfo { ConnectIndex = 1, DataGroupInCabinet = firstGroup + k }).ToArray()
            };
            var card = new ReceiverCard();
            // The modules are listed with groups 8–11 first and 0–3 second, so the order of the
            // addresses shows whether the mapping follows module position or group number.
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { Module(8), Module(0) };

            new CabinetInfoHelper().UpdataHubMapping(3, ref card, true);

            var map = card.VarData.HubMappingInfos;
            // All 128 entries get a distinct address, with exactly two of them not shown.
            Assert.Equal(128, map.Count);
            Assert.Equal(new[] { 1, 2, 3 }, map.Take(3).Select(h => h.CurrentAddress));
            Assert.Equal(new[] { 9, 10, 11 }, map.Skip(3).Take(3).Select(h => h.CurrentAddress));
            Assert.Equal(2, map.Count(h => !h.IsShowAddress));
            Assert.Equal(128, map.Select(h => h.CurrentAddress).Distinct().Count());
        }

        [Fact]
        public void LCTDictionary_adds_a_version_record_that_reads_back_whole_after_reopening()
        {
            string path = Path.Combine(Path.GetTempPath(), "lct" + Guid.NewGuid().ToString("N") + ".xml");
            var info = new Nova.DMLayer.Object.Program.VersionInfo
            {
                Name = "Set1", SenderMCUFileName = "s.mcu", SenderFPGAFileName = "s.fpga", SenderAnotherFPGAFileName = "s2.fpga",
                ScanBoardFPGAFileName = "r.fpga", ScanBoardModel = "R5", SenderModel = "S4", ModuleMCUFileName = "m.mcu",
                ScanBoardMCUFileName = "r.mcu", ScanBoardMCUModel = "RM1", ScanBoardFontLib = "font.bin"
            };
            var dictionary = new LCTDictionary(path, Nova.Xml.XmlFile.XmlFileFlag.OpenOrCreate, out bool created);
            // OpenOrCreate on a new path reports that it created the file; the later Open on the
            // same path only succeeds because AddVersionInfo has already written the record to
            // disk.
            Assert.True(created);
            Assert.True(dictionary.AddVersionInfo(info));

            var reopened = new LCTDictionary(path, Nova.Xml.XmlFile.XmlFileFlag.Open, out bool opened);
            Assert.True(opened);
            reopened.GetVersionInfoCount(out int count);
            Assert.Equal(1, count);
            var read = new Nova.DMLayer.Object.Program.VersionInfo();
            Assert.True(reopened.GetVersionInfo(0, ref read));
            // Comparing the two JSON serializations checks every serialized property at once, so a
            // field lost on writing or reading shows up as a difference.
            Assert.Equal(JsonConvert.SerializeObject(info), JsonConvert.SerializeObject(read));
            File.Delete(path);
        }

        [Fact]
        public void FloatHelper_gives_the_fraction_byte_sent_to_the_card_under_a_comma_culture()
        {
            var before = Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE uses a comma as decimal separator, so a conversion that went through
                // culture-dependent text would not give 50.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                // A fan temperature of 35.5 sends 50 as its fraction byte, whatever the culture.
                Assert.Equal(50, FloatHelper.DecimalToByte(35.5f));
            }
            finally
            {
                // Restored so later code on this thread keeps the original culture.
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void FloatHelper_gives_a_longer_fraction_in_hundredths()
        {
            // The fraction is taken to two decimal places: .75 gives 75 and 0.333… gives 33.
            Assert.Equal(75, FloatHelper.DecimalToByte(35.75f));
            Assert.Equal(33, FloatHelper.DecimalToByte(1f / 3));
        }

        [Fact]
        public void ScanCardIniHelper_merges_the_chip_list_of_the_ini_file()
        {
            Directory.CreateDirectory(ConstPathValue.PragramIniFileConfigPath);
            // The version in the file name matches ScanCBBVersion "9.9"; the file lists chip 1A
            // with V2.1 set to false.
            string file = Path.Combine(ConstPathValue.PragramIniFileConfigPath, "ScanCardIni_V9.9.ini");
            File.WriteAllText(file, "{\"ChipSupports\":[{\"ChipCode\":\"1A\",\"FieldFreqAdaps\":{\"V2.1\":false}}]}");
            try
            {
                var card = new ScanCardIni
                {
                    IsScanCBBMain = true,
                    ScanCBBVersion = "9.9",
                    ChipSupports = new List<IniChipInfo>
                    {
                        new IniChipInfo { ChipCode = "001a", FieldFreqAdaps = new Dictionary<string, bool> { { "V2.1", true } } },
                        new IniChipInfo { ChipCode = "2B" }
                    }
                };
                ScanCardIniHelper.GetChipSupportsFromBasicIniFile(card);
                // The card's "001a" is matched to the file's "1A" and takes that code, keeps its
                // own V2.1 = true, and "2B" stays.
                Assert.Equal(new[] { "1A", "2B" }, card.ChipSupports.Select(c => c.ChipCode));
                Assert.True(card.ChipSupports[0].FieldFreqAdaps["V2.1"]);

                var other = new ScanCardIni { IsScanCBBMain = true, ScanCBBVersion = "0.0", ChipSupports = new List<IniChipInfo> { new IniChipInfo { ChipCode = "2B" } } };
                // No ini file exists for version 0.0, so the list stays as given.
                ScanCardIniHelper.GetChipSupportsFromBasicIniFile(other);
                Assert.Single(other.ChipSupports);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RSAHelper_encrypts_and_decrypts_with_a_key_it_is_given()
        {
            // 300 bytes is longer than the 128-byte modulus of a 1024-bit key, so the round trip
            // only passes if the helper handles data spread over several blocks; only the public
            // key is passed for encrypting and the private key for decrypting.
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                byte[] data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
                Assert.True(RSAHelper.EncryptData(data, out byte[] cipher, rsa.ToXmlString(false)));
                Assert.True(RSAHelper.DecryptData(cipher, out byte[] plain, rsa.ToXmlString(true)));
                Assert.Equal(data, plain);
            }
        }

        [Fact]
        public void MagicGrayInfo_survives_the_coefficient_ram_round_trip()
        {
            // 1984 PWM entries masked to 16 bits, 32 magnitudes masked to 4 bits, and PAM indexes
            // 0–2 that point into the three-entry PAM tables.
            int[] Pwm(int seed) => Enumerable.Range(0, 1984).Select(i => (i * seed) & 0xFFFF).ToArray();
            int[] Mag(int seed) => Enumerable.Range(0, 32).Select(i => (i + seed) & 0x0F).ToArray();
            byte[] idx = Enumerable.Range(0, 32).Select(i => (byte)(i % 3)).ToArray();
            var info = new MagicGrayInfo
            {
                PeakCaliGamma = 5 << 10,
                PWMLut16BitR = Pwm(3), PWMLut16BitG = Pwm(5), PWMLut16BitB = Pwm(7),
                SubsecMagBitR = Mag(1), SubsecMagBitG = Mag(2), SubsecMagBitB = Mag(3),
                PAMIdxLutR = idx, PAMIdxLutG = idx, PAMIdxLutB = idx,
                PAMLutR = new byte[] { 10, 20, 30 }, PAMLutG = new byte[] { 11, 21, 31 }, PAMLutB = new byte[] { 12, 22, 32 }
            };

            MGCoefficientRam ram = info.ToMGCoefficientRam();
            // Each channel's RAM is 4096 bytes, and the red PAM table is found at offset 3984.
            Assert.Equal(4096, ram.RCoefRamByte.Length);
            Assert.Equal(new byte[] { 10, 20, 30 }, ram.RCoefRamByte.Skip(3984).Take(3));

            MagicGrayInfo back = MagicGrayInfo.FromMGCoefficientRam(ram);
            Assert.Equal(info.PeakCaliGamma, back.PeakCaliGamma);
            Assert.Equal(info.PWMLut16BitG, back.PWMLut16BitG);
            Assert.Equal(info.SubsecMagBitB, back.SubsecMagBitB);
            Assert.Equal(idx, back.PAMIdxLutR);
            Assert.Equal(new byte[] { 11, 21, 31 }, back.PAMLutG.Take(3));
        }

        [Fact]
        public void GammaLowParams_reads_its_bytes_from_a_512_byte_block_only()
        {
            var block = new byte[512];
            block[458] = 4; block[465] = 9; block[464] = 15; block[466] = 3;
            var p = new GammaLowParams();
            p.ToArray(block);
            Assert.Equal(4, p.LowGrayXbitClose);
            Assert.Equal(2, p.LowGrayXbitOpen);
            Assert.Equal(15, p.LowPayXbitClose);
            Assert.Equal(3, p.LowPayXbitOpen);

            var q = new GammaLowParams();
            // A 100-byte block is too short, so nothing is read and LowGrayXbitClose keeps 2, the
            // value a new instance holds.
            q.ToArray(new byte[100]);
            Assert.Equal(2, q.LowGrayXbitClose);
        }

        [Fact]
        public void AuthorizingHelper_refuses_the_cabinet_tool_without_licence_or_dongle()
        {
            ConstValue.Instance.IsCabinetTool = true;
            try
            {
                // With the cabinet-tool flag set and no licence or dongle present, creating NCP
                // files is refused.
                var refused = AuthorizingHelper.GetAuthorizing();
                Assert.False(refused.CreateNCPEnable);
            }
            finally
            {
                // Reset before the last check, so it also shows that the non-cabinet path allows
                // NCP creation.
                ConstValue.Instance.IsCabinetTool = false;
            }
            Assert.True(AuthorizingHelper.GetAuthorizing().CreateNCPEnable);
        }
    }
}

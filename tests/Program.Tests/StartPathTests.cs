using System;
using System.Collections;
using System.Data;
using System.IO;
using Nova.Lct.Framework.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using Xunit;

namespace Program.Tests
{
    /// <summary>Rules the program's start rests on: its files, language tables, settings and modes.</summary>
    public class StartPathTests
    {
        private static readonly string AppDir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Walks up from the base directory to the first folder holding Program.sln, or uses the
        /// base directory itself if none is found. It then appends "out" and the parts; for
        /// example, OutFile("config", "HardwareInfo.xml") gives &lt;solution
        /// folder&gt;/out/config/HardwareInfo.xml.
        /// </summary>
        private static string OutFile(params string[] parts)
        {
            // The shipped files are copied to the app folder out/ beside Program.sln.
            DirectoryInfo dir = new DirectoryInfo(AppDir);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Program.sln")))
            {
                dir = dir.Parent;
            }
            // Two extra slots hold the root folder and "out" ahead of the caller's parts.
            string[] all = new string[parts.Length + 2];
            all[0] = dir != null ? dir.FullName : AppDir;
            all[1] = "out";
            Array.Copy(parts, 0, all, 2, parts.Length);
            return Path.Combine(all);
        }

        [Fact]
        public void LanguageTable_ReadsFormMainStringsOfTheShippedFile()
        {
            Hashtable table;
            // FormMain_String is the table name read from the resources file.
            bool ok = MultiLanguageUtils.ReadLanguageResource(OutFile("Lang", "en-US", "FormMain.en-US.resources"), "FormMain_String", out table);
            Assert.True(ok);
            string text;
            Assert.True(CustomTransform.GetLanguageString("ProgramHasStart", table, out text));
            Assert.Equal("The program is already running!", text);
        }

        [Fact]
        public void LanguageTable_MissingFileGivesEmptyTableAndCallerDefault()
        {
            Hashtable table;
            // A missing file makes ReadLanguageResource return false, yet the table it outputs can
            // still be passed to the getters below.
            Assert.False(MultiLanguageUtils.ReadLanguageResource(Path.Combine(AppDir, "nope.resources"), "FormMain_String", out table));
            string text;
            Assert.False(CustomTransform.GetLanguageString("ProgramHasStart", table, out text));
            // With no entry, GetLanguageStringDefault returns the caller's default unchanged.
            Assert.Equal("异常", CustomTransform.GetLanguageStringDefault("UnconnectedToServer", table, "异常"));
        }

        [Fact]
        public void HardwareInfo_ShippedFileTellsAsynchronousModelsAndCardTypes()
        {
            // ReadFromFile must succeed first, because the static lookups below answer from what
            // it loaded.
            Assert.True(HardwareInfoList.ReadFromFile(OutFile("config", "HardwareInfo.xml")));
            Assert.True(HardwareInfoList.IsAsynchronous(14));
            Assert.False(HardwareInfoList.IsAsynchronous(2));
            // An unknown model id gives false rather than throwing.
            Assert.False(HardwareInfoList.IsAsynchronous(9999));
            Assert.Equal(NSCardType.ControlSystem, CustomTransform.ModelIdToNSCarType(2));
            // An unknown model id maps to TSUnknowCard rather than to ControlSystem.
            Assert.Equal(NSCardType.TSUnknowCard, CustomTransform.ModelIdToNSCarType(9999));
            Assert.True(CustomTransform.IsSystemController(3));
            // FunctionEnable is indexed by key, so a model whose entry lacks "HardwareInfo" would
            // throw here.
            Assert.True(HardwareInfoList.GetHardwareInfo(14).HardwareDetailInfo.FunctionEnable["HardwareInfo"]);
        }

        [Fact]
        public void CopyRight_ShippedFileGivesProductNameAndVersion()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(OutFile("Resource", "CopyRight.xml"));
            DataRow row = ds.Tables["CopyRightInfo"].Rows[0];
            Assert.False(string.IsNullOrEmpty((string)row.ItemArray[0]));
            Assert.False(string.IsNullOrEmpty((string)row.ItemArray[1]));
        }

        [Fact]
        public void ProgramConfig_SaveThenLoadKeepsLanguage_AndBadFileFails()
        {
            string file = Path.Combine(Path.GetTempPath(), "h2_progcfg_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                ProgramConfig cfg = new ProgramConfig { LastLangExtern = "en-US" };
                // SetDefaultResolution fills DviResolutionInfoList, so the later count comparison
                // checks a saved list.
                cfg.SetDefaultResolution();
                Assert.True(ProgramConfig.SaveConfigFile(file, cfg));
                ProgramConfig back;
                Assert.True(ProgramConfig.LoadConfigFile(file, out back));
                Assert.Equal("en-US", back.LastLangExtern);
                Assert.Equal(cfg.DviResolutionInfoList.Count, back.DviResolutionInfoList.Count);

                File.WriteAllText(file, "not xml");
                // A file that is not XML makes LoadConfigFile return false with a null config,
                // rather than throw.
                Assert.False(ProgramConfig.LoadConfigFile(file, out back));
                Assert.Null(back);
            }
            finally
            {
                // The temp file is deleted even if an assert fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void SystemType_SynonymsMeanOneMode()
        {
            // createProxy(GIGABIT_CTRLSEND) must build the local proxy, which it does for UniqueVersion.
            Assert.Equal(SystemType.UniqueVersion, SystemType.GIGABIT_CTRLSEND);
            // Each pair of names shares one enum value, so either name selects the same mode.
            Assert.Equal(SystemType.DEMO, SystemType.Demonstrate);
            Assert.Equal(SystemType.AsynchronousSystem, SystemType.Async);
            Assert.NotEqual(SystemType.DEMO, SystemType.Control);
            Assert.NotEqual(SystemType.NetVersion, SystemType.UniqueVersion);
        }
    }
}

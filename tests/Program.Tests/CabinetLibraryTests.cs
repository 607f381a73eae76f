/*
 * Exercises the cabinet library, the firmware library, encrypted config files, the checks made
 * before a send, and NCP/NCF export and import. It works against real files under a temporary root
 * made once per test run. The static constructor points XDG_CONFIG_HOME at that root before it
 * creates the library folders. NewCard builds a minimal two-module 128 x 64 receiver card, and
 * Save turns a card into a library entry and stores it; most tests start from these two helpers.
 * The tests share the static provider and several singletons, so a test that changes a global
 * setting saves it and puts it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Common.Params;
using Common.Public.Models;
using Newtonsoft.Json;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.Helper;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using SelnoTor.LibManage;
using SelnoTor.LibManage.Models;
using SelnoTor.LibManage.Provider;
using SelnoTor.LibManage.ScanProvider;
using SelnoTor.NCF;
using SelnoTor.Send;
using SI.ControllerMode.Equipment;
using SyveTra.GigabitSystem.HardwareUpdate;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The cabinet library (037) on a library folder made under a temporary directory: the
    /// library's root follows the user's application-data folder, pointed here at the temp folder.
    /// </summary>
    public class CabinetLibraryTests
    {
        /// <summary>
        /// Ends in a fresh GUID for each run, so files left by earlier runs are never seen. It also
        /// holds the firmware sources and the exported packages the tests write.
        /// </summary>
        static readonly string Root;

        static CabinetLibraryTests()
        {
            Root = Path.Combine(Path.GetTempPath(), "cablib" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            // Set before the LibCommon paths on the next lines are first read, so the folders are
            // created under the temporary root.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            Directory.CreateDirectory(LibCommon.CabinetLibByIdPath);
            Directory.CreateDirectory(LibCommon.DefaultCabinetLibpath);
        }

        /// <summary>
        /// Builds a card with a new config GUID and the given name. Both the construction info and
        /// the factory info get folder id "folder-1". It has two single-group modules placed in
        /// data groups 0 and 1, each with JXIndex -1. The hub-mapping, validation and round-trip
        /// tests rely on these exact values.
        /// </summary>
        static ReceiverCard NewCard(string name)
        {
            var card = new ReceiverCard { CabinetConfigGuid = FileIdHelper.GenerateFileIDBytes() };
            card.ConstData.CabinetConstructionInfo.FilePropertySet.Name = name;
            card.ConstData.CabinetConstructionInfo.FilePropertySet.FolderId = "folder-1";
            card.ConstData.FactoryInfo.FolderId = "folder-1";
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[]
            {
                new ModuleInfo { DataGroupCount = 1, JXIndex = -1, ModuleGroupInfoArr = new[] { new ModuleGroupInfo { ConnectIndex = 1, DataGroupInCabinet = 0 } } },
                new ModuleInfo { DataGroupCount = 1, JXIndex = -1, ModuleGroupInfoArr = new[] { new ModuleGroupInfo { ConnectIndex = 1, DataGroupInCabinet = 1 } } },
            };
            // 128 x 64; the NCP round-trip test checks that the width and height survive export
            // and import unchanged.
            card.VarData.Width = 128;
            card.VarData.Height = 64;
            return card;
        }

        /// <summary>
        /// Converts the card to its library index entry, reloads the provider's file configuration,
        /// then asserts that SaveLib stored it. Later calls use the returned info's FileID as the
        /// key for the cabinet.
        /// </summary>
        static CabinetLibInfo Save(ReceiverCard card)
        {
            var info = FileConvert.CabFileToCabinetLibInfo(card);
            CabinetLibProvider.LoadFileConfig();
            Assert.True(CabinetLibProvider.SaveLib(info, card));
            return info;
        }

        [Fact]
        public void Library_folder_is_indexed_and_unreadable_cabinet_files_are_dropped()
        {
            var info = Save(NewCard("Indexed"));
            // Has the cabinet extension but holds text that is not valid JSON.
            string broken = Path.Combine(LibCommon.CabinetLibByIdPath, "broken" + LibCommon.CabinetExtension);
            File.WriteAllText(broken, "{ not json");

            // The test expects this rescan to index the saved cabinet by id and name, remove the
            // unreadable file, and leave the default library index file in the by-id folder.
            CabinetLibProvider.LoadFileConfigAddFileName();

            Assert.Contains(CabinetLibProvider.CFileInfo.LibList, c => c.FileID == info.FileID && c.CabinetName == "Indexed");
            Assert.False(File.Exists(broken));
            Assert.True(File.Exists(LibCommon.CabinetLibByIdPath + LibCommon.DefaultCabinetLibFile));
        }

        [Fact]
        public void Cabinet_is_saved_edited_moved_and_deleted()
        {
            var card = NewCard("Edited");
            var info = Save(card);
            Assert.True(File.Exists(CabinetLibProvider.GetFullFileNameByCabinetId(info.FileID)));

            // Changed after saving, so reading the order number back proves that EditLib rewrote
            // the stored file.
            card.ConstData.CabinetConstructionInfo.FilePropertySet.ClientOrderNo = "PO-7";
            Assert.True(CabinetLibProvider.EditLib(info, info.FileID, card));
            ReceiverCard read = null;
            Assert.True(CabinetLibProvider.GetCabinetObject(info.FileID, ref read));
            Assert.Equal("PO-7", read.ConstData.CabinetConstructionInfo.FilePropertySet.ClientOrderNo);

            // Changes only the folder id inside the stored file. The read-back checks
            // FactoryInfo.FolderId, which NewCard set to folder-1.
            Assert.True(CabinetLibProvider.TryPatchCabinetFolderIdInRcfgx2(info.FileID, "folder-2"));
            // Cleared so this check cannot pass on the object returned by the earlier read.
            read = null;
            CabinetLibProvider.GetCabinetObject(info.FileID, ref read);
            Assert.Equal("folder-2", read.ConstData.FactoryInfo.FolderId);

            // A delete must remove both the file on disk and the entry in the in-memory index.
            Assert.True(CabinetLibProvider.DeleteLib(new List<string> { info.FileID }));
            Assert.False(File.Exists(CabinetLibProvider.GetFullFileNameByCabinetId(info.FileID)));
            Assert.DoesNotContain(CabinetLibProvider.CFileInfo.LibList, c => c.FileID == info.FileID);
        }

        [Fact]
        public void Ncp_publish_edit_keeps_the_cabinets_side_files()
        {
            var card = NewCard("NcpEdited");
            var info = Save(card);
            // Side files keyed by the cabinet id: a picture next to the cabinet file, and a note
            // inside the cabinet's own storage directory.
            string pix = Path.Combine(LibCommon.CabinetLibByIdPath, info.FileID + LibCommon.PixExtension);
            File.WriteAllText(pix, "picture");
            string folder = LibCommon.GetCabinetStorageDirectoryForId(info.FileID);
            Directory.CreateDirectory(folder);
            string note = Path.Combine(folder, "note.txt");
            File.WriteAllText(note, "kept");

            // The trailing true selects the NCP-publish edit; the test requires that both side
            // files keep their content afterwards.
            Assert.True(CabinetLibProvider.EditLib(info, info.FileID, card, true));

            Assert.Equal("picture", File.ReadAllText(pix));
            Assert.Equal("kept", File.ReadAllText(note));
        }

        [Fact]
        public void Folder_tree_is_restored_from_its_backup_when_the_file_is_broken()
        {
            string treeFile = LibCommon.DefaultCabinetLibpath + LibCommon.CabinetLibFolderConfigFile;
            var tree = CabinetLibFolderTreeHelper.CreateDefaultTree("Saved folder");
            // The good tree is saved and then backed up, so the backup holds it before the live
            // file is overwritten with junk.
            Assert.True(CabinetLibFolderTreeHelper.SaveTree(treeFile, tree, "test", "Cabinet"));
            LibCommon.BackupCabinetLibConfigOnStartup();
            File.WriteAllText(treeFile, "broken");

            // Returns whether a default tree was built. Here false, with the saved folder's id and
            // name, means the tree was read back from the backup.
            bool builtDefault = CabinetLibFolderTreeHelper.LoadTree(treeFile, LibCommon.CabinetLibFolderConfigFile, "Cabinet", false, "New", out TreeViewModel loaded);

            Assert.False(builtDefault);
            Assert.Equal(tree.Children[0].Id, loaded.Children[0].Id);
            Assert.Equal("Saved folder", loaded.Children[0].Name);
        }

        [Fact]
        public void Hub_mapping_is_set_from_a_library_cabinet()
        {
            var card = NewCard("Hub");
            // A process-wide flag. It is forced on only for this call and restored in finally, so
            // other tests see their own setting.
            bool irregular = ConstValue.Instance.IsIrRegularCabinet;
            ConstValue.Instance.IsIrRegularCabinet = true;
            try
            {
                CabinetLibProvider.SetHubMapping(ref card);
            }
            finally
            {
                ConstValue.Instance.IsIrRegularCabinet = irregular;
            }
            // The test expects 128 hub mapping entries. It also expects the modules' JXIndex
            // values, -1 from NewCard, to become 0 and 1 in module order.
            Assert.Equal(128, card.VarData.HubMappingInfos.Count);
            Assert.Equal(new[] { 0, 1 }, card.ConstData.CabinetConstructionInfo.ModuleInfos.Select(m => m.JXIndex));
        }

        // ---------- firmware library ----------

        static string FirmwarePackage(string name, bool declareMissing = false, bool extraFile = false)
        {
            // Builds a firmware zip in its own fresh folder. Config.xml lists mcu.bin (plus
            // fpga.bin when declareMissing is set), and the archive holds mcu.bin (plus an
            // unlisted other.bin when extraFile is set). A JSON .ini with the same base name sits
            // beside it and gives model A10s and data version V1.2.3.4.
            string dir = Path.Combine(Root, "fwsrc", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string zip = Path.Combine(dir, name + ".zip");
            var package = new DataPackage();
            package.FileConfigInfoList.Add(new FileConfigInfo { FileName = "mcu.bin", FileLabel = "MCU", Version = "2.1", Remark = "main" });
            // Lists a file the archive never receives; Verify reports this mismatch as
            // NotFoundPhysicalFile.
            if (declareMissing)
            {
                package.FileConfigInfoList.Add(new FileConfigInfo { FileName = "fpga.bin", FileLabel = "FPGA", Version = "1.0" });
            }
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (var s = archive.CreateEntry("Config.xml").Open())
                {
                    new XmlSerializer(typeof(DataPackage)).Serialize(s, package);
                }
                using (var s = archive.CreateEntry("mcu.bin").Open())
                {
                    s.Write(new byte[] { 1, 2, 3 }, 0, 3);
                }
                // An entry that Config.xml does not list; Verify reports it as NotFoundLogicFile.
                if (extraFile)
                {
                    using (var s = archive.CreateEntry("other.bin").Open())
                    {
                        s.WriteByte(9);
                    }
                }
            }
            // The .ini must share the zip's base name. The import test expects the model A10s,
            // which appears only in this basicInfo.type.
            File.WriteAllText(Path.Combine(dir, name + ".ini"),
                JsonConvert.SerializeObject(new { type = "MX", time = "2026-01-02 03:04:05", basicInfo = new { type = "A10s" }, data = new { dataVersion = "V1.2.3.4" } }));
            return zip;
        }

        [Fact]
        public void FwPkgVerify_accepts_a_good_package_and_rejects_each_bad_case()
        {
            Assert.True(FwPkgVerify.Verify(FirmwarePackage("good"), VerifyScene.ImageLibImport).Success);

            Assert.Equal(VerifyResult.NotFoundPhysicalFile, FwPkgVerify.Verify(FirmwarePackage("missing", declareMissing: true), VerifyScene.ImageLibImport).ErrorCode);
            Assert.Equal(VerifyResult.NotFoundLogicFile, FwPkgVerify.Verify(FirmwarePackage("extra", extraFile: true), VerifyScene.ImageLibImport).ErrorCode);

            string notZip = Path.Combine(Root, "notzip.zip");
            File.WriteAllText(notZip, "plain text");
            // Plain text with a .zip name must be rejected as NotZipFormat.
            Assert.Equal(VerifyResult.NotZipFormat, FwPkgVerify.Verify(notZip, VerifyScene.ImageLibImport).ErrorCode);

            // SetLength makes the file 1024 * 1024 * 1024 + 1 = 1073741825 bytes without writing
            // any data. The test expects a file this size to be refused with InvalidPackagePath.
            string huge = Path.Combine(Root, "huge.zip");
            using (var fs = new FileStream(huge, FileMode.Create))
            {
                fs.SetLength(1024L * 1024 * 1024 + 1);
            }
            var tooBig = FwPkgVerify.Verify(huge, VerifyScene.ImageLibImport);
            // Deleted before the assert, so a failing check does not leave a file of over a
            // gigabyte in the temporary root.
            File.Delete(huge);
            Assert.Equal(VerifyResult.InvalidPackagePath, tooBig.ErrorCode);
        }

        [Fact]
        public void Firmware_package_is_imported_and_found_by_a_library_scan()
        {
            var operation = Operation.GetInstance();
            // A good package must import and report no error. A package that declares a file it
            // does not contain must be refused.
            Assert.True(operation.Improt(new[] { FirmwarePackage("fwA") }, out string error), error);
            Assert.False(operation.Improt(new[] { FirmwarePackage("fwBad", declareMissing: true) }, out error));

            // After the rescan, the imported package is found by its base name. Its model comes
            // from the .ini and its MCU version, 2.1, from Config.xml.
            operation.fileOp.Load(null);
            var file = operation.fileOp.ScanFiles.Single(f => f.FileName == "fwA");
            Assert.Equal("A10s", file.FileModel);
            Assert.Equal("2.1", file.MCUVersion);
        }
    

        [Fact]
        public void Encrypted_config_round_trips_and_leaves_no_plaintext_in_the_temp_folder()
        {
            // A fresh 1024-bit key pair is put into the shared key singleton, public and private
            // halves, so the save can encrypt and the load can decrypt.
            var rsa = new System.Security.Cryptography.RSACryptoServiceProvider(1024);
            SelnoTor.Security.KeySingleton.GetInstance().SetPublicKey(rsa.ToXmlString(false));
            SelnoTor.Security.KeySingleton.GetInstance().SetPrivateKey(rsa.ToXmlString(true));
            string file = Path.Combine(Root, "enc", "cfg.xml");
            Assert.True(SelnoTor.LibManage.FileOperation.XmlOperationEnc.SaveConfigFile(file, new List<string> { "secret" }));
            // The pattern ~temp?XML matches names with exactly one character in the gap. It is
            // checked after both the save and the load, so neither step may leave a temporary
            // plaintext copy behind.
            Assert.Empty(Directory.GetFiles(LibCommon.EncryTempFolder, "~temp?XML"));
            var read = new List<string>();
            Assert.True(SelnoTor.LibManage.FileOperation.XmlOperationEnc.LoadConfigFile(file, ref read));
            Assert.Equal("secret", read.Single());
            Assert.Empty(Directory.GetFiles(LibCommon.EncryTempFolder, "~temp?XML"));
        }

        // ---------- 036: checks before a send, NCP soft space ----------

        [Fact]
        public void ValidataScanBd_refuses_an_empty_selection_and_passes_a_valid_one()
        {
            // The selected-equipment list is global; it is saved here and restored in finally.
            var selected = SelectedEquipmentManager.Instance.SelectedEquipmentList;
            try
            {
                // With no equipment selected, ValidataData fails with errorEquipment and
                // ValidEquipment fails as well.
                SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment>();
                Assert.False(ValidataScanBd.Instance.ValidataData(NewCard("Sel"), out ErrorCode code, out string error));
                Assert.Equal(ErrorCode.errorEquipment, code);
                Assert.False(ValidataScanBd.Instance.ValidEquipment(out code, out error));

                // Selecting one controller is enough for the unchanged card to pass.
                SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment> { new MxControllerEquipment { Id = 1, IpAddress = "127.0.0.1" } };
                Assert.True(ValidataScanBd.Instance.ValidataData(NewCard("Sel"), out code, out error));

                var unplaced = NewCard("Unplaced");
                // Data group -1 marks module 1 as not placed in the cabinet, which must fail with
                // errorCabinetDataGroup. A null module list must fail with errorCabinetConfigure.
                unplaced.ConstData.CabinetConstructionInfo.ModuleInfos[1].ModuleGroupInfoArr[0].DataGroupInCabinet = -1;
                Assert.False(ValidataScanBd.Instance.ValidataData(unplaced, out code, out error));
                Assert.Equal(ErrorCode.errorCabinetDataGroup, code);

                unplaced.ConstData.CabinetConstructionInfo.ModuleInfos = null;
                Assert.False(ValidataScanBd.Instance.ValidataData(unplaced, out code, out error));
                Assert.Equal(ErrorCode.errorCabinetConfigure, code);
            }
            finally
            {
                SelectedEquipmentManager.Instance.SelectedEquipmentList = selected;
            }
        }

        [Fact]
        public void NCP_soft_space_is_filled_from_the_cabinet_and_its_package_information()
        {
            var card = NewCard("Soft");
            card.Program = new Nova.DMLayer.Object.ScanBoard.Program { ProgramName = "fw", Version = "V4.6.1.0" };
            card.ConstData.CabinetConstructionInfo.FilePropertySet.AmendmentNum = 3;
            // The Completed status is expected to be stored as NCPStatus 2, and cardModel as the
            // receive card name.
            var baseInfo = new Nova.SampleFrameWork.Utilities.NcfPackageUtils.BaseInfo { name = "Soft", cardModel = "A10s", frameDelay = 2, NewStatus = Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew.Completed };

            new CnovertNCPsoft().SetNCPsoft(card, new Nova.SampleFrameWork.Utilities.NcfPackageUtils.Description { organization = "Maker" }, baseInfo);

            Assert.True(card.NcpSpace.NcpValid);
            Assert.Equal(new byte[] { 4, 6, 1, 0, 3 }, new[] { card.NcpSpace.NcpMajorVerSion, card.NcpSpace.NcpMinorVerSion, card.NcpSpace.NcpReviseVerSion, card.NcpSpace.NcpLastVersion, card.NcpSpace.NcpModifiedVerSion });
            Assert.Equal(card.CabinetConfigGuid, card.NcpSpace.CabinetGUID);
            Assert.Equal(2, card.NcpSpace.NCPStatus);
            Assert.Equal("Maker", card.NcpSpace.ManufactureName);
            Assert.Equal("A10s", card.NcpSpace.ReceiveCardName);

            // A version with only three parts and no description must still leave the modified
            // version at 3 and the GUID unchanged.
            card.Program.Version = "V4.6.1";
            new CnovertNCPsoft().SetNCPsoft(card, null, baseInfo);
            Assert.Equal(3, card.NcpSpace.NcpModifiedVerSion);
            Assert.Equal(card.CabinetConfigGuid, card.NcpSpace.CabinetGUID);
        }
    

        [Fact]
        public void Package_import_reads_the_manifest_and_skips_a_cabinet_whose_chip_is_not_installed()
        {
            // Builds an NCP in memory. manifest.json names one cabinetConfig file, Packed.cfg.
            // That file is itself a zip holding config.json (name and GUID), the card as JSON, and
            // a .bin.
            var card = NewCard("Packed");
            var cfg = new Dictionary<string, byte[]>
            {
                { "config.json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new NcfPackageUtils.CfgRoot { baseInfo = new NcfPackageUtils.BaseInfo { name = "Packed", CabinetConfigGuid = card.CabinetConfigGuid } })) },
                { "Packed" + LibCommon.CabinetExtension, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(card)) },
                { "Packed.bin", new byte[] { 1, 2 } },
            };
            var root = new NcfPackageUtils.NcfPackageRoot
            {
                cabinetPackage = new NcfPackageUtils.CabinetPackage { files = new List<NcfPackageUtils.FilesItem> { new NcfPackageUtils.FilesItem { type = "cabinetConfig", file = "Packed.cfg" } } },
            };
            var package = new Dictionary<string, byte[]>
            {
                { "manifest.json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(root)) },
                { "Packed.cfg", ZipUtils.CompressionData(cfg, null, ZipType.Zip, Encoding.UTF8) },
            };
            string ncp = Path.Combine(Root, "packed.ncp");
            File.WriteAllBytes(ncp, NcfPackageUtils.CompressionData(package, true));
            CabinetLibProvider.LoadFileConfig();
            ImportType kind = ImportType.NoIrRegular;
            bool sameKind = true;

            // NewCard sets no DriverChipType on its modules, unlike NewPackagedCard. The test
            // expects nothing imported (Item1), one cabinet skipped (Item3), and no library entry
            // named Packed.
            var counts = CabinetLibProvider.ImportNcfFiles("folder-1", ncp, true, out var sameName, out var scans, ref kind, ref sameKind);

            Assert.Equal(0, counts.Item1);
            Assert.Equal(1, counts.Item3);
            Assert.DoesNotContain(CabinetLibProvider.CFileInfo.LibList, c => c.CabinetName == "Packed");
        }
    

        [Fact]
        public void Cabinets_of_the_library_are_exported_as_an_NCF_file()
        {
            CabinetLibProvider.LoadFileConfig();
            // Writes the card's JSON straight to the path the provider gives for that name,
            // without SaveLib. ExportNcf then selects cabinets by name.
            File.WriteAllText(CabinetLibProvider.GetFullFileName("ByName"), JsonConvert.SerializeObject(NewCard("ByName")));
            string ncf = Path.Combine(Root, "export.ncf");

            Assert.True(CabinetLibProvider.ExportNcf(new List<string> { "ByName" }, ncf));
            // A name with no file behind it must make the export fail.
            Assert.False(CabinetLibProvider.ExportNcf(new List<string> { "Missing" }, ncf + "2"));

            // The .ncf must open as a plain zip that holds the cabinet file and a filelist.json.
            using (var archive = ZipFile.OpenRead(ncf))
            {
                Assert.Contains(archive.Entries, e => e.Name == "ByName" + LibCommon.CabinetExtension);
                Assert.Contains(archive.Entries, e => e.Name == "filelist.json");
            }
        }


        // ---------- 036's package export, 037's import ----------

        static ReceiverCard NewPackagedCard(string name)
        {
            // Adds what an NCP export needs to a NewCard card: driver chip 0x21 on every module, a
            // program with a zip and an .ini in a fresh folder, and one mode named Normal.
            var card = NewCard(name);
            foreach (var module in card.ConstData.CabinetConstructionInfo.ModuleInfos)
            {
                module.DriverChipType = 0x21;
            }
            string dir = Path.Combine(Root, "fw" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            card.Program = new Nova.DMLayer.Object.ScanBoard.Program { ProgramName = name + "fw", Version = "V1.2.3.4", ProgramFilePath = Path.Combine(dir, name + "fw.zip"), ProgramIniFilePath = Path.Combine(dir, name + "fw.ini") };
            File.WriteAllBytes(card.Program.ProgramFilePath, new byte[] { 7, 7, 7 });
            // One mode, driven by a chip of the chip framework at 60 Hz.
            Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance = card;
            card.Modes = new List<string> { "Normal" };
            // Same JSON shape as the firmware packages' .ini, without the time field.
            File.WriteAllText(card.Program.ProgramIniFilePath,
                JsonConvert.SerializeObject(new { type = "MX", basicInfo = new { type = "A10s" }, data = new { dataVersion = "V1.2.3.4" } }));
            return card;
        }

        /// <summary>
        /// The cabinet's one mode: a chip without a window or frame-rate presets (their WPF and
        /// MvvmLight types crash Mono when the card is written to JSON).
        /// </summary>
        public class ModeChip : ChipCommon.Interfaces.IChipCommon
        {
            /// <summary>
            /// Explicit interface members are not public, so the JSON writer does not serialize
            /// these two window properties. They return null and ignore any set.
            /// </summary>
            System.Windows.Controls.UserControl ChipCommon.Interfaces.IChipCommon.MainWindow { get => null; set { } }
            System.Windows.Controls.UserControl ChipCommon.Interfaces.IChipCommon.AddFrequency { get => null; set { } }
            public ChipCommon.Attributes.ChipPluginAttribute ChipPlugin { get; set; }
            /// <summary>
            /// JsonIgnore keeps the frame-rate presets out of the card's JSON.
            /// </summary>
            [JsonIgnore] public List<ChipCommon.Model.AddFrequencyModel> FrequencyDefaults { get; set; }
            public List<ChipCommon.Model.RegisterModel> Register { get; set; }
            public List<List<ChipCommon.Model.CodeRegister>> CodeRegister { get; set; }
            public List<object> CodeChipList { get; set; }
            public int SelectIndex { get; set; }
            public float VsFreqVersion => 0;
            public string ModeName { get; set; }
            public object BPDataGroupExtendV3 { get; set; }
            public List<object> BPDataGroupExtend { get; set; }
            /// <summary>
            /// The lifecycle and editing members do nothing; only the mode's data is needed for
            /// export.
            /// </summary>
            public void InitParam(ChipCommon.Enums.TransferState transferState) { }
            public void AfterInitParam() { }
            public void AddItem(ChipCommon.Model.AddFrequencyModel addFrequencyModel) { }
            public void RemoveItem(int index) { }
            public void EditItem(ChipCommon.Model.AddFrequencyModel addFrequencyModel) { }
            public void CopyItem(ChipCommon.Model.AddFrequencyModel addFrequencyModel) { }
            public void EditFrequency(ChipCommon.Model.AddFrequencyModel addFrequencyModel) { }
            /// <summary>
            /// Returns a fixed refresh rate of 3840 and a grey depth of 14. The overload below
            /// gives the same answer for any index.
            /// </summary>
            public Dictionary<string, object> GetCurrentModelNCPParam() => new Dictionary<string, object> { { "refreshRate", 3840 }, { "grayDepth", 14 } };
            public Dictionary<string, object> GetCurrentModelNCPParam(int index) => GetCurrentModelNCPParam();
            public void ClearReference() { }
            public void ClearCapabilityBase() { }
            public void SyncRegisterAddressesForDisplay() { }
        }

        /// <summary>
        /// Writes a one-entry manufacturer file if none exists yet. It then exports one cabinet,
        /// keyed by its name, as an NCP package whose organization "Maker" matches that
        /// manufacturer's name.
        /// </summary>
        static bool Export(ReceiverCard card, string file, out ExportErrorCode code)
        {
            if (!File.Exists(LibCommon.ManufacturerPath))
            {
                File.WriteAllText(LibCommon.ManufacturerPath, "{\"manufacturers\":[{\"id\":\"M1\",\"name\":\"Maker\"}]}");
            }
            var files = new List<CabinetFile>();
            return NCFOperation.Instance.ExportCabinetList(new Dictionary<string, ReceiverCard> { { card.ConstData.CabinetConstructionInfo.FilePropertySet.Name, card } },
                true, file, new Nova.SampleFrameWork.Utilities.NcfPackageUtils.Description { organization = "Maker" }, out code, out _, files);
        }

        [Fact]
        public void Cabinet_exported_as_an_NCP_package_comes_back_the_same_in_an_empty_library()
        {
            // Makes sure chip 0x21, the one NewPackagedCard puts on every module, is registered in
            // the first series of the first drive marker. The chip is added only when the factory
            // does not already find it.
            var chips = ChipCommon.Model.ArrayChipMarker.Instance.Drives.Markers[0].Series[0];
            chips.ChipConfigs = chips.ChipConfigs ?? new List<ChipCommon.Model.ChipConfig>();
            if (!ChipCommon.Factory.ChipFactoryHelper.IsChipExists(0x21, 0))
            {
                chips.ChipConfigs.Add(new ChipCommon.Model.ChipConfig { ChipCode = 0x21, ChipName = "Test21", IsEnable = true });
            }
            var card = NewPackagedCard("RoundTrip");
            card.ConstData.CabinetConstructionInfo.FilePropertySet.ClientOrderNo = "PO-9";
            var info = Save(card);
            // The mode chip is attached only after Save, just before the export.
            card.ChipList = new List<object> { new ModeChip { ModeName = "Normal" } };
            string ncp = Path.Combine(Root, "roundtrip.ncp");
            // Exported as by a program not connected to a controller: no V3 command is set (a
            // connection sets one, SendScanBoardParameters.SetCommand), so no parameter bin is recorded.
            var command = ScanBoardAccessor.SendScanBoardParameters.Instance.Param;
            ScanBoardAccessor.SendScanBoardParameters.Instance.Param = null;
            try
            {
                Assert.True(Export(card, ncp, out ExportErrorCode code), code.ToString());
            }
            finally
            {
                // Restores the shared command whether or not the export succeeded.
                ScanBoardAccessor.SendScanBoardParameters.Instance.Param = command;
            }

            // The package must hold the manifest, the manufacturer file, the cabinet's .cfg, and
            // the program's zip and .ini under their own names. Inside the .cfg, Mode.zip holds
            // one .bin per mode name.
            var entries = Nova.SampleFrameWork.Utilities.NcfPackageUtils.DecompressionData(File.ReadAllBytes(ncp), true);
            Assert.Contains("manifest.json", entries.Keys);
            Assert.Contains("manufacturer.json", entries.Keys);
            Assert.Contains("RoundTrip.cfg", entries.Keys);
            Assert.Contains("RoundTripfw.zip", entries.Keys);
            Assert.Contains("RoundTripfw.ini", entries.Keys);
            var cfg = ZipUtils.DecompressionData(entries["RoundTrip.cfg"], null, Encoding.UTF8);
            Assert.Contains("Normal.bin", ZipUtils.DecompressionData(cfg["Mode.zip"], null, Encoding.UTF8).Keys);

            // The original entry is deleted so the import lands in an empty library and reports no
            // name clash.
            Assert.True(CabinetLibProvider.DeleteLib(new List<string> { info.FileID }));
            Assert.DoesNotContain(CabinetLibProvider.CFileInfo.LibList, c => c.FileID == info.FileID);
            ImportType kind = ImportType.NoIrRegular;
            bool sameKind = true;

            var counts = CabinetLibProvider.ImportNcfFiles("folder-1", ncp, true, out var sameName, out var scans, ref kind, ref sameKind);

            // Exactly one cabinet must be imported.
            Assert.Equal(1, counts.Item1);
            Assert.Empty(sameName);
            // The index is reloaded from disk before looking up the imported cabinet by name.
            CabinetLibProvider.LoadFileConfigAddFileName();
            var back = CabinetLibProvider.CFileInfo.LibList.Single(c => c.CabinetName == "RoundTrip");
            ReceiverCard read = null;
            Assert.True(CabinetLibProvider.GetCabinetObject(back.FileID, ref read));
            // The reimported cabinet must keep its GUID, order number, size and the data group of
            // each module.
            Assert.Equal(card.CabinetConfigGuid, read.CabinetConfigGuid);
            Assert.Equal("PO-9", read.ConstData.CabinetConstructionInfo.FilePropertySet.ClientOrderNo);
            Assert.Equal(128u, read.VarData.Width);
            Assert.Equal(64u, read.VarData.Height);
            Assert.Equal(card.ConstData.CabinetConstructionInfo.ModuleInfos.Select(m => m.ModuleGroupInfoArr[0].DataGroupInCabinet),
                read.ConstData.CabinetConstructionInfo.ModuleInfos.Select(m => m.ModuleGroupInfoArr[0].DataGroupInCabinet));
        }

        [Fact]
        public void Export_refuses_a_cabinet_without_a_program()
        {
            var card = NewCard("NoProgram");
            // Without a program, the export must fail with NoProgarm and must not create the
            // package file.
            card.Program = null;
            string ncp = Path.Combine(Root, "noprogram.ncp");

            Assert.False(Export(card, ncp, out ExportErrorCode code));
            Assert.Equal(ExportErrorCode.NoProgarm, code);
            Assert.False(File.Exists(ncp));
        }
    }
}

/*
 * Round-trips two files of the desktop program through a fresh temp directory that each test
 * deletes at its end. A 512-byte scan-board block is parsed, one chip register is changed, and the
 * result is written as XML and reloaded through CustomTransform.LoadScanProFileBySuffix, which
 * picks its reader by the file suffix. A ProgramConfig holding point-detect settings is saved and
 * read back through ProgramConfig.
 */
using System.IO;
using System.Xml.Serialization;
using Nova.Xml.Serialization;
using SyveTra.GigabitSystem.ChipMaker;
using SyveTra.GigabitSystem.Common;
using Xunit;

namespace Program.Tests
{
    /// <summary>Files of the old WinForms stack: the scan-board parameter file and the program settings.</summary>
    public class CoreTypesTests
    {
        [Fact]
        public void ScanBoardFileLoadsWithItsChipPartAndOtherSuffixesAreRefused()
        {
            // A random folder name keeps parallel or repeated runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), "h2b" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            ScanBoardProperty saved = new ScanBoardProperty();
            byte[] block = new byte[512];
            // Byte 12 carries the chip code and byte 13 the scan type; the assertions after the
            // reload expect them back as DriverChipType and a ScanType of 32.
            block[12] = (byte)ChipType.Chip_ICND2200.ChipCode;
            block[13] = 32;
            Assert.True(saved.FromArray(block));
            ((Chip2200ExtendProperty)saved.ChipPropey).RegisterList[5] = 0x42;
            string xml = Path.Combine(dir, "ScanPageInfo.xml");
            using (FileStream fs = File.Create(xml))
            {
                // The extra types let XmlSerializer write the derived chip property that
                // ChipPropey holds.
                new XmlSerializer(typeof(ScanBoardProperty), ChipDataMaker.GetExtendPropertyTypeArr()).Serialize(fs, saved);
            }

            ScanBoardProperty loaded = new ScanBoardProperty();
            Assert.True(CustomTransform.LoadScanProFileBySuffix(xml, null, ref loaded));
            Assert.Equal(ChipType.Chip_ICND2200, loaded.StandardLedModuleProp.DriverChipType);
            Assert.Equal(32, (int)loaded.StandardLedModuleProp.ScanType);
            Assert.Equal(0x42, ((Chip2200ExtendProperty)loaded.ChipPropey).RegisterList[5]);
            Assert.True(loaded.IsSupportIC);

            // The same XML content under a .bin name is refused, so the suffix and not the content
            // decides; the ref object keeps its null ChipPropey.
            string bin = Path.ChangeExtension(xml, ".bin");
            File.Copy(xml, bin);
            ScanBoardProperty unchanged = new ScanBoardProperty();
            Assert.False(CustomTransform.LoadScanProFileBySuffix(bin, null, ref unchanged));
            Assert.Null(unchanged.ChipPropey);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PointDetectSettingsAreKeptInTheProgramConfig()
        {
            // The folder in this path is never created here, yet the save must succeed and the
            // cleanup deletes that folder.
            string file = Path.Combine(Path.GetTempPath(), "h2b" + Path.GetRandomFileName(), "config.xml");
            ProgramConfig config = new ProgramConfig();
            config.PointDetectConfigDict = new SerializableDictionary<string, PointDetectConfig>();
            // The key combines port, index and chip, so the same port and chip with index 1 give a
            // different key, as the last assertion checks.
            string key = PointDetectConfig.GetKey("COM3", 0, ChipType.Chip_MBI5850);
            config.PointDetectConfigDict[key] = new PointDetectConfig { DetectType = DetectPointType.Dark, DetectThreshold = 7, IsUseGain = true };
            Assert.True(ProgramConfig.SaveConfigFile(file, config));

            ProgramConfig read;
            Assert.True(ProgramConfig.LoadConfigFile(file, out read));
            Assert.Equal(DetectPointType.Dark, read.PointDetectConfigDict[key].DetectType);
            Assert.Equal(7, read.PointDetectConfigDict[key].DetectThreshold);
            Assert.False(read.PointDetectConfigDict.ContainsKey(PointDetectConfig.GetKey("COM3", 1, ChipType.Chip_MBI5850)));
            Directory.Delete(Path.GetDirectoryName(file), true);
        }
    }
}

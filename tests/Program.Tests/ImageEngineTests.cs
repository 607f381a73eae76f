/*
 * Exercises the helpers that turn chip registers, read-back bytes, calibration data and
 * image-quality files into controller packages or model objects, and checks each result byte by
 * byte. The packaging helpers consult the process-wide connection mode, so each test sets that
 * mode before building packages, and Dispose returns it to Offline. Colour blocks are checked in
 * both directions: ImageQualityHelper builds a 256-byte block, and ReadScanBoardParamHelper parses
 * it back into gamuts. The two file tests build zip packages in a fresh temp directory with
 * SharpZipLib, load them, and then delete the directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ChipCommon.Factory;
using ChipCommon.Helper;
using ChipCommon.Model;
using Common.ImageQuality.CommonData;
using Common.ImageQuality.Enum;
using ICSharpCode.SharpZipLib.Zip;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using SelnoTor.Bin;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 063's image-engine side as 028 calls it: chip register lists packed into PackageRequestV3,
    /// read-back headers and colour blocks parsed, image-engine packages built from a card's
    /// calibration, and an .nrf image-quality package loaded.
    /// </summary>
    [Collection("XController")] // the connection mode is process-wide; ProtocolTests sets it too
    public class ImageEngineTests : IDisposable
    {
        /// <summary>
        /// Runs after every test, so a NetCard mode set by one test cannot make packages appear in
        /// the next test of the collection.
        /// </summary>
        public void Dispose()
        {
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.Offline;
        }

        [Fact]
        public void ChipRegistersArePackedAtTheirAddresses()
        {
            // Packages are built only outside Offline mode, as the next test shows, so NetCard is
            // set first.
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.NetCard;
            var reg = new Register { R = 0x0123, G = 0x4567, B = 0x89AB, V = 0xCDEF };

            // One register becomes one PackageRequestV3 at the chip-register base address. R, G, B
            // and V each go out as two little-endian bytes, so 0x0123 becomes 0x23, 0x01.
            var group = (PackageRequestV3)ChipRegisterHelper.GetSpecialGroupPackage(new List<Register> { reg });
            Assert.Equal(0x1B000000u, group.ScanboardAddr);
            Assert.Equal(new byte[] { 0x23, 0x01, 0x67, 0x45, 0xAB, 0x89, 0xEF, 0xCD }, group.DataThree);

            // The address is 0x02000000 plus the offset, so 141 = 0x8D gives 0x0200008D. At this
            // offset all four values are carried, which takes eight bytes.
            var at02 = (PackageRequestV3)ChipRegisterHelper.Get02AddressGroupPackage(reg, 141);
            Assert.Equal(0x0200008Du, at02.ScanboardAddr);
            Assert.Equal(8, at02.DataThree.Length);
            // From offset 245 on only R, G and B go out.
            Assert.Equal(6, ((PackageRequestV3)ChipRegisterHelper.Get02AddressGroupPackage(reg, 245)).DataThree.Length);

            // The frame-change package targets a fixed register and carries a sleep time of 1200
            // alongside its data.
            var frame = (PackageRequestV3)ChipRegisterHelper.GetFramChage();
            Assert.Equal(0x010000C1u, frame.ScanboardAddr);
            Assert.Equal(1200, frame.SleepTime);
        }

        [Fact]
        public void ChipRegistersGiveNoPackageOfflineOrWithoutRegister()
        {
            // Offline mode yields null even for a valid register list, so callers must check for
            // null before sending.
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.Offline;
            Assert.Null(ChipRegisterHelper.GetSpecialGroupPackage(new List<Register> { new Register { R = 1 } }));
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.NetCard;
            // A null register also yields null, even when the mode is online.
            Assert.Null(ChipRegisterHelper.Get02AddressGroupPackage(null, 141));
        }

        [Fact]
        public void ReadBackFrequencyHeaderIsParsed()
        {
            // Auto frequency header 3: mode 1 (fixed), clock counts 2500000 (50 Hz, the lower
            // bound) and 125000 (1000 Hz, the upper bound and the fixed value).
            var head = new byte[32];
            head[0] = 3; head[1] = 1;
            // Bytes 2–4 and 5–7 are three-byte little-endian counts. 0xA0, 0x25, 0x26 reads as
            // 0x2625A0 = 2500000, and 0x48, 0xE8, 0x01 reads as 0x01E848 = 125000. The larger
            // count maps to the lower frequency.
            head[2] = 0xA0; head[3] = 0x25; head[4] = 0x26;
            head[5] = 0x48; head[6] = 0xE8; head[7] = 0x01;
            // This out-model overload returns true and fills the model only when the header passes
            // its checks.
            Assert.True(ReadScanBoardParamHelper.VertifyAutoFre3Head(head, out AddFrequencyModel model));
            Assert.Equal(FrequencyTypeEnum.Fixed, model.FrequencyType);
            Assert.Equal(1000f, model.FixedValue);
            Assert.Equal(50f, model.RangeValueMin);

            // A clone is changed so the valid header stays intact. A header number of 2 is
            // rejected, and so is a buffer only 8 bytes long.
            var bad = (byte[])head.Clone();
            bad[0] = 2;
            Assert.False(ReadScanBoardParamHelper.VertifyAutoFre3Head(bad));
            Assert.False(ReadScanBoardParamHelper.VertifyAutoFre3Head(new byte[8]));
        }

        [Fact]
        public void Mbi5864ChipDataShortOfEveryRegisterIsNotRead()
        {
            // Presetting all four registers to R = 7 lets the test detect any write. The 24 bytes
            // of register data do not cover all four registers, so the helper leaves every
            // register unchanged rather than filling some of them.
            var regs = Enumerable.Range(0, 4).Select(_ => new Register { R = 7 }).ToList();
            var read = new Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.RecviverCardReadParam { ChipRegGoupsData = new byte[24], Address200Data = new byte[1] };
            ReadScanBoardParamHelper.ConvertChipMBI5864RegisterData(read, regs);
            Assert.All(regs, r => Assert.Equal(7u, r.R));
        }

        [Fact]
        public void ColourBlockReadsBackWhatWasWritten()
        {
            // Gamut sets each blue X to the red X less 0.5, so the LED gamut's blue X is 0.18 and
            // the target's is 0.14. Reading 0.14 back later therefore shows that the second out
            // value is the target gamut.
            var led = Gamut("LED", 0.68, 0.31, 200.25);
            var target = Gamut("sRGB", 0.64, 0.33, 80.5);
            // The block has a fixed size of 256 bytes and begins with 5 while colour management is
            // on; the three flags passed here are true, true and false.
            byte[] block = ImageQualityHelper.GetColorGamutCoefficient(led, target, true, true, false);
            Assert.Equal(256, block.Length);
            Assert.Equal(5, block[0]);

            // The comparisons allow four decimals for coordinates and three for luminance, which
            // is the precision the round trip has to keep.
            Assert.True(ReadScanBoardParamHelper.GetColorGamutFromCoefficient(block, out ColorGamut ori, out ColorGamut back));
            Assert.Equal(0.68, ori.RedPoint.X, 4);
            Assert.Equal(0.31, ori.RedPoint.Y, 4);
            Assert.Equal(200.25, ori.RedPoint.Lum, 3);
            Assert.Equal(0.14, back.BluePoint.X, 4);

            block[0] = 0; // colour management off
            Assert.False(ReadScanBoardParamHelper.GetColorGamutFromCoefficient(block, out _, out _));
        }

        [Fact]
        public void ImageEnginePackagesGoToTheCoefficientRegisters()
        {
            // A single coefficient is stored for 60 Hz. Each colour's gray data is one distinct
            // byte, so the block carrying G can be recognised by its value of 2.
            var coef = new PreciseGrayscaleCoef
            {
                FixedValue = 60,
                RGrayCoefData = new byte[] { 1 },
                GGrayCoefData = new byte[] { 2 },
                BGrayCoefData = new byte[] { 3 },
                Magnitude = new byte[9],
                IsHaveColorGamut = true,
                ColorManageData = new byte[256]
            };
            // The card's mode list and selected index both point at "Mode1", the name under which
            // the coefficient list is stored.
            var card = new ReceiverCard { Modes = new List<string> { "Mode1" }, SelectChipModelIndex = 0 };
            card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Add(new OneMutiModePreciseGrayscaleCoef
            {
                ModeName = "Mode1",
                PreciseGrayscaleCoefsList = new List<PreciseGrayscaleCoef> { coef }
            });

            // The type argument selects the output form. As Block, the calibration comes out as
            // six register writes in a fixed order: the second carries the G gray data, the fifth
            // is 100 bytes long, and the last is a one-byte write at 0x01000011.
            var blocks = ImageEngineHelper.GetImageEnginePackage<Block>(card, new AddFrequencyModel { FixedValue = 60 });
            Assert.Equal(new uint[] { 0x21000000, 0x22000000, 0x23000000, 0x020001DA, 0x12000000, 0x01000011 },
                blocks.Select(b => b.RegisterAddr).ToArray());
            Assert.Equal(new byte[] { 2 }, blocks[1].Data);
            Assert.Equal(100, blocks[4].Data.Length);
            Assert.Equal(new byte[] { 0x0D }, blocks[5].Data);

            // Built as PackageRequest, the same calibration gives five tagged requests rather than
            // six, so the two forms do not map one to one.
            var tags = ImageEngineHelper.GetImageEnginePackage<PackageRequest>(card, new AddFrequencyModel { FixedValue = 60 });
            Assert.Equal(new uint[] { 76, 77, 78, 160, 55 }, tags.Select(p => p.TagAddr).ToArray());

            // No calibration at that frame rate, or no card: nothing to send.
            Assert.Empty(ImageEngineHelper.GetImageEnginePackage<Block>(card, new AddFrequencyModel { FixedValue = 50 }));
            Assert.Empty(ImageEngineHelper.GetImageEnginePackage<Block>(null, new AddFrequencyModel { FixedValue = 60 }));
        }

        [Fact]
        public void NrfPackageIsLoaded()
        {
            // Each run gets a unique temp directory, so parallel or repeated runs never share
            // files; the directory is removed at the end of the test.
            string dir = Path.Combine(Path.GetTempPath(), "h28c-nrf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string nrf = Path.Combine(dir, "panel.nrf");
            // The gray entry holds four coefficients per colour and nine magnitudes; the loader is
            // expected to copy G's list into GGrayCoefData.
            string gray = "{\"rGrayCoeffs\":[1,2,3,4],\"gGrayCoeffs\":[5,6,7,8],\"bGrayCoeffs\":[9,10,11,12],\"magnitudes\":[1,1,1,1,1,1,1,1,1]}";
            // Doubled braces are literal braces in string.Format, so each point formats as a JSON
            // object with lum, x and y.
            string point = "{{\"lum\":{0},\"x\":{1},\"y\":{2}}}";
            // The colour entry holds an on flag plus LED and target gamuts, each with red, green,
            // blue and white points. The loader turns these gamuts into the 256-byte colour block.
            string nicc = "{\"IsOpen\":true,"
                + "\"LEDColorGamnut\":{\"name\":\"LED\",\"RedPoint\":" + string.Format(point, 100.5, 0.68, 0.31) + ",\"GreenPoint\":" + string.Format(point, 300, 0.17, 0.7)
                + ",\"BluePoint\":" + string.Format(point, 40, 0.14, 0.05) + ",\"WhitePoint\":" + string.Format(point, 440, 0.3127, 0.329) + "},"
                + "\"TargetColorGamnut\":{\"name\":\"sRGB\",\"RedPoint\":" + string.Format(point, 90, 0.64, 0.33) + ",\"GreenPoint\":" + string.Format(point, 280, 0.3, 0.6)
                + ",\"BluePoint\":" + string.Format(point, 30, 0.15, 0.06) + ",\"WhitePoint\":" + string.Format(point, 400, 0.3127, 0.329) + "}}";
            // The package is a zip holding a .gray entry and a .nicc entry. Disposing the stream
            // finishes the archive before the loader opens it.
            using (var zip = new ZipOutputStream(File.Create(nrf)))
            {
                foreach (var entry in new[] { Tuple.Create("panel.gray", gray), Tuple.Create("panel.nicc", nicc) })
                {
                    zip.PutNextEntry(new ZipEntry(entry.Item1));
                    byte[] bytes = Encoding.UTF8.GetBytes(entry.Item2);
                    zip.Write(bytes, 0, bytes.Length);
                    zip.CloseEntry();
                }
            }

            // One load sets both the precise-gray and colour-gamut flags, records the image link,
            // and builds a colour block that parses back to the LED red point.
            Assert.True(ImageQualityHelper.LoadImageQualityFile(nrf, out PreciseGrayscaleCoef coef, out _));
            Assert.Equal(new byte[] { 5, 6, 7, 8 }, coef.GGrayCoefData);
            Assert.True(coef.IsHavePreciseGray);
            Assert.Equal((int)ImageLink.IQE4Point1, coef.ImageLink);
            Assert.True(coef.IsHaveColorGamut);
            Assert.Equal(256, coef.ColorManageData.Length);
            Assert.Equal(5, coef.ColorManageData[0]);
            Assert.Equal(4, coef.TargetColorGamnut.ColorItemList.Count);
            Assert.Equal("sRGB", coef.TargetColorGamnut.ColorGamutName);
            Assert.True(ReadScanBoardParamHelper.GetColorGamutFromCoefficient(coef.ColorManageData, out ColorGamut led, out _));
            Assert.Equal(0.68, led.RedPoint.X, 3);

            // Not an image-quality package, or not a zip: refused.
            Assert.False(ImageQualityHelper.LoadImageQualityFile(Path.Combine(dir, "panel.zip"), out _, out _));
            // A file with the .nrf name but plain-text content must come back false from the
            // loader.
            string broken = Path.Combine(dir, "broken.nrf");
            File.WriteAllText(broken, "not a zip");
            Assert.False(ImageQualityHelper.LoadImageQualityFile(broken, out _, out _));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void VglcxPackageReportsItsGrayAndALaterPackageWithoutGrayDoesNot()
        {
            string dir = Path.Combine(Path.GetTempPath(), "g8-vglcx-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string gray = "{\"rGrayCoeffs\":[1,2,3,4],\"gGrayCoeffs\":[5,6,7,8],\"bGrayCoeffs\":[9,10,11,12],\"magnitudes\":[1,1,1,1,1,1,1,1,1]}";
            string point = "{{\"lum\":{0},\"x\":{1},\"y\":{2}}}";
            string gamut = "\"RedPoint\":" + string.Format(point, 90, 0.64, 0.33) + ",\"GreenPoint\":" + string.Format(point, 280, 0.3, 0.6)
                + ",\"BluePoint\":" + string.Format(point, 30, 0.15, 0.06) + ",\"WhitePoint\":" + string.Format(point, 400, 0.3127, 0.329);
            // The same point set serves as both the LED gamut and the target gamut; between the
            // two packages, only the presence of the gray entry varies.
            string nicc = "{\"IsOpen\":true,\"LEDColorGamnut\":{\"name\":\"LED\"," + gamut + "},\"TargetColorGamnut\":{\"name\":\"sRGB\"," + gamut + "}}";
            // Writes one zip under the given name with the given entries and returns its path, so
            // packages with and without a gray entry are built the same way.
            Func<string, Tuple<string, string>[], string> pack = (name, entries) =>
            {
                string path = Path.Combine(dir, name);
                using (var zip = new ZipOutputStream(File.Create(path)))
                {
                    foreach (var entry in entries)
                    {
                        zip.PutNextEntry(new ZipEntry(entry.Item1));
                        byte[] bytes = Encoding.UTF8.GetBytes(entry.Item2);
                        zip.Write(bytes, 0, bytes.Length);
                        zip.CloseEntry();
                    }
                }
                return path;
            };

            string vglcx = pack("panel.vglcx", new[] { Tuple.Create("panel.gray", gray), Tuple.Create("panel.nicc", nicc) });
            Assert.True(ImageQualityHelper.LoadImageQualityFile(vglcx, out PreciseGrayscaleCoef withGray, out _));
            Assert.True(withGray.IsHavePreciseGray);
            // Byte 1 of the colour block tells the card whether gray is calibrated.
            Assert.Equal(5, withGray.ColorManageData[1]);

            // Without a .gray entry the load still succeeds on colour alone. The gray flag is
            // false, and byte 1 of the colour block is 0 instead of 5.
            string colourOnly = pack("colour.vglcx", new[] { Tuple.Create("panel.nicc", nicc) });
            Assert.True(ImageQualityHelper.LoadImageQualityFile(colourOnly, out PreciseGrayscaleCoef withoutGray, out _));
            Assert.False(withoutGray.IsHavePreciseGray);
            Assert.Equal(0, withoutGray.ColorManageData[1]);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Builds a gamut in which red takes the given coordinates, blue X is red X minus 0.5, and
        /// every point shares one luminance, so two gamuts built here differ only in red, blue and
        /// luminance.
        /// </summary>
        private static ColorGamut Gamut(string name, double x, double y, double lum)
        {
            return new ColorGamut
            {
                Name = name,
                RedPoint = new OneColorPoint { X = x, Y = y, Lum = lum },
                GreenPoint = new OneColorPoint { X = 0.3, Y = 0.6, Lum = lum },
                BluePoint = new OneColorPoint { X = x - 0.5, Y = 0.06, Lum = lum },
                WhitePoint = new OneColorPoint { X = 0.3127, Y = 0.329, Lum = lum }
            };
        }
    }
}

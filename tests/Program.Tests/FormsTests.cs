/*
 * Builds several dialogs and file helpers directly, sets their inputs through public members or
 * controls, and asserts on what their controls show or what they write and read back. All walks a
 * form's control tree, so a test can find a textbox, button, grid or label without knowing the
 * layout. TempFile gives each file-based test its own path in the temp folder, which that test
 * deletes after its checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nova.Control.ExternalProgram;
using SyveTra.Message.Client;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DataBase;
using SyveTra.GigabitSystem.UI;
using System.Xml.Serialization;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Jobs of the dialogs the main window opens (H4's forms), driven through their controls.
    /// </summary>
    public class FormsTests
    {
        /// <summary>
        /// Depth-first, pre-order walk: a matching control is yielded before its descendants, and
        /// the search enters every child whether or not it matches, so nested panels are covered.
        /// Results follow each Controls collection's order, which the index-based password test
        /// relies on.
        /// </summary>
        private static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control control in root.Controls)
            {
                if (control is T found)
                {
                    yield return found;
                }
                // Recursion also enters matched controls, so a T nested inside another T is
                // returned as well.
                foreach (T child in All<T>(control))
                {
                    yield return child;
                }
            }
        }

        private static string TempFile(string extension)
        {
            // The N format gives 32 hex digits without hyphens, so repeated or parallel runs do
            // not collide on a file name.
            return Path.Combine(Path.GetTempPath(), "h4-" + Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void UpdateInfoShowsTheReadmeTextLineByLine()
        {
            string readme = TempFile(".txt");
            // Written with bare \n separators; the assertion below expects \r\n, so the check is
            // that the dialog splits the text into separate textbox lines.
            File.WriteAllText(readme, "V1.0\nfirst change\nsecond change");
            using (Frm_UpdateInfo form = new Frm_UpdateInfo())
            {
                // The main window reads Resource\Readme\readme-*.txt and hands the text over.
                form.Description = File.ReadAllText(readme);
                form.ButtonOKText = "Close";
                TextBox text = All<TextBox>(form).Single();
                Assert.Equal("V1.0\r\nfirst change\r\nsecond change", text.Text);
                Assert.Equal("Close", All<Button>(form).Single().Text);
            }
            File.Delete(readme);
        }

        [Fact]
        public void UserLoginClosesWithOkOnlyForTheRolePassword()
        {
            using (Frm_UserLogin form = new Frm_UserLogin("666"))
            {
                // Shown first so the controls are created: PerformClick does nothing on a control
                // that cannot be selected, and a hidden one cannot.
                form.Show();
                TextBox password = All<TextBox>(form).Single();
                // Picked by name rather than by Single() alone, so other buttons on the dialog do
                // not matter.
                Button ok = All<Button>(form).Single(b => b.Name == "button_ok");
                password.Text = "123";
                ok.PerformClick();
                // A wrong password does not set OK, so the same form instance can be tried again
                // with the right one.
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                password.Text = "666";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void PasswordUpdateNeedsTheOldPasswordAndTwoEqualNewOnes()
        {
            using (Frm_UserPwdUpdate form = new Frm_UserPwdUpdate("666"))
            {
                form.Show();
                TextBox[] boxes = All<TextBox>(form).ToArray();
                Button ok = All<Button>(form).Single(b => b.Name == "button_ok");
                // In the walk's order: old password, new password, confirmation.
                boxes[0].Text = "666";
                boxes[1].Text = "777";
                boxes[2].Text = "778";
                // The confirmation (778) differs from the new password (777), so the update is
                // refused and Password still reads the old 666.
                ok.PerformClick();
                Assert.Equal("666", form.Password);
                boxes[2].Text = "777";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("777", form.Password);
            }
        }

        [Fact]
        public void ExternalProgramsAreSavedAndReadBackByPage()
        {
            string config = TempFile(".xml");
            // One page holding one program. The save must write both elements back with the same
            // attributes, which are checked as substrings so the declaration and whitespace are
            // free.
            File.WriteAllText(config,
                "<ExternalPrograms><Page Name=\"Tools\"><Program Name=\"calc\" Path=\"/usr/bin/calc\" /></Page></ExternalPrograms>");
            string saved = TempFile(".xml");
            using (Form_ExternalContaner form = new Form_ExternalContaner())
            {
                form.InitializeForm(config);
                // InitializeForm must run first, because what SaveAsConfigurationFile writes is
                // what was loaded.
                form.SaveAsConfigurationFile(saved);
            }
            string text = File.ReadAllText(saved);
            Assert.Contains("<Page Name=\"Tools\">", text);
            Assert.Contains("<Program Name=\"calc\" Path=\"/usr/bin/calc\" />", text);
            File.Delete(config);
            File.Delete(saved);
        }

        [Fact]
        public void ScanBoardListShowsEachPortWithItsCardCount()
        {
            using (Form_ComplexScanBoardList form = new Form_ComplexScanBoardList())
            {
                List<EquipmentStateInfo> ports = new List<EquipmentStateInfo>
                {
                    new EquipmentStateInfo { SenderIndex = 1, PortIndex = 1, ScandBordCount = 5 },
                    new EquipmentStateInfo { SenderIndex = 1, PortIndex = 3, ScandBordCount = 10 }
                };
                // Two ports on sender 1. Row 1 is the second entry, so it shows port 3 and count
                // 10, which shows that rows keep list order. The time appears in a label as
                // yyyy-MM-dd HH:mm:ss.
                form.InitGridData(ports, new DateTime(2026, 1, 2, 3, 4, 5));
                DataGridView grid = All<DataGridView>(form).Single();
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal(3, grid.Rows[1].Cells[1].Value);
                Assert.Equal(10, grid.Rows[1].Cells[2].Value);
                Assert.Contains(All<Label>(form), l => l.Text == "2026-01-02 03:04:05");
            }
        }

        [Fact]
        public void ConnectInfoListsTheEquipmentTable()
        {
            using (FrmConnectInfo form = new FrmConnectInfo())
            {
                // The columns must exist before the first update adds rows.
                form.InitializationDataGridView();
                // Each call replaces the grid's rows. One entry gives one row keyed by its port
                // name, with ModuleID 0x0123 shown as a four-digit hex string.
                form.UpdateConnectInfo(new Dictionary<string, EquipmentInfo>
                {
                    { "COM3", new EquipmentInfo { SenderName = "Sender", ModuleID = 0x0123, FirstSenderSN = "SN1", EquipTypeCount = 4 } }
                });
                DataGridView grid = All<DataGridView>(form).Single();
                Assert.Single(grid.Rows.Cast<DataGridViewRow>());
                Assert.Equal("COM3", grid.Rows[0].Cells[0].Value);
                Assert.Equal("0x0123", grid.Rows[0].Cells[2].Value);
                // Passing null clears every row instead of throwing.
                form.UpdateConnectInfo(null);
                Assert.Empty(grid.Rows.Cast<DataGridViewRow>());
            }
        }

        [Fact]
        public void ModuleCabinetLibraryIsCreatedOpenedAndClosed()
        {
            string file = TempFile(".mdb");
            // FileMode.Create makes a new library and leaves it open, and Close turns
            // IsOpenDataBase to false.
            ModuleCabinetDataBase created = new ModuleCabinetDataBase(file, FileMode.Create);
            Assert.True(created.IsOpenDataBase);
            created.Close();
            Assert.False(created.IsOpenDataBase);
            ModuleCabinetDataBase opened = new ModuleCabinetDataBase(file, FileMode.Open);
            Assert.True(opened.IsOpenDataBase);
            opened.Close();
            File.Delete(file);
            // With the file gone, FileMode.Open reports the library as not open instead of
            // throwing.
            Assert.False(new ModuleCabinetDataBase(file, FileMode.Open).IsOpenDataBase);
        }

        [Fact]
        public void CombinedDisplaysAreReadFromTheirFile()
        {
            string file = TempFile(".xml");
            List<SupperDisplayInfo> written = new List<SupperDisplayInfo> { new SupperDisplayInfo() };
            written[0].LedScreenInfoList.Add(new OneScreenInfoOfSupperDisplay { CommPortName = "COM3", ScreenIndex = 1, ScreenWidth = 128, ScreenHeight = 64 });
            using (FileStream stream = File.Create(file))
            {
                // Written with XmlSerializer over List<SupperDisplayInfo>, the format the loader
                // reads back.
                new XmlSerializer(typeof(List<SupperDisplayInfo>)).Serialize(stream, written);
            }
            List<SupperDisplayInfo> read;
            Assert.True(SupperDisplayConfigFile.LoadAllSupperDisplayInfo(file, out read));
            Assert.Single(read);
            Assert.Equal("COM3", read[0].LedScreenInfoList[0].CommPortName);
            Assert.Equal(128, read[0].LedScreenInfoList[0].ScreenWidth);
            // While its writer holds it (as when the main window's watcher sees it created), it reads as unreadable.
            using (File.Create(file))
            {
                Assert.False(SupperDisplayConfigFile.LoadAllSupperDisplayInfo(file, out read));
            }
            File.Delete(file);
            // A missing file also gives false, and read comes back empty, not null, so callers can
            // iterate it without a check.
            Assert.False(SupperDisplayConfigFile.LoadAllSupperDisplayInfo(file, out read));
            Assert.Empty(read);
        }
    }
}

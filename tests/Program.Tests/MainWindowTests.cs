// Left out of the test build (Program.Tests.csproj: Compile Remove) until 009 (Program, FormMain)
// compiles; then remove that line.
using System.Reflection;
using System.Windows.Forms;
using Nova.GigabitController;
using Xunit;

namespace Program.Tests
{
    /// <summary>The start of the program: its config reading and its main window.</summary>
    public class MainWindowTests
    {
        [Fact]
        public void ReadConfigFile_LoadsLanguageTableForTheMessageBox()
        {
            Assembly program = typeof(FormMain).Assembly;
            System.Type type = program.GetType("Nova.GigabitController.Program");
            type.GetMethod("ReadConfigFile", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
            Assert.EndsWith(".resources", Nova.Windows.Forms.CustomMessageBox.LangFileName);
        }

        [Fact]
        public void FormMain_CreatesAndClosesWithoutDevice()
        {
            using (FormMain form = new FormMain())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                form.Close();
            }
        }
    }
}

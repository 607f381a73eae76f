/*
 * Each button opens a file dialog and hands the chosen path to a static worker, ExportTo or
 * ImportFrom, which both work on the folder ConfigFolder computes from Application.StartupPath on
 * every use. Any exception from a worker is caught in the click handler, and its message is shown
 * in the status label instead of leaving the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Imports or exports all of the program's configuration at once: export packs the config
    /// folder beside the program (&lt;exe&gt;\config) into a .zip; import unpacks such a .zip over it,
    /// replacing files of the same name.
    /// </summary>
    public class Frm_ImportExportAllConfig : Form
    {
        /// <summary>
        /// The only feedback the form gives: the target path after an export, a restart hint after
        /// an import, or the message of the exception that stopped either one.
        /// </summary>
        private readonly Label _labelState;

        public Frm_ImportExportAllConfig()
        {
            Text = "Import / export configuration";
            Size = new Size(420, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            Button buttonExport = new Button { Name = "button_export", Text = "Export...", Location = new Point(20, 20), Width = 170, Height = 32 };
            Button buttonImport = new Button { Name = "button_import", Text = "Import...", Location = new Point(210, 20), Width = 170, Height = 32 };
            _labelState = new Label { Name = "label_state", Location = new Point(20, 70), Size = new Size(360, 40) };
            buttonExport.Click += (s, e) => Export();
            buttonImport.Click += (s, e) => Import();
            Controls.AddRange(new System.Windows.Forms.Control[] { buttonExport, buttonImport, _labelState });
        }

        /// <summary>The folder exported and imported (&lt;exe&gt;\config).</summary>
        private static string ConfigFolder
        {
            get { return Path.Combine(Application.StartupPath, "config"); }
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        /// <summary>Packs the config folder into zipFile (replaced if there).</summary>
        private static void ExportTo(string zipFile)
        {
            // ZipFile.CreateFromDirectory throws if the destination file already exists, so an
            // earlier zip at the chosen path is deleted first.
            if (File.Exists(zipFile))
            {
                File.Delete(zipFile);
            }
            // This overload does not include the base folder itself, so entries are relative to
            // config (for example "sub/a.xml"), and ImportFrom unpacks them back to the same
            // places.
            ZipFile.CreateFromDirectory(ConfigFolder, zipFile);
        }

        /// <summary>Unpacks zipFile into the config folder, replacing files of the same name.</summary>
        private static void ImportFrom(string zipFile)
        {
            // Made absolute once so it can be compared with each entry's target, which GetFullPath
            // also normalises after resolving any "..".
            string root = Path.GetFullPath(ConfigFolder);
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.GetFullPath(Path.Combine(root, entry.FullName));
                    // An entry must not leave the config folder ("..\" in its name).
                    if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // An empty Name means a folder entry whose FullName ends in a slash, such as
                    // "sub/": only the folder is created, since there is no file to extract.
                    if (entry.Name.Length == 0)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    // ExtractToFile does not create parent folders, so they are made first;
                    // overwrite true replaces an existing file, and files absent from the zip are
                    // left untouched.
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }

        private void Export()
        {
            // Checked before the dialog opens, so the user is not asked for a path when there is
            // nothing to pack.
            if (!Directory.Exists(ConfigFolder))
            {
                _labelState.Text = "No configuration to export: " + ConfigFolder;
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Configuration (*.zip)|*.zip", FileName = "config.zip" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    ExportTo(dialog.FileName);
                    _labelState.Text = "Exported to " + dialog.FileName;
                }
                catch (Exception ex)
                {
                    _labelState.Text = ex.Message;
                }
            }
        }

        private void Import()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Configuration (*.zip)|*.zip" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // Entries are extracted one at a time, so if one fails, the files already replaced
                // stay replaced and the rest are not written.
                try
                {
                    ImportFrom(dialog.FileName);
                    _labelState.Text = "Imported; restart the program to use it.";
                }
                catch (Exception ex)
                {
                    _labelState.Text = ex.Message;
                }
            }
        }
    }
}

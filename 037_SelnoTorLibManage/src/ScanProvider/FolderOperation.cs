/*
 * Loads the library's folder tree from a UTF-8 JSON file, or builds a default root holding one new
 * folder and writes it out when the file can't be read; SaveProgramFileFolderConfig serializes the
 * current tree back to the same path.
 */
using Common.Public.Models;
using Commom.Helper;
using Nova.SampleFrameWork.Utilities;
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace SelnoTor.LibManage.ScanProvider
{
    public class FolderOperation
    {
        #region
        private TreeViewModel _folders;
        /// <summary>
        /// The setter doesn't persist; call SaveProgramFileFolderConfig after replacing or editing
        /// the tree.
        /// </summary>
        public TreeViewModel Folders
        {
            get => _folders;
            set
            {
                _folders = value;
            }
        }

        #endregion
        #region Load
        public void Load()
        {
            if (FileHelper.ReadFile(LibCommon.ScanFileFolderConfigPath, Encoding.UTF8, out string json))
            {
                this.Folders = JsonHelper.FromJson<TreeViewModel>(json);
            }
            else
            {
                var treeView = new TreeViewModel();
                treeView.Name = "All";
                treeView.Id = "0";
                var folder = new TreeViewModel();
                treeView.Id = Guid.NewGuid().ToString();
                folder.Name = LangStrResource.ModeBase.GetLangStrEx("新建文件夹", "folder_NewFolder");
                folder.Id = Guid.NewGuid().ToString();
                treeView.Children.Add(folder);
                Folders = treeView;

                // The default tree is written immediately so the next Load reads it from disk.
                this.SaveProgramFileFolderConfig();
            }
        }
        public void SaveProgramFileFolderConfig()
        {
            JsonHelper.ToSaveFromJson(JsonHelper.ToJson(Folders, false), LibCommon.ScanFileFolderConfigPath);
        }
        #endregion


    }
}

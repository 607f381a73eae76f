/*
 * Loads and saves a folder tree of TreeViewModel nodes as JSON. Loading tries the main file, then
 * a backup, and finally builds a default tree. TryReadTreeFromFile checks that the file exists and
 * is not empty, then passes its text to TryParseTreeJson. The backup path feeds the JSON it
 * recovers through that same parser, so both sources must pass IsValidTree. When the default tree
 * is used, AssignAllCabinetsToFolder can move every cabinet in the provider's list into that
 * tree's single folder. SaveTree serializes compactly and writes through LibCommon's atomic
 * writer, and file, parse and save failures are logged and reported as false rather than thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using Common.Log;
using Common.Public.Models;
using Newtonsoft.Json;
using SelnoTor.LibManage.Provider;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// 箱体文件夹树加载与保存助手（含备份恢复）
    /// </summary>
    public static class CabinetLibFolderTreeHelper
    {
        /// <summary>
        /// Prefix for every log caption. Each method appends its own name, giving captions like
        /// "CabinetLibFolderTreeHelper.LoadTree".
        /// </summary>
        private const string LogCaption = "CabinetLibFolderTreeHelper";

        /// <summary>
        /// Always sets tree to a usable tree. Returns false when an existing tree came from the
        /// main file or the backup, and true only when a default tree had to be built. treeKind is
        /// used only in log text, and assignCabinetFolderIds matters only on the default path.
        /// </summary>
        public static bool LoadTree(string filePath, string backupConfigFileName, string treeKind, bool assignCabinetFolderIds,
            string defaultFolderName, out TreeViewModel tree)
        {
            // An out parameter must be assigned before any return, so it starts as null until one
            // of the sources succeeds.
            tree = null;

            var filePathInfo = $"Kind={treeKind}, Path={filePath}";

            LogHelper.WriteLog(new MsgInfo
            {
                Caption = $"{LogCaption}.LoadTree",
                Content = $"开始加载文件夹树。{filePathInfo}",
                ErrLevel = ErrLevel.DEBUG
            });

            if (TryReadTreeFromFile(filePath, treeKind, out tree))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.LoadTree",
                    Content = $"从主配置文件加载成功。{filePathInfo}, RootId={tree?.Id}, ChildCount={tree?.Children?.Count}",
                    ErrLevel = ErrLevel.DEBUG
                });
                // False here means "no default tree was created", not failure.
                return false;
            }

            LogHelper.WriteLog(new MsgInfo
            {
                Caption = $"{LogCaption}.LoadTree",
                Content = $"主配置文件不可用，尝试从备份恢复。{filePathInfo}, BackupFile={backupConfigFileName}",
                ErrLevel = ErrLevel.Warn
            });

            int restoredSlot;
            string restoreJson;
            // Short-circuit order means the parser runs only after the restore call succeeds. The
            // restored JSON must still yield a root with at least one child, or the default tree
            // is used; restoredSlot is used only for logging.
            if (LibCommon.TryRestoreFolderConfigFromBackup(backupConfigFileName, filePath, out restoredSlot, out restoreJson)
                && TryParseTreeJson(restoreJson, treeKind, out tree))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.LoadTree",
                    Content = $"从备份恢复成功。{filePathInfo}, Slot={restoredSlot}, ChildCount={tree?.Children?.Count}",
                    ErrLevel = ErrLevel.DEBUG
                });
                return false;
            }

            LogHelper.WriteLog(new MsgInfo
            {
                Caption = $"{LogCaption}.LoadTree",
                Content = $"备份恢复失败，创建默认文件夹树。{filePathInfo}",
                ErrLevel = ErrLevel.Warn
            });
            tree = CreateDefaultTree(defaultFolderName);
            // CreateDefaultTree adds exactly one child, so index 0 is the new default folder.
            // Cabinets are moved into it only when the caller asks.
            if (assignCabinetFolderIds && tree.Children.Count > 0)
            {
                AssignAllCabinetsToFolder(tree.Children[0].Id, treeKind);
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the atomic write completes without throwing. A null tree or a
        /// failed serialization skips the write entirely, so the existing file is left as it was.
        /// </summary>
        public static bool SaveTree(string filePath, TreeViewModel tree, string reason, string treeKind)
        {
            if (tree == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.SaveTree",
                    Content = $"跳过保存：tree 为 null。Kind={treeKind}, Path={filePath}, Reason={reason}",
                    ErrLevel = ErrLevel.Warn
                });
                return false;
            }

            // SerializeTree returns null on an exception, which the empty check below treats as a
            // failed serialization.
            var serialized = SerializeTree(tree);
            if (string.IsNullOrEmpty(serialized))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.SaveTree",
                    Content = $"序列化失败，已中断保存。Kind={treeKind}, Path={filePath}, Reason={reason}",
                    ErrLevel = ErrLevel.ERROR
                });
                return false;
            }

            try
            {
                // The caption is passed so the writer's own log entries can be traced back to
                // SaveTree.
                LibCommon.WriteTextFileAtomically(filePath, serialized, $"{LogCaption}.SaveTree");
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.SaveTree",
                    Content = $"保存成功。Kind={treeKind}, Path={filePath}, Reason={reason}, Length={serialized.Length}, ChildCount={tree.Children?.Count}",
                    ErrLevel = ErrLevel.DEBUG
                });
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.SaveTree",
                    Content = $"保存失败。Kind={treeKind}, Path={filePath}, Reason={reason}, Error={ex.Message}",
                    ErrLevel = ErrLevel.ERROR
                });
                return false;
            }
        }

        /// <summary>
        /// A missing file or a zero-length file returns false without parsing, which makes LoadTree
        /// fall back to the backup. I/O errors while reading are caught and also return false.
        /// </summary>
        private static bool TryReadTreeFromFile(string filePath, string treeKind, out TreeViewModel tree)
        {
            tree = null;
            if (!File.Exists(filePath))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.TryReadTreeFromFile",
                    Content = $"文件不存在。Kind={treeKind}, Path={filePath}",
                    ErrLevel = ErrLevel.DEBUG
                });
                return false;
            }

            try
            {
                var fileInfo = new FileInfo(filePath);
                // A zero-length file, such as one left by an interrupted write, is treated as
                // unusable rather than handed to the parser.
                if (fileInfo.Length <= 0)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = $"{LogCaption}.TryReadTreeFromFile",
                        Content = $"文件为空。Kind={treeKind}, Path={filePath}",
                        ErrLevel = ErrLevel.Warn
                    });
                    return false;
                }

                // The file is read as UTF-8, matching the encoding expected of saved trees.
                var json = File.ReadAllText(filePath, Encoding.UTF8);
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.TryReadTreeFromFile",
                    Content = $"读取文件。Kind={treeKind}, Path={filePath}, Length={json?.Length ?? 0}, LastWrite={fileInfo.LastWriteTime:yyyy-MM-dd HH:mm:ss}",
                    ErrLevel = ErrLevel.DEBUG
                });

                return TryParseTreeJson(json, treeKind, out tree);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.TryReadTreeFromFile",
                    Content = $"读取异常。Kind={treeKind}, Path={filePath}, Error={ex.Message}",
                    ErrLevel = ErrLevel.ERROR
                });
                return false;
            }
        }

        /// <summary>
        /// Null or whitespace-only text is rejected before deserializing. Any parsed result that
        /// fails IsValidTree is reset to null, so callers never receive a partly valid tree.
        /// </summary>
        private static bool TryParseTreeJson(string json, string treeKind, out TreeViewModel tree)
        {
            tree = null;
            if (string.IsNullOrWhiteSpace(json))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.TryParseTreeJson",
                    Content = $"JSON 内容为空。Kind={treeKind}",
                    ErrLevel = ErrLevel.Warn
                });
                return false;
            }

            try
            {
                tree = JsonConvert.DeserializeObject<TreeViewModel>(json);
                if (!IsValidTree(tree))
                {
                    // Only the first 120 characters of the JSON are logged, keeping large files
                    // out of the log.
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = $"{LogCaption}.TryParseTreeJson",
                        Content = $"JSON 无效或 Children 为空。Kind={treeKind}, Preview={Truncate(json, 120)}",
                        ErrLevel = ErrLevel.Warn
                    });
                    tree = null;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.TryParseTreeJson",
                    Content = $"反序列化异常。Kind={treeKind}, Error={ex.Message}, Preview={Truncate(json, 120)}",
                    ErrLevel = ErrLevel.ERROR
                });
                return false;
            }
        }

        /// <summary>
        /// A root whose Children collection is null or empty counts as invalid. For example,
        /// {"Id":"x","Children":[]} fails this check.
        /// </summary>
        public static bool IsValidTree(TreeViewModel tree)
        {
            return tree != null && tree.Children != null && tree.Children.Count > 0;
        }

        /// <summary>
        /// Each call makes fresh GUIDs for the root and the folder, so two default trees never
        /// share ids. The root gets no Name, and Children.Add assumes the new TreeViewModel already
        /// has a non-null Children collection.
        /// </summary>
        public static TreeViewModel CreateDefaultTree(string defaultFolderName = "新建文件夹")
        {
            var treeId = Guid.NewGuid().ToString();
            var folderId = Guid.NewGuid().ToString();
            var tree = new TreeViewModel { Id = treeId };
            var child = new TreeViewModel { Id = folderId, Name = defaultFolderName };
            tree.Children.Add(child);
            return tree;
        }

        /// <summary>
        /// For each cabinet in the provider's list, this loads its receiver card and stamps
        /// folderId into three places: the converted library info, the factory info and the file
        /// property set. It then saves the result through EditLib. Cabinets whose object cannot be
        /// loaded are skipped and not counted in assigned, and exceptions from these calls are not
        /// caught here.
        /// </summary>
        private static void AssignAllCabinetsToFolder(string folderId, string treeKind)
        {
            var cabinetList = CabinetLibProvider.CFileInfo?.LibList;
            if (cabinetList == null || !cabinetList.Any())
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.AssignAllCabinetsToFolder",
                    Content = $"箱体列表为空，跳过 FolderId 归集。Kind={treeKind}, FolderId={folderId}",
                    ErrLevel = ErrLevel.DEBUG
                });
                return;
            }

            int assigned = 0;
            for (int i = 0; i < cabinetList.Count; i++)
            {
                var item = cabinetList[i];
                Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard = null;
                var lookupName = item.FileID;
                // The lookup uses the FileID when a main file exists for it, and otherwise falls
                // back to the cabinet name. The same key is passed on to EditLib.
                if (!LibCommon.CabinetMainFileExistsForId(lookupName))
                {
                    lookupName = item.CabinetName;
                }
                CabinetLibProvider.GetCabinetObject(lookupName, ref receiverCard);
                if (receiverCard == null) continue;

                // The card is converted before the FolderId is set, so cfile and both nested card
                // sections end up with the same folder id.
                var cfile = FileConvert.CabFileToCabinetLibInfo(receiverCard, false);
                cfile.FolderId = folderId;
                receiverCard.ConstData.FactoryInfo.FolderId = folderId;
                receiverCard.ConstData.CabinetConstructionInfo.FilePropertySet.FolderId = folderId;
                CabinetLibProvider.EditLib(cfile, lookupName, receiverCard, false);
                assigned++;
            }

            LogHelper.WriteLog(new MsgInfo
            {
                Caption = $"{LogCaption}.AssignAllCabinetsToFolder",
                Content = $"已将箱体归入默认文件夹。Kind={treeKind}, FolderId={folderId}, Assigned={assigned}, Total={cabinetList.Count}",
                ErrLevel = ErrLevel.DEBUG
            });
        }

        private static string SerializeTree(TreeViewModel tree)
        {
            try
            {
                // Output is compact and omits null properties. Reference loops are skipped rather
                // than throwing.
                return JsonConvert.SerializeObject(tree, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                });
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = $"{LogCaption}.SerializeTree",
                    Content = $"序列化异常：{ex.Message}",
                    ErrLevel = ErrLevel.ERROR
                });
                return null;
            }
        }

        private static string Truncate(string value, int maxLength)
        {
            // Null, empty or short strings are returned unchanged. A 130-character string with
            // maxLength 120 becomes its first 120 characters plus "...", giving 123 characters.
            if (string.IsNullOrEmpty(value) || value.Length <= maxLength) return value;
            return value.Substring(0, maxLength) + "...";
        }
    }
}

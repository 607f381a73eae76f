using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using HttpClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>
    /// The cloud backup/restore of system configurations: the service's nodes, where a card's
    /// latest backup is, and its download. Answers are {code, msg, data} (code 0 = success). The
    /// service cannot be had here: every call then gives null / fail, which the callers handle.
    /// The route paths are this client's (no code of the repository names them).
    /// </summary>
    public class BackupRestoreHttpClient
    {
        public const string NodeRoute = "/api/v1/nodes";
        public const string BackupRoute = "/api/v1/backup/latest";
        public const string DemoBackupRoute = "/api/v1/backup/demo";

        /// <summary>File that keeps the label of the node the user chose (FrmSysConfigMode writes it).</summary>
        public static string NodeConfigFile => Path.Combine(ConstValue.TEMP_FOLDER, "PingBossConfig.json");

        public int Timeout { get; set; } = 10000;

        /// <summary>The nodes the service offers for the language (zh/en); null when it cannot be asked.</summary>
        public List<ServerInfo> GetServerNode(string host, string language)
        {
            JToken data = Get(host, NodeRoute + "?lang=" + Uri.EscapeDataString(language ?? "en"));
            return data == null ? null : data.ToObject<List<ServerInfo>>();
        }

        /// <summary>The node chosen last (its label from NodeConfigFile), or the node of the system's language.</summary>
        public ServerInfo ReturnNodeIndex()
        {
            string label = SystemOptHelper.ReadConfigFile(NodeConfigFile);
            if (string.IsNullOrEmpty(label))
            {
                label = ConstValue.GetNodeByLang(ConstValue.LangType.Split('-')[0]);
            }
            return new ServerInfo { label = label };
        }

        /// <summary>Where the latest backup of the card with this SN is; null when unknown.</summary>
        public BackUpFileDownloadRes GetBackFilePath(string host, string sn)
        {
            JToken data = Get(host, BackupRoute + "?sn=" + Uri.EscapeDataString(sn ?? string.Empty));
            return data == null ? null : data.ToObject<BackUpFileDownloadRes>();
        }

        /// <summary>The demo backup (demo login), from the configured care host; null when unknown.</summary>
        public BackUpFileDownloadRes GetBackFilePathForDemo()
        {
            CloudServerConfig cfg = CloudServerConfigManager.ReadCloudServerConfigInfo(AppDomain.CurrentDomain.BaseDirectory + "config\\CloudServerConfig.xml");
            JToken data = Get(cfg.ICareHost, DemoBackupRoute);
            return data == null ? null : data.ToObject<BackUpFileDownloadRes>();
        }

        /// <summary>Downloads url to localFile (folder created).</summary>
        public DownFileResult DownLoadFile(string localFile, string url)
        {
            try
            {
                string path = localFile.Replace('\\', Path.DirectorySeparatorChar);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, path);
                }
                return File.Exists(path) ? DownFileResult.ok : DownFileResult.fail;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("DownLoadFile " + url + ": " + ex.Message);
                return DownFileResult.fail;
            }
        }

        private JToken Get(string host, string route)
        {
            if (string.IsNullOrEmpty(host))
            {
                return null;
            }
            HttpResult res = HttpRequestAccesser.HttpRequestNew(host.TrimEnd('/') + route, string.Empty, "GET", timeout: Timeout);
            if (res == null || res.code != 0 || res.data == null)
            {
                return null;
            }
            return res.data as JToken ?? JToken.FromObject(res.data);
        }
    }
}

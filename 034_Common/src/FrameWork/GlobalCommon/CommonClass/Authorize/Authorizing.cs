/*
 * Defines the plain data shapes that licensing code fills and serializes. Authorizing holds module
 * switches and counts with built-in defaults. LicenseFile, LicenseFileV2 and DogFile wrap a
 * license with its machine codes, dates and permission tree, and the blacklist classes describe
 * files that list blocked machine codes or license items. DogHelper builds a LicenseFile with an
 * Authorizing as its LimitedModule and keeps that Authorizing as the current permission set.
 * Classes without JsonProperty attributes are written under their C# property names by
 * Newtonsoft.Json, while the blacklist export payload maps camelCase keys.
 */
using FrameWork.GlobalCommon.CommonClass;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FrameWork.GlobalCommon.CommonClass.Authorize
{
    /// <summary>
    /// 授权模块
    /// </summary>
    public class Authorizing
    {
        //启动模块
        public bool StartEnable
        {
            get;
            set;
        } = true;

        //绑定ip
        public bool LinkEnable
        {
            get;
            set;
        } = true;

        //绑定ip数量
        public int LinkNum
        {
            // Defaults to -1 when no source sets it; this class only stores the value and gives it
            // no meaning of its own.
            get;
            set;
        } = -1;  //这里实现的为绑定的数量

        /// <summary>
        /// 单样本检测模块
        /// </summary>
        public bool SampleCheckEnable
        {
            get;
            set;
        } = true;

        /// <summary>
        /// 单样本检测数量
        /// </summary>
        public int SampleCheckNum
        {
            // Defaults to 4, the same as SampleSolidifyNum; the DogHelper path never overrides it,
            // so the licenses it writes carry 4.
            get;
            set;
        } = 4;

        /// <summary>
        /// 单样本凝固检测模块
        /// </summary>
        public bool SampleSolidifyEnable
        {
            get;
            set;
        } = true;

        /// <summary>
        /// 单样本凝固检测数量
        /// </summary>
        public int SampleSolidifyNum
        {
            get;
            set;
        } = 4;

        /// <summary>
        /// 创建项目模块
        /// </summary>
        public bool CreateProjectEnable
        {
            get;
            set;
        } = true;
        //创建实验项目模块
        public bool CreateNCPEnable
        {
            // Defaults to false, but the license DogHelper writes from a dongle sets it to true
            // while keeping every other switch at its default.
            get;
            set;
        } = false;

        //工厂名称模块
        public bool EditFactoryNameEnable
        {
            get;
            set;
        } = false;

        //允许开发Num使用
        public int AllowNumLicNum
        {
            // Defaults to 2 when the value is not supplied.
            get;
            set;
        } = 2;

        public string FactoryName
        {
            // FactoryName, UserName and UserPhoneNumber have no default and stay null until
            // filled, as DogHelper does from the underscore-separated text in the dongle's
            // read-only memory.
            get;
            set;
        }

        public string UserName
        {
            get;
            set;
        }
        public string UserPhoneNumber
        {
            get;
            set;
        }
    }

    #region 天狗授权字符串
    /// <summary>
    /// {
	///   "version": "1.7.3.0",
	///   "validUntil": "2026-09-22T16:00:00Z",
	///   "items": [
	///     {
	///       "fileGuid": "eac993f0-40d7-47d8-82e7-03e50e2ed7c5",
	///       "licenseId": 1,
	///       "softName": "FluAPP",
	///       "reason": "",
	///       "blockTime": null
	///     },
	///     {
	///       "fileGuid": "36c0deea-fa73-47da-8286-9bd129b3dac3",
	///       "licenseId": null,
	///       "softName": "FluAPP",
	///       "reason": "",
	///       "blockTime": "2026-09-22T16:00:00Z"
	///     }
	///   ]
	/// }
    /// </summary>
	#endregion
    public class CabinetBlacklistExportPayload
    {
        /// <summary>
        /// Version and ValidUntil stay raw strings; nothing here parses them into a version or a
        /// date, so a malformed value still deserializes without error.
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("validUntil")]
        public string ValidUntil { get; set; }

        [JsonProperty("items")]
        public List<CabinetBlacklistExportItemPayload> Items { get; set; }
    }

    public class CabinetBlacklistExportItemPayload
    {
        [JsonProperty("fileGuid")]
        public string FileGuid { get; set; }

        /// <summary>
        /// Nullable so that a JSON null licenseId deserializes to null rather than failing or
        /// becoming 0.
        /// </summary>
        [JsonProperty("licenseId")]
        public long? LicenseId { get; set; }

        [JsonProperty("softName")]
        public string SoftName { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        /// <summary>
        /// 兼容旧字段 blockTime：可能是 string、null 或对象
        /// </summary>
        [JsonProperty("blockTime")]
        public Newtonsoft.Json.Linq.JToken BlockTime { get; set; }
    }

    /// <summary>
    /// 狗授权原始文件
    /// </summary>
    public class DogFile
    {
        /// <summary>
        /// FileGUID names the export and DogList keys each Authorizing record by a string whose
        /// format this class does not fix.
        /// </summary>
        public string FileGUID
        {
            get;
            set;
        }
        public Dictionary<string, Authorizing> DogList
        {
            get;
            set;
        }
        public DateTime ExportTime
        {
            get;
            set;
        }

        public string DogVersion
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 证书授权原始文件
    /// </summary>
    public class LicenseFile
    {
        /// <summary>
        /// No JsonProperty attributes, so keys follow property names; PermissionPolicyId is written
        /// under that name, whereas LicenseData maps the same value to the key PolicyID.
        /// </summary>
        public string FileGUID
        {
            get;
            set;
        }

        public string MachineCode { get; set; }

        public int MachineCodeNum { get; set; }//最大拷贝数量

        /// <summary>
        /// DogHelper fills AuthorzingTime with the number of hours from creation until
        /// DateTime.MaxValue.
        /// </summary>
        public int AuthorzingTime { get; set; }

        public Authorizing LimitedModule { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// ExportTime is a string, unlike StartTime and EndTime, and DogHelper leaves it null.
        /// </summary>
        public string ExportTime { get; set; }

        public string LicenseVersion { get; set; }

        public string UserName
        {
            get;
            set;
        }
        public string Manufacturer
        {
            get;
            set;
        }
        public string PhoneNumber
        {
            get;
            set;
        }
        public string SoftName
        {
            get;
            set;
        }

        //用户类型
        public UserType UserType { get; set; }

        //授权信息
        public List<AuthNode> AuthInfo { get; set; }//菜单功能信息

        public int LicenseFileVersion { get; set; }

        public int? PermissionPolicyId { get; set; }

        public string ApplicantCompanySource { get; set; }
        public string ApplicantCompanyName { get; set; }

        public string ApplicantCompanyID { get; set; }

        public string ApplicantCompanyEnName { get; set; }

        // 最低支持的软件版本号
        public string MinSupportedSoftwareVersion { get; set; }

        // 中文版本不匹配提示
        public string VersionMismatchTipZh { get; set; }

        // 英文版本不匹配提示
        public string VersionMismatchTipEn { get; set; }

        /// <summary>
        /// Nullable with defaults true and false, so a missing key keeps the default while an
        /// explicit JSON null sets null.
        /// </summary>
        public bool? NormalSetting { get; set; } = true;

        public bool? SpecialSetting { get; set; } = false;

        /// <summary>
        /// model 编号  list
        /// </summary>
        public List<int> ModelId { get; set; }

        public string PolicyName { get; set; }
        public string PolicyEnName { get; set; }
    }

    /// <summary>
    /// 狗授权黑名单文件
    /// </summary>
    public class LicBlack
    {
        public string FileType { get; set; }

        public DateTime ExportTime { get; set; }

        public string Version { get; set; }
        /// <summary>
        /// Starts as an empty list so a freshly created blacklist can take codes without a null
        /// check.
        /// </summary>
        public List<string> MacCode { get; set; } = new List<string>();
    }

    /// <summary>
    /// 云端黑名单文件
    /// </summary>
    public class LicBlackV2
    {
        /// <summary>
        /// 是否在黑名单中
        /// </summary>
        public bool IsBlocked { get; set; }
        /// <summary>
        /// 云端下载的文件中记录请求使用的机器码
        /// </summary>
        public string RequestMachineCode { get; set; }

        public long ValidUntil { get; set; }
    }

    /// <summary>
    /// key锁授权原始文件
    /// </summary>
    public class LicenseFileV2
    {
        public string License
        {
            get;
            set;
        }
        public string FileGUID
        {
            get;
            set;
        }//文件
        public string SoftName
        {
            get;
            set;
        }
        public string MachineCode { get; set; }
        /// <summary>
        /// Unlike LicenseFile, the copy limit is nullable and the dates are strings, so a V2 file
        /// may omit the limit and carries its dates unparsed.
        /// </summary>
        public int? MachineCodeNum { get; set; }//最大拷贝数量
        /// <summary>
        /// MachineCodeList sits beside the single MachineCode and can hold several codes in one
        /// file.
        /// </summary>
        public List<string> MachineCodeList { get; set; }
        public int AuthorzingTime { get; set; }
        public string AuthorzingTimeVersion { get; set; }
        public Authorizing LimitedModule { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }

        public List<AuthNode> AuthInfo { get; set; }
    }

    /// <summary>
    /// Names one module with two separate flags, IsEnabled and StartEnable; this class does not
    /// relate them.
    /// </summary>
    public class AuthorizingV2
    {
        public string ModuleName { get; set; }
        public bool IsEnabled { get; set; }
        public bool StartEnable { get; set; }
    }
}

/*
 * Gives the JSON form of a license with every key pinned by JsonProperty: file and software
 * identity, machine codes and copy limit, validity window, module switches as an Authorizing, the
 * permission tree, applicant and policy details, and a minimum software version with bilingual
 * tips. It parallels LicenseFile, but several member types differ, so moving data between the two
 * needs conversion rather than direct assignment.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace FrameWork.GlobalCommon.CommonClass.Authorize
{
    public class LicenseData
    {
        /// <summary>
        /// 授权文件guid
        /// </summary>
        [JsonProperty("FileGUID")]
        public string FileGUID { get; set; }

        [JsonProperty("SoftName")]
        public string SoftName { get; set; }

        /// <summary>
        /// UserType is a plain string here, whereas LicenseFile uses the UserType enum.
        /// </summary>
        [JsonProperty("UserType")]
        public string UserType { get; set; }

        /// <summary>
        /// 机器码
        /// </summary>
        [JsonProperty("MachineCode")]
        public string MachineCode { get; set; }

        /// <summary>
        /// MachineCodeNum is a non-nullable int, so a missing key reads as 0.
        /// </summary>
        [JsonProperty("MachineCodeNum")]
        public int MachineCodeNum { get; set; }

        /// <summary>
        /// 机器码
        /// </summary>
        [JsonProperty("MachineCodeList")]
        public List<string> MachineCodeList { get; set; }

        /// <summary>
        /// AuthorzingTime is an int; in the LicenseFile that DogHelper writes, the matching field
        /// counts hours.
        /// </summary>
        [JsonProperty("AuthorzingTime")]
        public int AuthorzingTime { get; set; }

        /// <summary>
        /// 授权文件授权类型
        /// </summary>
        [JsonProperty("LimitedModule")]
        public Authorizing LimitedModule { get; set; }

        /// <summary>
        /// StartTime and EndTime are DateTime values, so the JSON must hold a date Newtonsoft.Json
        /// can parse or deserialization fails.
        /// </summary>
        [JsonProperty("StartTime")]
        public DateTime StartTime { get; set; }

        [JsonProperty("EndTime")]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 授权信息
        /// </summary>
        [JsonProperty("AuthInfo")]
        public List<AuthNode> AuthInfo { get; set; }//菜单功能信息

        /// <summary>
        /// 导出文件的时间
        /// </summary>
        [JsonProperty("ExportTime")]
        public string ExportTime { get; set; }

        //授权文件版本号 三位
        [JsonProperty("LicenseVersion")]
        public string LicenseVersion { get; set; }

        [JsonProperty("UserName")]
        public string UserName { get; set; }

        [JsonProperty("Manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// EmployeeID, Department, Email and ChipSupport have no counterpart in LicenseFile.
        /// </summary>
        [JsonProperty("EmployeeID")]
        public string EmployeeID { get; set; }

        [JsonProperty("Department")]
        public string Department { get; set; }

        [JsonProperty("Email")]
        //电子邮箱
        public string Email { get; set; }

        [JsonProperty("ChipSupport")]
        public List<string> ChipSupport { get; set; }

        /// <summary>
        /// Unlike LicenseFile, these two are plain bool without initializers, so a missing key
        /// yields false for both, NormalSetting included.
        /// </summary>
        [JsonProperty("NormalSetting")]
        public bool NormalSetting { get; set; }

        [JsonProperty("SpecialSetting")]
        public bool SpecialSetting { get; set; }

        [JsonProperty("LicenseFileVersion")]
        public int LicenseFileVersion { get; set; } 

        /// <summary>
        /// Read and written under the key PolicyID rather than the property name.
        /// </summary>
        [JsonProperty("PolicyID")]
        public int? PermissionPolicyId { get; set; } 

        [JsonProperty("ApplicantCompanySource")]
        public string ApplicantCompanySource { get; set; }
        [JsonProperty("ApplicantCompanyName")]
        public string ApplicantCompanyName { get; set; }

        [JsonProperty("ApplicantCompanyID")]
        public string ApplicantCompanyID { get; set; }

        [JsonProperty("ApplicantCompanyEnName")]
        public string ApplicantCompanyEnName { get; set; }

        /// <summary>
        /// 所开权限策略所支持的最低软件版本号 例如"1.5.0"
        /// </summary>
        [JsonProperty("MinSupportedSoftwareVersion")]
        public string MinSupportedSoftwareVersion { get; set; }

        /// <summary>
        /// 软件版本低于最低支持版本时弹出的提示语（中文）
        /// </summary>
        [JsonProperty("VersionMismatchTipZh")]
        public string VersionMismatchTipZh { get; set; }

        /// <summary>
        /// 软件版本低于最低支持版本时弹出的提示语（英文）
        /// </summary>
        [JsonProperty("VersionMismatchTipEn")]
        public string VersionMismatchTipEn { get; set; }

        /// <summary>
        /// model 编号  list
        /// </summary>
        [JsonProperty("ModelId")]
        public List<int> ModelId { get; set; }


        [JsonProperty("PolicyName")]
        public string PolicyName { get; set; }

        [JsonProperty("PolicyEnName")]
        public string PolicyEnName { get; set; }
    }
}

/*
 * Holds string constants for cabinet licensing: the dotted keys for the cabinet solution types and
 * permissions, the effect modes, the two publish tags, several key names, the software name and
 * the value for the no-permission policy.
 */
namespace Common.Params
{
    public static class ConstString
    {
        /// <summary>
        /// The three cabinet solution keys share the prefix
        /// cabinet.cabinetType.regular.cabinetSolution and differ only in their last segment:
        /// normal, professional or simple.
        /// </summary>
        public const string LicenseCabinetTypeNomalStr = "cabinet.cabinetType.regular.cabinetSolution.normal";
   
        public const string LicenseCabinetTypeProfessionalStr = "cabinet.cabinetType.regular.cabinetSolution.professional";

        public const string LicenseCabinetTypeSimpleStr = "cabinet.cabinetType.regular.cabinetSolution.simple";

        /// <summary>
        /// The three effect values are bare words, not dotted keys like the solution types above.
        /// </summary>
        public const string LicenseCabinetEffectsOnlyReadStr = "onlyRead";

        public const string LicenseCabinetEffectsOnlyCurrentGainStr = "onlyCurrentGain";

        public const string LicenseCabinetEffectsOnlyAllSelectStr = "allSelect";

        /// <summary>
        /// The two publish tags differ only in their last letter, T or R.
        /// </summary>
        public const string CabinetPublishTStr = "CabinetPublishT";

        public const string CabinetPublishRStr = "CabinetPublishR";

        /// <summary>
        /// 箱体设计权限
        /// 值就是不定义 Irregularity ，就是内部权限
        /// </summary>
        public const string CabinetPermissionStr = "cabinet.permission";

        /// <summary>
        /// 异形屏设计权限
        /// 值是--- irregularity
        /// </summary>
        public const string CabinetPermissionIrregularityStr = "cabinet.permission.irregularity";

        /// <summary>
        /// 常规设计权限
        /// </summary>
        public const string CabinetPermissionRegularityStr = " cabinet.cabinetType.regular";

        /// <summary>
        /// Key names, not values: each constant is the name under which a setting is stored or
        /// looked up.
        /// </summary>
        public const string IsBlackListConfigKeyStr = "IsBlackList";

        public const string CabinetSolutionsLicenseKeyStr = "CabinetSolutionsLicense"; 

        public const string CabinetLastCheckTimeKeyStr = "CabinetLastCheckTime";

        /// <summary>
        /// 上次检查的licence 版本，用来判断时候要重新加载权限
        /// </summary>
        public const string CabinetLastLicenseVersionKeyStr = "CabinetLastLicenseVersion";

        /// <summary>
        /// Same text as the Description attribute on AppTypeEnum.CabinetTool.
        /// </summary>
        public const string SoftNameStr = "CabinetTool";

        /// <summary>
        /// 无权限的权限情况
        /// </summary>
        public const string PolicyTypeNoAuthStr = "noAuth";
    }

}

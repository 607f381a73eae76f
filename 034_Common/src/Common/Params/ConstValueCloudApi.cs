namespace Common.Params
{
    /// <summary>
    /// 云盘接口地址（与协议文档一致）
    /// </summary>
    public static class ConstValueCloudApi
    {
        /// <summary>分页获取文件模板和箱体文件（规格书 §3.1）</summary>
        public const string NCPRevisionInfosUrl = "v1/operation-management-service/box-file/page";

        /// <summary>上传箱体文件（规格书 §3.2）</summary>
        public const string UpLoadNCPFileUrl = "v1/operation-management-service/box-file/upload";

    }
}

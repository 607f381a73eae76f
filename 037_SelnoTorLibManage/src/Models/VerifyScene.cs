namespace SelnoTor.LibManage.Models
{
    //文件校验应用场景
    public enum VerifyScene : int
    {
        //图片升级
        ImageUpgrade,
        //直接升级
        DirectUpgrade,
        //选择文件
        SelectProgram,
        /// <summary>
        /// 图片、模组库-导入图片包
        /// </summary>
        ImageLibImport,
        /// <summary>
        /// 图片、模组库-下载图片包
        /// </summary>
        ImageLibDownLoad
    }
}

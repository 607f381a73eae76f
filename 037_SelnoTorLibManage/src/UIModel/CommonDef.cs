namespace SelnoTor.LibManage.UIModel
{
    #region 节点路径
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum ActionEnum : int
    {
        //详细
        Details = 0,
        //编辑
        Edit = 1,
        //添加
        Add = 2,
        //返回
        Back=3,
        //失败
        Fail = 4,
        //成功
        Success = 5,
        //导入Rcfgx
        ImportRcfgx = 6,
        //未知
        Unknown = 7,
        //文件改变
        FileChange = 7,
        //副本编辑
        CopyAndEdit=8,
    }

    /// <summary>
    /// 存在路径枚举
    /// </summary>
    public enum ActionPath : int
    {
        //发布库
        Publish = 0,
        //未知
        Unknown,
        //非发布库
        NoPublish
    }

    #endregion
}

namespace SelnoTor.LibManage.UIModel
{
    //Folder操作类型
    public enum FolderOp : int
    {
        //"新建文件夹"
        Add = 0,
        //"文件夹上移一级"
        MoveUp,
        //"文件夹下移一级"
        MoveDown,
        //"文件夹移动至一级目录"
        Level,
        //"文件夹重命名"
        ReName,
        //"文件夹删除"
        Delet,
        //"增加至头部"
        AddUp,
        //"增加至尾部"
        AddDown
    }
}

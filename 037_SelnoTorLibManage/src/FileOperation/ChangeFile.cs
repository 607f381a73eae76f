using SelnoTor.LibManage.Models;

namespace SelnoTor.LibManage.FileOperation
{
    /// <summary>
    /// 文件改变操作类型
    /// </summary>
    public enum ChangActionType
    {
        /// <summary>
        /// 新增
        /// </summary>
        Add,
        /// <summary>
        /// 删除
        /// </summary>
        Delete,
        /// <summary>
        /// 修改
        /// </summary>
        Update
    }

    /// <summary>
    /// 文件信息
    /// </summary>
    public class ChangeFile
    {
        public string FileName { get; set; }
        /// <summary>
        /// Typed as object, so readers must cast it back to whatever type the sender stored.
        /// </summary>
        public object FileTag { get; set; }
        public ChangActionType ActionType { get; set; }
    }
}

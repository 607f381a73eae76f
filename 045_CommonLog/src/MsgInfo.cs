using System;

namespace Common.Log
{
    /// <summary>
    /// 错误提示类
    /// </summary>
    public class MsgInfo
    {
        #region 属性变量

        /// <summary>
        /// 日志来源
        /// </summary>
        public string Caption { get; set; } 
        /// <summary>
        /// 日志内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 日志级别
        /// </summary>
        public ErrLevel ErrLevel { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string AddTime  {   get;  set;  }

        /// <summary>
        /// 存放日志的路径
        /// </summary>
        public PathEnum FileNamePath { get; set; }
        #endregion

        /// <summary>
        /// 构造函数，添加时间
        /// </summary>
        public MsgInfo()
        {
            // Defaults when a caller sets nothing: Error level and the HotTemp subfolder.
            ErrLevel = ErrLevel.Error;
            // Stamped at creation. The writer later appends its own write time, so each line
            // carries both times.
            AddTime = "  ->  AddTime : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            FileNamePath = PathEnum.HotTemp;
        }
     
    }
}

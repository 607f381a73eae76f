namespace FrameWork.GlobalCommon.CommonClass.Authorize
{
    /// <summary>
    /// none is 0, so an unset UserType means no user type and no rights. nova is 1 and factory is
    /// 2, by declaration order.
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// 没有用户类型，没有权限
        /// </summary>
        none,

        /// <summary>
        /// nova 内部用户 单板权限，year，是否有权限创建箱体，箱体最大数量，接收卡数量，最大单箱分辨路
        /// 最大大容量数据文件，cubeWidth,
        /// 自由框限制
        /// 版本号限制功能
        /// 研发测试功能按钮显示
        /// 切换用户按钮
        /// 以太网性能设置界面
        /// isFautoryUser
        /// 测试线材连接
        /// 自动配置
        /// 批量升级
        /// </summary>
        nova,

        /// <summary>
        /// 工厂用户，factory 36小时以内 工厂用户验证MAC地址
        /// </summary>
        factory
    }
}

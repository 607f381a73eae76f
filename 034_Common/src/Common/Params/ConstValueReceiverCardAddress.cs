namespace Common.Params
{
    /// <summary>
    /// 接收卡配置地址
    /// <para>便于维护</para>
    /// </summary>
    public static class ConstValueReceiverCardAddress
    {
        /// <summary>固定地址，来自CabinetTool，一般用作PING</summary>
        public const uint FixedAddr = 0x01000011;

        /// <summary>注册寄存器地址，可用于发送配置信息（正常地址）</summary>
        public const uint RegisterAddr = 0x1B000000;

        /// <summary>发送消黑点命令的地址</summary>
        public const uint SendRemoveBadPointsCommand = 0x1B000300;

        /// <summary>
        /// 有些固件可能是非制式的，读回不一样 但是需要进行写操作，可以用此地址进行写操作使用
        /// </summary>
        public const uint ConfigRegisterGreen2Addr = 0x020000EC;

        /// <summary>
        /// 发送消黑点地址，目前是发送消黑点命令之前进行一次配置（进入配置模式发送）
        /// </summary>
        public const uint RemoveBadPointsAddr = 0x1B0004A0;

        /// <summary>
        /// 固件空间起始地址，用于扫描地址时和此地址进行比对，防止进行写操作
        /// </summary>
        public const uint SoftWareSpaceAddr = 0x06000200;
    }
}

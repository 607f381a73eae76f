using System.ComponentModel;

namespace ProtocalLibComomon
{
    /// <summary>
    /// 数据包读取结果
    /// </summary>
    public enum PackageResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        [Description("成功")]
        success = 0,
        /// <summary>
        /// 没有设备
        /// </summary>
        [Description("没有设备")]
        noDevice,
        /// <summary>
        /// 被占用
        /// </summary>
        [Description("被占用")]
        occupied,
        /// <summary>
        /// 数据错误
        /// </summary>
        [Description("数据错误")]
        dataErr,
        /// <summary>
        /// 程序异常
        /// </summary>
        [Description("程序异常")]
        catchErr,
        /// <summary>
        /// 数据无效
        /// </summary>
        [Description("数据无效")]
        dataInvalid,
        /// <summary>
        /// 未支持
        /// </summary>
        [Description("未支持")]
        notSupport,
        /// <summary>
        /// 译码2.0不支持
        /// </summary>
        [Description("未支持译码2.0")]
        noSuppertDecode,

        /// <summary>
        /// 失败
        /// </summary>
        [Description("失败")]
        fail = 254,
        /// <summary>
        /// Kept at the top of the byte range, with fail at 254, so the sequential codes 1 to 7 can
        /// grow without colliding. It has no Description attribute, so code that shows descriptions
        /// must allow for none.
        /// </summary>
        unKnown = 255,
        // Names the callers use: synonyms share the value of the member they mean.
        Success = success, SuccessFul = success, Successful = success, Succeed = success, WriteSuccess = success, RESP_OK = success, Ok = success, 成功 = success,
        EquipmentNoneConnected = noDevice, NoConnection = noDevice, NotConnect = noDevice, Offline = noDevice, ConnectNotOpen = noDevice, NoControllerInfo = noDevice,
        DataError = dataErr, CommonDataError = dataErr,
        Exception = catchErr, SendDataException = catchErr,
        ProtocolUnSupported = notSupport, FuncNotSupport = notSupport,
        Fail = fail, Failed = fail,
        Unknown = unKnown,
        ParameterError = 20, ParametersError = ParameterError,
        CommunicationError = 21, RESP_COMM_ERROR = CommunicationError,
        ParamIsNull = 22, Error = 23, RESP_TYPE_WRONG = 24, ReceiverCardChipIsNull = 25, EquipmentException = 26, Outcabinet = 27,
        IsConnectCabErr = 28, OtherError = 29, SendAccessFail = 30, ModuleDecodeTypeIsNotMatchChip = 31, HttpOtherError = 32,
        HttpConnectError = 33, FlashMode = 34, FirstCMD = 35,
    }

    /// <summary>
    /// 读取参数失败的类型
    /// </summary>
    public enum ReadFailType
    {
        /// <summary>
        /// Members after this count up from zero in declaration order, so inserting one shifts
        /// every later value.
        /// </summary>
        [Description("0x02000000读取失败")]
        Address200Fail =0,
        /// <summary>
        /// 灯板走线表读取失败
        /// </summary>
        [Description("灯板走线表读取失败")]
        ModuleLineTableFail,
        /// <summary>
        /// 异型箱体信息读取失败
        /// </summary>
        [Description("异型箱体信息读取失败")]
        IrCabinetInfoFail,
        /// <summary>
        /// 大表数据读取失败
        /// </summary>
        [Description("大表数据读取失败")]
        ScanBoardRunLineFail,
        /// <summary>
        /// 0xFF00 0xFF97区域读取失败
        /// </summary>
        [Description("Flash拓扑读取失败")]
        FlashTopologyFail,
        /// <summary>
        /// flash软件空间读取失败
        /// </summary>
        [Description("软件空间读取失败")]
        SoftWareSpaceFail,
        /// <summary>
        /// 色彩管理数据读取失败
        /// </summary>
        [Description("色彩管理数据读取失败")]
        ColorManagementFail,
        /// <summary>
        /// 精细灰度系数读取失败
        /// </summary>
        [Description("精细灰度系数读取失败")]
        GrayScaleCoefFail,
        /// <summary>
        /// 场频自适应参数读取失败
        /// </summary>
        [Description("场频自适应参数读取失败")]
        AutoFrequencyDataFail,
        /// <summary>
        /// 不支持当前灯板芯片
        /// </summary>
        [Description("不支持当前芯片")]
        NotSupportCurretnChip,
        /// <summary>
        /// 芯片参数更新失败
        /// </summary>
        [Description("芯片参数更新失败")]
        ChipParamUpdateFail,
        /// <summary>
        /// 箱体信息解析失败
        /// </summary>
        [Description("箱体信息解析失败")]
        CabinetInfoAnalysisFail,
        /// <summary>
        /// 不支持译码芯片
        /// </summary>
        [Description("不支持译码芯片")]
        NotSupportDecodeType,
        
        /// <summary>
        /// Covers the four-colour serial modes at 1, 8 and 16 points named in the description.
        /// </summary>
        [Description("不支持四色1点、8点、16点串行")]
        NotSupportedSerial4,
        /// <summary>
        /// 导入失败
        /// </summary>
        [Description("导入失败")]
        ImportFail,
        
        /// <summary>
        /// Xcenter 回读响应失败
        /// </summary>
        [Description("Xcenter回读响应失败")]
        XcenterReadResponseFail,
        /// <summary>
        /// Concerns the chip version rather than the chip itself, unlike NotSupportCurretnChip.
        /// </summary>
        [Description("不支持当前芯片版本")]
        NotSupportCurretnChipVersion,

        /// <summary>
        /// Uses the same 255 as PackageResult.unKnown, clear of the sequential values 0 to 16. Like
        /// that member it has no Description.
        /// </summary>
        unKnown = 255,
        // Names the callers use: synonyms share the value of the member they mean.
        ReadAutoFreParamFaild = AutoFrequencyDataFail, ReadIrCanbinetCfgFailed = IrCabinetInfoFail, ReadRunLineTableFailed = ScanBoardRunLineFail,
        NoRcfgxTempleteFile = 20, NonePackage = 21, NotKeepStaticParMode = 22, ReadCoreParmFaild = 23, ReadNcpParamFaild = 24,
        TempleteLightPointErr = 25, WriteChipNotExist = 26,
    }
}

namespace SelnoTor.NCF
{
	/// <summary>
	/// Zero is Normal, so a default, never-set result reads as success.
	/// </summary>
	public enum ExportErrorCode
	{
		Normal = 0x00,
		/// <summary>
		/// 生成的校正文件的大小不对
		/// </summary>
		BinError = 0x01,
		/// <summary>
		/// TLV-P Bin大小检查失败
		/// </summary>
		TLVBinError = 0x02,
		/// <summary>
		/// 没有校正文件
		/// </summary>
		NoFile = 0x03,
		/// <summary>
		/// 模组缺少编程数据
		/// </summary>
		NoProgarm = 0x04,
		/// <summary>
		/// 没有图像质量文件
		/// </summary>
		NoImagequality = 0x05,
		LuminanceIllegal = 0x06,
	}
}

/*
 * Reads a scan board's register blocks through the server proxy into one ordered list of
 * RegisterFormatInfo entries, then decodes those bytes into a ScanBoardProperty. The constructor
 * builds the list of addresses and lengths once. ReadFormatPainterData walks it in order, using
 * the 0x02000000 and 0x02000200 blocks to size and gate the later reads.
 * GetScanBoardPropertyByData then parses the filled entries, makes a few direct reads of its own,
 * and patches some entries through UpdataData. GetBinListData adds extra write steps to the same
 * list and returns it; UpdatePointTable and UpdateIrRegularDataGroupOutputInfo overwrite single
 * entries. All methods share the list and the _isSendXML and run-line-table flags, so the order
 * read, parse, then GetBinListData matters.
 */
using LCT.Utils.Models;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DataClass;
using SyveTra.GigabitSystem.HardwareCaculator;
using SyveTra.GigabitSystem.Log;
using SyveTra.Message.Client;
using ScanBoardFormatPainter.Mode;
using System;
using System.Collections.Generic;
using System.Linq;
using TGDataManager = LCT.DataManager.TGDataManager;

namespace ScanBoardFormatPainter
{
    /// <summary>
    /// One instance holds one list of register entries and two flags, and every public method reads
    /// or rewrites that same state. Entries are changed in place and nothing rebuilds the list
    /// after the constructor, so an instance carries a board's read from one call to the next.
    /// </summary>
    public class FormatPainter
    {
        #region 构造

        /// <summary>
        /// 不要随便改序号
        /// </summary>
        public FormatPainter(bool isSupoortTBS)
        {
            // This flag is only checked at the end of GetScanBoardPropertyByData. There it decides
            // whether the custom gamma block read earlier is copied into the board's
            // NewGammaTable.
            _isSupportTBSGamma = isSupoortTBS;

            // This is the only place the list is built. Later calls change its entries in place:
            // Data, Length, and for the custom gamma entry also ScanboardAddr and TimeoutMultiple.
            InitRegisterAddr();
        }

        #endregion 构造

        /// <summary>
        /// 地址：长度： 地址：长度... ...
        /// 格式：需要读取的地址，需要读取的长度，需要解析的类明，需要解析的顺序
        /// </summary>
        private List<RegisterFormatInfo> _registerAddrs = new List<RegisterFormatInfo>();

        /// <summary>
        /// 点表长度超过512时, 是否需要发XML点表
        /// </summary>
        private bool _isSendXML = false;

        /// <summary>
        /// 扫描板是否支持扩展运行点表功能(大于512时从接收卡RAM读取整屏点数信息)
        /// </summary>
        private bool _isModuleRunLineTableExtSupported = false;

        /// <summary>
        /// 当前系统是否支持TBSGamma
        /// </summary>
        private readonly bool _isSupportTBSGamma;

        /// <summary>
        /// MBS7264芯片编码
        /// </summary>
        private const int CHIPID_MBS7264 = 382;

        #region 方法

        /// <summary>
        /// 初始化地址
        /// </summary>
        private void InitRegisterAddr()
        {
            // Clearing first means a second call cannot leave duplicate addresses. Find in the
            // other methods only ever returns the first entry for an address.
            _registerAddrs.Clear();

            // Order matters here. ReadFormatPainterData walks the list from front to back, and
            // this block becomes date0202 there. It must stay ahead of every entry whose skip test
            // reads its bytes, such as 0x02000800 and 0x10000800 below.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x02000200,
                Length = 512
            });

            // This block is read only when bit 4 of byte 49 of the 0x02000200 block is set. The
            // same bit later decides whether GetScanBoardPropertyByData copies its first 1024
            // bytes into AutobyteFrequency21.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x02000800,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x02000400,
                Length = 512
            });

            // These bytes become date0002 in ReadFormatPainterData. Every later length calculation
            // and several skip tests index into them, so this entry must stay ahead of those
            // entries. If it is missing or under 512 bytes, GetScanBoardPropertyByData stops at
            // once with ReadFailed.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x02000000,
                Length = 512
            });

            // Length 0 is only a placeholder. Because VariableLength is set, ReadFormatPainterData
            // replaces it with the run-line table size from CalculateLenth before deciding whether
            // to read.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x03000000,
                Length = 0,   //为了数据解析
                VariableLength = true
            });

            // GetScanBoardPropertyByData treats byte 0 of these 68 bytes as the enable marker
            // (0x05). It uses bytes 4 to 67, 64 bytes, as MonitorGroupSwapInfo.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x03000780,
                Length = 68
            });

            // This is the other source of the run-line table. CalculateLenth gives it a nonzero
            // length only with extended support and more than 512 points, and in that case
            // 0x03000000 gets length 0. So at most one of the two entries is read.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x49002000,
                Length = 0,   //为了数据解析
                VariableLength = true
            });

            // This block is read only when byte 130 of the 0x02000000 block is 0 or 2. The 0x37
            // entries are skipped for 0, 2 and 255.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x03000800,
                Length = 6144
            });

            // These bytes are decoded into a new FlashPTopology object. The 0x03005000 block below
            // is then parsed into that same object, so in GetScanBoardPropertyByData this step
            // must come first.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x03002000,
                Length = 4096
            });

            // CalculateLenth turns this variable length into a fixed 4096. SetIrCabinet uses the
            // bytes to load the irregular cabinet.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x03004000,
                Length = 0,   //为了数据解析
                VariableLength = true
            });

            // This second flash topology block is applied on top of the object built from
            // 0x03002000.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x03005000,
                Length = 2048
            });

            // ReadFormatPainterData never reads this entry. It only stores a length, and only when
            // bit 0 of byte 33 of the 0x02000000 block is set. The block is fetched later by
            // GetScanBoardPropertyByData with this multiple of 90 when the irregular cabinet step
            // does not return Success, or it is supplied through UpdatePointTable.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x04000000,
                Length = 0,   //为了数据解析
                VariableLength = true,
                TimeoutMultiple = 90
            });

            // These 2048 bytes split into three 512-byte gamma tables: red at offset 0, green at
            // 512 and blue at 1024.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x05000000,
                Length = 2048
            });

            // GammaLowParams parses this block. If it is missing or shorter than 512 bytes, the
            // result only drops to SoftSpaceWarning, which a later error can still overwrite.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x06000200,
                Length = 512
            });

            // GetScanBoardPropertyByData assigns this array straight to OEData.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x06000000,
                Length = 512
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x0E000300,
                Length = 256
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x0E000200,
                Length = 256
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x0E000100,
                Length = 256
            });

            // This block supplies the blank optimization byte at offset 20 or 28, depending on the
            // chip. For LS9960 boards, its first 2048 bytes are also copied into PmData.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x0E000000,
                Length = 256
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x0F000300,
                Length = 256
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x0F000200,
                Length = 256
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x0F000100,
                Length = 256
            });

            // For GW6808 boards, the first 32 bytes become ConfigValue1 to ConfigValue32. For
            // chips implementing ILSChipParamRegistor, this block is read again at 4096 bytes and
            // the three 256-byte entries above it are removed from the list.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x0F000000,
                Length = 256
            });

            // This block is read under the same condition as 0x02000800: bit 4 of byte 49 of the
            // 0x02000200 block.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x10000800,
                Length = 1024
            });

            // CalculateLenth sizes this block at 128 bytes when bit 4 of byte 49 of the 0x02000200
            // block is set, and at 256 otherwise. For LS9918 boards, its first 1024 bytes are
            // copied into PmData.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x10000000,
                Length = 0,   //为了数据解析
                VariableLength = true
            });

            // A failed read of this entry, 0x11000000 or 0x50000000 does not stop
            // ReadFormatPainterData. It sets _isSendXML and leaves Data null.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x13000000,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x11000000,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x1A000000,
                Length = 256
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x1B000400,
                Length = 1024
            });

            // This chip-specific block gates the chip branches in GetScanBoardPropertyByData,
            // which need at least 1024 bytes. ICND2200 copies 130 of them and MBI5359 decodes 54.
            // GW6808 uses it only as that presence check and then reads 0x0F000000.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x1B000000,
                Length = 1024
            });

            // When ScanSequenceAdjustEn is still false after the irregular cabinet step, the scan
            // sequence is taken from offset 256 of this block.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x1C000000,
                Length = 1024
            });

            // On 64-data-group boards, bytes 128 to 159 fill GroupSwapInfo[32..63].
            // UpdateIrRegularDataGroupOutputInfo rebuilds this entry in the same layout.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x28000000,
                Length = 256
            });

            // When the channel enable bit is set, the first ceil(channels / 8) bytes become
            // ChannelData.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x26000000,
                Length = 256
            });

            // This block is read only when bit 1 of byte 56 of the 0x02000200 block is set. Bit 0
            // of that same byte is the extended run-line table flag.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x4E000000,
                Length = 2048
            });

            // The address and the 12288 length are only starting values. TBSGammaCalculateLenth
            // rewrites ScanboardAddr, Length and sometimes TimeoutMultiple on this object,
            // depending on video source and gamma state. Later code therefore finds the entry by
            // VariableTypeInfo, not by address.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x33000000,
                Length = 12288, //为了数据解析
                VariableLength = true,
                VariableTypeInfo = VariableType.TBSCustomGamma
            });

            // This starts the run of 0x37 addresses. They are skipped when byte 130 of the
            // 0x02000000 block is 0, 2 or 255. For qualifying cabinet-tool chips, 8192 bytes of
            // this block become Frequency21Param. AdditionalRegisterAddr places a write relative
            // to this entry's position.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37000000,
                Length = 8192,
                TimeoutMultiple = 30
            });

            // This entry holds the 32-byte header of the glitch data. Each 512-byte entry in this
            // run is later split into a 128-byte latch part at offset 0 and a 256-byte decode part
            // at offset 128.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37200000,
                Length = 512
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37200200,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37200680,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37200A80,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37200E80,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37201280,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37201680,
                Length = 512
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37201B00,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37201F00,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37202300,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37202700,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37202B00,
                Length = 512
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37202F80,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37203380,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37203780,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37203B80,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37203F80,
                Length = 512
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37204400,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37204800,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37204C00,
                Length = 1024
            });

            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x37205000,
                Length = 1024
            });

            // This is the third address whose failed read is tolerated and only sets _isSendXML.
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x50000000,
                Length = 256
            });
        }


        /// <summary>
        /// 追加地址，因为接线一体机的写入是与智慧屏相反的，
        /// 所以要倒过来先写0，
        /// 0地址带有acknowledge的，所以一体机和智慧屏不能一起读，所以这个方法要在FromServer前调
        /// </summary>
        private void AdditionalRegisterAddr()
        {
            // The write of 0x5A goes to the front, so it comes before every other entry, with
            // SleepTime 100 after it. Nothing checks whether these steps are already present, so
            // each call adds them again.
            _registerAddrs.Insert(0, new RegisterFormatInfo()
            {
                ScanboardAddr = 0x010000FA,
                Length = 1,
                Data = new byte[] { 0x5A },
                SleepTime = 100
            });

            // Once this entry is removed, a later Find for 0x02000200 returns null.
            // GetScanBoardPropertyByData must therefore run before this method, or its
            // decode-group test stays false. If the entry is already gone, Remove(null) simply
            // returns false.
            _registerAddrs.Remove(_registerAddrs.Find(a => a.ScanboardAddr == 0x02000200));

            // If no 0x37000000 entry exists, FindIndex returns -1 and the Insert below throws
            // ArgumentOutOfRangeException.
            int sendVerifyCodeIndex = _registerAddrs.FindIndex(p => p.ScanboardAddr == 0x37000000);
            // Inserting at index minus 1 puts this write ahead of the entry that now precedes
            // 0x37000000; with the list as built, that is the custom gamma entry. The order
            // becomes: this write, the gamma entry, then 0x37000000.
            _registerAddrs.Insert(sendVerifyCodeIndex - 1, new RegisterFormatInfo()
            {
                ScanboardAddr = 0x010000C1,
                Length = 1,
                Data = new byte[] { 0x03 }
            });

            //在发送一体机多分配参数后重启接收卡
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x45000250,
                Length = 1,
                Data = new byte[] { 0x50 }
            });
            //发送一体机多分配参数后重启接收卡
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x010000C1, // 重启接收卡
                Length = 1,
                Data = new byte[1],
                SleepTime = 3000 //3S 等待接收卡重启完成再解析其他参数
            });

            //在启动运行前重启接收卡
            _registerAddrs.Add(new RegisterFormatInfo()
            {
                ScanboardAddr = 0x01000012, // 重启接收卡
                Length = 1,
                Data = new byte[1],
                SleepTime = 2000 //2S启动运行
            });
        }

        /// <summary>
        /// 计算数据长度
        /// </summary>
        /// <returns></returns>
        private int CalculateLenth(byte[] data, byte[] date0202, uint addr)
        {
            // 4096 is both the result when data is null and the result for any address without a
            // case below.
            int length = 4096;

            // data is the 0x02000000 block. date0202 is only read in the 0x10000000 case, so that
            // case needs it to be non-null.
            if (data == null)
            {
                return length;
            }

            switch (addr)
            {
                case 0x03000000:

                    // The point count is little-endian in bytes 29 and 30. Bytes 0x2C and 0x01
                    // give 300 points.
                    var runLineTableLen = data[29] | (data[30] << 8);

                    // With extended support and more than 512 points, this entry gets 0.
                    // ReadFormatPainterData then skips it, and the table comes from 0x49002000
                    // instead.
                    if (_isModuleRunLineTableExtSupported && runLineTableLen > 512)
                    {
                        length = 0;
                    }
                    else
                    {
                        // Each point takes two bytes, so 300 points give 600 bytes, and 0 points
                        // give a length of 0.
                        length = runLineTableLen * 2;
                    }
                    break;

                case 0x49002000:

                    var runLineTableLenEx = data[29] | (data[30] << 8);

                    // This mirrors the 0x03000000 case: the length is nonzero only in the extended
                    // case. For example, 600 points give 1200 bytes; any other case returns 0 and
                    // the entry is skipped.
                    if (_isModuleRunLineTableExtSupported && runLineTableLenEx > 512)
                    {
                        length = runLineTableLenEx * 2;
                    }
                    else
                    {
                        length = 0;
                    }
                    break;

                case 0x03004000:
                    length = 4096;
                    break;

                case 0x04000000:

                    // Bit 4 of byte 251 selects four bytes per unit instead of two.
                    if ((data[251] & 0x10) == 16)
                    {
                        // The length is byte 34 times the little-endian value in bytes 31-32 times
                        // byte 13, times 4. Bytes 2, 64 (high byte 0) and 8 give 2 * 64 * 8 * 4 =
                        // 4096.
                        length = data[34] * (data[31] | (data[32] << 8)) * data[13] * 4;
                    }
                    else
                    {

                        // This is the same product times 2, so the same bytes give 2048. A zero in
                        // any factor gives 0, which skips the block in the read pass.
                        length = data[34] * (data[31] | (data[32] << 8)) * data[13] * 2;
                    }

                    break;

                case 0x10000000:

                    // Bit 4 of byte 49 of the 0x02000200 block selects 128 bytes. When the bit is
                    // clear the length is 256.
                    if (((date0202[49] >> 4) & 0x1) == 1)
                    {
                        length = 128;
                    }
                    else
                    {
                        length = 256;
                    }

                    break;

            }
            return length;
        }


        /// <summary>
        /// 计算TBSGamma表长度
        /// </summary>
        private void TBSGammaCalculateLenth(byte[] data, RegisterFormatInfo item)
        {
            // Without the header, the item keeps whatever address and length it already has,
            // including values set by an earlier call.
            if (data == null)
                return;

            // Byte 263 packs two fields: the low nibble is the video source and the high nibble is
            // the gamma state. 0x21 gives source value 1 and state value 2.
            var videoSourceState = (VideoSourceMode)(data[263] & 0x0F);
            var gammaState = (GammaState)((data[263] >> 4) & 0x0F);

            //判断是否是透传命令格式行， 新透传类型收发卡地址一样，增加判断条件
            bool isNewPassThrough = false;
            // The pass-through test applies only when bits 6-4 of byte 412 are nonzero; then the
            // low nibble must be 5. 0x15 passes, while 0x05 and 0x16 do not.
            if (((data[412] & 0x70) >> 4) != 0)
            {
                isNewPassThrough = (data[412] & 0x0F) == 0x05;
            }           

            // DVI selects a 3072-byte table and keeps the entry's existing timeout multiple. Both
            // HDMI cases select 12288 bytes with multiple 30. Any other source leaves the item as
            // it was.
            if (videoSourceState == VideoSourceMode.Input_DVI)
            {
                if (isNewPassThrough)
                {
                    item.ScanboardAddr = 0x33500000;  //透传-DVI gamma表的收发卡地址
                    item.Length = 3072;
                }
                else
                {
                    item.ScanboardAddr = 0x33000000;  //DVI gamma表的收发卡地址
                    item.Length = 3072;
                }

            }
            else if (videoSourceState == VideoSourceMode.Input_HDMI)
            {
                if (gammaState == GammaState.Gamma2p2)
                {
                    if (isNewPassThrough)
                    {
                        item.ScanboardAddr = 0x33600000; //透传-HDMI 2.2gamma表的收发卡地址
                        item.Length = 12288;
                        item.TimeoutMultiple = 30;
                    }
                    else
                    {
                        item.ScanboardAddr = 0x33100000; //HDMI 2.2gamma表的收发卡地址
                        item.Length = 12288;
                        item.TimeoutMultiple = 30;
                    }

                }
                else
                {
                    // HDMI with any gamma state other than Gamma2p2 uses this address, whether or
                    // not the format is pass-through.
                    item.ScanboardAddr = 0x33200000;//HDMI 2.4gamma表的收发卡地址
                    item.Length = 12288;
                    item.TimeoutMultiple = 30;
                }
            }
        }

        /// <summary>
        /// 检查全是0的置1模拟为初始值
        /// </summary>
        private void AllZero(byte[] arrayOne, ref byte[] array)
        {
            // Array.TrueForAll returns true for an empty array, so an empty table is replaced as
            // well. A table of 0,0,0,0 becomes a copy of arrayOne, even if arrayOne has a
            // different length.
            if (Array.TrueForAll(array, x => x == 0))
            {
                // The new array is assigned through ref, so the caller's field ends up pointing to
                // a separate copy, not to arrayOne itself.
                array = new byte[arrayOne.Length];

                Array.Copy(arrayOne, array, arrayOne.Length);
            }
        }

        /// <summary>
        /// 获得机箱信息
        /// </summary>
        /// <param name="databyte"></param>
        /// <returns></returns>
        private CabinetInfomation GetCabinetInfo(byte[] databyte)
        {
            CabinetInfomation info = new CabinetInfomation();

            // A reply of any length other than exactly 16 bytes returns the default-constructed
            // object.
            if (databyte != null && databyte.Length == 16)
            {
                // Each measurement is built by RestoreByteArray from a byte pair, at offsets 0, 2,
                // 4, 6 and 8.
                info.Weight = RestoreByteArray(databyte, 0);
                info.Power = RestoreByteArray(databyte, 2);
                info.Voltage = RestoreByteArray(databyte, 4);
                info.Width = RestoreByteArray(databyte, 6);
                info.Height = RestoreByteArray(databyte, 8);
                // Pixel sizes are big-endian 16-bit values. Bytes 0x01 and 0x40 give 320.
                info.PixelWidth = (databyte[10] * 256) + databyte[11];
                info.PixelHeight = (databyte[12] * 256) + databyte[13];
            }

            return info;
        }

        /// <summary>
        /// 保存LS99XXChip相关ChipConfig
        /// </summary>
        /// <param name="scanBd"></param>
        private void SaveLS99XXChipConfig(ScanBoardProperty scanBd)
        {
            // A null board is ignored. Any other board must have StandardLedModuleProp, or the
            // access below throws and the catch logs it.
            if (scanBd == null)
            {
                return;
            }

            try
            {
                if (scanBd.StandardLedModuleProp.DriverChipType == ChipType.Chip_LS9918)
                {
                    // The calculator works on a clone, and its result is copied back only after
                    // ReadParamaters returns. An exception before CopyTo therefore leaves the
                    // board's LS9918Data as it was.
                    SyveTra.GigabitSystem.LS9918Caculater.LS9918SpecialParamterCaculate ls9918Caculator = new SyveTra.GigabitSystem.LS9918Caculater.LS9918SpecialParamterCaculate
                    {
                        ls9918Data = (LS9918Data)scanBd.LS9918Data.Clone()
                    };
                    ls9918Caculator.ReadParamaters(false);
                    ls9918Caculator.ls9918Data.CopyTo(scanBd.LS9918Data);
                }
                else if (scanBd.StandardLedModuleProp.DriverChipType == ChipType.Chip_LS9960)
                {
                    SyveTra.GigabitSystem.LS9960Caculater.LS9960SpecialParamterCaculate ls9960Caculator = new SyveTra.GigabitSystem.LS9960Caculater.LS9960SpecialParamterCaculate
                    {
                        LS9960Data = (LS9960Data)scanBd.LS9960Data.Clone()
                    };
                    ls9960Caculator.ReadParamaters(false);
                    ls9960Caculator.LS9960Data.CopyTo(scanBd.LS9960Data);
                }
            }
            catch
            {
                // The exception is logged and swallowed. GetScanBoardPropertyByData carries on,
                // and its res is not changed.
                SystemLogCtrl.Error("SaveLS99XXChipConfig出现异常");
            }
        }

        /// <summary>
        /// 配置特殊组寄存器
        /// </summary>
        private void SetSpecialRegistor(ScanBoardProperty scanProp, byte[] data)
        {
            // The interface decode runs first, when the chip supports it.
            var tmpRegistor = scanProp.ChipPropey as SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ISpecialGroupRegistor;
            if (tmpRegistor != null)
            {
                tmpRegistor.FromSpecialGroupBytes(data);
            }

            // RegGoups receives the raw bytes whether or not the chip implements
            // ISpecialGroupRegistor.
            scanProp.ChipPropey.RegGoups = data;
        }


        /// <summary>
        /// 设置不规则箱体相关参数
        /// </summary>
        private ReadResult SetIrCabinet(ScanBoardProperty scanProp, RegisterFormatInfo registerItem, ReadResult res)
        {
            // GetScanBoardPropertyByData uses this return value to decide whether to read
            // 0x04000000 directly.
            var result = ReadResult.Success;
            SyveTra.GigabitSystem.Common.IrRegularCabinetProperty irCabinet = null;

            // The result is ParmError when the bytes fail to load on an irregular board in
            // DataGroupInputOutput mode. A failed load in other modes falls to the next test,
            // which gives ParmError when there is no cabinet or no module list.
            if (!CustomTransform.LoadIrCabinetPropFromData(registerItem.Data, out irCabinet)
                && scanProp.IsIrRegular
                && scanProp.CommonIrCabinetMode == CommonIrCabinetType.DataGroupInputOutput)
            {
                var tmp = (int)ReadResult.ParmError;
                result = (ReadResult)tmp;
                res = (ReadResult)tmp;
            }
            else if (irCabinet == null || irCabinet.ModuleListInCabinet == null)
            {
                var tmp = (int)ReadResult.ParmError;
                result = (ReadResult)tmp;
                res = (ReadResult)tmp;
            }
            else
            {
                // Only a cabinet with a module list is mapped onto the board's chip type.
                LoadIrCabinet(scanProp, irCabinet);
            }

            // The cabinet is stored even when it is null or failed the checks above; the last step
            // may clear it again.
            scanProp.IrCabinetProp = irCabinet;
            scanProp.ScanSequenceAdjustEn = false;

            // Adjustment is enabled only when the first module has properties. Its NewScanABCDCode
            // then becomes the board's, and GetScanBoardPropertyByData skips its own scan sequence
            // derivation from 0x1C000000.
            if (scanProp.IrCabinetProp != null
                && scanProp.IrCabinetProp.ModuleListInCabinet != null
                && scanProp.IrCabinetProp.ModuleListInCabinet.Count > 0
                && scanProp.IrCabinetProp.ModuleListInCabinet[0].ModuleProperty != null)
            {
                scanProp.ScanSequenceAdjustEn = true;
                scanProp.StandardLedModuleProp.NewScanABCDCode = scanProp.IrCabinetProp.ModuleListInCabinet[0].ModuleProperty.NewScanABCDCode;

                // If the board is ICN2065 but the first module is not, every module is switched to
                // ICN2065. The test looks only at module 0.
                if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_ICN2065 && scanProp.IrCabinetProp.ModuleListInCabinet[0].ModuleProperty.DriverChipType != ChipType.Chip_ICN2065)
                {
                    for (int i = 0; i < scanProp.IrCabinetProp.ModuleListInCabinet.Count; i++)
                    {
                        scanProp.IrCabinetProp.ModuleListInCabinet[i].ModuleProperty.DriverChipType = ChipType.Chip_ICN2065;
                    }
                }
            }

            // The cabinet is cleared only after the steps above. So ScanSequenceAdjustEn and
            // NewScanABCDCode taken from it stay set even when the cabinet is dropped here, for
            // regular boards or in DataGroupStack and GroupCabinet modes.
            if (!scanProp.IsIrRegular
                || scanProp.CommonIrCabinetMode == CommonIrCabinetType.DataGroupStack
                || scanProp.CommonIrCabinetMode == CommonIrCabinetType.GroupCabinet)
            {
                scanProp.IrCabinetProp = null;
            }

            return result;
        }

        /// <summary>
        /// 加载不规则Cabinet
        /// </summary>
        /// <param name="scanProp"></param>
        /// <param name="irCabinet"></param>

        private void LoadIrCabinet(ScanBoardProperty scanProp, SyveTra.GigabitSystem.Common.IrRegularCabinetProperty irCabinet)
        {
            //从普通模组到不规则模组的映射
            foreach (var module in irCabinet.ModuleListInCabinet)
            {
                // Each module's chip type is set by parsing the board's chip code as a string, so
                // all modules follow the board's driver chip.
                module.ModuleProperty.DriverChipType = ChipTypeHelper.Parse(scanProp.StandardLedModuleProp.DriverChipType.ChipCode.ToString());

                // Module 0 equals itself and is never touched. A later module whose table differs
                // and is all zero receives a copy of module 0's table.
                if (!module.ModuleProperty.PointTableData.SequenceEqual(irCabinet.ModuleListInCabinet[0].ModuleProperty.PointTableData))
                {
                    //点表全是0时模拟初始值，因为不规则模组不允许上传软件800*400的点表，否则接收卡是全黑
                    AllZero(irCabinet.ModuleListInCabinet[0].ModuleProperty.PointTableData, ref module.ModuleProperty.PointTableData);
                }
            }
        }

        /// <summary>
        /// 还原读取数据
        /// </summary>
        /// <param name="array"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private float RestoreByteArray(byte[] array, int offset)
        {
            // The first byte gives the integer part.
            float res = float.Parse(array[offset].ToString());
            int n = array[offset + 1];
            // The fraction is the first two decimal digits of the second byte after padding it to
            // two digits. (12, 5) gives 12.05, (12, 50) gives 12.5, and (12, 123) gives 12.12.
            res = res + Convert.ToSingle(n.ToString().PadLeft(2, '0').Substring(0, 2)) / 100;
            return res;
        }

        /// <summary>
        /// 获得通道使能
        /// </summary>
        /// <param name="ChannelEnableData">查询通道数使能</param>
        /// <param name="ChannelNumber">查询通道数</param>
        /// <returns></returns>
        private bool GetChannelEnable(byte[] ChannelEnableData, out int ChannelNumber)
        { // bit15          | bit14 ～ bit0
            //通道数使能bit || 通道数
            //表示根据通道数设置字节数；0表示按照原来的设置字节数
            UInt16 channelNumber = BitConverter.ToUInt16(ChannelEnableData, 0);
            // Bit 15 is the enable flag and bits 14–0 are the count. Example: 0x8010 gives true
            // and 16; 16 gives false and 16.
            ChannelNumber = channelNumber & 0x7FFF;
            return ((channelNumber >> 15) & 0x1) == 1;
        }


        /// <summary>
        /// 更新需要计算的值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="data"></param>
        private void UpdataData(uint address, byte[] data)
        {
            // Only the first entry with this address is updated; if none exists, the data is
            // dropped. data must not be null, because its Length is read.
            var item = _registerAddrs.Find(p => p.ScanboardAddr == address);
            if (item != null)
            {
                item.Data = data;
                // Length is kept equal to the new array's size, so later code that uses Length
                // matches Data.
                item.Length = data.Length;
            }
        }

        #endregion 方法

        /// <summary>
        /// 获取格式刷数据 
        /// </summary>
        public bool ReadFormatPainterData(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew scanPos)
        {
            // Both flags are reset on each pass. The extension flag is set again only when
            // 0x02000200 is read in this pass.
            this._isSendXML = false;
            this._isModuleRunLineTableExtSupported = false;
            // This becomes false only when a read fails at an address outside the three tolerated
            // ones. That failure also ends the pass.
            bool isReadSend = true;
            // These two hold the 0x02000200 and 0x02000000 blocks once they are read. Tests on
            // later entries index into them, which depends on the order built in InitRegisterAddr.
            byte[] date0002 = null;
            byte[] date0202 = null;
            // Data from an earlier pass is not cleared, so an entry skipped in this pass keeps
            // whatever it held before.
            for (int i = 0; i < _registerAddrs?.Count; i++)
            {
                if (_registerAddrs[i].VariableLength)
                {
                    // 0x04000000 is never read here. With bit 0 of byte 33 clear it is skipped;
                    // with the bit set, only its Length is stored.
                    if (_registerAddrs[i].ScanboardAddr == 0x04000000 && (date0002[33] & 0x01) == 0)
                        continue;
                    else if (_registerAddrs[i].ScanboardAddr == 0x04000000 && (date0002[33] & 0x01) == 0x01)
                    {
                        _registerAddrs[i].Length = CalculateLenth(date0002, date0202, _registerAddrs[i].ScanboardAddr);
                        continue;
                    }
                    // Other variable entries get their size here. A size of 0 then skips them in
                    // the test below.
                    _registerAddrs[i].Length = CalculateLenth(date0002, date0202, _registerAddrs[i].ScanboardAddr);
                }
                // Fixed entries with a nonzero length, and variable entries sized above 0, go on
                // to the skip tests.
                if (_registerAddrs[i].Length != 0)
                {
                    // 0x02000800 and 0x10000800 are read only when bit 4 of byte 49 of the
                    // 0x02000200 block is set.
                    if ((_registerAddrs[i].ScanboardAddr == 0x02000800 || _registerAddrs[i].ScanboardAddr == 0x10000800) && (((date0202[49] >> 4) & 0x1) != 1))//勾边
                        continue;
                    // The 0x03000800 block and the 0x37 blocks depend on the same byte 130. Values
                    // 0 and 2 read only 0x03000800; 255 reads neither; any other value reads only
                    // the 0x37 blocks.
                    if (_registerAddrs[i].ScanboardAddr == 0x03000800 && (date0002[130] != 0 && date0002[130] != 2))
                        continue;
                    // ToString("X") has no leading zeros, so every 0x37xxxxxx address starts with
                    // "37" and falls under this test.
                    if (_registerAddrs[i].ScanboardAddr.ToString("X").StartsWith("37") && (date0002[130] == 0 || date0002[130] == 2 || date0002[130] == 255))  //37开始地址不需要读
                        continue;
                    if (_registerAddrs[i].VariableTypeInfo == VariableType.TBSCustomGamma)
                    {
                        // The custom gamma entry needs bit 4 of byte 40 of the 0x02000200 block
                        // set, and byte 0 of the 0x02000000 block equal to 0xFF or 0xFE. Only then
                        // are its address and length chosen from the header.
                        if (((date0202[40] >> 4) & 0x1) != 1|| (date0002[0] != 255 && date0002[0] != 254))
                            continue;
                        TBSGammaCalculateLenth(date0002, _registerAddrs[i]);
                    }

                    if (_registerAddrs[i].ScanboardAddr == 0x02800000 && ((date0202[43] >> 5) & 0x1) != 1)
                        continue;

                    // 0x4E000000 needs bit 1 of byte 56 of the 0x02000200 block.
                    if (_registerAddrs[i].ScanboardAddr == 0x4E000000 && ((date0202[56] >> 1) & 0x1) != 1)
                        continue;

                    // Each read uses the entry's own length, timeout and timeout multiple. The
                    // result replaces Data even when it is null.
                    _registerAddrs[i].Data = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, _registerAddrs[i].ScanboardAddr,
                        "", _registerAddrs[i].Length, _registerAddrs[i].Timeout, _registerAddrs[i].TimeoutMultiple);
                    if (_registerAddrs[i].Data == null)
                    {
                        // These three addresses may fail without stopping the pass. _isSendXML
                        // records the failure, and their Data stays null.
                        if (_registerAddrs[i].ScanboardAddr == 0x11000000 || _registerAddrs[i].ScanboardAddr == 0x13000000 || _registerAddrs[i].ScanboardAddr == 0x50000000)//505接收卡APP版本低不支持接收坏灯表
                        {
                            _isSendXML = true;
                        }
                        else
                        {
                            // Any other failed read ends the pass at once. Entries after it keep
                            // their previous Data.
                            isReadSend = false;
                            break;
                        }

                    }
                    //点表计算前ch是laststarus,切换后，此时ch表示切换到的视频源，应区分当前是ypbpr还是vga
                    if (_registerAddrs[i].ScanboardAddr == 0x02000000)
                    {
                        // Byte 469 is cleared in the stored block itself, so the parse and
                        // anything that later sends this entry both see 0 there.
                        _registerAddrs[i].Data[469] = 0;
                        date0002 = _registerAddrs[i].Data;
                    }

                    if (_registerAddrs[i].ScanboardAddr == 0x02000200)
                    {
                        date0202 = _registerAddrs[i].Data;

                        // The block must be longer than 56 bytes. Bit 0 of byte 56 then chooses
                        // between 0x03000000 and 0x49002000 for the run-line table, both in
                        // CalculateLenth and in GetScanBoardPropertyByData.
                        this._isModuleRunLineTableExtSupported = date0202 != null &&
                            date0202.Length > 56 &&
                            (date0202[56] & 0x01) != 0;
                    }
                }

            }
            return isReadSend;
        }

        /// <summary>
        /// 获得扫描板属性通过数据
        /// </summary>
        public bool GetScanBoardPropertyByData(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew scanPos, out SyveTra.GigabitSystem.Common.ScanBoardProperty scanProp, out ReadResult res)
        {
            // Call this after ReadFormatPainterData on the same instance. Every block comes from
            // the entries that pass filled, plus a few reads made directly here.
            scanProp = new SyveTra.GigabitSystem.Common.ScanBoardProperty();
            // res ends up holding the last problem found. Once the first checks pass, the method
            // returns true however the later sections go, so callers must check res as well.
            res = ReadResult.Success;
            try
            {
                var sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x02000000);

                // This block alone is fatal. If it is missing or shorter than 512 bytes, the
                // method returns false with ReadFailed.
                if (sbStandardATag1 == null || sbStandardATag1.Data == null || sbStandardATag1.Data.Length < 512)
                {
                    res = ReadResult.ReadFailed;
                    return false;
                }

                // The board properties are decoded from the 0x02000000 block first. A failed
                // decode, or an unsupported IC below, returns false with its own result.
                if (!scanProp.FromArray(sbStandardATag1.Data))
                {
                    res = ReadResult.FromArrayWarning;
                    return false;
                }

                if (!scanProp.IsSupportIC)
                {
                    res = ReadResult.NotSupportIC;
                    return false;
                }


                // Chip and decode-chip extended properties parse the same 0x02000000 block again
                // when they use the newer layout.
                if (scanProp.ChipPropey != null && scanProp.ChipPropey.IsUseNewModule)
                {
                    scanProp.ChipPropey.FromArray(sbStandardATag1.Data, ref scanProp);
                }

                if (scanProp.DecodeChipParamExtendProp != null && scanProp.DecodeChipParamExtendProp.IsNewDecodeType)
                {
                    scanProp.DecodeChipParamExtendProp.FromArray(sbStandardATag1.Data, ref scanProp);
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x06000200);

                // A missing low-gray block only records a warning and parsing continues.
                if (sbStandardATag1 == null || sbStandardATag1.Data == null || sbStandardATag1.Data.Length < 512)
                {
                    res = ReadResult.SoftSpaceWarning;
                }
                else
                {
                    LCT.Global.Global.GammaLowParams ghParams = new LCT.Global.Global.GammaLowParams();
                    ghParams.ToArray(sbStandardATag1.Data);

                    scanProp.LowGrayXbitClose = ghParams.LowGrayXbitClose;
                    scanProp.LowGrayXbitOpen = ghParams.LowGrayXbitOpen;

                    scanProp.LowPayXbitClose = ghParams.LowPayXbitClose;
                    scanProp.LowPayXbitOpen = ghParams.LowPayXbitOpen;

                    // A high nibble of 5 in byte 187 marks the version bytes as present. 0x53
                    // gives MainVersion 3, with the B and C versions in bytes 188 and 189.
                    if ((sbStandardATag1.Data[187] >> 4) == 0x05)
                    {
                        scanProp.StandardLedModuleProp.MainVersion = (byte)(sbStandardATag1.Data[187] & 0x0f);
                        scanProp.StandardLedModuleProp.BVersion = sbStandardATag1.Data[188];
                        scanProp.StandardLedModuleProp.CVersion = sbStandardATag1.Data[189];
                    }
                }


                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x1B000000);
                // The chip branches below run only when this block is present with at least 1024
                // bytes. Otherwise res becomes ParmError and no chip-specific register data is
                // loaded.
                if (sbStandardATag1 == null || sbStandardATag1.Data == null || sbStandardATag1.Data.Length < 1024)
                {
                    res = ReadResult.ParmError;
                }
                else if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_ICND2200)
                {
                    // The cast requires ChipPropey to be a Chip2200ExtendProperty. Any other type
                    // throws, and the catch returns ReadFailed.
                    Array.Copy(sbStandardATag1.Data, 0, ((Chip2200ExtendProperty)scanProp.ChipPropey).RegisterList, 0, 130);
                }
                else if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_MBI5359)
                {
                    // Only the first 54 bytes are decoded. The config then copies its results into
                    // the board and into ChipPropey.
                    var chipMBI5359RegistorConfig = new SyveTra.GigabitSystem.Common.ChipMBI5359RegistorConfig(scanProp.ChipPropey as SyveTra.GigabitSystem.Common.Chip5359RGBExtendProperty, scanProp);
                    var mbi5359Data = new byte[54];
                    Array.Copy(sbStandardATag1.Data, 0, mbi5359Data, 0, 54);
                    chipMBI5359RegistorConfig.FromBytes(mbi5359Data);
                    chipMBI5359RegistorConfig.ScanBdPrpperty.CopyTo(scanProp);
                    chipMBI5359RegistorConfig.ExtendProperty.CopyTo(scanProp.ChipPropey);
                }
                else if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_GW6808)
                {
                    // GW6808 takes its values from the 0x0F000000 entry instead, which must hold
                    // at least 32 bytes.
                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x0F000000);
                    if (sbStandardATag1 == null || sbStandardATag1.Data.Length < 32)
                    {
                        res = ReadResult.ParmError;
                    }
                    else
                    {
                        if (scanProp != null && scanProp.ChipPropey is SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty)
                        {
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue1 = sbStandardATag1.Data[0];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue2 = sbStandardATag1.Data[1];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue3 = sbStandardATag1.Data[2];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue4 = sbStandardATag1.Data[3];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue5 = sbStandardATag1.Data[4];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue6 = sbStandardATag1.Data[5];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue7 = sbStandardATag1.Data[6];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue8 = sbStandardATag1.Data[7];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue9 = sbStandardATag1.Data[8];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue10 = sbStandardATag1.Data[9];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue11 = sbStandardATag1.Data[10];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue12 = sbStandardATag1.Data[11];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue13 = sbStandardATag1.Data[12];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue14 = sbStandardATag1.Data[13];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue15 = sbStandardATag1.Data[14];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue16 = sbStandardATag1.Data[15];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue17 = sbStandardATag1.Data[16];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue18 = sbStandardATag1.Data[17];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue19 = sbStandardATag1.Data[18];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue20 = sbStandardATag1.Data[19];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue21 = sbStandardATag1.Data[20];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue22 = sbStandardATag1.Data[21];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue23 = sbStandardATag1.Data[22];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue24 = sbStandardATag1.Data[23];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue25 = sbStandardATag1.Data[24];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue26 = sbStandardATag1.Data[25];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue27 = sbStandardATag1.Data[26];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue28 = sbStandardATag1.Data[27];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue29 = sbStandardATag1.Data[28];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue30 = sbStandardATag1.Data[29];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue31 = sbStandardATag1.Data[30];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigValue32 = sbStandardATag1.Data[31];
                            (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipGW6808ExtendProperty).ConfigArray = sbStandardATag1.Data;
                        }
                    }
                }
                else if (scanProp.ChipPropey is SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ISpecialGroupRegistor)
                {
                    // Special-group chips read from their own register address directly, with
                    // timeout 1000 and multiple 5, instead of using a list entry.
                    var specialFirLen = ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ISpecialGroupRegistor)scanProp.ChipPropey).SpecialDataLen;
                    // For MBI5850 the length grows with the IC count, 48 + ICNumber * 4 + 4. For
                    // example, 16 ICs give 116 bytes.
                    if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_MBI5850)
                    {
                        //根据物理行数增加行数
                        specialFirLen = 48 + scanProp.ICNumber * 4 + 4;
                    }

                    //专属配置的寄存器
                    var tmpRegAddr = ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ISpecialGroupRegistor)scanProp.ChipPropey).SpecialRegisterAddr;

                    // A failed read sets ParmError. Success passes the bytes to
                    // SetSpecialRegistor.
                    var tmpRegData = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, tmpRegAddr, "", (int)specialFirLen, 1000, 5);
                    if (tmpRegData == null)
                    {
                        res = ReadResult.ParmError;
                    }
                    else
                    {
                        SetSpecialRegistor(scanProp, tmpRegData);
                    }
                }
                else if (scanProp.ChipPropey is SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ILSChipParamRegistor)
                {
                    // For LS-parameter chips, each failed read below sets _isSendXML and leaves
                    // res unchanged.
                    var tmpPmDataLen = ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ILSChipParamRegistor)scanProp.ChipPropey).ReadPMDataLen;
                    var tmpPmRegAddr = ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ILSChipParamRegistor)scanProp.ChipPropey).ReadPMDataRegisterAddr;

                    var tmpPmData = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, tmpPmRegAddr, "", (int)tmpPmDataLen, 1000, 5);
                    if (tmpPmData == null)
                    {
                        this._isSendXML = true;
                    }
                    else
                    {
                        SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ILSChipParamRegistor tmpChipPmRegistor = scanProp.ChipPropey as SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ILSChipParamRegistor;
                        if (tmpChipPmRegistor != null)
                        {
                            // UpdataData changes the list only when an entry for this address
                            // already exists.
                            UpdataData(tmpPmRegAddr, tmpPmData);
                            tmpChipPmRegistor.FromLSChipPMDataBytes(tmpPmData, scanProp.StandardLedModuleProp.DecType);
                            tmpChipPmRegistor.RefreshScanBoardProperty(ref scanProp);
                        }
                    }

                    // 0x13000000 and 0x11000000 are read again at 2048 bytes, replacing the
                    // 1024-byte entries filled by the read pass.
                    tmpPmData = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, 0x13000000, "", 2048, 1000, 5);
                    if (tmpPmData == null)
                    {
                        this._isSendXML = true;
                    }
                    else
                    {
                        UpdataData(0x13000000, tmpPmData);
                    }

                    tmpPmData = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, 0x11000000, "", 2048, 1000, 5);
                    if (tmpPmData == null)
                    {
                        this._isSendXML = true;
                    }
                    else
                    {
                        UpdataData(0x11000000, tmpPmData);
                    }

                    // 0x0F000000 is read again at 4096 bytes. On success its entry holds the whole
                    // block, and the three 256-byte entries at 0x0F000100 to 0x0F000300 are
                    // removed.
                    tmpPmData = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, 0x0F000000, "", 4096, 1000, 5);
                    if (tmpPmData == null)
                    {
                        this._isSendXML = true;
                    }
                    else
                    {
                        UpdataData(0x0F000000, tmpPmData);

                        _registerAddrs.Remove(_registerAddrs.Find(a => a.ScanboardAddr == 0x0F000100));
                        _registerAddrs.Remove(_registerAddrs.Find(a => a.ScanboardAddr == 0x0F000200));
                        _registerAddrs.Remove(_registerAddrs.Find(a => a.ScanboardAddr == 0x0F000300));
                    }
                }

                // This check does not depend on the chip branch above: any decode chip with
                // special registers has them read directly.
                if (scanProp.DecodeChipParamExtendProp is SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IDecodeChipSpecialRegistor)
                {
                    var tmpDeDataLen = ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IDecodeChipSpecialRegistor)scanProp.DecodeChipParamExtendProp).SpecialDataLen;

                    //解码IC特有寄存器
                    var tmpRegAddr = ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IDecodeChipSpecialRegistor)scanProp.DecodeChipParamExtendProp).SpecialRegisterAddr;

                    var tmpRegData = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, tmpRegAddr, "", (int)tmpDeDataLen, 1000, 5);
                    if (tmpRegData == null)
                    {
                        res = ReadResult.ParmError;
                    }
                    else
                    {
                        ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IDecodeChipSpecialRegistor)scanProp.DecodeChipParamExtendProp).FromDecodeChipSpecialGroupBytes(tmpRegData);
                    }
                }

                // This uses the board's parsed TotalPointInTable with the flag from the read pass.
                // The chosen entry must have been read there, or res becomes ParmError.
                var isSupportRunLineTableExt = this._isModuleRunLineTableExtSupported && scanProp.StandardLedModuleProp.TotalPointInTable > 512;
                var runLineTableScanAddr = isSupportRunLineTableExt ? 0x49002000u : 0x03000000u;

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == runLineTableScanAddr);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else if (sbStandardATag1.Data.Length < (scanProp.StandardLedModuleProp.TotalPointInTable * 2))
                {
                    // The stored block must hold two bytes per point. For example, 300 points need
                    // at least 600 bytes, and exactly 600 are copied.
                    res = ReadResult.PointTableLenthError;
                }
                else
                {
                    scanProp.StandardLedModuleProp.PointTableData = new byte[scanProp.StandardLedModuleProp.TotalPointInTable * 2];
                    Array.Copy(sbStandardATag1.Data, 0, scanProp.StandardLedModuleProp.PointTableData, 0, scanProp.StandardLedModuleProp.PointTableData.Length);
                }

                // Any result other than Success from the irregular cabinet step, including a
                // missing 0x03004000 block, triggers a direct read of 0x04000000 below.
                var readIrCabinetRes = ReadResult.Success;

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x03004000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    var tmp = (int)ReadResult.ParmError;
                    readIrCabinetRes = (ReadResult)tmp;
                    res = (ReadResult)tmp;
                }
                else
                {
                    readIrCabinetRes = SetIrCabinet(scanProp, sbStandardATag1, res);
                }


                if (readIrCabinetRes != ReadResult.Success)
                {
                    var tmp = _registerAddrs.Find(p => p.ScanboardAddr == 0x04000000);
                    // Length, timeout and multiple come from the 0x04000000 entry as the read pass
                    // left it. The values 0, 1000 and 90 apply only when that entry is missing.
                    var lenth = 0;
                    var timeOut = 1000;
                    var timeoutMultiple = 90;
                    if (tmp != null)
                    {
                        lenth = tmp.Length;
                        timeOut = tmp.Timeout;
                        timeoutMultiple = tmp.TimeoutMultiple;
                    }

                    var list69data = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, 0x04000000, "", lenth, timeOut, timeoutMultiple);
                    if (list69data != null)
                    {
                        // A successful read replaces the entry's Data and Length, so the block
                        // stays with the list.
                        UpdataData(0x04000000, list69data);
                    }
                    else
                    {
                        res = ReadResult.ParmError;
                    }
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x1C000000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else if (!scanProp.ScanSequenceAdjustEn)
                {
                    // This runs only when SetIrCabinet did not enable scan sequence adjustment.
                    // The buffer is 128 bytes, so ScanType must not exceed 128.
                    byte[] realScanSequenceArray = new byte[128];
                    Array.Copy(sbStandardATag1.Data, 256, realScanSequenceArray, 0, (int)scanProp.StandardLedModuleProp.ScanType);
                    // If the first point is invalid, the board's ScanABCDCode is copied into a
                    // MAX_SCAN_NEW-sized array. If it is valid, the new code is derived from the
                    // point list.
                    if (!SyveTra.GigabitSystem.Common.CommonCaculator.FirstPointPosInScanIsValid(realScanSequenceArray, (byte)scanProp.StandardLedModuleProp.ScanType))
                    {
                        scanProp.ScanSequenceAdjustEn = false;
                        scanProp.StandardLedModuleProp.NewScanABCDCode = new byte[SyveTra.GigabitSystem.Common.MaxValue.MAX_SCAN_NEW];
                        Array.Copy(scanProp.StandardLedModuleProp.ScanABCDCode, scanProp.StandardLedModuleProp.NewScanABCDCode, scanProp.StandardLedModuleProp.ScanABCDCode.Length);
                    }
                    else
                    {
                        scanProp.StandardLedModuleProp.NewScanABCDCode = SyveTra.GigabitSystem.Common.CommonCaculator.GetNewScanABCDCodeFromPointList(scanProp.StandardLedModuleProp, realScanSequenceArray);
                    }
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x03002000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    // The topology object is replaced by one built from the bytes, so
                    // FlashWriteSpeed is saved first and restored afterwards.
                    float tmpFlashWriteSpeed = scanProp.FlashPTopology.FlashWriteSpeed;
                    scanProp.FlashPTopology = SyveTra.GigabitSystem.Common.FlashTopology.LightPlankFlashTopologyByteChangeValue(sbStandardATag1.Data);
                    scanProp.FlashPTopology.FlashWriteSpeed = tmpFlashWriteSpeed;
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x03005000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    // This parses into the object just built from 0x03002000, so it must stay
                    // after that step.
                    SyveTra.GigabitSystem.Common.FlashTopology.FlashTopologyValuePrase1(sbStandardATag1.Data, scanProp.FlashPTopology);
                }

                // Chips in neither list keep 0 and get optimization level 0.
                byte tmpBlankOptlevel = 0;
                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x0E000000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_ICN2038S || scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_SM16237)
                    {
                        tmpBlankOptlevel = sbStandardATag1.Data[28];
                    }
                    else if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_MY9862A
                        || scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_MY9868A
                        || scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_SM16207S
                        || scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_SM16227
                        || scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_ICN2038A)
                    {
                        tmpBlankOptlevel = sbStandardATag1.Data[20];
                    }

                    // This is integer division by 4, so a stored 42 gives level 10.
                    scanProp.BlankOptimizationLevel = (byte)(tmpBlankOptlevel / 4);
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x05000000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    // The block needs at least 1536 bytes; the entry is sized 2048.
                    Array.Copy(sbStandardATag1.Data, 0, scanProp.RedGammaTable, 0, 512);
                    Array.Copy(sbStandardATag1.Data, 512, scanProp.GreenGammaTable, 0, 512);
                    Array.Copy(sbStandardATag1.Data, 1024, scanProp.BlueGammaTable, 0, 512);
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x06000000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    // The entry's array itself becomes OEData, so both refer to the same bytes.
                    scanProp.OEData = sbStandardATag1.Data;
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x02000000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    // One 8-byte buffer is filled from bytes 157-164 for the low threshold, then
                    // from bytes 165-172 for the correction coefficients.
                    byte[] tmpBrighInther = new byte[8];
                    Array.Copy(sbStandardATag1.Data, 157, tmpBrighInther, 0, tmpBrighInther.Length);
                    scanProp.ScanCorrectParams.SetLowThresholdInfo(tmpBrighInther);

                    Array.Copy(sbStandardATag1.Data, 165, tmpBrighInther, 0, tmpBrighInther.Length);
                    scanProp.ScanCorrectParams.SetCorrectionCommCoefInfo(tmpBrighInther);
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x02000400);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    // Byte 244 gives the correction state and bytes 257-264 the high threshold.
                    // The paint threshold starts at byte 332, with its length taken from the
                    // address mapping.
                    scanProp.ScanCorrectParams.SetCorrectionInfoState(sbStandardATag1.Data[244]);

                    byte[] tmpBrighInther = new byte[8];
                    Array.Copy(sbStandardATag1.Data, 257, tmpBrighInther, 0, tmpBrighInther.Length);

                    scanProp.ScanCorrectParams.SetHighThresholdInfo(tmpBrighInther);

                    byte[] tmpBrigDataByte = new byte[TGDataManager.AddressMappingScanner.Scanner_CorrectPaintThresholdValueAddr_length];
                    Array.Copy(sbStandardATag1.Data, 332, tmpBrigDataByte, 0, tmpBrigDataByte.Length);
                    scanProp.ScanCorrectParams.SetCorrectionPaintThresholdValue(tmpBrigDataByte);

                    // Bit 7 of byte 349 flags automatic upload, and WhiteBrightEx keeps only the
                    // high nibble of byte 252. IsCloseLcdBacklight is true for any byte 357 other
                    // than 0x55.
                    scanProp.AutoHotCorrectLightUpload = (sbStandardATag1.Data[349] & 0x80) == 0x80;
                    scanProp.WhiteBright = sbStandardATag1.Data[253];
                    scanProp.WhiteBrightEx = sbStandardATag1.Data[252] & 0xf0;

                    scanProp.OpenEMCFunValue1 = sbStandardATag1.Data[355];
                    scanProp.OpenEMCFunValue2 = sbStandardATag1.Data[356];
                    scanProp.IsCloseLcdBacklight = sbStandardATag1.Data[357] != 0x55;
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x02000000);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    // Byte 363 packs three fields: bits 6-4 the control type, bits 3-2 the
                    // position and bits 1-0 the phase. 0x56 gives type 5 (double lock on),
                    // position 1 and phase 2.
                    int tmpByteNumber = sbStandardATag1.Data[363];
                    int tmpCtrType = (tmpByteNumber & (byte)0x70) >> 4;
                    int tmpPositionType = (tmpByteNumber & (byte)0x0c) >> 2;
                    int tmpPhaseType = (tmpByteNumber & (byte)0x03);

                    scanProp.IsStartDoubleLock = tmpCtrType == 0x05;
                    scanProp.CurrentPosition = tmpPositionType;
                    scanProp.CurrentPhase = tmpPhaseType;

                    // Byte 362 is used only when ChipPropey is an ICN2038S extended property,
                    // where it becomes RDelayTime.
                    tmpByteNumber = sbStandardATag1.Data[362];
                    if (scanProp.ChipPropey is SyveTra.GigabitSystem.Common.ChipICN2038SExtendProperty)
                    {
                        (scanProp.ChipPropey as SyveTra.GigabitSystem.Common.ChipICN2038SExtendProperty).RDelayTime = tmpByteNumber;
                    }
                }

                sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x03000780);
                if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                {
                    res = ReadResult.ParmError;
                }
                else
                {
                    // Everything after the first 4 bytes is the swap info; with the 68-byte entry
                    // that is 64 bytes. Byte 0 equal to 0x05 turns the swap on.
                    scanProp.MonitorGroupSwapInfo = new byte[sbStandardATag1.Data.Length - 4];
                    scanProp.MonitorGroupSwapEnable = sbStandardATag1.Data[0] == 0x05;
                    Array.Copy(sbStandardATag1.Data, 4, scanProp.MonitorGroupSwapInfo, 0, scanProp.MonitorGroupSwapInfo.Length);
                }

                //机箱信息
                byte[] status = new byte[] { 0xA5 };

                // Cabinet data is read only after the write of 0xA5 to 0x0100009D succeeds. If the
                // write fails, CabinetInfo keeps its starting value. Neither outcome changes res.
                if (TGDataManager.MarsDataSend.SendCommandByScanner(serverProxy, scanPos, 0x0100009D, "", status))
                {
                    var cabinetInfo = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, 0x16000000, "", 16, 1000, 5);
                    if (cabinetInfo != null)
                    {
                        // A reply of other than 16 bytes still gives an empty CabinetInfomation,
                        // through GetCabinetInfo.
                        scanProp.CabinetInfo = GetCabinetInfo(cabinetInfo);
                    }
                    else
                    {
                        scanProp.CabinetInfo = new SyveTra.GigabitSystem.Common.CabinetInfomation();
                    }
                }

                int ChannelNumber;

                // Channel data is loaded only when the enable bit is set and the count is above 0.
                if (GetChannelEnable(scanProp.StandardLedModuleProp.ChannelEnableData, out ChannelNumber))
                {
                    if (ChannelNumber > 0)
                    {
                        sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x26000000);
                        if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                        {
                            res = ReadResult.ParmError;
                        }
                        else
                        {
                            // Each channel takes one bit, rounded up to whole bytes. For example,
                            // 20 channels give 3 bytes from the start of the 0x26000000 block.
                            scanProp.StandardLedModuleProp.ChannelData = new byte[(int)Math.Ceiling((ChannelNumber / 8.0))];
                            Array.Copy(sbStandardATag1.Data, 0, scanProp.StandardLedModuleProp.ChannelData, 0, scanProp.StandardLedModuleProp.ChannelData.Length);
                        }
                    }
                }

                // LS9960 takes PmData from the 0x0E000000 entry and LS9918 from 0x10000000. Both
                // then pass the board to SaveLS99XXChipConfig.
                if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_LS9960)
                {
                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x0E000000);
                    if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                    {
                        res = ReadResult.ParmError;
                    }
                    else
                    {
                        // The first 2048 bytes of the stored block are copied into a fresh PmData
                        // array.
                        scanProp.LS9960Data.PmData = new byte[2048];
                        Array.Copy(sbStandardATag1.Data, 0, scanProp.LS9960Data.PmData, 0, scanProp.LS9960Data.PmData.Length);
                        SaveLS99XXChipConfig(scanProp);
                    }
                }
                else if (scanProp.StandardLedModuleProp.DriverChipType == ChipType.Chip_LS9918)
                {
                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x10000000);
                    if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                    {
                        res = ReadResult.ParmError;
                    }
                    else
                    {
                        scanProp.LS9918Data.PmData = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, scanProp.LS9918Data.PmData, 0, scanProp.LS9918Data.PmData.Length);
                        SaveLS99XXChipConfig(scanProp);
                    }
                }
                // Chips with refresh-rate adjustment read from the address and length their own
                // config reports. A failed read leaves the parameters unparsed and res unchanged.
                if (scanProp.ChipAutoAdjustRefreshRateParam != null && scanProp.ChipAutoAdjustRefreshRateParam is SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IChipAutoAdjustRefreshRateConfig)
                {
                    // 读取芯片变频自适应配置参数
                    var autoAdjustParamRawBytes = TGDataManager.MarsDataSend.ReceiveCommandByScanner(serverProxy, scanPos, ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IChipAutoAdjustRefreshRateConfig)scanProp.ChipAutoAdjustRefreshRateParam).AutoAdjustParamAddress, "", ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IChipAutoAdjustRefreshRateConfig)scanProp.ChipAutoAdjustRefreshRateParam).AutoAdjustParamDataLen, 1000, 5);

                    if (autoAdjustParamRawBytes != null && scanProp.ChipAutoAdjustRefreshRateParam != null && scanProp.ChipAutoAdjustRefreshRateParam is SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IChipAutoAdjustRefreshRateConfig)
                    {
                        ((SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IChipAutoAdjustRefreshRateConfig)scanProp.ChipAutoAdjustRefreshRateParam).FromAutoAdjustParamBytes(autoAdjustParamRawBytes);
                    }
                }

                bool isDecodeGroup = false;

                // This is the same bit 4 of byte 49 that gated the read of 0x02000800. The entry
                // must still be in the list, so GetBinListData, which removes it, has to run after
                // this method.
                sbStandardATag1 = _registerAddrs.Find(a => a.ScanboardAddr == 0x02000200);

                if (sbStandardATag1 != null && sbStandardATag1.Data != null)
                {
                    isDecodeGroup = ((sbStandardATag1.Data[49] >> 4) & 0x1) == 1;
                }

                // CHIPID_MBS7264 boards are left out even when they are cabinet-tool chips.
                if (scanProp.StandardLedModuleProp.DriverChipType.IsCabinetToolChip && isDecodeGroup
                    && scanProp.StandardLedModuleProp.DriverChipType.ChipCode != CHIPID_MBS7264)
                {

                    // The frequency blocks are copied only when ChipDataMaker knows the chip. The
                    // glitch data below depends on a separate lookup.
                    if (SyveTra.GigabitSystem.ChipMaker.ChipDataMaker.GetChipInfo(scanProp.StandardLedModuleProp.DriverChipType) != null)
                    {
                        sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x02000800);
                        if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                        {
                            res = ReadResult.ParmError;
                        }
                        else
                        {
                            scanProp.AutobyteFrequency21 = new byte[1024];
                            Array.Copy(sbStandardATag1.Data, 0, scanProp.AutobyteFrequency21, 0, scanProp.AutobyteFrequency21.Length);
                        }

                        sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37000000);
                        if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                        {
                            res = ReadResult.ParmError;
                        }
                        else
                        {
                            // The whole 8192-byte entry is copied, so its Data must be at least
                            // that long.
                            scanProp.Frequency21Param = new byte[8192];
                            Array.Copy(sbStandardATag1.Data, 0, scanProp.Frequency21Param, 0, scanProp.Frequency21Param.Length);
                        }
                    }

                    // The object returned by this lookup is filled in place; nothing here assigns
                    // it to scanProp.
                    SyveTra.GigabitSystem.Common.ChipSpecialICDataBase chipICSpecialGlitchDataBase = SyveTra.GigabitSystem.ChipMaker.ChipDataMaker.GetChipSpecialICDataBase(scanProp.StandardLedModuleProp.DriverChipType);
                    if (chipICSpecialGlitchDataBase != null)
                    {
                        sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37200000);
                        // Only a missing header sets ParmError. Each region below is skipped
                        // without error when its entry is missing or too short.
                        if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                        {
                            res = ReadResult.ParmError;
                        }
                        else
                        {
                            chipICSpecialGlitchDataBase.RamHeader = new byte[32];
                            Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.RamHeader, 0, chipICSpecialGlitchDataBase.RamHeader.Length);
                        }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37200200);
                    // A 512-byte region holds a 128-byte latch table at offset 0 and a 256-byte
                    // decode table at offset 128, so both need 384 bytes.
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 384)
                    {
                        chipICSpecialGlitchDataBase.NormalLatRam = new byte[128];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.NormalLatRam, 0, chipICSpecialGlitchDataBase.NormalLatRam.Length);

                        chipICSpecialGlitchDataBase.NormalDecodeRAM = new byte[256];
                        Array.Copy(sbStandardATag1.Data, 128, chipICSpecialGlitchDataBase.NormalDecodeRAM, 0, chipICSpecialGlitchDataBase.NormalDecodeRAM.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37200680);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.NormalRAMA = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.NormalRAMA, 0, chipICSpecialGlitchDataBase.NormalRAMA.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37200A80);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.NormalRAMB = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.NormalRAMB, 0, chipICSpecialGlitchDataBase.NormalRAMB.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37200E80);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.NormalICReg = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.NormalICReg, 0, chipICSpecialGlitchDataBase.NormalICReg.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37201280);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.NormalParamReg = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.NormalParamReg, 0, chipICSpecialGlitchDataBase.NormalParamReg.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37201680);
                    // The same entry feeds two fields: the latch part needs 128 bytes and the
                    // decode part 384.
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 128)
                    {
                        chipICSpecialGlitchDataBase.PowerOnLatRam = new byte[128];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.PowerOnLatRam, 0, chipICSpecialGlitchDataBase.PowerOnLatRam.Length);
                    }

                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 384)
                    {
                        chipICSpecialGlitchDataBase.PowerOnDecodeRAM = new byte[256];
                        Array.Copy(sbStandardATag1.Data, 128, chipICSpecialGlitchDataBase.PowerOnDecodeRAM, 0, chipICSpecialGlitchDataBase.PowerOnDecodeRAM.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37201B00);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.PowerOnRAMA = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.PowerOnRAMA, 0, chipICSpecialGlitchDataBase.PowerOnRAMA.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37201F00);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.PowerOnRAMB = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.PowerOnRAMB, 0, chipICSpecialGlitchDataBase.PowerOnRAMB.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37202300);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.PowerOnICReg = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.PowerOnICReg, 0, chipICSpecialGlitchDataBase.PowerOnICReg.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37202700);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.PowerOnParamReg = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.PowerOnParamReg, 0, chipICSpecialGlitchDataBase.PowerOnParamReg.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37202B00);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 128)
                    {
                        chipICSpecialGlitchDataBase.SpotCheckLatRam = new byte[128];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.SpotCheckLatRam, 0, chipICSpecialGlitchDataBase.SpotCheckLatRam.Length);
                    }

                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 384)
                    {
                        chipICSpecialGlitchDataBase.SpotCheckDecodeRAM = new byte[256];
                        Array.Copy(sbStandardATag1.Data, 128, chipICSpecialGlitchDataBase.SpotCheckDecodeRAM, 0, chipICSpecialGlitchDataBase.SpotCheckDecodeRAM.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37202F80);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.SpotCheckRAMA = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.SpotCheckRAMA, 0, chipICSpecialGlitchDataBase.SpotCheckRAMA.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37203380);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.SpotCheckRAMB = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.SpotCheckRAMB, 0, chipICSpecialGlitchDataBase.SpotCheckRAMB.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37203780);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.SpotCheckICReg = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.SpotCheckICReg, 0, chipICSpecialGlitchDataBase.SpotCheckICReg.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37203B80);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.SpotCheckParamReg = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.SpotCheckParamReg, 0, chipICSpecialGlitchDataBase.SpotCheckParamReg.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37203F80);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 128)
                    {
                        chipICSpecialGlitchDataBase.RBPointLatRam = new byte[128];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.RBPointLatRam, 0, chipICSpecialGlitchDataBase.RBPointLatRam.Length);
                    }

                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 384)
                    {
                        chipICSpecialGlitchDataBase.RBPointDecodeRAM = new byte[256];
                        Array.Copy(sbStandardATag1.Data, 128, chipICSpecialGlitchDataBase.RBPointDecodeRAM, 0, chipICSpecialGlitchDataBase.RBPointDecodeRAM.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37204400);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.RBPointRAMA = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.RBPointRAMA, 0, chipICSpecialGlitchDataBase.RBPointRAMA.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37204800);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.RBPointRAMB = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.RBPointRAMB, 0, chipICSpecialGlitchDataBase.RBPointRAMB.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37204C00);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.RBPointICReg = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.RBPointICReg, 0, chipICSpecialGlitchDataBase.RBPointICReg.Length);
                    }

                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x37205000);
                    if (sbStandardATag1 != null && sbStandardATag1.Data != null && sbStandardATag1.Data.Length >= 1024)
                    {
                        chipICSpecialGlitchDataBase.RBPointParamReg = new byte[1024];
                        Array.Copy(sbStandardATag1.Data, 0, chipICSpecialGlitchDataBase.RBPointParamReg, 0, chipICSpecialGlitchDataBase.RBPointParamReg.Length);
                    }
                    }
                }

                // Bytes 128-159 of the 0x28000000 entry go into GroupSwapInfo[32..63], so
                // GroupSwapInfo must already hold at least 64 bytes.
                if (scanProp.Is64DataGroup)
                {
                    sbStandardATag1 = _registerAddrs.Find(c => c.ScanboardAddr == 0x28000000);
                    if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                    {
                        res = ReadResult.ParmError;
                    }
                    else
                    {
                        Array.Copy(sbStandardATag1.Data, 128, scanProp.GroupSwapInfo, 32, 32);
                    }
                }

                // Both the constructor flag and a GammaValue of 0xFF or 0xFE are needed.
                if (_isSupportTBSGamma && (scanProp.GammaValue == 0xFF || scanProp.GammaValue == 0xFE))
                {
                    // The entry is found by type, because TBSGammaCalculateLenth may have changed
                    // its address.
                    sbStandardATag1 = _registerAddrs.Find(c => c.VariableTypeInfo == VariableType.TBSCustomGamma);
                    if (sbStandardATag1 == null || sbStandardATag1.Data == null)
                    {
                        res = ReadResult.ParmError;
                    }
                    else
                    {
                        // The table size comes from the entry's Length, not from Data.Length: 3072
                        // for DVI, and 12288 for HDMI or when no source matched.
                        scanProp.NewGammaTable = new byte[sbStandardATag1.Length];
                        Array.Copy(sbStandardATag1.Data, 0, scanProp.NewGammaTable, 0, scanProp.NewGammaTable.Length);
                    }
                }

                // This line is reached even when res holds an error from the sections above.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as an index error on a short block, is logged and reported
                // as ReadFailed with false.
                SystemLogCtrl.Error(string.Format("解析接收卡数据异常，ex：{0}", ex));
                res = ReadResult.ReadFailed;
                return false;
            }
        }

        /// <summary>
        /// Gets the bin list data.
        /// 将内部待发送的数据集合返回
        /// </summary>
        public List<RegisterFormatInfo> GetBinListData()
        {
            // This changes the shared list before returning it. The extra write steps are added on
            // every call, and the 0x02000200 entry is removed.
            AdditionalRegisterAddr();
            // The list itself is returned, not a copy, so later changes by the caller or by the
            // Update methods are visible on both sides.
            return _registerAddrs;
        }

        /// <summary>
        /// 点表更新
        /// </summary>
        public void UpdatePointTable(byte[] pointTable)
        {
            // This replaces the 0x04000000 entry's Data and sets Length to match; a 4096-byte
            // table gives Length 4096. pointTable must not be null.
            var item = _registerAddrs.Find(p => p.ScanboardAddr == 0x04000000);
            if (item != null)
            {
                item.Data = pointTable;
                item.Length = pointTable.Length;
            }
        }

        /// <summary>
        /// 点表长度超过512时, 是否需要发XML点表(Sender是否支持)
        /// </summary>
        /// <returns></returns>
        public bool GetIsSendXML()
        {
            // The flag is true after a tolerated read failure in ReadFormatPainterData, or after a
            // failed LS-parameter read in GetScanBoardPropertyByData.
            return this._isSendXML;
        }

        /// <summary>
        /// Rebuilds the 0x28000000 entry as one 256-byte block: pointTable at offset 0, and
        /// groupSwapInfo from index 32 onward at offset 128. This is the layout
        /// GetScanBoardPropertyByData reads back into GroupSwapInfo. Nothing happens when the entry
        /// is missing.
        /// </summary>
        public void UpdateIrRegularDataGroupOutputInfo(byte[] pointTable, byte[] groupSwapInfo)
        {
            var item = _registerAddrs.Find(p => p.ScanboardAddr == 0x28000000);
            if (item != null)
            {
                byte[] ary = new byte[256];
                // pointTable must not exceed 256 bytes, or Array.Copy throws. Any of its bytes
                // past offset 128 are overwritten when swap info is copied in.
                Array.Copy(pointTable, 0, ary, 0, pointTable.Length);

                // Only a swap array longer than 32 bytes contributes; for example, 64 bytes put 32
                // bytes at offsets 128-159. It must not exceed 160 bytes to fit.
                if (groupSwapInfo != null && groupSwapInfo.Length > 32)
                {
                    Array.Copy(groupSwapInfo, 32, ary, 128, groupSwapInfo.Length - 32);
                }

                item.Data = ary;
                // Length is always 256, however much data was actually copied in.
                item.Length = 256;
            }
        }
    }
}

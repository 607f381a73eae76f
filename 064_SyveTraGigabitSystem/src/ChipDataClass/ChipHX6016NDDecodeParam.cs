/*
 * Holds the single register byte of the HX6016ND decode chip and moves it between the parameter
 * object, a scan-board byte image, a register write command and the decode RAM table. Registor is
 * the only stored state. ShadowEliminationLevel is a view of it offset by 7, and CopyTo, Clone and
 * GetDecodeRamTable all go through that view. ToArray and FromArray write and read the byte at
 * offset 398, and GetDecodeParamSendList wraps it in one write to address 0x200/0x18e.
 * GetDecodeRamTable builds the table from the level and the base class tables.
 */
using SyveTra.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// HX6016ND译码芯片参数类
    /// </summary>
    [Export(typeof(DecodeChipParamBase))]
    [Serializable]
    public class ChipHX6016NDDecodeParam : DecodeChipParamBase
    {
        /// <summary>
        /// 译码芯片类型
        /// </summary>
        public override DecodeType DecodeChipType { get => DecodeType.DECODE_TYPE_HX6016ND; }

        /// <summary>
        /// 是否是新译码类型
        /// </summary>
        public override bool IsNewDecodeType { get => true; }

        /// <summary>
        /// 消影电位等级
        /// </summary>
        public byte ShadowEliminationLevel
        {
            get
            {
                // The range 7..0 spans the whole byte, so level is Registor itself.
                byte level = ByteOperation.GetBitsValue(Registor, bitHightIndex: 7, bitLowIndex: 0);

                // Raw values below 8 read as level 1, so the getter never returns 0; for example
                // Registor 3 gives 8 - 7 = 1, and the default 0x0f gives 15 - 7 = 8.
                if (level < 8)
                {
                    level = 8;
                }

                return (byte)(level - 7);
            }

            set
            {
                // Stores level + 7, the inverse of the getter for levels 1 and up: level 1 gives 8
                // and level 16 gives 23. The cast to byte wraps for levels above 248.
                Registor = ByteOperation.SetBitsValue(Registor, bitHightIndex: 7, bitLowIndex: 0, newValue: (byte)(value + 7));
            }
        }

        /// <summary>
        /// Defaults to 0x0f, the same value SetDecodeChipDefaultParam restores, which reads as
        /// level 8.
        /// </summary>
        public byte Registor { get; set; } = 0x0f;

        /// <summary>
        /// 拷贝属性值
        /// </summary>
        /// <param name="obj">目标译码芯片对象</param>
        /// <returns>成功则返回true，失败则返回false</returns>
        public override bool CopyTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is ChipHX6016NDDecodeParam))
            {
                return false;
            }

            ChipHX6016NDDecodeParam desObj = (ChipHX6016NDDecodeParam)obj;

            // Copies through the level view rather than the raw byte, so a source Registor below 8
            // arrives as 8 in the target; for example 3 becomes 8.
            desObj.ShadowEliminationLevel = this.ShadowEliminationLevel;
            return true;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆成功则返回克隆后的对象，失败则返回空对象</returns>
        public override object Clone()
        {
            ChipHX6016NDDecodeParam desObj = new ChipHX6016NDDecodeParam();

            // CopyTo fails only for null or a different type, so for this fresh object of the same
            // type Clone returns the copy.
            if (CopyTo(desObj))
            {
                return desObj;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 设置解码芯片参数为默认值
        /// </summary>
        public override void SetDecodeChipDefaultParam()
        {
            this.Registor = 0x0f;
        }

        /// <summary>
        /// 将属性值镜像到字节数组
        /// </summary>
        /// <param name="scanProperty">接收卡属性值</param>
        /// <param name="data">返回数据的字节数组</param>
        /// <returns>成功返回true</returns>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // Accepts arrays of 400 bytes or more; only index 398 is written and every other byte
            // is left as it was.
            if (data == null || data.Length <= 399)
            {
                return false;
            }
            data[398] = this.Registor;

            return true;
        }

        /// <summary>
        /// 从字节数组填充属性值
        /// </summary>
        /// <param name="data">数据字节数组</param>
        /// <param name="scanProperty">接收卡属性值</param>
        /// <returns>成功则返回true</returns>
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            // Needs at least 512 bytes, a longer length than ToArray checks, before reading the
            // register back from index 398.
            if (data == null || data.Length < 512)
            {
                return false;
            }
            else
            {
                Registor = data[398];
            }

            return true;
        }

        /// <summary>
        /// 获取需要下发的解码寄存器和内部参数
        /// </summary>
        /// <returns>解码发送信息列表</returns>
        public override List<ScanParamRegisterSendCmd> GetDecodeParamSendList()
        {
            List<ScanParamRegisterSendCmd> SendCommandList = new List<ScanParamRegisterSendCmd>();
            ScanParamRegisterSendCmd cmd;

            // One command with no delay carries the raw Registor; the control's direct send uses
            // the same address packed as 0x0200018e.
            cmd = new ScanParamRegisterSendCmd()
            {
                Address = new RegisterAddress() { HightAddress = 0x200, LowAddress = 0x18e },
                DelayTimeMilllSecond = 0,
                ScanParamDataBytes = new byte[] { this.Registor }
            };
            SendCommandList.Add(cmd);

            return SendCommandList;
        }

        /// <summary>
        /// 获取解码表字节数组列表
        /// </summary>
        /// <param name="scanBoard">接收卡属性集</param>
        /// <returns>解码表字节数组列表</returns>
        public override byte[] GetDecodeRamTable(ScanBoardProperty scanBoard)
        {
            byte[] ldData = null;
            scanBoard.StandardLedModuleProp.DecType = DecodeType.DECODE_TYPE_HX6016ND;

            // The base calls run first so that tables A and B are filled before they are measured
            // and merged below; their return values are not used.
            base.GetDecodeRamTable(scanBoard);
            base.UpdateDecodeRamTable(scanBoard);

            scanBoard.DecodeParamCBB.TimingConfigMode = 1;
            scanBoard.DecodeParamCBB.DecodeParallel = 1;

            string program_string = "000015108";
            // Recovers the raw register value for levels 1 and up (level 8 gives 15) and passes
            // one less than it in the single tuple.
            var level = (byte)(ShadowEliminationLevel + 7);

            var shiftBitsList = new List<Tuple<int, int, int>>
            {
                Tuple.Create(6, 5, level -1)
            };
            var result = DecodeChipParamBase.ProcessArray(program_string.ToCharArray(), shiftBitsList);

            scanBoard.DecodeParamCBB.DecodeRamTableC = result.Clone() as char[];
            // Base addresses are rounded up to an even length: a result of 9 chars gives 10, and
            // adding a 4-char table A gives 13, stored as 14.
            scanBoard.DecodeParamCBB.ScanSwitchBaseAddr = (uint)((result.Length % 2 == 0)? result.Length : (result.Length + 1));

            // A null table A counts as length 0.
            var decodeTableALenth = scanBoard.DecodeParamCBB.DecodeRamTableA == null ? 0 : scanBoard.DecodeParamCBB.DecodeRamTableA.Length;
            scanBoard.DecodeParamCBB.FirstScanSwitchBaseAddr = (uint)(((result.Length + decodeTableALenth) % 2 == 0)
                                                                       ? result.Length + decodeTableALenth
                                                                       : result.Length + decodeTableALenth + 1);

            // ldData starts null and is filled through the ref parameter from result and tables A
            // and B.
            DecodeChipParamBase.CopyArrayMerge(result, scanBoard.DecodeParamCBB.DecodeRamTableA, scanBoard.DecodeParamCBB.DecodeRamTableB, ref ldData);

            return ldData;
        }
    }
}

/*
 * Holds the single blanking-voltage setting for this decode chip type and converts it to and from
 * the forms the rest of the system uses. It is read from or written to a 512-byte scan-parameter
 * block at index 398, and sent as one register command. It also expands the voltage into the
 * chip's RAM table. GetDecodeRamTable calls UpdateCabaplity, which writes the voltage's low four
 * bits into a base table, and then merges the result with scan-board tables A and B into a
 * 1024-byte image. It also writes fixed timing and loop values into the board's DecodeParamCBB as
 * it goes.
 */
using SyveTra.GigabitSystem.Common;
using System.Collections.Generic;
using System;
using System.ComponentModel.Composition;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Serializable]
    [Export(typeof(DecodeChipParamBase))]
    public class ChipLS9716NDCommonDecodeParam : DecodeChipParamBase
    {
        /// <summary>
        /// LS9716采集芯片新的解码芯片类型
        /// </summary>
        public override DecodeType DecodeChipType
        {
            get
            {
                // Same value the UI control assigns to its DecodeType in its constructor, which
                // ties this parameter class to that control.
                return DecodeType.ChipLS9716NDCommonT300;
            }
        }
        /// <summary>
        /// LS9716采集芯片是新的解码器
        /// </summary>
        public override bool IsNewDecodeType
        {
            get
            {
                return true;
            }
        }
        private byte _shadowEliminationVoltage;
        /// <summary>
        /// 消隐电压
        /// </summary>
        public byte ShadowEliminationVoltage
        {
            get { return _shadowEliminationVoltage; }
            set
            {
                _shadowEliminationVoltage = value;
                // Raised on every assignment, even when the value is unchanged, so
                // SetDecodeChipDefaultParam and FromArray also notify.
                NotifyPropertyChanged("ShadowEliminationVoltage");
            }
        }

        /// <summary>
        /// 复制参数
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool CopyTo(object obj)
        {
            // A null or differently typed target fails the is test, so false is returned and
            // nothing is written.
            if (!(obj is ChipLS9716NDCommonDecodeParam))
            {
                return false;
            }
            ChipLS9716NDCommonDecodeParam objCompany = (ChipLS9716NDCommonDecodeParam)obj;
            // Only the voltage is copied, because it is the only value this class adds.
            objCompany.ShadowEliminationVoltage = this.ShadowEliminationVoltage;
            return true;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override Object Clone()
        {
            // Clone is a fresh instance filled through CopyTo, so the copy and the original never
            // share state through this class.
            ChipLS9716NDCommonDecodeParam objCompany = new ChipLS9716NDCommonDecodeParam();
            if (!CopyTo(objCompany))
            {
                return null;
            }
            return objCompany;
        }
        /// <summary>
        /// 解码芯片默认参数
        /// </summary>
        public override void SetDecodeChipDefaultParam()
        {
            ShadowEliminationVoltage = 0x0c;
        }
        /// <summary>
        /// 将解码芯片的参数数据转化成数组
        /// </summary>
        /// <param name="data">扫描参数数据，已经分配长度</param>
        /// <returns></returns>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // Both ToArray and FromArray need a block of at least 512 bytes. A shorter or null
            // array is rejected before index 398 is touched.
            if (null == data || data.Length < 512)
            {
                return false;
            }
            #region 旧扫描板解码芯片参数转化数组
            data[398] = ShadowEliminationVoltage;
            #endregion
            return true;
        }
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            if (null == data || data.Length < 512)
            {
                return false;
            }
            #region 旧扫描板数组转化解码芯片参数
            // Reads the same index ToArray writes, so a ToArray followed by FromArray restores the
            // voltage.
            ShadowEliminationVoltage = data[398];
            #endregion
            return true;
        }

        /// <summary>
        /// 获取解码芯片配置参数列表
        /// </summary>
        /// <returns></returns>
        public override List<ScanParamRegisterSendCmd> GetDecodeParamSendList()
        {
            List<ScanParamRegisterSendCmd> list = new List<ScanParamRegisterSendCmd>();

            ScanParamRegisterSendCmd cmd;

            // The one command targets high address 0x200, low 0x18E, with no delay. The UI sends
            // the same byte to 0x0200018E, which combines these two parts.
            cmd = new ScanParamRegisterSendCmd
            {
                Address = new RegisterAddress { HightAddress = 0x200, LowAddress = 0x18E },
                DelayTimeMilllSecond = 0,
                ScanParamDataBytes = new byte[] { ShadowEliminationVoltage }
            };
            list.Add(cmd);

            return list;
        }

        /// <summary>
        /// 获取解码等级RAM表
        /// </summary>
        /// <param name="scanBoard"></param>
        /// <returns></returns>
        public override byte[] GetDecodeRamTable(ScanBoardProperty scanBoard)
        {
            // Output size is fixed at 1024 entries, whatever the sizes of tables A, B and C.
            byte[] arrayLast = new byte[1024];
            // The base result is discarded, and only the base call's side effects remain.
            base.GetDecodeRamTable(scanBoard);
            //通过配置参数更新对应的 RAM数组
            UpdateCabaplity();
            //TimingCfg寄存器
            scanBoard.DecodeParamCBB.TimingComEn = true;            //0x1
            // These fixed register values overwrite whatever the caller's DecodeParamCBB held, so
            // this call changes scanBoard in place.
            scanBoard.DecodeParamCBB.ABCDCode = 0x87;               //0x10
            scanBoard.DecodeParamCBB.TimingConfigMode = 3;          //0x200 0x2 消影间隔模式 0:消隐,1:无效,2:消影,3:新模式消影
            scanBoard.DecodeParamCBB.TimingTableMultiple = 10;      //0x200 0xf0 时序扩展倍数
            //解码流程寄存器
            scanBoard.DecodeParamCBB.LoopStart0 = 0xe1;             //0x202 0x1ff 
            scanBoard.DecodeParamCBB.LoopEnd0 = 0xa2;               //0x204 0x1ff
            scanBoard.DecodeParamCBB.LoopNum0 = 0x01;               //0x205 0xff
            scanBoard.DecodeParamCBB.DecodeParallel = 0;            //0x205 0x100
            scanBoard.DecodeParamCBB.LoopStart1 = 0x101;            //0x203 0x1ff
            scanBoard.DecodeParamCBB.LoopEnd1 = 0x00;               //0x205 0x1ff //最后一个级联值    
            scanBoard.DecodeParamCBB.LoopNum1 = 16;                 //0x205 0xffff0000 每级循环次数
            scanBoard.DecodeParamCBB.LoopStart2 = 0x00;             //0x206 0x1ff
            scanBoard.DecodeParamCBB.LoopEnd2 = 0x00;               //0x208 0x1ff
            scanBoard.DecodeParamCBB.LoopNum2 = 0x00;               //0x209 0xff
            scanBoard.DecodeParamCBB.LoopStart3 = 0x00;             //0x20a 0x1ff
            scanBoard.DecodeParamCBB.LoopEnd3 = 0x00;               //0x20c 0x1ff
            scanBoard.DecodeParamCBB.LoopNum3 = 0x00;               //0x20d 0xff
            scanBoard.DecodeParamCBB.LoopStart4 = 0x00;             //0x20e 0x1ff
            scanBoard.DecodeParamCBB.LoopEnd4 = 0x00;               //0x210 0x1ff
            scanBoard.DecodeParamCBB.LoopNum4 = 0x00;               //0x211 0xff

            List<Tuple<Int32, Int32, Int32>> list = new List<Tuple<int, int, int>>()
            {
                new Tuple<Int32,Int32,Int32>(0,0,0)
            };
            #region A Table
            //每组ShiftOutClk计数， 每计数器的初始计数值
            char[] arrayA = DecodeChipParamBase.ProcessArray(ramTable.ToCharArray(), list);
            // Stored as a copy, so later changes to arrayA do not reach DecodeRamTableC.
            scanBoard.DecodeParamCBB.DecodeRamTableC = (char[])arrayA.Clone();
            //得到扫描偏移地址
            scanBoard.DecodeParamCBB.ScanSwitchBaseAddr = (UInt32)((arrayA.Length % 2 == 0) ? (arrayA.Length) : (arrayA.Length + 1));

            Int32 offsetB = scanBoard.DecodeParamCBB.DecodeRamTableA == null ? 0 : scanBoard.DecodeParamCBB.DecodeRamTableA.Length;

            // Same even rounding, applied after table A's length is added, where a null table A
            // counts as 0. For example, 261 + 100 = 361 is stored as 362.
            scanBoard.DecodeParamCBB.FirstScanSwitchBaseAddr = (UInt32)(((arrayA.Length + offsetB) % 2 == 0) ? (arrayA.Length + offsetB) : (arrayA.Length + offsetB + 1));
            #endregion
            CopyArrayMerge(arrayA, scanBoard.DecodeParamCBB.DecodeRamTableA, scanBoard.DecodeParamCBB.DecodeRamTableB, ref arrayLast);
            return arrayLast;

        }
        /// <summary>
        /// 更新解码芯片能力
        /// </summary>
        private void UpdateCabaplity()
        {
            // Only bits 0 to 3 of the voltage are used below, so any value above 15 loses its
            // upper bits. The UI limits input to 5–15.
            int n = ShadowEliminationVoltage;
            byte[] decodeBaseAry ={
                    0x00, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, //基础
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x03, 0x03, 0x01, 0x01, 0x03, 0x03, 0x03, 0x03, 0x03, 0x03, 0x01, 0x01, 0x01,
                    0x01, 0x00, 0x00, 0x08
            };
            // Each tuple names a position in decodeBaseAry, a width of 1 and one voltage bit. Bit
            // 0 goes to positions 42–44 and 58–60, bit 1 to 74–76 and 90–92, bit 2 to 106–108 and
            // 122–124, and bit 3 to 138–140 and 154–156. With the default 0x0c (binary 1100), bits
            // 0 and 1 give 0 and bits 2 and 3 give 1.
            List<Tuple<Int32, Int32, Int32>> shadowEliminationVoltageList = new List<Tuple<int, int, int>>()
            {
                 new Tuple<Int32,Int32,Int32>(42,1,n&0x01),new Tuple<Int32,Int32,Int32>(43,1,n&0x01),new Tuple<Int32,Int32,Int32>(44,1,n&0x01),
                 new Tuple<Int32,Int32,Int32>(58,1,n&0x01),new Tuple<Int32,Int32,Int32>(59,1,n&0x01),new Tuple<Int32,Int32,Int32>(60,1,n&0x01),

                 new Tuple<Int32,Int32,Int32>(74,1,(n&0x02)>>1),new Tuple<Int32,Int32,Int32>(75,1,(n&0x02)>>1),new Tuple<Int32,Int32,Int32>(76,1,(n&0x02)>>1),
                 new Tuple<Int32,Int32,Int32>(90,1,(n&0x02)>>1),new Tuple<Int32,Int32,Int32>(91,1,(n&0x02)>>1),new Tuple<Int32,Int32,Int32>(92,1,(n&0x02)>>1),

                 new Tuple<Int32,Int32,Int32>(106,1,(n&0x04)>>2),new Tuple<Int32,Int32,Int32>(107,1, (n&0x04)>>2),new Tuple<Int32,Int32,Int32>(108,1,(n&0x04)>>2),
                 new Tuple<Int32,Int32,Int32>(122,1,(n&0x04)>>2),new Tuple<Int32,Int32,Int32>(123,1, (n&0x04)>>2),new Tuple<Int32,Int32,Int32>(124,1,(n&0x04)>>2),

                 new Tuple<Int32,Int32,Int32>(138,1,(n&0x08)>>3),new Tuple<Int32,Int32,Int32>(139,1, (n&0x08)>>3),new Tuple<Int32,Int32,Int32>(140,1,(n&0x08)>>3),
                 new Tuple<Int32,Int32,Int32>(154,1,(n&0x08)>>3),new Tuple<Int32,Int32,Int32>(155,1, (n&0x08)>>3),new Tuple<Int32,Int32,Int32>(156,1,(n&0x08)>>3),
            };
            // Replaces the field on every call, so the initial string is only used if
            // GetDecodeRamTable's path is bypassed.
            ramTable = DecodeChipParamBase.DecodeScanboardData(decodeBaseAry, shadowEliminationVoltageList);
        }
        //自定义A表能力
        private string ramTable = "00033111111111111003311111111111100331133311111110033113331111111003311333111111100331133311111110033113331111111003311333111111100331133311111110033113331111111003311333111111100331133311111110033113333331111003311333333111100331133311111110033113331111111008";
    }
}

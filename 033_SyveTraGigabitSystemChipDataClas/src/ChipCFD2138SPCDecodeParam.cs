/*
 * Holds the three register bytes of the CFD2138SPC decoder chip and exposes their bit fields as
 * properties. Changing the blanking bits through BlankVoltage, BlankMoudle, FromArray or
 * SetDecodeChipDefaultParam rebuilds the private ramTable through UpdateCabaplity.
 * GetDecodeRamTable later expands that table for the scan board and merges it with the board's A
 * and B tables. The bytes travel three ways: into a parameter array at offsets 398, 96 and 217,
 * back out of one, and as three one-byte register writes whose low addresses are those same
 * offsets.
 */
namespace SyveTra.GigabitSystem.ChipDataClass
{
    #region Using Directives

    using System.ComponentModel.Composition;
    using System.Collections.Generic;
    using Common;
    using System;
    #endregion Using Directives

    /// <summary>
    /// CFD2138SPC解码类的处理
    /// </summary>
    [Export(typeof(DecodeChipParamBase))]
    [Serializable]
    public class ChipCFD2138SPCDecodeParam : DecodeChipParamBase
    {
        #region Fields
        /// <summary>
        /// Starting decode table, used by GetDecodeRamTable until BlankVoltage or BlankMoudle is
        /// set, the defaults are loaded or FromArray runs, after which UpdateCabaplity replaces it.
        /// </summary>
        private string ramTable = "020202020202020202020202020202020232024601208";
        #endregion Fields
        #region Constructors

        #endregion Constructors

        #region Properties
        /// <summary>
        /// 获取解码类型
        /// </summary>
        public override DecodeType DecodeChipType
        {
            get { return DecodeType.CFD2138SPC; }
        }

        /// <summary>
        /// 新型解码标记(处理缓存表)
        /// </summary>
        public override bool IsNewDecodeType
        {
            get { return true; }
        }
        /// <summary>
        /// 参数以字节为单位
        /// </summary>
        public Byte RegByteOne { get; set; }
        /// <summary>
        /// 参数以字节为单位
        /// </summary>
        public Byte RegByteTwo { get; set; }
        /// <summary>
        /// 参数以字节为单位
        /// </summary>
        public Byte RegByteThree { get; set; }

        /// <summary>
        /// CTRL_REG1寄存器值[2:0]:BlankVoltage  [3]:BlankMoudle
        /// </summary>
        public Byte BlankVoltage
        {
            get
            {
                // Bits 2..0 of RegByteOne give a value from 0 to 7.
                return ByteOperation.GetBitsValue(RegByteOne, 2, 0); ;
            }
            set
            {
                RegByteOne = ByteOperation.SetBitsValue(RegByteOne, 2, 0, value);
                // The setter rebuilds ramTable, so the decode table always follows the current
                // blanking voltage.
                UpdateCabaplity();
            }
        }
        public Byte BlankMoudle
        {
            get
            {
                // Bit 3 alone, so the result is 0 or 1.
                return ByteOperation.GetBitsValue(RegByteOne, 3, 3); ;
            }
            set
            {
                RegByteOne = ByteOperation.SetBitsValue(RegByteOne, 3, 3, value);
                UpdateCabaplity();
            }
        }
        public Boolean RepeatDecodingEnable
        {
            // Only the pattern 0x05 in the high nibble counts as enabled, so any other nibble read
            // from hardware reads as false.
            get { return ByteOperation.GetBitsValue(RegByteTwo, 7, 4) == 0X05; }
            // Turning the flag off writes 0 to the nibble rather than clearing just the bits of
            // 0x05.
            set { RegByteTwo = ByteOperation.SetBitsValue(RegByteTwo, 7, 4, (Byte)(value?0X05: 0X00)); }
        }
        public Byte DiscountOfLightBoard
        {
            // The nibble holds the count minus one, so stored 0..15 reads as 1..16.
            get { return (byte)(ByteOperation.GetBitsValue(RegByteTwo, 3, 0) + 1); }
            set { RegByteTwo = ByteOperation.SetBitsValue(RegByteTwo, 3, 0, (Byte)(value - 1)); }
        }
        public Byte NumOfICsInSeries
        {
            // Same minus-one encoding as DiscountOfLightBoard, so the default RegByteThree of 0x03
            // reads as 4 ICs.
            get { return (byte)(ByteOperation.GetBitsValue(RegByteThree, 3, 0) + 1); }
            set { RegByteThree = ByteOperation.SetBitsValue(RegByteThree, 3, 0, (Byte)(value - 1)); }
        }

        #endregion Properties
        /// <summary>
        /// 按字节依次复制对象属性
        /// </summary>
        /// <param name="obj">目的对象</param>
        public override Boolean CopyTo(Object obj)
        {
            // Returns false for null or any other type, and the target is left unchanged.
            if (obj == null) return false;
            if (!(obj is ChipCFD2138SPCDecodeParam)) return false;
            ChipCFD2138SPCDecodeParam param = (ChipCFD2138SPCDecodeParam)obj;
            // Copies through the properties instead of the raw bytes, so the target's BlankVoltage
            // and BlankMoudle setters rebuild its ramTable.
            param.BlankVoltage = this.BlankVoltage;
            param.BlankMoudle = this.BlankMoudle;
            param.RepeatDecodingEnable = this.RepeatDecodingEnable;
            param.DiscountOfLightBoard = this.DiscountOfLightBoard;
            param.NumOfICsInSeries = this.NumOfICsInSeries;
            return true;
        }

        public override Object Clone()
        {
            // The copy is built through CopyTo, so it gets its own ramTable rebuilt from the
            // copied blanking bits.
            ChipCFD2138SPCDecodeParam param = new ChipCFD2138SPCDecodeParam();
            if (CopyTo(param))
                return param;
            return null;
        }
  
        /// <summary>
        /// 解码芯片默认值
        /// </summary>
        public override void SetDecodeChipDefaultParam()
        {
            // Defaults are voltage 0, module bit 0, repeat decoding off, a discount of 1 and 4 ICs
            // in series.
            RegByteOne = 0X00;
            RegByteTwo = 0X00;
            RegByteThree = 0X03;
            // The bytes are set directly, not through the setters, so the table has to be rebuilt
            // here.
            UpdateCabaplity();
        }

        /// <summary>
        /// 将解码芯片参数改写入数组
        /// </summary>
        /// <param name="scanProperty">标志箱信息</param>
        /// <param name="data">写入解码芯片寄存器信息</param>
        /// <returns>成功返回true,不成功返回false</returns>
        public override Boolean ToArray(ScanBoardProperty scanProperty, ref Byte[] data)
        {
            // The array needs at least 400 bytes, which covers the highest offset written, 398.
            if (data == null || data.Length <= 399)
                return false;
            // These offsets match the register low addresses in GetDecodeParamSendList: 0x18E is
            // 398, 0x60 is 96 and 0xD9 is 217.
            data[398] = RegByteOne;
            data[96] = RegByteTwo;
            data[217] = RegByteThree;
            return true;
        }

        /// <summary>
        /// 将数据赋值到解码芯片寄存器参数项
        /// </summary>
        /// <param name="data">解码芯片寄存器参数项</param>
        /// <param name="scanProperty">标志箱信息</param>
        /// <returns>成功返回true,不成功返回false</returns>
        public override Boolean FromArray(Byte[] data, ref ScanBoardProperty scanProperty)
        {
            // Reading requires a full 512-byte block, so it is stricter than ToArray.
            if (data == null || data.Length < 512)
                return false;
            RegByteOne = data[398];
            RegByteTwo = data[96];
            RegByteThree = data[217];
            // The fields are assigned directly, so ramTable has to be rebuilt here to match the
            // loaded blanking bits.
            UpdateCabaplity();
            return true;
        }

        public override List<ScanParamRegisterSendCmd> GetDecodeParamSendList()
        {
            // Builds one single-byte write per register with no delay, all under high address
            // 0x200, in the order RegByteOne, RegByteTwo, RegByteThree.
            List<ScanParamRegisterSendCmd> sendData = new List<ScanParamRegisterSendCmd>();
            ScanParamRegisterSendCmd scanParaBoardPackageStartVec2CmdOne = new ScanParamRegisterSendCmd()
            {
                Address = new RegisterAddress() { HightAddress = 0X200, LowAddress = 0X0000018E },
                DelayTimeMilllSecond = 0,
                ScanParamDataBytes = new Byte[]
                {
                    RegByteOne
                }
            };
            ScanParamRegisterSendCmd scanParaBoardPackageStartVec2CmdTwo = new ScanParamRegisterSendCmd()
            {
                Address = new RegisterAddress() { HightAddress = 0X200, LowAddress = 0X00000060},
                DelayTimeMilllSecond = 0,
                ScanParamDataBytes = new Byte[]
               { 
                    RegByteTwo
               }
            };
            ScanParamRegisterSendCmd scanParaBoardPackageStartVec2CmdThree = new ScanParamRegisterSendCmd()
            {
                Address = new RegisterAddress() { HightAddress = 0X200, LowAddress = 0X000000D9},
                DelayTimeMilllSecond = 0,
                ScanParamDataBytes = new Byte[]
               { 
                    RegByteThree
               }
            };
            sendData.Add(scanParaBoardPackageStartVec2CmdOne);
            sendData.Add(scanParaBoardPackageStartVec2CmdTwo);
            sendData.Add(scanParaBoardPackageStartVec2CmdThree);
            return sendData;
        }

        #region 私有函数
        private void UpdateCabaplity()
        {
            // The properties are read once, so each tuple below uses the same snapshot.
            Byte blankMoudle = BlankMoudle;
            Byte v = BlankVoltage;
            // The 45-entry base pattern is a new local array on every call, so the result depends
            // only on BlankMoudle and BlankVoltage.
            Byte[] scanboardArray = { 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00,
                                      0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02, 0x00, 0x02,
                                      0x00, 0x02, 0x00, 0x02, 0x03, 0x02, 0x00, 0x02, 0x04, 0x06, 0x00, 0x01, 0x02, 0x00, 0x08};
            // Two identical groups, at entries 10–17 and 26–33, each receive the module bit and
            // then voltage bits 2, 1 and 0, each value twice; for example BlankMoudle 1 and
            // BlankVoltage 5 (binary 101) give 1,1,1,1,0,0,1,1.
            List<Tuple<Int32, Int32, Int32>> bitData = new List<Tuple<Int32, Int32, Int32>>()
            {
                Tuple.Create(10, 2, blankMoudle&0x01),
                Tuple.Create(11, 2, blankMoudle& 0x01),
                Tuple.Create(12, 2, (v>>2)& 0x01),
                Tuple.Create(13, 2, (v>>2)& 0x01),
                Tuple.Create(14, 2, (v>>1)& 0x01),
                Tuple.Create(15, 2, (v>>1)& 0x01),
                Tuple.Create(16, 2, v& 0x01),
                Tuple.Create(17, 2, v& 0x01),

                Tuple.Create(26, 2, blankMoudle&0x01),
                Tuple.Create(27, 2, blankMoudle&0x01),
                Tuple.Create(28, 2, (v>>2)& 0x01),
                Tuple.Create(29, 2, (v>>2)& 0x01),
                Tuple.Create(30, 2, (v>>1)& 0x01),
                Tuple.Create(31, 2, (v>>1)& 0x01),
                Tuple.Create(32, 2, v& 0x01),
                Tuple.Create(33, 2, v& 0x01),
            };
            // The patched result replaces the starting table in the field.
            ramTable = DecodeScanboardData(scanboardArray, bitData);
        }
        public override Byte[] GetDecodeRamTable(ScanBoardProperty scanBoard)
        {
            Byte[] calTable = null;
            // The decode type and the base table updates are set before the timing fields below.
            scanBoard.StandardLedModuleProp.DecType = DecodeType.CFD2138SPC;
            base.GetDecodeRamTable(scanBoard);
            base.UpdateDecodeRamTable(scanBoard);
            scanBoard.DecodeParamCBB.TimingConfigMode = 0X01;
            scanBoard.DecodeParamCBB.DecodeParallel = 0X00;
            // With repeat decoding enabled the configured count is used; otherwise it is the scan
            // type divided by 16 with integer division, so a scan type of 32 gives 2.
            Int32 numOfICsInSeries = RepeatDecodingEnable ? NumOfICsInSeries :Convert.ToInt32(scanBoard.StandardLedModuleProp.ScanType)/16;
            // A count of 1 gives the rule (1,18,1); otherwise the rule is (17,2,n−2). The second
            // rule uses n×16−2, so 4 ICs give (17,2,2) and (37,36,62).
            List<Tuple<int,int,int>> processRules = new List<Tuple<int,int,int>>()
           {
               numOfICsInSeries == 1 ? Tuple.Create(1,18,1):Tuple.Create(17,2,numOfICsInSeries - 2), 
               Tuple.Create(37,36,numOfICsInSeries*16-2)
           };
            Char[] ramTableC = ramTable.ToCharArray();
            ramTableC = ProcessArray(ramTableC, processRules);
            // The board keeps a clone, so it does not share an array with the one passed to
            // CopyArrayMerge.
            scanBoard.DecodeParamCBB.DecodeRamTableC = (Char[])ramTableC.Clone();
            // The length is rounded up to an even number, so 45 entries give 46.
            scanBoard.DecodeParamCBB.ScanSwitchBaseAddr = (UInt32)(ramTableC.Length % 2 == 0 ? ramTableC.Length : ramTableC.Length + 1);
            var Len = scanBoard.DecodeParamCBB.DecodeRamTableA == null ? 0 : scanBoard.DecodeParamCBB.DecodeRamTableA.Length;
            // The same rounding is applied to the combined C and A lengths, and a missing A table
            // counts as 0.
            scanBoard.DecodeParamCBB.FirstScanSwitchBaseAddr = (UInt32)((ramTableC.Length + Len) % 2 == 0 ? ramTableC.Length + Len : ramTableC.Length + Len + 1);
            // calTable starts as null and is filled by the merge; this method returns whatever the
            // merge leaves in it.
            CopyArrayMerge(ramTableC, scanBoard.DecodeParamCBB.DecodeRamTableA, scanBoard.DecodeParamCBB.DecodeRamTableB, ref calTable);
            return calTable;
        }
        #endregion 私有函数
    }
}

/*
 * Holds one decode chip's settings as two register bytes, Registor and RegistorHigh, with
 * properties that read and write bit fields inside them. Every bit property setter rewrites its
 * field and then calls UpdateCabaplity, which rebuilds the ramTable digit string by patching
 * register bits into a fixed 54-entry base table. ToArray and FromArray move the two bytes to and
 * from offsets 398 and 399 of a scan board buffer, and GetDecodeParamSendList sends only the low
 * byte. GetDecodeRamTable adjusts ramTable for the number of decoder ICs, sets table addresses on
 * the scan board's DecodeParamCBB, and merges tables C, A and B into the returned bytes.
 */
using SyveTra.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// MEF exports the class under DecodeChipParamBase, so it is discovered alongside the other
    /// decode chip parameter types.
    /// </summary>
    [Export(typeof(DecodeChipParamBase))]
    [Serializable]
    public class ChipMBS7986DecodeParam : DecodeChipParamBase
    {

        public ChipMBS7986DecodeParam()
            : base()
        {
        }

        /// <summary>
        /// 0x75 sets bits 6, 5, 4, 2 and 0. Through the properties below that reads as shadow
        /// enhancement on, blank voltage 3 and blank module 2. Bits 7 and 0 belong to no property
        /// and only travel through ToArray, FromArray and the send list. Assigning this property
        /// directly does not rebuild ramTable.
        /// </summary>
        public byte Registor { get; set; } = 0x75;

        /// <summary>
        /// 0x2C sets bits 5, 3 and 2 and clears bits 6, 4 and 1. The close time field therefore
        /// reads 1, overtemperature protection and constant current switching are on, and sustain
        /// and capability selection are off.
        /// </summary>
        public byte RegistorHigh { get; set; } = 0x2C;


        ////寄存器01H.D5-<D4

        //Function: Ghost Elimination Level Close Time

        //00= Not Turn Off

        //01 = Turn Off by DATA04 Return DELAY

        //10 = Turn Off by DATA04 Return DELAY

        //11 = Turn Off by DATA04 Return DELAY + DATA05 Delay time after update i

        public byte GhostEliminationLevelCloseTime
        {
            get
            {
                // Two-bit field in bits 6..5, so the value is 0 to 3. Its two bits are patched
                // separately into table entries 33/34 and 41/42.
                return ByteOperation.GetBitsValue(RegistorHigh, 6, 5);
            }
            set
            {
                RegistorHigh = ByteOperation.SetBitsValue(RegistorHigh, 6, 5, value);
                // The rebuild after the write keeps ramTable in step with the register. Every bit
                // property setter below follows the same pattern.
                UpdateCabaplity();
            }
        }

        ////寄存器01H.D4

        //Function: Ghost Elimination Level x2 Sustain Enable(This bit is available when DATA1[5:4] =01xb)

        //0 = Normal Ghost Elimination Level

        //1 = 1.5 times Ghost Elimination Level x 2

        public bool GhostLevelSustainEn
        {
            get
            {
                // Single bit at position 4. Any nonzero read maps to true.
                return ByteOperation.GetBitsValue(RegistorHigh, 4, 4) > 0;
            }
            set
            {
                RegistorHigh = ByteOperation.SetBitsValue(RegistorHigh, 4, 4, (byte)(value ? 1 : 0));
                UpdateCabaplity();
            }
        }


        //寄存器01H.D3

        //Function: Overtemperature Protection Enable

        //0 = No Overtemperature Protection

        //1 = Overtemperature Protection

        //Note: This bit can only be changed during BLANK (DATA07 the second bit 0).DATA04, DATA05, DATA13 0and 14 should all be less than 54DH

        //while changing AND the IC turn off duty cycle should be all larger than 2% during changing
        public bool OvertemperatureProtectionEn
        {
            get
            {
                return ByteOperation.GetBitsValue(RegistorHigh, 3, 3) > 0;
            }
            set
            {
                RegistorHigh = ByteOperation.SetBitsValue(RegistorHigh, 3, 3, (byte)(value ? 1 : 0));
                UpdateCabaplity();
            }
        }


        //寄存器01H.D2

        //Function: Constant Current Switch Enable

        //0 = No Constant Current Switch

        //1 = Constant Current Switch

        public bool ConstantCurrentSwitchEn
        {
            get
            {
                return ByteOperation.GetBitsValue(RegistorHigh, 2, 2) > 0;
            }
            set
            {
                RegistorHigh = ByteOperation.SetBitsValue(RegistorHigh, 2, 2, (byte)(value ? 1 : 0));
                UpdateCabaplity();
            }
        }

        //寄存器01H.D1

        //Function: Selection of Constant Current Capability

        //0 = Capability1;

        //1 = Capability2.

        public byte SelectionOfConstantCurrentCapability
        {
            get
            {
                // Returned as a byte (0 or 1), not a bool. UpdateCabaplity copies it unchanged
                // into entries 38 and 46.
                return ByteOperation.GetBitsValue(RegistorHigh, 1, 1);
            }
            set
            {
                RegistorHigh = ByteOperation.SetBitsValue(RegistorHigh, 1, 1, value);
                UpdateCabaplity();
            }
        }

        //寄存器00H.D5-4
        //Function: Blank Voltage Selection

        //00 = Turn Off Tr
        //01 = Turn Off Tr, Ty
        //10 = Turn Off Tr, Ty, Tg
        //11 = Turn Off Tr, Ty, Tg, Tb
        public byte BlankVoltage
        {
            get
            {
                // Bits 5..4 of the low register. For 0x75 this gives 3, so entries 11/12 and 19/20
                // both become 1.
                return ByteOperation.GetBitsValue(Registor, 5, 4);
            }
            set
            {
                Registor = ByteOperation.SetBitsValue(Registor, 5, 4, value);
                UpdateCabaplity();
            }
        }

        //寄存器0的D3D2D1 对应寄存器的DATA6、DATA7、DATA8
        //映射得知这个bit位是 blank点对应的栅极链的信息
        /*
        Blank模式，单独h消影开启问题:
        D2=1时，blank点必须在0xf的电平 h消影配置位1
        D2=0时，blank点必须在0x3的电平 h消影配置位0
        注：h消影配置位1 配置0xf，h消影配置位0 配置0x23f

        注意：以上D8 D7每个短位对应对应bit1 bit0 配置0xf配置的为f， 配置0x3的位03
        */
        public byte BlankMoudle    //MBS7986（消影方式配置问题）
        {
            get
            {
                // Three-bit field in bits 3..1, value 0 to 7. Each bit goes to its own table
                // entry, from the top bit down: 13, 14, 15 and again 21, 22, 23.
                return ByteOperation.GetBitsValue(Registor, 3, 1);
            }
            set //寄存器0的D3D2D1
            {
                Registor = ByteOperation.SetBitsValue(Registor, 3, 1, value);
                UpdateCabaplity();
            }

        }


        //寄存器00H.D6 
        //Function: Shadow Elimination Enhanced Enable 
        //0 = Normal Shadow Elimination 
        //1 = Enhanced Shadow Elimination 
        //Note:DATA0~DATA15 value change step is 1 or 2
        public bool ShadowEliminationEnhancedEnable
        {
            get
            {
                // Feeds table entries 10 and 18.
                return ByteOperation.GetBitsValue(Registor, 6, 6) > 0;
            }
            set
            {
                Registor = ByteOperation.SetBitsValue(Registor, 6, 6, (byte)(value ? 1 : 0));
                UpdateCabaplity();
            }
        }



        /// <summary>
        /// Neither of these is stored in the registers or written by ToArray. They matter only to
        /// GetDecodeRamTable, where NumOfICsInSeries counts only when RepeatDecodingEnable is true.
        /// </summary>
        public bool RepeatDecodingEnable { get; set; }
        public byte NumOfICsInSeries { get; set; }



        /// <summary>
        /// Copies through the property setters, so the target rebuilds its ramTable after each one
        /// and ends consistent. Register bits that no property covers (7 and 0 of each byte) keep
        /// the target's own values.
        /// </summary>
        public override bool CopyTo(object obj)
        {
            if (obj == null)
                return false;

            // Any other type, including other DecodeChipParamBase subclasses, is refused.
            if (!(obj is ChipMBS7986DecodeParam))
                return false;
            ChipMBS7986DecodeParam cdp = (ChipMBS7986DecodeParam)obj;
            cdp.GhostEliminationLevelCloseTime = this.GhostEliminationLevelCloseTime;
            cdp.GhostLevelSustainEn = this.GhostLevelSustainEn;           
            cdp.OvertemperatureProtectionEn = this.OvertemperatureProtectionEn;
            cdp.ConstantCurrentSwitchEn = this.ConstantCurrentSwitchEn;           
            cdp.SelectionOfConstantCurrentCapability = this.SelectionOfConstantCurrentCapability;            
            cdp.ShadowEliminationEnhancedEnable = this.ShadowEliminationEnhancedEnable;
            cdp.BlankVoltage = this.BlankVoltage;
            cdp.BlankMoudle = this.BlankMoudle;
            cdp.RepeatDecodingEnable = this.RepeatDecodingEnable;
            cdp.NumOfICsInSeries = this.NumOfICsInSeries;
            return true;
        }


        public override object Clone()
        {
            // The new instance starts from the initializer defaults before CopyTo overwrites the
            // covered fields.
            ChipMBS7986DecodeParam chipDecode = new ChipMBS7986DecodeParam();
            if (this.CopyTo(chipDecode))
                return chipDecode;
            return null;
        }

        /// <summary>
        /// Restores the same register values as the initializers and sets NumOfICsInSeries to 4.
        /// Because the direct assignments skip the bit setters, UpdateCabaplity is called
        /// explicitly at the end.
        /// </summary>
        public override void SetDecodeChipDefaultParam()
        {
            Registor = (byte)0x75;
            RegistorHigh = (byte)0x2C;
            RepeatDecodingEnable = false;
            NumOfICsInSeries = 4;
            UpdateCabaplity();
        }

       

        public override DecodeType DecodeChipType
        {
            // GetDecodeRamTable also writes this same type into the scan board before building
            // tables.
            get { return DecodeType.DecMBS7986; }
        }

        public override bool IsNewDecodeType
        {
            get { return true; }
        }


        /// <summary>
        /// 信息记录到扫描板字节数组中data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // Only index 399 is needed, so any buffer of 400 bytes or more is accepted here, while
            // FromArray requires 512.
            if (data == null || data.Length <= 399)
                return false;
            data[398] = Registor;
            data[399] = RegistorHigh;

            return true;
        }



        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            if (data == null || data.Length < 512)
                return false;

            // Same offsets as ToArray. Plain assignment skips the setters, so ramTable is rebuilt
            // explicitly afterwards.
            Registor = data[398];
            RegistorHigh = data[399];
            UpdateCabaplity();
            return true;
        }

        /// <summary>
        /// 获取解码芯片指定参数的单段发送列表
        /// </summary>
        /// <returns></returns>
        public override List<ScanParamRegisterSendCmd> GetDecodeParamSendList()
        {
            // The list always holds exactly one command. It carries only Registor, at high address
            // 512 and low address 398, with no delay; RegistorHigh is not sent.
            List<ScanParamRegisterSendCmd> sendList = new List<ScanParamRegisterSendCmd>();
            ScanParamRegisterSendCmd textRedSendCmd = new ScanParamRegisterSendCmd
                ()
            {
                Address = new RegisterAddress()
                {
                    HightAddress = 512,
                    LowAddress = 398
                },
                DelayTimeMilllSecond = 0,
                ScanParamDataBytes = new byte[] { Registor },
            };

            sendList.Add(textRedSendCmd);
            return sendList;
        }


        /// <summary>
        /// Reads the current bit fields and patches each into its table index, then stores the
        /// result of DecodeScanboardData in ramTable. The low register's six bits go to entries
        /// 10-15 and again to 18-23, and the high register's six bits go to 33-38 and 41-46, each
        /// block 8 entries apart.
        /// </summary>
        private void UpdateCabaplity()
        {
            //先把用到的值拿到
            byte ghost = GhostEliminationLevelCloseTime;
            int iconstcur = SelectionOfConstantCurrentCapability;
            byte blankVot = BlankVoltage;
            byte blankMod = BlankMoudle;
          
            //1  初始化数据
            byte[] dataIC = new byte[] {0x00,0x02,0x00,0x02,0x03,0x03,0x03,0x03,0x00,0x01,//0-9
	                                               0x05,0x05,0x05,0x01,0x05,0x01,0x05,0x01,0x05,0x05,//10-19
	                                               0x05,0x01,0x05,0x03,0x07,0x00,0x02,0x03,0x03,0x03,//20-29
	                                               0x03,0x00,0x01,0x01,0x05,0x01,0x05,0x05,0x01,0x01,//30-39
	                                               0x01,0x01,0x05,0x01,0x05,0x05,0x01,0x03,0x00,0x04,//40-49
	                                               0x06,0x07,0x00,0x08 };               //50-53


            // Each tuple holds a table index, the constant 2 and a 0/1 bit. With Registor 0x75,
            // blankMod is 2, giving entries 13 = 0, 14 = 1 and 15 = 0.
            List<Tuple<int, int, int>> datalist = new List<Tuple<int, int, int>>
                {
                Tuple.Create(10, 2, Convert.ToInt32(ShadowEliminationEnhancedEnable)),
                Tuple.Create(11, 2, (blankVot & 2) >> 1),
                Tuple.Create(12, 2, (blankVot & 1)),
                Tuple.Create(13, 2, (blankMod & 4) >> 2),
                Tuple.Create(14, 2, (blankMod & 2) >> 1),
                Tuple.Create(15, 2, (blankMod & 1)),
                
                Tuple.Create(18, 2, Convert.ToInt32(ShadowEliminationEnhancedEnable)),
                Tuple.Create(19, 2, (blankVot & 2) >> 1),
                Tuple.Create(20, 2, (blankVot & 1)),
                Tuple.Create(21, 2, (blankMod & 4) >> 2),
                Tuple.Create(22, 2, (blankMod & 2) >> 1),
                Tuple.Create(23, 2, (blankMod & 1)),        

                Tuple.Create(33, 2, (ghost & 2) >> 1),        
                Tuple.Create(34, 2, ghost & 1),       
                Tuple.Create(35, 2, Convert.ToInt32(GhostLevelSustainEn)),       
                Tuple.Create(36, 2, Convert.ToInt32(OvertemperatureProtectionEn)),       
                Tuple.Create(37, 2, Convert.ToInt32(ConstantCurrentSwitchEn)),       
                Tuple.Create(38, 2, iconstcur),       
                
                Tuple.Create(41, 2, (ghost & 2) >> 1),        
                Tuple.Create(42, 2, ghost & 1),       
                Tuple.Create(43, 2, Convert.ToInt32(GhostLevelSustainEn)),       
                Tuple.Create(44, 2, Convert.ToInt32(OvertemperatureProtectionEn)),       
                Tuple.Create(45, 2, Convert.ToInt32(ConstantCurrentSwitchEn)),       
                Tuple.Create(46, 2, iconstcur) ,         
                };
            //将数组拷贝到ramTable中去
            ramTable = DecodeScanboardData(dataIC, datalist);

        }

        /// <summary>
        /// Starts as the 54 base table entries written one digit each, unpatched. The constructor
        /// does not call UpdateCabaplity, so this string stays until a setter, FromArray or
        /// SetDecodeChipDefaultParam runs.
        /// </summary>
        string ramTable = "020233330155515151555153702333301151551111515513046708";



        public override byte[] GetDecodeRamTable(ScanBoardProperty scanBoard)
        {
            //DecodeRamTable
            byte[] byData = null;

            // Set before the base call and UpdateDecodeRamTable so both run with this chip's type.
            scanBoard.StandardLedModuleProp.DecType = DecodeType.DecMBS7986;
            //获取基本
            base.GetDecodeRamTable(scanBoard);
            UpdateDecodeRamTable(scanBoard);

            scanBoard.DecodeParamCBB.TimingConfigMode = 2;  //0加字 1加两行 2 MBI5020加载解码表（54）
            scanBoard.DecodeParamCBB.TimingComEn = true;
            scanBoard.DecodeParamCBB.TimingTableMultiple = 16;
            scanBoard.DecodeParamCBB.DecodACfgPhase = 0x02;


            // Without repeat decoding, the count is the scan type's integer value divided by 8;
            // for example 32 gives 4 and 12 gives 1.
            int ic_count = (RepeatDecodingEnable == true) ? NumOfICsInSeries : (int)scanBoard.StandardLedModuleProp.ScanType / 8;               // 解码芯片数量，决定着TX8和RX9的配置方式
            // One IC selects the pairs (8,17,1) and (31,40,1). For more ICs the count minus 2 is
            // used: 4 ICs give (16,9,2) and (39,32,2).
            List<Tuple<int, int, int>> txrxlist = new List<Tuple<int, int, int>>
            {                          
                ic_count == 1 ? Tuple.Create(8, 17, 1) : Tuple.Create(16, 9, ic_count - 2),

                ic_count == 1 ? Tuple.Create(31, 40, 1) : Tuple.Create(39, 32, ic_count - 2),                  
			                               
            };
            char[] newramc = ProcessArray(ramTable.ToCharArray(), txrxlist);
            // Stores a separate copy, so the stored table does not share an array with newramc,
            // which is still used for the address arithmetic and the merge below.
            scanBoard.DecodeParamCBB.DecodeRamTableC = (char[])newramc.Clone();
            // Rounds the C table length up to even; 54 stays 54, 55 would become 56.
            scanBoard.DecodeParamCBB.ScanSwitchBaseAddr = (uint)((newramc.Length % 2 == 0) ? newramc.Length : newramc.Length + 1); /*LOAD11[142:158]*/
            int alen = (scanBoard.DecodeParamCBB.DecodeRamTableA == null) ? 0 : scanBoard.DecodeParamCBB.DecodeRamTableA.Length;
            // A missing A table counts as length 0. The C plus A sum is rounded up to even, for
            // example 54 + 31 = 85 becomes 86.
            scanBoard.DecodeParamCBB.FirstScanSwitchBaseAddr = (uint)((newramc.Length + alen) % 2 == 0 ? (newramc.Length + alen) : (newramc.Length + alen + 1));


            // The merged C, A and B bytes are returned through byData.
            CopyArrayMerge(newramc, scanBoard.DecodeParamCBB.DecodeRamTableA, scanBoard.DecodeParamCBB.DecodeRamTableB, ref byData);
            return byData;

        }


    }
}

/*
 * Extends the shared LS extended-property base with LS9025 behaviour. It loads point-correction
 * (PM) data either from a template file or from the copy already held, hands it to the native SDK,
 * splits the generated parameter buffer into one PM and three DM sets, and rebuilds the gamma
 * table. The two ReadParamaters overloads share the same load step; only the IP-aware one also
 * calls SetPMDMData before Initailize. UpdatePassThrough switches the SDK's pass-through mode and
 * refreshes the gamma maximum from it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// ChipLS9025的扩展属性
    /// </summary>
    [NeedReflect]
    public class ChipLS9025ExtendProperty : ChipLSExtendProperty
    {
        /// <summary>
        /// 芯片成员索引
        /// </summary>
        internal byte _chipMemberIndex;

        /// <summary>
        /// PM数据文件路径
        /// </summary>
        private readonly string m_PmPath = Constants.PMDataFolder + "pm9025.dat";

        /// <summary>
        /// 第一组DM数据文件路径
        /// </summary>
        private readonly string m_DmFirstPath = Constants.PMDataFolder + "dm09025.txt";

        /// <summary>
        /// 第二组DM数据文件路径
        /// </summary>
        private readonly string m_DmSecondPath = Constants.PMDataFolder + "dm19025.txt";

        /// <summary>
        /// 第三组DM数据文件路径
        /// </summary>
        private readonly string m_DmThirdPath = Constants.PMDataFolder + "dm29025.txt";

        /// <summary>
        /// ChipLS9025的扩展属性类
        /// </summary>
        public ChipLS9025ExtendProperty()
        {
            // Fixes the chip type at construction, so the base class and every object made by
            // Clone identify as LS9025.
            ChipType = ChipType.ChipLS9025;
        }

        /// <summary>
        /// Gamma缓存支持长度
        /// </summary>
        [XmlIgnore]
        public override int GammaBufferLen
        {
            get { return ChipLS9025Core.GammaBufferLen; }
        } // 256

        /// <summary>
        /// 红色亮度增益
        /// </summary>
        [XmlIgnore]
        public int RedGain
        {
            // Reads and writes go straight to the base's CurrentRed, so there is no separate
            // storage to keep in sync; the green and blue gains below follow the same pattern.
            get { return CurrentRed; }
            set { CurrentRed = value; }
        }
        
        /// <summary>
        /// 绿色亮度增益
        /// </summary>
        [XmlIgnore]
        public int GreenGain
        {
            get { return CurrentGreen; }
            set { CurrentGreen = value; }
        }

        /// <summary>
        /// 蓝色亮度增益
        /// </summary>
        [XmlIgnore]
        public int BlueGain
        {
            get { return CurrentBlue; }
            set { CurrentBlue = value; }
        }

        /// <summary>
        /// V-RED增益值
        /// </summary>
        [XmlIgnore]
        public int VRedGain { get; set; }

        /// <summary>
        /// 取得读点修数据的长度(为3055点修保留,6619为了兼容3055,其他芯片大小同6619一致即可,否则读回来的点修数据会不同)
        /// LS6619 中该项值为4096(4K),当用2.0程序给模组进行点修后,读回来的点修数据和模板pm数据是相同的,当用1.0程序进行读取回来的数据就不同了,因此将其修改为支持LS3055的修改方式
        /// </summary>
        [XmlIgnore]
        public override int ReadPMDataLen
        {
            // This length is a constant and does not depend on Constants.DataLength.
            get { return 4096; } // 4096  
        }

        /// <summary>
        /// 创建模板流
        /// </summary>
        /// <param name="decodeType">数据组合类型</param>
        /// <returns></returns>
        public override StreamReader GetStreamReader(DecodeType decodeType)
        {
            // Each call opens a new reader on the template path given by
            // ChipLS9025Core.SelectTemplate.
            return File.OpenText(ChipLS9025Core.SelectTemplate(decodeType));
        }

        /// <summary>
        /// 重新设置PM&DM数据文件路径
        /// </summary>
        public override unsafe void SetPMDMData()
        {
            //四种
            var lens = new int[4];
            int i;
            int lenCount;
            int genParamBufLen;

            // The array is pinned while its address is passed to the SDK, which is given a
            // capacity of 4 and writes the segment lengths and their count into lenCount.
            fixed (int* lensP = &lens[0])
            {
                SDK.GetGenParamBufLen6619(4, lensP, &lenCount);
            }

            genParamBufLen = 0;
            // Summing the first lenCount lengths gives the total size of the generated parameter
            // buffer; a zero total means there is nothing to split.
            for (i = 0; i < lenCount; i++)
            {
                genParamBufLen += lens[i];
            }

            if (genParamBufLen == 0)
            {
                // Returning here leaves PmData, the DM sets and the gamma table as they were.
                return;
            }

            // Each set is taken at the running sum of the lengths before it. With lengths 100, 200
            // and 300, the offsets are 0, 100, 300 and 600. The set index and its file path go
            // along with each slice.
            PmData      = GetDataFrom9935IC(lens, genParamBufLen, 0, 0            , m_PmPath);
            DmFirstData = GetDataFrom9935IC(lens, genParamBufLen, 1, lens[0]      , m_DmFirstPath);
            DmSecondData= GetDataFrom9935IC(lens, genParamBufLen, 2, lens[1] + lens[0], m_DmSecondPath);
            DmThridData = GetDataFrom9935IC(lens, genParamBufLen, 3, lens[2] + lens[1] + lens[0], m_DmThirdPath);

            // The gamma ceiling is scaled by MaxBrightness as a percentage and truncated: a
            // GammaMaxValue of 4095 at 50 gives (int)2047.5 = 2047.
            GetGamaTable(GammaValue, GammaStartValue, GammaShift, (int)(GammaMaxValue * MaxBrightness / 100.0f));
        }

        /// <summary>
        /// 判断点修数据有效性(点修数据默认值为全0,如果全0则表示无效,返回false)
        /// </summary>
        /// <returns>是否有效</returns>
        public override bool PmDataIsValid(byte[] pmData)
        {
            // Null, or a buffer shorter than two bytes per data point, is invalid before any
            // content is checked.
            if (pmData == null || pmData.Length < Constants.DataLength * 2)
            {
                return false;
            }
          
            var IsPmEmpty = 0;

            for (var i = 0; i < pmData.Length; i++)
            {
                // The first non-zero byte shows the data has been written, so the scan stops
                // there; only an all-zero buffer reaches the false below.
                if (pmData[i] != 0)
                {
                    return true;
                }

                IsPmEmpty++;
            }

            if (IsPmEmpty == pmData.Length)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 读取参数(不改动Cs中的数据)
        /// </summary>
        /// <param name="isFirstLoad">是否为首次加载文件</param>
        /// <param name="decodeType">数据组合类型</param>
        public override unsafe void ReadParamaters(bool isFirstLoad, DecodeType decodeType)
        {
            // The SDK is initialised on every call, before any buffer is loaded into it.
            SDK.iniDLL6619(0x22);

            // The template is parsed again on first load or when the held PM data is missing,
            // short or all zeros. Otherwise the held data is reused, so earlier corrections are
            // kept.
            if (isFirstLoad || !PmDataIsValid(PmData))
            {
                var reader = GetStreamReader(decodeType).ReadToEnd().Trim().Replace("\r\n", "").Split(',');
                var buffData = new byte[Constants.DataLength * 2];

                var ptr = 0;
                for (var i = 0; i < Constants.DataLength; i++)
                {
                    // Tokens are parsed as hexadecimal and stored low byte first, two bytes per
                    // data point, in the same way as ChipLS9025Core.GetPMDataBytes.
                    buffData[ptr] = (byte)Convert.ToInt32(reader[i], 16); ptr++;

                    buffData[ptr] = (byte)(Convert.ToInt32(reader[i], 16) >> 8); ptr++;
                }

                // PmData receives its own copy, so the buffer passed to the SDK and the stored
                // data are separate arrays.
                PmData = new byte[Constants.DataLength * 2];

                Array.Copy(buffData, PmData, buffData.Length);
                
                // Pinning keeps the array from moving while the SDK reads DataLength*2 bytes from
                // its address; indexing element 0 needs a non-empty array.
                fixed (byte* buffDataP = &buffData[0])
                {
                    SDK.loadConfigBuffer6619(buffDataP, Constants.DataLength * 2);
                }
            }
            else
            {
                fixed (byte* pmDataP = &PmData[0])
                {
                    SDK.loadConfigBuffer6619(pmDataP, Constants.DataLength * 2);
                }
            }

            // Initailize runs after the buffer has been loaded, whichever branch ran.
            Initailize(true);
        }
        
        /// <summary>
        /// 读取参数(按照ip地址读取数据,保证ip地址不同,读到的PM数据不同)
        /// </summary>
        /// <param name="isFirstLoad">是否为首次加载文件</param>
        /// <param name="decodeType">数据组合类型</param>
        /// <param name="chipIP">芯片ip</param>
        public override unsafe void ReadParamaters(bool isFirstLoad, DecodeType decodeType, int chipIP)
        {
            SDK.iniDLL6619(0x22);

            if (isFirstLoad || !PmDataIsValid(PmData))
            {
                var stream = GetStreamReader(decodeType);
                var is3055 = 0;
                // The chip IP is given to the SDK after the template stream is opened but before
                // its text is parsed and loaded.
                SDK.SetIPVersion(chipIP, &is3055);
                var reader = stream.ReadToEnd().Trim().Replace("\r\n", "").Split(',');
                var buffData = new byte[Constants.DataLength * 2];
                var ptr = 0;
                
                for (var i = 0; i < Constants.DataLength; i++)
                {
                    buffData[ptr] = (byte)Convert.ToInt32(reader[i], 16);
                    ptr++;

                    buffData[ptr] = (byte)(Convert.ToInt32(reader[i], 16) >> 8);
                    ptr++;
                }

                PmData = new byte[Constants.DataLength * 2];
                Array.Copy(buffData, PmData, buffData.Length);
                  
                fixed (byte* buffDataP = &buffData[0])
                {
                    SDK.loadConfigBuffer6619(buffDataP, Constants.DataLength * 2);
                }
            }
            else
            {
                fixed (byte* pmDataP = &PmData[0])
                {
                    SDK.loadConfigBuffer6619(pmDataP, Constants.DataLength * 2);
                }
            }
            
            // SetPMDMData runs after the PM buffer has been passed to loadConfigBuffer6619 and
            // before Initailize, so the PM/DM split and the gamma rebuild happen with this chip's
            // buffer already in the SDK.
            SetPMDMData();
            Initailize(true);
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            var toClone = new ChipLS9025ExtendProperty();

            // Returns null, not a partly filled object, when CopyTo reports failure.
            return CopyTo(toClone) ? toClone : null;
        }

        /// <summary>
        /// 启动/关闭透传
        /// </summary>
        /// <param name="val">true:开启透传;false:关闭透传;</param>
        /// <returns></returns>
        public unsafe int UpdatePassThrough(bool val)
        {
            var passThrough = 0; //false 为非透传 不调9925的屏参数传接口

            if (val)
            {
                // The SDK takes 1 for pass-through and 0 otherwise; the same value is kept in
                // PassThroughMode.
                passThrough = 1;
            }

            PassThroughMode = passThrough;

            var hResult = SDK.Set16to16Mode(passThrough);

            int val1;
            // The gamma maximum is read again after every mode switch, whatever Set16to16Mode
            // returned. The stored GammaMaxValue is what SetPMDMData scales when it rebuilds the
            // gamma table.
            SDK.GetGammaMax6619(&val1);
            GammaMaxValue = val1;
            return hResult;
        }
    }
}

/*
 * Chip plugin for the DP32020ND that turns two UI selections, a blanking voltage (keys 0–7) and a
 * blanking mode (keys 0–1), plus a redundant-point elimination switch and an IC serial count, into
 * hardware settings. Both selections are packed into one parameter byte by GetDecodeParam and into
 * the ramTable string by UpdateCabaplity. Each selection setter re-runs UpdateCabaplity, so the
 * table follows the UI. InitParam sets things up for each transfer stage. GetPackages and
 * GetDecodeRamTable push the values into the shared receiver card's ConstData and build write
 * packages or a merged RAM table, while AnalysisChipRelatedData reverses the packing from bytes
 * read back from the scan board.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SILayer.HardwareWrapper;
using SelnoTor.Bin;
using Common.Log;
using LangStrResource;

namespace DecodeChip_DP32020ND
{
    [ChipPlugin("DP32020ND", "1", false, "1.0.0", "")]
    public class DP32020ND : CodeChipAbstract, ICommunication2, IConvertChipReadDataFromScanBoard, IDecodeCbbInterface
    {
        /// <summary>
        /// 消隐电压数据源
        /// </summary>
        ObservableCollection<KeyAndValue> blankVoltage_ItemSourse;

        /// <summary>
        /// 消隐电压当前值
        /// </summary>
        KeyAndValue blankVoltage;

        /// <summary>
        /// 消隐方式数据源
        /// </summary>
        ObservableCollection<KeyAndValue> eliminationMode_ItemSourse;

        /// <summary>
        /// 消隐方式当前值
        /// </summary>
        KeyAndValue eliminationMode;

        /// <summary>
        /// Starting RAM table text, replaced by the result of UpdateCabaplity each time either
        /// selection changes or GetDecodeRamTable runs.
        /// </summary>
        private string ramTable = "020202020202020208";
        /// <summary>
        /// Shared receiver card whose ConstData receives the decode parameter, the repeat settings
        /// and the RAM table addresses, so later steps read what this plugin writes here.
        /// </summary>
        private readonly ReceiverCard receiver = CommonConstValue.Instance.ReceiverCardInstance;
        /// <summary>
        /// Channels per IC; the repeat count written to the card is ICSerialNumber times this
        /// value, and the read-back count is divided by it.
        /// </summary>
        static readonly int ChannelCount = 8;

        /// <summary>
        /// 初始化界面控件ItemSource
        /// </summary>
        /// <param name="transferState"></param>
        public override void InitParam(TransferState transferState)
        {
            // AppBeforWrite builds both lists with defaults. AppAfterWrite only rebuilds the mode
            // list and keeps the voltage as it is. AppAfterDecode writes the current values to the
            // card.
            if (transferState == TransferState.AppBeforWrite)
            {
                InitItemSource();
            }
            else if (transferState == TransferState.AppAfterWrite)
            {
                // The current mode is captured before InitEliminationMode replaces the list, so
                // the same key can be selected again in the new list.
                KeyAndValue elimiantion = EliminationMode;

                InitEliminationMode();
                if (elimiantion != null)
                {
                    // If no entry has the old key, Find returns null, the setter returns early,
                    // and the field keeps the object from the old list.
                    EliminationMode = EliminationMode_ItemSourse.ToList().Find(item => item.Key == elimiantion.Key);
                }
                else
                {
                    EliminationMode = EliminationMode_ItemSourse[0];
                }
            }
            else if (transferState == TransferState.AppAfterDecode)
            {
                //数据写入全局变量
                receiver.ConstData.DecodeParam.CbbPublcDecodeParam = GetDecodeParam();

                receiver.ConstData.DecodeParamCBB.BadPointRepeateDecodeEn = RepeateDecodeEn;
                // Example: the default ICSerialNumber of 4 gives 4 * 8 = 32.
                receiver.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount = ICSerialNumber * ChannelCount;
            }

            //切换语言事件
            Common.Params.ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
            // Removing the handler before adding it keeps one subscription from this instance,
            // even though InitParam runs at several stages.
            Common.Params.ConstValue.SwitchLanguage += UpdateSwitchLanguage;
        }

        public override void AfterInitParam()
        {
            base.AfterInitParam();

            // Brings the IC serial number control's enabled state in line with the flag, which may
            // have been set before the control existed.
            UpdateICSerialNumControl(_repeateDecodeEn > 0);
        }

        #region 界面字段绑定

        public ObservableCollection<KeyAndValue> BlankVoltage_ItemSourse
        {
            get
            {
                return blankVoltage_ItemSourse;
            }
            set
            {
                blankVoltage_ItemSourse = value;
                RaisePropertyChanged("BlankVoltage_ItemSourse");
            }
        }
        public KeyAndValue BlankVoltage
        {
            get
            {
                return blankVoltage;
            }
            set
            {
                // Null values and calls before the list exists are ignored, so the current
                // selection stays unchanged.
                if (value == null || blankVoltage_ItemSourse == null) return;
                // The incoming value is matched by key, so the stored object is the list's own
                // instance; if no key matches, the field becomes null.
                blankVoltage = BlankVoltage_ItemSourse.FirstOrDefault(x => value.Key == x.Key);

                //更新消隐模式
                UpdateCabaplity();
                RaisePropertyChanged("BlankVoltage");
            }
        }
        public ObservableCollection<KeyAndValue> EliminationMode_ItemSourse
        {
            get
            {
                return eliminationMode_ItemSourse;
            }
            set
            {
                eliminationMode_ItemSourse = value;
                RaisePropertyChanged("EliminationMode_ItemSourse");
            }
        }
        public KeyAndValue EliminationMode
        {
            get
            {
                return eliminationMode;
            }
            set
            {
                if (value == null || eliminationMode_ItemSourse == null) return;
                // Same key matching as BlankVoltage, so a value from a rebuilt or translated list
                // resolves to the current list's entry.
                eliminationMode = EliminationMode_ItemSourse.FirstOrDefault(x => value.Key == x.Key);

                //更新消隐模式
                UpdateCabaplity();
                RaisePropertyChanged("EliminationMode");
            }
        }

        public int Line1Col3Empty { get; set; }

        private int _repeateDecodeEn = 0;
        /// <summary>
        /// 启用多余点消除
        /// </summary>
        public int RepeateDecodeEn
        {
            get
            {
                return _repeateDecodeEn;
            }
            set
            {
                // An unchanged value returns early, so no change notification is raised and the
                // control is not updated again.
                if (_repeateDecodeEn == value) return;
                _repeateDecodeEn = value;
                RaisePropertyChanged("RepeateDecodeEn");
                UpdateICSerialNumControl(value > 0);
            }
        }

        /// <summary>
        /// Defaults to 4 ICs.
        /// </summary>
        private int _icSerialNumber = 4;

        public int ICSerialNumber
        {
            get
            {
                return _icSerialNumber;
            }
            set
            {
                _icSerialNumber = value;
                RaisePropertyChanged("ICSerialNumber");
            }
        }

        #endregion

        private void UpdateCabaplity()
        {
            // Fallbacks when nothing is selected: mode key 4 contributes bit 0, which is 0, and
            // voltage key 0 contributes all-zero bits.
            int _a = 4;
            int _b = 0;

            if (BlankVoltage != null)
            {
                _b = BlankVoltage.Key;
            }

            if (EliminationMode != null)
            {
                _a = EliminationMode.Key;
            }

            byte[] bytes = { 00, 02, 00, 02, 00, 02, 00, 02, 00, 02,
                                00, 02, 00, 02, 00, 02, 00, 08 };

            // Each tuple pairs a position from 8 to 15 with one bit, always with 0 in the middle.
            // Voltage bit 2 goes to 8–9, mode bit 0 to 10–11, voltage bit 1 to 12–13 and voltage
            // bit 0 to 14–15. Example: voltage key 5 (binary 101) with mode 1 gives
            // 1,1,1,1,0,0,1,1.
            List<Tuple<int, int, int>> lst = new List<Tuple<int, int, int>>()
            {
                Tuple.Create(8,0,(_b&0x4)>>2),
                Tuple.Create(9,0,(_b&0x4)>>2),
                Tuple.Create(10,0,(_a&0x1)),
                Tuple.Create(11,0,(_a&0x1)),
                Tuple.Create(12,0,(_b&0x2)>>1),
                Tuple.Create(13,0,(_b&0x2)>>1),
                Tuple.Create(14,0,(_b&0x1)),
                Tuple.Create(15,0,(_b&0x1)),
            };
            ramTable = DecodeScanboardData(bytes, lst);
        }

        public List<TSource> GetPackages<TSource>()
        {
            //更新具体的芯片译码数据参数
            byte RefreshRateMode = GetDecodeParam();

            // The card is updated before packages are built, so it matches what is sent.
            receiver.ConstData.DecodeParam.CbbPublcDecodeParam = RefreshRateMode;

            receiver.ConstData.DecodeParamCBB.BadPointRepeateDecodeEn = RepeateDecodeEn;
            receiver.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount = ICSerialNumber * ChannelCount;

            List<TSource> list = new List<TSource>();
            // Only PackageRequest and Block are handled; any other type gives an empty list.
            if (typeof(TSource) == typeof(PackageRequest))
            {
                list.Add((TSource)(object)(GetPackage<PackageRequest>
                    (new PackageRequest
                    {
                        TagAddr = 160,
                        DataFour = new byte[] { RefreshRateMode },
                        Offset = 398, // 0x18E
                        SleepTime = 0
                    })));
            }
            else if (typeof(TSource) == typeof(Block))
            {
                // Same single byte as the PackageRequest branch, addressed as a block; the low
                // part 0x18E is the 398 offset used above and in AnalysisChipRelatedData.
                list.Add((TSource)(object)(GetPackage<Block>(SendPackage.GetBlock(new byte[] { RefreshRateMode }, 0x200018Eu, 0, 0, 0))));
            }
            return list;
        }

        public void AnalysisChipRelatedData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            // These length checks keep indices 398, 242 and 243 in range; shorter or missing data
            // leaves every setting unchanged.
            if (readScanBoardParam != null && readScanBoardParam.Address200Data != null && readScanBoardParam.Address200Data.Length >= 512
                && readScanBoardParam.Address3720ffset1280Data!=null && readScanBoardParam.Address3720ffset1280Data.Length>=244)
            {
                byte[] br = readScanBoardParam.Address200Data;
                EliminationMode = EliminationMode_ItemSourse?.FirstOrDefault(x => (x.Key == ((br[398] >> 2) & 0x1)));
                // Reverses GetDecodeParam: bits 0–1 stay in place and bit 3 moves down to bit 2.
                // Example: byte 12 (0x0C) gives mode (12>>2)&1 = 1 and voltage 0 | (6&4) = 4.
                byte temp = (byte)((br[398] & 0x3) | ((br[398] >> 1) & 0x4));
                BlankVoltage = BlankVoltage_ItemSourse?.FirstOrDefault(x => (x.Key == temp));

                byte[] readdata = readScanBoardParam.Address3720ffset1280Data;

                // 12-bit count from the low nibble of byte 242 and all of byte 243; a high nibble
                // of 0x5 marks the feature as enabled.
                var temp1 = ((readdata[242] & 0xf) << 8) | readdata[243];
                RepeateDecodeEn = ((readdata[242] & 0xf0) == 0x50) ? 1 : 0 ;
                // Rounds up to whole ICs. Example: a count of 32 gives 4, and a count of 33 gives
                // 5.
                ICSerialNumber = (int)Math.Ceiling((temp1 * 1.0f / ChannelCount));
            }
        }

        public byte[] GetDecodeRamTable(byte[] ramtable = null, bool issmart = false)
        {
            if (issmart)
            {
                InitDecodeParam();
                UpdateDecodeRamTable(receiver.ConstData.DecodeParamCBB.BlankTime, receiver.ConstData.DecodeParamCBB.RowChangPointEndLabCbb, receiver.ConstData.DecodeParamCBB.RowCtrlEnd);
            }
            // Rebuilds ramTable from the current selections before it is processed.
            UpdateCabaplity();

            receiver.ConstData.DecodeParamCBB.TimingConfigMode = 1;
            List<Tuple<int, int, int>> tuples = new List<Tuple<int, int, int>>
            { Tuple.Create(0,0,20) };

            var temp_ramtable = ProcessArray(ramTable.ToCharArray(), tuples);
            receiver.ConstData.DecodeParamCBB.DecodeRamTableC = (char[])temp_ramtable.Clone();

            // Rounds the table length up to an even number. Example: 18 stays 18, and 19 becomes
            // 20.
            receiver.ConstData.DecodeParamCBB.ScanSwitchBaseAddr = (uint)(temp_ramtable.Length % 2 == 0 ? temp_ramtable.Length : temp_ramtable.Length + 1);

            int count = receiver.ConstData.DecodeParamCBB.DecodeRamTableA == null ? 0 : receiver.ConstData.DecodeParamCBB.DecodeRamTableA.Length;
            // Same rounding applied to the table length plus the length of DecodeRamTableA, taken
            // as 0 when that table is null.
            receiver.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr = (uint)((temp_ramtable.Length + count) % 2 == 0 ? temp_ramtable.Length + count : temp_ramtable.Length + count + 1);

            // The card's addresses and table C are already set, so a null or empty buffer is
            // returned unchanged without a merge.
            if (ramtable == null || ramtable.Length == 0) return ramtable;
            CopyArrayMerge(temp_ramtable, receiver.ConstData.DecodeParamCBB.DecodeRamTableA, receiver.ConstData.DecodeParamCBB.DecodeRamTableB, ref ramtable);

            return ramtable;
        }

        /// <summary>
        /// 初始化ItemSource
        /// </summary>
        void InitItemSource()
        {
            List<KeyAndValue> lst = new List<KeyAndValue>();

            for (int i = 0; i < 8; i++)
            {
                // Labels run from 1.75V to 3.50V in 0.25V steps; key 4 (2.75V) is the default
                // chosen below.
                string temp = (1.75f + i * 0.25f).ToString("f2") + "V";
                lst.Add(new KeyAndValue() { Key = i, Value = i, DispalyName = temp });
            }
            BlankVoltage_ItemSourse = new ObservableCollection<KeyAndValue>(lst);
            BlankVoltage = BlankVoltage_ItemSourse[4];

            InitEliminationMode();
            EliminationMode = EliminationMode_ItemSourse[0];
        }

        void InitEliminationMode()
        {
            List<KeyAndValue> lst = new List<KeyAndValue>();
            // Only bit 0 of these keys is used by GetDecodeParam and UpdateCabaplity.
            lst.Add(new KeyAndValue() { Key = 0, Value = 0, DispalyName = ModeBase.GetLangStrEx("正常模式", "chipF_NormalModeStr") });
            lst.Add(new KeyAndValue() { Key = 1, Value = 1, DispalyName = ModeBase.GetLangStrEx("开路显示增强模式", "Cabinet_OpenRoadDisplayEnhancedMode") });
            EliminationMode_ItemSourse = new ObservableCollection<KeyAndValue>(lst);
        }

        void UpdateSwitchLanguage()
        {
            // The selection is kept so the translated list can select the same key again.
            var temp = EliminationMode;
            EliminationMode_ItemSourse = new ObservableCollection<KeyAndValue>()
            {
                new KeyAndValue(){ Key=0,Value=0 , DispalyName=ModeBase.GetLangStrEx("正常模式","chipF_NormalModeStr")},
                new KeyAndValue(){ Key=1,Value=1 , DispalyName=ModeBase.GetLangStrEx("开路显示增强模式","Cabinet_OpenRoadDisplayEnhancedMode")}
            };
            EliminationMode = EliminationMode_ItemSourse.FirstOrDefault(x => x.Key == temp.Key);
        }

        byte GetDecodeParam()
        {
            try
            {
                // If either selection is null, the nullable-to-byte cast throws, and the catch
                // logs it and returns 0.
                byte _b = (byte)(BlankVoltage?.Key);
                byte _a = (byte)(EliminationMode?.Key);

                // Bit 2 of the voltage moves to bit 3, and bit 2 is then filled with mode bit 0.
                // Example: voltage 4 with mode 1 gives 8 | 4 = 12.
                byte temp = (byte)(((_b & 0x4) << 1) | (_b & 0x3));
                int val = (temp & 0xfb) | ((_a & 0x1) << 2);
                temp = (byte)val;
                return temp;
            }
            catch(Exception ex)
            {
                LogHelper.WriteLog("DP32020ND.GetDecodeParam", ex);
                return 0;
            }
        }

        void UpdateICSerialNumControl(bool repeateDecodeEn)
        {
            // Nothing happens if the control is not found or is not a NovaNumberField.
            if (ExpandHelper.FindFrequencyControl(nameof(ICSerialNumber), FreqyencyGroupEnum.Group3) is Common.Controls.NovaNumberField ctrl)
            {
                ctrl.SetValue(System.Windows.UIElement.IsEnabledProperty, repeateDecodeEn);
                // Tooltips stay visible while the control is disabled.
                System.Windows.Controls.ToolTipService.SetShowOnDisabled(ctrl, true);
            }
        }
    }
}

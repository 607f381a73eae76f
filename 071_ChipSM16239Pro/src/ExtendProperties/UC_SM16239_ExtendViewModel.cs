/*
 * Edits a panel of per-colour driver-chip register fields. Each R, G and B property, plus a few
 * COMMON or V ones, mirrors one bit range of one register. When a setter receives a new value it
 * stores it, hands UCPropertyNotify a UCPropertyNotifyModel (zero-based register index, colour,
 * high bit, low bit, value) and raises PropertyChanged. The reverse path,
 * SetAllRegisterToNormalMode and then SetUCPropertyValue, decodes a register list into the same
 * properties. That list must be stored first, because SetUCPropertyValue, the reset command and
 * the default restore all depend on it. Further methods send bad-point removal packages to the
 * scan board, build a 64-step current gain table and copy a few values into every panel listed in
 * ListTransfer.
 */
using ChipCommon;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.XxController;
using Newtonsoft.Json;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipsLoader;
using ProtocalLibComomon;
using Nova.Base.SplashToWPF;
using Nova.SILayer.HardwareWrapper;
using Nova.DMLayer.Common;
using ThirdGenProtocolLib;
using System.Reflection;
using System.Collections.Concurrent;
using SI.ControllerMode.Equipment;
using System.Threading;
using System.Windows;
using Singleton;
using SI.ControllerMode;
using Nova.DMLayer.Object.ScanBoard;
using Controls.MessageBox;
using LangStrResource;
using Chip_SM16239_Pro.Utils;
using ScanBoardAccessor;

// ReSharper disable once CheckNamespace

namespace Chip_SM16239_Pro.ExtendProperties
{
    /// <summary>
    /// Defines the <see cref="UC_SM16239_ExtendViewModel" />.
    /// </summary>
    public class UC_SM16239_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IDisposable,IChipCurrentGain
    {
        /// <summary>
        /// Defines the disposedValue.
        /// </summary>
        private bool _disposedValue = false; // 要检测冗余调用

        /// <summary>
        /// Defines the _registerList.
        /// </summary>
        private List<Register>? _registerList;

        /// <summary>
        /// Gets or sets the GainStepInfo.
        /// </summary>
        public CurrentGainStepInfo GainStepInfo
        {
            // Returns the table InitData builds in the constructor, so the property is non-null
            // after construction unless a caller assigns null.
            get => _gainStepInfo;
            set
            {
                // Unlike the register properties, this setter has no equality check and sends
                // nothing through UCPropertyNotify. Replacing the table only refreshes bindings
                // and touches no register.
                _gainStepInfo = value;
                RaisePropertyChanged("GainStepInfo");
            }
        }

        /// <summary>
        /// Gets or sets the UCPropertyNotify.
        /// </summary>
        [JsonIgnore]
        public Action<List<UCPropertyNotifyModel>>? UCPropertyNotify { get; set; }


        /// <summary>
        /// Defines the _gainStepInfo.
        /// </summary>
        private CurrentGainStepInfo? _gainStepInfo;


        /// <summary>
        /// Defines the RGBCODE_LEN.
        /// </summary>
        public const int RGBCODE_LEN = 4;

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitData()
        {
            // The table is built only when none is held, so a second call keeps any table a caller
            // has already assigned through GainStepInfo.
            if (_gainStepInfo == null)
            {
                // The field is assigned directly rather than through GainStepInfo, so no
                // PropertyChanged is raised during construction, before any view is bound.
                _gainStepInfo = CreateDefineCurrentGainStepInfo();
            }
        }

        /// <summary>
        /// 初始化电压选择列表
        /// </summary>
        private void InitVDSVoltageItemList()
        {
            // Four entries, so the selected index 0 to 3 fits the two-bit field at bits 7..6 of
            // register 20 that SelectedRVDSVoltage writes. The text shown has no effect on the
            // value sent, which is the index alone.
            RVDSVoltageItemList = new ObservableCollection<string>() { "0.25V", "0.35V", "0.45V", "0.55V" };
            // Green gets its own collection instance with the same four entries, so each colour's
            // selector binds to a separate list.
            GVDSVoltageItemList = new ObservableCollection<string>() { "0.25V", "0.35V", "0.45V", "0.55V" };
            // Blue list, again a separate instance with the same four voltages in the same order,
            // so index 3 means the last entry on every colour.
            BVDSVoltageItemList = new ObservableCollection<string>() { "0.25V", "0.35V", "0.45V", "0.55V" };
        }

        /// <summary>
        /// 初始化灯电阻范围列表
        /// </summary>
        private void InitResistorSelectItemList()
        {
            // Three entries. The SelectedXResistorSelect setters write indexes 0 and 1 into bits
            // 5..4 of register 29 unchanged and index 2 as 3; RextRegToIndex maps register codes
            // back to these positions.
            RResistorSelectItemList = new ObservableCollection<string>() { "Rext<3K", "3K<=Rext<=10K", "Rext>10K" };
            // Green list. Its order must match the index-to-code mapping in
            // SelectedGResistorSelect, where the third entry corresponds to code 3.
            GResistorSelectItemList = new ObservableCollection<string>() { "Rext<3K", "3K<=Rext<=10K", "Rext>10K" };
            BResistorSelectItemList = new ObservableCollection<string>() { "Rext<3K", "3K<=Rext<=10K", "Rext>10K" };
        }

        /// <summary>
        /// 0-1-3 → 索引 0/1/2（UI 三档：&lt;3K / 3–10K / &gt;10K）
        /// </summary>
        private static int RextRegToIndex(int bits) =>
            bits >= 3 ? 2 : (bits == 1 ? 1 : 0);

        /// <summary>
        /// Gets or sets the BlankingLevR.
        /// </summary>
        public byte BlankingLevR
        {
            // Mirrors bits 2..0 of register 23 on the red byte, so meaningful values are 0 to 7.
            // For example 5 goes out as Value 5 with StartBitIndex 2 and EndBitIndex 0.
            get => _blankingLevR;
            set
            {
                // This equality guard matters when SetUCPropertyValue reloads registers: decoding
                // the value already held sends no register notification and raises no
                // PropertyChanged, so only real changes are echoed back out.
                if (value != _blankingLevR)
                {
                    // The backing field is updated before the callback runs, so a handler that
                    // reads BlankingLevR back sees the new value.
                    _blankingLevR = value;
                    // The callback takes a list so that one change can carry several fields, as
                    // EnableRemoveBadPoint does; here it holds one entry. Index is zero-based and
                    // equals the case label used for the same register in SetUCPropertyValue,
                    // which is register.Index minus one.
                    var model = new List<UCPropertyNotifyModel>
                    {
                        new()
                        {
                            // StartBitIndex is the high bit and EndBitIndex the low bit of the
                            // field, the same order in which UIntOperation.GetBitsValue is called
                            // when decoding, e.g. GetBitsValue(register.R, 2, 0) for this field.
                            Index = 23,
                            RGBType = RGBType.R,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    // With the null-conditional call the property still works before a callback is
                    // attached and after ClearReferences has set it to null; in those cases the
                    // value is only stored locally.
                    UCPropertyNotify?.Invoke(model);
                    // PropertyChanged is raised only after the register notification has been
                    // handed to the callback, so the two always happen in this order for a changed
                    // value.
                    RaisePropertyChanged(nameof(BlankingLevR));
                }
            }
        }

        /// <summary>
        /// Defines the _blankingLevR.
        /// </summary>
        private byte _blankingLevR;

        /// <summary>
        /// Gets or sets the BlankingLevG.
        /// </summary>
        public byte BlankingLevG
        {
            // Green copy of the blanking level: same register 23 and bits 2..0. Only RGBType.G
            // differs, so a change here targets the green byte alone.
            get => _blankingLevG;
            set
            {
                // Same guard as the red property: assigning the current value is a no-op with no
                // notification.
                if (value != _blankingLevG)
                {
                    _blankingLevG = value;
                    var model = new List<UCPropertyNotifyModel>
                    {
                        new()
                        {
                            // Index 23 is decoded in the case 23 branch of SetUCPropertyValue from
                            // register.G bits 2..0.
                            Index = 23,
                            RGBType = RGBType.G,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(BlankingLevG));
                }
            }
        }

        /// <summary>
        /// Defines the _blankingLevG.
        /// </summary>
        private byte _blankingLevG;

        /// <summary>
        /// Gets or sets the BlankingLevB.
        /// </summary>
        public byte BlankingLevB
        {
            // Blue copy of the blanking level, bits 2..0 of register 23 with RGBType.B; values
            // above 7 do not fit the three-bit field.
            get => _blankingLevB;
            set
            {
                if (value != _blankingLevB)
                {
                    _blankingLevB = value;
                    var model = new List<UCPropertyNotifyModel>
                    {
                        new()
                        {
                            // Decoded back from register.B bits 2..0 in the case 23 branch.
                            Index = 23,
                            RGBType = RGBType.B,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(BlankingLevB));
                }
            }
        }

        /// <summary>
        /// Defines the _blankingLevB.
        /// </summary>
        private byte _blankingLevB;

        /// <summary>
        /// Gets or sets the EliminateCharactersGhostLevelR.
        /// </summary>
        public byte EliminateCharactersGhostLevelR
        {
            // Bits 1..0 of register 22 on red, so values 0 to 3. The V byte of the same register
            // carries EletricLevel in bits 5..0, and the case 22 branch decodes both.
            get => _eliminateCharactersGhostLevelR;
            set
            {
                // A repeated value sends nothing, which keeps reloading register 22 from echoing
                // an unchanged field.
                if (value != _eliminateCharactersGhostLevelR)
                {
                    _eliminateCharactersGhostLevelR = value;
                    var model = new List<UCPropertyNotifyModel>
                    {
                        new()
                        {
                            // Two-bit field, e.g. value 2 is binary 10 in bits 1..0 (0x02 within
                            // the byte).
                            Index = 22,
                            RGBType = RGBType.R,
                            StartBitIndex = 1,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(EliminateCharactersGhostLevelR));
                }
            }
        }

        /// <summary>
        /// Defines the _eliminateCharactersGhostLevelR.
        /// </summary>
        private byte _eliminateCharactersGhostLevelR;

        /// <summary>
        /// Gets or sets the EliminateCharactersGhostLevelG.
        /// </summary>
        public byte EliminateCharactersGhostLevelG
        {
            // Green version of the ghost level at bits 1..0 of register 22, sent with RGBType.G.
            get => _eliminateCharactersGhostLevelG;
            set
            {
                if (value != _eliminateCharactersGhostLevelG)
                {
                    _eliminateCharactersGhostLevelG = value;
                    var model = new List<UCPropertyNotifyModel>
                    {
                        new()
                        {
                            // Same index and bit range as the red field; only the colour tag
                            // selects the byte.
                            Index = 22,
                            RGBType = RGBType.G,
                            StartBitIndex = 1,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(EliminateCharactersGhostLevelG));
                }
            }
        }

        /// <summary>
        /// Defines the _eliminateCharactersGhostLevelG.
        /// </summary>
        private byte _eliminateCharactersGhostLevelG;

        /// <summary>
        /// Gets or sets the EliminateCharactersGhostLevelB.
        /// </summary>
        public byte EliminateCharactersGhostLevelB
        {
            // Blue version of the ghost level at bits 1..0 of register 22.
            get => _eliminateCharactersGhostLevelB;
            set
            {
                if (value != _eliminateCharactersGhostLevelB)
                {
                    _eliminateCharactersGhostLevelB = value;
                    var model = new List<UCPropertyNotifyModel>
                    {
                        new()
                        {
                            // Decoded from register.B bits 1..0 in SetUCPropertyValue.
                            Index = 22,
                            RGBType = RGBType.B,
                            StartBitIndex = 1,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(EliminateCharactersGhostLevelB));
                }
            }
        }

        /// <summary>
        /// Defines the _eliminateCharactersGhostLevelB.
        /// </summary>
        private byte _eliminateCharactersGhostLevelB;

        /// <summary>
        /// Gets or sets the FirstLineDarkCompensationGradeR.
        /// </summary>
        public byte FirstLineDarkCompensationGradeR
        {
            // Bits 2..0 of register 24 per colour, values 0 to 7, decoded back from the same range
            // in the case 24 branch.
            get => _firstLineDarkCompensationGradeR;
            set
            {
                if (value != _firstLineDarkCompensationGradeR)
                {
                    _firstLineDarkCompensationGradeR = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // For example value 7 fills all three low bits, 0x07 within the byte.
                            Index = 24,
                            RGBType = RGBType.R,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(FirstLineDarkCompensationGradeR));
                }
            }
        }

        /// <summary>
        /// Defines the _firstLineDarkCompensationGradeR.
        /// </summary>
        private byte _firstLineDarkCompensationGradeR;

        /// <summary>
        /// Gets or sets the FirstLineDarkCompensationGradeG.
        /// </summary>
        public byte FirstLineDarkCompensationGradeG
        {
            // Green version of the first-line compensation grade, bits 2..0 of register 24.
            get => _firstLineDarkCompensationGradeG;
            set
            {
                if (value != _firstLineDarkCompensationGradeG)
                {
                    _firstLineDarkCompensationGradeG = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Register 24, RGBType.G, same three-bit range as red.
                            Index = 24,
                            RGBType = RGBType.G,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(FirstLineDarkCompensationGradeG));
                }
            }
        }

        /// <summary>
        /// Defines the _firstLineDarkCompensationGradeG.
        /// </summary>
        private byte _firstLineDarkCompensationGradeG;

        /// <summary>
        /// Gets or sets the FirstLineDarkCompensationGradeB.
        /// </summary>
        public byte FirstLineDarkCompensationGradeB
        {
            // Blue version of the first-line compensation grade, bits 2..0 of register 24.
            get => _firstLineDarkCompensationGradeB;
            set
            {
                if (value != _firstLineDarkCompensationGradeB)
                {
                    _firstLineDarkCompensationGradeB = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Register 24, RGBType.B; read back from register.B bits 2..0.
                            Index = 24,
                            RGBType = RGBType.B,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(FirstLineDarkCompensationGradeB));
                }
            }
        }

        /// <summary>
        /// Defines the _firstLineDarkCompensationGradeB.
        /// </summary>
        private byte _firstLineDarkCompensationGradeB;

        /// <summary>
        /// Gets or sets the LowGrayBlanceR.
        /// </summary>
        public byte LowGrayBlanceR
        {
            // Two-bit field at bits 3..2 of register 9, values 0 to 3. Value 2 is binary 10
            // shifted left two places, 0x08 within the byte. Bit 5 of the same register is one of
            // the two bits SmartEnergySave writes.
            get => _lowGrayBlanceR;
            set
            {
                if (value != _lowGrayBlanceR)
                {
                    _lowGrayBlanceR = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Because EndBitIndex is 2, the field starts at bit 2 rather than bit
                            // 0; decoding uses GetBitsValue(register.R, 3, 2) to match.
                            Index = 9,
                            RGBType = RGBType.R,
                            StartBitIndex = 3,
                            EndBitIndex = 2,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayBlanceR));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayBlanceR.
        /// </summary>
        private byte _lowGrayBlanceR;

        /// <summary>
        /// Gets or sets the LowGrayBlanceG.
        /// </summary>
        public byte LowGrayBlanceG
        {
            // Green version of the low-gray balance, bits 3..2 of register 9.
            get => _lowGrayBlanceG;
            set
            {
                if (value != _lowGrayBlanceG)
                {
                    _lowGrayBlanceG = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Same register 9 range as red, colour G.
                            Index = 9,
                            RGBType = RGBType.G,
                            StartBitIndex = 3,
                            EndBitIndex = 2,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayBlanceG));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayBlanceG.
        /// </summary>
        private byte _lowGrayBlanceG;

        /// <summary>
        /// Gets or sets the LowGrayBlanceB.
        /// </summary>
        public byte LowGrayBlanceB
        {
            // Blue version of the low-gray balance, bits 3..2 of register 9.
            get => _lowGrayBlanceB;
            set
            {
                if (value != _lowGrayBlanceB)
                {
                    _lowGrayBlanceB = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Decoded from register.B bits 3..2 in the case 9 branch.
                            Index = 9,
                            RGBType = RGBType.B,
                            StartBitIndex = 3,
                            EndBitIndex = 2,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayBlanceB));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayBlanceB.
        /// </summary>
        private byte _lowGrayBlanceB;

        /// <summary>
        /// Gets or sets the LowGrayCompensation1R.
        /// </summary>
        public byte LowGrayCompensation1R
        {
            // Bits 6..4 of register 18, values 0 to 7. The same byte holds EliminateLevel in bits
            // 2..0 and the bad-point flag in bit 3, so the case 18 branch decodes all three
            // together.
            get => _lowGrayCompensation1R;
            set
            {
                if (value != _lowGrayCompensation1R)
                {
                    _lowGrayCompensation1R = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Value 5, for example, is binary 101 shifted left four places, 0x50
                            // within the byte.
                            Index = 18,
                            RGBType = RGBType.R,
                            StartBitIndex = 6,
                            EndBitIndex = 4,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayCompensation1R));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayCompensation1R.
        /// </summary>
        private byte _lowGrayCompensation1R;

        /// <summary>
        /// Gets or sets the LowGrayCompensation1G.
        /// </summary>
        public byte LowGrayCompensation1G
        {
            // Green version of the first low-gray compensation, bits 6..4 of register 18.
            get => _lowGrayCompensation1G;
            set
            {
                if (value != _lowGrayCompensation1G)
                {
                    _lowGrayCompensation1G = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Register 18, RGBType.G, bits 6..4.
                            Index = 18,
                            RGBType = RGBType.G,
                            StartBitIndex = 6,
                            EndBitIndex = 4,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayCompensation1G));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayCompensation1G.
        /// </summary>
        private byte _lowGrayCompensation1G;

        /// <summary>
        /// Gets or sets the LowGrayCompensation1B.
        /// </summary>
        public byte LowGrayCompensation1B
        {
            // Blue version of the first low-gray compensation, bits 6..4 of register 18.
            get => _lowGrayCompensation1B;
            set
            {
                if (value != _lowGrayCompensation1B)
                {
                    _lowGrayCompensation1B = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Register 18, RGBType.B, bits 6..4.
                            Index = 18,
                            RGBType = RGBType.B,
                            StartBitIndex = 6,
                            EndBitIndex = 4,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayCompensation1B));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayCompensation1B.
        /// </summary>
        private byte _lowGrayCompensation1B;

        /// <summary>
        /// Gets or sets the LowGrayCompensation2R.
        /// </summary>
        public byte LowGrayCompensation2R
        {
            // Same 6..4 layout as LowGrayCompensation1 but in register 19. Bit 3 of register 19 is
            // also written by EnableRemoveBadPoint.
            get => _lowGrayCompensation2R;
            set
            {
                if (value != _lowGrayCompensation2R)
                {
                    _lowGrayCompensation2R = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Index 19 matches the case 19 branch, which decodes only this field
                            // for each colour.
                            Index = 19,
                            RGBType = RGBType.R,
                            StartBitIndex = 6,
                            EndBitIndex = 4,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayCompensation2R));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayCompensation2R.
        /// </summary>
        private byte _lowGrayCompensation2R;

        /// <summary>
        /// Gets or sets the LowGrayCompensation2G.
        /// </summary>
        public byte LowGrayCompensation2G
        {
            // Green version of the second low-gray compensation, bits 6..4 of register 19.
            get => _lowGrayCompensation2G;
            set
            {
                if (value != _lowGrayCompensation2G)
                {
                    _lowGrayCompensation2G = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Register 19, RGBType.G.
                            Index = 19,
                            RGBType = RGBType.G,
                            StartBitIndex = 6,
                            EndBitIndex = 4,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayCompensation2G));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayCompensation2G.
        /// </summary>
        private byte _lowGrayCompensation2G;

        /// <summary>
        /// Gets or sets the LowGrayCompensation2B.
        /// </summary>
        public byte LowGrayCompensation2B
        {
            // Blue version of the second low-gray compensation, bits 6..4 of register 19.
            get => _lowGrayCompensation2B;
            set
            {
                if (value != _lowGrayCompensation2B)
                {
                    _lowGrayCompensation2B = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Register 19, RGBType.B.
                            Index = 19,
                            RGBType = RGBType.B,
                            StartBitIndex = 6,
                            EndBitIndex = 4,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(LowGrayCompensation2B));
                }
            }
        }

        /// <summary>
        /// Defines the _lowGrayCompensation2B.
        /// </summary>
        private byte _lowGrayCompensation2B;

        /// <summary>
        /// Gets or sets the ROutResRegulation1.
        /// </summary>
        public byte ROutResRegulation1
        {
            // Register 13 holds two two-bit fields per colour: bits 7..6 here and bits 5..4 for
            // ROutResRegulation2. Value 3 fills bits 7 and 6, 0xC0 within the byte.
            get => _rOutResRegulation1;
            set
            {
                if (_rOutResRegulation1 != value)
                {
                    _rOutResRegulation1 = value;
                    // This group builds the model directly and wraps it in a one-item list when
                    // invoking, which has the same effect as the list initialiser used above.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 13,
                        RGBType = RGBType.R,
                        StartBitIndex = 7,
                        EndBitIndex = 6,
                        Value = value
                    };
                    // The single model goes to the same callback as every other field; the order
                    // of notification then PropertyChanged is the same.
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(ROutResRegulation1));
                }
            }
        }

        /// <summary>
        /// Defines the _rOutResRegulation1.
        /// </summary>
        private byte _rOutResRegulation1;

        /// <summary>
        /// Gets or sets the GOutResRegulation1.
        /// </summary>
        public byte GOutResRegulation1
        {
            // Green version of the upper output field, bits 7..6 of register 13.
            get => _gOutResRegulation1;
            set
            {
                if (_gOutResRegulation1 != value)
                {
                    _gOutResRegulation1 = value;
                    // Register 13, RGBType.G, bits 7..6.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 13,
                        RGBType = RGBType.G,
                        StartBitIndex = 7,
                        EndBitIndex = 6,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(GOutResRegulation1));
                }
            }
        }

        /// <summary>
        /// Defines the _gOutResRegulation1.
        /// </summary>
        private byte _gOutResRegulation1;

        /// <summary>
        /// Gets or sets the BOutResRegulation1.
        /// </summary>
        public byte BOutResRegulation1
        {
            // Blue version of the upper output field, bits 7..6 of register 13.
            get => _bOutResRegulation1;
            set
            {
                if (_bOutResRegulation1 != value)
                {
                    _bOutResRegulation1 = value;
                    // Register 13, RGBType.B, bits 7..6.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 13,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 6,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(BOutResRegulation1));
                }
            }
        }

        /// <summary>
        /// Defines the _bOutResRegulation1.
        /// </summary>
        private byte _bOutResRegulation1;

        /// <summary>
        /// Gets or sets the ROutResRegulation2.
        /// </summary>
        public byte ROutResRegulation2
        {
            // Lower two-bit field of register 13, bits 5..4. Value 3 corresponds to 0x30 within
            // the byte, next to the 7..6 field of ROutResRegulation1.
            get => _rOutResRegulation2;
            set
            {
                if (_rOutResRegulation2 != value)
                {
                    _rOutResRegulation2 = value;
                    // Same register index as ROutResRegulation1; only the bit range differs, so
                    // the two fields are decoded in one case 13 branch.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 13,
                        RGBType = RGBType.R,
                        StartBitIndex = 5,
                        EndBitIndex = 4,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(ROutResRegulation2));
                }
            }
        }

        /// <summary>
        /// Defines the _rOutResRegulation2.
        /// </summary>
        private byte _rOutResRegulation2;

        /// <summary>
        /// Gets or sets the GOutResRegulation2.
        /// </summary>
        public byte GOutResRegulation2
        {
            // Green version of the lower output field, bits 5..4 of register 13.
            get => _gOutResRegulation2;
            set
            {
                if (_gOutResRegulation2 != value)
                {
                    _gOutResRegulation2 = value;
                    // Register 13, RGBType.G, bits 5..4.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 13,
                        RGBType = RGBType.G,
                        StartBitIndex = 5,
                        EndBitIndex = 4,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(GOutResRegulation2));
                }
            }
        }

        /// <summary>
        /// Defines the _gOutResRegulation2.
        /// </summary>
        private byte _gOutResRegulation2;

        /// <summary>
        /// Gets or sets the BOutResRegulation2.
        /// </summary>
        public byte BOutResRegulation2
        {
            // Blue version of the lower output field, bits 5..4 of register 13.
            get => _bOutResRegulation2;
            set
            {
                if (_bOutResRegulation2 != value)
                {
                    _bOutResRegulation2 = value;
                    // Register 13, RGBType.B, bits 5..4.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 13,
                        RGBType = RGBType.B,
                        StartBitIndex = 5,
                        EndBitIndex = 4,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(BOutResRegulation2));
                }
            }
        }

        /// <summary>
        /// Defines the _bOutResRegulation2.
        /// </summary>
        private byte _bOutResRegulation2;


        /// <summary>
        /// Gets or sets the RVDSVoltageItemList.
        /// </summary>
        public ObservableCollection<string> RVDSVoltageItemList
        {
            // Replacing the collection raises PropertyChanged on every set and writes no register,
            // unlike the selection setters that follow.
            get { return _rVDSVoltageItemList; }
            set
            {
                // The constructor assigns this through InitVDSVoltageItemList, so the list is
                // never null afterwards unless a caller assigns null.
                _rVDSVoltageItemList = value;
                RaisePropertyChanged("RVDSVoltageItemList");
            }
        }

        /// <summary>
        /// Defines the _rVDSVoltageItemList.
        /// </summary>
        private ObservableCollection<string> _rVDSVoltageItemList;

        /// <summary>
        /// Gets or sets the SelectedRVDSVoltage.
        /// </summary>
        public int SelectedRVDSVoltage
        {
            // The selected combo box index, 0 to 3, is written unchanged as a two-bit value into
            // bits 7..6 of register 20. For example index 2 is binary 10 there, 0x80 within the
            // byte.
            get => _selectedRVDSVoltage;
            set
            {
                if (value != _selectedRVDSVoltage)
                {
                    _selectedRVDSVoltage = value;
                    // The cast to byte keeps the low eight bits of the int; indexes 0 to 3 pass
                    // through unchanged.
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Register 20 is shared: its bits 5..0 hold RCurrentGain. That is why
                            // the case 20 branch decodes the gains and the voltage selections
                            // together.
                            Index = 20,
                            RGBType = RGBType.R,
                            StartBitIndex = 7,
                            EndBitIndex = 6,
                            Value = (byte)value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged("SelectedRVDSVoltage");
                }
            }
        }

        /// <summary>
        /// 选择导通电压索引
        /// </summary>
        private int _selectedRVDSVoltage;

        /// <summary>
        /// Gets or sets the GVDSVoltageItemList.
        /// </summary>
        public ObservableCollection<string> GVDSVoltageItemList
        {
            // Green voltage list; replacing it refreshes bindings only.
            get { return _gVDSVoltageItemList; }
            set
            {
                _gVDSVoltageItemList = value;
                RaisePropertyChanged("GVDSVoltageItemList");
            }
        }

        /// <summary>
        /// Defines the _gVDSVoltageItemList.
        /// </summary>
        private ObservableCollection<string> _gVDSVoltageItemList;

        /// <summary>
        /// Gets or sets the SelectedGVDSVoltage.
        /// </summary>
        public int SelectedGVDSVoltage
        {
            // Green voltage selection, written to bits 7..6 of register 20 with RGBType.G.
            get => _selectedGVDSVoltage;
            set
            {
                if (value != _selectedGVDSVoltage)
                {
                    _selectedGVDSVoltage = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Shares register 20 with GCurrentGain in bits 5..0 of the green byte.
                            Index = 20,
                            RGBType = RGBType.G,
                            StartBitIndex = 7,
                            EndBitIndex = 6,
                            Value = (byte)value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged("SelectedGVDSVoltage");
                }
            }
        }

        /// <summary>
        /// 选择导通电压索引
        /// </summary>
        private int _selectedGVDSVoltage;

        /// <summary>
        /// Gets or sets the BVDSVoltageItemList.
        /// </summary>
        public ObservableCollection<string> BVDSVoltageItemList
        {
            // Blue voltage list; replacing it refreshes bindings only.
            get { return _bVDSVoltageItemList; }
            set
            {
                _bVDSVoltageItemList = value;
                RaisePropertyChanged("BVDSVoltageItemList");
            }
        }

        /// <summary>
        /// Defines the _bVDSVoltageItemList.
        /// </summary>
        private ObservableCollection<string> _bVDSVoltageItemList;

        /// <summary>
        /// Gets or sets the SelectedBVDSVoltage.
        /// </summary>
        public int SelectedBVDSVoltage
        {
            // Blue voltage selection, written to bits 7..6 of register 20 with RGBType.B.
            get => _selectedBVDSVoltage;
            set
            {
                if (value != _selectedBVDSVoltage)
                {
                    _selectedBVDSVoltage = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Shares register 20 with BCurrentGain in bits 5..0 of the blue byte.
                            Index = 20,
                            RGBType = RGBType.B,
                            StartBitIndex = 7,
                            EndBitIndex = 6,
                            Value = (byte)value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged("SelectedBVDSVoltage");
                }
            }
        }

        /// <summary>
        /// 选择导通电压索引
        /// </summary>
        private int _selectedBVDSVoltage;


        /// <summary>
        /// Gets or sets the RLEDShortCircuitOpt1Time.
        /// </summary>
        public byte RLEDShortCircuitOpt1Time
        {
            // The UI value is one more than the stored field. The setter writes value - 1 into
            // bits 6..5 of register 17 and SetUCPropertyValue adds 1 when reading, so UI values 1
            // to 4 map to field values 0 to 3; for example 3 is written as binary 10.
            get => _rLEDShortCircuitOpt1Time;
            set
            {
                if (_rLEDShortCircuitOpt1Time != value)
                {
                    _rLEDShortCircuitOpt1Time = value;
                    // Value is assigned an int here because byte minus int yields int.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 17,
                        RGBType = RGBType.R,
                        StartBitIndex = 6,
                        EndBitIndex = 5,
                        Value = value - 1
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(RLEDShortCircuitOpt1Time));
                }
            }
        }

        /// <summary>
        /// Defines the _rLEDShortCircuitOpt1Time.
        /// </summary>
        private byte _rLEDShortCircuitOpt1Time;

        /// <summary>
        /// Gets or sets the GLEDShortCircuitOpt1Time.
        /// </summary>
        public byte GLEDShortCircuitOpt1Time
        {
            // Green version of the first short-circuit time, also stored one lower in bits 6..5 of
            // register 17.
            get => _gLEDShortCircuitOpt1Time;
            set
            {
                if (_gLEDShortCircuitOpt1Time != value)
                {
                    _gLEDShortCircuitOpt1Time = value;
                    // Register 17, RGBType.G, value - 1.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 17,
                        RGBType = RGBType.G,
                        StartBitIndex = 6,
                        EndBitIndex = 5,
                        Value = value - 1
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(GLEDShortCircuitOpt1Time));
                }
            }
        }

        /// <summary>
        /// Defines the _gLEDShortCircuitOpt1Time.
        /// </summary>
        private byte _gLEDShortCircuitOpt1Time;

        /// <summary>
        /// Gets or sets the BLEDShortCircuitOpt1Time.
        /// </summary>
        public byte BLEDShortCircuitOpt1Time
        {
            // Blue version of the first short-circuit time, stored one lower in bits 6..5 of
            // register 17.
            get => _bLEDShortCircuitOpt1Time;
            set
            {
                if (_bLEDShortCircuitOpt1Time != value)
                {
                    _bLEDShortCircuitOpt1Time = value;
                    // Register 17, RGBType.B, value - 1; the decode adds the one back.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 17,
                        RGBType = RGBType.B,
                        StartBitIndex = 6,
                        EndBitIndex = 5,
                        Value = value - 1
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(BLEDShortCircuitOpt1Time));
                }
            }
        }

        /// <summary>
        /// Defines the _bLEDShortCircuitOpt1Time.
        /// </summary>
        private byte _bLEDShortCircuitOpt1Time;

        /// <summary>
        /// Gets or sets the RLEDShortCircuitOpt1.
        /// </summary>
        public byte RLEDShortCircuitOpt1
        {
            // Low nibble, bits 3..0 of register 28, values 0 to 15. The high nibble of the same
            // byte is RLEDShortCircuitOpt2, so both are decoded in case 28.
            get => _rLEDShortCircuitOpt1;
            set
            {
                if (_rLEDShortCircuitOpt1 != value)
                {
                    _rLEDShortCircuitOpt1 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 28,
                        RGBType = RGBType.R,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(RLEDShortCircuitOpt1));
                }
            }
        }

        /// <summary>
        /// Defines the _rLEDShortCircuitOpt1.
        /// </summary>
        private byte _rLEDShortCircuitOpt1;

        /// <summary>
        /// Gets or sets the GLEDShortCircuitOpt1.
        /// </summary>
        public byte GLEDShortCircuitOpt1
        {
            // Green version, bits 3..0 of register 28.
            get => _gLEDShortCircuitOpt1;
            set
            {
                if (_gLEDShortCircuitOpt1 != value)
                {
                    _gLEDShortCircuitOpt1 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 28,
                        RGBType = RGBType.G,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(GLEDShortCircuitOpt1));
                }
            }
        }

        /// <summary>
        /// Defines the _gLEDShortCircuitOpt1.
        /// </summary>
        private byte _gLEDShortCircuitOpt1;

        /// <summary>
        /// Gets or sets the BLEDShortCircuitOpt1.
        /// </summary>
        public byte BLEDShortCircuitOpt1
        {
            // Blue version, bits 3..0 of register 28.
            get => _bLEDShortCircuitOpt1;
            set
            {
                if (_bLEDShortCircuitOpt1 != value)
                {
                    _bLEDShortCircuitOpt1 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 28,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(BLEDShortCircuitOpt1));
                }
            }
        }

        /// <summary>
        /// Defines the _bLEDShortCircuitOpt1.
        /// </summary>
        private byte _bLEDShortCircuitOpt1;

        /// <summary>
        /// Gets or sets the RLEDShortCircuitOpt2.
        /// </summary>
        public byte RLEDShortCircuitOpt2
        {
            // High nibble, bits 7..4 of register 28. Value 9, for example, corresponds to 0x90
            // within the byte.
            get => _rLEDShortCircuitOpt2;
            set
            {
                if (_rLEDShortCircuitOpt2 != value)
                {
                    _rLEDShortCircuitOpt2 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 28,
                        RGBType = RGBType.R,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(RLEDShortCircuitOpt2));
                }
            }
        }

        /// <summary>
        /// Defines the _rLEDShortCircuitOpt2.
        /// </summary>
        private byte _rLEDShortCircuitOpt2;

        /// <summary>
        /// Gets or sets the GLEDShortCircuitOpt2.
        /// </summary>
        public byte GLEDShortCircuitOpt2
        {
            // Green version of the high nibble of register 28.
            get => _gLEDShortCircuitOpt2;
            set
            {
                if (_gLEDShortCircuitOpt2 != value)
                {
                    _gLEDShortCircuitOpt2 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 28,
                        RGBType = RGBType.G,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(GLEDShortCircuitOpt2));
                }
            }
        }

        /// <summary>
        /// Defines the _gLEDShortCircuitOpt2.
        /// </summary>
        private byte _gLEDShortCircuitOpt2;

        /// <summary>
        /// Gets or sets the BLEDShortCircuitOpt2.
        /// </summary>
        public byte BLEDShortCircuitOpt2
        {
            // Blue version of the high nibble of register 28.
            get => _bLEDShortCircuitOpt2;
            set
            {
                if (_bLEDShortCircuitOpt2 != value)
                {
                    _bLEDShortCircuitOpt2 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 28,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(BLEDShortCircuitOpt2));
                }
            }
        }

        /// <summary>
        /// Defines the _bLEDShortCircuitOpt2.
        /// </summary>
        private byte _bLEDShortCircuitOpt2;

        /// <summary>
        /// Gets or sets the RLEDShortCircuitOpt3.
        /// </summary>
        public byte RLEDShortCircuitOpt3
        {
            // Bits 3..0 of register 27, values 0 to 15. Bit 7 of the same register is the enable
            // flag RLEDShortCircuitOpt3En.
            get => _rLEDShortCircuitOpt3;
            set
            {
                if (_rLEDShortCircuitOpt3 != value)
                {
                    _rLEDShortCircuitOpt3 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 27,
                        RGBType = RGBType.R,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(RLEDShortCircuitOpt3));
                }
            }
        }

        /// <summary>
        /// Defines the _rLEDShortCircuitOpt3.
        /// </summary>
        private byte _rLEDShortCircuitOpt3;

        /// <summary>
        /// Gets or sets the GLEDShortCircuitOpt3.
        /// </summary>
        public byte GLEDShortCircuitOpt3
        {
            // Green version, bits 3..0 of register 27.
            get => _gLEDShortCircuitOpt3;
            set
            {
                if (_gLEDShortCircuitOpt3 != value)
                {
                    _gLEDShortCircuitOpt3 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 27,
                        RGBType = RGBType.G,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(GLEDShortCircuitOpt3));
                }
            }
        }

        /// <summary>
        /// Defines the _gLEDShortCircuitOpt3.
        /// </summary>
        private byte _gLEDShortCircuitOpt3;

        /// <summary>
        /// Gets or sets the BLEDShortCircuitOpt3.
        /// </summary>
        public byte BLEDShortCircuitOpt3
        {
            // Blue version, bits 3..0 of register 27.
            get => _bLEDShortCircuitOpt3;
            set
            {
                if (_bLEDShortCircuitOpt3 != value)
                {
                    _bLEDShortCircuitOpt3 = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 27,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(BLEDShortCircuitOpt3));
                }
            }
        }

        /// <summary>
        /// Defines the _bLEDShortCircuitOpt3.
        /// </summary>
        private byte _bLEDShortCircuitOpt3;

        /// <summary>
        /// Gets or sets the RLEDShortCircuitOpt3En.
        /// </summary>
        public bool RLEDShortCircuitOpt3En
        {
            // Single-bit flag at bit 7 of register 27. Convert.ToInt32 turns true into 1 and false
            // into 0, and SetUCPropertyValue reads the bit back as true only when it equals 1.
            get => _rLEDShortCircuitOpt3En;
            set
            {
                if (_rLEDShortCircuitOpt3En != value)
                {
                    _rLEDShortCircuitOpt3En = value;
                    // StartBitIndex and EndBitIndex are both 7, so the field is exactly one bit
                    // wide.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 27,
                        RGBType = RGBType.R,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = Convert.ToInt32(value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(RLEDShortCircuitOpt3En));
                }
            }
        }

        /// <summary>
        /// Defines the _rLEDShortCircuitOpt3En.
        /// </summary>
        private bool _rLEDShortCircuitOpt3En;

        /// <summary>
        /// Gets or sets the GLEDShortCircuitOpt3En.
        /// </summary>
        public bool GLEDShortCircuitOpt3En
        {
            // Green enable flag, bit 7 of register 27.
            get => _gLEDShortCircuitOpt3En;
            set
            {
                if (_gLEDShortCircuitOpt3En != value)
                {
                    _gLEDShortCircuitOpt3En = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 27,
                        RGBType = RGBType.G,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = Convert.ToInt32(value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(GLEDShortCircuitOpt3En));
                }
            }
        }

        /// <summary>
        /// Defines the _gLEDShortCircuitOpt3En.
        /// </summary>
        private bool _gLEDShortCircuitOpt3En;

        /// <summary>
        /// Gets or sets the BLEDShortCircuitOpt3En.
        /// </summary>
        public bool BLEDShortCircuitOpt3En
        {
            // Blue enable flag, bit 7 of register 27.
            get => _bLEDShortCircuitOpt3En;
            set
            {
                if (_bLEDShortCircuitOpt3En != value)
                {
                    _bLEDShortCircuitOpt3En = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 27,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = Convert.ToInt32(value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(BLEDShortCircuitOpt3En));
                }
            }
        }

        /// <summary>
        /// Defines the _bLEDShortCircuitOpt3En.
        /// </summary>
        private bool _bLEDShortCircuitOpt3En;


        /// <summary>
        /// Gets or sets the CouplingOptimizationWayR.
        /// </summary>
        public byte CouplingOptimizationWayR
        {
            // Bit 7 of register 10 on red. The property is a byte, but only 0 and 1 fit the
            // one-bit field. Bits 5..0 of the same register belong to CrossBoardOptimization1R.
            get => _couplingOptimizationWayR;
            set
            {
                if (value != _couplingOptimizationWayR)
                {
                    _couplingOptimizationWayR = value;
                    // The initialiser lists RGBType before Index; the order of member initialisers
                    // does not change the model.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        RGBType = RGBType.R,
                        Index = 10,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CouplingOptimizationWayR));
                }
            }
        }

        /// <summary>
        /// Defines the _couplingOptimizationWayR.
        /// </summary>
        private byte _couplingOptimizationWayR;

        /// <summary>
        /// Gets or sets the CouplingOptimizationWayG.
        /// </summary>
        public byte CouplingOptimizationWayG
        {
            // Green version, bit 7 of register 10.
            get => _couplingOptimizationWayG;
            set
            {
                if (value != _couplingOptimizationWayG)
                {
                    _couplingOptimizationWayG = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        RGBType = RGBType.G,
                        Index = 10,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CouplingOptimizationWayG));
                }
            }
        }

        /// <summary>
        /// Defines the _couplingOptimizationWayG.
        /// </summary>
        private byte _couplingOptimizationWayG;

        /// <summary>
        /// Gets or sets the CouplingOptimizationWayB.
        /// </summary>
        public byte CouplingOptimizationWayB
        {
            // Blue version, bit 7 of register 10.
            get => _couplingOptimizationWayB;
            set
            {
                if (value != _couplingOptimizationWayB)
                {
                    _couplingOptimizationWayB = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        RGBType = RGBType.B,
                        Index = 10,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CouplingOptimizationWayB));
                }
            }
        }

        /// <summary>
        /// Defines the _couplingOptimizationWayB.
        /// </summary>
        private byte _couplingOptimizationWayB;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization1R.
        /// </summary>
        public byte CrossBoardOptimization1R
        {
            // Six-bit field at bits 5..0 of register 10, values 0 to 63. For example 40 is binary
            // 101000, 0x28 within the byte.
            get => _crossBoardOptimization1R;
            set
            {
                if (value != _crossBoardOptimization1R)
                {
                    _crossBoardOptimization1R = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 10,
                        RGBType = RGBType.R,
                        StartBitIndex = 5,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization1R));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization1R.
        /// </summary>
        private byte _crossBoardOptimization1R;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization1G.
        /// </summary>
        public byte CrossBoardOptimization1G
        {
            // Green version, bits 5..0 of register 10.
            get => _crossBoardOptimization1G;
            set
            {
                if (value != _crossBoardOptimization1G)
                {
                    _crossBoardOptimization1G = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 10,
                        RGBType = RGBType.G,
                        StartBitIndex = 5,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization1G));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization1G.
        /// </summary>
        private byte _crossBoardOptimization1G;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization1B.
        /// </summary>
        public byte CrossBoardOptimization1B
        {
            // Blue version, bits 5..0 of register 10.
            get => _crossBoardOptimization1B;
            set
            {
                if (value != _crossBoardOptimization1B)
                {
                    _crossBoardOptimization1B = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 10,
                        RGBType = RGBType.B,
                        StartBitIndex = 5,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization1B));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization1B.
        /// </summary>
        private byte _crossBoardOptimization1B;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization2R.
        /// </summary>
        public byte CrossBoardOptimization2R
        {
            // Bits 2..0 of register 25, values 0 to 7. Bit 7 of the same register is its enable,
            // CrossBoardOptimization2EnR.
            get => _crossBoardOptimization2R;
            set
            {
                if (value != _crossBoardOptimization2R)
                {
                    _crossBoardOptimization2R = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 25,
                        RGBType = RGBType.R,
                        StartBitIndex = 2,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization2R));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization2R.
        /// </summary>
        private byte _crossBoardOptimization2R;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization2G.
        /// </summary>
        public byte CrossBoardOptimization2G
        {
            // Green version, bits 2..0 of register 25.
            get => _crossBoardOptimization2G;
            set
            {
                if (value != _crossBoardOptimization2G)
                {
                    _crossBoardOptimization2G = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 25,
                        RGBType = RGBType.G,
                        StartBitIndex = 2,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization2G));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization2G.
        /// </summary>
        private byte _crossBoardOptimization2G;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization2B.
        /// </summary>
        public byte CrossBoardOptimization2B
        {
            // Blue version, bits 2..0 of register 25.
            get => _crossBoardOptimization2B;
            set
            {
                if (value != _crossBoardOptimization2B)
                {
                    _crossBoardOptimization2B = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 25,
                        RGBType = RGBType.B,
                        StartBitIndex = 2,
                        EndBitIndex = 0,
                        Value = value
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization2B));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization2B.
        /// </summary>
        private byte _crossBoardOptimization2B;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization2EnR.
        /// </summary>
        public bool CrossBoardOptimization2EnR
        {
            // One-bit enable at bit 7 of register 25; true sends 1 and false sends 0.
            get => _crossBoardOptimization2EnR;
            set
            {
                if (value != _crossBoardOptimization2EnR)
                {
                    _crossBoardOptimization2EnR = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 25,
                        RGBType = RGBType.R,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = Convert.ToInt32(value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization2EnR));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization2EnR.
        /// </summary>
        private bool _crossBoardOptimization2EnR;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization2EnG.
        /// </summary>
        public bool CrossBoardOptimization2EnG
        {
            // Green enable, bit 7 of register 25.
            get => _crossBoardOptimization2EnG;
            set
            {
                if (value != _crossBoardOptimization2EnG)
                {
                    _crossBoardOptimization2EnG = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 25,
                        RGBType = RGBType.G,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = Convert.ToInt32(value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization2EnG));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization2EnG.
        /// </summary>
        private bool _crossBoardOptimization2EnG;

        /// <summary>
        /// Gets or sets the CrossBoardOptimization2EnB.
        /// </summary>
        public bool CrossBoardOptimization2EnB
        {
            // Blue enable, bit 7 of register 25.
            get => _crossBoardOptimization2EnB;
            set
            {
                if (value != _crossBoardOptimization2EnB)
                {
                    _crossBoardOptimization2EnB = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 25,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 7,
                        Value = Convert.ToInt32(value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged(nameof(CrossBoardOptimization2EnB));
                }
            }
        }

        /// <summary>
        /// Defines the _crossBoardOptimization2EnB.
        /// </summary>
        private bool _crossBoardOptimization2EnB;

        /// <summary>
        /// Gets or sets the RResistorSelectItemList.
        /// </summary>
        public ObservableCollection<string> RResistorSelectItemList
        {
            // The field is nullable, but InitResistorSelectItemList assigns it from the
            // constructor, so the getter returns a list after construction.
            get => _rResistorSelectItemList;
            set
            {
                _rResistorSelectItemList = value;
                RaisePropertyChanged("RResistorSelectItemList");
            }
        }

        /// <summary>
        /// Defines the _rResistorSelectItemList.
        /// </summary>
        private ObservableCollection<string>? _rResistorSelectItemList;

        /// <summary>
        /// Gets or sets the SelectedRResistorSelect.
        /// </summary>
        public int SelectedRResistorSelect
        {
            // Maps the UI index to a register code: 0 stays 0, 1 stays 1 and 2 becomes 3 in bits
            // 5..4 of register 29. Reading back goes through RextRegToIndex, so a stored 3 shows
            // as index 2 and each of the three choices round-trips to itself.
            get => _selectedRResistorSelect;
            set
            {
                if (value != _selectedRResistorSelect)
                {
                    _selectedRResistorSelect = value;
                    // For example selecting the third entry sends Value 3, which is binary 11 in
                    // bits 5..4, 0x30 within the byte.
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 29,
                        RGBType = RGBType.R,
                        StartBitIndex = 5,
                        EndBitIndex = 4,
                        Value = (byte)(value == 2 ? 3 : value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged("SelectedRResistorSelect");
                }
            }
        }

        /// <summary>
        /// Defines the _selectedRResistorSelect.
        /// </summary>
        private int _selectedRResistorSelect;

        /// <summary>
        /// Gets or sets the GResistorSelectItemList.
        /// </summary>
        public ObservableCollection<string> GResistorSelectItemList
        {
            // Green resistor list; replacing it refreshes bindings only.
            get => _gResistorSelectItemList;
            set
            {
                _gResistorSelectItemList = value;
                RaisePropertyChanged("GResistorSelectItemList");
            }
        }

        /// <summary>
        /// Defines the _gResistorSelectItemList.
        /// </summary>
        private ObservableCollection<string>? _gResistorSelectItemList;

        /// <summary>
        /// Gets or sets the SelectedGResistorSelect.
        /// </summary>
        public int SelectedGResistorSelect
        {
            // Green selection, same index-to-code mapping into bits 5..4 of register 29 with
            // RGBType.G.
            get => _selectedGResistorSelect;
            set
            {
                if (value != _selectedGResistorSelect)
                {
                    _selectedGResistorSelect = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 29,
                        RGBType = RGBType.G,
                        StartBitIndex = 5,
                        EndBitIndex = 4,
                        Value = (byte)(value == 2 ? 3 : value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged("SelectedGResistorSelect");
                }
            }
        }

        /// <summary>
        /// Defines the _selectedGResistorSelect.
        /// </summary>
        private int _selectedGResistorSelect;

        /// <summary>
        /// Gets or sets the BResistorSelectItemList.
        /// </summary>
        public ObservableCollection<string> BResistorSelectItemList
        {
            // Blue resistor list; replacing it refreshes bindings only.
            get => _bResistorSelectItemList;
            set
            {
                _bResistorSelectItemList = value;
                RaisePropertyChanged("BResistorSelectItemList");
            }
        }

        /// <summary>
        /// Defines the _bResistorSelectItemList.
        /// </summary>
        private ObservableCollection<string>? _bResistorSelectItemList;

        /// <summary>
        /// Gets or sets the SelectedBResistorSelect.
        /// </summary>
        public int SelectedBResistorSelect
        {
            // Blue selection, same mapping into bits 5..4 of register 29 with RGBType.B.
            get => _selectedBResistorSelect;
            set
            {
                if (value != _selectedBResistorSelect)
                {
                    _selectedBResistorSelect = value;
                    UCPropertyNotifyModel model = new UCPropertyNotifyModel()
                    {
                        Index = 29,
                        RGBType = RGBType.B,
                        StartBitIndex = 5,
                        EndBitIndex = 4,
                        Value = (byte)(value == 2 ? 3 : value)
                    };
                    UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { model });
                    RaisePropertyChanged("SelectedBResistorSelect");
                }
            }
        }

        /// <summary>
        /// Defines the _selectedBResistorSelect.
        /// </summary>
        private int _selectedBResistorSelect;


        /// <summary>
        /// Gets or sets the EliminateLevelR.
        /// </summary>
        public byte EliminateLevelR
        {
            // Bits 2..0 of register 18, values 0 to 7. After SetUCPropertyValue decodes this field
            // it copies the value into every panel in ListTransfer, so the level matches across
            // them.
            get => _eliminateLevelR;
            set
            {
                if (value != _eliminateLevelR)
                {
                    _eliminateLevelR = value;
                    // One entry for the red byte; the enable bit 3 and the compensation bits 6..4
                    // of the same register are sent by their own properties.
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            Index = 18,
                            RGBType = RGBType.R,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(EliminateLevelR));
                }
            }
        }

        /// <summary>
        /// Defines the _eliminateLevelR.
        /// </summary>
        private byte _eliminateLevelR;

        /// <summary>
        /// Gets or sets the EliminateLevelG.
        /// </summary>
        public byte EliminateLevelG
        {
            // Green version, bits 2..0 of register 18, also copied to every panel after decoding.
            get => _eliminateLevelG;
            set
            {
                if (value != _eliminateLevelG)
                {
                    _eliminateLevelG = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            Index = 18,
                            RGBType = RGBType.G,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(EliminateLevelG));
                }
            }
        }

        /// <summary>
        /// Defines the _eliminateLevelG.
        /// </summary>
        private byte _eliminateLevelG;

        /// <summary>
        /// Gets or sets the EliminateLevelB.
        /// </summary>
        public byte EliminateLevelB
        {
            // Blue version, bits 2..0 of register 18, also copied to every panel after decoding.
            get => _eliminateLevelB;
            set
            {
                if (value != _eliminateLevelB)
                {
                    _eliminateLevelB = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            Index = 18,
                            RGBType = RGBType.B,
                            StartBitIndex = 2,
                            EndBitIndex = 0,
                            Value = value
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(EliminateLevelB));
                }
            }
        }

        /// <summary>
        /// Defines the _eliminateLevelB.
        /// </summary>
        private byte _eliminateLevelB;

        /// <summary>
        /// Gets or sets the EletricLevel.
        /// </summary>
        public byte EletricLevel
        {
            // EletricLevel is a level number, not the raw field. Level 1 writes 0x1F, 3 writes
            // 0x07, 4 writes 0x03, and any other value, including 2, writes 0x0F into bits 5..0 of
            // the V byte of register 22.
            get => _eletricLevel;
            set
            {
                if (value != _eletricLevel)
                {
                    _eletricLevel = value;
                    // The chain is tested in order; for example level 0 or 5 matches none of the
                    // first three tests and falls through to 0x0F, so it reads back later as level
                    // 2.
                    byte eRValue =
                        value == 1 ? (byte)0x1F :
                        value == 3 ? (byte)0x07 :
                        value == 4 ? (byte)0x03 :
                        (byte)0x0F;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // RGBType.V selects the V byte rather than a colour byte, matching
                            // register.V in the case 22 decode.
                            Index = 22,
                            RGBType = RGBType.V,
                            StartBitIndex = 5,
                            EndBitIndex = 0,
                            Value = eRValue
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(EletricLevel));
                }
            }
        }

        /// <summary>
        /// Defines the _eletricLevel.
        /// </summary>
        private byte _eletricLevel;

        // 记录去除坏点按钮是否被点击
        private bool _enableRemoveBadPoint = false;

        /// <summary>
        /// Gets or sets a value indicating whether EnableRemoveBadPoint.
        /// </summary>
        public bool EnableRemoveBadPoint
        {
            // Returns the last value assigned, whether from the UI or from decoding register 18.
            get { return _enableRemoveBadPoint; }
            set
            {
                // Unlike the other setters there is no equality check. Each assignment, even of
                // the current value, updates the scan board info flag when that info exists and
                // sends both notifications.
                if (CommonConstValue.Instance.ReceiverCardInstance?.Scanboard02Info != null)
                {
                    // The scan board info is updated before the local field and the notifications,
                    // and is skipped when the receiver card or its Scanboard02Info is null.
                    CommonConstValue.Instance.ReceiverCardInstance.Scanboard02Info.IsCommonStarSwipPoint = value;
                }
                _enableRemoveBadPoint = value;

                // The flag goes to bit 3 of both register 18 and register 19 with RGBType.COMMON;
                // SetUCPropertyValue decodes it from bit 3 of the red byte of register 18.
                int removeBadPointValue = value ? 1 : 0;
                var model = new List<UCPropertyNotifyModel>()
                {
                    new()
                    {
                        Index = 18,
                        RGBType = RGBType.COMMON,
                        StartBitIndex = 3,
                        EndBitIndex = 3,
                        Value = removeBadPointValue
                    },
                    new()
                    {
                        Index = 19,
                        RGBType = RGBType.COMMON,
                        StartBitIndex = 3,
                        EndBitIndex = 3,
                        Value = removeBadPointValue
                    }
                };
                // Both entries travel in one list, so a single callback invocation covers both
                // registers.
                UCPropertyNotify?.Invoke(model);
                RaisePropertyChanged(nameof(EnableRemoveBadPoint));
            }
        }

        /// <summary>
        /// Defines the _smartEnergySave.
        /// </summary>
        private bool _smartEnergySave;

        /// <summary>
        /// Gets or sets a value indicating whether SmartEnergySave.
        /// </summary>
        public bool SmartEnergySave
        {
            // Enabling writes 0 to bit 7 of register 8 and 1 to bit 5 of register 9; disabling
            // writes 1 and 0. SetUCPropertyValue decides the state from register 8 bit 7 alone,
            // treating 0 as enabled.
            get => _smartEnergySave;
            set
            {
                if (_smartEnergySave != value)
                {
                    _smartEnergySave = value;
                    var model = new List<UCPropertyNotifyModel>()
                    {
                        new()
                        {
                            // Register 8 bit 7 is inverted relative to the property: true sends 0.
                            Index = 8,
                            RGBType = RGBType.COMMON,
                            StartBitIndex = 7,
                            EndBitIndex = 7,
                            Value = value ? 0 : 1
                        },
                        new()
                        {
                            Index = 9,
                            RGBType = RGBType.COMMON,
                            StartBitIndex = 5,
                            EndBitIndex = 5,
                            Value = value ? 1 : 0
                        }
                    };
                    UCPropertyNotify?.Invoke(model);
                    RaisePropertyChanged(nameof(SmartEnergySave));
                }
            }
        }

        /// <summary>
        /// Defines the _rCurrentGain.
        /// </summary>
        private ushort _rCurrentGain;

        /// <summary>
        /// Gets or sets the RCurrentGain.
        /// </summary>
        public ushort RCurrentGain
        {
            // Six-bit gain code, 0 to 63, in bits 5..0 of register 20 on red; it is the key into
            // the table built by CreateDefineCurrentGainStepInfo.
            get { return _rCurrentGain; }
            set
            {
                if (value != _rCurrentGain)
                {
                    _rCurrentGain = value;
                    // Sent through the shared Utils helpers instead of invoking UCPropertyNotify
                    // directly, with index 20, RGBType.R, high bit 5, low bit 0. Value 48, for
                    // example, is ratio 1.0 in the gain table.
                    Nova.SelnoTor.Plugins.ChipCommon.Helper.Utils.NotifyModels(this, new UCPropertyNotifyModel[] { Nova.SelnoTor.Plugins.ChipCommon.Helper.Utils.NotifyModel(20, RGBType.R, 5, 0, value) });
                    RaisePropertyChanged(nameof(RCurrentGain));
                }
            }
        }

        /// <summary>
        /// Defines the _gCurrentGain.
        /// </summary>
        private ushort _gCurrentGain;

        /// <summary>
        /// Gets or sets the GCurrentGain.
        /// </summary>
        public ushort GCurrentGain
        {
            get { return _gCurrentGain; }
            set
            {
                if (value != _gCurrentGain)
                {
                    _gCurrentGain = value;
                    // Green gain, same register 20 bits 5..0 with RGBType.G and the same helper
                    // path as red.
                    Nova.SelnoTor.Plugins.ChipCommon.Helper.Utils.NotifyModels(this, new UCPropertyNotifyModel[] { Nova.SelnoTor.Plugins.ChipCommon.Helper.Utils.NotifyModel(20, RGBType.G, 5, 0, value) });
                    RaisePropertyChanged(nameof(GCurrentGain));
                }
            }
        }

        /// <summary>
        /// Defines the _bCurrentGain.
        /// </summary>
        private ushort _bCurrentGain;

        /// <summary>
        /// Gets or sets the BCurrentGain.
        /// </summary>
        public ushort BCurrentGain
        {
            get { return _bCurrentGain; }
            set
            {
                if (value != _bCurrentGain)
                {
                    _bCurrentGain = value;
                    // Blue gain, same register 20 bits 5..0 with RGBType.B and the same helper
                    // path as red.
                    Nova.SelnoTor.Plugins.ChipCommon.Helper.Utils.NotifyModels(this, new UCPropertyNotifyModel[] { Nova.SelnoTor.Plugins.ChipCommon.Helper.Utils.NotifyModel(20, RGBType.B, 5, 0, value) });
                    RaisePropertyChanged(nameof(BCurrentGain));
                }
            }
        }

        /// <summary>
        /// Defines the _synAdjustEnable.
        /// </summary>
        private bool _synAdjustEnable = false;

        /// <summary>
        /// Gets or sets a value indicating whether SynAdjustEnable.
        /// </summary>
        public bool SynAdjustEnable
        {
            // Writes no register; the flag only travels inside GainInfo through SetGainInfo and
            // GetGainInfo.
            get
            {
                return _synAdjustEnable;
            }
            set
            {
                // PropertyChanged is raised on every set, including when the value is unchanged.
                _synAdjustEnable = value;
                RaisePropertyChanged(nameof(SynAdjustEnable));
            }
        }

        /// <summary>
        /// The CreateDefineCurrentGainStepInfo.
        /// </summary>
        /// <returns>The <see cref="CurrentGainStepInfo"/>.</returns>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            // Builds a 64-entry table from gain code to current ratio. It has four bands of 16
            // steps, each spanning a doubling: 12.5% to 25%, 25% to 50%, 50% to 100% and 100% to
            // 200%.
            var gainStep = new CurrentGainStepInfo();
            // 64 matches the six-bit gain field in bits 5..0 of register 20, codes 0 to 63.
            gainStep.TotalStep = 64;
            //灯电流步进表0 - 15对应12.5%-25.0%,16 - 31对应25%-50%
            //32-47对应50%-100%，48-63对应100%-200%
            for (int i = 0; i < gainStep.TotalStep; i++)
            {
                var gainMap = new RegistorGainMapping();
                gainMap.RegistorValue = (byte)i;
                // Together the four ranges cover every i from 0 to 63, so each entry receives a
                // gain. The i >= 0 test is always true inside this loop.
                if (i >= 0 && i < 16)
                {
                    // Within a band each step adds one sixteenth of the band's starting
                    // percentage: i = 8 gives (12.5 + 12.5 * 8 / 16) / 100 = 0.1875.
                    gainMap.CurrentGain = ((12.5f + 12.5f * i / 16) / 100f);
                }
                else if (i >= 16 && i < 32)
                {
                    // i = 16 gives exactly 0.25, the start of the second band, and i = 31 gives
                    // (25 + 25 * 15 / 16) / 100 = 0.484375.
                    gainMap.CurrentGain = ((25f + 25f * (i - 16) / 16) / 100f);
                }
                else if (i >= 32 && i < 48)
                {
                    // i = 47, the level GetDefaultGain returns, gives (50 + 50 * 15 / 16) / 100 =
                    // 0.96875.
                    gainMap.CurrentGain = ((50f + 50f * (i - 32) / 16) / 100f);
                }
                else if (i >= 48 && i < 64)
                {
                    // i = 48 gives 1.0 and i = 63 gives (100 + 100 * 15 / 16) / 100 = 1.9375, the
                    // largest ratio; 2.0 itself is never reached.
                    gainMap.CurrentGain = ((100f + 100f * (i - 48) / 16) / 100f);
                }
                // Each key equals the entry's RegistorValue, so looking up code 20 returns the
                // mapping whose register value is 20.
                gainStep.GainStepMapping.Add(i, gainMap);
            }
            return gainStep;
        }

        /// <summary>
        /// The GetGainStepInfo.
        /// </summary>
        /// <returns>The <see cref="CurrentGainStepInfo"/>.</returns>
        public CurrentGainStepInfo GetGainStepInfo()
        {
            // Returns a freshly built table on each call, not the instance held in GainStepInfo,
            // so changes made to GainStepInfo are not seen here.
            return CreateDefineCurrentGainStepInfo();
        }
        #region 电流增益设置
        /// <summary>
        /// Holds the GainInfo last passed to SetGainInfo, so GetGainInfo can fill in and return
        /// that same instance.
        /// </summary>
        private GainInfo? _gainInfo;
        /// <summary>
        /// The SetGainInfo
        /// </summary>
        /// <param name="gainInfo"></param>
        public void SetGainInfo(GainInfo? gainInfo)
        {
            // A null argument leaves the stored object and all gain properties as they were.
            if (gainInfo == null)
            {
                return;
            }
            // The caller's object is kept by reference, not copied.
            _gainInfo = gainInfo;
            SynAdjustEnable = _gainInfo.IsSynAdjust;
            // Each assignment goes through the gain setter, so a changed value is notified for
            // register 20 and an unchanged one sends nothing.
            RCurrentGain = (ushort)_gainInfo.RGain;
            GCurrentGain = (ushort)_gainInfo.GGain;
            BCurrentGain = (ushort)_gainInfo.BGain;
        }
        /// <summary>
        /// The GetGainInfo
        /// </summary>
        /// <returns></returns>
        public GainInfo GetGainInfo()
        {
            // A GainInfo is created only when SetGainInfo has never supplied one; otherwise the
            // caller's object is updated in place, so anyone holding that reference sees the new
            // values.
            if (_gainInfo == null)
            {
                _gainInfo = new GainInfo();
            }
            // The current property values overwrite whatever the object held, so the result
            // reflects any edits made since SetGainInfo.
            _gainInfo.IsSynAdjust = SynAdjustEnable;
            _gainInfo.RGain = RCurrentGain;
            _gainInfo.GGain = GCurrentGain;
            _gainInfo.BGain = BCurrentGain;
            return _gainInfo;
        }
        #endregion

        /// <summary>
        /// Gets or sets the ListTransfer.
        /// </summary>
        public List<RegisterModel> ListTransfer { get; set; }

        /// <summary>
        /// Defines the _removeBadPointCmd.
        /// </summary>
        private RelayCommand _removeBadPointCmd;

        /// <summary>
        /// Gets the RemoveBadPointCmd.
        /// </summary>
        public RelayCommand RemoveBadPointCmd =>
            _removeBadPointCmd ?? (_removeBadPointCmd = new RelayCommand(
                () =>
                {
                    // Acts only when the selected equipment is offline or connected through a
                    // controller; any other mode falls through the switch and nothing is sent.
                    switch (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode)
                    {
                        case EquipmentConnectionMode.Offline:
                        case EquipmentConnectionMode.Controller:
                            RemoveBadPoint();
                            break;
                    }
                },
                false));

        /// <summary>
        /// Defines the _checkSettingConfig.
        /// </summary>
        private RelayCommand _checkSettingConfig;

        /// <summary>
        /// Gets the CheckSettingConfig.
        /// </summary>
        public RelayCommand CheckSettingConfig =>
            _checkSettingConfig ?? (_checkSettingConfig = new RelayCommand(
                () =>
                {
                    // Same connection-mode filter as RemoveBadPointCmd, but runs the preparation
                    // sequence: frequency registers, detect flags and confirm package.
                    switch (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode)
                    {
                        case EquipmentConnectionMode.Offline:
                        case EquipmentConnectionMode.Controller:
                            PrepareRemoveBadPoint();
                            break;
                    }
                },
                false));

        /// <summary>
        /// Defines the _resetDefaultRegisterCmd.
        /// </summary>
        private RelayCommand _resetDefaultRegisterCmd;

        /// <summary>
        /// Gets the ResetDefaultRegisterCmd.
        /// </summary>
        public RelayCommand ResetDefaultRegisterCmd =>
            _resetDefaultRegisterCmd ?? (_resetDefaultRegisterCmd = new RelayCommand(
                () =>
                {
                    // Passes the list stored by SetAllRegisterToNormalMode. Before that call it is
                    // null and ResetDefaultRegister returns at once without asking.
                    ResetDefaultRegister(_registerList);
                },
                false));

        /// <summary>
        /// ResetDefaultRegister.
        /// </summary>
        /// <param name="registers">The registers<see cref="List{Register}"/>.</param>
        private void ResetDefaultRegister(List<Register>? registers)
        {
            // Fewer than 32 registers returns silently, because CapturePreservedPerformanceBits
            // reads positions up to index 31.
            if (registers == null || registers.Count < 32)
            {
                return;
            }
            // The chip type comes from the first module of the cabinet only. It selects the
            // receiver card description whose constant data supplies the default register groups.
            var chiptype = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            // The null-forgiving operator only silences the nullable warning on the parsed chip
            // type. A null card from the loader is checked next and ends the reset without a
            // message.
            var card = FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(chiptype)!);
            if (card == null)
            {
                return;
            }
            // Nothing changes unless the user confirms; answering No leaves registers and
            // properties as they were.
            if (!NovaMessageBox.Show(ModeBase.GetLangStrEx("是否恢复默认值？", "chip_IsResetDefaultValue"), MessageBoxButton.YesNo))

            {
                return;
            }
            // Captured before the defaults are copied, so that the scan count, DCLK duty, low-gray
            // references, refresh settings, photo optimisation, line-scan gray and frequency
            // division fields survive the reset.
            var preserved = CapturePreservedPerformanceBits(registers);

            // Default values are taken per position; position i of the defaults fills position i
            // of the register list.
            var defRegs = card.ConstData.ChipRegisterGroups;
            // Copies only as many entries as both lists have. With 40 defaults and 32 registers,
            // for example, the first 32 are copied and the rest of the defaults are ignored.
            int count = Math.Min(defRegs.Count(), registers.Count);
            for (int i = 0; i < count; i++)
            {
                var r = registers[i];
                // A null slot is skipped and keeps no default; the preserved-bit restore still
                // writes to its index.
                if (r == null)
                {
                    continue;
                }
                r.R = defRegs[i].Red;
                r.G = defRegs[i].Green;
                r.B = defRegs[i].Blue;
                // The V byte is taken from the VRed member of the default group, while R, G and B
                // come from Red, Green and Blue.
                r.V = defRegs[i].VRed;
            }
            // Runs after the copy, so the preserved fields overwrite the defaults just written
            // into those bit ranges.
            RestorePreservedPerformanceBits(registers, preserved);
            // Re-decoding every register refreshes the properties. Each property that changes also
            // fires UCPropertyNotify, so the restored values leave through the same path as a user
            // edit.
            foreach (var m in registers)
            {
                SetUCPropertyValue(m);
            }

            // Reached only after the user confirmed and every step above ran; there is no failure
            // path after the confirmation.
            NovaMessageBox.Show(ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"));
        }

        /// <summary>
        /// Snapshot of the fields a default restore must keep. The summaries give the register
        /// number and bit range, with one-based numbers: Reg01 is registers[0] and Reg32 is
        /// registers[31].
        /// </summary>
        private struct PreservedPerformanceBits
        {
            /// <summary>Reg01[5:0]</summary>
            public uint ScanCountBits;
            /// <summary>Reg01 V[8:2]</summary>
            public uint DclkDuty;
            /// <summary>Reg02[7:6]</summary>
            public uint RefLowGrayHighRef;
            /// <summary>Reg15[7:0]</summary>
            public uint RefreshNum;
            /// <summary>Reg31[7:6] 用户规划映射（256 选 32 组实际使能组数）</summary>
            public uint RefreshNumMap;
            /// <summary>Reg32[2:0]</summary>
            public uint LowGrayHighRef;
            /// <summary>Reg18[3]</summary>
            public uint LowGrayHighRefEn;
            /// <summary>Reg18[4]</summary>
            public uint PhotoOptimize;
            /// <summary>Reg06[4:3]</summary>
            public uint LineScanGray;
            /// <summary>Reg06[7:5]</summary>
            public uint FreqDivFactorP;
        }

        /// <summary>
        /// Reads each field from the red byte, except the DCLK duty, which comes from the V byte of
        /// the first register. The caller must ensure at least 32 entries and no null at the
        /// positions read.
        /// </summary>
        private static PreservedPerformanceBits CapturePreservedPerformanceBits(List<Register> registers)
        {
            return new PreservedPerformanceBits
            {
                ScanCountBits = UIntOperation.GetBitsValue(registers[0].R, 5, 0),
                DclkDuty = UIntOperation.GetBitsValue(registers[0].V, 8, 2),
                RefLowGrayHighRef = UIntOperation.GetBitsValue(registers[1].R, 7, 6),
                RefreshNum = UIntOperation.GetBitsValue(registers[14].R, 7, 0),
                RefreshNumMap = UIntOperation.GetBitsValue(registers[30].R, 7, 6),
                LowGrayHighRef = UIntOperation.GetBitsValue(registers[31].R, 2, 0),
                LowGrayHighRefEn = UIntOperation.GetBitsValue(registers[17].R, 3, 3),
                PhotoOptimize = UIntOperation.GetBitsValue(registers[17].R, 4, 4),
                LineScanGray = UIntOperation.GetBitsValue(registers[5].R, 4, 3),
                FreqDivFactorP = UIntOperation.GetBitsValue(registers[5].R, 7, 5),
            };
        }

        /// <summary>
        /// Writes each field back at the zero-based index and bit range it was captured from.
        /// COMMON is used for fields read from the red byte and V for the DCLK duty, so the channel
        /// written matches the one read.
        /// </summary>
        private static void RestorePreservedPerformanceBits(List<Register> registers, PreservedPerformanceBits preserved)
        {
            // For example a captured scan count of 0x2A goes back into bits 5..0 of index 0,
            // leaving bits 7..6 of that byte as the defaults set them.
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 0, 5, 0, preserved.ScanCountBits);
            // The DCLK duty spans bits 8..2, so the V value holds more than eight bits.
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.V, 0, 8, 2, preserved.DclkDuty);
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 1, 7, 6, preserved.RefLowGrayHighRef);
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 14, 7, 0, preserved.RefreshNum);
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 30, 7, 6, preserved.RefreshNumMap);
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 31, 2, 0, preserved.LowGrayHighRef);
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 17, 3, 3, preserved.LowGrayHighRefEn);
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 17, 4, 4, preserved.PhotoOptimize);
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 5, 4, 3, preserved.LineScanGray);
            ChipCommon.Helper.WriteRegisterHelper.WriteRegister(registers, RGBType.COMMON, 5, 7, 5, preserved.FreqDivFactorP);
        }

        /// <summary>
        /// 准备去除坏点前，通知板卡芯片、坏点检测
        /// </summary>
        private void PrepareRemoveBadPoint()
        {
            // Without a scan board accessor nothing is sent and no message is shown.
            if (SendScanBoardParameters.Instance.Accessor == null)
            {
                return;
            }

            // Every chip on the receiver card takes part, not just the one this panel shows.
            var chipList = CommonConstValue.Instance.ReceiverCardInstance.ChipList;
            //通过命令24通知板卡，各芯片需要下发的校频指令
            foreach (IChipCommon chip in chipList)
            {
                for (int i = 0; i < chip.Register.Count; i++)
                {
                    // One frequency-register package per register group of each chip, built from
                    // the group's position i and its Registers.
                    var package = PackageBuilder.CreateFrequencyRegisterPackage(i, chip.Register[i].Registers);
                    // The first failed send stops the whole sequence. TrySendPackage has already
                    // shown the failure splash, so this method just returns and the later packages
                    // are not sent.
                    if (!TrySendPackage(package))
                    {
                        return;
                    }
                }
            }
            //通知驱动IC坏点检测使能信息
            foreach (var package in PackageBuilder.BuildOpenCircuitDetectPackages(EnableRemoveBadPoint))
            {
                // The detect packages are built from the current EnableRemoveBadPoint value, so
                // the flag as it stands when the command runs decides what is sent.
                if (!TrySendPackage(package))
                {
                    return;
                }
            }
            //通知板卡各芯片开路检测功能是否打开，以便切变红绿蓝清零
            var package8F = PackageBuilder.CreateOpenCircuitConfirmPackage(EnableRemoveBadPoint);
            // The confirm package is sent last and its result is ignored, though a failure still
            // shows the splash inside TrySendPackage.
            TrySendPackage(package8F);
        }

        /// <summary>
        /// 去除坏点
        /// </summary>
        private void RemoveBadPoint()
        {
            // Same accessor guard as the preparation step: with no accessor nothing is sent and no
            // error is shown.
            if (SendScanBoardParameters.Instance.Accessor == null)
            {
                return;
            }

            var chipList = CommonConstValue.Instance.ReceiverCardInstance.ChipList;
            // Packages are built from the receiver card's constant register groups, not from the
            // register list this panel edits.
            var packages = PackageBuilder.BuildRemoveBadPointPackages(
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups);

            // A null package list is reported with the same error message as a failed send.
            if (packages == null)
            {
                NovaMessageBox.ShowError(ModeBase.GetLangStrEx("去除坏点失败", "Chip_RemoveFail"));
                return;
            }

            foreach (var package in packages)
            {
                // Sends directly instead of through TrySendPackage, so a failure shows an error
                // box rather than the waiting splash, and the remaining packages are skipped.
                var result = SendScanBoardParameters.Instance.Accessor.SendData(package);
                if (result != PackageResult.Success)
                {
                    NovaMessageBox.ShowError(ModeBase.GetLangStrEx("去除坏点失败", "Chip_RemoveFail"));
                    return;
                }
            }

            // Reached only when every package returned Success; an empty package list also ends
            // here.
            NovaMessageBox.ShowSuccess(ModeBase.GetLangStrEx("去除坏点成功", "Chip_RemoveSuccess"));
        }

        /// <summary>
        /// 发送数据包
        /// </summary>
        private static bool TrySendPackage(PackageRequestV3 package)
        {
            // Returns true on Success. Any other result shows a wait window with a connection
            // warning, keeps it for one second, closes it and returns false.
            var result = SendScanBoardParameters.Instance.Accessor.SendData(package);
            if (result == PackageResult.Success)
            {
                return true;
            }

            // The status text is set before Show, so the window opens already showing the message.
            Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
            Splasher.Show(typeof(WaitWindow));
            // Thread.Sleep blocks whichever thread called the send for the full second.
            Thread.Sleep(1000);
            Splasher.Close();
            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UC_SM16239_ExtendViewModel"/> class.
        /// </summary>
        public UC_SM16239_ExtendViewModel()
        {
            // The gain table is built first, then the fixed voltage and resistor lists. No
            // register values are loaded here, so every register property starts at its type
            // default until SetAllRegisterToNormalMode runs.
            InitData();
            InitVDSVoltageItemList();
            InitResistorSelectItemList();
        }

        /// <summary>
        /// Decodes one register into the properties that mirror it. register.Index is one-based and
        /// i is the zero-based position also used as Index in the notify models. Registers without
        /// a case, and any Index below 1, are ignored. The method returns early until
        /// SetAllRegisterToNormalMode has stored a list, even though it reads only the register
        /// passed in.
        /// </summary>
        public void SetUCPropertyValue(Register register)
        {
            if (_registerList == null || register == null || register.Index < 1)
                return;

            // For example a register with Index 21 gives i = 20, which updates the three current
            // gains and the three VDS selections.
            int i = register.Index - 1;
            switch (i)
            {
                case 8:
                    // Bit 7 of register 8 equal to 0 means energy saving is on, the inverse of the
                    // bit, matching the setter.
                    SmartEnergySave = UIntOperation.GetBitsValue(register.R, 7, 7) == 0;
                    break;
                case 9:
                    // Bits 3..2 of each colour byte are cast to byte; the result is at most 3.
                    LowGrayBlanceR = (byte)UIntOperation.GetBitsValue(register.R, 3, 2);
                    LowGrayBlanceG = (byte)UIntOperation.GetBitsValue(register.G, 3, 2);
                    LowGrayBlanceB = (byte)UIntOperation.GetBitsValue(register.B, 3, 2);
                    break;
                case 10:
                    // Register 10 carries two fields per colour, decoded in turn: the six-bit
                    // value first, then the bit 7 way.
                    CrossBoardOptimization1R = (byte)UIntOperation.GetBitsValue(register.R, 5, 0);
                    CrossBoardOptimization1G = (byte)UIntOperation.GetBitsValue(register.G, 5, 0);
                    CrossBoardOptimization1B = (byte)UIntOperation.GetBitsValue(register.B, 5, 0);
                    // Bit 7 is stored as a byte of 0 or 1 rather than a bool.
                    CouplingOptimizationWayR = (byte)UIntOperation.GetBitsValue(register.R, 7, 7);
                    CouplingOptimizationWayG = (byte)UIntOperation.GetBitsValue(register.G, 7, 7);
                    CouplingOptimizationWayB = (byte)UIntOperation.GetBitsValue(register.B, 7, 7);
                    break;
                case 25:
                    // Register 25: the three-bit value and its bit 7 enable, read from the same
                    // byte for each colour.
                    CrossBoardOptimization2R = (byte)UIntOperation.GetBitsValue(register.R, 2, 0);
                    CrossBoardOptimization2G = (byte)UIntOperation.GetBitsValue(register.G, 2, 0);
                    CrossBoardOptimization2B = (byte)UIntOperation.GetBitsValue(register.B, 2, 0);
                    CrossBoardOptimization2EnR = UIntOperation.GetBitsValue(register.R, 7, 7) == 1;
                    CrossBoardOptimization2EnG = UIntOperation.GetBitsValue(register.G, 7, 7) == 1;
                    CrossBoardOptimization2EnB = UIntOperation.GetBitsValue(register.B, 7, 7) == 1;
                    break;
                case 29:
                    // A stored field of 3 gives index 2 (Rext>10K), 1 gives 1 and 0 gives 0.
                    SelectedRResistorSelect = RextRegToIndex((int)UIntOperation.GetBitsValue(register.R, 5, 4));
                    SelectedGResistorSelect = RextRegToIndex((int)UIntOperation.GetBitsValue(register.G, 5, 4));
                    SelectedBResistorSelect = RextRegToIndex((int)UIntOperation.GetBitsValue(register.B, 5, 4));
                    break;
                case 17:
                    // Adds one to undo the minus one in the setter, so a stored 0 shows as 1 and a
                    // stored 3 as 4.
                    RLEDShortCircuitOpt1Time = (byte)(UIntOperation.GetBitsValue(register.R, 6, 5) + 1);
                    GLEDShortCircuitOpt1Time = (byte)(UIntOperation.GetBitsValue(register.G, 6, 5) + 1);
                    BLEDShortCircuitOpt1Time = (byte)(UIntOperation.GetBitsValue(register.B, 6, 5) + 1);
                    break;
                case 13:
                    // Both register 13 fields are read from the same colour byte: 7..6 into the
                    // first regulation and 5..4 into the second.
                    ROutResRegulation1 = (byte)UIntOperation.GetBitsValue(register.R, 7, 6);
                    GOutResRegulation1 = (byte)UIntOperation.GetBitsValue(register.G, 7, 6);
                    BOutResRegulation1 = (byte)UIntOperation.GetBitsValue(register.B, 7, 6);
                    ROutResRegulation2 = (byte)UIntOperation.GetBitsValue(register.R, 5, 4);
                    GOutResRegulation2 = (byte)UIntOperation.GetBitsValue(register.G, 5, 4);
                    BOutResRegulation2 = (byte)UIntOperation.GetBitsValue(register.B, 5, 4);
                    break;
                case 18:
                    EliminateLevelR = (byte)UIntOperation.GetBitsValue(register.R, 2, 0);
                    EliminateLevelG = (byte)UIntOperation.GetBitsValue(register.G, 2, 0);
                    EliminateLevelB = (byte)UIntOperation.GetBitsValue(register.B, 2, 0);
                    // The copy runs after this panel's values are set, so other panels receive the
                    // freshly decoded values. A panel that already holds the value ignores it
                    // through its equality guard.
                    this.SyncPropertyToAllFrame(nameof(EliminateLevelR), EliminateLevelR);
                    this.SyncPropertyToAllFrame(nameof(EliminateLevelG), EliminateLevelG);
                    this.SyncPropertyToAllFrame(nameof(EliminateLevelB), EliminateLevelB);
                    // The bad-point setter has no equality guard, so every decode of register 18
                    // sends both bit 3 notifications again and touches the scan board info.
                    EnableRemoveBadPoint = UIntOperation.GetBitsValue(register.R, 3, 3) == 1;
                    // The compensation field shares register 18 with the eliminate level and the
                    // bad-point bit but is not copied to other panels.
                    LowGrayCompensation1R = (byte)UIntOperation.GetBitsValue(register.R, 6, 4);
                    LowGrayCompensation1G = (byte)UIntOperation.GetBitsValue(register.G, 6, 4);
                    LowGrayCompensation1B = (byte)UIntOperation.GetBitsValue(register.B, 6, 4);
                    break;
                case 19:
                    // Register 19 carries only the second compensation field in this decode.
                    LowGrayCompensation2R = (byte)UIntOperation.GetBitsValue(register.R, 6, 4);
                    LowGrayCompensation2G = (byte)UIntOperation.GetBitsValue(register.G, 6, 4);
                    LowGrayCompensation2B = (byte)UIntOperation.GetBitsValue(register.B, 6, 4);
                    break;
                case 20:
                    // Six-bit code from 0 to 63 that indexes the gain table; code 47, for example,
                    // is ratio 0.96875.
                    RCurrentGain = (ushort)UIntOperation.GetBitsValue(register.R, 5, 0);
                    GCurrentGain = (ushort)UIntOperation.GetBitsValue(register.G, 5, 0);
                    BCurrentGain = (ushort)UIntOperation.GetBitsValue(register.B, 5, 0);
                    // The two high bits of register 20 select one of the four VDS voltage entries
                    // directly.
                    SelectedRVDSVoltage = (int)UIntOperation.GetBitsValue(register.R, 7, 6);
                    SelectedGVDSVoltage = (int)UIntOperation.GetBitsValue(register.G, 7, 6);
                    SelectedBVDSVoltage = (int)UIntOperation.GetBitsValue(register.B, 7, 6);
                    break;
                case 27:
                    // Low nibble of register 27 for each colour.
                    RLEDShortCircuitOpt3 = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                    GLEDShortCircuitOpt3 = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                    BLEDShortCircuitOpt3 = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                    // The enable is true only when bit 7 equals 1.
                    RLEDShortCircuitOpt3En = UIntOperation.GetBitsValue(register.R, 7, 7) == 1;
                    GLEDShortCircuitOpt3En = UIntOperation.GetBitsValue(register.G, 7, 7) == 1;
                    BLEDShortCircuitOpt3En = UIntOperation.GetBitsValue(register.B, 7, 7) == 1;
                    break;
                case 28:
                    // Register 28 splits into two nibbles: 3..0 for the first option and 7..4 for
                    // the second.
                    RLEDShortCircuitOpt1 = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                    GLEDShortCircuitOpt1 = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                    BLEDShortCircuitOpt1 = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                    // High nibble of the same byte, read with GetBitsValue(…, 7, 4) so the result
                    // is already shifted down to 0..15.
                    RLEDShortCircuitOpt2 = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                    GLEDShortCircuitOpt2 = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                    BLEDShortCircuitOpt2 = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                    break;
                case 22:
                    // Two-bit ghost level from bits 1..0 of each colour byte; the V byte is
                    // examined next for the level.
                    EliminateCharactersGhostLevelR = (byte)UIntOperation.GetBitsValue(register.R, 1, 0);
                    EliminateCharactersGhostLevelG = (byte)UIntOperation.GetBitsValue(register.G, 1, 0);
                    EliminateCharactersGhostLevelB = (byte)UIntOperation.GetBitsValue(register.B, 1, 0);
                    // Only bits 5..0 of the V byte are examined. Each branch sets the level and
                    // then copies it to every panel in ListTransfer.
                    byte eR = (byte)UIntOperation.GetBitsValue(register.V, 5, 0);
                    switch (eR)
                    {
                        case 0x1F:
                            EletricLevel = 1;
                            this.SyncPropertyToAllFrame(nameof(EletricLevel), EletricLevel);
                            break;
                        case 0x07:
                            EletricLevel = 3;
                            this.SyncPropertyToAllFrame(nameof(EletricLevel), EletricLevel);
                            break;
                        case 0x03:
                            EletricLevel = 4;
                            this.SyncPropertyToAllFrame(nameof(EletricLevel), EletricLevel);
                            break;
                        // Any pattern other than 0x1F, 0x07 and 0x03, including 0x0F, shows as
                        // level 2.
                        default:
                            EletricLevel = 2;
                            this.SyncPropertyToAllFrame(nameof(EletricLevel), EletricLevel);
                            break;
                    }
                    break;
                case 23:
                    // Register 23 blanking levels, bits 2..0 per colour.
                    BlankingLevR = (byte)UIntOperation.GetBitsValue(register.R, 2, 0);
                    BlankingLevG = (byte)UIntOperation.GetBitsValue(register.G, 2, 0);
                    BlankingLevB = (byte)UIntOperation.GetBitsValue(register.B, 2, 0);
                    break;
                case 24:
                    // Register 24 first-line compensation grades, bits 2..0 per colour.
                    FirstLineDarkCompensationGradeR = (byte)UIntOperation.GetBitsValue(register.R, 2, 0);
                    FirstLineDarkCompensationGradeG = (byte)UIntOperation.GetBitsValue(register.G, 2, 0);
                    FirstLineDarkCompensationGradeB = (byte)UIntOperation.GetBitsValue(register.B, 2, 0);
                    break;
            }
        }

        /// <summary>
        /// IUCPropertyNotify: the view's values come from the registers (SetAllRegisterToNormalMode)
        /// when the card's parameters are loaded, so a card read needs nothing more here (as the
        /// sibling view models of 030, 062 and 067).
        /// </summary>
        public void UpdateDataFromRecvcard()
        {
        }

        /// <summary>
        /// Stores the list first, because SetUCPropertyValue returns early while the stored list is
        /// null, then decodes each register. A null or empty list leaves the previous list and all
        /// properties untouched.
        /// </summary>
        public void SetAllRegisterToNormalMode(List<Register>? registers)
        {
            // registers?.Count > 0 is false both for null, where the lifted comparison with null
            // yields false, and for an empty list.
            if (!(registers?.Count > 0))
            {
                return;
            }
            // The list is kept by reference; later edits by the reset command modify these same
            // Register objects.
            _registerList = registers;
            // Registers are decoded in list order, and a register with no matching case changes
            // nothing.
            foreach (var register in registers)
            {
                SetUCPropertyValue(register);
            }
        }

        /// <summary>
        /// 将属性同步到所有的帧中
        /// </summary>
        private void SyncPropertyToAllFrame<T>(string propertyName, T value)
        {
            // When ListTransfer is null, the lifted comparison i < null is false, so the loop body
            // never runs.
            for (int i = 0; i < ListTransfer?.Count; i++)
            {
                var model = ListTransfer[i];
                var uc = model.UC_Resister;
                // Only panels whose DataContext is this view model type are updated. That includes
                // this instance if it is listed, where the equality guard turns the assignment
                // into a no-op.
                if (uc?.DataContext is Chip_SM16239_Pro.ExtendProperties.UC_SM16239_ExtendViewModel extendViewModel)
                {
                    // The property is looked up by name at run time; a name that matches no public
                    // property is skipped without error. SetValue runs the target setter, which
                    // sends that panel's own register notification.
                    var propertyInfo = extendViewModel.GetType().GetProperty(propertyName);
                    if (propertyInfo != null)
                        propertyInfo.SetValue(extendViewModel, value, null);
                }
            }
        }

        #region IDisposable Support
        /// <summary>
        /// The Dispose.
        /// </summary>
        /// <param name="disposing">The disposing<see cref="bool"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag turns every Dispose call after the first into a no-op. Neither branch has
            // anything to release.
            if (!_disposedValue)
            {
                if (disposing)
                {
                }

                _disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.

        /// <summary>
        /// 释放资源
        /// </summary>
        ~UC_SM16239_ExtendViewModel()
        {
            // 请勿更改此代码。将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(false);
        }

        /// <summary>
        /// The Dispose.
        /// </summary>
        public void Dispose()
        {
            // 请勿更改此代码。将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(true);
            // Suppressing finalization skips the finalizer, which would only call Dispose(false).
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// The ClearReferences.
        /// </summary>
        public void ClearReferences()
        {
            // With these references dropped, later setters store values without notifying,
            // SyncPropertyToAllFrame does nothing and SetUCPropertyValue returns at once until
            // SetAllRegisterToNormalMode supplies a new list.
            _registerList = null;
            ListTransfer = null;
            UCPropertyNotify = null;
        }

        /// <summary>
        /// The GetDefaultGain.
        /// </summary>
        /// <returns>The <see cref="DefaultGain"/>.</returns>
        public DefaultGain GetDefaultGain()
        {
            // Level 47 for each colour is the last step below ratio 1.0 in the table from
            // CreateDefineCurrentGainStepInfo, the top of the 50% to 100% band.
            DefaultGain defaultGain = new DefaultGain
            {
                RLevel = 47,
                GLevel = 47,
                BLevel = 47
            };
            return defaultGain;
        }

    }
}

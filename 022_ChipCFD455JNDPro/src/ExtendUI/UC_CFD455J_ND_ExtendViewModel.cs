/*
 * Backs the extended register panel for the CFD455J ND chip, where each public property mirrors
 * one per-colour (R, G, B) or shared field of the chip's register groups. Loading goes register by
 * register through SetUCPropertyValue, which uses the register's one-based Index to decide which
 * fields to read and assign to properties. Each property setter, when the value really changes,
 * writes it back with RegisterAddressHelper.SaveToRegister through the UCPropertyNotify callback
 * and then raises PropertyChanged. Many numeric fields are shown one higher than they are stored.
 * Alongside the register mapping, the class supplies the current-gain interface with a fixed
 * 64-step table, copies selected values to the sibling view models held in ListTransfer, sends the
 * bad-LED elimination setting straight to the scan boards, and restores defaults from the loader's
 * receiver-card data.
 */
using Nova.DMLayer.Common;
using ChipCommon.Interfaces;
using Common.Log;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using LangStrResource;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipsLoader;
using ProtocalLibComomon;
using ScanBoardAccessor;
using ThirdGenProtocolLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Chip_CFD455J_ND_Pro.SupportFrequency2_1;
using Chip_CFD455J_ND_Pro.Utils;
using ChipCommon.Model;
using Common.Params;
using ChipCommon.Helper;
using Common.Public;
using Common.Public.Enums;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.Base.SplashToWPF;
using Controls.MessageBox;

namespace Chip_CFD455J_ND_Pro.ExtendUI
{
    /// <summary>
    /// View model bound to the extended settings control. The interfaces it implements tie it to
    /// register loading (SetUCPropertyValue, SetAllRegisterToNormalMode), register write-back
    /// (UCPropertyNotify) and gain exchange (SetGainInfo, GetGainInfo, GetGainStepInfo,
    /// GetDefaultGain).
    /// </summary>
    public class UC_CFD455J_ND_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain, IRegisterUCPropertyNotify
    {
        #region 参数
       /// <summary>
       /// Helper whose OnButtonSetConfig runs when BtnSettingConfig fires, using the package
       /// returned by PackageBuilder.GetBadPoint(). One instance is created per view model and kept
       /// for its whole life.
       /// </summary>
       private readonly GetBadPointHelper _getBadPointHelper = new GetBadPointHelper();
  /// <summary>
  /// Backing field for CurrentGainStepInfo. The constructor fills it from
  /// CreateDefineCurrentGainStepInfo, and GetGainStepInfo hands out this same object.
  /// </summary>
  private CurrentGainStepInfo _currentGainStepInfo;
  /// <summary>
  /// Last GainInfo received through SetGainInfo, kept so that GetGainInfo can return the same
  /// object with only the sync flag, the three gains and the gain bounds overwritten. It stays null
  /// until one of those two methods runs.
  /// </summary>
  private GainInfo _gainInfo;
        /// <summary>
        /// 低灰增强均匀性
        /// </summary>
        private byte _rLowAshEnhanceUniformity;
  
        /// <summary>
        /// 低灰增强均匀性
        /// </summary>
        private byte _gLowAshEnhanceUniformity;
  
        /// <summary>
        /// 低灰增强均匀性
        /// </summary>
        private byte _bLowAshEnhanceUniformity;
  
         /// <summary>
        /// 低灰补偿强度
        /// </summary>
        private byte _rLowGrayCompsentionStrength;
        
        /// <summary>
        /// 低灰补偿强度
        /// </summary>
        private byte _gLowGrayCompsentionStrength;
        
        /// <summary>
        /// 低灰补偿强度
        /// </summary>
        private byte _bLowGrayCompsentionStrength;
        
         /// <summary>
        /// 低灰补偿周期
        /// </summary>
        private byte _rLowGrayCompsentionLength;
        
        /// <summary>
        /// 低灰补偿周期
        /// </summary>
        private byte _gLowGrayCompsentionLength;
        
        /// <summary>
        /// 低灰补偿周期
        /// </summary>
        private byte _bLowGrayCompsentionLength;
        
         /// <summary>
        /// 低灰补偿时段
        /// </summary>
        private byte _rLowGrayCompsentionTime;
        
        /// <summary>
        /// 低灰补偿时段
        /// </summary>
        private byte _gLowGrayCompsentionTime;
        
        /// <summary>
        /// 低灰补偿时段
        /// </summary>
        private byte _bLowGrayCompsentionTime;
        
        /// <summary>
        /// 补偿设置
        /// </summary>
        private byte _rCompsentionSetting;
        
        /// <summary>
        /// 补偿设置
        /// </summary>
        private byte _gCompsentionSetting;
        
        /// <summary>
        /// 补偿设置
        /// </summary>
        private byte _bCompsentionSetting;
        
         /// <summary>
        /// 消隐区间
        /// </summary>
        private byte _rLineBlankrange;
        
        /// <summary>
        /// 消隐区间
        /// </summary>
        private byte _gLineBlankrange;
        
        /// <summary>
        /// 消隐区间
        /// </summary>
        private byte _bLineBlankrange;
        
         /// <summary>
        /// 换行消隐等级
        /// </summary>
        private byte _rWrapBlankGrade;
        
        /// <summary>
        /// 换行消隐等级
        /// </summary>
        private byte _gWrapBlankGrade;
        
        /// <summary>
        /// 换行消隐等级
        /// </summary>
        private byte _bWrapBlankGrade;
        
        /// <summary>
        /// 换行消隐模式
        /// </summary>
        private byte _rLineFeedBlankMode;
        
        /// <summary>
        /// 换行消隐模式
        /// </summary>
        private byte _gLineFeedBlankMode;
        
        /// <summary>
        /// 换行消隐模式
        /// </summary>
        private byte _bLineFeedBlankMode;
        
        /// <summary>
        /// 换行消隐增强模式
        /// </summary>
        private byte _rLineFeedBlankEnhanceMode;
        
        /// <summary>
        /// 换行消隐增强模式
        /// </summary>
        private byte _gLineFeedBlankEnhanceMode;
        
        /// <summary>
        /// 换行消隐增强模式
        /// </summary>
        private byte _bLineFeedBlankEnhanceMode;
        
         /// <summary>
        /// 耦合消隐等级
        /// </summary>
        private byte _rCoupBlankGrade;
        
        /// <summary>
        /// 耦合消隐等级
        /// </summary>
        private byte _gCoupBlankGrade;
        
        /// <summary>
        /// 耦合消隐等级
        /// </summary>
        private byte _bCoupBlankGrade;
        
         /// <summary>
        /// 耦合消隐模式
        /// </summary>
        private byte _rCouplingBlankMode;
        
        /// <summary>
        /// 耦合消隐模式
        /// </summary>
        private byte _gCouplingBlankMode;
        
        /// <summary>
        /// 耦合消隐模式
        /// </summary>
        private byte _bCouplingBlankMode;
        
         /// <summary>
        /// 耦合优化时段
        /// </summary>
        private byte _rCouplingOptimizationTime;
        
        /// <summary>
        /// 耦合优化时段
        /// </summary>
        private byte _gCouplingOptimizationTime;
        
        /// <summary>
        /// 耦合优化时段
        /// </summary>
        private byte _bCouplingOptimizationTime;
        
         /// <summary>
        /// 耦合优化强度
        /// </summary>
        private byte _rCouplingOptimizationStrength;
        
        /// <summary>
        /// 耦合优化强度
        /// </summary>
        private byte _gCouplingOptimizationStrength;
        
        /// <summary>
        /// 耦合优化强度
        /// </summary>
        private byte _bCouplingOptimizationStrength;
        
         /// <summary>
        /// 耦合优化模式
        /// </summary>
        private uint _rCouplingOptimizationMode;
        
        /// <summary>
        /// 耦合优化模式
        /// </summary>
        private uint _gGouplingOptimizationModeG;
        
        /// <summary>
        /// 耦合优化模式
        /// </summary>
        private uint _bCouplingOptimizationMode;
        
         /// <summary>
        /// 耦合优化使能
        /// </summary>
        private byte _rCouplingOptimizationEn;
        
        /// <summary>
        /// 耦合优化使能
        /// </summary>
        private byte _gCouplingOptimizationEn;
        
        /// <summary>
        /// 耦合优化使能
        /// </summary>
        private byte _bCouplingOptimizationEn;
        
         /// <summary>
        /// 恒流拐点列表
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _rConstantCurrentInflectionPointList;
    
        /// <summary>
        /// 恒流拐点列表
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _gConstantCurrentInflectionPointList;
    
        /// <summary>
        /// 恒流拐点列表
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _bConstantCurrentInflectionPointList;
    
        /// <summary>
        /// 恒流拐点
        /// </summary>
        private ComboBoxDataSet _rConstantCurrentInflectionPoint;
    
        /// <summary>
        /// 恒流拐点
        /// </summary>
        private ComboBoxDataSet _gConstantCurrentInflectionPoint;
    
        /// <summary>
        /// 恒流拐点
        /// </summary>
        private ComboBoxDataSet _bConstantCurrentInflectionPoint;
    
        /// <summary>
        /// 电流Range
        /// </summary>
        private byte _rCurrentRange;
        
        /// <summary>
        /// 电流Range
        /// </summary>
        private byte _gCurrentRange;
        
        /// <summary>
        /// 电流Range
        /// </summary>
        private byte _bCurrentRange;
        
         /// <summary>
        /// 节能模式列表
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _rEnergySavingModeList;
    
         /// <summary>
        /// 节能模式
        /// </summary>
        private ComboBoxDataSet _rEnergySavingMode;
          /// <summary>
        /// 逐行消隐 
        /// </summary>
        private bool _rScanMode;
        /// <summary>
        /// 逐行消隐 
        /// </summary>
        private bool _gScanMode;
        /// <summary>
        /// 逐行消隐 
        /// </summary>
        private bool _bScanMode;
         /// <summary>
        /// 开路测试阈值列表
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _rOpentestVoltageList;
    
        /// <summary>
        /// 开路测试阈值
        /// </summary>
        private ComboBoxDataSet _rOpentestVoltage;
    
        /// <summary>
        /// 开路测试阈值
        /// </summary>
        private ComboBoxDataSet _gOpentestVoltage;
    
        /// <summary>
        /// 开路测试阈值
        /// </summary>
        private ComboBoxDataSet _bOpentestVoltage;
  
        /// <summary>
        /// 消除Mos不良
        /// </summary>
        private bool _failureLEDEliminationEn;
        
        /// <summary>
        /// 颜色R（行）电流增益
        /// </summary>
        private ushort _rCurrentGain;
  
     /// <summary>
        /// 颜色G（列）电流增益
        /// </summary>
        private ushort _gCurrentGain;
    /// <summary>
        /// 颜色B（列）电流增益
        /// </summary>
        private ushort _bCurrentGain;

        /// <summary>
        /// 是否同调开关
        /// </summary>
        private bool _synAdjustEnable = false;
        #endregion

        #region 属性
        /// <summary>
        /// 常规模式：UI界面属性的值需要通知其他界面的时候调用此回调
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Action<object[]> RegNormalUCPropertyNotify { get; set; }

        /// <summary>
        /// 常规模式：非UI界面参数属性值改变时，刷新UI值时调用此回调
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }

        /// <summary>
        /// 记录寄存器
        /// </summary>
        public List<Register> RegisterList { get; set; }

        /// <summary>
        /// Sibling register panels. Each entry's UC_Resister.DataContext is treated as another
        /// instance of this view model: case 0 of SetUCPropertyValue copies the current gains to
        /// them, and SyncPropertyToAllFrame sets named properties on them by reflection.
        /// </summary>
        public List<RegisterModel> ListTransfer { get; set; }
        /// <summary>
        /// 当前增益步进表信息
        /// </summary>
        public CurrentGainStepInfo CurrentGainStepInfo
        {
            // Only the constructor assigns this during normal use. The setter has no equality
            // guard and never touches a register, so assigning it only notifies bindings.
            get { return _currentGainStepInfo; }
            set
            {
                _currentGainStepInfo = value;
                RaisePropertyChanged(nameof(CurrentGainStepInfo
                ));
            }
        }
        
        /// <summary>
        /// 低灰增强均匀性
        /// </summary>
        public byte RLowAshEnhanceUniformity
        {
            // Reloaded only from the register whose Index is 1 (case 0 of SetUCPropertyValue),
            // which adds one to the stored field before assigning it here.
            get { return _rLowAshEnhanceUniformity; }
            set
            {
                // Skipping equal values keeps a reload that brings the same value from saving the
                // register again or raising a redundant PropertyChanged.
                if (value == _rLowAshEnhanceUniformity) return;
                _rLowAshEnhanceUniformity = value;
                // The field is stored one lower than it is shown: picking 3 in the UI saves 2 to
                // the red channel, and SetUCPropertyValue adds the one back on the next read.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowAshEnhanceUniformity, RGBType.R, value -1);
                RaisePropertyChanged("RLowAshEnhanceUniformity");
            }
        }

        /// <summary>
        /// 低灰增强均匀性
        /// </summary>
        public byte GLowAshEnhanceUniformity
        {
            get { return _gLowAshEnhanceUniformity; }
            set
            {
                if (value == _gLowAshEnhanceUniformity) return;
                _gLowAshEnhanceUniformity = value;
                // Same one-based display and zero-based storage as the red setting, written to the
                // green channel of the same mapped field.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowAshEnhanceUniformity, RGBType.G, value -1);
                RaisePropertyChanged("GLowAshEnhanceUniformity");
            }
        }

        /// <summary>
        /// 低灰增强均匀性
        /// </summary>
        public byte BLowAshEnhanceUniformity
        {
            get { return _bLowAshEnhanceUniformity; }
            set
            {
                if (value == _bLowAshEnhanceUniformity) return;
                _bLowAshEnhanceUniformity = value;
                // Blue channel of the same field: a displayed 1 is saved as 0.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowAshEnhanceUniformity, RGBType.B, value -1);
                RaisePropertyChanged("BLowAshEnhanceUniformity");
            }
        }
        
        /// <summary>
        /// 低灰补偿强度
        /// </summary>
        public byte RLowGrayCompsentionStrength
        {
            // Reloaded from the register whose Index is 4 (case 3 of SetUCPropertyValue) with no
            // offset applied.
            get { return _rLowGrayCompsentionStrength; }
            set
            {
                if (value == _rLowGrayCompsentionStrength) return;
                _rLowGrayCompsentionStrength = value;
                // Unlike most settings here, this strength is saved exactly as shown: a strength
                // of 5 writes 5 to the red channel.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionStrength, RGBType.R, value);
                RaisePropertyChanged("RLowGrayCompsentionStrength");
            }
        }

        /// <summary>
        /// 低灰补偿强度
        /// </summary>
        public byte GLowGrayCompsentionStrength
        {
            get { return _gLowGrayCompsentionStrength; }
            set
            {
                if (value == _gLowGrayCompsentionStrength) return;
                _gLowGrayCompsentionStrength = value;
                // Green strength, saved with no offset, the same as the red one.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionStrength, RGBType.G, value);
                RaisePropertyChanged("GLowGrayCompsentionStrength");
            }
        }

        /// <summary>
        /// 低灰补偿强度
        /// </summary>
        public byte BLowGrayCompsentionStrength
        {
            get { return _bLowGrayCompsentionStrength; }
            set
            {
                if (value == _bLowGrayCompsentionStrength) return;
                _bLowGrayCompsentionStrength = value;
                // Blue strength, saved unchanged, so the UI range equals the register range.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionStrength, RGBType.B, value);
                RaisePropertyChanged("BLowGrayCompsentionStrength");
            }
        }
        
        /// <summary>
        /// 低灰补偿周期
        /// </summary>
        public byte RLowGrayCompsentionLength
        {
            get => _rLowGrayCompsentionLength;
            set
            {
                if (value == _rLowGrayCompsentionLength) return;
                _rLowGrayCompsentionLength = value;
                // Shown one-based and stored zero-based: a length of 1 writes 0 and 8 writes 7.
                // Case 3 of SetUCPropertyValue adds the one back on reload.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionLength, RGBType.R, value - 1);
                RaisePropertyChanged("RLowGrayCompsentionLength");
            }
        }

        /// <summary>
        /// 低灰补偿周期
        /// </summary>
        public byte GLowGrayCompsentionLength
        {
            get => _gLowGrayCompsentionLength;
            set
            {
                if (value == _gLowGrayCompsentionLength) return;
                _gLowGrayCompsentionLength = value;
                // Green length, saved one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionLength, RGBType.G, value - 1);
                RaisePropertyChanged("GLowGrayCompsentionLength");
            }
        }

        /// <summary>
        /// 低灰补偿周期
        /// </summary>
        public byte BLowGrayCompsentionLength
        {
            get => _bLowGrayCompsentionLength;
            set
            {
                if (value == _bLowGrayCompsentionLength) return;
                _bLowGrayCompsentionLength = value;
                // Blue length, saved one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionLength, RGBType.B, value - 1);
                RaisePropertyChanged("BLowGrayCompsentionLength");
            }
        }
        
        /// <summary>
        /// 低灰补偿时段
        /// </summary>
        public byte RLowGrayCompsentionTime
        {
            get => _rLowGrayCompsentionTime;
            set
            {
                if (value == _rLowGrayCompsentionTime) return;
                _rLowGrayCompsentionTime = value;
                // Time setting stored one lower than shown: choosing 4 saves 3. Reloaded in case 3
                // of SetUCPropertyValue with one added.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionTime, RGBType.R, value- 1);
                RaisePropertyChanged("RLowGrayCompsentionTime");
            }
        }

        /// <summary>
        /// 低灰补偿时段
        /// </summary>
        public byte GLowGrayCompsentionTime
        {
            get => _gLowGrayCompsentionTime;
            set
            {
                if (value == _gLowGrayCompsentionTime) return;
                _gLowGrayCompsentionTime = value;
                // Green time value, offset by one before saving.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionTime, RGBType.G, value - 1);
                RaisePropertyChanged("GLowGrayCompsentionTime");
            }
        }

        /// <summary>
        /// 低灰补偿时段
        /// </summary>
        public byte BLowGrayCompsentionTime
        {
            get => _bLowGrayCompsentionTime;
            set
            {
                if (value == _bLowGrayCompsentionTime) return;
                _bLowGrayCompsentionTime = value;
                // Blue time value, offset by one before saving.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionTime, RGBType.B, value - 1);
                RaisePropertyChanged("BLowGrayCompsentionTime");
            }
        }
        
        /// <summary>
        /// 补偿设置
        /// </summary>
        public byte RCompsentionSetting
        {
            get => _rCompsentionSetting;
            set
            {
                if (value == _rCompsentionSetting) return;
                _rCompsentionSetting = value;
                // Only the register whose Index is 5 (case 4 of SetUCPropertyValue) reloads this
                // field. It is saved one lower than displayed, so a setting of 2 writes 1.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CompsentionSetting, RGBType.R, value - 1);
                RaisePropertyChanged("RCompsentionSetting");
            }
        }

        /// <summary>
        /// 补偿设置
        /// </summary>
        public byte GCompsentionSetting
        {
            get => _gCompsentionSetting;
            set
            {
                if (value == _gCompsentionSetting) return;
                _gCompsentionSetting = value;
                // Green compensation setting, saved with the same minus-one conversion.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CompsentionSetting, RGBType.G, value - 1);
                RaisePropertyChanged("GCompsentionSetting");
            }
        }

        /// <summary>
        /// 补偿设置
        /// </summary>
        public byte BCompsentionSetting
        {
            get => _bCompsentionSetting;
            set
            {
                if (value == _bCompsentionSetting) return;
                _bCompsentionSetting = value;
                // Blue compensation setting, saved with the same minus-one conversion.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CompsentionSetting, RGBType.B, value - 1);
                RaisePropertyChanged("BCompsentionSetting");
            }
        }
        
        /// <summary>
        /// 消隐区间
        /// </summary>
        public byte RLineBlankrange
        {
            get => _rLineBlankrange;
            set
            {
                // The guard compares before storing, so a reload with the current value does not
                // rewrite the field.
                if (_rLineBlankrange == value) return;
                _rLineBlankrange = value;
                // Reloaded from the register whose Index is 2 (case 1) with one added. A displayed
                // range of 3 is saved as 2 on the red channel.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineBlankrange, RGBType.R, value - 1);
                RaisePropertyChanged("RLineBlankrange");
            }
        }

        /// <summary>
        /// 消隐区间
        /// </summary>
        public byte GLineBlankrange
        {
            get => _gLineBlankrange;
            set
            {
                if (_gLineBlankrange == value) return;
                _gLineBlankrange = value;
                // Green blanking range, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineBlankrange, RGBType.G, value - 1);
                RaisePropertyChanged("GLineBlankrange");
            }
        }

        /// <summary>
        /// 消隐区间
        /// </summary>
        public byte BLineBlankrange
        {
            get => _bLineBlankrange;
            set
            {
                if (_bLineBlankrange == value) return;
                _bLineBlankrange = value;
                // Blue blanking range, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineBlankrange, RGBType.B, value - 1);
                RaisePropertyChanged("BLineBlankrange");
            }
        }
        
        /// <summary>
        /// 换行消隐等级
        /// </summary>
        public byte RWrapBlankGrade
        {
            get => _rWrapBlankGrade;
            set
            {
                if (value == _rWrapBlankGrade) return;
                _rWrapBlankGrade = value;
                // Grade values go to the register unchanged. Case 1 of SetUCPropertyValue reads
                // them back without any offset.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.WrapBlankGrade, RGBType.R, value);
                RaisePropertyChanged("RWrapBlankGrade");
            }
        }

        /// <summary>
        /// 换行消隐等级
        /// </summary>
        public byte GWrapBlankGrade
        {
            get => _gWrapBlankGrade;
            set
            {
                if (value == _gWrapBlankGrade) return;
                _gWrapBlankGrade = value;
                // Green wrap blanking grade, stored as shown.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.WrapBlankGrade, RGBType.G, value);
                RaisePropertyChanged("GWrapBlankGrade");
            }
        }

        /// <summary>
        /// 换行消隐等级
        /// </summary>
        public byte BWrapBlankGrade
        {
            get => _bWrapBlankGrade;
            set
            {
                if (value == _bWrapBlankGrade) return;
                _bWrapBlankGrade = value;
                // Blue wrap blanking grade, stored as shown.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.WrapBlankGrade, RGBType.B, value);
                RaisePropertyChanged("BWrapBlankGrade");
            }
        }
        
        /// <summary>
        /// 换行消隐模式
        /// </summary>
        public byte RLineFeedBlankMode
        {
            get { return _rLineFeedBlankMode; }
            set
            {
                if (value == _rLineFeedBlankMode) return;
                _rLineFeedBlankMode = value;
                // Reloaded only from the register whose Index is 6 (case 5), with one added. Mode
                // 1 in the UI is stored as 0.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineFeedBlankMode, RGBType.R, value - 1);
                RaisePropertyChanged("RLineFeedBlankMode");
            }
        }

        /// <summary>
        /// 换行消隐模式
        /// </summary>
        public byte GLineFeedBlankMode
        {
            get { return _gLineFeedBlankMode; }
            set
            {
                if (value == _gLineFeedBlankMode) return;
                _gLineFeedBlankMode = value;
                // Green line-feed blanking mode, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineFeedBlankMode, RGBType.G, value - 1);
                RaisePropertyChanged("GLineFeedBlankMode");
            }
        }

        /// <summary>
        /// 换行消隐模式
        /// </summary>
        public byte BLineFeedBlankMode
        {
            get { return _bLineFeedBlankMode; }
            set
            {
                if (value == _bLineFeedBlankMode) return;
                _bLineFeedBlankMode = value;
                // Blue line-feed blanking mode, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineFeedBlankMode, RGBType.B, value - 1);
                RaisePropertyChanged("BLineFeedBlankMode");
            }
        }
        
        /// <summary>
        /// 换行消隐增强模式
        /// </summary>
        public byte RLineFeedBlankEnhanceMode
        {
            get { return _rLineFeedBlankEnhanceMode; }
            set
            {
                if (value == _rLineFeedBlankEnhanceMode) return;
                _rLineFeedBlankEnhanceMode = value;
                // Read back in case 1 together with the blanking range, using the same plus-one
                // display offset, so mode 2 here saves 1.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineFeedBlankEnhanceMode, RGBType.R, value - 1);
                RaisePropertyChanged("RLineFeedBlankEnhanceMode");
            }
        }

        /// <summary>
        /// 换行消隐增强模式
        /// </summary>
        public byte GLineFeedBlankEnhanceMode
        {
            get { return _gLineFeedBlankEnhanceMode; }
            set
            {
                if (value == _gLineFeedBlankEnhanceMode) return;
                _gLineFeedBlankEnhanceMode = value;
                // Green enhance mode, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineFeedBlankEnhanceMode, RGBType.G, value - 1);
                RaisePropertyChanged("GLineFeedBlankEnhanceMode");
            }
        }

        /// <summary>
        /// 换行消隐增强模式
        /// </summary>
        public byte BLineFeedBlankEnhanceMode
        {
            get { return _bLineFeedBlankEnhanceMode; }
            set
            {
                if (value == _bLineFeedBlankEnhanceMode) return;
                _bLineFeedBlankEnhanceMode = value;
                // Blue enhance mode, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LineFeedBlankEnhanceMode, RGBType.B, value - 1);
                RaisePropertyChanged("BLineFeedBlankEnhanceMode");
            }
        }
        
        /// <summary>
        /// 耦合消隐等级
        /// </summary>
        public byte RCoupBlankGrade
        {
            get => _rCoupBlankGrade;
            set
            {
                if (value == _rCoupBlankGrade) return;
                _rCoupBlankGrade = value;
                // Saved without an offset, and reloaded in case 1 without one, so the UI value and
                // the register value match.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CoupBlankGrade, RGBType.R, value);
                RaisePropertyChanged("RCoupBlankGrade");
            }
        }

        /// <summary>
        /// 耦合消隐等级
        /// </summary>
        public byte GCoupBlankGrade
        {
            get => _gCoupBlankGrade;
            set
            {
                if (value == _gCoupBlankGrade) return;
                _gCoupBlankGrade = value;
                // Green coupling blanking grade, stored as shown.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CoupBlankGrade, RGBType.G, value);
                RaisePropertyChanged("GCoupBlankGrade");
            }
        }

        /// <summary>
        /// 耦合消隐等级
        /// </summary>
        public byte BCoupBlankGrade
        {
            get => _bCoupBlankGrade;
            set
            {
                if (value == _bCoupBlankGrade) return;
                _bCoupBlankGrade = value;
                // Blue coupling blanking grade, stored as shown.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CoupBlankGrade, RGBType.B, value);
                RaisePropertyChanged("BCoupBlankGrade");
            }
        }
        
        /// <summary>
        /// 耦合消隐模式
        /// </summary>
        public byte RCouplingBlankMode
        {
            get => _rCouplingBlankMode;
            set
            {
                if (value == _rCouplingBlankMode) return;
                _rCouplingBlankMode = value;
                // Reloaded in case 5 next to the line-feed blanking mode. It uses the plus-one
                // display convention, so a displayed 1 writes 0.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingBlankMode, RGBType.R, value - 1);
                RaisePropertyChanged("RCouplingBlankMode");
            }
        }

        /// <summary>
        /// 耦合消隐模式
        /// </summary>
        public byte GCouplingBlankMode
        {
            get => _gCouplingBlankMode;
            set
            {
                if (value == _gCouplingBlankMode) return;
                _gCouplingBlankMode = value;
                // Green coupling blanking mode, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingBlankMode, RGBType.G, value - 1);
                RaisePropertyChanged("GCouplingBlankMode");
            }
        }

        /// <summary>
        /// 耦合消隐模式
        /// </summary>
        public byte BCouplingBlankMode
        {
            get => _bCouplingBlankMode;
            set
            {
                if (value == _bCouplingBlankMode) return;
                _bCouplingBlankMode = value;
                // Blue coupling blanking mode, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingBlankMode, RGBType.B, value - 1);
                RaisePropertyChanged("BCouplingBlankMode");
            }
        }
        
        /// <summary>
        /// 耦合优化时段
        /// </summary>
        public byte RCouplingOptimizationTime
        {
            get => _rCouplingOptimizationTime;
            set
            {
                if (value == _rCouplingOptimizationTime) return;
                _rCouplingOptimizationTime = value;
                // The value goes through the same minus-one conversion as the other time settings
                // before it is saved. Case 3 of SetUCPropertyValue restores the display value by
                // adding one.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionTime, RGBType.R, value - 1);
                RaisePropertyChanged("RCouplingOptimizationTime");
            }
        }

        /// <summary>
        /// 耦合优化时段
        /// </summary>
        public byte GCouplingOptimizationTime
        {
            get => _gCouplingOptimizationTime;
            set
            {
                if (value == _gCouplingOptimizationTime) return;
                _gCouplingOptimizationTime = value;
                // Green channel, the same minus-one conversion.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionTime, RGBType.G, value - 1);
                RaisePropertyChanged("GCouplingOptimizationTime");
            }
        }

        /// <summary>
        /// 耦合优化时段
        /// </summary>
        public byte BCouplingOptimizationTime
        {
            get => _bCouplingOptimizationTime;
            set
            {
                if (value == _bCouplingOptimizationTime) return;
                _bCouplingOptimizationTime = value;
                // Blue channel, the same minus-one conversion.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.LowGrayCompsentionTime, RGBType.B, value - 1);
                RaisePropertyChanged("BCouplingOptimizationTime");
            }
        }
        
        /// <summary>
        /// 耦合优化强度
        /// </summary>
        public byte RCouplingOptimizationStrength
        {
            get => _rCouplingOptimizationStrength;
            set
            {
                if (value == _rCouplingOptimizationStrength) return;
                _rCouplingOptimizationStrength = value;
                // Strength goes to the register unchanged. It is reloaded in case 2 of
                // SetUCPropertyValue, also without an offset.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationStrength, RGBType.R, value);
                RaisePropertyChanged("RCouplingOptimizationStrength");
            }
        }

        /// <summary>
        /// 耦合优化强度
        /// </summary>
        public byte GCouplingOptimizationStrength
        {
            get => _gCouplingOptimizationStrength;
            set
            {
                if (value == _gCouplingOptimizationStrength) return;
                _gCouplingOptimizationStrength = value;
                // Green coupling optimisation strength, stored as shown.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationStrength, RGBType.G, value);
                RaisePropertyChanged("GCouplingOptimizationStrength");
            }
        }

        /// <summary>
        /// 耦合优化强度
        /// </summary>
        public byte BCouplingOptimizationStrength
        {
            get => _bCouplingOptimizationStrength;
            set
            {
                if (value == _bCouplingOptimizationStrength) return;
                _bCouplingOptimizationStrength = value;
                // Blue coupling optimisation strength, stored as shown.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationStrength, RGBType.B, value);
                RaisePropertyChanged("BCouplingOptimizationStrength");
            }
        }
        
        /// <summary>
        /// 耦合优化模式
        /// </summary>
        public uint RCouplingOptimizationMode
        {
            get => _rCouplingOptimizationMode;
            set
            {
                if (_rCouplingOptimizationMode == value) return;
                _rCouplingOptimizationMode = value;
                // The uint is cast to int before subtracting, so the offset is computed as a
                // signed integer: mode 2 saves 1. Case 2 adds the one back and casts to uint.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationMode, RGBType.R, (int)value - 1);
                RaisePropertyChanged("RCouplingOptimizationMode");
            }
        }

        /// <summary>
        /// 耦合优化模式
        /// </summary>
        public uint GCouplingOptimizationMode
        {
            get => _gGouplingOptimizationModeG;
            set
            {
                if (_gGouplingOptimizationModeG == value) return;
                _gGouplingOptimizationModeG = value;
                // Green mode uses its own backing field with the same minus-one conversion.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationMode, RGBType.G, (int)value - 1);
                RaisePropertyChanged("GCouplingOptimizationMode");
            }
        }

        /// <summary>
        /// 耦合优化模式
        /// </summary>
        public uint BCouplingOptimizationMode
        {
            get => _bCouplingOptimizationMode;
            set
            {
                if (_bCouplingOptimizationMode == value) return;
                _bCouplingOptimizationMode = value;
                // Blue mode, the same minus-one conversion.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationMode, RGBType.B, (int)value - 1);
                RaisePropertyChanged("BCouplingOptimizationMode");
            }
        }
        
        /// <summary>
        /// 耦合优化使能
        /// </summary>
        public byte RCouplingOptimizationEn
        {
            get => _rCouplingOptimizationEn;
            set
            {
                if (_rCouplingOptimizationEn == value) return;
                _rCouplingOptimizationEn = value;
                // Enable flag kept as a one-based byte: a displayed 1 saves 0 and 2 saves 1. Case
                // 3 of SetUCPropertyValue reloads it with one added.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationEn, RGBType.R, value - 1);
                RaisePropertyChanged("RCouplingOptimizationEn");
            }
        }

        /// <summary>
        /// 耦合优化使能
        /// </summary>
        public byte GCouplingOptimizationEn
        {
            get => _gCouplingOptimizationEn;
            set
            {
                if (_gCouplingOptimizationEn == value) return;
                _gCouplingOptimizationEn = value;
                // Green enable, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationEn, RGBType.G, value - 1);
                RaisePropertyChanged("GCouplingOptimizationEn");
            }
        }

        /// <summary>
        /// 耦合优化使能
        /// </summary>
        public byte BCouplingOptimizationEn
        {
            get => _bCouplingOptimizationEn;
            set
            {
                if (_bCouplingOptimizationEn == value) return;
                _bCouplingOptimizationEn = value;
                // Blue enable, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CouplingOptimizationEn, RGBType.B, value - 1);
                RaisePropertyChanged("BCouplingOptimizationEn");
            }
        }
        
        #region 拐点设置
        /// <summary>
        /// 恒流拐点列表
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> RConstantCurrentInflectionPointList
        {
            get => _rConstantCurrentInflectionPointList;
            set
            {
                // List setters have no equality guard and no register write. Replacing the list
                // only refreshes the bound ComboBox items.
                _rConstantCurrentInflectionPointList = value;
                RaisePropertyChanged(nameof(RConstantCurrentInflectionPointList));
            }
        }
     
        /// <summary>
        /// 恒流拐点列表
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> GConstantCurrentInflectionPointList
        {
            get => _gConstantCurrentInflectionPointList;
            set
            {
                // InitInflectionPointSettingList builds this as a new collection over the same
                // entry objects as the red list.
                _gConstantCurrentInflectionPointList = value;
                RaisePropertyChanged(nameof(GConstantCurrentInflectionPointList));
            }
        }
     
        /// <summary>
        /// 恒流拐点列表
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> BConstantCurrentInflectionPointList
        {
            get => _bConstantCurrentInflectionPointList;
            set
            {
                // Built the same way as the green list, sharing the red list's entry objects.
                _bConstantCurrentInflectionPointList = value;
                RaisePropertyChanged(nameof(BConstantCurrentInflectionPointList));
            }
        }
     
        /// <summary>
        /// 恒流拐点
        /// </summary>
        public ComboBoxDataSet RConstantCurrentInflectionPoint
        {
            get => _rConstantCurrentInflectionPoint;
            set
            {
                if(value == _rConstantCurrentInflectionPoint) return;
                _rConstantCurrentInflectionPoint = value;
                // The register receives the entry's Data byte, not its position in the list. The
                // list order is 0.2V, 0.3V, 0.4V, 0.5V with data 3, 1, 2, 0, so choosing the first
                // entry writes 3.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.ConstantCurrentInflectionPoint, RGBType.R, Convert.ToByte(value.Data));
                RaisePropertyChanged(nameof(RConstantCurrentInflectionPoint));
            }
        }
     
        /// <summary>
        /// 恒流拐点
        /// </summary>
        public ComboBoxDataSet GConstantCurrentInflectionPoint
        {
            get => _gConstantCurrentInflectionPoint;
            set
            {
                if(value == _gConstantCurrentInflectionPoint) return;
                _gConstantCurrentInflectionPoint = value;
                // Green inflection point, saved as the selected entry's Data byte.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.ConstantCurrentInflectionPoint, RGBType.G, Convert.ToByte(value.Data));
                RaisePropertyChanged(nameof(GConstantCurrentInflectionPoint));
            }
        }
     
        /// <summary>
        /// 恒流拐点
        /// </summary>
        public ComboBoxDataSet BConstantCurrentInflectionPoint
        {
            get => _bConstantCurrentInflectionPoint;
            set
            {
                if(value == _bConstantCurrentInflectionPoint) return;
                _bConstantCurrentInflectionPoint = value;
                // Blue inflection point, saved as the selected entry's Data byte.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.ConstantCurrentInflectionPoint, RGBType.B, Convert.ToByte(value.Data));
                RaisePropertyChanged(nameof(BConstantCurrentInflectionPoint));
            }
        }
        #endregion
        
        /// <summary>
        /// 电流Range
        /// </summary>
        public byte RCurrentRange
        {
            get => _rCurrentRange;
            set
            {
                if (_rCurrentRange == value) return;
                _rCurrentRange = value;
                // Reloaded in case 2 of SetUCPropertyValue with one added. A displayed range of 1
                // is stored as 0.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CurrentRange, RGBType.R, value - 1);
                RaisePropertyChanged("RCurrentRange");
            }
        }

        /// <summary>
        /// 电流Range
        /// </summary>
        public byte GCurrentRange
        {
            get => _gCurrentRange;
            set
            {
                if (_gCurrentRange == value) return;
                _gCurrentRange = value;
                // Green current range, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CurrentRange, RGBType.G, value - 1);
                RaisePropertyChanged("GCurrentRange");
            }
        }

        /// <summary>
        /// 电流Range
        /// </summary>
        public byte BCurrentRange
        {
            get => _bCurrentRange;
            set
            {
                if (_bCurrentRange == value) return;
                _bCurrentRange = value;
                // Blue current range, stored one lower than displayed.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.CurrentRange, RGBType.B, value - 1);
                RaisePropertyChanged("BCurrentRange");
            }
        }

        /// <summary>
        /// 节能模式列表
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> REnergySavingModeList
        {
            get => _rEnergySavingModeList;
            set
            {
                // InitEnergySavingModeList replaces this with a new collection each time it runs,
                // including on every language switch.
                _rEnergySavingModeList = value;
                RaisePropertyChanged(nameof(REnergySavingModeList));
            }
        }
     
        /// <summary>
        /// 节能模式
        /// </summary>
        public ComboBoxDataSet REnergySavingMode
        {
            get => _rEnergySavingMode;
            set
            {
                // A null selection is ignored: the stored mode and the register stay as they were.
                // Case 3 relies on this when no list entry matches.
                if (value == null) return;
                if (value == _rEnergySavingMode) return;
                _rEnergySavingMode = value;
                var uiMode = Convert.ToByte(value.Data);
                // UI code 2 is stored as register value 3, while 1 and 0 pass through unchanged.
                // Case 3 of SetUCPropertyValue maps 3 back to 2. The write goes to the V column,
                // not a colour channel.
                var registerMode = uiMode == 2 ? (byte)3 : uiMode;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                    RegisterMapper.EnergySavingMode, RGBType.V, registerMode);
                RaisePropertyChanged(nameof(REnergySavingMode));
            }
        }

        /// <summary>
        /// 逐行消隐 
        /// </summary>
        public bool RScanMode
        {
            get { return _rScanMode; }
            set
            {
                if (value == _rScanMode) return;
                _rScanMode = value;
                // true saves 1 and false saves 0. On reload only a stored value of exactly 1
                // counts as true.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                    RegisterMapper.ScanMode, RGBType.R, value ? 1 : 0);
                RaisePropertyChanged(nameof(RScanMode));
            }
        }
        /// <summary>
        /// 逐行消隐 
        /// </summary>
        public bool GScanMode
        {
            get { return _gScanMode; }
            set
            {
                if (value == _gScanMode) return;
                _gScanMode = value;
                // Green scan mode, saved as 1 or 0.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                    RegisterMapper.ScanMode, RGBType.G, value ? 1 : 0);
                RaisePropertyChanged(nameof(GScanMode));
            }
        }
        /// <summary>
        /// 逐行消隐 
        /// </summary>
        public bool BScanMode
        {
            get { return _bScanMode; }
            set
            {
                if (value == _bScanMode) return;
                _bScanMode = value;
                // Blue scan mode, saved as 1 or 0.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                    RegisterMapper.ScanMode, RGBType.B, value ? 1 : 0);
                RaisePropertyChanged(nameof(BScanMode));
            }
        }
            
        /// <summary>
        /// 开路测试阈值列表
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> OpentestVoltageList
        {
            // A single list backs all three colour selections. InitOpentestThresholdValueList
            // fills it with four entries whose data runs 0 to 3.
            get => _rOpentestVoltageList;
            set
            {
                _rOpentestVoltageList = value;
                RaisePropertyChanged(nameof(OpentestVoltageList));
            }
        }
     
        /// <summary>
        /// 开路测试阈值
        /// </summary>
        public ComboBoxDataSet ROpentestVoltage
        {
            get => _rOpentestVoltage;
            set
            {
                if(value == _rOpentestVoltage) return;
                _rOpentestVoltage = value;
                // Saves the entry's Data byte: the 1.0V entry writes 2. Case 2 of
                // SetUCPropertyValue finds the entry again by matching Data.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.OpentestVoltage, RGBType.R, Convert.ToByte(value.Data));
                RaisePropertyChanged(nameof(ROpentestVoltage));
            }
        }
     
        /// <summary>
        /// 开路测试阈值
        /// </summary>
        public ComboBoxDataSet GOpentestVoltage
        {
            get => _gOpentestVoltage;
            set
            {
                if(value == _gOpentestVoltage) return;
                _gOpentestVoltage = value;
                // Green open-test threshold, written from the shared list's Data byte.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.OpentestVoltage, RGBType.G, Convert.ToByte(value.Data));
                RaisePropertyChanged(nameof(GOpentestVoltage));
            }
        }
     
        /// <summary>
        /// 开路测试阈值
        /// </summary>
        public ComboBoxDataSet BOpentestVoltage
        {
            get => _bOpentestVoltage;
            set
            {
                if(value == _bOpentestVoltage) return;
                _bOpentestVoltage = value;
                // Blue open-test threshold, written from the shared list's Data byte.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.OpentestVoltage, RGBType.B, Convert.ToByte(value.Data));
                RaisePropertyChanged(nameof(BOpentestVoltage));
            }
        }
        
        /// <summary>
        /// 消除Mos不良
        /// </summary>
        public bool FailureLEDEliminationEn
        {
            get => _failureLEDEliminationEn;
            set
            {
                if (_failureLEDEliminationEn == value) return;
                _failureLEDEliminationEn = value;
                // Saved as 1 or 0 to the V column. CheckBox_Click reads the same flag to choose
                // the bytes it sends to the scan boards.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                RegisterMapper.FailureLEDEliminationEn, RGBType.V, value ? 1 : 0);
                RaisePropertyChanged("FailureLEDEliminationEn");
            }
        }
        /// <summary>
        /// 颜色R（行）电流增益
        /// </summary>
        public ushort RCurrentGain
        {
            get { return _rCurrentGain; }
            set
            {
                if (value == _rCurrentGain) return;
                _rCurrentGain = value;
                // The gain is saved as the raw step value with no offset. Case 0 of
                // SetUCPropertyValue and SetGainInfo both assign it.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                    RegisterMapper.CurrentGain, RGBType.R, value);
                RaisePropertyChanged(nameof(RCurrentGain));
            }
        }

        /// <summary>
        /// 颜色G（列）电流增益
        /// </summary>
        public ushort GCurrentGain
        {
            get { return _gCurrentGain; }
            set
            {
                if (value == _gCurrentGain) return;
                _gCurrentGain = value;
                // Green gain, stored as given.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                                   RegisterMapper.CurrentGain, RGBType.G, value);
                RaisePropertyChanged(nameof(GCurrentGain));
            }
        }
        /// <summary>
        /// 颜色B（列）电流增益
        /// </summary>
        public ushort BCurrentGain
        {
            get { return _bCurrentGain; }
            set
            {
                if (value == _bCurrentGain) return;
                _bCurrentGain = value;
                // Blue gain, stored as given.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify,
                                    RegisterMapper.CurrentGain, RGBType.B, value);
                RaisePropertyChanged(nameof(BCurrentGain));
            }
        }

        /// <summary>
        /// 是否同调开关
        /// </summary>
        public bool SynAdjustEnable
        {
            get { return _synAdjustEnable; }
            set
            {
                if (value == _synAdjustEnable) return;
                _synAdjustEnable = value;
                // Written to the RGB column as 1 or 0. Case 0 treats only a stored 1 as enabled,
                // and SetGainInfo copies the flag from GainInfo.IsSynAdjust.
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, 
                    RegisterMapper.SynAdjustEnable, RGBType.RGB, value ? 1 : 0);
                RaisePropertyChanged(nameof(SynAdjustEnable));
            }
        }

        #endregion

        /// <summary>
        /// Applies one register to the UI. The register's one-based Index picks a fixed set of
        /// fields, and each value is read, offset where needed, and assigned through the public
        /// setters. Those setters save back only the fields whose values changed.
        /// </summary>
        public void SetUCPropertyValue(Register register)
        {
            // A null register or an Index below 1 is ignored, so no switch case runs.
            if (null == register || register.Index < 1)
                return;

            // Gains are copied to the sibling panels only when the selected plugin's VsFreqVersion
            // is PartWaveRefresh.
            var even = (ChipCommon.ConstValue.NowSelectChipCommon.ChipPlugin.VsFreqVersion ==
                        FreVerionEnum.PartWaveRefresh);

            // Wrapping the single register in a list means GetRegisterValue reads only from it.
            // Fields that belong to other register indexes are not read here.
            var registers = new List<Register> {register};
            // Index 1 to 6 map to cases 0 to 5. Any higher Index matches no case and leaves every
            // property unchanged.
            switch (register.Index - 1)
            {
                case 0: //用于设置LowAshEnhanceUniformity
                    // Stored value plus one: a stored 0 shows as 1. The result is cast to byte
                    // after the addition.
                    RLowAshEnhanceUniformity = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowAshEnhanceUniformity, RGBType.R)+1);
                    GLowAshEnhanceUniformity = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowAshEnhanceUniformity, RGBType.G)+1);
                    BLowAshEnhanceUniformity = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowAshEnhanceUniformity, RGBType.B)+1);
                    // Current Gain
                    RCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CurrentGain, RGBType.R);
                    GCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CurrentGain, RGBType.G);
                    BCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CurrentGain, RGBType.B);
                    // When the check above is true, every sibling panel takes this panel's three
                    // gains through its own setters, so each sibling also saves its gain register.
                    if (even && ListTransfer != null && ListTransfer.Count > 0)
                    {
                        for (var i = 0; i < ListTransfer.Count; i++)
                        {
                            var uiControl = ListTransfer[i].UC_Resister;
                            // A direct cast, so a DataContext of another type would throw
                            // InvalidCastException here.
                            var vm = (UC_CFD455J_ND_ExtendViewModel)uiControl.DataContext;
                            vm.RCurrentGain = RCurrentGain;
                            vm.GCurrentGain = GCurrentGain;
                            vm.BCurrentGain = BCurrentGain;
                        }
                    }

                    // Synadjust
                    SynAdjustEnable = RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.SynAdjustEnable, RGBType.RGB) == 1;
                    break;
                case 1: //用于设置行空白时间
                    RLineBlankrange = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LineBlankrange, RGBType.R)+1);
                    GLineBlankrange = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LineBlankrange, RGBType.G)+1);
                    BLineBlankrange = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LineBlankrange, RGBType.B)+1);
                    RLineFeedBlankEnhanceMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                         RegisterMapper.LineFeedBlankEnhanceMode, RGBType.R) + 1);
                    GLineFeedBlankEnhanceMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LineFeedBlankEnhanceMode, RGBType.G) + 1);
                    BLineFeedBlankEnhanceMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LineFeedBlankEnhanceMode, RGBType.B) + 1);
                    // 耦合消隐等级 
                    RCoupBlankGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                         RegisterMapper.CoupBlankGrade, RGBType.R);
                    GCoupBlankGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CoupBlankGrade, RGBType.G);
                    BCoupBlankGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CoupBlankGrade, RGBType.B);
                    // 换行消隐等级
                    RWrapBlankGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.WrapBlankGrade, RGBType.R);
                    GWrapBlankGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.WrapBlankGrade, RGBType.G);
                    BWrapBlankGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.WrapBlankGrade, RGBType.B);
                    // The flag is read from the R column and counts as on only when it equals 1.
                    FailureLEDEliminationEn = RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.FailureLEDEliminationEn, RGBType.R) == 1;
                    // Pushes the flag to every sibling panel by property name so they show the
                    // same setting.
                    SyncPropertyToAllFrame("FailureLEDEliminationEn", FailureLEDEliminationEn);
                    break;

                case 2: // 用于初始化UI显示效果
                    RCurrentRange = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CurrentRange, RGBType.R)+1);
                    GCurrentRange = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CurrentRange, RGBType.G)+1);
                    BCurrentRange = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CurrentRange, RGBType.B)+1);
                    // The matching entry is the one whose Data equals the stored field.
                    // GetRegisterValue runs again for each list item the lambda tests.
                    RConstantCurrentInflectionPoint = RConstantCurrentInflectionPointList.FirstOrDefault(
                        r => Convert.ToByte(r.Data) == RegisterAddressHelper.GetRegisterValue(registers,
                                RegisterMapper.ConstantCurrentInflectionPoint, RGBType.R));
                    GConstantCurrentInflectionPoint = GConstantCurrentInflectionPointList.FirstOrDefault(
                        r => Convert.ToByte(r.Data) == RegisterAddressHelper.GetRegisterValue(registers,
                                RegisterMapper.ConstantCurrentInflectionPoint, RGBType.G));
                    BConstantCurrentInflectionPoint = BConstantCurrentInflectionPointList.FirstOrDefault(
                        r => Convert.ToByte(r.Data) == RegisterAddressHelper.GetRegisterValue(registers,
                                RegisterMapper.ConstantCurrentInflectionPoint, RGBType.B));

                    // The mode is shown one higher than stored: a stored 0 becomes mode 1.
                    RCouplingOptimizationMode = (uint)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationMode, RGBType.R)+1);
                    GCouplingOptimizationMode = (uint)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationMode, RGBType.G)+1);
                    BCouplingOptimizationMode = (uint)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationMode, RGBType.B)+1);

                    // Read without an offset, matching the setter.
                    RCouplingOptimizationStrength = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationStrength, RGBType.R);
                    GCouplingOptimizationStrength = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationStrength, RGBType.G);
                    BCouplingOptimizationStrength = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationStrength, RGBType.B);

                   // All three thresholds are looked up in the one shared list.
                   ROpentestVoltage = OpentestVoltageList.FirstOrDefault(
                        r => Convert.ToByte(r.Data) == RegisterAddressHelper.GetRegisterValue(registers,
                                RegisterMapper.OpentestVoltage, RGBType.R));
                    GOpentestVoltage = OpentestVoltageList.FirstOrDefault(
                        r => Convert.ToByte(r.Data) == RegisterAddressHelper.GetRegisterValue(registers,
                                RegisterMapper.OpentestVoltage, RGBType.G));
                    BOpentestVoltage = OpentestVoltageList.FirstOrDefault(
                        r => Convert.ToByte(r.Data) == RegisterAddressHelper.GetRegisterValue(registers,
                                RegisterMapper.OpentestVoltage, RGBType.B));
                    // The three thresholds are copied to every sibling panel after all three have
                    // been set here.
                    SyncPropertyToAllFrame("ROpentestVoltage", ROpentestVoltage);
                    SyncPropertyToAllFrame("GOpentestVoltage", GOpentestVoltage);
                    SyncPropertyToAllFrame("BOpentestVoltage", BOpentestVoltage);
                    break;

            

                case 3: //用于设置节能模式和逐行消隐

                    // The strength values in this case are read raw. The length, time and enable
                    // values that follow get one added.
                    RLowGrayCompsentionStrength = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionStrength, RGBType.R);

                    GLowGrayCompsentionStrength = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionStrength, RGBType.G);

                    BLowGrayCompsentionStrength = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionStrength, RGBType.B);

                    RLowGrayCompsentionLength =(byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionLength, RGBType.R) + 1);

                    GLowGrayCompsentionLength = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionLength, RGBType.G) + 1);

                    BLowGrayCompsentionLength =(byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionLength, RGBType.B) + 1);

                    RLowGrayCompsentionTime = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionTime, RGBType.R) + 1);

                    GLowGrayCompsentionTime = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionTime, RGBType.G) + 1);

                    BLowGrayCompsentionTime = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionTime, RGBType.B) + 1);

                    // These values are read with one added, mirroring the minus-one conversion in
                    // their setters.
                    RCouplingOptimizationTime = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionTime, RGBType.R) + 1);

                    GCouplingOptimizationTime = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionTime, RGBType.G) + 1);

                    BCouplingOptimizationTime = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LowGrayCompsentionTime, RGBType.B) + 1);

                    // 节能模式列表
                    if (REnergySavingModeList == null || !(REnergySavingModeList.Count > 0))
                    {
                        // The list is rebuilt only when it is missing or empty, so the lookup
                        // below has entries to match.
                        InitEnergySavingModeList();
                    }

                    var temp = (byte)RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.EnergySavingMode, RGBType.R);
                    // Reverses the setter's mapping: register 3 becomes UI code 2, and 0 or 1 stay
                    // as they are.
                    var uiMode = temp == 3 ? (byte)2 : temp;
                    // If no entry matches, FirstOrDefault gives null, which the setter ignores, so
                    // the previous selection stays.
                    REnergySavingMode = REnergySavingModeList.FirstOrDefault(r => Convert.ToByte(r.Data) == uiMode);

                    // Scan mode is on only when the stored bit equals 1.
                    RScanMode = RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.ScanMode, RGBType.R) == 1;
                    GScanMode = RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.ScanMode, RGBType.G) == 1;
                    BScanMode = RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.ScanMode, RGBType.B) == 1;

                    // One is added to each enable value, so a stored 0 shows as 1.
                    RCouplingOptimizationEn = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationEn, RGBType.R) + 1);
                    GCouplingOptimizationEn = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationEn, RGBType.G) + 1);
                    BCouplingOptimizationEn = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingOptimizationEn, RGBType.B) + 1);

                
                    break;

                case 4:  //用于设置补偿设置寄存器
                    // Case 4 reloads only the compensation settings, each shown one higher than
                    // stored.
                    RCompsentionSetting = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CompsentionSetting, RGBType.R) + 1);

                    GCompsentionSetting = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CompsentionSetting, RGBType.G) + 1);

                    BCompsentionSetting = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CompsentionSetting, RGBType.B) + 1);
                    break;

                case 5: //用于设置换行消隐模式寄存器
                    // Case 5 reloads the line-feed and coupling blanking modes, each shown one
                    // higher than stored.
                    RLineFeedBlankMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LineFeedBlankMode, RGBType.R) + 1);

                    GLineFeedBlankMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LineFeedBlankMode, RGBType.G) + 1);

                    BLineFeedBlankMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.LineFeedBlankMode, RGBType.B) + 1);

                    RCouplingBlankMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingBlankMode, RGBType.R)+1);

                    GCouplingBlankMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingBlankMode, RGBType.G)+1);

                    BCouplingBlankMode = (byte)(RegisterAddressHelper.GetRegisterValue(registers,
                        RegisterMapper.CouplingBlankMode, RGBType.B) + 1);

                    break;
            }
        }

        /// <summary>
        /// 屏刷新芯片数据时识别类别调用（将一个芯片寄存器读回数据传给芯片层显示）
        /// </summary>
        public void UpdateDataFromRecvcard()
        {
            // Writes an informational log entry and changes no state.
            LogHelper.WriteLog(new MsgInfo { Content = "UpdateDataFromRecvcard Info=实现IUCPropertyNotify接口，该方法为空", ErrLevel = ErrLevel.Info });
        }

        /// <summary>
        /// 将常规模式值同步到UI界面
        /// </summary>
        /// <param name="registers"></param>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            // A null or empty list is ignored and RegisterList keeps its earlier value. Otherwise
            // the list is stored by reference, and the restore-defaults command later edits this
            // same list.
            if (null == registers || !(registers.Count > 0)) return;
            RegisterList = registers;
            foreach (var register in registers)
            {
                // Registers are applied in list order. Each one updates only the fields tied to
                // its Index.
                SetUCPropertyValue(register);
            }
        }

        /// <summary>
        /// Builds the 64-step gain table. Step i maps register value i to a current gain of (i +
        /// 17) / 80, so step 0 gives 0.2125, step 23 gives 0.5 and step 63 gives 1.0.
        /// </summary>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            var currentGainStepInfo = new CurrentGainStepInfo();
            currentGainStepInfo.TotalStep = 64;
            for (int i = 0; i < currentGainStepInfo.TotalStep; i++)
            {
                var registorGainMapping = new RegistorGainMapping();
                registorGainMapping.RegistorValue = (byte)i;
                // The float division keeps the fraction, for example 17/80 = 0.2125 rather than 0.
                registorGainMapping.CurrentGain = ((i + 17) / 80.0f);

                // Keys run from 0 to 63 and equal the register values. Adding a duplicate key to a
                // dictionary would throw.
                currentGainStepInfo.GainStepMapping.Add(i, registorGainMapping);
            }

            return currentGainStepInfo;
        }

        /// <summary>
        /// 注入刷新UI所需的的整个GainInfo
        /// </summary>
        /// <param name="gainInfo"></param>
        public void SetGainInfo(GainInfo gainInfo)
        {
            // A null GainInfo is ignored. Otherwise the object is kept so GetGainInfo can return
            // it with updated fields.
            if (null == gainInfo)
                return;
            _gainInfo = gainInfo;
            SynAdjustEnable = _gainInfo.IsSynAdjust;

            // The gains are cast to ushort and applied through the setters, so each changed gain
            // is also saved to its register.
            RCurrentGain = (ushort)_gainInfo.RGain;
            GCurrentGain = (ushort)_gainInfo.GGain;
            BCurrentGain = (ushort)_gainInfo.BGain;
        }

        /// <summary>
        /// 提取UI中原始的完整GainInfo
        /// </summary>
        /// <returns></returns>
        public GainInfo GetGainInfo()
        {
            // 新GainInfo注入
            if (null == _gainInfo)
            {
                // Created only when SetGainInfo has never run. Later calls reuse and overwrite the
                // same object.
                _gainInfo = new GainInfo();
            }

            _gainInfo.IsSynAdjust = SynAdjustEnable;

            _gainInfo.RGain = RCurrentGain;
            _gainInfo.GGain = GCurrentGain;
            _gainInfo.BGain = BCurrentGain;
            // Bounds of 0x00 to 0x3F match the 64-step table, whose register values run from 0 to
            // 63.
            _gainInfo.MaxGain = 0x3F;
            _gainInfo.MinGain = 0x00;

            return _gainInfo;
        }

        /// <summary>
        /// Returns the table built in the constructor, not a copy.
        /// </summary>
        public CurrentGainStepInfo GetGainStepInfo()
        {
            return _currentGainStepInfo;
        }

        /// <summary>
        /// Each call returns a new object with all three levels at 0x3F, the highest step (63) of
        /// the gain table.
        /// </summary>
        public DefaultGain GetDefaultGain()
        {
            return new DefaultGain
            {
                RLevel = 0x3F,
                GLevel = 0x3F,
                BLevel = 0x3F
            };
        }

        #region 构造函数
        /// <summary>
        /// Hooks the language-switch event, builds the gain table, then fills the open-test,
        /// inflection-point and energy-saving lists with their default selections. Those default
        /// selections run through the setters and so go to SaveToRegister.
        /// </summary>
        public UC_CFD455J_ND_ExtendViewModel()
        {
            // 初始化语言切换事件
            Common.Params.ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
            // Removing the handler before adding it keeps one subscription per instance. Removing
            // a handler that is not subscribed does nothing.
            Common.Params.ConstValue.SwitchLanguage += UpdateSwitchLanguage;

            // The gain table is set before the lists so that it exists when the gain interface
            // methods are called.
            CurrentGainStepInfo = CreateDefineCurrentGainStepInfo();

            InitOpentestThresholdValueList();
            InitInflectionPointSettingList();
            InitEnergySavingModeList();
        }
        /// <summary>
        /// The finalizer drops the same references as ClearReferences and detaches the language
        /// handler.
        /// </summary>
        ~UC_CFD455J_ND_ExtendViewModel()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
            // 移除语言切换事件
            Common.Params.ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
        }

        /// <summary>
        /// Drops the register list, the notify callback and the sibling list, and detaches the
        /// language handler. After this, setters can no longer pass changes on through
        /// UCPropertyNotify.
        /// </summary>
        public void ClearReferences()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
            // 移除语言切换事件
            Common.Params.ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// 初始化开路测试阈值列表
        /// </summary>
        private void InitOpentestThresholdValueList()
        {
            // Creates the shared threshold list only once. Later calls refill the same collection.
            if (OpentestVoltageList == null)
            {
                OpentestVoltageList = new ObservableCollection<ComboBoxDataSet>();
            }
            // Clearing first means repeated calls still leave exactly four entries.
            OpentestVoltageList.Clear();
            OpentestVoltageList.Add(new ComboBoxDataSet("0.2V", (byte)0x00));
            OpentestVoltageList.Add(new ComboBoxDataSet("0.6V", (byte)0x01));
            OpentestVoltageList.Add(new ComboBoxDataSet("1.0V", (byte)0x02));
            OpentestVoltageList.Add(new ComboBoxDataSet("1.6V", (byte)0x03));
            // Default selections: R and B take the 0.2V entry (data 0) and G takes the 1.0V entry
            // (data 2). Each assignment goes through the setter and saves the field.
            ROpentestVoltage = OpentestVoltageList[0];
            GOpentestVoltage = OpentestVoltageList[2];
            BOpentestVoltage = OpentestVoltageList[0];
        }
        
        /// <summary>
        /// 初始化恒流拐点列表
        /// </summary>
        private void InitInflectionPointSettingList()
        {
            // The red list is created once. The green and blue lists are rebuilt from it below on
            // every call.
            if (RConstantCurrentInflectionPointList == null)
            {
                RConstantCurrentInflectionPointList = new ObservableCollection<ComboBoxDataSet>();
            }
            
            RConstantCurrentInflectionPointList.Clear();
            // The null-conditional is needed because the green and blue lists do not exist yet on
            // the first call.
            GConstantCurrentInflectionPointList?.Clear();
            BConstantCurrentInflectionPointList?.Clear();
               
            RConstantCurrentInflectionPointList.Add(new ComboBoxDataSet("0.2V", (byte)3));
            RConstantCurrentInflectionPointList.Add(new ComboBoxDataSet("0.3V", (byte)1));
            RConstantCurrentInflectionPointList.Add(new ComboBoxDataSet("0.4V", (byte)2));
            RConstantCurrentInflectionPointList.Add(new ComboBoxDataSet("0.5V", (byte)0));
            // The new collections copy the red list's item references, so all three lists hold the
            // same four entry objects in the same order.
            GConstantCurrentInflectionPointList  = new ObservableCollection<ComboBoxDataSet>(RConstantCurrentInflectionPointList);
            BConstantCurrentInflectionPointList  = new ObservableCollection<ComboBoxDataSet>(RConstantCurrentInflectionPointList);
            
            // Index 3 is the 0.5V entry, whose Data is 0, so each colour's default saves 0.
            RConstantCurrentInflectionPoint = RConstantCurrentInflectionPointList[3];
            GConstantCurrentInflectionPoint = GConstantCurrentInflectionPointList[3];
            BConstantCurrentInflectionPoint = BConstantCurrentInflectionPointList[3];
        }

        /// <summary>
        /// Always creates a new collection, so bindings see a fresh list. Labels come from
        /// ModeBase.GetLangStrEx in the current language, and the data codes are 2, 1 and 0.
        /// </summary>
        private void InitEnergySavingModeList()
        {
            // 节能模式列表
            REnergySavingModeList = new ObservableCollection<ComboBoxDataSet>();
            REnergySavingModeList.Add(new ComboBoxDataSet(
                ModeBase.GetLangStrEx("效果优先", "chip_EffectFirst"), (byte)0x02));
            REnergySavingModeList.Add(new ComboBoxDataSet(
                ModeBase.GetLangStrEx("性能优先", "chip_EffectFirst1"), (byte)0x01));
            REnergySavingModeList.Add(new ComboBoxDataSet(
                ModeBase.GetLangStrEx("节能优先", "chip_EffectFirst2"), (byte)0x00));
            // Defaults to the first entry (code 2), which the setter saves to the register as 3.
            REnergySavingMode = REnergySavingModeList[0];
        }

        /// <summary>
        /// 更新语言
        /// </summary>
        private void UpdateSwitchLanguage()
        {
            // 保存当前选中
            var temp = (byte)0;
            // Keeps the selected Data code so the choice survives the rebuild. If nothing is
            // selected, the code stays 0 and the entry with code 0 is picked afterwards.
            if (REnergySavingMode != null)
            {
                temp = Convert.ToByte(REnergySavingMode.Data);
            }
            // 刷新列表
            InitEnergySavingModeList();
            // 恢复选中
            REnergySavingMode = REnergySavingModeList.FirstOrDefault(x =>
                Convert.ToByte(x.Data) == temp);
        }

        /// <summary>
        /// Sets the named public property on every sibling view model by reflection. The sibling's
        /// own setter runs, so its equality guard and register save apply.
        /// </summary>
        private void SyncPropertyToAllFrame<T>(string propertyName, T value)
        {
            // When ListTransfer is null, the comparison against a null count is false and the loop
            // does not run.
            for (int i = 0; i < ListTransfer?.Count; i++)
            {
                RegisterModel model = ListTransfer[i];
                var uiControl = model.UC_Resister;
                var vm = uiControl?.DataContext as UC_CFD455J_ND_ExtendViewModel;
                // A sibling that is not this view model type, or that lacks the named property, is
                // skipped by the null-conditionals.
                vm?.GetType().GetProperty(propertyName)?.SetValue(vm, value, null);
            }
        }

        /// <summary>
        /// Created lazily on first access and cached. Runs the bad-point helper with the package
        /// from PackageBuilder.GetBadPoint() and no second argument.
        /// </summary>
        public RelayCommand BtnSettingConfig => _btnSettingConfig ?? (_btnSettingConfig = new RelayCommand(
            () => { _getBadPointHelper.OnButtonSetConfig(PackageBuilder.GetBadPoint(), null); }));

        /// <summary>
        /// Lazily created command bound to the elimination checkbox. It sends the current
        /// FailureLEDEliminationEn value to the hardware.
        /// </summary>
        public RelayCommand CheckSettingConfig => _checkSettingConfig ?? (_checkSettingConfig = new RelayCommand(
            () =>
            {
                CheckBox_Click();
            }));

        private RelayCommand _btnSettingConfig;
        private RelayCommand _checkSettingConfig;

        /// <summary>
        /// 下发Mos不良消除设置
        /// </summary>
        private void CheckBox_Click()
        {
            // Any exception during sending is caught and logged below, so a failed send does not
            // reach the command's caller.
            try
            {
                // Without a scan-board accessor nothing is sent and no message is shown.
                if (null == SendScanBoardParameters.Instance.Accessor)
                {
                    return;
                }

                // 每个扫描板下发一次数据
                var lstRegModls = ((ChipAbstract<Chip_CFD455J_ND_Capability>)
                        CommonConstValue.Instance.ReceiverCardInstance.ChipList
                        [
                            CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex
                        ])
                    .Register;
                // One send per register group of the selected chip. Group i goes to 0x37000400 + i
                // × 0x2000, so group 1 goes to 0x37002400 and group 2 to 0x37004400.
                for (int i = 0; i < lstRegModls.Count; i++)
                {
                    var lstRegisters = lstRegModls[i].Registers;
                    byte [] specialGroupBytes = 
                        ChipRegisterHelper.GetSpecialGroupBytes(lstRegisters);
                    // Blocking send with a 30-second timeout. Its return value is not checked, so
                    // a failed group send does not stop the loop.
                    SendScanBoardParameters.Instance.Accessor.SendData(
                        new PackageRequestV3
                        {
                            ScanboardAddr = 0x37000400 + (uint) i*0x2000,
                            DataThree = specialGroupBytes
                        },
                        true,                   //是否阻塞方法的返回，直到收到回应数据为止
                        null,
                        false,
                        1000*30,         //发送的超时时间
                        false,
                        true);
                }

                // Six fixed six-byte payloads. Only the last byte of each is changed below, set
                // from the elimination flag.
                byte[][] array =
                {
                    new byte[6] { 8, 0, 0, 27, 239, 0 },
                    new byte[6] { 10, 0, 0, 27, 239, 0 },
                    new byte[6] { 12, 0, 0, 27, 239, 0 },
                    new byte[6] { 0x88, 0x0E, 0x20, 0x37, 0xEF, 0x00 },
                    new byte[6] { 0x8A, 0x0E, 0x20, 0x37, 0xEF, 0x00 },
                    new byte[6] { 0x8C, 0x0E, 0x20, 0x37, 0xEF, 0x00 }
                  
                };
            
                // The last byte is 0x10 when elimination is on and 0x00 when it is off, the same
                // for all six payloads.
                array[0][5] = (byte)(FailureLEDEliminationEn ? 0x10 : 0x00);
                array[1][5] = (byte)(FailureLEDEliminationEn ? 0x10 : 0x00);
                array[2][5] = (byte)(FailureLEDEliminationEn ? 0x10 : 0x00);
                array[3][5] = (byte)(FailureLEDEliminationEn ? 0x10 : 0x00);
                array[4][5] = (byte)(FailureLEDEliminationEn ? 0x10 : 0x00);
                array[5][5] = (byte)(FailureLEDEliminationEn ? 0x10 : 0x00);
                foreach (byte[] array2 in array)
                {
                    // All six payloads go to the same scan-board address, one blocking send each,
                    // in array order.
                    var os = SendScanBoardParameters.Instance.Accessor.SendData(
                        new PackageRequestV3
                        {
                            ScanboardAddr = 0x010000B5,
                            DataThree = array2
                        },
                        true,                   //是否阻塞方法的返回，直到收到回应数据为止
                        null,
                        false,
                        30000,         //发送的超时时间
                        false,
                        true);

                    // A non-zero result shows the send-failed splash for one second and stops
                    // there, so the remaining payloads and the final write below are skipped.
                    // Thread.Sleep blocks the calling thread during that second.
                    if (os != 0)
                    {
                        Splasher.Status=LangStrResource.ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                        Splasher.Show(typeof(WaitWindow), true, null);
                        Thread.Sleep(1000);
                        Splasher.Close();
                        return;
                    }
                }
                // Final one-byte write, whose value is chosen by the flag (0x5A or 0x54). Its
                // result is not checked.
                SendScanBoardParameters.Instance.Accessor.SendData(
                    new PackageRequestV3
                    {
                        ScanboardAddr = 0x020001A9,
                        DataThree = 
                            new byte[]{(byte)(FailureLEDEliminationEn ? 0x5A : 0x54)}
                    },
                    true,                   //是否阻塞方法的返回，直到收到回应数据为止
                    null,
                    false,
                    30000,         //发送的超时时间
                    false,
                    true);
            }
            catch (Exception e)
            {
                // Logs the full exception text under this method's name. No message is shown to
                // the user.
                LogHelper.WriteLog(new MsgInfo { Caption = "UC_CFD455J_ND_ExtendViewModel.CheckBox_Click", Content = e.ToString(),ErrLevel = ErrLevel.Error });

            }
        }

        /// <summary>
        /// Lazily created command that restores defaults in RegisterList. Before
        /// SetAllRegisterToNormalMode has stored a list, that call only logs an error.
        /// </summary>
        public RelayCommand BtnDefaultParamCmd => _btnDefaultParamCmd ?? (_btnDefaultParamCmd = new RelayCommand(()=>
        {
            SetRegisterDefaultValue(RegisterList);
        }));
        private RelayCommand _btnDefaultParamCmd;
        
        
        /// <summary>
        /// 恢复默认值
        /// </summary>
        private void SetRegisterDefaultValue(List<Register> registers)
        {
            // With no registers there is nothing to overwrite, so the method logs and returns
            // before loading any defaults.
            if (registers == null || registers.Count == 0)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "CFD455J_ND芯片RegisterList为空", Content = "Function = OnRestoreDefault", ErrLevel = ErrLevel.Error });
                return;
            }

            // The chip type comes from the first module of the cabinet. It is parsed and passed to
            // FourthChipLoader to get the receiver card that holds the default register groups.
            var driverChip = CommonConstValue.Instance.ReceiverCardInstance.ConstData.
                    CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            var fourthGenerationReceiverCard = FourthChipLoader.GetFourthGenerationReceiverCard(
                ModuleChipTypeHelpher.Parse(driverChip));
            // Without that receiver card no defaults are available. The error is logged and the
            // registers stay unchanged.
            if (fourthGenerationReceiverCard == null)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "CFD455J_ND芯片未拿到默认接收卡对象", Content = "Function = SetRegisterDefaultValue", ErrLevel = ErrLevel.Error });
                return;
            }
                       
            // The scan type is read as an int here and written below as ScanCount minus one.
            var scanType = 
                (int) CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0]
                    .ScanType;
            // These module-dependent values are captured before the bulk copy below overwrites
            // them, and are written back afterwards so the restore keeps them.
            var m = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.M, RGBType.R);
            var n = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.N, RGBType.R);
            var partNumPerRef = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.PartNumPerRef, RGBType.R);
            var grayEhanced = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.GrayEhanced, RGBType.R);
            var grayDepth = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.GrayDepth, RGBType.R);
            var lowGrayOptimize = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.LowGrayOptimize, RGBType.RGB);
            var dclkDcuty = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.DclkDcuty, RGBType.RGB);
            var defaultRegGroups = fourthGenerationReceiverCard.ConstData.ChipRegisterGroups;
            // Only as many groups as both sides have are copied. With 6 registers and 8 default
            // groups, registers 0 to 5 are overwritten and the extra defaults are ignored.
            var len = Math.Min(registers.Count, defaultRegGroups.Length);
            for (int i = 0; i < len; i++)
            {
                // Each register takes the default group's Red, Green, Blue and VRed values into
                // its R, G, B and V columns.
                registers[i].R = defaultRegGroups[i].Red;
                registers[i].G = defaultRegGroups[i].Green;
                registers[i].B = defaultRegGroups[i].Blue;
                registers[i].V = defaultRegGroups[i].VRed;
            }
            
            // ScanCount is stored one lower than the scan type: a scan type of 16 saves 15.
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.ScanCount, RGBType.V, (uint) (scanType-1));
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.M, RGBType.V, (uint) m);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.N, RGBType.V, (uint) n);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.PartNumPerRef, RGBType.V, (uint) partNumPerRef);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.GrayEhanced, RGBType.V, (uint) grayEhanced);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.GrayDepth, RGBType.V, (uint) grayDepth);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.LowGrayOptimize, RGBType.RGB, (uint) lowGrayOptimize);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.DclkDcuty, RGBType.RGB, (uint) dclkDcuty);
            
            // Refreshes the UI from the restored registers. Setters whose values changed also save
            // them back through UCPropertyNotify.
            foreach (var register in registers)
            {
                SetUCPropertyValue(register);
            }
            
            // The success message is shown once all registers have been applied to the UI.
            NovaMessageBox.Show(
                ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"),
                NovaMessageBoxImage.Information);
        }
        #endregion
    }
}

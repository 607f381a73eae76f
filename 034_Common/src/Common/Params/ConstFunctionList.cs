/*
 * Holds a set of boolean feature switches as an MvvmLight view model so that views can bind to
 * them, and shares them through the static Instance field. Most setters store the value and then
 * raise PropertyChanged under the property's own name. Several setters store the value without
 * raising any notification. Three backing fields are static, so every object reads and writes the
 * same value. The bit-link region ranks the link and grayscale flags as an integer from 0 to 5,
 * caches that rank in SelectBitLink, and treats any rank above 1 as the new gamma image link.
 */
using GalaSoft.MvvmLight;

namespace Common.Params
{
    public class ConstFunctionList : ViewModelBase
    {
        public ConstFunctionList()
        {
        }

        /// <summary>
        /// The shared object is created once when the type initializes. Because it is a public
        /// field and not a read-only property, code elsewhere can replace it, and views bound to
        /// the old object would then keep showing the old values.
        /// </summary>
        public static ConstFunctionList Instance = new ConstFunctionList();

        /// <summary>
        /// The backing field for ColorControl2 is declared here, away from its property further
        /// down. It starts false.
        /// </summary>
        private bool colorControl2 = false;

        /// <summary>
        /// The field has no initializer, so it starts false. Thermal, ThermalV1 and ThermalV3 are
        /// independent, and setting one does not change the others.
        /// </summary>
        private bool thermal;

        public bool Thermal
        {
            get { return thermal; }
            set
            {
                thermal = value; RaisePropertyChanged("Thermal");
            }
        }


        private bool thermalV1;

        public bool ThermalV1
        {
            get { return thermalV1; }
            set
            {
                thermalV1 = value; RaisePropertyChanged("ThermalV1");
            }
        }

        private bool thermalV3;

        public bool ThermalV3
        {
            get { return thermalV3; }
            set
            {
                thermalV3 = value; RaisePropertyChanged("ThermalV3");
            }
        }



        public bool ColorControl2
        {
            get { return colorControl2; }
            set
            {
                colorControl2 = value;
                RaisePropertyChanged("ColorControl2");
            }
        }

        private bool fineGrayScale3 = false;

        public bool FineGrayScale3
        {
            get { return fineGrayScale3; }
            set
            {
                fineGrayScale3 = value;
                RaisePropertyChanged("FineGrayScale3");
            }
        }

        /// <summary>
        /// This field is static, so a value set through any object is seen by all of them. Only the
        /// object whose setter ran raises PropertyChanged, so views bound to other objects are not
        /// told of the change.
        /// </summary>
        private static bool isSupportLowCorrection = false;

        public bool IsSupportLowCorrection
        {
            get { return isSupportLowCorrection; }
            set
            {
                isSupportLowCorrection = value;
                RaisePropertyChanged("IsSupportLowCorrection");
            }
        }

        /// <summary>
        /// This field is static and starts true, so the feature counts as supported until something
        /// clears it.
        /// </summary>
        private static bool isSupportAllGray = true;

        public bool IsSupportAllGray
        {
            get { return isSupportAllGray; }
            set
            {
                isSupportAllGray = value;
                RaisePropertyChanged("IsSupportAllGray");
            }
        }

        /// <summary>
        /// This field is static and starts true. The name passed to RaisePropertyChanged matches
        /// the property's unusual casing, so binding paths must use "IsSupportbrightDarkLines"
        /// exactly.
        /// </summary>
        private static bool isSupportbrightDarkLines = true;
        public bool IsSupportbrightDarkLines
        {
            get { return isSupportbrightDarkLines; }
            set
            {
                isSupportbrightDarkLines = value;
                RaisePropertyChanged("IsSupportbrightDarkLines");
            }
        }

        private bool isMultiModeHighBitGamma = false;
        /// <summary>
        /// The setter raises no notification, so views bound here keep showing the old value until
        /// they refresh for some other reason.
        /// </summary>
        public bool IsMultiModeHighBitGamma
        {
            get
            {
                return isMultiModeHighBitGamma;
            }
            set
            {
                isMultiModeHighBitGamma = value;
            }
        }

        private bool isSupport18Bit = false;
        public bool IsSupport18Bit
        {
            get
            {
                return isSupport18Bit;
            }
            set
            {
                isSupport18Bit = value;
                RaisePropertyChanged("IsSupport18Bit");
            }
        }
        private bool isSupport18BitV2 = false;
        public bool IsSupport18BitV2
        {
            get
            {
                return isSupport18BitV2;
            }
            set
            {
                isSupport18BitV2 = value;
                RaisePropertyChanged("IsSupport18BitV2");
            }
        }
        /// <summary>
        /// This flag starts true, unlike most of the flags in this class.
        /// </summary>
        private bool isSupport22Bit = true;
        public bool IsSupport22Bit
        {
            get
            {
                return isSupport22Bit;
            }
            set
            {
                isSupport22Bit = value;
                RaisePropertyChanged("IsSupport22Bit");
            }
        }

        private bool isSupport18BitGamma = false;
        /// <summary>
        /// The setter stores the value silently, with no PropertyChanged event.
        /// </summary>
        public bool IsSupport18BitGamma
        {
            get
            {
                return isSupport18BitGamma;
            }
            set
            {
                isSupport18BitGamma = value;
            }
        }

        private bool isSupportHighBitDepth = false;

        public bool IsSupportHighBitDepth
        {
            get { return isSupportHighBitDepth; }
            set
            {
                isSupportHighBitDepth = value;
            }
        }

        /// <summary>
        /// Low_effect, like IsSupportHighBitDepth above, is stored without notifying bound views.
        /// </summary>
        private bool low_effect = false;

        public bool Low_effect
        {
            get { return low_effect; }
            set
            {
                low_effect = value;
            }
        }

        /// <summary>
        /// The backing field for IsSupportLumUpRC is declared here, while its property comes after
        /// IsBrightnessSuperDriveToStr.
        /// </summary>
        private bool isSupportLumUpRC = false;
        private bool isBrightnessSuperDrive = false;
        public bool IsBrightnessSuperDrive
        {
            get { return isBrightnessSuperDrive; }
            set
            {
                isBrightnessSuperDrive = value;
                // Only the computed text property is announced, so bindings to
                // IsBrightnessSuperDriveToStr pick up the new text. Bindings to the boolean itself
                // get no change event.
                RaisePropertyChanged("IsBrightnessSuperDriveToStr");
            }
        }
        /// <summary>
        /// This property is computed and has no field. Each read checks IsBrightnessSuperDrive and
        /// asks LangStrResource.ModeBase.GetLangStrEx for one of two localized entries, passing a
        /// text and a resource key ("img_support" or "img_Nosupport").
        /// </summary>
        public string IsBrightnessSuperDriveToStr
        {
            get
            {
                if (IsBrightnessSuperDrive) return LangStrResource.ModeBase.GetLangStrEx("支持", "img_support");
                else return LangStrResource.ModeBase.GetLangStrEx("不支持", "img_Nosupport");
            }
        }

        public bool IsSupportLumUpRC
        {
            get { return isSupportLumUpRC; }
            set
            {
                isSupportLumUpRC = value;
                RaisePropertyChanged("IsSupportLumUpRC");
            }
        }

        private bool isBPDataGroupExtend = false;
        public bool IsBPDataGroupExtend
        {
            get { return isBPDataGroupExtend; }
            set
            {
                isBPDataGroupExtend = value;
                RaisePropertyChanged("IsBPDataGroupExtend");
            }
        }

        /// <summary>
        /// This flag starts true and its setter raises no notification.
        /// </summary>
        private bool isSupportScanCbb = true;
        public bool IsSupportScanCbb
        {
            get { return isSupportScanCbb; }
            set
            {
                isSupportScanCbb = value;
            }
        }

        private bool isSupportScanP615 = false;

        public bool IsSupportScanP615
        {
            get { return isSupportScanP615; }
            set { isSupportScanP615 = value; RaisePropertyChanged("IsSupportScanP615"); }
        }

        private bool _isSupportMultiMode = false;
        public bool IsSupportMultiMode
        {
            get { return _isSupportMultiMode; }
            set
            {
                _isSupportMultiMode = value;
                RaisePropertyChanged("IsSupportMultiMode");
            }
        }

        private bool isSupportNew22bit = false;
        public bool IsSupportNew22bit
        {
            get { return isSupportNew22bit; }
            set
            {
                isSupportNew22bit = value;
                RaisePropertyChanged("IsSupportNew22bit");
            }
        }

        private bool _isSupportSoftThreshold = false;

        public bool IsSupportSoftThreshold
        {
            get { return _isSupportSoftThreshold; }
            set { _isSupportSoftThreshold = value; RaisePropertyChanged("IsSupportSoftThreshold"); }
        }

        private bool _isSupportWashPaintThrashold = false;

        public bool IsSupportWashPaintThrashold
        {
            get { return _isSupportWashPaintThrashold; }
            set { _isSupportWashPaintThrashold = value; RaisePropertyChanged("IsSupportWashPaintThrashold"); }
        }


        private bool _restoreFactorySetting = false;
        /// <summary>
        /// The setter only records the flag and notifies bound views. No restore action runs here.
        /// </summary>
        public bool RestoreFactorySetting
        {
            get { return _restoreFactorySetting; }
            set
            {
                _restoreFactorySetting = value;
                RaisePropertyChanged("RestoreFactorySetting");
            }
        }

        private bool _shutterFitModeSetting = false;
        public bool ShutterFitModeSetting
        {
            get { return _shutterFitModeSetting; }
            set { _shutterFitModeSetting = value; RaisePropertyChanged("ShutterFitModeSetting"); }
        }

        private bool _dynamicCorrectionV2 = false;

        public bool DynamicCorrectionV2
        {
            get { return _dynamicCorrectionV2; }
            set { _dynamicCorrectionV2 = value; RaisePropertyChanged("DynamicCorrectionV2"); }
        }

        private bool _phyTemperatureMoniter = false;

        public bool PhyTemperatureMoniter
        {
            get { return _phyTemperatureMoniter; }
            set { _phyTemperatureMoniter = value; RaisePropertyChanged("PhyTemperatureMoniter"); }
        }


        private bool _hubEnabled = false;
        public bool HubEnabled
        {
            get { return _hubEnabled; }
            set { _hubEnabled = value; RaisePropertyChanged("HubEnabled"); }
        }

        private bool _hubExtendEnabled = false;
        public bool HubExtendEnabled
        {
            get { return _hubExtendEnabled; }
            set { _hubExtendEnabled = value; RaisePropertyChanged("HubExtendEnabled"); }
        }

        private bool _modEnabled = false;
        public bool ModEnabled
        {
            get { return _modEnabled; }
            set { _modEnabled = value; RaisePropertyChanged("ModEnabled"); }
        }

        private bool _smartModEnabled = false;

        public bool SmartModEnabled
        {
            get { return _smartModEnabled; }
            set { _smartModEnabled = value; RaisePropertyChanged("SmartModEnabled"); }
        }

        private bool isSupportGroupMapping = false;
        public bool IsSupportGroupMapping
        {
            get { return isSupportGroupMapping; }
            set
            {
                isSupportGroupMapping = value;
                RaisePropertyChanged("IsSupportGroupMapping");
            }
        }

        private bool isMutiFreDecodeParam = false;
        public bool IsMutiFreDecodeParam
        {
            get { return isMutiFreDecodeParam; }
            set { isMutiFreDecodeParam = value; RaisePropertyChanged("IsMutiFreDecodeParam"); }
        }



        #region 传输接口 位数选项

        /// <summary>
        /// The link-width flags are stored silently. GetIntImageLink is what reads them.
        /// </summary>
        private bool _isSupport24BitLink = false;

        public bool IsSupport24BitLink
        {
            get { return _isSupport24BitLink; }
            set { _isSupport24BitLink = value; }
        }

        private bool _isSupport22BitLink = false;

        public bool IsSupport22BitLink
        {
            get { return _isSupport22BitLink; }
            set { _isSupport22BitLink = value; }
        }

        private bool _isSupport20BitLink = false;

        public bool IsSupport20BitLink
        {
            get { return _isSupport20BitLink; }
            set { _isSupport20BitLink = value; }
        }

        /// <summary>
        /// This holds the cached link rank from GetIntImageLink. A value of 0 is treated as "not
        /// computed yet", so GetIsNewGammaImageLink recomputes it on every call whenever the real
        /// rank is 0.
        /// </summary>
        private int selectBitLink;

        public int SelectBitLink
        {
            get { return selectBitLink; }
            set { selectBitLink = value; }
        }

        /// <summary>
        /// This reads the rank lazily. For example, if SelectBitLink is 0 and only
        /// IsSupport22BitLink is true, GetIntImageLink returns 3, that value is cached, and the
        /// method returns true because 3 &gt; 1. Once the cache is nonzero, later flag changes have
        /// no effect until SelectBitLink is set back to 0.
        /// </summary>
        public bool GetIsNewGammaImageLink()
        {
            if (SelectBitLink == 0)
            {
                SelectBitLink = GetIntImageLink();
            }

            return SelectBitLink > 1;
        }

        /// <summary>
        /// This reads only the cached rank and never computes it. It returns false while
        /// SelectBitLink is still 0, even if the current flags would give a rank of 2 or more.
        /// </summary>
        public bool IsNewGammaImageLink()
        {
            return SelectBitLink > 1;
        }

        /// <summary>
        /// The first true flag wins, checked in order: MG20 gives 5, 24-bit link 4, 22-bit link 3,
        /// 20-bit link 2, FineGrayScale3 1, and none of them 0. For example, if both
        /// IsSupport20BitLink and FineGrayScale3 are true, the result is 2. FineGrayScale3 on its
        /// own gives 1, which the gamma checks do not count as the new link.
        /// </summary>
        public int GetIntImageLink()
        {
            // IsSupportMG20 takes precedence over every bit-width flag, even though its property
            // is declared outside this region.
            if (IsSupportMG20)
            {
                return 5;
            }
            else if (IsSupport24BitLink)
            {
                return 4;
            }
            else if (IsSupport22BitLink)
            {
                return 3;
            }
            else if (IsSupport20BitLink)
            {
                return 2;
            }
            else if (FineGrayScale3)
            {
                return 1;
            }
            else
            {
                return 0;
            }        
        }

        #endregion 传输接口 位数选项

        /// <summary>
        /// The setter notifies bound views. The flag is not read by any method in this class.
        /// </summary>
        private bool _lowLatencyEnabled = false;
        public bool LowLatencyEnabled
        {
            get { return _lowLatencyEnabled; }
            set { _lowLatencyEnabled = value; RaisePropertyChanged("LowLatencyEnabled"); }
        }

        private bool _isSupportLowGrayCard = false;

        public bool IsSupportLowGrayCard
        {
            get { return _isSupportLowGrayCard; }
            set { _isSupportLowGrayCard = value; RaisePropertyChanged("IsSupportLowGrayCard"); }
        }


        private bool isSupportPowerBackUp;

        public bool IsSupportPowerBackUp
        {
            get { return isSupportPowerBackUp; }
            set
            {
                isSupportPowerBackUp = value;
                RaisePropertyChanged("IsSupportPowerBackUp");
            }
        }

        /// <summary>
        /// PowerBackupEn is kept separately from IsSupportPowerBackUp. Neither setter checks or
        /// changes the other, so this can be true while support is false.
        /// </summary>
        private bool powerBackupEn;

        public bool PowerBackupEn
        {
            get { return powerBackupEn; }
            set
            {
                powerBackupEn = value;
                RaisePropertyChanged("PowerBackupEn");
            }
        }

        private bool isSupportMG20 = false;

        public bool IsSupportMG20
        {
            get { return isSupportMG20; }
            set { isSupportMG20 = value; RaisePropertyChanged("IsSupportMG20"); }
        }


        private bool isSupportDynEngineV12;

        public bool IsSupportDynEngineV12
        {
            get { return isSupportDynEngineV12; }
            set { isSupportDynEngineV12 = value; RaisePropertyChanged("IsSupportDynEngineV12"); }
        }



        private bool isSupportPowerCollect;

        public bool IsSupportPowerCollect
        {
            get { return isSupportPowerCollect; }
            set
            {
                isSupportPowerCollect = value;
                RaisePropertyChanged("IsSupportPowerCollect");
            }
        }

        /// <summary>
        /// The backing fields for IsChannelDrawPonit and IsSupportSmartStettingMaxVuale are
        /// declared here, and their properties appear further down. The fields have no initializer,
        /// so both start false.
        /// </summary>
        private bool isChannelDrawPonit;
        private bool isSupportSmartStettingMaxVuale;

        private bool isSupportCardBackUp;
        public bool IsSupportCardBackUp
        {
            get { return isSupportCardBackUp; }
            set
            {
                isSupportCardBackUp = value;
                RaisePropertyChanged("IsSupportCardBackUp");
            }
        }

        /// <summary>
        /// This field starts false. Its setter stores the value and raises the notification under
        /// the property's exact name.
        /// </summary>
        private bool isNoSmartModuleExtend;

        public bool IsNoSmartModuleExtend
        {
            get { return isNoSmartModuleExtend; }
            set
            {
                isNoSmartModuleExtend = value;
                RaisePropertyChanged("IsNoSmartModuleExtend");
            }
        }

        public bool IsChannelDrawPonit
        {
            get { return isChannelDrawPonit; }
            set
            {
                isChannelDrawPonit = value;
                RaisePropertyChanged("IsChannelDrawPonit");
            }
        }

        public bool IsSupportSmartStettingMaxVuale
        {
            get { return isSupportSmartStettingMaxVuale; }
            set
            {
                isSupportSmartStettingMaxVuale = value;
                RaisePropertyChanged("IsSupportSmartStettingMaxVuale");
            }
        }

        /// <summary>
        /// This starts false and the setter notifies bound views, as most flags here do.
        /// </summary>
        private bool isSupportPeakBrightness = false;
        public bool IsSupportPeakBrightness
        {
            get { return isSupportPeakBrightness; }
            set
            {
                isSupportPeakBrightness = value;
                RaisePropertyChanged("IsSupportPeakBrightness");
            }
        }

        private bool isSupportEmc10 = false;

        /// <summary>
        /// This flag is independent. No other member of the class reads it.
        /// </summary>
        public bool IsSupportEmc10
        {
            get { return isSupportEmc10; }
            set { isSupportEmc10 = value; RaisePropertyChanged("IsSupportEmc10"); }
        }

    }
}

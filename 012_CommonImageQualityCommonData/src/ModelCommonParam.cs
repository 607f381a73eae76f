/*
 * Holds common model settings, such as phase jitter values and 200-gray power readings, on an
 * MvvmLight ViewModelBase so that bound views can observe them. Each property wraps a private
 * field that has a default value. Every setter except IsCheckAirspace stores the value and then
 * calls RaisePropertyChanged with the property's name as a string. There is no equality check, so
 * the notification fires even when the value is unchanged. The string must match the property name
 * exactly, so renaming a property means renaming its string too.
 */
using GalaSoft.MvvmLight;

namespace Common.ImageQuality.CommonData
{
    public class ModelCommonParam : ViewModelBase
    {
        /// <summary>
        /// Default of 2. No range is enforced, so any int is accepted and announced.
        /// </summary>
        private int grayCoefficient = 2;
        /// <summary>
        /// 软件phase疏密字
        /// </summary>
        public int GrayCoefficient {
            get {
                return grayCoefficient;
            }
            set {
                // The notification is raised after the field is updated, so a handler that reads
                // GrayCoefficient sees the new value.
                grayCoefficient = value;
                RaisePropertyChanged("GrayCoefficient");
            }
        }

        private int grayNumber = 0;
        /// <summary>
        /// 抖灰阶次数(AOT暂未使用)
        /// </summary>
        public int GrayNumber {
            get {
                return grayNumber;
            }
            set {
                grayNumber = value;
                RaisePropertyChanged("GrayNumber");
            }
        }
        private int phaseJitterR = 0;
        /// <summary>
        /// 首先区phase
        /// </summary>
        public int PhaseJitterR {
            get {
                return phaseJitterR;
            }
            set {
                phaseJitterR = value;
                RaisePropertyChanged("PhaseJitterR");
            }
        }

        /// <summary>
        /// The three phase setters do not check their values against each other or against any
        /// range.
        /// </summary>
        private int phaseJitterG = 21;
        /// <summary>
        /// 次区phase
        /// </summary>
        public int PhaseJitterG {
            get {
                return phaseJitterG;
            }
            set {
                phaseJitterG = value;
                RaisePropertyChanged("PhaseJitterG");
            }
        }
        private int phaseJitterB = 42;
        /// <summary>
        /// 末区phase
        /// </summary>
        public int PhaseJitterB { get{
                return phaseJitterB;}
            set
            {
                phaseJitterB = value;
                RaisePropertyChanged("PhaseJitterB");
            }
        }
        
        private bool isCheckAirspace = false;
        /// <summary>
        /// 抖灰阶过孔是否开启
        /// </summary>
        public bool IsCheckAirspace {
            get {
                return isCheckAirspace;
            }
            // Unlike the other setters, this one raises no PropertyChanged, so a view bound to
            // IsCheckAirspace is not refreshed when code changes it.
            set {
                isCheckAirspace = value;
            }
        }
        /// <summary>
        /// Defaults to true, so a new instance starts with this switch on.
        /// </summary>
        private bool phaseJitter = true;
        /// <summary>
        /// 抖灰阶开关
        /// </summary>
        public bool PhaseJitter {
            get {
                return phaseJitter;
            }
            set {
                phaseJitter = value;
                RaisePropertyChanged("PhaseJitter");
            }
        }

        private double sroucePower = 0;
        /// <summary>
        /// 操作前Power(暂时弃用)
        /// </summary>
        public double SroucePower {
            get {
                return sroucePower;
            }
            set {
                sroucePower = value;
                RaisePropertyChanged("SroucePower");
            }
        }
        private double grayLevel0Power = 0;
        /// <summary>
        /// 电压 0画面底时功率(暂时弃用)
        /// </summary>
        public double GrayLevel0Power {
            get {
                return grayLevel0Power;
            }
            set {
                grayLevel0Power = value;
                RaisePropertyChanged("GrayLevel0Power");
            }
        }
        private double grayLevel200WPower = 0;
        /// <summary>
        /// 白光200灰阶时功率
        /// </summary>
        public double GrayLevel200WPower {
            get {
                return grayLevel200WPower;
            }
            set {
                grayLevel200WPower = value;
                RaisePropertyChanged("GrayLevel200WPower");
            }
        }
        /// <summary>
        /// Backing field of GrayLevel200RPower, declared ahead of the GrayLevel200WBright property.
        /// The field for GrayLevel200WBright, grayLevel200WBright, sits at the end of the class.
        /// </summary>
        private double grayLevel200RPower = 0;
        /// <summary>
        /// Reads and writes grayLevel200WBright and announces changes under the name
        /// GrayLevel200WBright.
        /// </summary>
        public double GrayLevel200WBright
        {
            get
            {
                return grayLevel200WBright;
            }
            set
            {
                grayLevel200WBright = value;
                RaisePropertyChanged("GrayLevel200WBright");
            }
        }
        /// <summary>
        /// 红光200灰阶功率
        /// </summary>
        public double GrayLevel200RPower
        {
            get
            {
                return grayLevel200RPower;
            }
            set
            {
                grayLevel200RPower = value;
                RaisePropertyChanged("GrayLevel200RPower");
            }
        }
        private double grayLevel200GPower = 0;
        /// <summary>
        /// 绿光200灰阶功率
        /// </summary>
        public double GrayLevel200GPower
        {
            get
            {
                return grayLevel200GPower;
            }
            set
            {
                grayLevel200GPower = value;
                RaisePropertyChanged("GrayLevel200GPower");
            }
        }
        private double grayLevel200BPower = 0;
        /// <summary>
        /// 蓝光200灰阶功率
        /// </summary>
        public double GrayLevel200BPower
        {
            get
            {
                return grayLevel200BPower;
            }
            set
            {
                grayLevel200BPower = value;
                RaisePropertyChanged("GrayLevel200BPower");
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body wherever they are declared, so
        /// placing this field at the end does not change its default of 0.
        /// </summary>
        private double grayLevel200WBright = 0;
    }
}

/*
 * A bindable, serializable entry for one frequency, given either as a fixed value or as a min-max
 * range, with a display string and an import-state icon for a list view. Only RangeValueMin,
 * ShowText and Isimport raise property-change notifications; FixedValue, RangeValueMax and
 * FrequencyType do not.
 */
using System;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using Nova.DMLayer.Object;

namespace ChipCommon.Model
{
    [Serializable]
    public class AddFrequencyModel : ViewModelBase
    {
        private float _rangeValueMin;

        private string showText;

        private bool? isimport = false;

        public FrequencyTypeEnum FrequencyType { get; set; }

        public float FixedValue { get; set; }

        public float RangeValueMin
        {
            get { return _rangeValueMin; }
            set
            {
                _rangeValueMin = value;
                RaisePropertyChanged("RangeValueMin");
            }
        }

        public float RangeValueMax { get; set; }

        public string ShowText
        {
            get
            {
                // The zero value of FrequencyTypeEnum selects the fixed format and any other value
                // the range format, rebuilt on every read: FixedValue 60 gives "60.00 Hz", a range
                // of 1.5 to 3 gives "1.50-3.00 Hz".
                if (FrequencyType == default(FrequencyTypeEnum))
                {
                    showText = Math.Round((double)FixedValue, 2).ToString("F2") + " Hz";
                }
                else
                {
                    showText = Math.Round((double)RangeValueMin, 2).ToString("F2") + "-" + Math.Round((double)RangeValueMax, 2).ToString("F2") + " Hz";
                }
                return showText;
            }
            set
            {
                showText = value;
                RaisePropertyChanged("ShowText");
            }
        }

        public bool? Isimport
        {
            get { return isimport; }
            set
            {
                isimport = value;
                // The change is raised for State, not Isimport, so a view bound to the icon
                // re-reads it.
                RaisePropertyChanged("State");
            }
        }

        /// <summary>
        /// 导入状态图标
        /// </summary>
        [JsonIgnore]
        public BitmapImage State
        {
            get
            {
                // null shows the warning icon, true the success icon and false the fail icon; a
                // new image is built on every read.
                if (!isimport.HasValue)
                {
                    return new BitmapImage(new Uri("/Service.Core;component/Resources/img_warning.png", UriKind.Relative));
                }
                if (isimport.Value)
                {
                    return new BitmapImage(new Uri("/Service.Core;component/Resources/img_success.png", UriKind.Relative));
                }
                return new BitmapImage(new Uri("/Service.Core;component/Resources/img_fail.png", UriKind.Relative));
            }
        }

        public override string ToString()
        {
            return ShowText.ToString();
        }
    }
}

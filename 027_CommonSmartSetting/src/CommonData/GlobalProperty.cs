/*
 * Provides one process-wide holder of two AutoSetStepParam objects, one labelled next step and one
 * labelled last step. It also declares a plain bag of WPF colours and sizes named for hit-screen
 * drawing.
 */
using Common.SmartSetting.Enum;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using System.Windows.Threading;
using System.Windows.Media;

namespace Common.SmartSetting.CommonData
{
    public class SmartSettingConstValue
    {
        /// <summary>
        /// The only instance, created on first use of the type; the private constructor stops any
        /// other instance being made.
        /// </summary>
        public static SmartSettingConstValue Instance = new SmartSettingConstValue();

        private AutoSetStepParam nextStepParamInstance = new AutoSetStepParam();

        public AutoSetStepParam NextStepParamInstance
        {
            get { return nextStepParamInstance; }
            // The setter replaces the stored reference, so code that cached the old object keeps
            // seeing the old one. Read through Instance to get the current one.
            set { nextStepParamInstance = value; }
        }

        private AutoSetStepParam lastStepParamInstance = new AutoSetStepParam();

        public AutoSetStepParam LastStepParamInstance
        {
            get { return lastStepParamInstance; }
            set { lastStepParamInstance = value; }
        }

        #region 构造函数
        private SmartSettingConstValue()
        {               
        }
        #endregion
    }

    public class HitScreenParam
    {
        /// <summary>
        /// All three colours default to black (0,0,0), and every width and height pair defaults to
        /// 128 by 256.
        /// </summary>
        public Color BackColor { get; set; } = Color.FromRgb(0x00, 0x00, 0x00);
        public Color MidColor { get; set; } = Color.FromRgb(0x00, 0x00, 0x00);
        public Color LightColor { get; set; } = Color.FromRgb(0x00, 0x00, 0x00);

        public int BackWidth { get; set; } = 128;
        public int BackHeight { get; set; } = 256;

        public int MidWidth { get; set; } = 128;
        public int MidHeight { get; set; } = 256;

        public int LightWidth { get; set; } = 128;
        public int LightHeight { get; set; } = 256;

    }
}

/*
 * Holds gray calibration data for the red, green and blue channels: byte coefficient tables in a
 * standard and a 24-bit form, measurement arrays, integer calibration coefficients, luminance
 * targets, PWM and white lookup tables, and a few scalar settings. Most arrays are preallocated at
 * fixed sizes, so a new instance already has the expected shapes. Newtonsoft.Json maps the
 * attributed properties to camel-case keys, and the rest keep their property names. CopyTo copies
 * every property into another instance, giving it its own arrays, and Clone builds a fresh
 * instance through CopyTo.
 */
#region using

using Nova.DMLayer.Object.Model;
using Nova.SampleFrameWork.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

#endregion using

namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Implements the library's deep-copy and deep-clone interfaces through CopyTo and Clone below;
    /// [Serializable] also lets the type pass through .NET serialization that requires the
    /// attribute.
    /// </summary>
    [Serializable]
    public class LEDFineGrayInfo : IDeepCopyReferenceType<LEDFineGrayInfo>, IDeepCloneable<LEDFineGrayInfo>
    {
        /// <summary>
        /// Each gray coefficient table starts as 2 * 1024 = 2048 zero bytes; a setter can replace
        /// it with an array of any length, and CopyTo copies whatever length is present.
        /// </summary>
        [JsonProperty(PropertyName = "rGrayCoeffs")]
        public byte[] RGrayCoeffs { get; set; } = new byte[2 * 1024];
        [JsonProperty(PropertyName = "gGrayCoeffs")]
        public byte[] GGrayCoeffs { get; set; } = new byte[2 * 1024];
        [JsonProperty(PropertyName = "bGrayCoeffs")]
        public byte[] BGrayCoeffs { get; set; } = new byte[2 * 1024];

        /// <summary>
        /// The measurement arrays have no initializer, so they are null on a new instance and stay
        /// null in a clone unless the source holds at least one element.
        /// </summary>
        [JsonProperty(PropertyName = "rMeasure")]
        public MeasureInfo[] RMeasure { get; set; }

        [JsonProperty(PropertyName = "gMeasure")]
        public MeasureInfo[] GMeasure { get; set; }

        [JsonProperty(PropertyName = "bMeasure")]
        public MeasureInfo[] BMeasure { get; set; }

        /// <summary>
        /// Nine bytes by default, copied like the coefficient tables.
        /// </summary>
        [JsonProperty(PropertyName = "magnitudes")]
        public byte[] Magnitudes { get; set; } = new byte[9];

        /// <summary>
        /// These integer coefficient arrays and the luminance target arrays below carry no
        /// JsonProperty, so Newtonsoft.Json writes them under their own property names, for example
        /// Coef_Cali_Red22bit.
        /// </summary>
        public int[] Coef_Cali_Red22bit { get; set; } = new int[2 * 1024];
        public int[] Coef_Cali_Green22bit { get; set; } = new int[2 * 1024];
        public int[] Coef_Cali_Blue22bit { get; set; } = new int[2 * 1024];
        /// <summary>
        /// The luminance targets hold 1021 doubles each, unlike the 2048-entry extended targets
        /// further down.
        /// </summary>
        public double[] Red_Lum_Target { get; set; } = new double[1021];
        public double[] Green_Lum_Target { get; set; } = new double[1021];
        public double[] Blue_Lum_Target { get; set; } = new double[1021];

        /// <summary>
        /// The 24-bit coefficient tables are 4096 bytes each, twice the 2048 bytes of the tables
        /// above.
        /// </summary>
        [JsonProperty(PropertyName = "rGray24bitCoeffs")]
        public byte[] RGray24bitCoeffs { get; set; } = new byte[4096];
        [JsonProperty(PropertyName = "gGray24bitCoeffs")]
        public byte[] GGray24bitCoeffs { get; set; } = new byte[4096];
        [JsonProperty(PropertyName = "bGray24bitCoeffs")]
        public byte[] BGray24bitCoeffs { get; set; } = new byte[4096];

		/// <summary>
		/// Sized 24 - 3, that is 21 bytes, by default.
		/// </summary>
		[JsonProperty(PropertyName = "magnitudes24bit")]
        public byte[] Magnitudes24bit { get; set; } = new byte[24 - 3];

        /// <summary>
        /// Each PWM lookup table is 192 bytes by default.
        /// </summary>
        [JsonProperty(PropertyName = "pwm_LutR")]
        public byte[] Pwm_LutR { get; set; } = new byte[192];
        [JsonProperty(PropertyName = "pwm_LutG")]
        public byte[] Pwm_LutG { get; set; } = new byte[192];
        [JsonProperty(PropertyName = "pwm_LutB")]
        public byte[] Pwm_LutB { get; set; } = new byte[192];
        /// <summary>
        /// A single byte wrapped in a one-element array; like the other arrays it is copied only
        /// when it is non-null and non-empty.
        /// </summary>
        [JsonProperty(PropertyName = "quantilize_Model")]
        public byte[] Quantilize_Model { get; set; } = new byte[1];

        /// <summary>
        /// Lute_white and Lute_white_index hold 2048 ints each; LutWhiteLength below is a
        /// one-element int array rather than a plain int.
        /// </summary>
        [JsonProperty(PropertyName = "lute_white")]
        public int[] Lute_white { get; set; } = new int[2048];
        [JsonProperty(PropertyName = "lute_white_index")]
        public int[] Lute_white_index { get; set; } = new int[2048];
        [JsonProperty(PropertyName = "lutWhiteLength")]
        public int[] LutWhiteLength { get; set; } = new int[1];

        /// <summary>
        /// Nine ints by default, the same count as Magnitudes.
        /// </summary>
        [JsonProperty(PropertyName = "gammaBitMax")]
        public int[] GammaBitMax { get; set; } = new int[9];

        /// <summary>
        /// Starts as ImageLink.NoImageLink; CopyTo assigns the enum value directly.
        /// </summary>
        [JsonProperty(PropertyName = "collectLink")]
        public Common.ImageQuality.Enum.ImageLink CollectLink { get; set; } = Common.ImageQuality.Enum.ImageLink.NoImageLink;

        /// <summary>
        /// Extended targets hold 2048 doubles each and, like the other unattributed properties,
        /// serialize under their property names.
        /// </summary>
        public double[] Red_Lum_ExtendTarget { get; set; } = new double[2048];
        public double[] Green_Lum_ExtendTarget { get; set; } = new double[2048];
        public double[] Blue_Lum_ExtendTarget { get; set; } = new double[2048];
        /// <summary>
        /// Sized 10 * 3 = 30 bytes by default.
        /// </summary>
        public byte[] OrgMagbits { get; set; } = new byte[10 * 3];

        /// <summary>
        /// CollectGrayDepth and Is24BitLink are plain values that CopyTo assigns directly; they
        /// default to 0 and false.
        /// </summary>
        [JsonProperty(PropertyName = "collectGrayDepth")]
        public int CollectGrayDepth { get; set; } = 0;

        [JsonProperty(PropertyName = "is24BitLink")]
        public bool Is24BitLink { get; set; } = false;
        /// <summary>
        /// 实现深度复制
        /// </summary>
        /// <param name="obj"></param>
        public bool CopyTo(LEDFineGrayInfo obj)
        {
            // A null target makes CopyTo return false without touching anything; this is its only
            // failure path.
            if (obj == null)
            {
                return false;
            }
            // Despite its name, src is the destination: every assignment below writes into obj,
            // and this instance is only read.
            LEDFineGrayInfo src = obj as LEDFineGrayInfo;

            // Each array block allocates a new array of the source length and copies into it, so
            // the target never shares an array with this instance. A null or empty source array
            // skips the block, and the target keeps whatever array it already had. Example: a
            // 10-byte source RGrayCoeffs gives the target a new 10-byte array in place of its old
            // 2048-byte one.
            if (this.RGrayCoeffs != null && this.RGrayCoeffs.Length > 0)
            {
                src.RGrayCoeffs = new byte[this.RGrayCoeffs.Length];
                Array.Copy(this.RGrayCoeffs, src.RGrayCoeffs, this.RGrayCoeffs.Length);
            }
            if (this.GGrayCoeffs != null && this.GGrayCoeffs.Length > 0)
            {
                src.GGrayCoeffs = new byte[this.GGrayCoeffs.Length];
                Array.Copy(this.GGrayCoeffs, src.GGrayCoeffs, this.GGrayCoeffs.Length);
            }
            if (this.BGrayCoeffs != null && this.BGrayCoeffs.Length > 0)
            {
                src.BGrayCoeffs = new byte[this.BGrayCoeffs.Length];
                Array.Copy(this.BGrayCoeffs, src.BGrayCoeffs, this.BGrayCoeffs.Length);
            }
            if (this.Magnitudes != null && this.Magnitudes.Length > 0)
            {
                src.Magnitudes = new byte[this.Magnitudes.Length];
                Array.Copy(this.Magnitudes, src.Magnitudes, this.Magnitudes.Length);
            }

            // Measurement arrays are copied element by element into a new array, and each slot
            // holds whatever that element's MeasureInfo.Clone returns rather than a reference to
            // this instance's item.
            if (this.RMeasure != null && this.RMeasure.Length > 0)
            {
                src.RMeasure = new MeasureInfo[this.RMeasure.Length];
                for (int i = 0; i < this.RMeasure.Length; i++)
                {
                    src.RMeasure[i] = this.RMeasure[i].Clone();
                }
            }

            if (this.GMeasure != null && this.GMeasure.Length > 0)
            {
                src.GMeasure = new MeasureInfo[this.GMeasure.Length];
                for (int i = 0; i < this.GMeasure.Length; i++)
                {
                    src.GMeasure[i] = this.GMeasure[i].Clone();
                }
            }

            if (this.BMeasure != null && this.BMeasure.Length > 0)
            {
                src.BMeasure = new MeasureInfo[this.BMeasure.Length];
                for (int i = 0; i < this.BMeasure.Length; i++)
                {
                    src.BMeasure[i] = this.BMeasure[i].Clone();
                }
            }



            if (this.Coef_Cali_Red22bit != null && this.Coef_Cali_Red22bit.Length > 0)
            {
                src.Coef_Cali_Red22bit = new int[this.Coef_Cali_Red22bit.Length];
                Array.Copy(this.Coef_Cali_Red22bit, src.Coef_Cali_Red22bit, this.Coef_Cali_Red22bit.Length);
            }

            if (this.Coef_Cali_Green22bit != null && this.Coef_Cali_Green22bit.Length > 0)
            {
                src.Coef_Cali_Green22bit = new int[this.Coef_Cali_Green22bit.Length];
                Array.Copy(this.Coef_Cali_Green22bit, src.Coef_Cali_Green22bit, this.Coef_Cali_Green22bit.Length);
            }

            if (this.Coef_Cali_Blue22bit != null && this.Coef_Cali_Blue22bit.Length > 0)
            {
                src.Coef_Cali_Blue22bit = new int[this.Coef_Cali_Blue22bit.Length];
                Array.Copy(this.Coef_Cali_Blue22bit, src.Coef_Cali_Blue22bit, this.Coef_Cali_Blue22bit.Length);
            }

            if (this.Red_Lum_Target != null && this.Red_Lum_Target.Length > 0)
            {
                src.Red_Lum_Target = new double[this.Red_Lum_Target.Length];
                Array.Copy(this.Red_Lum_Target, src.Red_Lum_Target, this.Red_Lum_Target.Length);
            }

            if (this.Green_Lum_Target != null && this.Green_Lum_Target.Length > 0)
            {
                src.Green_Lum_Target = new double[this.Green_Lum_Target.Length];
                Array.Copy(this.Green_Lum_Target, src.Green_Lum_Target, this.Green_Lum_Target.Length);
            }

            if (this.Blue_Lum_Target != null && this.Blue_Lum_Target.Length > 0)
            {
                src.Blue_Lum_Target = new double[this.Blue_Lum_Target.Length];
                Array.Copy(this.Blue_Lum_Target, src.Blue_Lum_Target, this.Blue_Lum_Target.Length);
            }

            if (this.Red_Lum_ExtendTarget != null && this.Red_Lum_ExtendTarget.Length > 0)
            {
                src.Red_Lum_ExtendTarget = new double[this.Red_Lum_ExtendTarget.Length];
                Array.Copy(this.Red_Lum_ExtendTarget, src.Red_Lum_ExtendTarget, this.Red_Lum_ExtendTarget.Length);
            }

            if (this.Green_Lum_ExtendTarget != null && this.Green_Lum_ExtendTarget.Length > 0)
            {
                src.Green_Lum_ExtendTarget = new double[this.Green_Lum_ExtendTarget.Length];
                Array.Copy(this.Green_Lum_ExtendTarget, src.Green_Lum_ExtendTarget, this.Green_Lum_ExtendTarget.Length);
            }

            if (this.Blue_Lum_ExtendTarget != null && this.Blue_Lum_ExtendTarget.Length > 0)
            {
                src.Blue_Lum_ExtendTarget = new double[this.Blue_Lum_ExtendTarget.Length];
                Array.Copy(this.Blue_Lum_ExtendTarget, src.Blue_Lum_ExtendTarget, this.Blue_Lum_ExtendTarget.Length);
            }

            if (this.RGray24bitCoeffs != null && this.RGray24bitCoeffs.Length > 0)
            {
                src.RGray24bitCoeffs = new byte[this.RGray24bitCoeffs.Length];
                Array.Copy(this.RGray24bitCoeffs, src.RGray24bitCoeffs, this.RGray24bitCoeffs.Length);
            }
            if (this.GGray24bitCoeffs != null && this.GGray24bitCoeffs.Length > 0)
            {
                src.GGray24bitCoeffs = new byte[this.GGray24bitCoeffs.Length];
                Array.Copy(this.GGray24bitCoeffs, src.GGray24bitCoeffs, this.GGray24bitCoeffs.Length);
            }
            if (this.BGray24bitCoeffs != null && this.BGray24bitCoeffs.Length > 0)
            {
                src.BGray24bitCoeffs = new byte[this.BGray24bitCoeffs.Length];
                Array.Copy(this.BGray24bitCoeffs, src.BGray24bitCoeffs, this.BGray24bitCoeffs.Length);
            }
            if (this.Magnitudes24bit != null && this.Magnitudes24bit.Length > 0)
            {
                src.Magnitudes24bit = new byte[this.Magnitudes24bit.Length];
                Array.Copy(this.Magnitudes24bit, src.Magnitudes24bit, this.Magnitudes24bit.Length);
            }
            if (this.Pwm_LutR != null && this.Pwm_LutR.Length > 0)
            {
                src.Pwm_LutR = new byte[this.Pwm_LutR.Length];
                Array.Copy(this.Pwm_LutR, src.Pwm_LutR, this.Pwm_LutR.Length);
            }
            if (this.Pwm_LutG != null && this.Pwm_LutG.Length > 0)
            {
                src.Pwm_LutG = new byte[this.Pwm_LutG.Length];
                Array.Copy(this.Pwm_LutG, src.Pwm_LutG, this.Pwm_LutG.Length);
            }
            if (this.Pwm_LutB != null && this.Pwm_LutB.Length > 0)
            {
                src.Pwm_LutB = new byte[this.Pwm_LutB.Length];
                Array.Copy(this.Pwm_LutB, src.Pwm_LutB, this.Pwm_LutB.Length);
            }
            if (this.Quantilize_Model != null && this.Quantilize_Model.Length > 0)
            {
                src.Quantilize_Model = new byte[this.Quantilize_Model.Length];
                Array.Copy(this.Quantilize_Model, src.Quantilize_Model, this.Quantilize_Model.Length);
            }
            if (this.Lute_white != null && this.Lute_white.Length > 0)
            {
                src.Lute_white = new int[this.Lute_white.Length];
                Array.Copy(this.Lute_white, src.Lute_white, this.Lute_white.Length);
            }
            if (this.Lute_white_index != null && this.Lute_white_index.Length > 0)
            {
                src.Lute_white_index = new int[this.Lute_white_index.Length];
                Array.Copy(this.Lute_white_index, src.Lute_white_index, this.Lute_white_index.Length);
            }
            if (this.LutWhiteLength != null && this.LutWhiteLength.Length > 0)
            {
                src.LutWhiteLength = new int[this.LutWhiteLength.Length];
                Array.Copy(this.LutWhiteLength, src.LutWhiteLength, this.LutWhiteLength.Length);
            }

            // Scalar properties are assigned directly and do not depend on the array blocks, so
            // their position in the sequence does not matter.
            src.Is24BitLink = this.Is24BitLink;

            if (this.GammaBitMax != null && this.GammaBitMax.Length > 0)
            {
                src.GammaBitMax = new int[this.GammaBitMax.Length];
                Array.Copy(this.GammaBitMax, src.GammaBitMax, this.GammaBitMax.Length);
            }

            if (this.OrgMagbits != null && this.OrgMagbits.Length > 0)
            {
                src.OrgMagbits = new byte[this.OrgMagbits.Length];
                Array.Copy(this.OrgMagbits, src.OrgMagbits, this.OrgMagbits.Length);
            }

            src.CollectGrayDepth = this.CollectGrayDepth;

            // CollectLink is read from this instance like the other properties; the enum is copied
            // by value.
            src.CollectLink = CollectLink;

            // Any non-null target yields true, whether or not any array block ran.
            return true;
        }
        /// <summary>
        /// 实现深度克隆
        /// </summary>
        /// <returns></returns>
        public LEDFineGrayInfo Clone()
        {
            // The fresh instance starts with all default arrays, so any array that is null or
            // empty in this instance keeps its default in the clone. A source with RGrayCoeffs set
            // to null produces a clone holding a new 2048-byte zero array, while a null RMeasure
            // stays null.
            LEDFineGrayInfo temp = new LEDFineGrayInfo();
            // A false result from CopyTo becomes a null clone.
            if (!this.CopyTo(temp))
                return null;
            return temp;
        }
    }
}

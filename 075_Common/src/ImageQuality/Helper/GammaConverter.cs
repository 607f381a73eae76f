using System;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ChipManager;

namespace Common.ImageQuality.Helper
{
    /// <summary>
    /// Turns the GammaParameter that 028 fills for a chip's script into the parameters of the
    /// program's own gamma calculation (used when the chip has no script answer).
    /// </summary>
    public static class GammaConverter
    {
        /// <summary>
        /// The table parameters of param: 2^source bits entries (8-bit source: 256; deeper
        /// sources: 4096, as each entry goes to the card as a 16-bit word), top code MaxGammaValue
        /// (else 2^GrayScale - 1), param's gamma, luminance ratio and low-grey setting, and the
        /// input mapping given: startGray and zeroCount entries held at 0, the input and output
        /// scale, and the black and white output levels (fractions of the top code). GammaOperate
        /// passes the identity mapping (0, 0, 1, 1, 0, 1).
        /// </summary>
        public static GammaTableParam ConvertToGammaTableParam(GammaParameter param, int startGray, int zeroCount, double inputScale, double outputScale, double blackLevel, double whiteLevel)
        {
            if (param == null)
            {
                throw new ArgumentNullException(nameof(param));
            }
            int bits = param.Bit == SourceBitDepth.RGB8 ? 8 : 12;
            uint max = param.MaxGammaValue > 0 ? param.MaxGammaValue
                : (uint)((1L << Math.Max(1, Math.Min(16, param.GrayScale & 0x7F))) - 1);
            return new GammaTableParam
            {
                TableLength = 1 << bits,
                MaxValue = Math.Min(max, 0xFFFFu),
                Gamma = param.Gamma > 0 ? param.Gamma : 2.2,
                LumRatio = param.lumRatio > 0 ? param.lumRatio : 1,
                LowEffect = param.LowEffect,
                LowGraySet = param.LowGraySet,
                StartGray = startGray,
                ZeroCount = zeroCount,
                InputScale = inputScale,
                OutputScale = outputScale,
                BlackLevel = blackLevel,
                WhiteLevel = whiteLevel
            };
        }
    }
}

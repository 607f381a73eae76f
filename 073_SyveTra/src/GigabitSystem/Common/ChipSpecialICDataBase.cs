using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Glitch-removal RAM of a cabinet-tool chip (0x372xxxxx): a 32-byte header and, for the
    /// normal, power-on, spot-check and bad-point modes, latch RAM (128 B), decode RAM (256 B),
    /// RAM A and B, IC registers and parameter registers (1024 B each).
    /// </summary>
    public abstract class ChipSpecialICDataBase
    {
        public abstract ChipType ChipType { get; }

        public byte[] RamHeader { get; set; }

        public byte[] NormalLatRam { get; set; }
        public byte[] NormalDecodeRAM { get; set; }
        public byte[] NormalRAMA { get; set; }
        public byte[] NormalRAMB { get; set; }
        public byte[] NormalICReg { get; set; }
        public byte[] NormalParamReg { get; set; }

        public byte[] PowerOnLatRam { get; set; }
        public byte[] PowerOnDecodeRAM { get; set; }
        public byte[] PowerOnRAMA { get; set; }
        public byte[] PowerOnRAMB { get; set; }
        public byte[] PowerOnICReg { get; set; }
        public byte[] PowerOnParamReg { get; set; }

        public byte[] SpotCheckLatRam { get; set; }
        public byte[] SpotCheckDecodeRAM { get; set; }
        public byte[] SpotCheckRAMA { get; set; }
        public byte[] SpotCheckRAMB { get; set; }
        public byte[] SpotCheckICReg { get; set; }
        public byte[] SpotCheckParamReg { get; set; }

        public byte[] RBPointLatRam { get; set; }
        public byte[] RBPointDecodeRAM { get; set; }
        public byte[] RBPointRAMA { get; set; }
        public byte[] RBPointRAMB { get; set; }
        public byte[] RBPointICReg { get; set; }
        public byte[] RBPointParamReg { get; set; }
    
        /// <summary>Preset RAM A (PWM parameters) as hex text; empty when the chip has none.</summary>
        public virtual string RamAStr
        {
            get { return string.Empty; }
        }

        /// <summary>Preset RAM B as hex text.</summary>
        public virtual string RamBStr
        {
            get { return string.Empty; }
        }

        /// <summary>Preset RAM C as hex text.</summary>
        public virtual string RamCStr
        {
            get { return string.Empty; }
        }

        /// <summary>Preset RAM D (ghost removal) as hex text.</summary>
        public virtual string RamDStr
        {
            get { return string.Empty; }
        }
    }
}

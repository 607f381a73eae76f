/*
 * Holds the GS6112 register configuration for one scan board and converts it to and from the
 * fixed-length third-register block defined by the base class. Each of the four colour extends
 * (red, green, blue and virtual red) carries a turning-point voltage. ToBytes and GetMask pack the
 * blue, green and red voltages into one 16-bit word and repeat it after a three-byte header.
 * FromBytes reads that word back and spreads it over all four colours, with virtual red taking
 * red's value. FormMultiParseData and FormMultiParseDataPer chain these parsers with the inherited
 * ones and succeed only when every step does.
 */
using System.Collections.Generic;

using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.ChipDataClass.ExtendProperties;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    internal class ChipGS6112RegistorConfig : ChipRegistorConfigBase
    {
        /// <summary>
        /// 255 is a sentinel meaning no scan type has been set, and GetMask refuses to build data
        /// while it holds.
        /// </summary>
        public ScanType _scanType = (ScanType)255;

        private int _partNumPerRef = 0;

        protected enum ColorType {Red = 0, Green, Blue, VRed}

        private readonly ChipType ConfigChipType = ChipType.GS6112;

        private ChipGS6112ExtendProperty _redChipGS6112Extend = new ChipGS6112ExtendProperty();
        private ChipGS6112ExtendProperty _greenChipGS6112Extend = new ChipGS6112ExtendProperty();
        private ChipGS6112ExtendProperty _blueChipGS6112Extend = new ChipGS6112ExtendProperty();
        private ChipGS6112ExtendProperty _vRedChipGS6112Extend = new ChipGS6112ExtendProperty();
        protected byte _mutiRate = 0;
        public bool _isStarSwipPoint = false;
        public ScanType ScanType { get { return _scanType; } set { _scanType = value; } }
        public int PartNumPerRef { get { return _partNumPerRef; } set { _partNumPerRef = value; } }
        protected byte MutiRate { get { return _mutiRate; } set { _mutiRate = value; } }
        /// <summary>
        /// The setter keeps the held object and calls the incoming value's CopyTo on it, so the
        /// field never takes the caller's reference and a null value throws.
        /// </summary>
        public ChipGS6112ExtendProperty RedChipGS6112Extend { get { return _redChipGS6112Extend; } set { value.CopyTo(_redChipGS6112Extend); } }
        public ChipGS6112ExtendProperty GreenChipGS6112Extend { get { return _greenChipGS6112Extend; } set { value.CopyTo(_greenChipGS6112Extend); } }
        public ChipGS6112ExtendProperty BlueChipGS6112Extend { get { return _blueChipGS6112Extend; } set { value.CopyTo(_blueChipGS6112Extend); } }
        public ChipGS6112ExtendProperty VRedChipGS6112Extend { get { return _vRedChipGS6112Extend; } set { value.CopyTo(_vRedChipGS6112Extend); } }
        public bool IsStarSwipPoint { get { return _isStarSwipPoint; } set { _isStarSwipPoint = value; } }

        public ChipGS6112RegistorConfig(ScanType scanType, bool isStarSwipPoint, int partNumPerRef, bool isClearGhost,
            ChipGS6112ExtendProperty redExtend, ChipGS6112ExtendProperty greenExtend, ChipGS6112ExtendProperty blueExtend, ChipGS6112ExtendProperty vRedExtend)
        {
            // These base-class flags mark the config as parsed from several registers, with a
            // threshold of type Three and four grades, and mark ghost clearing as supported.
            _isMultiParseData = true;
            _isUseThreshold = true;
            _threshold = ThresholdType.Three;
            _thresholdGradeCount = 4;

            this.PartNumPerRef = partNumPerRef;
            this._isClearGhost = isClearGhost;
            this._scanType = scanType;
            _isSupportGhostClear = true;
            this.IsStarSwipPoint = isStarSwipPoint;
            this.RedChipGS6112Extend = redExtend;
            this.GreenChipGS6112Extend = greenExtend;
            this.BlueChipGS6112Extend = blueExtend;
            this.VRedChipGS6112Extend = vRedExtend;
            redExtend.CopyTo(_redChipGS6112Extend);
            greenExtend.CopyTo(_greenChipGS6112Extend);
            blueExtend.CopyTo(_blueChipGS6112Extend);
            vRedExtend.CopyTo(_vRedChipGS6112Extend);
        }

        public override byte[] ToBytes()
        {
            // Layout: byte 0 is the chip type code, bytes 1 and 2 are 0xFF, and each following
            // byte pair holds the voltage word, low byte first.
            byte[] data = new byte[DATA_LEN_THIRD_REG];
            data[0] = (byte)ConfigChipType;
            data[1] = 0xff;
            data[2] = 0xff;

            // Only blue, green and red go into the word, and virtual red has no bits of its own.
            // Example: blue 3, green 5 and red 9 give 0x0953, written as 0x53, 0x09 repeated.
            ushort syncedVoltageWord = ChipGS6112RGBVExtendProperty.BuildTurningPointVoltageWord(
                _blueChipGS6112Extend.TurningPointVoltage,
                _greenChipGS6112Extend.TurningPointVoltage,
                _redChipGS6112Extend.TurningPointVoltage);
            byte low = (byte)(syncedVoltageWord & 0xff);
            byte high = (byte)((syncedVoltageWord >> 8) & 0xff);
            for (int i = 3; i < DATA_LEN_THIRD_REG; i += 2)
            {
                data[i] = low;
                data[i + 1] = high;
            }

            return data;
        }

        public override bool FromBytes(byte[] data)
        {
            // Rejects null, any length other than the third-register length, and a block whose
            // first byte isn't the GS6112 type code.
            if (data == null || data.Length != DATA_LEN_THIRD_REG)
            {
                return false;
            }
            int type = data[0];
            if ((byte)ConfigChipType != type)
            {
                return false;
            }

            // Only the first copy of the word (bytes 3 and 4, little-endian) is read; bytes 1 and
            // 2 and the repeated pairs are not checked.
            ushort syncedVoltageWord = (ushort)(data[3] | (data[4] << 8));
            // The getters return the held instances, so this updates this object's four extends
            // directly, with virtual red receiving red's value.
            ChipGS6112RGBVExtendProperty.ApplyTurningPointVoltageWord(
                syncedVoltageWord,
                this.BlueChipGS6112Extend,
                this.GreenChipGS6112Extend,
                this.RedChipGS6112Extend,
                this.VRedChipGS6112Extend);

            return true;
        }
        public override bool GetMask(out byte[] data)
        {
            data = null;
            // Fails with data null when the scan type is unset or greater than S32. Otherwise the
            // mask has the same layout and contents as ToBytes.
            if (_scanType == (ScanType)255)
            {
                return false;
            }
            if (_scanType > ScanType.S32)
            {
                return false;
            }

            data = new byte[DATA_LEN_THIRD_REG];
            data[0] = (byte)ConfigChipType;
            data[1] = 0xff;
            data[2] = 0xff;

            ushort syncedVoltageWord = ChipGS6112RGBVExtendProperty.BuildTurningPointVoltageWord(
                _blueChipGS6112Extend.TurningPointVoltage,
                _greenChipGS6112Extend.TurningPointVoltage,
                _redChipGS6112Extend.TurningPointVoltage);
            byte low = (byte)(syncedVoltageWord & 0xff);
            byte high = (byte)((syncedVoltageWord >> 8) & 0xff);
            for (int i = 3; i < DATA_LEN_THIRD_REG; i += 2)
            {
                data[i] = low;
                data[i + 1] = high;
            }

            return true;
        }

        public override byte[] ToBytesThirdReg()
        {
            // No separate third-register output exists for this chip, so callers receive null.
            return null;
        }

        public override bool FormMultiParseData(byte[] firstReg, byte[] secondReg)
        {
            // This class's FromBytes parses the first block and the inherited parser handles the
            // second; a failure in either returns false.
            if (!this.FromBytes(firstReg))
            {
                return false;
            }

            if (!this.FromBytesSecondReg(secondReg))
            {
                return false;
            }

            ushort firstSyncedVoltageWord = (ushort)((firstReg[4] << 8) + firstReg[3]);
            ushort secondSyncedVoltageWord = (ushort)((secondReg[4] << 8) + secondReg[3]);
            return true;
        }

        public override bool FormMultiParseDataPer(byte[] firstReg, byte[] secondReg)
        {
            // Here the first block goes to the inherited second-register parser and the second
            // block to the third-register parser.
            if (!FromBytesSecondReg(firstReg))
            {
                return false;
            }

            if (!FromBytesThirdReg(secondReg))
            {
                return false;
            }
            return true;
        }

        public override bool GetThresholdByte(out byte[] data)
        {
            // No threshold data is produced: data is null and the result is always false.
            data = null;
            return false;
        }

        public override void SetConfigChipType()
        {
        }

        #region private function

        protected virtual bool GetLowGrayCompensate1En(ushort dataRed)
        {
            // True when bit 14 (0x4000) is set. For example, 0x4000 gives true and 0x8000 gives
            // false.
            if ((dataRed & 0x4000) != 0) 
            {
                return true;
            }

            return false;
        }

        protected virtual bool GetLowGrayCompensate2En(ushort dataRed)
        {
            // The opposite sense of the method above: bit 15 (0x8000) set returns false and clear
            // returns true, so 0x4000 gives true and 0x8000 gives false.
            if ((dataRed & 0x8000) != 0) {
                return false;
            }

            return true;
        }
        #endregion

    }
}

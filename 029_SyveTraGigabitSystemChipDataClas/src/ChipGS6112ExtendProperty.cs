/*
 * Holds the GS6112's per-colour extended settings: an advance-model flag, a turning-point voltage
 * kept from 0 through 15, and first-field register values for red, green, blue and VRed, each
 * starting at 0x17. Every setter except IsAdvanceModel raises a change notification through the
 * base class's NotifyPropertyChanged. CopyTo and Clone copy field by field through the public
 * setters, so the target raises its own notifications and applies the voltage clamp again.
 */
using SyveTra.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipGS6112ExtendProperty : ChipBaseExtendPropey
    {
        /// <summary>
        /// The IsAdvanceModel setter writes this field without raising a notification.
        /// </summary>
        private bool _isAdvanceModel;
        private int _turningPointVoltage;

        public bool IsAdvanceModel
        {
            set { _isAdvanceModel = value; }
            get { return _isAdvanceModel; }
        }

        public int TurningPointVoltage
        {
            set
            {
                // Clamped: 20 becomes 15 and -3 becomes 0. The notification fires on every set,
                // even when the value does not change.
                _turningPointVoltage = Math.Max(0, Math.Min(15, value));
                NotifyPropertyChanged("TurningPointVoltage");
            }
            get { return this._turningPointVoltage; }
        }

        /// <summary>
        /// 红色首场配置
        /// </summary>
        private ushort _redRegValueConfigFirst = 0x17;

        /// <summary>
        /// 红色首场配置
        /// </summary>
        public ushort RedRegValueConfigFirst
        {
            set
            {
                // Stored as given with no range check; the notification fires on every set.
                _redRegValueConfigFirst = value;
                NotifyPropertyChanged("RedRegValueConfigFirst");
            }
            get { return _redRegValueConfigFirst; }
        }

        /// <summary>
        /// 绿色首场配置
        /// </summary>
        private ushort _greenRegValueConfigFirst = 0x17;

        /// <summary>
        /// 绿色首场配置
        /// </summary>
        public ushort GreenRegValueConfigFirst
        {
            set
            {
                _greenRegValueConfigFirst = value;
                NotifyPropertyChanged("GreenRegValueConfigFirst");
            }
            get { return _greenRegValueConfigFirst; }
        }

        /// <summary>
        /// 蓝色首场配置
        /// </summary>
        private ushort _blueRegValueConfigFirst = 0x17;

        /// <summary>
        /// 蓝色首场配置
        /// </summary>
        public ushort BlueRegValueConfigFirst
        {
            set
            {
                _blueRegValueConfigFirst = value;
                NotifyPropertyChanged("BlueRegValueConfigFirst");
            }
            get { return _blueRegValueConfigFirst; }
        }

        /// <summary>
        ///VRED首场配置
        /// </summary>
        private ushort _vRedRegValueConfigFirst = 0x17;

        /// <summary>
        ///VRED首场配置
        /// </summary>
        public ushort VRedRegValueConfigFirst
        {
            set
            {
                _vRedRegValueConfigFirst = value;
                NotifyPropertyChanged("VRedRegValueConfigFirst");
            }
            get { return _vRedRegValueConfigFirst; }
        }

        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CopyTo(object obj)
        {
            // Returns false, leaving obj untouched, for null or for any object that is not a
            // ChipGS6112ExtendProperty; an instance of a subclass passes the check.
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChipGS6112ExtendProperty))
            {
                return false;
            }

            ChipGS6112ExtendProperty des = (ChipGS6112ExtendProperty)obj;
            // ChipType is the only inherited member copied here.
            des.ChipType = this.ChipType;
            des.IsAdvanceModel = this.IsAdvanceModel;
            des.TurningPointVoltage = this.TurningPointVoltage;
            des.RedRegValueConfigFirst = this.RedRegValueConfigFirst;
            des.GreenRegValueConfigFirst = this.GreenRegValueConfigFirst;
            des.BlueRegValueConfigFirst = this.BlueRegValueConfigFirst;
            des.VRedRegValueConfigFirst = this.VRedRegValueConfigFirst;
            return true;
        }

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>克隆出来的对象</returns>
        public object Clone()
        {
            // Always builds a plain ChipGS6112ExtendProperty, so a clone of a subclass instance
            // loses its subclass type. CopyTo succeeds on a fresh instance of this type, so the
            // null return is not reached from here.
            ChipGS6112ExtendProperty desObj = new ChipGS6112ExtendProperty();
            if (this.CopyTo(desObj))
            {
                return desObj;
            }

            return null;
        }
    }
}

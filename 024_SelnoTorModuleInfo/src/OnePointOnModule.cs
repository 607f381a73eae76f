/*
 * Stores one point of a module's point table: its data group, scan number and position within the
 * scan, mapped and original coordinates, virtual-point counts, cut and pumped-row/column flags,
 * and a colour code. The setters for ScanNo, Position and VirtualPointNumBefore each recompute
 * IsShowText through IsShow. IsShow reads X, Y and the display switches on ConstValue.Instance at
 * that moment, so the flag does not change when those inputs change later. CopyTo and Clone copy
 * every field into another instance. Coordinates of -5, -5 mark a point that was never mapped, and
 * -1, -1 mark a virtual point.
 */
using System;
using Common.Params;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.UI.Wpf;

namespace SelnoTor.ModuleInfo
{
    /// <summary>
    /// 一个点的信息
    /// </summary> 
    public class OnePointOnModule : IDeepCopyReferenceType<OnePointOnModule>, IDeepCloneable<OnePointOnModule>,INovaTileData
    {
        #region 变量
        /// <summary>
        /// 点所在的数据组下标
        /// </summary>
        public byte DataGroup { get; set; }

        /// <summary>
        /// 点的扫描顺序
        /// </summary>
        private byte _scanNo;
        /// <summary>
        /// 点的扫描顺序
        /// </summary>
        public byte ScanNo
        {
            get { return _scanNo; }
            set
            {
                _scanNo = value;
                // IsShow uses the field _scanNo, which has already been assigned on the line
                // above, so the new scan number is seen.
                IsShowText = IsShow();
            }
        }

        private uint _position;
        /// <summary>
        /// 此点在所在扫描的位置顺序，从 0开始
        /// </summary>
        public UInt32 Position
        {
            get { return _position; }
            set
            {
                _position = value;
                // Position 0 is the first point of a scan, and IsShow treats it differently from
                // later positions.
                IsShowText = IsShow();
            }
        }

        /// <summary>
        /// 映射X坐标，会根据不用的模组状态而有 变化
        /// </summary>
        public int X { get; set; } = -5;
        /// <summary>
        /// 映射Y坐标，会根据不用的模组状态而有 变化
        /// </summary>
        public int Y { get; set; } = -5;    //出现重排箱体的X，Y

        /// <summary>
        /// 映射X坐标
        /// </summary>
        public int OriginalX { get; set; } = -5;
        /// <summary>
        /// 映射Y坐标
        /// </summary>
        public int OriginalY { get; set; } = -5;

        public int Num { get; set; } = 0;

        private UInt16 _virtualPointNumBefore = 0;
        /// <summary>
        /// 此点填写的前面虚拟点的个数，
        /// 0X0000 表示空洞点，1XXX XXXX XXXX XXXX 表示虚拟点管数，
        /// 其他表示映射点
        /// </summary>
        public UInt16 VirtualPointNumBefore
        {
            get { return _virtualPointNumBefore; }
            set
            {
                _virtualPointNumBefore = value;
                // For points after position 0, a non-zero count is what lets IsShow show a mapped
                // point.
                IsShowText = IsShow();
            }
        }

        /// <summary>
        /// 描点值
        /// 0X0000 表示空洞点，1XXX XXXX XXXX XXXX 表示虚拟点管数，
        /// 其他表示映射点
        /// </summary>
        public UInt16 VirtualPointNumAfter { get; set; } = 0;

        public bool IsCuted { get; set; } = false;

        public bool IsPumpedRow { get; set; } = false;

        public bool IsPumpedCol { get; set; } = false;

        public bool IsShowText { get; set; } = false;

        /// <summary>
        /// 颜色 OXFF（白色）、0XFE（红色，红管坏点）、0XFD （绿色，不为同一个芯片里的坏点）、0XFC （蓝色）、0XFB(粉色，为红管坏点并且和红管在同一个芯片里)、 其他颜色是映射点
        /// </summary>
        public byte PixRGB { get; set; } = 0;
        #endregion 变量

        #region 拷贝相关
        /// <summary>
        /// 把当前类的内容复制给 obj
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CopyTo(OnePointOnModule obj)
        {
            if (obj == null)
            {
                return false;
            }

            obj.IsCuted = IsCuted;
            obj.IsPumpedRow = IsPumpedRow;
            obj.IsPumpedCol = IsPumpedCol;
            obj.DataGroup = DataGroup;
            // The ScanNo, Position and VirtualPointNumBefore setters run IsShow before X and Y are
            // copied. IsShowText is then assigned directly at the end, so the copy keeps the
            // source's flag instead of the value computed during copying.
            obj.ScanNo = ScanNo;
            obj.Position = Position;
            obj.X = X;
            obj.Y = Y;
            obj.OriginalY = OriginalY;
            obj.OriginalX = OriginalX;
            obj.VirtualPointNumAfter = VirtualPointNumAfter;
            obj.VirtualPointNumBefore = VirtualPointNumBefore;
            obj.Num = Num;
            obj.IsShowText = IsShowText;
            obj.PixRGB = PixRGB;
            return true;
        }

        /// <summary>
        /// 复制当前类，并返回复制后的类
        /// </summary>
        /// <returns></returns>
        public OnePointOnModule Clone()
        {
            var on = new OnePointOnModule();

            // CopyTo fails only for a null target, and `on` was just created, so this branch
            // returns the copy.
            if (!CopyTo(on))
            {
                return null;
            }
            return on;
        }
        #endregion 拷贝相关

        #region 虚拟点和坏点相关
        /// <summary>
        /// 是否是虚拟点，当前面是虚拟点时为 ture
        /// </summary>
        /// <returns></returns>
        public bool IsVirtualPoint()
        {
            return X == -1 && Y == -1;
        }

        /// <summary>
        /// 是否是无效点，
        /// </summary>
        /// <returns></returns>
        public bool IsInvalidPoint()
        {
            // X and Y both default to -5, so a point whose coordinates were never set counts as
            // invalid.
            return X == -5 && Y == -5;
        }
        #endregion 虚拟点和坏点相关

        /// <summary>
        /// 判断当前点是否应该显示
        /// </summary>
        /// <returns></returns>
        public bool IsShow()
        {
            // With IsShowFirstScan on, scan 0 is always shown. A later scan's point is shown only
            // if it is mapped (X and Y at least 0, which rules out the -1 and -5 markers) and
            // either sits at position 0 or has VirtualPointNumBefore above 0.
            if (ConstValue.Instance.IsShowFirstScan)
            {
                if (_scanNo == 0) return true;

                if (_scanNo > 0)
                {
                    if (_position == 0 && X >= 0 && Y >= 0)
                        return true;
                    if (_position > 0 && X >= 0 && Y >= 0 && VirtualPointNumBefore > 0)
                        return true;
                }
            }
            // IsShowOtherScan shows every point, whatever its scan or coordinates.
            if (ConstValue.Instance.IsShowOtherScan)
                return true;


            if (_scanNo == 0)
                return true;

            //第一块扫描区的，除了第一笔，都不显示（描点时需要通过虚拟点管数确定位置）
            if (_scanNo > 0)
            {
                // Example: ScanNo 2, Position 3, X 4, Y 1 with VirtualPointNumBefore 0 returns
                // false. The same point with VirtualPointNumBefore 0x8002 returns true.
                if (_position == 0 && X >= 0 && Y >= 0)
                    return true;
                if (_position > 0 && X >= 0 && Y >= 0 && VirtualPointNumBefore > 0)
                    return true;
            }

            return false;
        }
    }
}

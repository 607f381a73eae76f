using System;
using System.Collections.Generic;
using System.Drawing;
using SyveTra.CorrectionProtocol;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.FourColorTopology
{
    /// <summary>
    /// 模组选择变化事件参数
    /// </summary>
    public class SelectedRegionsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The list is kept by reference, so later changes made through the caller's list show up
        /// in SelectedRegions.
        /// </summary>
        readonly List<Rectangle> _selectedRegions;
        /// <summary>
        /// 选择列表
        /// </summary>
        public List<Rectangle> SelectedRegions
        {
            get { return _selectedRegions; }
        }

        /// <summary>
        /// 选择模组变化事件
        /// </summary>
        /// <param name="selectedRegions"></param>
        public SelectedRegionsChangedEventArgs(List<Rectangle> selectedRegions)
        {
            _selectedRegions = selectedRegions;
        }
    }
    
    /// <summary>
    /// 点击箱体事件参数
    /// </summary>
    public class DataGridViewCellWithInfoEventArgs
    {
        /// <summary>
        /// There is no constructor, so both properties stay null until the sender assigns them.
        /// </summary>
        public System.Windows.Forms.DataGridViewCellEventArgs DataGridViewCellEventArgs { get; set;}
        public List<ScanBoardRegionInfo> ScanBoardRegions { get; set; }
    }

    /// <summary>
    /// 亮/色度系数屏上区域变化事件
    /// </summary>
    public class SelSBAreaInfoChangedEventArgs
    {
        readonly List<ScanBoardSelectedAreaInfo> _selSBAreaInfoList;
        /// <summary>
        /// This default applies only to the one-argument constructor. The two-argument constructor
        /// overwrites it.
        /// </summary>
        readonly ScreenSelectType _screenSelectMode = ScreenSelectType.Cabinet;
        /// <summary>
        /// 屏选择模式
        /// </summary>
        public ScreenSelectType ScreenSelectMode
        {
            get { return _screenSelectMode; }
        }

        /// <summary>
        ///箱体区域信息
        /// </summary>
        public List<ScanBoardSelectedAreaInfo> SelSBAreaInfoList
        {
            // The list is returned by reference, so handlers that change it change the sender's
            // list too.
            get { return _selSBAreaInfoList; }
        }
        /// <summary>
        /// Use this overload for cabinet selection, because ScreenSelectMode stays Cabinet.
        /// </summary>
        public SelSBAreaInfoChangedEventArgs(List<ScanBoardSelectedAreaInfo> selSBAreaInfoList)
        {
            _selSBAreaInfoList = selSBAreaInfoList;
        }
        public SelSBAreaInfoChangedEventArgs(ScreenSelectType screenSelectMode, List<ScanBoardSelectedAreaInfo> selSBAreaInfoList)
        {
            _screenSelectMode = screenSelectMode;
            _selSBAreaInfoList = selSBAreaInfoList;
        }
    }

    /// <summary>
    /// 箱体选择区域信息（选中系数显示区域信息）
    /// </summary>
    public class ScanBoardSelectedAreaInfo
    {
        public ScanBoardRegionInfo ScanBoardInfo { get; set; }
        public List<Rectangle> SelectedRectInSB { get; set; }
        public Point SelectedSbPosInScreen { get; set; }
		/// <summary>
		/// 对应的COM口号
		/// </summary>
		public string CommPortName { get; set; }
        /// <summary>
        /// 当前箱体中选择区域的模组行数
        /// </summary>
        public int ModuleRow { get; set; }
        /// <summary>
        /// 当前箱体中选择区域的模组列数
        /// </summary>
        public int ModulCol { get; set; }
        /// <summary>
        /// 当前选中模组ID信息
        /// </summary>
        public List<ModuleIDInfoSetting> ModuleIDInfo { get; set; }
        /// <summary>
        /// 当前区域系数信息列表
        /// </summary>
        public List<ModuleInfoCoef> ModuleInfoCoefs { get; set; }


        /// <summary>
        /// Only the three geometry values are set here. ModuleRow and ModulCol stay 0, and
        /// CommPortName, ModuleIDInfo and ModuleInfoCoefs stay null until assigned.
        /// </summary>
        public ScanBoardSelectedAreaInfo(ScanBoardRegionInfo sbInfo, List<Rectangle> selectedRectInSB, Point selectedSbInScreen)
        {
            ScanBoardInfo = sbInfo;
            SelectedRectInSB = selectedRectInSB;
            SelectedSbPosInScreen = selectedSbInScreen;
        }
    }

    /// <summary>
    /// 模组ID信息(界面交互)
    /// </summary>
    public class ModuleIDInfoSetting
    {
        /// <summary>
        /// 模组标识号
        /// </summary>
        public int ModuleIndex { get; set; }
        /// <summary>
        /// 模组宽度
        /// </summary>
        public int ModuleWith { get; set; }
        /// <summary>
        /// 模组高度
        /// </summary>
        public int ModuleHeight { get; set; }
        /// <summary>
        /// 模组位置(相对于整个箱体而言)
        /// </summary>
        public Point LocationInSB { get; set; }
        /// <summary>
        /// 模组位置 (相对于整个屏幕)
        /// </summary>
        public Point LocationInScreen { get; set; }
        /// <summary>
        /// 模组位置 (相对于所有屏幕的总宽度而言)
        /// </summary>
        public Point LocationInWholeScreen { get; set; }
        /// <summary>
        /// 模组ID
        /// </summary>
        public string ModuleID { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelect { get; set; } = false;
    }

    /// <summary>
    /// 箱体区域信息
    /// </summary>
    public class ScanBDAreaInfo
    {
        /// <summary>
        /// 箱体信息
        /// </summary>
        public ScanBoardRegionInfo ScanBDinfo { get; set; }
        /// <summary>
        /// 箱体所在行索引
        /// </summary>
        public int RowIndex { get; set; }
        /// <summary>
        /// 箱体所在列索引
        /// </summary>
        public int ColumnIndex { get; set; }
		/// <summary>
		/// 箱体所在通讯口(COM口)
		/// </summary>
		public string CommPortName { get; set; }
    }

    /// <summary>
    /// 区域切换EVENT
    /// </summary>
    public class DisplayModeChangedEventArgs
    {
        readonly DisplayMode _curDisplayMode;
        /// <summary>
        /// 当前区域
        /// </summary>
        public DisplayMode CurDisplayMode
        {
            get { return _curDisplayMode; }
        }

        /// <summary>
        /// 区域切换EVENT声明
        /// </summary>
        /// <param name="curDisplayMode"></param>
        public DisplayModeChangedEventArgs(DisplayMode curDisplayMode)
        {
            _curDisplayMode = curDisplayMode;
        }


    }

    /// <summary>
    /// 屏幕选择区域信息
    /// </summary>
    public class ScreenSelectAreaInfo: ICloneable
    {
        /// <summary>
        /// 箱体信息
        /// </summary>
        public ScanBoardRegionInfo ScanBDInfo { get; set; }

        /// <summary>
        /// 选择类型 整屏，箱体，模组
        /// </summary>
        public ScreenSelectType SelectType { get; set; }

        /// <summary>
        /// 扫描板所在行索引
        /// </summary>
        public int ScanBDRowIndex { get; set; }

        /// <summary>
        /// 扫描板所在列索引
        /// </summary>
        public int ScanBDColIndex { get; set; }

        /// <summary>
        /// 模组所在扫描板的行索引
        /// </summary>
        public int ModRowIndexInScanBD { get; set; }

        /// <summary>
        /// 模组所在扫描板的列索引
        /// </summary>
        public int ModColIndexInScanBD { get; set; }

        /// <summary>
        /// 模组在扫描板上的范围矩形
        /// </summary>
        public Rectangle ModRect { get; set; }

        /// <summary>
        /// ScanBDInfo is copied through its own Clone, so the copy does not share that object with
        /// the source. ScanBDInfo must not be null, or this line throws NullReferenceException.
        /// </summary>
        public object Clone()
        {
            ScreenSelectAreaInfo newInfo = new ScreenSelectAreaInfo();
            newInfo.ScanBDInfo = (ScanBoardRegionInfo)ScanBDInfo.Clone();
            // The enum, int and Rectangle values below are copied by value, so the copy is independent of
            // this instance for these fields.
            newInfo.SelectType = SelectType;
            newInfo.ScanBDRowIndex = ScanBDRowIndex;
            newInfo.ScanBDColIndex = ScanBDColIndex;
            newInfo.ModRowIndexInScanBD = ModRowIndexInScanBD;
            newInfo.ModColIndexInScanBD = ModColIndexInScanBD;
            newInfo.ModRect = ModRect;
            return newInfo;
        }
    }

    /// <summary>
    /// 每组模组选择的改变事件参数
    /// </summary>
    public class ModGroupSizeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Size is a struct, so the value held here cannot change after construction.
        /// </summary>
        readonly Size _moduleGroupSize;
        public Size ModuleGroupSize
        {
            get { return _moduleGroupSize; }
        }

        public ModGroupSizeChangedEventArgs(Size moduleGroupSize)
        {
            _moduleGroupSize = moduleGroupSize;
        }
    }

    /// <summary>
    /// 主要用于选中模组区域/只有模组高度和宽度减一，才是真实的区域（特别注意起始点的坐标不用减）
    /// </summary>
    public class AreaRectWrapper
    {
        /// <summary>
        /// 选中模组区域
        /// </summary>
        public Rectangle areaRect { get; set; }
    }
}

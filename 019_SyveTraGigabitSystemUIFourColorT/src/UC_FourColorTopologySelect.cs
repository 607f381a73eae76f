/*
 * Hosts an LED topology picker with three views: a zoomable grid of cabinets for simple and
 * standard screens, a data table of boards for complex screens, and a module pixel selector
 * layered over both. Assigning LedDisplayInfo or PhysicalDisplayInfo rebuilds the grid or the
 * table from the display data. Selections made in any of the three views are turned into
 * ScanBoardSelectedAreaInfo lists by GetAllSBSelectedAreaInfo and raised through
 * SelSBAreaInfoChangedEvent. Zoom comes from the side scroll bar and from Ctrl+wheel, which an
 * application-wide message filter routes here. Some private state of the grid control is read and
 * written by reflection to keep Ctrl multi-selection and the right-click menu consistent.
 * _curDisplayMode, the two mutually exclusive display sources and _fullScreenModuleMode are shared
 * state that decide which path each call takes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Nova.Control;
using SyveTra.GigabitSystem.Common;
using SyveTra.CorrectionProtocol;
using SyveTra.GigabitSystem.Log;


namespace SyveTra.GigabitSystem.UI.FourColorTopology
{
    public partial class UC_FourColorTopologySelect : UserControl,ISbSelected
    {
        #region 鼠标滚轮缩放

        // WM_MOUSEWHEEL
        private const int WmMouseWheel = 0x020A;

        /// <summary>
        /// 在 IMessageFilter 中接管滚轮并调整 LengthForOnePixel，
        /// 输入框等子控件拿到焦点时仍能缩放。
        /// </summary>
        private sealed class ZoomWheelMessageFilter : IMessageFilter
        {
            /// <summary>
            /// The owning control. The filter is registered for the whole application thread, so
            /// every wheel message on that thread passes through PreFilterMessage and is checked
            /// against this one control.
            /// </summary>
            private readonly UC_FourColorTopologySelect _owner;

            public ZoomWheelMessageFilter(UC_FourColorTopologySelect owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Returning true swallows the message, so no control receives it; returning false lets
            /// it continue normally. Only WM_MOUSEWHEEL is examined, and a disposed owner never
            /// claims a message.
            /// </summary>
            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                if (m.Msg != WmMouseWheel || _owner == null || _owner.IsDisposed)
                {
                    return false;
                }

                // The wheel delta is the signed high word of WParam. Masking to 16 bits and
                // casting to short turns 0xFF88 into -120, so one notch toward the user gives -120
                // and one notch away gives +120.
                int delta = (short)((long)m.WParam >> 16 & 0xFFFF);
                return _owner.TryAdjustZoomByWheel(delta);
            }
        }

        /// <summary>
        /// Created once by InstallZoomWheelFilter and removed when the control is disposed; null
        /// means no filter is installed.
        /// </summary>
        private ZoomWheelMessageFilter _zoomWheelFilter;

        #endregion

        #region 灯板右键上下文菜单

        /// <summary>
        /// 外部注入灯板右键菜单；为 null 时不显示菜单。
        /// </summary>
        private ContextMenuStrip _topologyContextMenu;

        /// <summary>
        /// 最近一次右键是否命中有效灯板格子（由 <see cref="TakeTopologyContextMenuPermission"/> 消费后复位）。
        /// </summary>
        private bool _topologyContextMenuAllowed;

        #endregion

        #region 成员变量

        // 网格组件内部鼠标操作类型：Ctrl 键选择网格
        private const int MouseOperateTypeCtrlKeySelectGrid = 2;
        // 网格组件内部鼠标操作类型：无；同时用作无效发送卡序号
        private const int MouseOperateTypeNone = 255;
        // 默认模组宽度
        private const int MODILEWIDTH = 16;
        // 默认模组高度
        private const int MODILEHEIGHT = 16;

        //灯板UI界面数据源
        private ILEDDisplayInfo _ledDisplayInfo = null;
        // storage cabinet list
        private List<ScanBoardRegionInfo> _scanBoardRegions = new List<ScanBoardRegionInfo>();
        /// <summary>
        /// Boards of every complex screen in a combined display, offset by each screen's origin and
        /// with indices shifted to one-based. After all screens are read it is replaced by a sorted
        /// copy. It is also handed out on a table double-click when no single complex display is
        /// set.
        /// </summary>
        private List<ScanBoardRegionInfo> _scanBoardRegionsForCombine = new List<ScanBoardRegionInfo>();//多个复杂屏情况下的箱体列表
        /// <summary>
        /// This field and _ledDisplayInfo are kept mutually exclusive: each property setter clears
        /// the other field when it is given a non-null value.
        /// </summary>
        private PhysicalDisplayInfo _physicalDisplayInfo = null;
        // current display mode
        private DisplayMode _curDisplayMode = DisplayMode.Cabinet;

        /// <summary>
        /// 硬件卡的类型
        /// </summary>
        private NSCardType _hwCardType = NSCardType.CARD_None;

        /// <summary>
        /// 箱体列表的数据源
        /// </summary>
        private BindingSource _dgvSource = new BindingSource();

        /// <summary>
        /// Column headers in the order sender, port, ID, connect, X, Y, width, height. Slot 2 is
        /// used only when the factory ID column is enabled. UpdateLanguage overwrites entries in
        /// place.
        /// </summary>
        private string[] _scannerBdListHeadNames = new string[] { "发送卡序号", "输出口序号", "箱体ID", "接收卡序号", "起始X", "起始Y", "宽度", "高度" };

        /// <summary>
        /// Stored by UpdateLanguage and only read there.
        /// </summary>
        private System.Collections.Hashtable _hsLangTable = null;

        /// <summary>
        /// 是否开启模组UI像素选择模式（如果为false，双击的时候就进入SB板组像素点选择模式了）
        /// </summary>
        private bool _isEableModPixelMode = true;
        /// <summary>
        /// Module width and height used when pixel mode opens on a double-click. SetModuleValue and
        /// EnterFullScreenModuleMode overwrite them.
        /// </summary>
        private int _moduleW = 16;
        private int _moduleH = 16;

        /// <summary>
        /// Starts at the same raw value the designer gives the pixel-select control.
        /// ExitModulePixelMode compares it with MutilCabinet and SBMaintenance to decide which view
        /// to show and whether to raise the selection event.
        /// </summary>
        protected ScreenOperationMode _screenOperationMode = (ScreenOperationMode)255;

        /// <summary>
        /// 全屏模组模式下，各箱体的外框（拓扑像素坐标）。
        /// </summary>
        private readonly List<Rectangle> _moduleModeCabinetFrames = new List<Rectangle>();

        /// <summary>
        /// 上传工厂读取硬件ID（为 true 时显示 ID 列）
        /// </summary>
        private bool _isUploadFactoryReadID = false;

        /// <summary>
        /// Private fields of RectangularGridLayout, looked up once by reflection. Either one is
        /// null if the grid type has no such field, and every method that uses them returns early
        /// in that case.
        /// </summary>
        private static readonly FieldInfo GridMouseOperateTypeField = GetNonPublicInstanceField(typeof(RectangularGridLayout), "_mouseOperateType");
        private static readonly FieldInfo GridIsCtrlKeyDownField = GetNonPublicInstanceField(typeof(RectangularGridLayout), "_isCtrlKeyDown");

        #endregion

        #region 构造函数

        /// <summary>
        /// AfterGridsPaint is hooked in code rather than in the designer. Removing the handler
        /// before adding it keeps exactly one subscription.
        /// </summary>
        public UC_FourColorTopologySelect()
        {
            InitializeComponent();
            rectangularGridLayout_scanBdLayout.AfterGridsPaint -= rectangularGridLayout_scanBdLayout_AfterGridsPaint;
            rectangularGridLayout_scanBdLayout.AfterGridsPaint += rectangularGridLayout_scanBdLayout_AfterGridsPaint;
        }

        #endregion

        #region 属性

        /// <summary>
        /// Background colours for combined simple and standard screens, indexed directly by sender
        /// index. There are nine entries, so ResolveSenderBackColor falls back to pink for sender
        /// index 9 and above.
        /// </summary>
        private readonly Color[] _colors =
        { 
            Color.FromArgb(255,208,206),Color.FromArgb(176,230,172),Color.FromArgb(239,151,155),Color.LightCyan,
            Color.FromArgb(192,192,155),Color.FromArgb(150,190,180),Color.LightSkyBlue,Color.FromArgb(200,149,150),
            Color.FromArgb(229,160,97),
        };

        /// <summary>
        /// 是否启用 Ctrl 键多选
        /// </summary>
        public bool IsCtrlUse
        {
            get { return rectangularGridLayout_scanBdLayout.IsCtrlUse; }
            set { rectangularGridLayout_scanBdLayout.IsCtrlUse = value; }
        }

        [Browsable(false)]
        public ILEDDisplayInfo LedDisplayInfo
        {
            get { return _ledDisplayInfo; }
            // A null value keeps the current display and rebuilds from it; a non-null value
            // replaces it and drops any combined display. When the same instance is assigned
            // again, the selected grid keys and table rows are captured so the rebuilt view
            // restores them. A different instance starts with no selection.
            set 
            {
                ILEDDisplayInfo ledinfo = this._ledDisplayInfo;
                bool isLedDisInfoEquals = value != null && ledinfo != null && value == ledinfo;
                if ( value != null)
                {
                    this._ledDisplayInfo = value;
                    _physicalDisplayInfo = null;
                }

                // Grid keys to reselect after the rebuild. The list stays empty unless the same
                // display is reassigned, so for a new display SetSelectedGridList clears the
                // selection.
                List<string> tamp = new List<string>();
                if (isLedDisInfoEquals)
                {
                    this.rectangularGridLayout_scanBdLayout.SelectedGrid.ForEach(s => tamp.Add(s.Key));
                }

                if (this._ledDisplayInfo != null)
                {
                    Point screenPosition = _ledDisplayInfo.GetScreenPosition();

                    bool isComplexScreen = false;

                    if (_ledDisplayInfo.Type == LEDDisplyType.Complex)
                    {
                        isComplexScreen = true;

                        ComplexLEDDisplayInfo complexLedInfo = (ComplexLEDDisplayInfo)_ledDisplayInfo;

                        // Row indices must be read before the binding source is cleared, because
                        // clearing it removes the rows that carry the selection.
                        List<int> selectedRowIndices = isLedDisInfoEquals
                            ? CollectSelectedRowIndices()
                            : new List<int>();

                        _dgvSource.Clear();
                        _scanBoardRegions.Clear();
                        var count = complexLedInfo.ScanBoardRegionInfoList.Count;
                        for (int i = 0; i < count; i++)
                        {
                            // Each board is cloned and its sender, port and connect indices are
                            // incremented, so the table shows one-based numbers without changing
                            // the display data. GetAllSBSelectedAreaInfo subtracts one again when
                            // it reads a row. Example: sender 0, port 1, connect 4 appears as 1,
                            // 2, 5.
                            ScanBoardRegionInfo sca = (ScanBoardRegionInfo)complexLedInfo.ScanBoardRegionInfoList[i].Clone();
                            sca.SenderIndex++;
                            sca.PortIndex++;
                            sca.ConnectIndex++;
                            _dgvSource.Add(sca);
                            _scanBoardRegions.Add(sca);
                        }
                        // ResetBindings refreshes the table after the bulk add. The selection is
                        // then cleared, and only the captured indices that still exist are
                        // reselected.
                        _dgvSource.ResetBindings(false);
                        dataGridView_scanBdInfo.ClearSelection();
                        RestoreDgvSelectedRows(selectedRowIndices);
                    }
                    else//添加灯板网格区域
                    {
                        isComplexScreen = false;
                        // The grid is cleared only in this branch. In the complex branch the grid
                        // keeps its old cells and is just hidden by TopologyTypeSelect.
                        rectangularGridLayout_scanBdLayout.ClearAllRectangularGrid();
                        if (_ledDisplayInfo.Type == LEDDisplyType.Simple)
                        {
                            // With subtractOrigin true, each cabinet is placed relative to the
                            // screen position: a screen at (100, 50) and a cabinet at (164, 50)
                            // give a cell at (64, 0). A null port gives keys of the form
                            // sender-port-connect, and every cell is pink.
                            FillSimpleCabinetGrids((SimpleLEDDisplayInfo)_ledDisplayInfo, screenPosition, true, null, false);
                        }
                        else if (_ledDisplayInfo.Type == LEDDisplyType.Standard)
                        {
                            FillStandardCabinetGrids((StandardLEDDisplayInfo)_ledDisplayInfo, screenPosition, true, null, false);
                        }
                        this.rectangularGridLayout_scanBdLayout.InvalidateDrawArea();
                        this.rectangularGridLayout_scanBdLayout.SetSelectedGridList(tamp);
                    }

                    // Switches which surface is visible (table or grid) and resets the display
                    // mode to Cabinet. The reflected Ctrl state is then cleared, so a rebuilt view
                    // never starts in Ctrl-select mode.
                    TopologyTypeSelect(isComplexScreen);
                    ResetGridCtrlSelectState();
                }
            }
        }

        /// <summary>
        /// 多屏组合屏子控件封装对象
        /// </summary>
        [Browsable(false)]
        public PhysicalDisplayInfo PhysicalDisplayInfo
        {
            get { return _physicalDisplayInfo; }
            // Unlike LedDisplayInfo, this setter always captures the current grid selection keys,
            // whether or not the same object is reassigned, and reapplies them after the rebuild.
            // A null value keeps the current combined display; if there is none, the single
            // display is rebuilt instead, when one is set.
            set
            {
                if (value != null)
                {
                    _physicalDisplayInfo = value;
                    _ledDisplayInfo = null;
                }

                List<string> previousSelectedKeys = new List<string>();
                if (this.rectangularGridLayout_scanBdLayout.SelectedGrid != null)
                {
                    this.rectangularGridLayout_scanBdLayout.SelectedGrid.ForEach(s => previousSelectedKeys.Add(s.Key));
                }

                bool isComplexScreen = false;

                if (_physicalDisplayInfo != null
                    && _physicalDisplayInfo.ScreenCombineInfo != null
                    && _physicalDisplayInfo.ScreenCombineInfo.LedScreenInfoList != null)
                {
                    // Both the grid and the table are cleared before the loop, because a combined
                    // display can mix complex screens (table rows) with simple or standard screens
                    // (grid cells).
                    rectangularGridLayout_scanBdLayout.ClearAllRectangularGrid();

                    _dgvSource.Clear();
                    _scanBoardRegionsForCombine.Clear();

                    for (int i = 0; i < _physicalDisplayInfo.ScreenCombineInfo.LedScreenInfoList.Count; i++)
                    {
                        OneScreenInfoOfSupperDisplay screen = _physicalDisplayInfo.ScreenCombineInfo.LedScreenInfoList[i];
                        // A screen is skipped without notice when its port name is empty or either
                        // dictionary has no usable entry for that port.
                        if (screen == null || string.IsNullOrEmpty(screen.CommPortName)
                            || _physicalDisplayInfo.CurConfigLedInfoIndexDic == null
                            || _physicalDisplayInfo.LedInfoDic == null
                            || _physicalDisplayInfo.CurConfigLedInfoIndexDic.ContainsKey(screen.CommPortName) == false
                            || _physicalDisplayInfo.LedInfoDic.ContainsKey(screen.CommPortName) == false
                            || _physicalDisplayInfo.CurConfigLedInfoIndexDic[screen.CommPortName] == null
                            || _physicalDisplayInfo.LedInfoDic[screen.CommPortName] == null)
                        {
                            continue;
                        }

                        // CurConfigLedInfoIndexDic lists, per port, screen indices in the same
                        // order as the display list in LedInfoDic. The position of this screen's
                        // index in that list selects its display. Example: indices [3, 5] with
                        // ScreenIndex 5 give position 1, the port's second display.
                        int index = screen.ScreenIndex;
                        int position = _physicalDisplayInfo.CurConfigLedInfoIndexDic[screen.CommPortName]
                            .FindIndex(a => a == index);
                        if (position < 0 || position >= _physicalDisplayInfo.LedInfoDic[screen.CommPortName].Count)
                        {
                            continue;
                        }

                        ILEDDisplayInfo ledInfoOfSingle = _physicalDisplayInfo.LedInfoDic[screen.CommPortName][position];
                        if (ledInfoOfSingle == null)
                        {
                            continue;
                        }

                        // The screen's origin in the combined topology. Grid cells are shifted by
                        // it, adding it rather than subtracting.
                        Point origin = new Point(screen.ScreenX, screen.ScreenY);
                        if (ledInfoOfSingle.Type == LEDDisplyType.Complex)
                        {
                            // If any screen is complex, the whole combined view switches to the
                            // table after the loop, which hides the grid cells built for the other
                            // screens.
                            isComplexScreen = true;
                            // Only collects the cabinets; the combined table is populated once
                            // after the loop.
                            AppendCombinedComplexCabinets(
                                (ComplexLEDDisplayInfo)ledInfoOfSingle,
                                screen,
                                false);
                        }
                        else
                        {
                            // Combined cells get keys prefixed with the port name and are coloured
                            // by sender index.
                            FillCombinedSimpleOrStandardGrids(
                                ledInfoOfSingle,
                                origin,
                                screen.CommPortName);
                            this.rectangularGridLayout_scanBdLayout.InvalidateDrawArea();
                        }
                    }

                    if (isComplexScreen)
                    {
                        // The final call with null inputs adds no boards. It only sorts the
                        // collected boards and loads them into the table.
                        AppendCombinedComplexCabinets(null, null, true);
                    }
                    this.rectangularGridLayout_scanBdLayout.SetSelectedGridList(previousSelectedKeys);
                    TopologyTypeSelect(isComplexScreen);
                    ResetGridCtrlSelectState();
                    return;
                }

                // Fallback when there is no usable combined display: the single display, if set,
                // is rebuilt in the same way as in the LedDisplayInfo setter.
                if ( _ledDisplayInfo == null)
                {
                    return;
                }
                Point screenPos = _ledDisplayInfo.GetScreenPosition();
                if (_ledDisplayInfo.Type == LEDDisplyType.Complex)
                {
                    isComplexScreen = true;

                    ComplexLEDDisplayInfo complexLedInfo = (ComplexLEDDisplayInfo)_ledDisplayInfo;

                    // This path reloads only the table rows. It leaves _scanBoardRegions as it was
                    // and ends with no row selected.
                    _dgvSource.Clear();//添加异型灯板列表
                    var count = complexLedInfo.ScanBoardRegionInfoList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        ScanBoardRegionInfo sca = (ScanBoardRegionInfo)complexLedInfo.ScanBoardRegionInfoList[i].Clone();
                        sca.SenderIndex++;
                        sca.PortIndex++;
                        sca.ConnectIndex++;
                        _dgvSource.Add(sca);
                    }
                    _dgvSource.ResetBindings(false);
                    dataGridView_scanBdInfo.ClearSelection();
                }
                else//添加灯板网格区域
                {
                    isComplexScreen = false;
                    rectangularGridLayout_scanBdLayout.ClearAllRectangularGrid();
                    if (_ledDisplayInfo.Type == LEDDisplyType.Simple)
                    {
                        FillSimpleCabinetGrids((SimpleLEDDisplayInfo)_ledDisplayInfo, screenPos, true, null, false);
                    }
                    else if (_ledDisplayInfo.Type == LEDDisplyType.Standard)
                    {
                        FillStandardCabinetGrids((StandardLEDDisplayInfo)_ledDisplayInfo, screenPos, true, null, false);
                    }
                    this.rectangularGridLayout_scanBdLayout.InvalidateDrawArea();
                    this.rectangularGridLayout_scanBdLayout.SetSelectedGridList(previousSelectedKeys);

                }
                TopologyTypeSelect(isComplexScreen);
                ResetGridCtrlSelectState();

            }
        }

        /// <summary>
        /// 当前显示模式
        /// </summary>
        public DisplayMode CurDisplayMode
        {
            get { return _curDisplayMode; }
        }

        /// <summary>
        /// 模组大小
        /// </summary>
        public Size ModuleSize
        {
            get { return this.uC_Module_pixelSelect.ModuleSize; }
            set { this.uC_Module_pixelSelect.ModuleSize = value; }
        }


        /// <summary>
        /// 硬件卡类型
        /// </summary>
        [Browsable(false)]
        public NSCardType HWCardType
        {
            get { return _hwCardType; }
            set
            {
                _hwCardType = value;
                // Columns exist only after InitFormControl, which runs on Load. Before that the
                // card type is just stored, and Load applies the hiding. Columns 0 and 1 are the
                // sender and port columns; they are hidden for CARD_G1 and shown for every other
                // card type.
                if (dataGridView_scanBdInfo.Columns.Count > 2)
                {
                    if (_hwCardType == NSCardType.CARD_G1)
                    {
                        dataGridView_scanBdInfo.Columns[0].Visible = false;
                        dataGridView_scanBdInfo.Columns[1].Visible = false;
                    }
                    else
                    {
                        dataGridView_scanBdInfo.Columns[0].Visible = true;
                        dataGridView_scanBdInfo.Columns[1].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the type has no such instance field.
        /// </summary>
        private static FieldInfo GetNonPublicInstanceField(Type type, string name)
        {
            return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        #endregion

        #region 编辑模式改变触发的事件

        /// <summary>
        /// 编辑模式改变触发的事件
        /// </summary>
        public event DisplayModeChangedEventHandler DisplayModeChangedEvent;
        private void OnDisplayModeChanged(object sender, DisplayModeChangedEventArgs e)
        {
            if (DisplayModeChangedEvent != null)
            {
                DisplayModeChangedEvent(sender, e);
            }
        }

        #endregion

        #region 箱体选择区域改变时触发的事件

        /// <summary>
        /// 箱体选择区域改变时触发的事件
        /// </summary>
        public event SelSBAreaInfoChangedEventHandler SelSBAreaInfoChangedEvent;
        /// <summary>
        /// Always raises the event with this control as sender, whatever sender was passed in.
        /// </summary>
        private void OnSelSBAreaInfoChangedEvent(object sender, SelSBAreaInfoChangedEventArgs args)
        {
            if (SelSBAreaInfoChangedEvent != null)
            {
                SelSBAreaInfoChangedEvent(this, args);
            }
        }

        /// <summary>
        /// 模组分组大小改变触发的事件
        /// </summary>
        public event ModGroupSizeChangedEventHandler ModGroupSizeChanged;
        /// <summary>
        /// Re-raises the pixel selector's group-size change, with the sender given by the single
        /// caller, which is this control.
        /// </summary>
        private void OnModuleGroupSizeChanged(object sender, ModGroupSizeChangedEventArgs e)
        {
            if (ModGroupSizeChanged != null)
            {
                ModGroupSizeChanged(sender, e);
            }
        }

        #endregion

        #region 网格鼠标事件转发与右键菜单

        /// <summary>
        /// Raised on every grid double-click with this control as sender, before pixel mode is
        /// considered.
        /// </summary>
        public event RectangularGridMouseEventHandler GridMouseDoubleClick;
        /// <summary>
        /// Raised on a table double-click with the board list that the CellDoubleClick handler
        /// builds.
        /// </summary>
        public event DataGridViewCellWithInfoEventHandler DataGridViewCellMouseDoubleClick;

        /// <summary>
        /// 消费一次右键拓扑菜单权限（单次有效）。
        /// </summary>
        public bool TakeTopologyContextMenuPermission()
        {
            // Reading the flag also resets it, so each right click can grant the menu at most
            // once. Later callers see false until another right click on a valid cabinet or table
            // row sets it again.
            bool ok = _topologyContextMenuAllowed;
            _topologyContextMenuAllowed = false;
            return ok;
        }

        /// <summary>
        /// 注入灯板右键菜单：绑定到网格与异型表，并追加 MouseUp/MouseDown 处理。
        /// </summary>
        public void SetTopologyContextMenu(ContextMenuStrip menu)
        {
            // Resetting the flag stops a permission left over from the previous menu from applying
            // to the new one.
            _topologyContextMenu = menu;
            _topologyContextMenuAllowed = false;

            // Each handler is removed before it is added, so calling this again, for example with
            // another menu, still leaves one subscription per handler.
            rectangularGridLayout_scanBdLayout.GridMouseDown -= rectangularGridLayout_scanBdLayout_GridMouseDownForContext;
            rectangularGridLayout_scanBdLayout.GridMouseDown += rectangularGridLayout_scanBdLayout_GridMouseDownForContext;
            rectangularGridLayout_scanBdLayout.GridMouseUp -= rectangularGridLayout_scanBdLayout_GridMouseUpForContext;
            rectangularGridLayout_scanBdLayout.GridMouseUp += rectangularGridLayout_scanBdLayout_GridMouseUpForContext;

            // 网格绘制由 bufferPanel_DrawZoon 承载，右键菜单优先绑定到该绘制面板。
            System.Windows.Forms.Control drawPanel = GetGridDrawPanel(rectangularGridLayout_scanBdLayout);
            if (drawPanel != null)
            {
                // The menu goes on exactly one of the draw panel or the grid control, never both,
                // so a single right click cannot open it from two places.
                drawPanel.ContextMenuStrip = menu;
                ((System.Windows.Forms.Control)rectangularGridLayout_scanBdLayout).ContextMenuStrip = null;
            }
            else
            {
                ((System.Windows.Forms.Control)rectangularGridLayout_scanBdLayout).ContextMenuStrip = menu;
            }

            if (dataGridView_scanBdInfo != null)
            {
                // The table gets the same menu. Its MouseUp handler selects the clicked row and
                // records whether the click landed on a row.
                dataGridView_scanBdInfo.ContextMenuStrip = menu;
                dataGridView_scanBdInfo.MouseUp -= dataGridView_scanBdInfo_MouseUpForContext;
                dataGridView_scanBdInfo.MouseUp += dataGridView_scanBdInfo_MouseUpForContext;
            }
        }

        private static System.Windows.Forms.Control GetGridDrawPanel(RectangularGridLayout grid)
        {
            if (grid == null)
            {
                return null;
            }
            try
            {
                // Reads the grid's private drawing panel by reflection. It returns null if the
                // field is missing or does not hold a Control; a reflection failure is logged and
                // also yields null.
                FieldInfo field = GetNonPublicInstanceField(typeof(RectangularGridLayout), "bufferPanel_DrawZoon");
                if (field != null)
                {
                    return field.GetValue(grid) as System.Windows.Forms.Control;
                }
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect GetGridDrawPanel: " + ex);
            }
            return null;
        }

        /// <summary>
        /// The order matters. For left clicks the Ctrl state is synced first. For right clicks the
        /// permission flag is refreshed, an unselected cabinet becomes the only selection, and only
        /// then is the menu shown. This handler and the Ctrl-fix handler hooked in Load can both
        /// run for the same mouse press.
        /// </summary>
        private void rectangularGridLayout_scanBdLayout_GridMouseDownForContext(object sender, RectangularGridMouseEventArgs e)
        {
            SyncGridCtrlStateFromModifiers(e);
            PrepareTopologyContextMenuForRightClick(e);
            ApplyRightClickSelectionIfOutsideCurrent(e);
            TryShowTopologyContextMenu(e);
        }

        /// <summary>
        /// Both the press and the release run the right-click steps. The Visible check in
        /// TryShowTopologyContextMenu stops a second Show while the menu is already open.
        /// </summary>
        private void rectangularGridLayout_scanBdLayout_GridMouseUpForContext(object sender, RectangularGridMouseEventArgs e)
        {
            SuppressCtrlSelectDoubleToggle(e);
            PrepareTopologyContextMenuForRightClick(e);
            ApplyRightClickSelectionIfOutsideCurrent(e);
            TryShowTopologyContextMenu(e);
        }

        private static bool IsValidTopologyGridHit(RectangularGridInfo grid)
        {
            // A hit counts only when the cell exists, is valid and has a non-empty key. A click on
            // empty space yields null or an invalid cell.
            return grid != null && grid.GridIsValid && !string.IsNullOrEmpty(grid.Key);
        }

        /// <summary>
        /// 每次右键事件都刷新：命中空白则禁止上下文菜单。
        /// </summary>
        private void PrepareTopologyContextMenuForRightClick(RectangularGridMouseEventArgs e)
        {
            // Left and middle clicks leave the flag as it is. Every right click overwrites it, so
            // a right click on blank space revokes a permission granted earlier.
            if (e == null || e.BaseMouseEventArgs == null || e.BaseMouseEventArgs.Button != MouseButtons.Right)
            {
                return;
            }
            _topologyContextMenuAllowed = IsValidTopologyGridHit(e.GridInfo);
        }

        /// <summary>
        /// 右键命中未选中的灯板时，先单选该灯板。
        /// </summary>
        private void ApplyRightClickSelectionIfOutsideCurrent(RectangularGridMouseEventArgs e)
        {
            if (e == null || e.BaseMouseEventArgs == null)
            {
                return;
            }
            if (e.BaseMouseEventArgs.Button != MouseButtons.Right)
            {
                return;
            }
            if (rectangularGridLayout_scanBdLayout == null)
            {
                return;
            }
            RectangularGridInfo hit = e.GridInfo;
            if (!IsValidTopologyGridHit(hit))
            {
                return;
            }
            // 命中当前选中 → 维持整体选中
            List<string> selected = rectangularGridLayout_scanBdLayout.SelectGridKeyList;
            // If the clicked cabinet is already selected, the multi-selection is kept, so the menu
            // applies to every selected cabinet. Otherwise the selection is replaced by this
            // single key.
            if (selected != null && selected.Contains(hit.Key))
            {
                return;
            }
            List<string> keys = new List<string>();
            keys.Add(hit.Key);
            rectangularGridLayout_scanBdLayout.SetSelectedGridList(keys);
        }

        /// <summary>
        /// 左键按下时，根据 Control.ModifierKeys 同步网格组件内部的 _isCtrlKeyDown / _mouseOperateType。
        /// </summary>
        private void SyncGridCtrlStateFromModifiers(RectangularGridMouseEventArgs e)
        {
            if (e == null || e.BaseMouseEventArgs == null || e.BaseMouseEventArgs.Button != MouseButtons.Left)
            {
                return;
            }
            if (rectangularGridLayout_scanBdLayout == null || GridMouseOperateTypeField == null || GridIsCtrlKeyDownField == null)
            {
                return;
            }
            try
            {
                // On every left press, the grid's private Ctrl flag is overwritten with the
                // current keyboard state taken from Control.ModifierKeys.
                bool ctrlDown = (System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control;
                GridIsCtrlKeyDownField.SetValue(rectangularGridLayout_scanBdLayout, ctrlDown);
                if (ctrlDown)
                {
                    // The literal 2 is the Ctrl-select value named by
                    // MouseOperateTypeCtrlKeySelectGrid. Enum.ToObject converts it to the grid's
                    // private enum type, which cannot be named here.
                    object ctrlEnum = Enum.ToObject(GridMouseOperateTypeField.FieldType, 2);
                    GridMouseOperateTypeField.SetValue(rectangularGridLayout_scanBdLayout, ctrlEnum);
                }
                else
                {
                    // Without Ctrl, the operation type is reset only if it is still Ctrl-select.
                    // Any other operation in progress is left alone.
                    object current = GridMouseOperateTypeField.GetValue(rectangularGridLayout_scanBdLayout);
                    if (current != null && Convert.ToInt32(current) == 2)
                    {
                        // 255 is the value named by MouseOperateTypeNone, converted to the private
                        // enum type.
                        object noneEnum = Enum.ToObject(GridMouseOperateTypeField.FieldType, MouseOperateTypeNone);
                        GridMouseOperateTypeField.SetValue(rectangularGridLayout_scanBdLayout, noneEnum);
                    }
                }
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect SyncGridCtrlStateFromModifiers: " + ex);
            }
        }

        /// <summary>
        /// 复位网格组件内部的 Ctrl 标志与鼠标操作类型。
        /// </summary>
        private void ResetGridCtrlSelectState()
        {
            // Called after every rebuild and mode switch, so the grid never carries a Ctrl-select
            // state over from a topology that has been replaced.
            if (rectangularGridLayout_scanBdLayout == null || GridMouseOperateTypeField == null || GridIsCtrlKeyDownField == null)
            {
                return;
            }
            try
            {
                GridIsCtrlKeyDownField.SetValue(rectangularGridLayout_scanBdLayout, false);
                object noneEnum = Enum.ToObject(GridMouseOperateTypeField.FieldType, MouseOperateTypeNone);
                GridMouseOperateTypeField.SetValue(rectangularGridLayout_scanBdLayout, noneEnum);
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect ResetGridCtrlSelectState: " + ex);
            }
        }

        /// <summary>
        /// 左键抬起时，若网格组件内部鼠标操作类型仍为 Ctrl 选择，则将其复位为无，避免已选网格被再次翻转。
        /// </summary>
        private void SuppressCtrlSelectDoubleToggle(RectangularGridMouseEventArgs e)
        {
            if (e == null || e.BaseMouseEventArgs == null || e.BaseMouseEventArgs.Button != MouseButtons.Left)
            {
                return;
            }
            if (rectangularGridLayout_scanBdLayout == null || GridMouseOperateTypeField == null)
            {
                return;
            }
            try
            {
                // Only a left release is handled, and only while the operation type is still
                // Ctrl-select; that value is changed to none and every other value is left alone.
                object current = GridMouseOperateTypeField.GetValue(rectangularGridLayout_scanBdLayout);
                if (current == null || Convert.ToInt32(current) != 2)
                {
                    return;
                }
                object noneEnum = Enum.ToObject(GridMouseOperateTypeField.FieldType, MouseOperateTypeNone);
                GridMouseOperateTypeField.SetValue(rectangularGridLayout_scanBdLayout, noneEnum);
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect SuppressCtrlSelectDoubleToggle: " + ex);
            }
        }

        private void dataGridView_scanBdInfo_MouseUpForContext(object sender, MouseEventArgs e)
        {
            // Only right-button releases on the table are handled, and only when a menu has been
            // injected.
            if (_topologyContextMenu == null || e == null || e.Button != MouseButtons.Right)
            {
                return;
            }

            bool allow = false;
            if (dataGridView_scanBdInfo != null)
            {
                // Selects the row under the pointer unless it is already part of the selection.
                // Returns false for headers, blank area or a row index out of range.
                allow = TrySelectDgvRowAtPoint(e.X, e.Y);
            }
            _topologyContextMenuAllowed = allow;
            if (!allow)
            {
                // 空白区：仅屏蔽上下文菜单
                return;
            }

            // The table also carries the menu as its ContextMenuStrip and may already have opened
            // it; this check avoids a second Show.
            if (_topologyContextMenu.Visible)
            {
                return;
            }

            _topologyContextMenu.Show(System.Windows.Forms.Control.MousePosition);
        }

        private void TryShowTopologyContextMenu(RectangularGridMouseEventArgs e)
        {
            if (_topologyContextMenu == null || e == null || e.BaseMouseEventArgs == null)
            {
                return;
            }
            if (e.BaseMouseEventArgs.Button != MouseButtons.Right)
            {
                return;
            }
            // The menu opens only when both the permission flag set during this click and the hit
            // itself are valid.
            if (!_topologyContextMenuAllowed || !IsValidTopologyGridHit(e.GridInfo))
            {
                return;
            }
            if (_topologyContextMenu.Visible)
            {
                return;
            }
            _topologyContextMenu.Show(System.Windows.Forms.Control.MousePosition);
        }

        #endregion

        #region 功能函数

        /// <summary>
        /// 设置屏体操作模式
        /// </summary>
        public void SetScreenOperationMode(ScreenOperationMode screenOperationMode)
        {
            // Stored for ExitModulePixelMode and forwarded so the pixel selector works in the same
            // mode.
            _screenOperationMode = screenOperationMode;
            this.uC_Module_pixelSelect.SetScreenOperationMode(screenOperationMode);
        }

        /// <summary>
        /// 模组界面设置
        /// </summary>
        public void ModuleUISetting(bool isEnable)
        {
            this.uC_Module_pixelSelect.ModuleUISetting(isEnable);
        }

        /// <summary>
        /// 设置模组宽高
        /// </summary>
        public void SetModuleValue(int w, int h)
        {
            _moduleW = w;
            _moduleH = h;
            this.uC_Module_pixelSelect.ModuleSize = new Size(w, h);
        }

        /// <summary>
        /// 全屏模组模式：同一灯板内多行多列网格分割截图区域（不拆分 ScanBoardRegionInfo）。
        /// </summary>
        public bool IsFullScreenModuleMode
        {
            get { return _fullScreenModuleMode; }
        }

        /// <summary>
        /// True from a successful EnterFullScreenModuleMode until ExitFullScreenModuleMode. While
        /// true, the paint hook draws cabinet outlines and the selection collectors return
        /// per-module rectangles instead of whole cabinets.
        /// </summary>
        private bool _fullScreenModuleMode = false;

        /// <summary>
        /// 进入全屏模组截图模式：整个屏上按 moduleW×moduleH 绘制网格；每格 Key=灯板Key+-M列-行，
        /// CustomObj 始终挂所属灯板的 ScanBDinfo。
        /// </summary>
        public bool EnterFullScreenModuleMode(int moduleW, int moduleH)
        {
            // Non-positive sizes are rejected before any state changes. Without a single display,
            // the combined variant is used. A single complex display is refused, because its
            // boards are shown in the table rather than the grid.
            if (moduleW <= 0 || moduleH <= 0)
            {
                return false;
            }
            if (_ledDisplayInfo == null)
            {
                return EnterFullScreenModuleModeForCombined(moduleW, moduleH);
            }
            if (_ledDisplayInfo.Type == LEDDisplyType.Complex)
            {
                return false;
            }

            // The flag is cleared first, so that if this attempt fails, the paint hook and the
            // selection code behave as in cabinet mode.
            _fullScreenModuleMode = false;

            // Pixel mode is left first, which raises the display-mode and selection events. The
            // grid selection is then cleared, so no cabinet key stays selected across the rebuild.
            ExitModulePixelMode();
            try
            {
                rectangularGridLayout_scanBdLayout.ClearAllSelectedInfo();
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect ClearAllSelectedInfo: " + ex);
            }

            _moduleW = moduleW;
            _moduleH = moduleH;
            this.uC_Module_pixelSelect.ModuleSize = new Size(moduleW, moduleH);

            // EnumerateCabinets does not clone the boards, unlike the fill methods, so each module
            // cell's CustomObj refers to the board object the display returns.
            Point screenP = _ledDisplayInfo.GetScreenPosition();
            List<ScanBoardRegionInfo> cabinets = EnumerateCabinets(_ledDisplayInfo);
            // With no valid cabinet, the normal topology is rebuilt and false is returned.
            if (cabinets.Count == 0)
            {
                RebuildCabinetTopology();
                return false;
            }

            rectangularGridLayout_scanBdLayout.ClearAllRectangularGrid();
            rectangularGridLayout_scanBdLayout.IsCanSelectMoreGrid = true;
            ((System.Windows.Forms.Control)rectangularGridLayout_scanBdLayout).Visible = true;
            this.uC_Module_pixelSelect.Visible = false;
            panel_scale.Visible = true;

            _moduleModeCabinetFrames.Clear();

            foreach (ScanBoardRegionInfo sb in cabinets)
            {
                if (sb == null || sb.SenderIndex == MouseOperateTypeNone)
                {
                    continue;
                }

                // Every cabinet must divide evenly into modules. One that does not aborts the
                // whole mode, and RebuildCabinetTopology discards the cells already added.
                // Example: a cabinet 100 pixels wide with 16-pixel modules leaves 100 % 16 = 4 and
                // fails.
                if (sb.Width % moduleW != 0 || sb.Height % moduleH != 0)
                {
                    _fullScreenModuleMode = false;
                    RebuildCabinetTopology();
                    return false;
                }

                // Example: a 64x32 cabinet at (164, 50) on a screen at (100, 50) with 16x16
                // modules gives 4 columns and 2 rows starting at (64, 0). For sender 0, port 1,
                // connect 2 the keys run from 0-1-2-M0-0 to 0-1-2-M3-1.
                int cols = sb.Width / moduleW;
                int rows = sb.Height / moduleH;
                int originX = sb.X - screenP.X;
                int originY = sb.Y - screenP.Y;

                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        string gridKey = GetGridKey(sb) + "-M" + c + "-" + r;
                        Rectangle region = new Rectangle(
                            originX + c * moduleW,
                            originY + r * moduleH,
                            moduleW,
                            moduleH);
                        AddModuleGrid(gridKey, region, sb, r, c);
                    }
                }

                // Each cabinet's outline is kept for the paint hook, in the same unscaled topology
                // coordinates as its cells.
                _moduleModeCabinetFrames.Add(new Rectangle(originX, originY, (int)sb.Width, (int)sb.Height));
            }

            return FinishEnterFullScreenModuleMode();
        }

        private bool EnterFullScreenModuleModeForCombined(int moduleW, int moduleH)
        {
            // Returns false before any state changes when the combined data is incomplete.
            if (_physicalDisplayInfo == null || _physicalDisplayInfo.ScreenCombineInfo == null
                || _physicalDisplayInfo.ScreenCombineInfo.LedScreenInfoList == null
                || _physicalDisplayInfo.LedInfoDic == null
                || _physicalDisplayInfo.CurConfigLedInfoIndexDic == null)
            {
                return false;
            }

            _fullScreenModuleMode = false;
            ExitModulePixelMode();
            try
            {
                rectangularGridLayout_scanBdLayout.ClearAllSelectedInfo();
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect ClearAllSelectedInfo: " + ex);
            }

            _moduleW = moduleW;
            _moduleH = moduleH;
            this.uC_Module_pixelSelect.ModuleSize = new Size(moduleW, moduleH);

            List<OneScreenInfoOfSupperDisplay> screens = _physicalDisplayInfo.ScreenCombineInfo.LedScreenInfoList;
            // Each entry holds the board, port name, screen X and screen Y. All cabinets are
            // gathered and checked first, so a complex screen or an uneven cabinet aborts before
            // any module cell is added.
            List<object[]> cabinetRefs = new List<object[]>();
            for (int i = 0; i < screens.Count; i++)
            {
                OneScreenInfoOfSupperDisplay screen = screens[i];
                if (screen == null || string.IsNullOrEmpty(screen.CommPortName))
                {
                    continue;
                }
                if (_physicalDisplayInfo.LedInfoDic.ContainsKey(screen.CommPortName) == false
                    || _physicalDisplayInfo.CurConfigLedInfoIndexDic.ContainsKey(screen.CommPortName) == false
                    || _physicalDisplayInfo.LedInfoDic[screen.CommPortName] == null
                    || _physicalDisplayInfo.CurConfigLedInfoIndexDic[screen.CommPortName] == null)
                {
                    continue;
                }

                int position = _physicalDisplayInfo.CurConfigLedInfoIndexDic[screen.CommPortName]
                    .FindIndex(a => a == screen.ScreenIndex);
                if (position < 0 || position >= _physicalDisplayInfo.LedInfoDic[screen.CommPortName].Count)
                {
                    continue;
                }

                ILEDDisplayInfo ledInfoOfSingle = _physicalDisplayInfo.LedInfoDic[screen.CommPortName][position];
                if (ledInfoOfSingle == null)
                {
                    continue;
                }
                // A single complex screen anywhere in the combination refuses the whole mode.
                if (ledInfoOfSingle.Type == LEDDisplyType.Complex)
                {
                    RebuildCabinetTopology();
                    return false;
                }

                List<ScanBoardRegionInfo> cabinets = EnumerateCabinets(ledInfoOfSingle);
                for (int j = 0; j < cabinets.Count; j++)
                {
                    ScanBoardRegionInfo sb = cabinets[j];
                    if (sb == null || sb.SenderIndex == MouseOperateTypeNone)
                    {
                        continue;
                    }
                    if (sb.Width % moduleW != 0 || sb.Height % moduleH != 0)
                    {
                        RebuildCabinetTopology();
                        return false;
                    }
                    cabinetRefs.Add(new object[] { sb, screen.CommPortName, screen.ScreenX, screen.ScreenY });
                }
            }

            if (cabinetRefs.Count == 0)
            {
                RebuildCabinetTopology();
                return false;
            }

            rectangularGridLayout_scanBdLayout.ClearAllRectangularGrid();
            rectangularGridLayout_scanBdLayout.IsCanSelectMoreGrid = true;
            ((System.Windows.Forms.Control)rectangularGridLayout_scanBdLayout).Visible = true;
            this.uC_Module_pixelSelect.Visible = false;
            panel_scale.Visible = true;
            // Forces the grid view and Cabinet mode before the cells are added.
            TopologyTypeSelect(false);

            _moduleModeCabinetFrames.Clear();
            for (int c = 0; c < cabinetRefs.Count; c++)
            {
                ScanBoardRegionInfo sb = (ScanBoardRegionInfo)cabinetRefs[c][0];
                string commPort = (string)cabinetRefs[c][1];
                int offsetX = Convert.ToInt32(cabinetRefs[c][2]);
                int offsetY = Convert.ToInt32(cabinetRefs[c][3]);
                int cols = sb.Width / moduleW;
                int rows = sb.Height / moduleH;
                // The screen origin is added here, as in FillCombinedSimpleOrStandardGrids, so
                // module cells sit exactly where the cabinet cells were. Keys carry the port
                // prefix, for example COM3-0-1-2-M1-0.
                int originX = sb.X + offsetX;
                int originY = sb.Y + offsetY;

                for (int r = 0; r < rows; r++)
                {
                    for (int col = 0; col < cols; col++)
                    {
                        string gridKey = GetGridKey(commPort, sb) + "-M" + col + "-" + r;
                        Rectangle region = new Rectangle(
                            originX + col * moduleW,
                            originY + r * moduleH,
                            moduleW,
                            moduleH);
                        AddModuleGrid(gridKey, region, sb, r, col);
                    }
                }
                _moduleModeCabinetFrames.Add(new Rectangle(originX, originY, (int)sb.Width, (int)sb.Height));
            }

            return FinishEnterFullScreenModuleMode();
        }

        /// <summary>
        /// Module cells are pink with a thin grey border and turn yellow when selected. The port
        /// name stored in the cell is the text before the first dash of the key, which for combined
        /// keys is the port prefix.
        /// </summary>
        private void AddModuleGrid(string key, Rectangle region, ScanBoardRegionInfo sb, int row, int col)
        {
            RectangularGridInfo grid = new RectangularGridInfo();
            grid.Key = key;
            grid.Region = region;
            ScanBDAreaInfo info = new ScanBDAreaInfo();
            info.ScanBDinfo = sb;
            info.RowIndex = row;
            info.ColumnIndex = col;
            info.CommPortName = ExtractCommPortFromGridKey(key);
            grid.CustomObj = info;

            RectangularGridStyle style = new RectangularGridStyle();
            style.BackColor = Color.Pink;
            style.BoardColor = Color.FromArgb(160, 160, 160);
            style.BoardWidth = 1;
            grid.Style = style;
            RectangularGridStyle selStyle = new RectangularGridStyle();
            selStyle.BackColor = Color.Yellow;
            selStyle.BoardColor = style.BoardColor;
            selStyle.BoardWidth = style.BoardWidth;
            grid.SelectStyle = selStyle;
            rectangularGridLayout_scanBdLayout.AddRectangularGrid(grid);
        }

        /// <summary>
        /// 全屏模组模式下绘制箱体灰色实线外框；不修改各格网格尺寸。
        /// </summary>
        private void rectangularGridLayout_scanBdLayout_AfterGridsPaint(object sender, PaintEventArgs e)
        {
            // Draws only in full-screen module mode and only when there are outlines to draw.
            if (!_fullScreenModuleMode || _moduleModeCabinetFrames == null || _moduleModeCabinetFrames.Count == 0
                || e == null || e.Graphics == null)
            {
                return;
            }

            // Outlines are stored unscaled and are mapped to the drawing surface by multiplying by
            // LengthForOnePixel and subtracting the grid's scroll positions. Example: frame X 64
            // at scale 0.6 with horizontal scroll 10 gives a left edge of 28.4.
            float scale = rectangularGridLayout_scanBdLayout.LengthForOnePixel;
            if (scale <= 0f)
            {
                return;
            }

            int scrollX = rectangularGridLayout_scanBdLayout.HScrollPos;
            int scrollY = rectangularGridLayout_scanBdLayout.VScrollPos;

            using (Pen brightGreenPen = new Pen(Color.FromArgb(130, 130, 130), 2.5f))
            {
                for (int i = 0; i < _moduleModeCabinetFrames.Count; i++)
                {
                    Rectangle frame = _moduleModeCabinetFrames[i];
                    if (frame.Width <= 0 || frame.Height <= 0)
                    {
                        continue;
                    }

                    float left = frame.X * scale - scrollX;
                    float top = frame.Y * scale - scrollY;
                    float width = frame.Width * scale;
                    float height = frame.Height * scale;
                    // The rectangle is offset by half a unit and shrunk by one unit. Math.Max
                    // keeps a very small frame at least one unit wide and high.
                    e.Graphics.DrawRectangle(
                        brightGreenPen,
                        left + 0.5f,
                        top + 0.5f,
                        Math.Max(1f, width - 1f),
                        Math.Max(1f, height - 1f));
                }
            }
        }

        /// <summary>
        /// The stored mode is Cabinet, so GetAllSBSelectedAreaInfo keeps reading the grid, where
        /// each selected cell becomes a module rectangle inside its cabinet. Listeners are
        /// nevertheless told Module.
        /// </summary>
        private bool FinishEnterFullScreenModuleMode()
        {
            _fullScreenModuleMode = true;
            _curDisplayMode = DisplayMode.Cabinet;
            this.rectangularGridLayout_scanBdLayout.InvalidateDrawArea();
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).BringToFront();
            ResetGridCtrlSelectState();
            OnDisplayModeChanged(this, new DisplayModeChangedEventArgs(DisplayMode.Module));
            return true;
        }

        public void ExitFullScreenModuleMode()
        {
            // Outlines are cleared before the rebuild so the paint hook draws nothing over the
            // restored cabinet grid.
            _fullScreenModuleMode = false;
            _moduleModeCabinetFrames.Clear();
            RebuildCabinetTopology();
            _curDisplayMode = DisplayMode.Cabinet;
            OnDisplayModeChanged(this, new DisplayModeChangedEventArgs(DisplayMode.Cabinet));
        }

        /// <summary>
        /// 清空当前界面上所有已选异型灯板与箱体网格选中，不重建拓扑（例如切换拼接复合屏）。
        /// </summary>
        public void ClearUiSelection()
        {
            // Each clear is guarded separately, so a failure in one still lets the other run.
            try
            {
                if (dataGridView_scanBdInfo != null)
                {
                    dataGridView_scanBdInfo.ClearSelection();
                }
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect ClearUiSelection ClearSelection: " + ex);
            }
            try
            {
                if (rectangularGridLayout_scanBdLayout != null)
                {
                    rectangularGridLayout_scanBdLayout.ClearAllSelectedInfo();
                }
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect ClearUiSelection ClearAllSelectedInfo: " + ex);
            }
        }

        private void RebuildCabinetTopology()
        {
            // Without a single display, reassigning the combined display to itself rebuilds it
            // through the PhysicalDisplayInfo setter.
            if (_ledDisplayInfo == null)
            {
                if (_physicalDisplayInfo != null)
                {
                    PhysicalDisplayInfo = _physicalDisplayInfo;
                    this.uC_Module_pixelSelect.Visible = false;
                }
                ResetGridCtrlSelectState();
                return;
            }
            try
            {
                // The selection is cleared before reassigning because the LedDisplayInfo setter
                // restores the previous selection when the same instance is set again; clearing
                // first leaves nothing to restore.
                rectangularGridLayout_scanBdLayout.ClearAllSelectedInfo();
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect ClearAllSelectedInfo: " + ex);
            }
            LedDisplayInfo = _ledDisplayInfo;
            try
            {
                rectangularGridLayout_scanBdLayout.ClearAllSelectedInfo();
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect ClearAllSelectedInfo: " + ex);
            }

            this.uC_Module_pixelSelect.Visible = false;
            // Complex displays return to the table view. All other types show the grid and the
            // zoom panel on top.
            if (_ledDisplayInfo.Type == LEDDisplyType.Complex)
            {
                TopologyTypeSelect(true);
                ResetGridCtrlSelectState();
                return;
            }

            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Visible = true;
            panel_scale.Visible = true;
            this.rectangularGridLayout_scanBdLayout.InvalidateDrawArea();
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).BringToFront();
            ResetGridCtrlSelectState();
        }

        /// <summary>
        /// Null entries and boards with sender index 255 are left out. Each layout type uses its
        /// own row and column count properties and its indexer takes [column, row]. Unknown types
        /// give an empty list.
        /// </summary>
        private static List<ScanBoardRegionInfo> EnumerateCabinets(ILEDDisplayInfo display)
        {
            List<ScanBoardRegionInfo> cabinets = new List<ScanBoardRegionInfo>();
            if (display == null)
            {
                return cabinets;
            }
            if (display.Type == LEDDisplyType.Simple)
            {
                SimpleLEDDisplayInfo simpleInfo = (SimpleLEDDisplayInfo)display;
                for (int row = 0; row < simpleInfo.ScanBdRows; row++)
                {
                    for (int col = 0; col < simpleInfo.ScanBdCols; col++)
                    {
                        AddCabinetIfValid(cabinets, simpleInfo[col, row]);
                    }
                }
                return cabinets;
            }
            if (display.Type == LEDDisplyType.Standard)
            {
                StandardLEDDisplayInfo standardInfo = (StandardLEDDisplayInfo)display;
                for (int row = 0; row < standardInfo.ScanBoardRows; row++)
                {
                    for (int col = 0; col < standardInfo.ScanBoardCols; col++)
                    {
                        AddCabinetIfValid(cabinets, standardInfo[col, row]);
                    }
                }
                return cabinets;
            }
            if (display.Type == LEDDisplyType.Complex)
            {
                CollectComplexCabinets((ComplexLEDDisplayInfo)display, cabinets);
            }
            return cabinets;
        }

        private static void AddCabinetIfValid(List<ScanBoardRegionInfo> list, ScanBoardRegionInfo sb)
        {
            if (sb == null || sb.SenderIndex == MouseOperateTypeNone)
            {
                return;
            }
            list.Add(sb);
        }

        private static void CollectComplexCabinets(ComplexLEDDisplayInfo complex, List<ScanBoardRegionInfo> list)
        {
            if (complex == null || complex.ScanBoardRegionInfoList == null)
            {
                return;
            }
            for (int i = 0; i < complex.ScanBoardRegionInfoList.Count; i++)
            {
                AddCabinetIfValid(list, complex.ScanBoardRegionInfoList[i]);
            }
        }

        private List<int> CollectSelectedRowIndices()
        {
            List<int> indices = new List<int>();
            // Row indices are stored instead of row objects because the rows are recreated when
            // the source is refilled.
            foreach (DataGridViewRow row in dataGridView_scanBdInfo.SelectedRows)
            {
                indices.Add(row.Index);
            }
            return indices;
        }

        private void RestoreDgvSelectedRows(List<int> selectedRowIndices)
        {
            if (selectedRowIndices == null)
            {
                return;
            }
            for (int i = 0; i < selectedRowIndices.Count; i++)
            {
                var index = selectedRowIndices[i];
                // Indices beyond the rebuilt row count are dropped.
                if (index >= 0 && index < dataGridView_scanBdInfo.Rows.Count)
                {
                    dataGridView_scanBdInfo.Rows[index].Selected = true;
                }
            }
        }

        private Color ResolveSenderBackColor(byte senderIndex)
        {
            try
            {
                // An index past the end throws, and the exception is caught and logged, giving
                // pink. Example: sender 2 gets the third colour; sender 9 or higher gets pink.
                return _colors[senderIndex];
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("UC_FourColorTopologySelect ResolveSenderBackColor: " + ex);
                return Color.Pink;
            }
        }

        /// <summary>
        /// Cabinet cells use the given background and turn yellow when selected. The CustomObj
        /// records the board, its row and column in the layout and the port name, and the selection
        /// collectors read these back.
        /// </summary>
        private void AddCabinetGrid(string key, Rectangle region, ScanBoardRegionInfo sbRegionInfo,
            int rowIndex, int columnIndex, string commPortName, Color backColor)
        {
            RectangularGridInfo grid = new RectangularGridInfo();
            grid.Key = key;
            grid.Region = region;
            ScanBDAreaInfo info = new ScanBDAreaInfo();
            info.ScanBDinfo = sbRegionInfo;
            info.RowIndex = rowIndex;
            info.ColumnIndex = columnIndex;
            info.CommPortName = commPortName;
            grid.CustomObj = info;
            RectangularGridStyle style = new RectangularGridStyle();
            style.BackColor = backColor;
            grid.Style = style;
            RectangularGridStyle selStyle = new RectangularGridStyle();
            selStyle.BackColor = Color.Yellow;
            grid.SelectStyle = selStyle;
            rectangularGridLayout_scanBdLayout.AddRectangularGrid(grid);
        }

        /// <summary>
        /// 把单屏(简单/标准型)灯板的箱体网格填进拓扑
        /// </summary>
        private void FillCombinedSimpleOrStandardGrids(ILEDDisplayInfo ledInfo, Point origin, string commPort)
        {
            if (ledInfo == null)
            {
                return;
            }
            if (ledInfo.Type == LEDDisplyType.Simple)
            {
                // Combined screens add the origin instead of subtracting it, and their cells are
                // coloured by sender.
                FillSimpleCabinetGrids((SimpleLEDDisplayInfo)ledInfo, origin, false, commPort, true);
            }
            else if (ledInfo.Type == LEDDisplyType.Standard)
            {
                FillStandardCabinetGrids((StandardLEDDisplayInfo)ledInfo, origin, false, commPort, true);
            }
        }

        /// <summary>
        /// 把简单型灯板(SimpleLEDDisplayInfo)的所有箱体网格填进拓扑
        /// </summary>
        private void FillSimpleCabinetGrids(SimpleLEDDisplayInfo simpleInfo, Point origin, bool subtractOrigin, string commPort, bool useSenderColor)
        {
            if (simpleInfo == null)
            {
                return;
            }
            for (int row = 0; row < simpleInfo.ScanBdRows; row++)
            {
                for (int col = 0; col < simpleInfo.ScanBdCols; col++)
                {
                    ScanBoardRegionInfo oriSbInfo = simpleInfo[col, row];
                    //跳过无效发送卡序号的扫描卡
                    if (oriSbInfo.SenderIndex == 255)
                    {
                        continue;
                    }
                    // Each cell gets its own clone, so later changes to a cell's board do not
                    // reach the display data.
                    ScanBoardRegionInfo sbRegionInfo = (ScanBoardRegionInfo)oriSbInfo.Clone();
                    string key = String.IsNullOrEmpty(commPort) ? GetGridKey(sbRegionInfo) : GetGridKey(commPort, sbRegionInfo);
                    // subtractOrigin chooses between a position relative to the single screen
                    // (board minus screen position) and a position in the combined topology (board
                    // plus screen origin). Example: board X 164 with origin X 100 gives 64 when
                    // subtracting and 264 when adding.
                    int x = subtractOrigin ? (sbRegionInfo.X - origin.X) : (sbRegionInfo.X + origin.X);
                    int y = subtractOrigin ? (sbRegionInfo.Y - origin.Y) : (sbRegionInfo.Y + origin.Y);
                    Color backColor = useSenderColor
                        ? ResolveSenderBackColor(sbRegionInfo.SenderIndex)
                        : Color.Pink;
                    AddCabinetGrid(key,
                        new Rectangle(x, y, sbRegionInfo.Width, sbRegionInfo.Height),
                        sbRegionInfo, row, col, commPort, backColor);
                }
            }
        }

        /// <summary>
        /// 把标准型灯板(StandardLEDDisplayInfo)的所有箱体网格填进拓扑
        /// </summary>
        private void FillStandardCabinetGrids(StandardLEDDisplayInfo standarInfo, Point origin, bool subtractOrigin, string commPort, bool useSenderColor)
        {
            if (standarInfo == null)
            {
                return;
            }
            for (int row = 0; row < standarInfo.ScanBoardRows; row++)
            {
                for (int col = 0; col < standarInfo.ScanBoardCols; col++)
                {
                    // Works like the simple layout, but reads the standard type's own row and
                    // column properties.
                    ScanBoardRegionInfo oriSbInfo = standarInfo[col, row];
                    if (oriSbInfo.SenderIndex == 255)
                    {
                        continue;
                    }
                    ScanBoardRegionInfo sbRegionInfo = (ScanBoardRegionInfo)oriSbInfo.Clone();
                    string key = String.IsNullOrEmpty(commPort) ? GetGridKey(sbRegionInfo) : GetGridKey(commPort, sbRegionInfo);
                    int x = subtractOrigin ? (sbRegionInfo.X - origin.X) : (sbRegionInfo.X + origin.X);
                    int y = subtractOrigin ? (sbRegionInfo.Y - origin.Y) : (sbRegionInfo.Y + origin.Y);
                    Color backColor = useSenderColor
                        ? ResolveSenderBackColor(sbRegionInfo.SenderIndex)
                        : Color.Pink;
                    AddCabinetGrid(key,
                        new Rectangle(x, y, sbRegionInfo.Width, sbRegionInfo.Height),
                        sbRegionInfo, row, col, commPort, backColor);
                }
            }
        }

        /// <summary>
        /// Called once per complex screen with isLastScreen false to collect boards, then once with
        /// isLastScreen true and null inputs to load the table. A null display or screen is ignored
        /// unless it comes with the final call.
        /// </summary>
        private void AppendCombinedComplexCabinets(ComplexLEDDisplayInfo complexInfo, OneScreenInfoOfSupperDisplay screen, bool isLastScreen)
        {
            if ((complexInfo == null || screen == null) && !isLastScreen)
            {
                return;
            }
            var complexCountOneLed = (complexInfo == null || screen == null) ? 0 : complexInfo.ScanBoardRegionInfoList.Count;
            for (int j = 0; j < complexCountOneLed; j++)
            {
                // Indices become one-based for display, as in the single complex view. The X and Y
                // sums are cast to ushort, so a sum above 65535 wraps around.
                ScanBoardRegionInfo sbRegion = (ScanBoardRegionInfo)complexInfo.ScanBoardRegionInfoList[j].Clone();
                sbRegion.SenderIndex++;
                sbRegion.PortIndex++;
                sbRegion.ConnectIndex++;
                // 复合屏内各灯板坐标叠加本屏在拓扑中的原点
                sbRegion.X = (ushort)(sbRegion.X + screen.ScreenX);
                sbRegion.Y = (ushort)(sbRegion.Y + screen.ScreenY);
                _scanBoardRegionsForCombine.Add(sbRegion);
            }

            // The table is filled once, after the whole screen list is processed, so
            // rows from all screens are sorted together.
            if (!isLastScreen)
            {
                return;
            }

            // Sorted by sender, then port, then connect, so boards from all screens are
            // interleaved by hardware order. Example: (2,1,1) from one screen and (1,3,1) from
            // another are listed as (1,3,1) and then (2,1,1).
            _scanBoardRegionsForCombine = _scanBoardRegionsForCombine.OrderBy(sca => sca.SenderIndex)
                .ThenBy(sca => sca.PortIndex).ThenBy(sca => sca.ConnectIndex).ToList();
            for (int i = 0; i < _scanBoardRegionsForCombine.Count; i++)
            {
                _dgvSource.Add(_scanBoardRegionsForCombine[i]);
            }
            _dgvSource.ResetBindings(false);
            dataGridView_scanBdInfo.ClearSelection();
        }

        /// <summary>
        /// Matches only on sender, port and connect indices. A board belongs to a display when the
        /// display has a valid board with the same three indices; positions are not compared.
        /// </summary>
        private static bool CabinetBelongsToDisplay(ILEDDisplayInfo ledInfo, ScanBoardRegionInfo sb)
        {
            if (ledInfo == null || sb == null)
            {
                return false;
            }
            List<ScanBoardRegionInfo> cabs = EnumerateCabinets(ledInfo);
            for (int i = 0; i < cabs.Count; i++)
            {
                ScanBoardRegionInfo c = cabs[i];
                if (c == null)
                {
                    continue;
                }
                if (c.SenderIndex == sb.SenderIndex && c.PortIndex == sb.PortIndex && c.ConnectIndex == sb.ConnectIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the text before the first dash, or null when the key is empty, has no dash or
        /// starts with one. Example: COM3-0-1-2 gives COM3.
        /// </summary>
        private static string ExtractCommPortFromGridKey(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                return null;
            }
            int idx = key.IndexOf('-');
            if (idx <= 0)
            {
                return null;
            }
            return key.Substring(0, idx);
        }

        /// <summary>
        /// 获取选中的所有自定义灯板区域信息（多屏组合，按屏分组）
        /// </summary>
        /// <param name="sbSelectedAreaInfoList"></param>
        /// <returns></returns>
        public Boolean GetAllSBSelectedAreaInfo(out Dictionary<LedScreenInfo, List<ScanBoardSelectedAreaInfo>> sbSelectedAreaInfoList)
        {
            // Returns false with a null map unless a combined display with both dictionaries is
            // set; the single display is not consulted here.
            sbSelectedAreaInfoList = null;

            if (_physicalDisplayInfo != null && _physicalDisplayInfo.ScreenCombineInfo != null &&
                _physicalDisplayInfo.ScreenCombineInfo.LedScreenInfoList != null &&
                _physicalDisplayInfo.CurConfigLedInfoIndexDic != null && _physicalDisplayInfo.LedInfoDic != null)
            {
                sbSelectedAreaInfoList = new Dictionary<LedScreenInfo, List<ScanBoardSelectedAreaInfo>>();

                foreach (var onceLedInfo in _physicalDisplayInfo.ScreenCombineInfo.LedScreenInfoList)
                {
                    if (onceLedInfo == null || string.IsNullOrEmpty(onceLedInfo.CommPortName))
                    {
                        continue;
                    }
                    if (!_physicalDisplayInfo.CurConfigLedInfoIndexDic.ContainsKey(onceLedInfo.CommPortName) ||
                        !_physicalDisplayInfo.LedInfoDic.ContainsKey(onceLedInfo.CommPortName) ||
                        _physicalDisplayInfo.CurConfigLedInfoIndexDic[onceLedInfo.CommPortName] == null ||
                        _physicalDisplayInfo.LedInfoDic[onceLedInfo.CommPortName] == null)
                    {
                        continue;
                    }
                    var index = onceLedInfo.ScreenIndex;
                    // Uses the same port-to-position lookup as the PhysicalDisplayInfo setter.
                    var pos = _physicalDisplayInfo.CurConfigLedInfoIndexDic[onceLedInfo.CommPortName]
                        .FindIndex(a => a == index);
                    if (pos < 0 || pos >= _physicalDisplayInfo.LedInfoDic[onceLedInfo.CommPortName].Count)
                    {
                        continue;
                    }

                    var ledInfo = _physicalDisplayInfo.LedInfoDic[onceLedInfo.CommPortName][pos];
                    if (ledInfo == null)
                    {
                        continue;
                    }

                    var screenPos = ledInfo.GetScreenPosition();
                    // A new key object is created for each screen. Entries are merged only if
                    // LedScreenInfo treats two such objects as equal.
                    LedScreenInfo jobScreenInfo = new LedScreenInfo
                    {
                        screen = onceLedInfo,
                        lEDDisplayInfo = ledInfo
                    };
                    List<ScanBoardSelectedAreaInfo> tmpList = new List<ScanBoardSelectedAreaInfo>();
                    var selectedGridList = this.rectangularGridLayout_scanBdLayout.SelectedGrid;

                    // In Cabinet mode, which includes full-screen module mode, the selection comes
                    // from the table for complex screens and from the grid cells for simple and
                    // standard ones. In any other mode the pixel selector's board and regions are
                    // used.
                    if (_curDisplayMode == DisplayMode.Cabinet)
                    {
                        if (ledInfo.Type == LEDDisplyType.Complex)
                        {
                            CollectCombinedComplexSelection(onceLedInfo, screenPos, tmpList);
                        }
                        else if (ledInfo.Type == LEDDisplyType.Standard || ledInfo.Type == LEDDisplyType.Simple)
                        {
                            CollectCombinedSimpleSelection(onceLedInfo, ledInfo, selectedGridList, tmpList);
                        }
                    }
                    else
                    {
                        List<System.Drawing.Rectangle> selectedRegions;
                        this.uC_Module_pixelSelect.GetSelectRegions(out selectedRegions);
                        ScanBoardRegionInfo sbInfo = this.uC_Module_pixelSelect.ScanBoardInfo;
                        // In pixel mode, only a screen whose display returns the selector's sender
                        // and port for index 0 receives the selection; every other screen is
                        // skipped.
                        if (ledInfo[0].SenderIndex != sbInfo.SenderIndex || ledInfo[0].PortIndex != sbInfo.PortIndex)
                        {
                            continue;
                        }

                        // The offset is the board position minus this display's screen position.
                        ScanBoardSelectedAreaInfo sba = new ScanBoardSelectedAreaInfo(sbInfo, selectedRegions,
                            new System.Drawing.Point(sbInfo.X - screenPos.X, sbInfo.Y - screenPos.Y));
                        sba.CommPortName = onceLedInfo.CommPortName;
                        tmpList.Add(sba);
                    }

                    // Screens with nothing selected are left out of the map.
                    if (tmpList == null || tmpList.Count == 0)
                    {
                        continue;
                    }
                    if (!sbSelectedAreaInfoList.ContainsKey(jobScreenInfo))
                        sbSelectedAreaInfoList.Add(jobScreenInfo, tmpList);
                    else
                        sbSelectedAreaInfoList[jobScreenInfo].AddRange(tmpList);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取选中的所有自定义灯板区域信息
        /// </summary>
        /// <param name="sbSelectedAreaInfoList"></param>
        /// <returns></returns>
        public Boolean GetAllSBSelectedAreaInfo(out List<ScanBoardSelectedAreaInfo> sbSelectedAreaInfoList)
        {
            // A combined display with at least one screen is answered by the per-screen overload
            // and flattened into one list. Otherwise the single display is used, and false means
            // neither source is set.
            sbSelectedAreaInfoList = null;
            // 多屏组合时，走按屏分组的分支后合并
            if (_physicalDisplayInfo != null && _physicalDisplayInfo.ScreenCombineInfo != null &&
                _physicalDisplayInfo.ScreenCombineInfo.ScreenCount > 0)
            {
                Dictionary<LedScreenInfo, List<ScanBoardSelectedAreaInfo>> mapByScreen;
                if (!this.GetAllSBSelectedAreaInfo(out mapByScreen) || mapByScreen == null)
                {
                    return false;
                }
                sbSelectedAreaInfoList = new List<ScanBoardSelectedAreaInfo>();
                foreach (KeyValuePair<LedScreenInfo, List<ScanBoardSelectedAreaInfo>> kv in mapByScreen)
                {
                    if (kv.Value == null || kv.Value.Count == 0)
                    {
                        continue;
                    }
                    sbSelectedAreaInfoList.AddRange(kv.Value);
                }
                return true;
            }
            if (this._ledDisplayInfo == null)
            {
                return false;
            }
            sbSelectedAreaInfoList = new List<ScanBoardSelectedAreaInfo>();
            var screenPostion = _ledDisplayInfo.GetScreenPosition();
            if (this._curDisplayMode == DisplayMode.Cabinet)
            {
                if (this._ledDisplayInfo.Type == LEDDisplyType.Complex)
                {
                    // Table rows hold one-based clones. A fresh clone is decremented back to
                    // zero-based, so callers get the hardware indices. Each row selects its whole
                    // board, offset relative to the screen position.
                    foreach (DataGridViewRow row in dataGridView_scanBdInfo.SelectedRows)
                    {
                        ScanBoardRegionInfo regionInfo = (ScanBoardRegionInfo)((ScanBoardRegionInfo)this._dgvSource[row.Index]).Clone();
                        regionInfo.SenderIndex--;
                        regionInfo.PortIndex--;
                        regionInfo.ConnectIndex--;
                        var tmpPos = new System.Drawing.Point(regionInfo.X - screenPostion.X, regionInfo.Y - screenPostion.Y);
                        List<Rectangle> selectRegions = new List<Rectangle>();
                        selectRegions.Add(new System.Drawing.Rectangle(0, 0, regionInfo.Width, regionInfo.Height));
                        ScanBoardSelectedAreaInfo sbSelectedAreaInfo = new ScanBoardSelectedAreaInfo(regionInfo, selectRegions, tmpPos);
                        sbSelectedAreaInfoList.Add(sbSelectedAreaInfo);
                    }

                }
                else if (this._ledDisplayInfo.Type == LEDDisplyType.Standard || _ledDisplayInfo.Type == LEDDisplyType.Simple)
                {
                    var selectedGridList = this.rectangularGridLayout_scanBdLayout.SelectedGrid;
                    CollectSingleSimpleSelection(screenPostion, selectedGridList, sbSelectedAreaInfoList);
                }
            }
            else
            {
                // In pixel mode exactly one entry is returned: the selector's board together with
                // its selected regions.
                List<Rectangle> selectedRegions;
                this.uC_Module_pixelSelect.GetSelectRegions(out selectedRegions);
                ScanBoardRegionInfo sbInfo = this.uC_Module_pixelSelect.ScanBoardInfo;
                ScanBoardSelectedAreaInfo sbSelectedAreaInfo = new ScanBoardSelectedAreaInfo(sbInfo, selectedRegions, new System.Drawing.Point(sbInfo.X - screenPostion.X, sbInfo.Y - screenPostion.Y));
                sbSelectedAreaInfoList.Add(sbSelectedAreaInfo);
            }
            return true;

        }

        /// <summary>
        /// 获取绘图区域的起始坐标和大小
        /// </summary>
        /// <param name="selectPoint"></param>
        /// <param name="selectSize"></param>
        /// <returns></returns>
        public Boolean GetAllSBSelectedAreaCoordinate(out System.Drawing.Point selectPoint, out System.Drawing.Size selectSize)
        {
            // Computes the bounding box of all selected rectangles in absolute board coordinates
            // (board position plus rectangle offset). Returns false only when no single display is
            // set. With nothing selected it returns true with an empty point and an empty size.
            selectPoint = new System.Drawing.Point();
            selectSize = new System.Drawing.Size();
            if (this._ledDisplayInfo == null)
            {
                return false;
            }
            List<ScanBoardSelectedAreaInfo> lst;
            this.GetAllSBSelectedAreaInfo(out lst);

            int selx = 0;
            int sely = 0;
            int minX = 0;
            int maxX = 0;
            int minXWidth = 0;
            int maxXWidth = 0;
            int minY = 0;
            int maxY = 0;
            int minYHeight = 0;
            int maxYHeight = 0;
            int width = 0;
            int height = 0;

            bool isFirst = true;

            System.Drawing.Point clipPoint = new Point();
            foreach (ScanBoardSelectedAreaInfo info in lst)
            {
                clipPoint.X = info.ScanBoardInfo.X;
                clipPoint.Y = info.ScanBoardInfo.Y;
                foreach (System.Drawing.Rectangle r in info.SelectedRectInSB)
                {
                    clipPoint.X = info.ScanBoardInfo.X + r.X;
                    clipPoint.Y = info.ScanBoardInfo.Y + r.Y;
                    System.Drawing.Size sizetemp = new Size(r.Width, r.Height);
                    // The first rectangle seeds the box. Each later rectangle grows the box
                    // horizontally and vertically, using only the current box and that rectangle.
                    if (isFirst)
                    {
                        selx = clipPoint.X;
                        sely = clipPoint.Y;  //获取灯板的起点
                        sizetemp.Width = r.Width;
                        sizetemp.Height = r.Height;
                        width = r.Width;          //获取灯板的宽度
                        height = r.Height;       //获取灯板的高度
                        isFirst = false;
                    }
                    else
                    {
                        // minXWidth and maxXWidth take the width of whichever of the box and the
                        // new rectangle starts further left or further right. When both start at
                        // the same X, the box's width is used for both.
                        minX = Math.Min(selx, clipPoint.X);
                        maxX = Math.Max(selx, clipPoint.X);
                        minXWidth = minX == selx ? width : sizetemp.Width;
                        maxXWidth = maxX == selx ? width : sizetemp.Width;

                        minY = Math.Min(sely, clipPoint.Y);
                        maxY = Math.Max(sely, clipPoint.Y);
                        minYHeight = minY == sely ? height : sizetemp.Height;
                        maxYHeight = maxY == sely ? height : sizetemp.Height;

                        //如果起始点X在同一条线上，取更宽的宽度
                        if (minX == maxX)
                        {
                            width = Math.Max(width, sizetemp.Width);
                        }
                        else if (minX + minXWidth <= maxX)
                        {
                            // Example: a box at X 0 with width 100 and a rectangle at X 100 with
                            // width 100 give minX 0, maxX 100 and minXWidth 100. Since 0 + 100 <=
                            // 100, width becomes 100 + 100 - 0 = 200.
                            width = maxX + maxXWidth - minX;
                        }
                        else if (minX + minXWidth > maxX && minX + minXWidth <= maxX + maxXWidth)
                        {
                            width = maxX + maxXWidth - minX;
                        }
                        else if (minX + minXWidth > maxX + maxXWidth)
                        {
                            // The left item reaches past the right item's end, so its width alone
                            // covers both.
                            width = minXWidth;
                        }

                        //如果起始点Y在同一条线上，取更高的高度
                        if (minY == maxY)
                        {
                            height = Math.Max(height, sizetemp.Height);
                        }
                        else if (minY + minYHeight <= maxY)
                        {
                            height = maxY + maxYHeight - minY;
                        }
                        else if (minY + minYHeight > maxY && minY + minYHeight <= maxY + maxYHeight)
                        {
                            height = maxY + maxYHeight - minY;
                        }
                        else if (minY + minYHeight > maxY + maxYHeight)
                        {
                            height = minYHeight;
                        }

                        // The box origin moves to the smaller start only after the new size is
                        // computed, because the size branches compare against the old origin.
                        selx = Math.Min(selx, clipPoint.X);
                        sely = Math.Min(sely, clipPoint.Y);

                    }
                }
            }
            selectPoint = new Point(selx, sely);
            selectSize = new Size(width, height);
            return true;
        }

        /// <summary>
        ///  使能模组左键多选UI操作
        /// </summary>
        /// <param name="enable"></param>
        public void EnableModPixelMode(bool enable)
        {
            // When false, double-clicks on the grid or table only raise their events and never
            // open the pixel selector.
            _isEableModPixelMode = enable;
        }

        public void EnablePixelMode(bool enable)
        {
            this.uC_Module_pixelSelect.EnablePixelMode(enable);
        }
        public void EnableMultMod(bool enable)
        {
            this.uC_Module_pixelSelect.EnableMultMod(enable);
        }

        public void EnableMultScanBd(bool enable)
        {
            // Applied to both surfaces, so grid cells and table rows follow the same single- or
            // multi-select rule.
            this.rectangularGridLayout_scanBdLayout.IsCanSelectMoreGrid = enable;
            this.dataGridView_scanBdInfo.MultiSelect = enable;
        }

        /// <summary>
        /// 设置缩放区域的提示信息文本
        /// </summary>
        public void SetScaleInfoText(string text)
        {
            // Empty text leaves the current label unchanged.
            if (label_scaleInfo != null && !string.IsNullOrEmpty(text))
            {
                label_scaleInfo.Text = text;
            }
        }

        /// <summary>
        /// 更新多语言
        /// </summary>
        public void UpdateLanguage(Hashtable hsLangTable)
        {
            _hsLangTable = hsLangTable;

            // The label key is tried in both casings, and the first match wins.
            String text = "";
            // 界面元素本身的文本 大小写无所谓，兼容性处理
            if (CustomTransform.GetLanguageString("label_scaleInfo", _hsLangTable, out text) ||
                CustomTransform.GetLanguageString("Label_scaleInfo", _hsLangTable, out text))
            {
                SetScaleInfoText(text);
            }

            // Language keys map to header slots as follows: keys 0 and 1 fill slots 0 and 1, keys
            // 2 to 6 fill slots 3 to 7, and key 7 fills slot 2, the ID header.
            if (CustomTransform.GetLanguageString("scannerBdListHeadNames0", _hsLangTable, out text))
                _scannerBdListHeadNames[0] = text;
            if (CustomTransform.GetLanguageString("scannerBdListHeadNames1", _hsLangTable, out text))
                _scannerBdListHeadNames[1] = text;
            if (CustomTransform.GetLanguageString("scannerBdListHeadNames2", _hsLangTable, out text))
                _scannerBdListHeadNames[3] = text;
            if (CustomTransform.GetLanguageString("scannerBdListHeadNames3", _hsLangTable, out text))
                _scannerBdListHeadNames[4] = text;
            if (CustomTransform.GetLanguageString("scannerBdListHeadNames4", _hsLangTable, out text))
                _scannerBdListHeadNames[5] = text;
            if (CustomTransform.GetLanguageString("scannerBdListHeadNames5", _hsLangTable, out text))
                _scannerBdListHeadNames[6] = text;
            if (CustomTransform.GetLanguageString("scannerBdListHeadNames6", _hsLangTable, out text))
                _scannerBdListHeadNames[7] = text;
            if (CustomTransform.GetLanguageString("scannerBdListHeadNames7", _hsLangTable, out text))
                _scannerBdListHeadNames[2] = text;

            // Headers are reapplied to the existing columns. If the table has no columns yet,
            // nothing changes here and InitFormControl reads the updated names on Load.
            ApplyScanBdInfoColumnHeaders();
        }


        /// <summary>
        /// 设置显示模式，并根据传入的模组数据进行显示
        /// </summary>
        /// <param name="screenSelType"></param>
        /// <param name="sbSelectedAreaInfoList"></param>
        public void SetDisplayMode(ScreenSelectType screenSelType, List<ScanBoardSelectedAreaInfo> sbSelectedAreaInfoList)
        {
            // Null or empty input changes nothing.
            if (sbSelectedAreaInfoList == null || sbSelectedAreaInfoList.Count == 0)
            {
                return;
            }
            ScanBoardRegionInfo sbInfo = sbSelectedAreaInfoList[0].ScanBoardInfo;
            List<string> cabinetKeyList = new List<string>();
            if (screenSelType == ScreenSelectType.Module)
            {
                // Module selection uses only the first entry and its first rectangle. The cabinet
                // key has no port prefix.
                cabinetKeyList.Add(GetGridKey(sbInfo));
                this.rectangularGridLayout_scanBdLayout.SetSelectedGridList(cabinetKeyList);

                System.Drawing.Rectangle selRect = sbSelectedAreaInfoList[0].SelectedRectInSB[0];
                EnterModulePixelMode(sbInfo, DisplayMode.Module, selRect);

                int actualModW = _moduleW;
                int actualModH = _moduleH;
                // The pixel selector's current module size wins when it differs from the 16x16
                // default; otherwise the stored _moduleW and _moduleH are used. Example: a
                // ModuleSize of 32x16 keeps 32x16, while a ModuleSize of 16x16 falls back to the
                // stored values.
                if (this.ModuleSize.Width != MODILEWIDTH || this.ModuleSize.Height != MODILEHEIGHT)
                {
                    actualModW = this.ModuleSize.Width;
                    actualModH = this.ModuleSize.Height;
                }
                this.uC_Module_pixelSelect.SetModuleValue(actualModW, actualModH);
            }
            else if (screenSelType == ScreenSelectType.Cabinet)
            {
                // Full-screen module mode is left first, because its cells use different keys from
                // the cabinet keys built below.
                if (_fullScreenModuleMode)
                {
                    ExitFullScreenModuleMode();
                }
                for (int i = 0; i < sbSelectedAreaInfoList.Count; ++i)
                {
                    cabinetKeyList.Add(GetGridKey(sbSelectedAreaInfoList[i].ScanBoardInfo));
                }
                this.rectangularGridLayout_scanBdLayout.SetSelectedGridList(cabinetKeyList);

                // ExitModulePixelMode runs after the selection is set, so the events it raises
                // carry the new cabinet selection.
                ExitModulePixelMode();
            }
        }

        /// <summary>
        /// 设置是否显示上传的硬件 ID 列
        /// </summary>
        public void SetFactoryReadID(bool isUploadFactoryReadID)
        {
            // Only stored here. Header lookups use it right away, but the ID column itself is
            // added or removed only when InitFormControl runs next.
            _isUploadFactoryReadID = isUploadFactoryReadID;
        }

        /// <summary>
        /// Returns eight headers including ID when the ID column is enabled, otherwise seven with
        /// slot 2 left out. The order matches the order in which InitFormControl adds columns.
        /// </summary>
        private string[] GetDisplayScanBdHeadNames()
        {
            if (_isUploadFactoryReadID)
            {
                return new string[]
                {
                    _scannerBdListHeadNames[0],
                    _scannerBdListHeadNames[1],
                    _scannerBdListHeadNames[2],
                    _scannerBdListHeadNames[3],
                    _scannerBdListHeadNames[4],
                    _scannerBdListHeadNames[5],
                    _scannerBdListHeadNames[6],
                    _scannerBdListHeadNames[7]
                };
            }
            return new string[]
            {
                _scannerBdListHeadNames[0],
                _scannerBdListHeadNames[1],
                _scannerBdListHeadNames[3],
                _scannerBdListHeadNames[4],
                _scannerBdListHeadNames[5],
                _scannerBdListHeadNames[6],
                _scannerBdListHeadNames[7]
            };
        }

        private void ApplyScanBdInfoColumnHeaders()
        {
            if (dataGridView_scanBdInfo == null || dataGridView_scanBdInfo.Columns.Count == 0)
            {
                return;
            }

            string[] headNames = GetDisplayScanBdHeadNames();
            // Headers are assigned by column position, so they line up only while the column set
            // still matches the current ID flag.
            int count = Math.Min(dataGridView_scanBdInfo.Columns.Count, headNames.Length);
            for (int i = 0; i < count; i++)
            {
                dataGridView_scanBdInfo.Columns[i].HeaderText = headNames[i];
            }
        }

        /// <summary>
        /// Rebuilds every column from scratch. orderInDisIndex walks the header array in step with
        /// the columns added, so the optional ID column shifts the later headers by one. Columns
        /// bind by property name to the board objects held in _dgvSource.
        /// </summary>
        private void InitFormControl()
        {
            if (this.dataGridView_scanBdInfo.Columns.Count > 0)
            {
                this.dataGridView_scanBdInfo.Columns.Clear();
            }


            string[] headNames = GetDisplayScanBdHeadNames();

            int orderInDisIndex = 0;

            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "SenderIndex";
            column.HeaderText = (string)headNames[orderInDisIndex];
            column.Name = "SenderIndex";
            column.ReadOnly = false;
            column.DisplayIndex = orderInDisIndex++;
            column.Width = 90;
            this.dataGridView_scanBdInfo.Columns.Add(column);

            DataGridViewTextBoxColumn column1 = new DataGridViewTextBoxColumn();
            column1.DataPropertyName = "PortIndex";
            column1.HeaderText = (string)headNames[orderInDisIndex];
            column1.Name = "PortIndex";
            column1.ReadOnly = false;
            column1.DisplayIndex = orderInDisIndex++;
            column1.Width = 90;
            this.dataGridView_scanBdInfo.Columns.Add(column1);

            // The optional ID column binds to MrvID and fills the remaining width.
            if (_isUploadFactoryReadID)
            {
                DataGridViewTextBoxColumn colID = new DataGridViewTextBoxColumn();
                colID.DataPropertyName = "MrvID";
                colID.HeaderText = (string)headNames[orderInDisIndex];
                colID.Name = "ID";
                colID.ReadOnly = false;
                colID.DisplayIndex = orderInDisIndex++;
                colID.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colID.Width = 90;
                this.dataGridView_scanBdInfo.Columns.Add(colID);
            }

            DataGridViewTextBoxColumn column3 = new DataGridViewTextBoxColumn();
            column3.DataPropertyName = "ConnectIndex";
            column3.HeaderText = (string)headNames[orderInDisIndex];
            column3.Name = "ConnectIndex";
            column3.ReadOnly = false;
            column3.DisplayIndex = orderInDisIndex++;
            column3.Width = 90;
            this.dataGridView_scanBdInfo.Columns.Add(column3);

            DataGridViewTextBoxColumn column4 = new DataGridViewTextBoxColumn();
            column4.DataPropertyName = "X";
            column4.HeaderText = (string)headNames[orderInDisIndex];
            column4.Name = "X";
            column4.ReadOnly = false;
            column4.DisplayIndex = orderInDisIndex++;
            column4.Width = 50;
            this.dataGridView_scanBdInfo.Columns.Add(column4);

            DataGridViewTextBoxColumn column5 = new DataGridViewTextBoxColumn();
            column5.DataPropertyName = "Y";
            column5.HeaderText = (string)headNames[orderInDisIndex];
            column5.Name = "Y";
            column5.Width = 50;
            column5.ReadOnly = false;
            column5.DisplayIndex = orderInDisIndex++;
            this.dataGridView_scanBdInfo.Columns.Add(column5);

            DataGridViewTextBoxColumn column6 = new DataGridViewTextBoxColumn();
            column6.DataPropertyName = "Width";
            column6.HeaderText = (string)headNames[orderInDisIndex];
            column6.Name = "Width";
            column6.ReadOnly = false;
            column6.DisplayIndex = orderInDisIndex++;
            column6.Width = 50;
            this.dataGridView_scanBdInfo.Columns.Add(column6);

            DataGridViewTextBoxColumn column7 = new DataGridViewTextBoxColumn();
            column7.DataPropertyName = "Height";
            column7.HeaderText = (string)headNames[orderInDisIndex];
            column7.Name = "Height";
            column7.ReadOnly = false;
            column7.DisplayIndex = orderInDisIndex;
            column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;//采用平均方式自动填充FIll
            column7.Width = 50;
            this.dataGridView_scanBdInfo.Columns.Add(column7);

            // AutoGenerateColumns is turned off before binding, so only the columns defined above
            // appear.
            this.dataGridView_scanBdInfo.AutoGenerateColumns = false;
            this.dataGridView_scanBdInfo.DataSource = this._dgvSource;

        }

        /// <summary>
        /// Every selected table row is tested against this screen, and rows whose board overlaps
        /// the screen rectangle are added. A board that overlaps several screens is added once for
        /// each of them.
        /// </summary>
        private void CollectCombinedComplexSelection(OneScreenInfoOfSupperDisplay screen, Point screenPosition, List<ScanBoardSelectedAreaInfo> tmpList)
        {
            Rectangle screenRect = new Rectangle(screen.ScreenX, screen.ScreenY, screen.ScreenWidth, screen.ScreenHeight);
            if (dataGridView_scanBdInfo == null || _dgvSource == null)
            {
                return;
            }
            // The selection is copied into a list before iterating.
            foreach (DataGridViewRow row in dataGridView_scanBdInfo.SelectedRows.Cast<DataGridViewRow>().ToList())
            {
                TryAddCombinedComplexRow(screen, screenPosition, screenRect, row, tmpList);
            }
        }

        private void TryAddCombinedComplexRow(OneScreenInfoOfSupperDisplay screen, Point screenPosition,
            Rectangle screenRect, DataGridViewRow row, List<ScanBoardSelectedAreaInfo> tmpList)
        {
            if (row == null || row.Index < 0 || row.Index >= _dgvSource.Count)
            {
                return;
            }
            if (_dgvSource[row.Index] == null)
            {
                return;
            }
            // The row holds a one-based clone whose position already includes the screen origin. A
            // new clone is decremented back to zero-based.
            ScanBoardRegionInfo regionInfo = (ScanBoardRegionInfo)((ScanBoardRegionInfo)_dgvSource[row.Index]).Clone();
            regionInfo.SenderIndex--;
            regionInfo.PortIndex--;
            regionInfo.ConnectIndex--;
            // The board position minus the display's own screen position is tested against the
            // screen rectangle, then the screen origin is removed so the offset is local to the
            // screen. Example: board X 180, display position 0, screen at X 100 with width 200:
            // the board overlaps, and the offset becomes 80.
            Point tmpPos = new Point(regionInfo.X - screenPosition.X, regionInfo.Y - screenPosition.Y);
            Rectangle sbRect = new Rectangle(tmpPos.X, tmpPos.Y, regionInfo.Width, regionInfo.Height);
            if (!screenRect.IntersectsWith(sbRect))
            {
                return;
            }
            tmpPos = new Point(tmpPos.X - screen.ScreenX, tmpPos.Y - screen.ScreenY);
            List<Rectangle> selectRegions = new List<Rectangle>();
            selectRegions.Add(new Rectangle(0, 0, regionInfo.Width, regionInfo.Height));
            ScanBoardSelectedAreaInfo info = new ScanBoardSelectedAreaInfo(regionInfo, selectRegions, tmpPos);
            info.CommPortName = screen.CommPortName;
            tmpList.Add(info);
        }

        private void CollectCombinedSimpleSelection(OneScreenInfoOfSupperDisplay screen, ILEDDisplayInfo ledInfo,
            List<RectangularGridInfo> selectedGridList, List<ScanBoardSelectedAreaInfo> tmpList)
        {
            if (selectedGridList == null)
            {
                return;
            }
            for (int i = 0; i < selectedGridList.Count; i++)
            {
                TryAddCombinedSimpleGrid(screen, ledInfo, selectedGridList[i], tmpList);
            }
        }

        private void TryAddCombinedSimpleGrid(OneScreenInfoOfSupperDisplay screen, ILEDDisplayInfo ledInfo,
            RectangularGridInfo gridInfo, List<ScanBoardSelectedAreaInfo> tmpList)
        {
            // Cells without a ScanBDAreaInfo, or without a board, are ignored.
            if (gridInfo == null || !(gridInfo.CustomObj is ScanBDAreaInfo))
            {
                return;
            }
            ScanBDAreaInfo scanBDAreaInfo = (ScanBDAreaInfo)gridInfo.CustomObj;
            ScanBoardRegionInfo regionInfo = scanBDAreaInfo.ScanBDinfo;
            if (regionInfo == null)
            {
                return;
            }
            // 只收集属于本屏（串口一致且箱体属于该屏）的网格
            if (!string.IsNullOrEmpty(scanBDAreaInfo.CommPortName)
                && !string.Equals(scanBDAreaInfo.CommPortName, screen.CommPortName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // A cell with no port name passes the port check for any screen. It is then kept only
            // if this display has a board with the same three indices.
            if (!CabinetBelongsToDisplay(ledInfo, regionInfo))
            {
                return;
            }
            // Unlike the single-screen path, the offset here is the raw board position and is not
            // relative to any screen.
            Point tmpPos = new Point(regionInfo.X, regionInfo.Y);
            List<Rectangle> selectRegions = new List<Rectangle>();
            // Example in full-screen module mode: board X 64, screen X 100, module column 2 with
            // width 16 give a cell at 64 + 100 + 32 = 196, so the local rectangle starts at 196 -
            // 64 - 100 = 32.
            if (_fullScreenModuleMode)
            {
                // 全屏模组：选区为该格在所属灯板内的局部坐标
                selectRegions.Add(new Rectangle(
                    gridInfo.Region.X - regionInfo.X - screen.ScreenX,
                    gridInfo.Region.Y - regionInfo.Y - screen.ScreenY,
                    gridInfo.Region.Width,
                    gridInfo.Region.Height));
            }
            else
            {
                selectRegions.Add(new Rectangle(0, 0, regionInfo.Width, regionInfo.Height));
            }
            ScanBoardSelectedAreaInfo item = new ScanBoardSelectedAreaInfo(regionInfo, selectRegions, tmpPos);
            // The cell's own port name is used if it has one; otherwise the screen's port name is
            // used.
            item.CommPortName = String.IsNullOrEmpty(scanBDAreaInfo.CommPortName) ? screen.CommPortName : scanBDAreaInfo.CommPortName;
            tmpList.Add(item);
        }

        private void CollectSingleSimpleSelection(Point screenPosition, List<RectangularGridInfo> selectedGridList,
            List<ScanBoardSelectedAreaInfo> sbSelectedAreaInfoList)
        {
            if (selectedGridList == null)
            {
                return;
            }
            foreach (RectangularGridInfo gridInfo in selectedGridList)
            {
                TryAddSingleSimpleGrid(screenPosition, gridInfo, sbSelectedAreaInfoList);
            }
        }

        private void TryAddSingleSimpleGrid(Point screenPosition, RectangularGridInfo gridInfo,
            List<ScanBoardSelectedAreaInfo> sbSelectedAreaInfoList)
        {
            if (gridInfo == null || !(gridInfo.CustomObj is ScanBDAreaInfo))
            {
                return;
            }
            ScanBDAreaInfo scanBDAreaInfo = (ScanBDAreaInfo)gridInfo.CustomObj;
            ScanBoardRegionInfo regionInfo = scanBDAreaInfo.ScanBDinfo;
            // The board position relative to the screen, which is also where the cabinet's cells
            // were placed.
            Point tmpPos = new Point(regionInfo.X - screenPosition.X, regionInfo.Y - screenPosition.Y);
            List<Rectangle> selectRegions = new List<Rectangle>();
            if (_fullScreenModuleMode)
            {
                // Subtracting the cabinet origin from the module cell gives the local rectangle.
                // Example: screen X 100, board X 164, column 3 of 16-wide modules: the cell is at
                // X 64 + 48 = 112, tmpPos is 64, and the local X is 48.
                selectRegions.Add(new Rectangle(
                    gridInfo.Region.X - tmpPos.X,
                    gridInfo.Region.Y - tmpPos.Y,
                    gridInfo.Region.Width,
                    gridInfo.Region.Height));
            }
            else
            {
                selectRegions.Add(new Rectangle(0, 0, regionInfo.Width, regionInfo.Height));
            }
            sbSelectedAreaInfoList.Add(new ScanBoardSelectedAreaInfo(regionInfo, selectRegions, tmpPos));
        }

        /// <summary>
        /// 按坐标命中异型灯板列表中的行，未选中时改为单选该行
        /// </summary>
        private bool TrySelectDgvRowAtPoint(int x, int y)
        {
            // Only hits on a cell or a row header count.
            DataGridView.HitTestInfo hit = dataGridView_scanBdInfo.HitTest(x, y);
            if (hit.Type != DataGridViewHitTestType.Cell && hit.Type != DataGridViewHitTestType.RowHeader)
            {
                return false;
            }
            int rowIndex = hit.RowIndex;
            if (rowIndex < 0 || rowIndex >= dataGridView_scanBdInfo.Rows.Count)
            {
                return false;
            }
            DataGridViewRow row = dataGridView_scanBdInfo.Rows[rowIndex];
            // A row already in the selection keeps the whole multi-selection; otherwise that row
            // becomes the only selected row.
            if (row != null && !row.Selected)
            {
                dataGridView_scanBdInfo.ClearSelection();
                row.Selected = true;
            }
            return true;
        }

        /// <summary>
        /// Keys have the form sender-port-connect, for example 0-1-3; the port overload adds the
        /// port name in front, for example COM3-0-1-3. SetSelectedGridList can find only cells
        /// whose keys were built in the same form.
        /// </summary>
        private string GetGridKey(ScanBoardRegionInfo scanBdInfo)
        {
            string key = scanBdInfo.SenderIndex.ToString()
                + "-" + scanBdInfo.PortIndex.ToString()
                + "-" + scanBdInfo.ConnectIndex.ToString();
            return key;
        }
        private string GetGridKey(string comport, ScanBoardRegionInfo scanBdInfo)
        {
            string key = comport
                + "-" + scanBdInfo.SenderIndex.ToString()
                + "-" + scanBdInfo.PortIndex.ToString()
                + "-" + scanBdInfo.ConnectIndex.ToString();
            return key;
        }

        /// <summary>
        /// 进入像素点选择模式
        /// </summary>
        /// <param name="scanBDInfo"></param>
        /// <param name="displayMode"></param>
        /// <param name="selRect"></param>
        private void EnterModulePixelMode(ScanBoardRegionInfo scanBDInfo, DisplayMode displayMode, System.Drawing.Rectangle selRect)
        {
            // Shows the pixel selector for one board at the board's full size. A non-empty selRect
            // preselects modules.
            this.uC_Module_pixelSelect.ScanBoardInfo = scanBDInfo;
            this.uC_Module_pixelSelect.BringToFront();
            // The mode is set to Module before the selection is read, so GetAllSBSelectedAreaInfo
            // takes the pixel-selector path and the event reports Module.
            _curDisplayMode = DisplayMode.Module;
            Size size = new Size(scanBDInfo.Width, scanBDInfo.Height);
            uC_Module_pixelSelect.SetDisplayMode(displayMode, size);

            if (!selRect.IsEmpty)
            {
                uC_Module_pixelSelect.SetModulesSelected(selRect);
            }

            OnDisplayModeChanged(this, new DisplayModeChangedEventArgs(DisplayMode.Module));

            List<ScanBoardSelectedAreaInfo> sbList;
            this.GetAllSBSelectedAreaInfo(out sbList);

            ScreenSelectType screenSelType = ScreenSelectType.Cabinet;
            if (_curDisplayMode == DisplayMode.Cabinet)
            {
                screenSelType = ScreenSelectType.Cabinet;
            }
            else if (_curDisplayMode == DisplayMode.Module)
            {
                screenSelType = ScreenSelectType.Module;
            }
            OnSelSBAreaInfoChangedEvent(this, new SelSBAreaInfoChangedEventArgs(screenSelType, sbList));

            // Hiding the zoom panel also makes TryAdjustZoomByWheel refuse Ctrl+wheel while the
            // pixel selector is shown.
            this.panel_scale.Visible = false;
            this.uC_Module_pixelSelect.Visible = true;
        }

        private void ExitModulePixelMode()
        {
            this.uC_Module_pixelSelect.Visible = false;
            _curDisplayMode = DisplayMode.Cabinet;
            // 多箱体模式下的异型屏显示数据列表，否则显示拓扑网格与缩放区
            if (_screenOperationMode == ScreenOperationMode.MutilCabinet
                && _ledDisplayInfo != null
                && _ledDisplayInfo.Type == LEDDisplyType.Complex)
            {
                this.dataGridView_scanBdInfo.Visible = true;
            }
            else
            {
                ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Visible = true;
                panel_scale.Visible = true;
            }

            // Always announces Cabinet, because the mode was just set to Cabinet.
            OnDisplayModeChanged(this, new DisplayModeChangedEventArgs(_curDisplayMode));

            List<ScanBoardSelectedAreaInfo> sbList = null;
            // Outside MutilCabinet the selection is not read, and the event carries a null list.
            // In SBMaintenance no selection event is raised at all.
            if (_screenOperationMode == ScreenOperationMode.MutilCabinet)
            {
                this.GetAllSBSelectedAreaInfo(out sbList);
            }

            ScreenSelectType screenSelType = ScreenSelectType.Cabinet;
            if (_curDisplayMode == DisplayMode.Cabinet)
            {
                screenSelType = ScreenSelectType.Cabinet;
            }
            else if (_curDisplayMode == DisplayMode.Module)
            {
                screenSelType = ScreenSelectType.Module;
            }

            if (_screenOperationMode != ScreenOperationMode.SBMaintenance)
            {
                OnSelSBAreaInfoChangedEvent(this, new SelSBAreaInfoChangedEventArgs(screenSelType, sbList));
            }
        }

        /// <summary>
        /// 按住 Ctrl 滚动滚轮时调整灯板图缩放。
        /// </summary>
        private bool TryAdjustZoomByWheel(int delta)
        {
            // Returns true only when the wheel was used for zoom, which lets the message filter
            // swallow it. This requires Ctrl to be held, the control to be visible with a handle,
            // the grid and zoom panel to be visible, and the pointer to be inside this control.
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) != Keys.Control)
            {
                return false;
            }

            if (!(this.Visible && this.IsHandleCreated) || rectangularGridLayout_scanBdLayout == null
                || !((System.Windows.Forms.Control)rectangularGridLayout_scanBdLayout).Visible)
            {
                return false;
            }

            VScrollBar scrollBar = vScrollBar_zoonScale;
            if (scrollBar == null)
            {
                return false;
            }

            // 缩放区隐藏时（异型灯板列表显示），不响应缩放
            if (panel_scale != null && !panel_scale.Visible)
            {
                return false;
            }

            // 指针必须在本控件屏幕矩形内
            if (!this.RectangleToScreen(this.ClientRectangle).Contains(Cursor.Position))
            {
                return false;
            }

            // A zero delta is claimed without changing the zoom.
            if (delta == 0)
            {
                return true;
            }

            // Each call moves the scroll bar one step, whatever the size of the delta, within 1 to
            // 15. Wheel up lowers the value and so the scale: 6 (0.6) becomes 5 (0.5). Wheel down
            // at 15 stays at 15.
            int clamped = scrollBar.Value;
            if (delta > 0)
            {
                if (clamped > scrollBar.Minimum)
                {
                    clamped--;
                }
            }
            else if (clamped < scrollBar.Maximum)
            {
                clamped++;
            }

            // Setting Value raises ValueChanged, which applies the new scale; the check skips a
            // change that would set the same value.
            if (clamped != scrollBar.Value)
            {
                scrollBar.Value = clamped;
            }

            return true;
        }

        private void ScrollBar_zoonScale_ValueChanged(object sender, EventArgs e)
        {
            ApplyZoomScaleFromScrollBar();
        }

        /// <summary>
        /// 把侧边 VScrollBar 的值同步为灯板拓扑的缩放 LengthForOnePixel。
        /// </summary>
        private void ApplyZoomScaleFromScrollBar()
        {
            if (vScrollBar_zoonScale == null || rectangularGridLayout_scanBdLayout == null)
            {
                return;
            }
            // Scroll values 1 to 15 map to 0.1 to 1.5 drawn units per topology pixel. The
            // designer's default of 6 gives 0.6, the same as the grid's initial LengthForOnePixel.
            float len = vScrollBar_zoonScale.Value / 10f;
            rectangularGridLayout_scanBdLayout.LengthForOnePixel = len;
            rectangularGridLayout_scanBdLayout.InvalidateDrawArea();
            if (label_zoonScale != null)
            {
                label_zoonScale.Text = len.ToString("f1");
            }
        }

        /// <summary>
        /// Complex screens show the table and hide the grid and the zoom panel; all other screens
        /// get the reverse. Both paths reset the mode to Cabinet and leave the pixel selector's
        /// visibility unchanged.
        /// </summary>
        private void TopologyTypeSelect(bool isComplexScreen)
        {
            if (isComplexScreen)
            {
                ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Visible = false;
                panel_scale.Visible = false;
                this.dataGridView_scanBdInfo.Visible = true;
                this.dataGridView_scanBdInfo.BringToFront();
            }
            else
            {
                ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Visible = true;
                ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).BringToFront();
                panel_scale.Visible = true;
                this.dataGridView_scanBdInfo.Visible = false;
            }
            _curDisplayMode = DisplayMode.Cabinet;
        }

        #endregion

        #region 事件
        private void UC_FourColorTopologySelect_Load(object sender, EventArgs e)
        {
            // Columns are built here, so code that touches columns before Load finds none.
            InitFormControl();

            if (_hwCardType == NSCardType.CARD_G1)//只有CARD_G1时dataGridView_scanBdInfo的前两列数据要隐藏
            {
                dataGridView_scanBdInfo.Columns[0].Visible = false;
                dataGridView_scanBdInfo.Columns[1].Visible = false;
            }

            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Parent = this;
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Dock = DockStyle.Fill;
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Visible = true;

            // All three views are docked to fill the control and stacked on each other; visibility
            // and BringToFront decide which one is seen.
            this.dataGridView_scanBdInfo.Parent = this;
            this.dataGridView_scanBdInfo.Dock = DockStyle.Fill;
            this.dataGridView_scanBdInfo.Visible = false;

            this.uC_Module_pixelSelect.Parent = this;
            this.uC_Module_pixelSelect.Dock = DockStyle.Fill;
            this.uC_Module_pixelSelect.Visible = false;

            // 启用滚轮缩放功能：控件自身 MouseWheel 与 IMessageFilter 两条路径
            this.MouseWheel += new MouseEventHandler(this.UC_FourColorTopologySelect_MouseWheel);
            // Applies the scroll bar's initial value to the grid, so the label and the scale agree
            // from the start.
            ApplyZoomScaleFromScrollBar();

            // Both the control's own MouseWheel event and the message filter lead to
            // TryAdjustZoomByWheel. The filter also catches wheel messages sent to a focused child
            // control.
            InstallZoomWheelFilter();

            // 同步网格组件内部的 Ctrl 标志与鼠标操作类型
            rectangularGridLayout_scanBdLayout.GridMouseDown -= rectangularGridLayout_scanBdLayout_GridMouseDownForCtrlFix;
            // These keep the grid's private Ctrl state in step even when no context menu has been
            // injected.
            rectangularGridLayout_scanBdLayout.GridMouseDown += rectangularGridLayout_scanBdLayout_GridMouseDownForCtrlFix;
            rectangularGridLayout_scanBdLayout.GridMouseUp -= rectangularGridLayout_scanBdLayout_GridMouseUpForCtrlFix;
            rectangularGridLayout_scanBdLayout.GridMouseUp += rectangularGridLayout_scanBdLayout_GridMouseUpForCtrlFix;
        }

        private void InstallZoomWheelFilter()
        {
            // Installed at most once per instance, even if Load runs again.
            if (_zoomWheelFilter != null)
            {
                return;
            }

            _zoomWheelFilter = new ZoomWheelMessageFilter(this);
            Application.AddMessageFilter(_zoomWheelFilter);
            this.Disposed += UC_FourColorTopologySelect_DisposedUninstallZoomFilter;
        }

        private void UC_FourColorTopologySelect_DisposedUninstallZoomFilter(object sender, EventArgs e)
        {
            // Unhooks itself and removes the application-wide filter, which would otherwise keep a
            // reference to this disposed control.
            this.Disposed -= UC_FourColorTopologySelect_DisposedUninstallZoomFilter;
            if (_zoomWheelFilter != null)
            {
                Application.RemoveMessageFilter(_zoomWheelFilter);
                _zoomWheelFilter = null;
            }
        }

        private void rectangularGridLayout_scanBdLayout_GridMouseDownForCtrlFix(object sender, RectangularGridMouseEventArgs e)
        {
            SyncGridCtrlStateFromModifiers(e);
        }

        private void rectangularGridLayout_scanBdLayout_GridMouseUpForCtrlFix(object sender, RectangularGridMouseEventArgs e)
        {
            SuppressCtrlSelectDoubleToggle(e);
        }

        /// <summary>
        /// Public so it can also be wired from outside; the result of the zoom attempt is ignored
        /// here.
        /// </summary>
        public void UC_FourColorTopologySelect_MouseWheel(object sender, MouseEventArgs e)
        {
            TryAdjustZoomByWheel(e.Delta);
        }

        private void rectangularGridLayout_scanBdLayout_GridMouseDoubleClick(object sender, RectangularGridMouseEventArgs e)
        {
            // External listeners are notified first, whether or not pixel mode follows.
            if (GridMouseDoubleClick != null)
            {
                GridMouseDoubleClick(this, e);
            }

            if (!_isEableModPixelMode)
            {
                return;
            }

            // Cells without a ScanBDAreaInfo are ignored. For any other cell, the stored module
            // size is pushed and pixel mode opens on that board with no module preselected.
            if (e.GridInfo == null)
                return;
            if (!(e.GridInfo.CustomObj is ScanBDAreaInfo))
                return;
            ScanBoardRegionInfo scanBDInfo = ((ScanBDAreaInfo)e.GridInfo.CustomObj).ScanBDinfo;
            this.uC_Module_pixelSelect.SetModuleValue(_moduleW, _moduleH);
            EnterModulePixelMode(scanBDInfo, DisplayMode.Module, new System.Drawing.Rectangle(0, 0, 0, 0));
        }

        private void dataGridView_scanBdInfo_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // 通知外部界面
            if (DataGridViewCellMouseDoubleClick != null)
            {
                // The board list passed out is rebuilt on each double-click. It holds one-based
                // clones of the single complex display's boards, and a board with no ID object
                // gets a new ScannerIDInfo built from MrvID and a new GUID. Without a single
                // complex display, the combined board list is passed instead.
                ComplexLEDDisplayInfo complexLedInfo = _ledDisplayInfo as ComplexLEDDisplayInfo;

                _scanBoardRegions.Clear();
                var count = complexLedInfo != null ? complexLedInfo.ScanBoardRegionInfoList.Count : 0;
                for (int i = 0; i < count; i++)
                {
                    ScanBoardRegionInfo sca = (ScanBoardRegionInfo)complexLedInfo.ScanBoardRegionInfoList[i].Clone();
                    sca.SenderIndex++;
                    sca.PortIndex++;
                    sca.ConnectIndex++;
                    if (sca.MrvIDObject == null)
                    {
                        sca.MrvIDObject = new ScannerIDInfo()
                        {
                            IsValid = true,
                            UserModeID = sca.MrvID,
                            ScannerGUID = Guid.NewGuid()
                        };
                    }
                    _scanBoardRegions.Add(sca);
                }

                DataGridViewCellMouseDoubleClick(sender, new DataGridViewCellWithInfoEventArgs(){
                    DataGridViewCellEventArgs = e,
                    ScanBoardRegions = complexLedInfo != null ? _scanBoardRegions : _scanBoardRegionsForCombine
                });
            }

            if (!_isEableModPixelMode)
            {
                return;
            }

            // A click on the row header (column index -1) does not open pixel mode. Otherwise
            // pixel mode opens on the first selected board, whose indices are zero-based.
            if (e.ColumnIndex >= 0)
            {
                List<ScanBoardSelectedAreaInfo> sbSelectedAreaInfoList;
                //获取所有的选中自定义灯板区域信息
                var success = this.GetAllSBSelectedAreaInfo(out sbSelectedAreaInfoList);
                if (false == success || sbSelectedAreaInfoList == null || sbSelectedAreaInfoList.Count == 0)
                {
                    return;
                }

                this.uC_Module_pixelSelect.SetModuleValue(_moduleW, _moduleH);
                EnterModulePixelMode(sbSelectedAreaInfoList[0].ScanBoardInfo, DisplayMode.Module, new System.Drawing.Rectangle(0, 0, 0, 0));
            }
        }

        private void uC_Module_pixelSelect_ExitEvent(object sender, EventArgs e)
        {
            ExitModulePixelMode();
        }

        private void uC_Module_pixelSelect_DisplayModeChangedEvent(object sender, DisplayModeChangedEventArgs e)
        {
            // The selector's own mode change is copied into _curDisplayMode and re-raised with
            // this control as sender.
            _curDisplayMode = e.CurDisplayMode;
            OnDisplayModeChanged(this, new DisplayModeChangedEventArgs(_curDisplayMode));
        }

        private void dataGridView_scanBdInfo_SelectionChanged(object sender, EventArgs e)
        {
            List<ScanBoardSelectedAreaInfo> sbSelectedAreaInfoList;
            // A failed or empty read still raises the event, with an empty list. This event uses
            // the constructor without a selection type.
            if (!GetAllSBSelectedAreaInfo(out sbSelectedAreaInfoList) || sbSelectedAreaInfoList == null)
            {
                sbSelectedAreaInfoList = new List<ScanBoardSelectedAreaInfo>();
            }

            OnSelSBAreaInfoChangedEvent(this, new SelSBAreaInfoChangedEventArgs(sbSelectedAreaInfoList));
        }

        private void rectangularGridLayout_scanBdLayout_GridSelectionChanged(object sender, EventArgs e)
        {
            List<ScanBoardSelectedAreaInfo> tmpList;
            // 未选中任何箱体时（比如点空白处清空选中）也通知外部，传空列表
            if (!this.GetAllSBSelectedAreaInfo(out tmpList) || tmpList == null)
            {
                tmpList = new List<ScanBoardSelectedAreaInfo>();
            }

            ScreenSelectType screenSelType = ScreenSelectType.Cabinet;
            if (_curDisplayMode == DisplayMode.Cabinet)
            {
                screenSelType = ScreenSelectType.Cabinet;
            }
            else if (_curDisplayMode == DisplayMode.Module)
            {
                screenSelType = ScreenSelectType.Module;
            }

            OnSelSBAreaInfoChangedEvent(this, new SelSBAreaInfoChangedEventArgs(screenSelType, tmpList));
        }

        private void uC_Module_pixelSelect_SelectedRegionsChangedEvent(object sender, SelectedRegionsChangedEventArgs args)
        {
            List<ScanBoardSelectedAreaInfo> sbSelectedAreaInfoList;
            // The result is passed on as it is, so the list may be null when no display is set.
            this.GetAllSBSelectedAreaInfo(out sbSelectedAreaInfoList);

            ScreenSelectType screenSelType = ScreenSelectType.Cabinet;
            if (_curDisplayMode == DisplayMode.Cabinet)
            {
                screenSelType = ScreenSelectType.Cabinet;
            }
            else if (_curDisplayMode == DisplayMode.Module)
            {
                screenSelType = ScreenSelectType.Module;
            }

            OnSelSBAreaInfoChangedEvent(this, new SelSBAreaInfoChangedEventArgs(screenSelType, sbSelectedAreaInfoList));
        }

        private void uC_Module_pixelSelect_ModGroupSizeChanged(object sender, ModGroupSizeChangedEventArgs e)
        {
            OnModuleGroupSizeChanged(this, e);
        }


        private void UC_FourColorTopologySelect_VisibleChanged(object sender, EventArgs e)
        {
            // Reapplies the table or grid view for the single display whenever visibility changes;
            // combined displays are left as they are. This also resets the display mode to
            // Cabinet.
            if (_ledDisplayInfo != null)
            {
                if (_ledDisplayInfo.Type == LEDDisplyType.Complex)
                {
                    TopologyTypeSelect(true);
                }
                else
                {
                    TopologyTypeSelect(false);
                }
            }
        }
        #endregion
    }
}

/*
 * Extension helpers for WPF code. They search the visual tree downward (GetVisualChild,
 * GetVisualChilds) and upward (GetParent), and query Grid, Panel and ItemsControl children. They
 * read the cursor through the Win32 GetCursorPos call and map it into element or window
 * coordinates. They also force DataGrid row and cell containers into existence by scrolling, fill
 * lists with new items, and marshal work to a dispatcher. GetCell builds on GetRow and
 * GetVisualChild, and IsCursorOutOfWindow builds on GetParent and GetCursorPos. The methods that
 * touch elements or the visual tree must run on the thread that owns those elements.
 */
using Common.Log;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Point = System.Windows.Point;

namespace Commom.Helper
{
    public static class ExtensionsHelper
    {
        /// <summary>
        /// Fills the struct with the cursor position in physical screen pixels, not WPF
        /// device-independent units.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetCursorPos", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool GetCursorPos(out POINTt pt);

        /// <summary>
        /// Mirrors the Win32 POINT layout, so the two 32-bit fields must stay in this order, X then
        /// Y.
        /// </summary>
        private struct POINTt
        {
            public POINTt(int x, int y)
            {
                X = x;
                Y = y;
            }
            public int X;
            public int Y;
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first match or null. Only children that
        /// are not a T are descended into. If a child is a T but fails the predicate, its subtree
        /// is skipped, so a matching T nested inside a non-matching T is never found.
        /// </summary>
        public static T GetVisualChild<T>(this DependencyObject parent, Func<T, bool> predicate) where T : DependencyObject
        {
            int visualCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < visualCount; i++)
            {
                var reChild = VisualTreeHelper.GetChild(parent, i);
                T child = reChild as T;
                if (child == null)
                {
                    //因为此处递归所以前方添加return 就只会获取到最顶级的子节点
                    child = GetVisualChild<T>(reChild, predicate);
                    // A null result from the subtree means the loop moves on to the next sibling
                    // instead of stopping.
                    if (child != null) return child;
                }
                else
                {
                    if (predicate(child))
                        return child;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取属于某类型的子元素集合
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="parent">父元素</param>
        /// <returns>属于T类型的所有子元素</returns>
        public static List<T> GetVisualChilds<T>(this DependencyObject parent) where T : DependencyObject
        {
            // The parent itself is included when it is a T, and the results follow pre-order. If
            // the walk throws, the error is logged and the elements collected so far are returned.
            List<T> childs = new List<T>();
            parent.GetVisualChilds(ref childs);
            return childs;
        }

        /// <summary>
        /// 获取某类项指定的项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="grid"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static T FindElementByGridXY<T>(this Grid grid, int x, int y) where T : UIElement
        {
            // Here x is the column and y is the row. Children with no Grid.Column or Grid.Row set
            // report 0, so (0,0) can match any unplaced child. The first matching child is
            // returned, and callers must make sure it is a T, because the cast is not guarded.
            try
            {
                foreach (UIElement child in grid.Children)
                {
                    int col = Grid.GetColumn(child);
                    int row = Grid.GetRow(child);
                    if (col == x && row == y)
                    {
                        return (T)child;
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                // Enumerating Children while the collection is being changed raises this
                // exception, and the method then falls through to return null.
                LogHelper.WriteLog("ExtensionsHelper.FindElementByGridXY",ex);
            }

            return null;
        }

        /// <summary>
        /// 获取鼠标位置（相对于桌面）
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static Point GetMousePosition(this Visual element)
        {
            POINTt p;
            GetCursorPos(out p);

            var absolute = new Point(p.X, p.Y);

            // PointFromScreen converts screen pixels into this element's own coordinate space,
            // taking DPI and transforms into account. It requires the element to be connected to a
            // presentation source.
            return element.PointFromScreen(absolute);
        }

        /// <summary>
        /// 通过指定条件获取类型的子项
        /// </summary>
        /// <typeparam name="T">元素类型.</typeparam>
        /// <param name="panel">The panel.</param>
        /// <param name="predicate">元素获取的条件.</param>
        /// <returns></returns>
        public static IEnumerable<T> GetElements<T>(
               this Panel panel,
               Predicate<T> predicate) where T : UIElement
        {
            // Deferred with yield, so nothing is read until the result is enumerated. Only direct
            // children are examined, not deeper descendants.
            foreach (var child in panel.Children)
            {
                var element = child as T;
                if (element != null && predicate(element))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// 通过指定条件获取类型的子项
        /// </summary>
        /// <typeparam name="T">元素类型.</typeparam>
        /// <param name="control">The control.</param>
        /// <param name="predicate">元素获取的条件.</param>
        /// <returns></returns>
        public static IEnumerable<T> GetElements<T>(
            this ItemsControl control,
            Predicate<T> predicate) where T : UIElement
        {
            // Items holds the item objects themselves, so only items that are T elements are
            // yielded. Generated containers for plain data items are never returned.
            foreach (var child in control.Items)
            {
                if (child is T element && predicate(element))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// 通过指定条件获取类型的子项
        /// </summary>
        /// <typeparam name="T">元素类型</typeparam>
        /// <param name="panel">The panel.</param>
        /// <returns></returns>
        public static IEnumerable<T> GetElements<T>(this Panel panel) where T : UIElement
        {
            foreach (var child in panel.Children)
            {
                var element = child as T;
                if (element != null)
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// 通过指定条件获取类型的子项
        /// </summary>
        /// <typeparam name="T">元素类型</typeparam>
        /// <param name="control">The control.</param>
        /// <returns></returns>
        public static IEnumerable<T> GetElements<T>(this ItemsControl control) where T : UIElement
        {
            foreach (var child in control.Items)
            {
                var element = child as T;
                if (element != null)
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// 相对当前范围, 点是否在类型的内部
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="gap">The gap.</param>
        /// <returns></returns>
        public static bool IsPointInRectRelative(this Point point, double width, double height, double gap = 1)
        {
            // The left and top bounds are exclusive and the right and bottom bounds inclusive.
            // With width 100 and gap 1: X=1 is outside, X=1.5 is inside, X=99 is inside, and
            // X=99.5 is outside.
            return point.X > gap && point.X <= width - gap && point.Y > gap && point.Y <= height - gap;
        }


        /// <summary>
        /// 重复增加数据
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="tSrc">数据源.</param>
        /// <param name="count">增加数量.</param>
        /// <param name="initializer">初始化赋值.</param>
        public static void RepeatAddRange<T>(this List<T> tSrc, uint count, Action<T> initializer) where T : new()
        {
            // A count of 0 adds nothing. Each new T is passed to the optional initializer before
            // it is appended, so the list only ever receives initialized items.
            for (int i = 0; i < count; i++)
            {
                T t = new T();
                initializer?.Invoke(t);
                tSrc.Add(t);
            }
        }

        /// <summary>
        /// 获取指定行列的单元格. 因为虚拟化速度较快
        /// <para>请注意同步 主要是UI线程调用</para>
        /// </summary>
        /// <param name="dataGrid">数据表格.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns></returns>
        public static DataGridCell GetCell(this DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            // GetRow may scroll the grid so the row container gets generated, which means calling
            // this can move the visible scroll position.
            DataGridRow row = dataGrid.GetRow(rowIndex);
            if (row != null)
            {
                // The predicate accepts anything, so this takes the first DataGridCellsPresenter
                // in the row's visual tree. The row's template must already be applied for the
                // presenter to exist.
                DataGridCellsPresenter presenter = row.GetVisualChild<DataGridCellsPresenter>(
                    x => x != null
                );
                DataGridCell cell =
                    (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                // With column virtualization, a column that is scrolled out of view has no cell
                // container. Scrolling that column into view realizes the container so the second
                // lookup can succeed. columnIndex must be a valid index into Columns.
                if (cell == null)
                {
                    dataGrid.ScrollIntoView(row.Item, dataGrid.Columns[columnIndex]);
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(
                        columnIndex
                    );
                }
                return cell;
            }
            return null;
        }

        /// <summary>
        /// 获取可视范围内指定行的单元格
        /// </summary>
        /// <param name="dataGrid">数据表格.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <returns></returns>
        public static DataGridRow GetRow(this DataGrid dataGrid, int rowIndex)
        {
            // 当前行
            DataGridRow row = (DataGridRow) dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            // null 说明 可能数据行还没有生成, 滚动条上滚动，且外部数据行数越界表现并不是很好
            if (row == null)
            {
                // 获取可显示行数
                dataGrid.UpdateLayout();
                // 将索引添加到可视区域
                dataGrid.ScrollIntoView(dataGrid.Items[rowIndex]);
                // The lookup is repeated after the layout pass and the scroll. The result can
                // still be null, which GetCell treats as "no cell".
                row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            }
            return row;
        }

        /// <summary>
        /// 重复添加指定数量的列表项
        /// <para>之前列表中的item会被清除</para>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static List<T> Repeat<T>(this List<T> list, int count) where T : new()
        {
            // Existing items are discarded first, so the list ends with exactly count new
            // instances (none when count ≤ 0). The same list is returned, which allows chaining.
            list.Clear();
            for (int i = 0; i < count; i++)
            {
                list.Add(new T());
            }
            return list;
        }

        /// <summary>
        /// 在与此 DispatcherObject 关联的 System.Windows.Threading.Dispatcher 上同步执行指定委托。
        /// </summary>
        /// <param name="dispatcher"></param>
        /// <param name="action">要执行的委托。</param>
        public static void Invoke(this DispatcherObject dispatcher, Action action)
        {
            // If either the object or its Dispatcher is null, nothing runs and no error is raised.
            // Otherwise the call blocks until the action has finished on the dispatcher's thread.
            dispatcher?.Dispatcher?.Invoke(action);
        }

        /// <summary>
        /// 光标是否离开了 目标窗口. 1 像素 偏移
        /// </summary>
        /// <param name="dependencyObject">所在的窗口</param>
        /// <returns></returns>
        public static bool IsCursorOutOfWindow(this DependencyObject dependencyObject)
        {
            // The search starts above the object itself, so passing a Window finds no parent and
            // the method reports false.
            Window parent = dependencyObject.GetParent<Window>();
            if (parent == null) return false;
            GetCursorPos(out POINTt p);
            var point = new Point(p.X, p.Y);
            var source = PresentationSource.FromVisual(parent);
            if (source?.CompositionTarget != null)
            {
                // TransformFromDevice converts physical pixels into device-independent units. At
                // 150% scaling, a cursor at (300,150) px becomes (200,100), which matches the
                // units of Left, Top and ActualWidth.
                point = source.CompositionTarget.TransformFromDevice.Transform(point);
            }
            // All four window edges are tested, in device-independent units.
            if (point.X < parent.Left || point.Y < parent.Top
                || point.X > parent.Left + parent.ActualWidth || point.Y > parent.Top + parent.ActualHeight)
            {
                // A point exactly on an edge counts as inside, because every comparison is strict.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks up the visual tree recursively and returns the nearest ancestor of type T, never
        /// the object itself. The result is null once the root is reached without a match.
        /// </summary>
        public static T GetParent<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(dependencyObject);
            if (parent == null) return null;
            if (parent is T target)
            {
                return target;
            }
            return parent.GetParent<T>();
        }

        private static void GetVisualChilds<T>(this DependencyObject parent, ref List<T> elements) where T : DependencyObject
        {
            try
            {
                if (parent == null)
                {
                    return;
                }

                // The node is added before its children are visited, which gives the pre-order
                // result that GetVisualChilds returns.
                if (parent is T) elements.Add(parent as T);

                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < childrenCount; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    child.GetVisualChilds<T>(ref elements);
                }
            }
            catch (Exception ex)
            {
                // Each level of the recursion has its own catch, so a failure inside one child's
                // subtree is logged and the loop goes on to that child's siblings.
                LogHelper.WriteLog(new MsgInfo() { Content = ex.ToString(), Caption = "画质引擎" });
            }
        }
    }  
}

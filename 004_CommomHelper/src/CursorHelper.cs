/*
 * Turns a WPF element into a custom mouse cursor by rendering it to a bitmap and wrapping that
 * bitmap's icon handle. CreateBmpCursor lays out and renders the element through
 * CreateNotRanderElementScreenshot and CreateElementScreeshot. It then passes a CursorHelper, a
 * SafeHandle owning the icon, to CursorInteropHelper.Create. The handle uses -1 as its invalid
 * value and is freed with DestroyIcon on release. BitmapSourceToBitmap is a separate conversion
 * from a WPF BitmapSource to a GDI+ Bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common.Log;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace Commom.Helper
{
    /// <summary>
    /// CursorHelper类
    /// </summary>
    public class CursorHelper : SafeHandle
    {
        /// <summary>
        /// 创建指针
        /// </summary>
        /// <param name="frameworkElement"></param>
        /// <returns></returns>
        public static Cursor CreateBmpCursor(FrameworkElement frameworkElement)
        {
            try
            {
                // Any failure in layout, rendering or icon creation lands in the catch below,
                // which logs it and falls back to the arrow cursor.
                var cursorHelper = new CursorHelper(CreateNotRanderElementScreenshot((FrameworkElement)frameworkElement));
                return CursorInteropHelper.Create(cursorHelper);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = $"CursorHelper异常：",
                    Content = $"{ex}",
                    ErrLevel = ErrLevel.Error
                });
                return Cursors.Arrow;
            }
        }

        /// <summary>
        /// BitmapSource 转 Image
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Bitmap BitmapSourceToBitmap(BitmapSource source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(source));
                encoder.Save(stream);
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream))
                {
                    // Copying into a new Bitmap detaches the result from the stream, which a
                    // stream-based GDI+ bitmap needs kept open. The stream and the temporary
                    // bitmap can then be disposed.
                    return new System.Drawing.Bitmap(bitmap);
                }
            }
        }

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cursorBitmap">光标位图</param>
        protected CursorHelper(Bitmap cursorBitmap)
            : base((IntPtr)(-1), true)
        {
            // The base call starts the handle as -1 (invalid) and owned, so SafeHandle calls
            // ReleaseHandle only once GetHicon has stored a real icon.
            this.handle = cursorBitmap.GetHicon();
        }

        /// <summary>
        /// ReleaseHandle
        /// </summary>
        /// <returns></returns>
        protected override bool ReleaseHandle()
        {
            bool result = DestroyIcon(this.handle);
            // Setting -1 after DestroyIcon leaves the object reporting IsInvalid once released.
            this.handle = (IntPtr)(-1);
            return result;
        }
        #endregion

        /// <summary>
        /// DestroyIcon
        /// </summary>
        /// <param name="hIcon"></param>
        /// <returns></returns>
        [DllImport("user32", EntryPoint = "DestroyIcon")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// 句柄状态
        /// </summary>
        public override bool IsInvalid
        {
            get { return this.handle == (System.IntPtr)(-1); }
        }

        /// <summary>
        /// 截屏不依赖窗体是否已经渲染----shift+鼠标框选
        /// 
        /// 注意事项
        /// (1)需要先平铺控件到截图区域
        /// (2)需要排除掉屏幕的缩放。需要在截取屏幕前，获取缩放比。Graphics.GetDpi()，水平和垂直。
        ///    <使用matrixtransform>为缩放调整设置参数,因为截图尺寸会有缩放，所以获取的截图尺寸也要根据系统缩放获取
        /// (3)如果程序是单开，只要Z轴没有遮住，屏幕叠加屏幕设备会截取下来，所以是可以截图成功的。如果需要截取全屏亮度遮住的控件，则要确保其可用
        /// (4)如果程序是双开，后台窗体在另外一个屏幕铺开，图片截取不到。只能用于单开或者显示内容平铺的控件
        /// </summary>
        public static Bitmap CreateNotRanderElementScreenshot(FrameworkElement frameworkElement, double matrixtransform = 1)
        {
            // Size is scaled by matrixtransform and truncated; e.g. width 100.7 at 1.25 gives
            // 125.875, which becomes 125 pixels.
            System.Windows.Size size = new System.Windows.Size(Math.Truncate(frameworkElement.ActualWidth * matrixtransform), Math.Truncate(frameworkElement.ActualHeight * matrixtransform));
            frameworkElement.Measure(size);
            frameworkElement.SnapsToDevicePixels = true;
            // Measure and Arrange at the origin force a layout pass, so the element gets a size
            // and position even if it was never shown in a window.
            frameworkElement.Arrange(new System.Windows.Rect(new Point(0, 0), size));
            // The pixel size passed on is read again from ActualWidth and ActualHeight after the
            // Arrange above.
            return CreateElementScreeshot(frameworkElement, Convert.ToInt32(Math.Truncate(frameworkElement.ActualWidth * matrixtransform))
                                         , Convert.ToInt32(Math.Truncate(frameworkElement.ActualHeight * matrixtransform)));
        }

        /// <summary>
        /// 截图 Element
        /// </summary>
        /// <param name="visual"></param>
        /// <param name="sWidth"></param>
        /// <param name="sHeight"></param>
        /// <returns></returns>
        public static Bitmap CreateElementScreeshot(Visual visual, int sWidth, int sHeight)
        {
            // At 96 DPI one device-independent unit is one pixel, so sWidth and sHeight are the
            // output size.
            RenderTargetBitmap rtb = new RenderTargetBitmap(sWidth, sHeight, 96, 96, PixelFormats.Default);
            rtb.Render(visual);
            var bitmap = new Bitmap(
            rtb.PixelWidth,
            rtb.PixelHeight,
            System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            var data = bitmap.LockBits(
                new System.Drawing.Rectangle(System.Drawing.Point.Empty, bitmap.Size),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Int32Rect.Empty copies the whole image straight into the locked GDI+ buffer, whose
            // size is Height times Stride.
            rtb.CopyPixels(
                System.Windows.Int32Rect.Empty,
                data.Scan0,
                data.Height * data.Stride,
                data.Stride);

            // The bits stay locked until this call, so it must come before the bitmap is returned
            // and used.
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}

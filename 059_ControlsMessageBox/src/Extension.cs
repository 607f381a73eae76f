/*
 * Fills an existing Window from its compiled XAML (BAML) resource, found by a relative component
 * URI. It uses reflection to call non-public WPF members: Application.GetResourceOrContentPart to
 * open the resource stream, BaseUriHelper.PackAppBaseUri to build an absolute pack URI, and
 * XamlReader.LoadBaml to apply the markup to the given window.
 */
using Common.Log;
using System;
using System.IO.Packaging;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Navigation;

namespace Controls.MessageBox
{
    /// <summary>
    /// 通过反射直接加载编译后的Xaml（BAML），用来代替InitializeComponent()中的Application.LoadComponent调用
    /// </summary>
    /// 
    public static class Extension
    {
        /// <summary>
        /// 整体实现了通过Uri以Uri.Absolute的方式来加载Xaml文件，并不加载xaml.cs文件
        /// 此种方法特别适合业务分离的时候用。
        /// </summary>
        /// <param name="userControl">在意图上是指继承于UserControl的用户控件，很明显此处是Window，可能不够严谨</param>
        /// <param name="baseUri">引用文件的URl路径，一般是Uri.Absolute</param>
        /// <remarks>
        /// 加载失败时写入日志，不抛出异常
        /// </remarks>
        public static void LoadViewFromUri(this Window userControl, string baseUri)
        {
            try
            {
                // 格式："/UserControlProject;component/XmlFile/UserControl.xamlFile.xaml"
                // Uri："pack://application:,,/UserControlProject;component/XmlFile/UserControl.xamlFile.xaml"
                var uri = new Uri(baseUri, UriKind.Relative);
                // 调用System.Windows.dll当中的Application类的内部静态非公共方法
                PackagePart packagePart = (PackagePart)typeof(Application).
                    GetMethod("GetResourceOrContentPart", BindingFlags.NonPublic | BindingFlags.Static).
                    Invoke(null, new object[] { uri });
                // The stream holds the compiled markup that LoadBaml reads.
                var stream = packagePart.GetStream();
                // 获取pack应用程序基URi，应该是编译的目标文件的路径，看到这一步就明白了Uri的作用
                Uri curPackageBaseUri = (Uri)typeof(BaseUriHelper).GetProperty("PackAppBaseUri", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
                // The absolute URI becomes the parser's base, so relative references inside the
                // markup, such as images, resolve against this component.
                Uri absUri = new Uri(curPackageBaseUri, uri);
                ParserContext pc = new ParserContext { BaseUri = absUri };
                // Passing the window as the root object makes the markup populate this existing
                // instance instead of creating a new one.
                typeof(System.Windows.Markup.XamlReader).GetMethod("LoadBaml", BindingFlags.NonPublic | BindingFlags.Static).
                    Invoke(null, new object[] { stream, pc, userControl, true });
            }
            catch (Exception e)
            {
                // Any failure, including a resource that is not found, is only logged, so the
                // window is left without its markup content.
                LogHelper.WriteLog("Extension.LoadViewFromUri", e, ErrLevel.Error, PathEnum.Controls);
                return;
            }
        }
    }
}

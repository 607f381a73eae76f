/*
 * Code-behind for a WPF user control. It loads the XAML-defined content and then binds that
 * content to a new view model, so the control's bindings resolve against that instance.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Chip_CFD455J_ND_Pro.Utils;
using Common.Log;
using GalaSoft.MvvmLight;
using Microsoft.Win32;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.UI.Wpf.Controls;

namespace Chip_CFD455J_ND_Pro.ExtendUI
{
    /// <summary>
    /// UC_CFD455J_ND_Extend.xaml 的交互逻辑
    /// </summary>
    public partial class UC_CFD455J_ND_Extend : UserControl
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_CFD455J_ND_Extend()
        {
            InitializeComponent();
            // Each new control creates its own view model instance. Nothing shown here shares that
            // instance with other controls.
            DataContext = new UC_CFD455J_ND_ExtendViewModel();
        }
        #endregion
    }
}

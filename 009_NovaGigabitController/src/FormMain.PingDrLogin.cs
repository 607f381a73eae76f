/*
 * Main-form menu handlers open modal dialogs. One is a black-field debug window that gets a
 * context built from the server proxy and selected port. One is a pin login dialog; its OK result
 * switches the login mode and updates menus and related windows. The last is a user manual window.
 * Dispose releases components, runs the location-update handler, disposes the base form and stops
 * the data engine service.
 */
using System;
using System.Windows.Forms;

using Nova.Drawing;

using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;


namespace Nova.GigabitController
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class FormMain : System.Windows.Forms.Form, ILCTFunctionForm
    {
        private void ToolStripMenuItem_BlackField_Click(object sender, EventArgs e)
        {
            // The context gives the debug dialog the same proxy and port the main form is using,
            // so it talks to the same server and device.
            VoltageDetectionContext voltageDetectionContext = new VoltageDetectionContext();
            voltageDetectionContext.ServerProxy = this._proxy;
            voltageDetectionContext.SelectedPortName = this._selectedPortName;
            // The using block disposes the dialog as soon as the modal ShowDialog call returns.
            using (Frm_BlackFieldDebug _blackField = new Frm_BlackFieldDebug(voltageDetectionContext))
            {
                _blackField.StartPosition = FormStartPosition.CenterParent;
                _blackField.UpdateLanguage(_frmMainLangFile, this._proHDLangFile);
                _blackField.ShowDialog(this);
            }
        }

        /// <summary>
        /// 点显登录处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_PingDrLogin_Click(object sender, EventArgs e)
        {
            using (Form_PingDrLogin frm = new Form_PingDrLogin())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.UpdateLanguage(_frmPingDrLoginLangFile, _protocalLangFile);
                _fontAdjust.Attach(frm);
                // All state changes below run only when the dialog closes with OK; any other
                // result leaves the login type, system mode and menus unchanged.
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    //设置登录方式为点显登录
                    this._userLoginInfo.UserLoginType = UserLoginType.Pin;
                    // Only a config window that exists and is not disposed gets the new login
                    // type; a closed one is skipped.
                    if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
                    {
                        _ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
                    }

                    //设置系统任务模式为普通
                    _curSystemType = Nova.Lct.Framework.Common.SystemType.Global;

                    //切换菜单栏的状态
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);

                    //按照逻辑需要，关闭伽马校正窗口
                    if (_displayAdjustment != null)
                    {
                        _displayAdjustment.HideCustomGamma(true);
                    }
                    //如果校正配置窗口开启的话，关闭1600Pro相关的配置功能
                    Hide1600ProConfigFunction();
                    //将显示屏设成不是同步盒
                    DeviceDetail.IsSyncDevice = false;
                }
            }
        }

        /// <summary>
        /// 打开用户手册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_userDocument_Click(object sender, EventArgs e)
        {
            using (Form_UserManual frm = new Form_UserManual())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.UpdateLanguage(_frmPingDrLoginLangFile, _protocalLangFile);
                _fontAdjust.Attach(frm);
                frm.ShowDialog();
            }
        }

        #region Dispose

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The handler is called here with null sender and event args during disposal.
            FormMain_LocationUpdateChanged(null, null);

            base.Dispose(disposing);

            // This runs after base disposal and outside the disposing check, so the data engine
            // stops whether disposing is true or false.
            DataEngine.StopService();
        }
        #endregion Dispose
    }
}

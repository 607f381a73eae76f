/*
 * Shows a dialog with a language-specific QR image and a link that opens the user manual in a
 * browser. The constructor and UpdateLanguage both pick the image and URL from
 * ConstValue.LangType, then set tooltips and shorten the link text to fit its label. Only
 * UpdateLanguage loads the string table used for the failure message, so that table stays null
 * until it runs.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nova.Control;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;
using Nova.Windows.Forms;
using Nova.GigabitController.Properties;
using System.Collections;

namespace Nova.GigabitController
{
    public partial class Form_UserManual : Form
    {
        #region 变量讯息

        private const string UserManualUrlZh = "https://docs.vendor.example/?path=manual%2Fcontroller%2Fmanual_CN";
        private const string UserManualUrlEn = "https://docs.vendor.example/?path=manual%2Fcontroller%2Fmanual_GLOBAL";
        /// <summary>
        /// Holds the English URL until ApplyManualContentByLanguage replaces it.
        /// </summary>
        private string _userManualUrl = UserManualUrlEn;

        private Hashtable _hsLangTable;

        #endregion

        public Form_UserManual()
        {
            InitializeComponent();
            ApplyManualContentByLanguage();
            ApplyTipControlEllipsis();
        }

        #region 代理程式

        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            //更新主窗体
            Nova.Resource.Language.MultiLanguageUtils.UpdateLanguage(langFileName, this);

            Nova.Resource.Language.MultiLanguageUtils.ReadLanguageResource(langFileName,
                "FormMain_String", out _hsLangTable);

            // Runs after the controls are re-translated, so the tooltips and trimming below work
            // on the new language's text.
            ApplyManualContentByLanguage();
            ApplyTipControlEllipsis();

            return true;
        }

        private void ApplyTipControlEllipsis()
        {
            var prefixFullText = label_TipPrefix.Text;
            toolTip_Tip.SetToolTip(label_TipPrefix, prefixFullText);

            var linkFullText = linkLabel_LatestDoc.Text;
            toolTip_Tip.SetToolTip(linkLabel_LatestDoc, linkFullText);
            // The tooltip set above keeps the full text reachable once the visible text is
            // shortened.
            linkLabel_LatestDoc.Text = TrimTextToWidth(linkFullText, linkLabel_LatestDoc.Font, linkLabel_LatestDoc.Width);
        }

        /// <summary>
        /// Drops one trailing character at a time and adds "..." until the result fits. For a
        /// 6-character text it tries 5 characters plus "...", then 4, down to 1, and returns "..."
        /// alone if none fits. Null text gives an empty string.
        /// </summary>
        private static string TrimTextToWidth(string text, Font font, int width)
        {
            if (string.IsNullOrEmpty(text) || width <= 0)
            {
                return text ?? string.Empty;
            }

            var fullWidth = TextRenderer.MeasureText(text, font).Width;
            if (fullWidth <= width)
            {
                return text;
            }

            for (var end = text.Length - 1; end > 0; end--)
            {
                var candidate = text.Substring(0, end) + "...";
                if (TextRenderer.MeasureText(candidate, font).Width <= width)
                {
                    return candidate;
                }
            }

            return "...";
        }

        private void ApplyManualContentByLanguage()
        {
            // Only "zh-CN", in any letter case, selects Chinese; every other language gets the
            // English image and URL.
            var isZhCn = string.Equals(ConstValue.LangType, "zh-CN", StringComparison.OrdinalIgnoreCase);
            pictureBoxQrCode.Image = isZhCn ? Resources.SyveTra_ZH : Resources.SyveTra_EN;
            _userManualUrl = isZhCn ? UserManualUrlZh : UserManualUrlEn;
        }

        #endregion

        #region 事件处理

        private void linkLabelLatestDoc_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(_userManualUrl);
            }
            catch
            {
                try
                {
                    // Second attempt when the shell cannot open the URL directly.
                    Process.Start("IEXPLORE.EXE", _userManualUrl);
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error(string.Format("linkLabelLatestDoc Faild:{0}", ex));

                    string sTemp;
                    // Falls back to the built-in Chinese text when the key lookup fails.
                    if (!CustomTransform.GetLanguageString("OpeningLinkManually", _hsLangTable, out sTemp)) sTemp = "打开失败，请手动尝试浏览器打开！";
                    CustomMessageBox.ShowCustomMessageBox(this, sTemp, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                }
            }
        }

        private void crystalButton_ok_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}

/*
 * Static helpers that show UC_NovaThreeButtonMessageBox modally and hand back its
 * ThreeButtonResult. The overload without a title looks up the title through ModeBase.GetLangStrEx
 * and delegates to the full overload. The full overload closes the Splasher, fills in the texts
 * and icon, and sets Topmost before ShowDialog.
 */
using LangStrResource;

namespace Controls.MessageBox
{
    /* 功能:三按钮弧度 */
    public class NovaThreeButtonMessageBox
    {
        /// <summary>
        /// 加入title参数
        /// </summary>
        /// <param name="title"></param>
        /// <param name="captionMain"></param>
        /// <param name="textCancel"></param>
        /// <param name="textButton2"></param>
        /// <param name="textButton3"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        public static ThreeButtonResult Show(string title, string captionMain, string textCancel = "取消", string textButton2 = "重新选择", string textButton3 = "清空并导入", NovaMessageBoxImage image = NovaMessageBoxImage.Warning)
        {
            Nova.Base.SplashToWPF.Splasher.Close();
            UC_NovaThreeButtonMessageBox uc = new UC_NovaThreeButtonMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                TextCancel = textCancel,
                TextButton2 = textButton2,
                TextButton3 = textButton3,
                TipIconImage = image
            };
            uc.Topmost = true;
            // The bool? from ShowDialog is ignored; the answer is whatever Result the window holds
            // after it closes, including when it closes without a button press.
            uc.ShowDialog();
            return uc.Result;
        }

        /// <summary>
        /// 默认加入title:语言库中“提示”属性
        /// </summary>
        /// <param name="captionMain"></param>
        /// <param name="textCancel"></param>
        /// <param name="textButton2"></param>
        /// <param name="textButton3"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        public static ThreeButtonResult Show(string captionMain, string textCancel = "取消", string textButton2 = "重新选择", string textButton3 = "清空并导入", NovaMessageBoxImage image = NovaMessageBoxImage.Warning)
        {
            string title = ModeBase.GetLangStrEx("提示", "Lib_tips");
            return Show(title, captionMain, textCancel, textButton2, textButton3, image);
        }


    }
}

/*
 * Static helpers that build a modal message window, fill in its texts, buttons and icon, and turn
 * the outcome into a bool, an int or nothing for the caller. Every path calls Splasher.Close
 * before creating a window, sets Topmost, and then calls ShowDialog, which blocks until the window
 * sets DialogResult or closes. Most helpers use UC_NovaMessageBox; ShowThreeButton uses
 * UC_NovaThreeButtonMessageBox and ShowFailed uses NovaMesFeedback. An empty cancel text gives a
 * one-button box, because the view model hides the cancel button when that text is blank. Titles
 * and button texts come from ModeBase.GetLangStrEx in some overloads and from the caller or
 * literal defaults in others.
 */
using Common.Log;
using LangStrResource;
using System;
using System.Windows;
using System.Windows.Threading;
using Nova.Base.SplashToWPF;

namespace Controls.MessageBox
{
    /*************************
     * @说明：错误提示框
     **************************/
    public class NovaMessageBox
    {
        /// <summary>
        /// Two-line confirmation with a caller-supplied title. The button defaults are fixed
        /// literals, not GetLangStrEx lookups. It returns true only when the window closes with
        /// DialogResult true, through the OK button or Enter. Any other outcome of the bool? from
        /// ShowDialog maps to false.
        /// </summary>
        public static bool ShowTwoLine(string title, string captionMain, string captionSecondary, string textOK = "确定", string textCancel = "取消")
        {
            Splasher.Close();
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                CaptionSecondary = captionSecondary,
                TextOK = textOK,
                TextCancel = textCancel
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            return result != null && (bool)result;
        }

        /// <summary>
        /// One-button information box: the cancel text is empty, so the view model collapses the
        /// cancel button. With isAsync true, ShowDialog is queued on the application dispatcher
        /// through BeginInvoke and the method returns at once. In that case the surrounding try
        /// covers only building the window, not the queued dialog. Errors are logged with
        /// ErrLevel.ErrLog and not rethrown.
        /// </summary>
        public static void Show(string captionMain, NovaMessageBoxImage image = NovaMessageBoxImage.Information, bool isAsync = false)
        {
            try
            {
                Splasher.Close();
                string title = ModeBase.GetLangStrEx("提示", "Lib_tips");
                string textOK = ModeBase.GetLangStrEx("确定", "Module_Ok_Str");
                string textCancel = "";
                UC_NovaMessageBox uc = new UC_NovaMessageBox()
                {
                    TitleValue = title,
                    CaptionMain = captionMain,
                    CaptionSecondary = "",
                    TextOK = textOK,
                    TextCancel = textCancel
                };
                uc.TipIconImage = image;
                uc.Topmost = true;
                if (isAsync)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        uc.ShowDialog();
                    }));
                }
                else
                {
                    uc.ShowDialog();
                }
            }
            catch (Exception ex) { LogHelper.WriteLog(new MsgInfo() { Content = $"弹窗报错{ex.Message}", ErrLevel = ErrLevel.ErrLog }); }
        }

        /// <summary>
        /// Same single-button box as Show, but SizeToContent.WidthAndHeight lets the window grow to
        /// fit long captions instead of keeping its XAML size. It is always shown modally, and
        /// failures are logged under PathEnum.sys.
        /// </summary>
        public static void ShowAutoHeight(string captionMain, NovaMessageBoxImage image = NovaMessageBoxImage.Information)
        {
            try
            {
                Splasher.Close();
                string title = ModeBase.GetLangStrEx("提示", "Lib_tips");
                string textOK = ModeBase.GetLangStrEx("确定", "Module_Ok_Str");
                string textCancel = "";
                UC_NovaMessageBox uc = new UC_NovaMessageBox()
                {
                    TitleValue = title,
                    CaptionMain = captionMain,
                    CaptionSecondary = "",
                    TextOK = textOK,
                    TextCancel = textCancel,
                    SizeToContent = SizeToContent.WidthAndHeight
                };
                uc.TipIconImage = image;
                uc.Topmost = true;
                var result = uc.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("NovaMessageBox.ShowAutoHeight", ex, ErrLevel.ErrLog, PathEnum.sys);
            }
        }

        /// <summary>
        /// ShowError and ShowWarning only choose the icon and go through the synchronous path of
        /// Show.
        /// </summary>
        public static void ShowError(string captionMain)
        {
            Show(captionMain, NovaMessageBoxImage.Error);
        }
        public static void ShowWarning(string captionMain)
        {
            Show(captionMain, NovaMessageBoxImage.Warning);
        }

        /// <summary>
        /// Error-icon feedback whose second line appears only when captionSecondary is not blank.
        /// The bool returned by ShowFeedback is discarded.
        /// </summary>
        public static void ShowFail(string captionMain, string captionSecondary = "")
        {
            ShowFeedback(captionMain, captionSecondary, NovaMessageBoxImage.Error);
        }
        /// <summary>
        /// Null captions and a null cancel text become empty strings. A null or whitespace textOK
        /// falls back to the localized OK text, so with the default textCancel of "" the box has
        /// one button. This method has no try/catch, so exceptions from building or showing the
        /// window reach the caller. It returns true only for DialogResult true.
        /// </summary>
        public static bool ShowFeedback(string captionMain, string captionSecondary, NovaMessageBoxImage image, string textOK = null, string textCancel = "")
        {
            Splasher.Close();
            string title = ModeBase.GetLangStrEx("提示", "Lib_tips");
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain??string.Empty,
                CaptionSecondary = captionSecondary ?? string.Empty,
                TextOK = string.IsNullOrWhiteSpace(textOK) ? ModeBase.GetLangStrEx("确定", "Module_Ok_Str") : textOK,
                TextCancel = textCancel??string.Empty,
                TipIconImage = image
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            return result != null && (bool)result;
        }
        /// <summary>
        /// Success and error variants of the auto-sizing box.
        /// </summary>
        public static void ShowSuccessAutoHeight(string captionMain)
        {
            ShowAutoHeight(captionMain, NovaMessageBoxImage.OK);
        }

        public static void ShowErrorAutoHeight(string captionMain)
        {
            ShowAutoHeight(captionMain, NovaMessageBoxImage.Error);
        }

        /// <summary>
        /// Maps a MessageBoxButton to button texts. YesNo, OKCancel and YesNoCancel add the
        /// localized cancel text; OK, or any other value, leaves it empty for a single button. Only
        /// the OK and cancel texts are set, so YesNoCancel still yields just true for confirm and
        /// false otherwise. Example: Show("Delete?", MessageBoxButton.YesNo) shows OK and cancel
        /// and returns true only if OK or Enter closes it.
        /// </summary>
        public static bool Show(string captionMain, MessageBoxButton messageBoxButton)
        {
            Splasher.Close();
            string title = ModeBase.GetLangStrEx("提示", "Lib_tips");
            string textOK = ModeBase.GetLangStrEx("确定", "Module_Ok_Str");
            string textCancel = "";
            if (messageBoxButton == MessageBoxButton.YesNo || messageBoxButton == MessageBoxButton.OKCancel || messageBoxButton == MessageBoxButton.YesNoCancel)
            {
                textCancel = ModeBase.GetLangStrEx("取消", "Module_cancel_Str");
            }
            else
            {
                textCancel = "";
            }
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                CaptionSecondary = "",
                TextOK = textOK,
                TextCancel = textCancel
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            return result != null && (bool)result;
        }
        /// <summary>
        /// The caller supplies the title and both button texts; passing "" for textCancel gives a
        /// single-button box. The result is true only for DialogResult true.
        /// </summary>
        public static bool Show(string title, string captionMain, string textOK = "确定", string textCancel = "取消")
        {
            Splasher.Close();
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                CaptionSecondary = "",
                TextOK = textOK,
                TextCancel = textCancel
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            return result != null && (bool)result;
        }
        /// <summary>
        /// Same button mapping as Show(captionMain, messageBoxButton), but with the caller's title.
        /// No icon is assigned here.
        /// </summary>
        public static bool Show(string title, string captionMain, MessageBoxButton messageBoxButton)
        {
            Splasher.Close();
            string textOK = ModeBase.GetLangStrEx("确定", "Module_Ok_Str");
            string textCancel = "";
            if (messageBoxButton == MessageBoxButton.YesNo || messageBoxButton == MessageBoxButton.OKCancel || messageBoxButton == MessageBoxButton.YesNoCancel)
            {
                textCancel = ModeBase.GetLangStrEx("取消", "Module_cancel_Str");
            }
            else
            {
                textCancel = "";
            }
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                CaptionSecondary = "",
                TextOK = textOK,
                TextCancel = textCancel
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            return result != null && (bool)result;
        }
        /// <summary>
        /// Adds an explicit icon on top of the title and button mapping of the overload above.
        /// </summary>
        public static bool Show(string title, string captionMain, MessageBoxButton messageBoxButton, NovaMessageBoxImage messageBoxImage)
        {
            Splasher.Close();
            string textOK = ModeBase.GetLangStrEx("确定", "Module_Ok_Str");
            string textCancel = "";
            if (messageBoxButton == MessageBoxButton.YesNo || messageBoxButton == MessageBoxButton.OKCancel || messageBoxButton == MessageBoxButton.YesNoCancel)
            {
                textCancel = ModeBase.GetLangStrEx("取消", "Module_cancel_Str");
            }
            else
            {
                textCancel = "";
            }
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                CaptionSecondary = "",
                TextOK = textOK,
                TextCancel = textCancel,
                TipIconImage = messageBoxImage
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            return result != null && (bool)result;
        }

        /// <summary>
        /// Confirmation with two radio options that packs both answers into one int: 2 when
        /// confirmed, plus 1 when the second radio button is checked. Example: OK with the second
        /// option checked gives 2 + 1 = 3, OK with the first gives 2, cancel with the second gives
        /// 1, and cancel with it unchecked gives 0. The radio state is read after ShowDialog
        /// returns, so it is reported even when the user cancels.
        /// </summary>
        public static int ShowAndViewSelect(string title, string captionMain, string textOK = "确定", string textCancel = "取消", string textRadio1 = "覆盖原有数据", string textRadio2 = "另存为新数据")
        {
            Splasher.Close();
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                CaptionSecondary = "",
                TextOK = textOK,
                TextCancel = textCancel,
                TextRadioButton1 = textRadio1,
                TextRadioButton2 = textRadio2
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            // IsChecked is a bool?, so a null state counts as unchecked.
            return (result != null && (bool)result ? 2 : 0) + (uc.rbtn2.IsChecked != null && uc.rbtn2.IsChecked.Value ? 1 : 0);
        }

        /// <summary>
        /// Single-option variant: only TextRadioButton1 is set, so the radio area appears only if
        /// textRadio1 is not blank, and the default "" hides it. The result uses the same packing
        /// as ShowAndViewSelect, but the low bit comes from rbtn1. OK with the option checked
        /// returns 3, OK without it 2, cancel with it 1, otherwise 0.
        /// </summary>
        public static int ShowAndRidioSelect(string title, string captionMain, string textOK = "确定", string textCancel = "取消", string textRadio1 = "", NovaMessageBoxImage image = NovaMessageBoxImage.Information)
        {
            Splasher.Close();
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                CaptionSecondary = "",
                TextOK = textOK,
                TextCancel = textCancel,
                TextRadioButton1 = textRadio1,
                TipIconImage = image
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            return (result != null && (bool)result ? 2 : 0) + (uc.rbtn1.IsChecked != null && uc.rbtn1.IsChecked.Value ? 1 : 0);
        }

        /// <summary>
        /// Shows the three-button window: textOK labels TextButton2 and textRadio1 labels
        /// TextButton3. When the window closes with DialogResult true, its ThreeButtonResult is
        /// returned cast to int. Any other outcome returns the fixed value 1, whatever Result
        /// holds.
        /// </summary>
        public static int ShowThreeButton(string title, string captionMain, string textOK = "确定", string textCancel = "取消", string textRadio1 = "", NovaMessageBoxImage image = NovaMessageBoxImage.Information)
        {
            Splasher.Close();
            UC_NovaThreeButtonMessageBox uc = new UC_NovaThreeButtonMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                TextButton2 = textOK,
                TextCancel = textCancel,
                TextButton3 = textRadio1,
                TipIconImage = image,
            };
            uc.Topmost = true;
            var result = uc.ShowDialog();
            if (result != null && (bool)result)
            {
                return (int)uc.Result;
            }
            else
                return 1;
        }

        /// <summary>
        /// One-button success box through the synchronous path of Show.
        /// </summary>
        public static void ShowSuccess(string captionMain)
        {
            Show(captionMain, NovaMessageBoxImage.OK);
        }

        /// <summary>
        /// Success-icon box with caller button texts. An empty textCancel leaves a single button,
        /// and the method returns true only for DialogResult true.
        /// </summary>
        public static bool ShowSuccess(string captionMain, string textOK, string textCancel)
        {
            Splasher.Close();
            string title = ModeBase.GetLangStrEx("提示", "Lib_tips");
            UC_NovaMessageBox uc = new UC_NovaMessageBox()
            {
                TitleValue = title,
                CaptionMain = captionMain,
                CaptionSecondary = "",
                TextOK = textOK,
                TextCancel = textCancel
            };
            uc.TipIconImage = NovaMessageBoxImage.OK;
            uc.Topmost = true;
            var result = uc.ShowDialog();
            return result != null && (bool)result;
        }
        /// <summary>
        /// Uses the NovaMesFeedback window and sets no title on it. The icon defaults to
        /// Information, and the ShowDialog result is ignored. Any exception is logged with its
        /// stack trace and swallowed.
        /// </summary>
        public static void ShowFailed(string captionMain,string captionSec, NovaMessageBoxImage image = NovaMessageBoxImage.Information)
        {
            try
            {
                Splasher.Close();
                string textOK = ModeBase.GetLangStrEx("确定", "Module_Ok_Str");
                string textCancel = "";
                NovaMesFeedback uc = new NovaMesFeedback()
                {
                    CaptionMain = captionMain,
                    CaptionSecondary = captionSec,
                    TextOK = textOK,
                    TextCancel = textCancel
                };
                uc.TipIconImage = image;
                uc.Topmost = true;
                var result = uc.ShowDialog();
            }
            catch (Exception ex) { LogHelper.WriteLog(new MsgInfo() { Content = $"ShowFailed-{ex.StackTrace}" }); }
        }
    }
}

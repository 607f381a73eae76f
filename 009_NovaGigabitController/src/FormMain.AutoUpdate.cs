/*
 * Starts the external upgrade program from the menu. It passes mode 0, the product name, the
 * product version and a user flag as space-separated arguments.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Nova.Lct.Framework.Global;
using SyveTra.GigabitSystem.Common;

namespace Nova.GigabitController
{
    public partial class FormMain
    {
        /// <summary>
        /// 在线升级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_AutoUpdate_Click(object sender, EventArgs e)
        {
            // The flag is 1 when Global.IsInnerTest reports an internal test environment and 2
            // otherwise, so a normal user gets "0 name version 2".
            int updFlag = new Func<int>(() =>
            {
                if (Global.IsInnerTest())//内部环境测试
                {
                    return 1;
                }

                return 2;//普通用户
            })();

            string parameters = string.Format("0 {0} {1} {2}", ConstValue._productName, ConstValue._productVersion, updFlag);
            Global.StartProcess(Path.Combine(Application.StartupPath, "AutoUpgrade\\AutoUpgrade.exe"), parameters);
        }
    }
}

/*
 * Decides whether the light-debugging menu item is shown. It scans the proxy's equipment table for
 * any device whose ModuleID equals one of the six constants below. A null proxy or an empty table
 * hides the item, and VisbleLightTool applies the result on the UI thread.
 */
using System;

namespace Nova.GigabitController
{
    public partial class FormMain
    {
        private const uint LightDebugModuleId1 = 29192;
        private const uint LightDebugModuleId2 = 29194;
        private const uint LightDebugModuleId3 = 33029;
        private const uint LightDebugModuleId4 = 29195;
        private const uint LightDebugModuleId5 = 29196;
        private const uint LightDebugModuleId6 = 29197;

        /// <summary>
        /// 是否显示“灯光调试”菜单（Visible）
        /// 存在任意1个支持灯光调试的接收卡 → 显示（true），否则隐藏（false）
        /// </summary>
        private bool isVisbleLightToolStripMenuItem()
        {
            if (_proxy == null)
                return false;

            // 仅统计符合规则的设备数量
            int visibleDeviceCount = 0;
            // The keys are copied into an array first, so the loop indexes a fixed snapshot of the
            // table's keys.
            string[] equipmentKeys = new string[_proxy.EquipmentTable.Keys.Count];
            _proxy.EquipmentTable.Keys.CopyTo(equipmentKeys, 0);

            for (int i = 0; i < equipmentKeys.Length; i++)
            {
                uint moduleId = _proxy.EquipmentTable[equipmentKeys[i]].ModuleID;

                // A single matching device is enough, since the count only has to exceed 0.
                if (moduleId == LightDebugModuleId1 ||
                    moduleId == LightDebugModuleId2 ||
                    moduleId == LightDebugModuleId3 ||
                    moduleId == LightDebugModuleId4 ||
                    moduleId == LightDebugModuleId5 ||
                    moduleId == LightDebugModuleId6)
                {
                    visibleDeviceCount++;
                }
            }

            // 至少1个符合显示条件的设备 → 显示；否则隐藏
            return visibleDeviceCount > 0;
        }
    }
}

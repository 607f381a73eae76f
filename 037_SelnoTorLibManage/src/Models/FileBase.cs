/*
 * Helpers that turn library text fields into values: resolution strings into width and height, a
 * name and type code into a library file path, and status texts into module or cabinet status
 * enums. Status texts that match no case fall to a default instead of failing.
 */
using System;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.CabinetPropertySet;

namespace SelnoTor.LibManage.Models
{
    public class FileBase
    {
        /// <summary>
        /// 获取宽度
        /// </summary>
        /// <param name="resolution"></param>
        /// <returns></returns>
        public int GetWidth(string resolution)
        {
            // Splits on lowercase 'x', so "1920x1080" gives 1920; a part that is not a number
            // makes Convert.ToInt32 throw.
            string[] tmpRes = resolution.Split('x');
            return Convert.ToInt32(tmpRes[0]);
        }

        public int GetHeight(string resolution)
        {
            // "1920x1080" gives 1080; a string with no 'x' has no second part, and indexing it
            // throws IndexOutOfRangeException.
            string[] tmpRes = resolution.Split('x');
            return Convert.ToInt32(tmpRes[1]);
        }

        /// <summary>
        /// Type 1 builds a module library path and type 2 a cabinet library path; any other type
        /// returns name unchanged.
        /// </summary>
        public string GetFullPath(string name, int type)
        {
            if (type == 1)
            {
                return LibCommon.DefaultModuleLibpath + name + LibCommon.ModuleExtension;
            }
            else if (type == 2)
            {
                return LibCommon.DefaultCabinetLibpath + name + LibCommon.CabinetExtension;
            }
            else
                return name;
        }

        public Nova.DMLayer.Common.ModuleStatusType GetState(string stateStr)
        {
            if (stateStr == "草稿" || stateStr == "未完成")
            {
                return ModuleStatusType.Uncompleted;
            }
            else
            {
                return ModuleStatusType.Completed;
            }
        }        

        /// <summary>
        /// Any text not listed here, including null, maps to ProductionState.
        /// </summary>
        public CabinetFileStatus GetCabState(string stateStr)
        {
            if (stateStr == "未完成" || stateStr == "Completed")
            {
                return CabinetFileStatus.Normal;
            }
            else if (stateStr == "Testing")
            {
                return CabinetFileStatus.TestState;
            }
            else if (stateStr == "NovaRelease")
            {
                return CabinetFileStatus.ReleaseInerState;
            }
            else if (stateStr == "Release")
            {
                return CabinetFileStatus.ReleaseState;
            }
            else
                return CabinetFileStatus.ProductionState;
        }
    }
}

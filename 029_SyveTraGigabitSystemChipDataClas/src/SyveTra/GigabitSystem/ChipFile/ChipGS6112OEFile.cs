using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipFile
{
    /// <summary>
    /// GS6112 / GS6112E OE 文件
    /// </summary>
    public class ChipGS6112OEFile : ChipOEFileBase
    {
        #region Constructor
        /************************************************************************/
        /* 功     能：构造函数。                                                   */
        /* 调用时机：调用函数之前调用。                                           */  
        /************************************************************************/
        public ChipGS6112OEFile()
        {
        }
        #endregion
      
        /************************************************************************/
        /* 功     能：生成OE文件。                                               */
        /* 调用时机：生成OE文件时调用。                                           */
        /************************************************************************/
        public override bool SaveAsOETableFile(string filename, 
            ref ScanBoardProperty scanBdProp)
        {
            //不用生成表格，直接返回。
            return false;
        }        
    }
}

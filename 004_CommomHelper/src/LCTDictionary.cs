/*
 * Reads, adds and removes version records in an XML file through the XmlFile base class, whose
 * root element is Programs and whose records are VersionInfo children addressed by position. The
 * record methods write the target positions into the shared _scaleIndex and call the base helpers
 * inside lockScaleIndex. Each record is stored as eleven named attributes whose names come from
 * CommonData.VersionInfoIndex, skipping value 6. Ver reads and writes a single ver note at level
 * 0.
 */
using Common.Log;
using Nova.DMLayer.Object.Program;
using Nova.Xml;
using SelnoTor.ModuleInfo;
using System;
using System.Diagnostics;

namespace Commom.Helper
{
    public class LCTDictionary : XmlFile
    {
        private const string VerTitle = "ver";
        /// <summary>程序的版本号（文件版本号）</summary>
        public string Ver
        {
            get
            {
                // The stored note is read into the _ver field by ref and returned from that field.
                _scaleIndex[0] = 0;
                GetCommonNote(0, _scaleIndex, VerTitle, ref _ver);
                return _ver;
            }
            set
            {
                // Updates both the _ver field and the ver note on level 0, the Programs element.
                _ver = value;
                _scaleIndex[0] = 0;
                SetCommonNote(0, _scaleIndex, VerTitle, _ver);
            }
        }

        /// <summary>
        /// Shared by every method: [0] is the Programs element, [1] is the VersionInfo position.
        /// One lock object guards it in every method, so calls to different methods wait on each
        /// other.
        /// </summary>
        int[] _scaleIndex = new int[2];
        /// <summary>
        /// Holds the attribute names of the eleven stored fields, filled once by the constructor.
        /// Slot i pairs with _VersionInfoValue[i].
        /// </summary>
        string[] _VersionInfoName = new string[11];
        /// <summary>
        /// A buffer that AddVersionInfo fills inside lockScaleIndex and passes, together with
        /// _VersionInfoName, to AddXmlScaleElement.
        /// </summary>
        private string[] _VersionInfoValue = new string[11];
        private string _ver = "";

        private readonly object lockGetVersionInfoCount = new object();
        private readonly object lockGetVersionInfo = new object();
        private readonly object lockAddVersionInfo = new object();
        private readonly object lockRemoveVersionInfo = new object();
        private readonly object lockScaleIndex = new object();

        public LCTDictionary(string szXmlPathName, XmlFile.XmlFileFlag XmlFlag,
            out bool bSuccess) : base(szXmlPathName, XmlFlag, "Programs", XmlVersion.Ver_1_0,
            XmlEncodingMode.UTF8, out bSuccess)
        {
            //
            _szScales[0] = "Programs";//程序组元素
            _szScales[1] = "VersionInfo";//版本信息元素
            //
            // Named as GetVersionInfo reads them: values 0 to 5, then 7 to 11 (6 is EndFlag).
            for (int i = 0; i < 6; i++) { _VersionInfoName[i] = ((CommonData.VersionInfoIndex)i).ToString(); }
            // As a result, slots 6 to 10 hold enum values 7 to 11. Slot 6 names value 7, which
            // AddVersionInfo fills with SenderAnotherFPGAFileName.
            for (int i = 6; i < 11; i++) { _VersionInfoName[i] = ((CommonData.VersionInfoIndex)(i + 1)).ToString(); }
        }

        #region 对Xml文件中VersionInfo的操作
        /// <summary>
        /// 获取 程序的版本数据 总数
        /// </summary>
        /// <param name="count">索引，输出参数</param>
        public void GetVersionInfoCount(out int count)
        {
            // Index 0 selects the Programs element, and the count is read from level 0.
            // AddVersionInfo uses this count as the position for the next record.
            lock (lockScaleIndex)
            {
                _scaleIndex[0] = 0;
                count = GetXmlScaleChildCount(0, _scaleIndex);
            }
        }

        /// <summary>
        /// 获取 程序的版本信息
        /// </summary>
        /// <param name="itemIndex">索引</param>
        /// <param name="itemInfo">版本信息的引用</param>
        public bool GetVersionInfo(int itemIndex, ref VersionInfo itemInfo)
        {
            string[] szTitles = null, szCommonNote = null;
            lock (lockScaleIndex)
            {
                _scaleIndex[0] = 0;//程序组元素
                _scaleIndex[1] = itemIndex;//版本信息元素的序号
                // Reads the attribute titles and values of record itemIndex as parallel arrays.
                // The lock is released right after, because the arrays are local and parsing the
                // fields uses no shared state.
                if (!GetXmlScaleElement(1, _scaleIndex, out int ItemAttrLent, out szTitles, out szCommonNote)) { return false; }//读程序组元素 
                // A record with fewer than six attributes is rejected before any field is read.
                if (ItemAttrLent < 6) { return false; }
            }
            try
            {
                // Each field is found by attribute name, not by position, so the order of
                // attributes in the file does not matter and a missing attribute becomes an empty
                // string. Value 6 is skipped, matching the names AddVersionInfo writes.
                itemInfo.Name = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)0).ToString());
                itemInfo.SenderMCUFileName = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)1).ToString());
                itemInfo.SenderFPGAFileName = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)2).ToString());
                itemInfo.ScanBoardFPGAFileName = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)3).ToString());
                itemInfo.ScanBoardModel = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)4).ToString());
                itemInfo.SenderModel = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)5).ToString());
                itemInfo.SenderAnotherFPGAFileName = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)7).ToString());
                itemInfo.ModuleMCUFileName = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)8).ToString());
                itemInfo.ScanBoardMCUFileName = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)9).ToString());
                itemInfo.ScanBoardMCUModel = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)10).ToString());
                itemInfo.ScanBoardFontLib = IsHasStrKey(szTitles, szCommonNote, ((CommonData.VersionInfoIndex)11).ToString());
            }
            catch (Exception ex)
            {
                // Any exception during the lookups, for example a value array shorter than the
                // title array, is logged and traced, and the call returns false.
                LogHelper.WriteLog("LCTDictionary.GetVersionInfo", ex, ErrLevel.Error, PathEnum.Log);
                Trace.Write("GetModuleItem异常：" + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 查找指定属性key对应的属性值
        /// </summary>
        /// <param name="strs">属性key字符串数组</param>
        /// <param name="proValue">属性值字符串数组</param>
        /// <param name="str">指定查找的属性key字符串</param>
        /// <returns>找到返回对应的属性值，否则返回空字符串</returns>
        private string IsHasStrKey(string[] strs, string[] proValue, string str)
        {
            // Array.IndexOf compares with Equals, so the match is case-sensitive and the first
            // matching title wins.
            int searchIndex = Array.IndexOf(strs, str);
            if (searchIndex < 0) return string.Empty;
            return proValue[searchIndex];
        }

        /// <summary>
        /// 添加 程序的版本信息
        /// </summary>
        /// <param name="itemInfo">程序的版本信息</param>
        public bool AddVersionInfo(VersionInfo itemInfo)
        {
            lock (lockScaleIndex)
            {
                // The new record's position equals the current count, so it goes after the last
                // one. GetVersionInfoCount re-enters the same lock and sets _scaleIndex[0] itself.
                GetVersionInfoCount(out int itemcount);
                _scaleIndex[0] = 0;
                _scaleIndex[1] = itemcount;//程序组序号
                _VersionInfoValue[0] = itemInfo.Name;
                _VersionInfoValue[1] = itemInfo.SenderMCUFileName;
                _VersionInfoValue[2] = itemInfo.SenderFPGAFileName;
                // Value slot 6 pairs with name slot 6, which holds enum value 7. Only the slot
                // numbers matter here, not the order of the assignments.
                _VersionInfoValue[6] = itemInfo.SenderAnotherFPGAFileName;
                _VersionInfoValue[3] = itemInfo.ScanBoardFPGAFileName;
                _VersionInfoValue[4] = itemInfo.ScanBoardModel;
                _VersionInfoValue[5] = itemInfo.SenderModel;
                _VersionInfoValue[7] = itemInfo.ModuleMCUFileName;
                _VersionInfoValue[8] = itemInfo.ScanBoardMCUFileName;
                _VersionInfoValue[9] = itemInfo.ScanBoardMCUModel;
                _VersionInfoValue[10] = itemInfo.ScanBoardFontLib;
                return AddXmlScaleElement(1, _scaleIndex, 11, _VersionInfoName, _VersionInfoValue);
            }
        }

        /// <summary>
        /// 删除 程序的版本信息
        /// </summary>
        /// <param name="itemIndex">索引</param>
        public bool RemoveVersionInfo(int itemIndex)
        {
            lock (lockScaleIndex)
            {
                // Uses the same addressing as GetVersionInfo: Programs element 0, then record
                // itemIndex.
                _scaleIndex[0] = 0;
                _scaleIndex[1] = itemIndex;
                return RemoveXmlScaleElement(1, _scaleIndex);
            }
        }
        #endregion
    }
}

/*
 * Supplies GS6112-specific scan-board configuration and is exported through MEF as a
 * ChipScannerConfigDataBase. It lets the base class configure the board first, then sets the total
 * unit count equal to the shift unit count. OE table building and OE file saving are each
 * delegated to a new ChipGS6112OEFile created on every call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.ChipFile;
using SyveTra.GigabitSystem.Common;
namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Export(typeof(ChipScannerConfigDataBase))]
    public class ChipGS6112ScannerConfigData : ChipScannerConfigDataBase
    {
        private ChipType _chipType;
        public override ChipType ChipType { get { return _chipType; } }

        public override byte ChipLibVersion
        {
            get
            {
                return 0;
            }
        }

        public ChipGS6112ScannerConfigData()
        {
            _chipType = ChipType.GS6112;
        }

        public override void ScanBoardPropertyConfigEx(ref ScanBoardProperty scanProperty)
        {
            // The base configuration must run first so that this TotalUnitNum assignment is the
            // last write.
            base.ScanBoardPropertyConfigEx(ref scanProperty);
            if (scanProperty != null)
            {
                scanProperty.TotalUnitNum = scanProperty.ShiftUnitNum;//GS6112没有消隐方式
            }
        }

        public override byte[] GetNewOETable(ScanBoardProperty scanBoardProp, int minOE)
        {
            ChipGS6112OEFile chipOEFile = new ChipGS6112OEFile();
            return chipOEFile.GetNewOETableData(scanBoardProp, minOE);
        }

        /// <summary>
        /// 生成OE表的文件
        /// </summary>
        /// <param name="oefilename"></param>
        /// <param name="scanBoardProp"></param>
        /// <returns></returns>
        public override bool GetOETableCreateFile(string oefilename, ScanBoardProperty scanBoardProp)
        {
            return (new ChipGS6112OEFile()).SaveAsOETableFile(oefilename, ref scanBoardProp);
        }

        public override List<SendWriteDataPackages> GetOtherSendWriteDataPackages()
        {
            // No extra write packages are sent for this chip, and callers receive null rather than
            // an empty list.
            return null;
        }

        public override byte GetSmartMode(bool isSmartMode, ScreenDriveType screenType)
        {
            // Smart mode yields 0x02 and non-smart mode yields 0, whatever the screen drive type.
            byte retMode = 0x02;
            if (!isSmartMode)
                retMode = 0;

            return retMode;
        }
    }
}

/*
 * Configuration data for chip type 407: it reports a fixed chip type and library version 0, sets a
 * driver function value after the base card configuration, and picks the smart mode byte. The OE
 * table, extended-parameter and extra-package overrides return null, false or the given property
 * unchanged.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipSM16399ScannerConfigData : ChipScannerConfigDataBase
    {
        private readonly ChipType _chipType;
        public override ChipType ChipType
        {
         get { return _chipType; }
        }        
        public override byte ChipLibVersion
        {
            get { return 0; }
        }
        public ChipSM16399ScannerConfigData()
        {
            // Uses the same type number 407 as ChipSM16399SpecialICData.
            _chipType = new ChipType(407, false);
        }

        public override void ScanBoardPropertyConfigEx(ref ScanBoardProperty scanProperty)
        {
            
            // The base configuration runs first, so DriverFucntion 3 replaces whatever it set; a
            // null property skips only this assignment.
            base.ScanBoardPropertyConfigEx(ref scanProperty);
            if (scanProperty!=null)
            {
                scanProperty.DriverFucntion = 3;
            }
            
        }

        public override ScanBoardProperty UpDataExtendParam(ScanBoardProperty scanProperty)
        {
            return scanProperty;
        }

        public override byte[] GetNewOETable(ScanBoardProperty scanBoardProp, int minOE)
        {
            return null;
        }

        public override bool GetOETableCreateFile(string oefilename, ScanBoardProperty scanBoardProp)
        {
            return false;
        }

        public override List<SendWriteDataPackages> GetOtherSendWriteDataPackages()
        {
            return null;
        }

        public override byte GetSmartMode(bool isSmartMode, ScreenDriveType screenType)
        {
            byte smartMode = 1;//默认走910亮度接口
         
            // The result depends only on isSmartMode: 1 when true, 0 when false.
            if (!isSmartMode)
                smartMode = 0;
            return smartMode;
        }

    }
}

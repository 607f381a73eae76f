using System;
using System.IO;
using Common.Log;

namespace SelnoTor.LibManage.Provider
{
    /// <summary>
    /// Temporary files of the colour-coupling correction reports (LibCommon.CALIBRATIONCOLORCOUPLING_TEMP), cleared before a
    /// package import brings new ones, as <see cref="BasicTestProvider"/> does for its files.
    /// </summary>
    public static class CalibrationAccessColorCouplingProvider
    {
        /// <summary>Deletes the top-level files of the temp folder; one that cannot be deleted is logged and skipped.</summary>
        public static void ClearTempFiles()
        {
            if (!Directory.Exists(LibCommon.CALIBRATIONCOLORCOUPLING_TEMP))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(LibCommon.CALIBRATIONCOLORCOUPLING_TEMP))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog("CalibrationAccessColorCouplingProvider.ClearTempFiles", e, ErrLevel.Leve_0, PathEnum.Log);
                }
            }
        }
    }
}

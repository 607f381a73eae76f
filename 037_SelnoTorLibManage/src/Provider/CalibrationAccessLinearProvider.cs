using System;
using System.IO;
using Common.Log;

namespace SelnoTor.LibManage.Provider
{
    /// <summary>
    /// Temporary files of the linear-correction reports (LibCommon.CALIBRATIONLINEAR_TEMP), cleared before a
    /// package import brings new ones, as <see cref="BasicTestProvider"/> does for its files.
    /// </summary>
    public static class CalibrationAccessLinearProvider
    {
        /// <summary>Deletes the top-level files of the temp folder; one that cannot be deleted is logged and skipped.</summary>
        public static void ClearTempFiles()
        {
            if (!Directory.Exists(LibCommon.CALIBRATIONLINEAR_TEMP))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(LibCommon.CALIBRATIONLINEAR_TEMP))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog("CalibrationAccessLinearProvider.ClearTempFiles", e, ErrLevel.Leve_0, PathEnum.Log);
                }
            }
        }
    }
}

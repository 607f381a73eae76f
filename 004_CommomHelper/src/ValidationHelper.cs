/*
 * Length checks for cabinet names, module names and batch numbers, each limiting the UTF-8 encoded
 * form of the string to 30 bytes. The three methods use the same logic and differ only in the
 * title they log.
 */
using Common.Log;
using System;

namespace Commom.Helper
{
    public class ValidationHelper
    {
        public static bool VaildCabName(string str)
        {
            try
            {
                // The limit counts bytes, not characters: 30 ASCII letters pass, while 11
                // three-byte characters (33 bytes) fail. A null string makes GetBytes throw; the
                // exception is logged and the method returns true.
                byte[] array = System.Text.Encoding.UTF8.GetBytes(str);
                if (array != null && array.Length > 30)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                string title = "ValidationHelper.VaildCabName";
                LogHelper.WriteLog(title, ex);
                return true;
            }
        }
        public static bool VaildModuleName(string str)
        {

            try
            {
                byte[] array = System.Text.Encoding.UTF8.GetBytes(str);
                if (array != null && array.Length > 30)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                string title = "ValidationHelper.VaildModuleName";
                LogHelper.WriteLog(title, ex);
                return true;
            }
        }
        public static bool VaildBatchNumber(string str)
        {

            try
            {
                byte[] array = System.Text.Encoding.UTF8.GetBytes(str);
                if (array != null && array.Length > 30)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                string title = "ValidationHelper.VaildBatchNumber";
                LogHelper.WriteLog(title, ex);
                return true;
            }
        }
    }
}

/*
 * Error categories: none, a repeated file, or an exception.
 */
namespace SelnoTor.LibManage.Provider
{
    public enum ErrorInfo
    {
        normal = 0,
        repeatFile,
        exception
    }
}

/*
 * Declares an empty public class with no members in this namespace.
 */
namespace SelnoTor.LibManage
{
    public class baseInfo
    {
    }
}

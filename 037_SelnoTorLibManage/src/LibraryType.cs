/*
 * Kinds of library content, with fixed integer values 0 through 4.
 */
namespace SelnoTor.LibManage
{
    public enum LibraryType
    {
        Library = 0,
        Cabinet = 1,
        Module = 2,
        Program = 3,
        Screen = 4,
    }
}

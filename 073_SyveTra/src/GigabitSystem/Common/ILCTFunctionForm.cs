namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Marks the program's main function window (FormMain implements it); no caller reads
    /// members through it.
    /// </summary>
    public interface ILCTFunctionForm
    {
    }
}

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>Interim values of a smart-setting run (ModuleAutoSetParam.TempParaData); the pages set no member of it.</summary>
    public class TempParameterData
    {
    }
}

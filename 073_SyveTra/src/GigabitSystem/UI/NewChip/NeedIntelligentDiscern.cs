namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>What the smart-setting wizard still has to find out about the module (ModuleAutoSetParam.NeedDiscernItem); the pages set no member of it.</summary>
    public class NeedIntelligentDiscern
    {
    }
}

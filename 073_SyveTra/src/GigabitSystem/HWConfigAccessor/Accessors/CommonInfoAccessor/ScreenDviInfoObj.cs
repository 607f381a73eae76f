namespace SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor
{
    /// <summary>The screens configured on a sending card, as the synchronous accessor (ScreenInfoAccessorNew) returns them.</summary>
    public class ScreenDviInfoObj : SyveTra.GigabitSystem.CommonInfoAccessor.ScreenDviInfoObj
    {
    }
}

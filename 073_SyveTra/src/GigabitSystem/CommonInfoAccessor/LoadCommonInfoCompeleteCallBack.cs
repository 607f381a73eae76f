namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Called once when a common-information read ends; sender is the accessor that read.</summary>
    public delegate void LoadCommonInfoCompeleteCallBack(object sender, CommonInfoCompeleteArgs args);
}

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Called once when a configuration write to the cards ends.</summary>
    public delegate void WriteConfigCompleteCallBack(WriteConfigRes res);
}

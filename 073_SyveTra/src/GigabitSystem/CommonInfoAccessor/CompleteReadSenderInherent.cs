namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Called once when SenderPropertyAccessor.GetInherentSetting ends; userToken is what the caller passed.</summary>
    public delegate void CompleteReadSenderInherent(SenderInherentCallBackInfo info, object userToken);
}

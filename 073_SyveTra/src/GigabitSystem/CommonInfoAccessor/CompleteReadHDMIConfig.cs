namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Called once when SenderPropertyAccessor.GetHDMISetting ends; userToken is what the caller passed.</summary>
    public delegate void CompleteReadHDMIConfig(HDMIConfigCallBackInfo info, object userToken);
}

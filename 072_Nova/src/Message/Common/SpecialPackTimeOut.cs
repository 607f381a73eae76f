namespace Nova.Message.Common
{
    /// <summary>Seconds a special pack may take.</summary>
    public static class SpecialPackTimeOut
    {
        public const ushort SAVE_PARAMS_TIMEOUT = 10;
    }
}

namespace Nova.Message.Common
{
    /// <summary>Ids of the special packs: groups of requests that make one long operation of the device.</summary>
    public static class SpecialPackID
    {
        /// <summary>Saving the parameters of sending and receiving cards to their flash.</summary>
        public const byte SAVE_PARAMS_ID = 1;
    }
}

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Conversions of sending-card register values.</summary>
    public static class CommonHelper
    {
        /// <summary>
        /// The HDR mode held in the sending card's HDR state byte (0x02200117): the byte is the
        /// mode number, 0 for HDR off.
        /// </summary>
        public static byte GetHDRMode(byte state)
        {
            return state;
        }
    }
}

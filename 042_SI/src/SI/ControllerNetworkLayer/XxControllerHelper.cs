/*
 * Builds a buffer of the given length filled with 0xFF bytes; length 3 gives FF FF FF, and zero
 * gives an empty array.
 */
namespace SI.ControllerNetworkLayer
{
    public class XxControllerHelper
    {
        public static byte[] MakeClearPrimaryData(int parametersLength)
        {
            var buffer = new byte[parametersLength];
            for (int i = 0; i < parametersLength; i++)
            {
                buffer[i] = 0xff;
            }
            return buffer;
        }
    }
}

/*
 * Holds two delay constants in milliseconds, 10 and 500.
 */
namespace Common.Params
{
    public static class ConstValueSleepTime
    {
        //10毫秒
        public const int TenMillonSencond = 10;

        //500毫秒
        public const int FiveHMillonSencond = 500;
    }
}

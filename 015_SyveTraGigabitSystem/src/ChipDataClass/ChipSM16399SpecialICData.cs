/*
 * Supplies chip type 407 and three fixed strings of hexadecimal characters exposed as the RAM A, B
 * and D contents for this chip. The getters compute nothing from the card, so every read returns
 * the same text.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipSM16399SpecialICData : ChipSpecialICDataBase
    {
        #region PWM时间类
        public override ChipType ChipType
        {
            // Builds a new ChipType on every read, with the same 407 value that
            // ChipSM16399ScannerConfigData uses.
            get { return new ChipType(407, false); }
        }
        public override string RamAStr //PWM参数
        {
            get
            {
                // Joining literal pieces with + forms one constant string; the pieces only group
                // the text, and the letter case of the hex digits is returned exactly as written.
                return "03808000" +
                "018606240380801007111c50" +//时间类
                "1b808025428804851b808039428804851b80804ac28804851b80805b428804851b80806c428804851b80807d428804851b80808e4288048503880091408404850000a29200820404000080bf008204040000000000000000000000000000000000000000000000000000000000000000" +

                "0380810001860624" +//亮度类
                "0380811007111c50" +
                "1B808125428804851B808139428804851B80814Ac28804851B80815B428804851B80816C428804851B80817D428804851B80818E428804850000819F00820404";
            }
        }
        public override string RamBStr //去drop时间
        {
            get
            {
                return "00808000"
                + "0000002400808010000000"
                + "508280802100"
                + "0000070080a22200000006"
                + "0000c42400000004"
                + "000080"
                + "5f000000"
                + "04";
            }
        }

        public override string RamDStr //消影
        {
            get
            {
                return "01808000050e14400180801007121c50198380258288048500"
                    + "00a233008204080180804103"
                    + "8b0e340084005005"
                    + "0e1440018080610082021000"
                    + "840070050e144000"
                    + "80a2430082040801808091048c"
                    + "1230008400a0050e1440018080b1"
                    + "00820210008400c0050e1440"
                    + "0080a293008202100080809f"
                    + "00820408";
            }
        }      

        #endregion
    }
}

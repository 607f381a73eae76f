/*
 * A plain text description of a chip, its type, maker, version, notes, update time and full name,
 * with no logic.
 */
namespace ChipCommon.Model
{
    public class ChipModel
    {
        public string ChipName { get; set; }

        public string ChipType { get; set; }

        public string ChipCompany { get; set; }

        public string ChipVersion { get; set; }

        public string ChipDesc { get; set; }

        public string ChipUpdateTime { get; set; }

        public string FullName { get; set; }
    }
}

using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace ChipCommon.Model.LSExtend
{
    /// <summary>
    /// Which chips (by name) take which variant of a native LS SDK call. The lists are read from
    /// CommonData\SDKRelation.json beside the program ({"SetError1st": ["ICN2053", ...], ...});
    /// without that file every list is empty, so no chip takes a special variant.
    /// </summary>
    public static class SDKRelation
    {
        private static readonly Dictionary<string, List<string>> Relations = Load();

        public static List<string> SetSystemClock6619MCup => Get(nameof(SetSystemClock6619MCup));

        public static List<string> GetOELevel => Get(nameof(GetOELevel));

        public static List<string> SetOELoLevel => Get(nameof(SetOELoLevel));

        public static List<string> SetMinPulseGamma => Get(nameof(SetMinPulseGamma));

        public static List<string> SetFirstLine9929 => Get(nameof(SetFirstLine9929));

        public static List<string> SetBrightBFNew => Get(nameof(SetBrightBFNew));

        public static List<string> SetColBlankingStatus6619 => Get(nameof(SetColBlankingStatus6619));

        public static List<string> SetError1st => Get(nameof(SetError1st));

        public static List<string> SetError2nd => Get(nameof(SetError2nd));

        public static List<string> SetSendMode => Get(nameof(SetSendMode));

        private static List<string> Get(string name)
        {
            return Relations.TryGetValue(name, out List<string> list) && list != null ? list : new List<string>();
        }

        private static Dictionary<string, List<string>> Load()
        {
            string path = Path.Combine(ChipCommon.ConstValue.PMDataFolder, "SDKRelation.json");
            if (!File.Exists(path))
            {
                return new Dictionary<string, List<string>>();
            }
            return JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(File.ReadAllText(path)) ?? new Dictionary<string, List<string>>();
        }
    }
}

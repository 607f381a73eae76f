// Stand-in for the Aladdin HASP dongle API (a device and its vendor runtime, which can't be had
// here). It reports that no dongle is present: every login and query answers HaspNotFound.
using System;

namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7
    }

    public enum HaspFileId
    {
        ReadOnly = 0xfff2,
        ReadWrite = 0xfff4
    }

    public class HaspFeature
    {
        public int FeatureId { get; private set; }

        public static HaspFeature FromFeature(int featureId)
        {
            return new HaspFeature { FeatureId = featureId };
        }
    }

    public class Hasp
    {
        public const string SessionInfo = "<haspformat format=\"sessioninfo\"/>";

        public Hasp()
        {
        }

        public Hasp(HaspFeature feature)
        {
        }

        public HaspStatus Login(string vendorCode, string scope) => HaspStatus.HaspNotFound;
        public bool IsLoggedIn() => false;
        public HaspStatus Logout() => HaspStatus.HaspNotFound;
        public HaspStatus GetSessionInfo(string format, ref string info) => HaspStatus.HaspNotFound;
        public HaspStatus GetRtc(ref DateTime time) => HaspStatus.HaspNotFound;
        public HaspFile GetFile(HaspFileId fileId) => new HaspFile();

        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info) => HaspStatus.HaspNotFound;
    }

    public class HaspFile
    {
        public bool IsLoggedIn() => false;
        public HaspStatus Read(byte[] buffer, int offset, int count) => HaspStatus.HaspNotFound;
    }
}

using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>The identity of a receiving card: the user's ID for it and a unique GUID.</summary>
    [Serializable]
    public class ScannerIDInfo : ICloneable
    {
        public bool IsValid { get; set; }

        public string UserModeID { get; set; }

        public Guid ScannerGUID { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

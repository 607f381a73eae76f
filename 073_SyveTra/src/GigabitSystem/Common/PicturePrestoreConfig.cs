using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Picture pre-store settings of one screen, kept in ProgramConfig.PicturePrestoreConfigDict
    /// and edited by the pre-store window.
    /// </summary>
    [Serializable]
    public class PicturePrestoreConfig
    {
    }
}

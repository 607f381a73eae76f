using System;

namespace SyveTra.GigabitSystem.Common
{
    [Serializable]
    public class SenderProperty
    {
    }
}

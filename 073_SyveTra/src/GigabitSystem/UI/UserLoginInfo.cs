using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>Who is logged in to the main window (plain, advanced, debugger, demo, asynchronous device...).</summary>
    public class UserLoginInfo
    {
        public UserLoginType UserLoginType { get; set; }
    }
}

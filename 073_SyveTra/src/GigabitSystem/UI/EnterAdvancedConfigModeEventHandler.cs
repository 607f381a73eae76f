/*
 * Signature of handlers that receive the request to enter advanced configuration.
 */
namespace SyveTra.GigabitSystem.UI
{
    public delegate void EnterAdvancedConfigModeEventHandler(object sender, EnterAdvancedConfigModeEventArgs args);
}

/*
 * Signature for handlers that get a NotifyRegisterErrorEventArgs carrying the error text.
 */
namespace SyveTra.Message.Client
{
    public delegate void NotifyRegisterErrEventHandler(object sender, NotifyRegisterErrorEventArgs e);
}

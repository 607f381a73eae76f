/*
 * Signature of the handlers for CompleteConnectEquipment, called once per reported port.
 */
namespace SyveTra.Message.Client
{
    public delegate void ConnectEquipmentEventHandler(object sender, ConnectEquipmentEventArgs e);
}

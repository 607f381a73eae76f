using System;

namespace SyveTra.Message.Client
{
    /// <summary>
    /// Raised for each sending card found on a port while connecting.
    /// </summary>
    public class ConnectEquipmentEventArgs : EventArgs
    {
        public ConnectEquipmentEventArgs(string portName)
        {
            PortName = portName;
        }

        /// <summary>Port (equipment key) of the card that connected.</summary>
        public string PortName { get; private set; }

        /// <summary>The same port, under the name the main window reads.</summary>
        public string Comport
        {
            get { return PortName; }
        }
    }
}

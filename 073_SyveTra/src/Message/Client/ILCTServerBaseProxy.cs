using System;
using System.Collections.Generic;
using Nova.Message.Common;

namespace SyveTra.Message.Client
{
    /// <summary>
    /// What the program asks of a device-service proxy: the equipment it holds, connecting, and
    /// register requests that complete through each request's handler.
    /// </summary>
    public interface ILCTServerBaseProxy
    {
        /// <summary>Sending cards the service holds, keyed by port name.</summary>
        Dictionary<string, EquipmentInfo> EquipmentTable { get; }

        bool IsRegisted { get; }

        /// <summary>Milliseconds between handshakes with the service while auto-connect is on.</summary>
        int HandshakeServerProviderInterval { get; set; }

        event NotifyRegisterErrEventHandler NotifyRegisterErrEvent;

        event EventHandler CompleteConnectAllController;

        event ConnectEquipmentEventHandler CompleteConnectEquipment;

        event EventHandler EquipmentChangeEvent;

        void Initalize();

        void Terminate();

        bool ConnectController();

        bool ConnectController(string portName);

        bool SetAutoConnectSwitch(bool isOpen);

        bool SendRequestWriteData(PackageRequestWriteData request);

        bool SendRequestReadData(PackageRequestReadData request);

        bool SendRequestReadFile(PackageRequestReadFile request);

        bool SendRequestWriteFile(PackageRequestWriteFile request);

        /// <summary>
        /// Starts a special pack: requests carrying its id may take its timeout; offset is the
        /// number of requests queued ahead of it.
        /// </summary>
        bool SendStartRequestSpecialPacke(SpecialPackageRequest specialPack, out int offset);

        /// <summary>Lock of EquipmentTable: held by the proxy while it replaces the table, by callers to read it consistently.</summary>
        object EquimentObject { get; }
    }
}

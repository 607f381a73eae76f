/*
 * Plugs U-Server into DataAccessorServerBase: the base picks the equipment and sub-card, and each
 * override makes one call on the UServerService singleton at the equipment's IP.
 */
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer;
using Singleton;
using System.Collections.Generic;

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// Sends and reads PackageRequestV3 packages through U-Server (the local device service that
    /// fronts the controllers), card by card.
    /// </summary>
    public class DataAccessorUServer : DataAccessorServerBase<DataAccessorUServer>
    {
        protected override bool WriteCard(AbstractEquipment equipment, PackageRequestV3 package, int subCardId, bool isBroadcast, int clientTimeout)
        {
            // The card is addressed by OutputId and Index. isBroadcast is not passed, so U-Server
            // gets a broadcast only as the sub-card 255 that SendData picks.
            return NormalSingleton<UServerService>.Instance.WriteData(equipment.IpAddress, new SelfTestWriteUServer((int)equipment.OutputId, (int)equipment.Index, (int)package.ScanboardAddr, subCardId, package.DataThree), clientTimeout);
        }

        protected override bool PutBin(string ip, List<ulong> idList, string bin)
        {
            return NormalSingleton<UServerService>.Instance.MxPutBinAsyncUServer(ip, idList, bin, true);
        }

        protected override string ReadCard(AbstractEquipment equipment, PackageRequestV3 package, int subCardId)
        {
            // The text goes back as it is; ReadData decodes it from Base64.
            return NormalSingleton<UServerService>.Instance.GetData(equipment.IpAddress, new SelfTestReadUServer((int)equipment.OutputId, (int)equipment.Index, (int)package.ScanboardAddr, subCardId, package.Length));
        }
    }
}

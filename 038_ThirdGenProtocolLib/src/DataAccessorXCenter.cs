/*
 * Plugs X-Center into DataAccessorServerBase the same way: the base chooses the equipment and
 * sub-card, and each override makes one call on the XCenterService singleton at the equipment's
 * IP, with the card addressed by OutputId and Index.
 */
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer.XCenter;
using Singleton;
using System.Collections.Generic;

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// Sends and reads PackageRequestV3 packages through X-Center (the big-screen centre that
    /// fronts the controllers), card by card.
    /// </summary>
    public class DataAccessorXCenter : DataAccessorServerBase<DataAccessorXCenter>
    {
        protected override bool WriteCard(AbstractEquipment equipment, PackageRequestV3 package, int subCardId, bool isBroadcast, int clientTimeout)
        {
            // Unlike the U-Server request, this one also carries the isBroadcast flag, and it
            // keeps the register address as a uint.
            return NormalSingleton<XCenterService>.Instance.WriteData(equipment.IpAddress, new SelfTestWriteRequestCard((int)equipment.OutputId, (int)equipment.Index, package.ScanboardAddr, package.DataThree, 0, isBroadcast, subCardId), clientTimeout);
        }

        protected override bool PutBin(string ip, List<ulong> idList, string bin)
        {
            return NormalSingleton<XCenterService>.Instance.MxPutBinAsyncXCenter(ip, idList, bin, true);
        }

        protected override string ReadCard(AbstractEquipment equipment, PackageRequestV3 package, int subCardId)
        {
            // ReadData reports an empty answer as CommunicationError.
            return NormalSingleton<XCenterService>.Instance.ReadData(equipment.IpAddress, new SelfTestReadRequestCard((int)equipment.OutputId, (int)equipment.Index, package.ScanboardAddr, package.Length, 0, subCardId));
        }
    }
}

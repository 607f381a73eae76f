/*
 * Declares the transport contract for sending packages to equipment and reading them back. All
 * send methods return a PackageResult, and ReadData wraps its state and bytes in a
 * PackageReadResult. The overloads differ in how they target devices: a list of equipment, a
 * single equipment, broadcast flags, or a device type.
 */
using Nova.DMLayer.Object.ScanBoard;
using SI.ControllerMode.Equipment;
using System.Collections.Generic;

namespace ProtocalLibComomon
{
    public interface IDataAccessor
    {
        /// <summary>
        /// By default this targets the public device, uses no explicit equipment list, does not
        /// broadcast, polls, and waits 30000 for the client.
        /// </summary>
        PackageResult SendData(IPackage package, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000,bool isSingleCardBoardcast = false, bool isPolling=true);

        /// <summary>
        /// Reads from a single equipment rather than a list, so one call yields one data buffer.
        /// </summary>
        PackageReadResult ReadData(IPackage package, bool isPublicDevice = true, AbstractEquipment Equipment = null, int clientTimeout = 30000);

        /// <summary>
        /// Takes no client timeout parameter, unlike SendData.
        /// </summary>
        PackageResult SendBinData(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, bool isPolling = true);

        /// <summary>
        /// 直连新协议发送鉴屏命令
        /// </summary>
        /// <param name="package"></param>
        /// <param name="isPublicDevice"></param>
        /// <param name="listEquipment"></param>
        /// <param name="isBroadcast"></param>
        /// <param name="clientTimeout"></param>
        /// <param name="isSingleCardBoardcast"></param>
        /// <returns></returns>
        PackageResult SendDataNew(IPackage package, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardcast = false, byte deviceType = (byte)DeviceType.ReceiveCard);

        /// <summary>
        /// Despite its name, listEquipment is a single AbstractEquipment, and isPortBroadcast is an
        /// extra targeting option.
        /// </summary>
        PackageResult SendDataByCard(IPackage iPackage, bool isPublicDevice = true, AbstractEquipment listEquipment = null, bool isBroadcast = false, bool isPortBroadcast = false, int clientTimeout = 30000);

        /// <summary>
        /// Has no isPublicDevice flag and targets devices only through the equipment and the two
        /// broadcast flags.
        /// </summary>
        PackageResult SendDataByCastMode(IPackage iPackage, AbstractEquipment listEquipment = null, bool isBroadcast = false, bool isPortBroadcast = false, int clientTimeout = 30000);

        /// <summary>
        /// 目的数据集合
        /// </summary>
        /// <param name="package"></param>
        /// <param name="equipments"></param>
        /// <param name="packages"></param>
        /// <returns></returns>
        PackageResult SendDataSmartSetting(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000,bool isSingleCardBoardCast = false);
    }
}

using DeviceLogHelper;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using SI.MarsProxy.Mars;
using Singleton;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// Sends and reads PackageRequestV3 packages through the device service (014's
    /// LCTMarsServerProxy, "Mars"), which writes to the receiving cards behind a sending card.
    /// An equipment's IpAddress is the sending card's name on this route (its port name); the
    /// card is OutputId (port) and Index (card) on it. Any other package gets ProtocolUnSupported.
    /// </summary>
    public class DataAccessorMars : AbstractService<DataAccessorMars>
    {
        /// <summary>Sender, port and card numbers that reach every card.</summary>
        private const byte AllSenders = 255;
        private const byte AllPorts = 255;
        private const ushort AllCards = 65535;

        public PackageResult SendData(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false)
        {
            PackageRequestV3 package = iPackage as PackageRequestV3;
            if (package == null)
            {
                return PackageResult.ProtocolUnSupported;
            }
            List<AbstractEquipment> equipments = Targets(isPublicDevice, listEquipment);
            if (equipments.Count == 0)
            {
                DeviceLog.LogResult(PackageResult.ParameterError);
                return PackageResult.ParameterError;
            }
            if (isBroadcast)
            {
                equipments = equipments.Take(1).ToList();
            }
            PackageResult result = PackageResult.Success;
            foreach (AbstractEquipment equipment in equipments)
            {
                if (!Write(package, equipment, isBroadcast, false))
                {
                    result = PackageResult.CommunicationError;
                    break;
                }
            }
            DeviceLog.LogResult(result);
            return result;
        }

        /// <summary>
        /// A bin package (see PackageRequestV3Ex.ToBinPackage) is written request by request, each
        /// followed by its own sleep.
        /// </summary>
        public PackageResult SendBinData(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false)
        {
            PackageRequestV3 bin = iPackage as PackageRequestV3;
            if (bin == null)
            {
                return PackageResult.ProtocolUnSupported;
            }
            List<PackageRequestV3> packages = bin.FromBinPackage();
            if (packages.Count == 0)
            {
                DeviceLog.LogResult(PackageResult.CommonDataError);
                return PackageResult.CommonDataError;
            }
            foreach (PackageRequestV3 package in packages)
            {
                PackageResult result = SendData(package, isPublicDevice, listEquipment, isBroadcast);
                if (result != PackageResult.Success)
                {
                    return result;
                }
                if (package.SleepTime > 0)
                {
                    Thread.Sleep(package.SleepTime);
                }
            }
            return PackageResult.Success;
        }

        public PackageReadResult ReadData(IPackage iPackage, bool isPublicDevice = true, AbstractEquipment Equipment = null, int clientTimeout = 5000)
        {
            var readResult = new PackageReadResult();
            PackageRequestV3 package = iPackage as PackageRequestV3;
            if (package == null || package.Length == 0)
            {
                readResult.State = PackageResult.ProtocolUnSupported;
                return readResult;
            }
            AbstractEquipment equipment = isPublicDevice ? SelectedEquipmentManager.Instance.SelectedEquipmentList?.FirstOrDefault() : Equipment;
            string sender = SenderOf(equipment);
            if (sender == null)
            {
                readResult.State = PackageResult.EquipmentNoneConnected;
                DeviceLog.LogResult(readResult);
                return readResult;
            }
            byte[] data;
            bool read = LCTMarsServerProxy.Instance.ReadData(out data, package.ScanboardAddr, package.Length, sender, (byte)equipment.OutputId, (ushort)equipment.Index, clientTimeout);
            if (read && data != null && data.Length > 0)
            {
                readResult.State = PackageResult.Success;
                readResult.Data = data;
            }
            else
            {
                readResult.State = PackageResult.CommunicationError;
            }
            DeviceLog.LogResult(readResult);
            return readResult;
        }

        /// <summary>
        /// Writes to one card, to every card on its port (isPortBroadcast) or to every card
        /// (isBroadcast); the selection's first equipment when isPublicDevice.
        /// </summary>
        public PackageResult SendDataByCard(IPackage iPackage, bool isPublicDevice = true, AbstractEquipment listEquipment = null, bool isBroadcast = false, bool isPortBroadcast = false)
        {
            PackageRequestV3 package = iPackage as PackageRequestV3;
            if (package == null)
            {
                return PackageResult.ProtocolUnSupported;
            }
            AbstractEquipment equipment = isPublicDevice ? SelectedEquipmentManager.Instance.SelectedEquipmentList?.FirstOrDefault() : listEquipment;
            if (equipment == null)
            {
                DeviceLog.LogResult(PackageResult.ParameterError);
                return PackageResult.ParameterError;
            }
            PackageResult result = Write(package, equipment, isBroadcast, isPortBroadcast) ? PackageResult.Success : PackageResult.CommunicationError;
            DeviceLog.LogResult(result);
            return result;
        }

        /// <summary>
        /// The cast mode picks one card, its port or every card, like SendDataByCard on the given
        /// equipment.
        /// </summary>
        public PackageResult SendDataByCastMode(IPackage iPackage, AbstractEquipment listEquipment = null, bool isBroadcast = false, bool isPortBroadcast = false, int clientTimeout = 30000)
        {
            return SendDataByCard(iPackage, listEquipment == null, listEquipment, isBroadcast, isPortBroadcast);
        }

        private static bool Write(PackageRequestV3 package, AbstractEquipment equipment, bool isBroadcast, bool isPortBroadcast)
        {
            byte[] data = package.DataThree == null || package.DataThree.Length == 0 ? new byte[1] : package.DataThree;
            int timeout = package.Timeout > 0 ? package.Timeout : 10000;
            if (isBroadcast)
            {
                return LCTMarsServerProxy.Instance.WriteAllEquipmentsData(data, package.ScanboardAddr, AllSenders, AllPorts, AllCards, timeout);
            }
            string sender = SenderOf(equipment);
            if (sender == null)
            {
                return false;
            }
            ushort cardIndex = isPortBroadcast ? AllCards : (ushort)equipment.Index;
            return LCTMarsServerProxy.Instance.WriteData(data, package.ScanboardAddr, sender, 0, (byte)equipment.OutputId, cardIndex, timeout);
        }

        /// <summary>
        /// The sending card the equipment hangs on: the device service's equipment named by its
        /// IpAddress, else the only one the service holds; null when there is none.
        /// </summary>
        private static string SenderOf(AbstractEquipment equipment)
        {
            if (equipment == null)
            {
                return null;
            }
            var equipments = LCTMarsServerProxy.Instance.Equipments;
            if (equipments == null || equipments.Count == 0)
            {
                return null;
            }
            var named = equipments.FirstOrDefault(e => e.PortName == equipment.IpAddress || e.Name == equipment.IpAddress);
            if (named != null)
            {
                return named.PortName;
            }
            return equipments.Count == 1 ? equipments[0].PortName : null;
        }

        private static List<AbstractEquipment> Targets(bool isPublicDevice, List<AbstractEquipment> listEquipment)
        {
            List<AbstractEquipment> list = isPublicDevice ? SelectedEquipmentManager.Instance.SelectedEquipmentList : listEquipment;
            return list == null ? new List<AbstractEquipment>() : list.Where(c => c != null).ToList();
        }

        /// <summary>
        /// The requests a parameter bin (as SendBinData carries it, the records of ToBinPackage)
        /// is made of, in order.
        /// </summary>
        public List<IPackage> ChangeBinToPackages(byte[] binData)
        {
            return new PackageRequestV3 { DataThree = binData }.FromBinPackage().Cast<IPackage>().ToList();
        }
    }
}

using DeviceLogHelper;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using Singleton;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// Sends and reads PackageRequestV3 packages card by card through a service that fronts the
    /// controllers (U-Server, X-Center: the derived class makes the service's calls); any other
    /// package gets ProtocolUnSupported. isPublicDevice picks the current selection, otherwise the
    /// caller's equipment.
    /// </summary>
    public abstract class DataAccessorServerBase<T> : AbstractService<T> where T : class, new()
    {
        /// <summary>Writes the package's data to one card of the equipment; false when the service fails.</summary>
        protected abstract bool WriteCard(AbstractEquipment equipment, PackageRequestV3 package, int subCardId, bool isBroadcast, int clientTimeout);

        /// <summary>Sends a bin (Base64) through the equipment at ip to the cards of idList.</summary>
        protected abstract bool PutBin(string ip, List<ulong> idList, string bin);

        /// <summary>Reads the package's Length bytes from one card; the answer is Base64 text, empty on failure.</summary>
        protected abstract string ReadCard(AbstractEquipment equipment, PackageRequestV3 package, int subCardId);

        public PackageResult SendData(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardCast = false, bool isPolling = true)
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
            // A broadcast goes once, through the first equipment, to every card (sub-card 255
            // unless only the single card board is meant).
            if (isBroadcast)
            {
                equipments = equipments.Take(1).ToList();
            }
            PackageResult result = PackageResult.Success;
            foreach (AbstractEquipment equipment in equipments)
            {
                int subCardId = isBroadcast && !isSingleCardBoardCast ? 255 : SubCardIdOf(package, equipment);
                if (!WriteCard(equipment, package, subCardId, isBroadcast, clientTimeout))
                {
                    result = PackageResult.CommunicationError;
                    break;
                }
            }
            DeviceLog.LogResult(result);
            return result;
        }

        /// <summary>
        /// The bin package goes in one call, addressed to the first equipment, for the ids of all
        /// of them; its data travels as Base64.
        /// </summary>
        public PackageResult SendBinData(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, bool isPolling = true)
        {
            PackageRequestV3 package = iPackage as PackageRequestV3;
            if (package == null || package.DataThree == null || package.DataThree.Length == 0)
            {
                return PackageResult.ProtocolUnSupported;
            }
            List<AbstractEquipment> equipments = Targets(isPublicDevice, listEquipment);
            if (equipments.Count == 0)
            {
                DeviceLog.LogResult(PackageResult.ParameterError);
                return PackageResult.ParameterError;
            }
            List<ulong> idList = equipments.Select(c => c.Id).ToList();
            bool sent = PutBin(equipments[0].IpAddress, idList, Convert.ToBase64String(package.DataThree));
            DeviceLog.LogResult(sent);
            return sent ? PackageResult.Success : PackageResult.CommunicationError;
        }

        /// <summary>
        /// Reads Length bytes at ScanboardAddr of one equipment; the answer is Base64 text.
        /// </summary>
        public PackageReadResult ReadData(IPackage iPackage, bool isPublicDevice = true, AbstractEquipment Equipment = null, int clientTimeout = 30000)
        {
            var readResult = new PackageReadResult();
            PackageRequestV3 package = iPackage as PackageRequestV3;
            if (package == null || package.Length == 0)
            {
                readResult.State = PackageResult.ProtocolUnSupported;
                return readResult;
            }
            AbstractEquipment equipment = isPublicDevice ? SelectedEquipmentManager.Instance.SelectedEquipmentList?.FirstOrDefault() : Equipment;
            if (equipment == null)
            {
                readResult.State = PackageResult.ParameterError;
                DeviceLog.LogResult(readResult);
                return readResult;
            }
            string text = ReadCard(equipment, package, SubCardIdOf(package, equipment));
            if (string.IsNullOrEmpty(text))
            {
                readResult.State = PackageResult.CommunicationError;
            }
            else
            {
                try
                {
                    readResult.Data = Convert.FromBase64String(text);
                    readResult.State = PackageResult.Success;
                }
                catch (FormatException)
                {
                    readResult.State = PackageResult.CommonDataError;
                }
            }
            DeviceLog.LogResult(readResult);
            return readResult;
        }

        private static List<AbstractEquipment> Targets(bool isPublicDevice, List<AbstractEquipment> listEquipment)
        {
            List<AbstractEquipment> list = isPublicDevice ? SelectedEquipmentManager.Instance.SelectedEquipmentList : listEquipment;
            return list == null ? new List<AbstractEquipment>() : list.Where(c => c != null).ToList();
        }

        /// <summary>
        /// A card package names its sub-card; otherwise it is the cabinet's output card.
        /// </summary>
        private static int SubCardIdOf(PackageRequestV3 package, AbstractEquipment equipment)
        {
            if (package is PackageRequestCardV3 card)
            {
                return card.SubCardID;
            }
            return (equipment as MxControllerEquipment)?.CabinetInfo?.OutputCardID ?? 0;
        }
    }
}

using System;
using System.Linq;
using Nova.DMLayer.Object.ScanBoard;
using SI.ControllerMode.Equipment;
using SI.ControllerNetworkLayer;
using Singleton;

namespace SelnoTor.Send
{
    /// <summary>
    /// Sends a cabinet's parameter bin to the selected receiving cards through the controller's
    /// receiving-card bin request. The bin is the one the cabinet carries (<see cref="ReceiverCard.Bin"/>,
    /// as a cabinet package brings it).
    /// </summary>
    public class ScanBdPropertySendData : AbstractService<ScanBdPropertySendData>
    {
        /// <summary>False when the card has no bin, nothing is selected, or the controller refuses.</summary>
        public bool SendBinData(ReceiverCard receiverCard, bool isRefreshCard)
        {
            var selected = SelectedEquipmentManager.Instance.SelectedEquipmentList;
            if (receiverCard?.Bin == null || receiverCard.Bin.Length == 0 || selected == null || selected.Count == 0)
            {
                return false;
            }
            var idList = selected.Select(e => e.Id).ToList();
            return XxControllerCabinetController.Instance.MxPutCabinetRvCardBinAsync(selected[0].IpAddress, idList, Convert.ToBase64String(receiverCard.Bin), isRefreshCard);
        }
    }
}

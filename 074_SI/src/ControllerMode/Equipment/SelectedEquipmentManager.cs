using Singleton;
using System.Collections.Generic;
using System.Linq;

namespace SI.ControllerMode.Equipment
{
    /// <summary>
    /// The equipment the user selected and how the program reaches it; every accessor reads the
    /// route from here on each send.
    /// </summary>
    public class SelectedEquipmentManager : AbstractService<SelectedEquipmentManager>
    {
        public List<AbstractEquipment> SelectedEquipmentList { get; set; } = new List<AbstractEquipment>();

        public EquipmentConnectionMode SelectedEquipmentConnectionMode { get; set; } = EquipmentConnectionMode.Offline;

        /// <summary>Equipment handed over by another program; used instead of the selection when IsFromOther.</summary>
        public AbstractEquipment SelectedEquipmentFromOther { get; set; }

        public bool IsFromOther { get; set; }

        public bool IsXCenter { get; set; }

        public bool IsUServer { get; set; }

        public bool IsBroadcast { get; set; }

        /// <summary>Every connected controller is selected: writes go to all of them.</summary>
        public bool IsSelectAll { get; set; }

        public bool IsSingleCardBoardCast { get; set; }

        /// <summary>Sends go through a sending card's port (bin route) instead of card by card.</summary>
        public bool IsPortMode { get; set; }

        /// <summary>The cabinets hold several sub-cards, addressed by CardId / the cabinet's OutputCardID.</summary>
        public bool IsMultiCard { get; set; }

        public int CardId { get; set; }

        /// <summary>
        /// IP address of the device the program is connected to: the equipment handed over by
        /// another program when IsFromOther, else the first selected one; null when there is none.
        /// </summary>
        public string ConnectionDevice
        {
            get { return (IsFromOther ? SelectedEquipmentFromOther : SelectedEquipmentList?.FirstOrDefault())?.IpAddress; }
        }

        /// <summary>The controller speaks the newer (multi-card) protocol.</summary>
        public bool IsXserverNewProtocol { get; set; }
    }
}

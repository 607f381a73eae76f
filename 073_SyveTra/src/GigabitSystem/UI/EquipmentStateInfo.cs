namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// One output port of a sending card and the number of receiving cards found behind it, as
    /// parsed by the main window from the sending card's scan-card count reply.
    /// </summary>
    public class EquipmentStateInfo
    {
        /// <summary>Sending card index, from 1.</summary>
        public int SenderIndex { get; set; }

        /// <summary>Output port index, from 1.</summary>
        public int PortIndex { get; set; }

        /// <summary>Receiving (scan) cards counted on the port.</summary>
        public int ScandBordCount { get; set; }
    }
}

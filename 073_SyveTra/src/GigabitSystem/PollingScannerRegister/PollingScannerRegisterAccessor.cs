namespace SyveTra.GigabitSystem.PollingScannerRegister
{
    /// <summary>Polls receiving cards of a screen for the first one that answers.</summary>
    public class PollingScannerRegisterAccessor
    {
        /// <summary>Where a receiving card that answered sits: comm port, sending card, output port, card.</summary>
        public class PackInfo
        {
            public string Com { get; set; }

            public int Sender { get; set; }

            public int Port { get; set; }

            public int Scanner { get; set; }
        }
    }
}

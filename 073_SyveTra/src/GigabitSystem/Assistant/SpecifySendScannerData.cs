namespace SyveTra.GigabitSystem.Assistant
{
    /// <summary>One write meant for one receiving card (or one port's cards, by broadcast).</summary>
    public class SpecifySendScannerData
    {
        public SpecifySendScannerData(ScannerAddr scanner, WriteDataStruct writeData)
        {
            Scanner = scanner;
            WriteData = writeData;
        }

        public ScannerAddr Scanner { get; }

        public WriteDataStruct WriteData { get; }
    }
}

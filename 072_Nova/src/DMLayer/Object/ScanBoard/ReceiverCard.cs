namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// A receiving (scan) card's parameters: the constant part written to the card and the
    /// variable part kept by the program.
    /// </summary>
    public class ReceiverCard
    {
        public ReceiverCardConstData ConstData { get; set; } = new ReceiverCardConstData();
        public ReceiverCardVarData VarData { get; set; } = new ReceiverCardVarData();
    }
}

namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// MG2.0 (magic grey) parameters of the card.
    /// </summary>
    public class MG20Param
    {
        public double[] MaxPam { get; set; }
        public double[] MinPam { get; set; }
    }
}

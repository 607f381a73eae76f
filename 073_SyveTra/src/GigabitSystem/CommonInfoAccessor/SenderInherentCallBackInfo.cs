namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>What a sending card reports of itself: maker and model.</summary>
    public class SenderInherentCallBackInfo
    {
        public ReadConfigRes ReadRes { get; set; }

        public int CompanyID { get; set; }

        public int ModelID { get; set; }
    }
}

namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// One cabinet of GET /unico/v1/cabinet/info-v2; cabinetID is a decimal string.
    /// </summary>
    public class CardInfoUserver
    {
        public string cabinetID { get; set; }

        public int cabinetIndex { get; set; }

        public CabinetIdObj cabinetIdObj { get; set; }

        public CabinetBaseInfo cabinetBaseInfo { get; set; }

        public CabinetPhysicalInfo cabinetPhysicalInfo { get; set; }
    }
}

namespace Nova.DMLayer.Object.ScanBoard.Mode
{
    /// <summary>
    /// The NCP soft space of a receiving card: the release information of the package the
    /// cabinet came from.
    /// </summary>
    public class NcPSoftSpaceMode
    {
        /// <summary>Solution type of an irregular cabinet (0 for a regular one).</summary>
        public ushort CabinetSolutionTypeId { get; set; }
    

        /// <summary>Whether the soft space holds package information (tag 0x5A).</summary>
        public bool NcpValid { get; set; }
        public byte NCPValidTag { get; set; }

        /// <summary>Layout version of the soft space (0x10).</summary>
        public byte NCPSoftSpaceVerision { get; set; }

        /// <summary>Firmware version of the package: major.minor.revise.last, and the cabinet file's amendment number.</summary>
        public byte NcpMajorVerSion { get; set; }
        public byte NcpMinorVerSion { get; set; }
        public byte NcpReviseVerSion { get; set; }
        public byte NcpLastVersion { get; set; }
        public byte NcpModifiedVerSion { get; set; }

        /// <summary>The cabinet file's id (ReceiverCard.CabinetConfigGuid).</summary>
        public byte[] CabinetGUID { get; set; }

        /// <summary>Release state (NcfPackageUtils.CabinetFileStatusNew, or 5/6/7 for the old Testing/Release/NovaRelease).</summary>
        public byte NCPStatus { get; set; }

        public string ManufactureName { get; set; }
        public string CabinetName { get; set; }
        public string ReceiveCardName { get; set; }
        public string DriverICName { get; set; }
        public string DecodeICName { get; set; }

        /// <summary>Frame delay of the firmware.</summary>
        public byte DisplayLatency { get; set; }

        public string OrderNo { get; set; }
    }
}

using System;
using Nova.SampleFrameWork.Utilities;

namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// File information of a cabinet file: name, model, state, revision, author and release notes,
    /// the calibration report beside it and the library folder it is sorted into.
    /// </summary>
    public class CabinetFilePropertySet
    {
        public string Name { get; set; }
        public string Model { get; set; }
        public DateTime ModifiedTime { get; set; }
        public CabinetFileStatus Status { get; set; }
        public NcfPackageUtils.CabinetFileStatusNew NewState { get; set; }
        public string StatusInfo { get; set; }
        public int AmendmentNum { get; set; }
        public string Author { get; set; }
        public string LastUpdateBy { get; set; }
        public string Description { get; set; }
        public string ReviseContent { get; set; }
        public string EnvirInfo { get; set; }
        public string PulishType { get; set; }
        public string Manufacturer { get; set; }
        public string ClientOrderNo { get; set; }
        public string NCPPublishNum { get; set; }
        public string CabinetReportName { get; set; }
        [Newtonsoft.Json.JsonProperty("folderId")]
        public string FolderId { get; set; }
    }
}

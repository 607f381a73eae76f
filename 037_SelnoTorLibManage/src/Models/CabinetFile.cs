/*
 * Describes one cabinet file as a row object derived from FileBase, with a check mark, descriptive
 * strings, a scan count and firmware version fields. Most properties carry NovaGenDataGridColumn,
 * one also carries a template column type, and a few such as NewState, FixNo and FileID carry no
 * attribute. Notifying properties keep a private backing field and raise PropertyChanged after
 * storing the value, while auto-properties raise nothing. CopyTo writes every property declared
 * here into another CabinetFile, so an instance that is already held can be updated in place.
 */
using System;

namespace SelnoTor.LibManage.Models
{
    using Nova.SampleFrameWork.UI.Wpf;
    using Nova.SampleFrameWork.UI.Wpf.Attributes;
    using System.ComponentModel;
    using Nova.SampleFrameWork.Utilities;
    public class CabinetFile : FileBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised with each property's name written as a string literal, so renaming a notifying
        /// property also means changing that string, or bindings stop updating.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts false, so a new row is unchecked.
        /// </summary>
        private bool mark = false;
        [NovaGenDataGridColumn("", true, 80, GenerateToDataGridColumnOptions.CheckBox)]
        public bool Mark
        {
            get { return mark; }
            // Notifies on every assignment, even when the new value equals the old one.
            set
            {
                mark = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Mark"));
            }
        }
        [NovaGenDataGridColumn("序号", true, 80)]
        public int Number { get; set; }

        [NovaGenDataGridColumn("箱体名称", true, 180)]
        public string CabinetName { get; set; }
        [NovaGenDataGridColumn("箱体型号", true, 180)]
        public string CabinetType { get; set; }
        [NovaGenDataGridColumn("接收卡型号", true, 120)]
        public string ReceiveCardType { get; set; }
        [NovaGenDataGridColumn("程序名称", true, 120)]
        public string ProgramName { get; set; }
        [NovaGenDataGridColumn("分辨率", true, 120)]
        public string Resolution { get; set; }
        [NovaGenDataGridColumn("驱动芯片", true, 180)]
        public string DriverChip { get; set; }

        [NovaGenDataGridColumn("驱动版本", true, 180)]
        public string DriverChipVersion { get; set; }

        [NovaGenDataGridColumn("译码方式", true, 120)]
        public string DecodeChip { get; set; }
        /// <summary>
        /// Stored as a byte, so only 0 to 255 fit.
        /// </summary>
        [NovaGenDataGridColumn("扫描数(s)", true, 80)]
        public byte ScanCount { get; set; }
        [NovaGenDataGridColumn("修改时间", true, 210)]
        public string ModifyTime { get; set; }
        [NovaGenDataGridColumn("状态", true, 100)]
        public string State { get; set; }
        /// <summary>
        /// Kept next to the display string State; the two are set independently, and nothing in
        /// this class keeps them in step.
        /// </summary>
        public NcfPackageUtils.CabinetFileStatusNew NewState { get; set; }
        [NovaGenDataGridColumn("操作", true, 200, GenerateToDataGridColumnOptions.Template)]
        [NovaDefinedTemplateColumnType(EnumDefinedTemplateColumnTypes.CabinetLib)]
        public string info { get; set; }
        public bool IsExistScanProgaram { get; set; }
        [NovaGenDataGridColumn("版本号", true, 100)]
        public string Version { get; set; }
        public string FixNo { get; set; }
        [NovaGenDataGridColumn("厂商", true, 100)]
        public string Manufacturer { get; set; }
        [NovaGenDataGridColumn("订单号", true, 100)]
        public string ClientOrderNo { get; set; }
        public string CabinetReport { get; set; }
        public string FolderID { get; set; }
        /// <summary>
        /// Defaults to false; CopyTo overwrites it with the source's value.
        /// </summary>
        public bool IsIrRegular { get; set; } = false; // 是否红外软排版

        public string AllInfo { get; set; }
        public string StateInfo { get; set; }
        public string FileID { get; set; }
        public byte Status { get; set; }

        /// <summary>
        /// Backing field for AmendmentNum, whose setter only stores the value and raises no
        /// PropertyChanged, so a bound view will not refresh when it changes.
        /// </summary>
        private byte amendmentNum;

        /// <summary>
        /// Backing field for MCUVersion. This field and the four below follow one pattern: store
        /// the value first, then raise PropertyChanged only if a handler is attached.
        /// </summary>
        private string _MCUVersion;
        public string MCUVersion
        {
            get { return _MCUVersion; }
            set
            {
                _MCUVersion = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MCUVersion"));
            }
        }
        private string _MCUNote;

        public string MCUNote
        {
            get { return _MCUNote; }
            set
            {
                _MCUNote = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MCUNote"));
            }
        }
        private string _FPGAVersion;

        public string FPGAVersion
        {
            get { return _FPGAVersion; }
            set
            {
                _FPGAVersion = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FPGAVersion"));
            }
        }
        /// <summary>
        /// Backing field for FPGANote.
        /// </summary>
        private string myVar;

        public string FPGANote
        {
            get { return myVar; }
            set
            {
                myVar = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FPGANote"));
            }
        }
        public byte AmendmentNum
        {
            get { return amendmentNum; }
            set
            {
                this.amendmentNum = value;
            }
        }
        private string ncpPublishNum;

        public string NCPPublishNum
        {
            get { return ncpPublishNum; }
            set
            {
                ncpPublishNum = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("NCPPublishNum"));
            }
        }

        /// <summary>
        /// Copies into an existing CabinetFile or subclass and returns false for null or any other
        /// type. Values go through the setters, so on the target Mark, MCUVersion, MCUNote, FPGAVersion,
        /// FPGANote and NCPPublishNum raise notifications while the other fields change silently.
        /// </summary>
        public bool CopyTo(object obj)
        {
            // A null target is rejected before the type test, so nothing is written.
            if (obj == null)
            {
                return false;
            }
            // Any subclass of CabinetFile passes this test; members that a subclass adds, and
            // members declared on FileBase, are not assigned.
            if (obj is CabinetFile)
            {
                var target = (CabinetFile)obj;
                // Mark is copied first, so the target's Mark notification fires before the
                // remaining fields are filled; a handler that reads other fields at that moment
                // sees the target's old values.
                target.Mark = this.Mark;
                target.Number = this.Number;
                target.CabinetName = this.CabinetName;
                target.CabinetType = this.CabinetType;
                target.ReceiveCardType = this.ReceiveCardType;
                target.ProgramName = this.ProgramName;
                target.Resolution = this.Resolution;
                target.DriverChip = this.DriverChip;
                target.DriverChipVersion = this.DriverChipVersion;
                target.DecodeChip = this.DecodeChip;
                target.ScanCount = this.ScanCount;
                target.ModifyTime = this.ModifyTime;
                target.State = this.State;
                target.NewState = this.NewState;
                target.info = this.info;
                target.Version = this.Version;
                target.Manufacturer = this.Manufacturer;
                target.ClientOrderNo = this.ClientOrderNo;
                target.FolderID = this.FolderID;
                target.CabinetReport = this.CabinetReport;
                target.IsExistScanProgaram = this.IsExistScanProgaram;
                target.Version = this.Version;
                target.FixNo = this.FixNo;
                target.AllInfo = this.AllInfo;
                target.AmendmentNum = this.AmendmentNum;
                target.FileID = this.FileID;
                target.StateInfo = this.StateInfo;
                target.FPGAVersion = this.FPGAVersion;
                target.FPGANote = this.FPGANote;
                target.MCUVersion = this.MCUVersion;
                target.MCUNote = this.MCUNote;
                target.Status = this.Status;
                target.NCPPublishNum = this.NCPPublishNum;
                target.IsIrRegular = this.IsIrRegular;
                return true;
            }
            return false;
        }
    }
}

/*
 * Describes one module file as a row object derived from FileBase, with a check mark, name,
 * resolution, driver and decode chip, scan count, data type, data group count, update time, state
 * and a folder id. Only Mark raises PropertyChanged; every other property is a plain
 * auto-property. CopyTo fills another ModuleFile with every property declared here.
 */
namespace SelnoTor.LibManage.Models
{
    using Nova.SampleFrameWork.Utilities;
    using Nova.SampleFrameWork.UI.Wpf;
    using Nova.SampleFrameWork.UI.Wpf.Attributes;
    using System.ComponentModel;

    public class ModuleFile : FileBase, ICopy, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts false; the Mark setter notifies on every assignment, even of the same value.
        /// </summary>
        private bool mark = false;
        [NovaGenDataGridColumn("", true, 80, GenerateToDataGridColumnOptions.CheckBox)]
        public bool Mark
        {
            get { return mark; }
            set
            {
                mark = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Mark"));
            }
        }
        [NovaGenDataGridColumn("序号", true, 80)]
        public int Number { get; set; }

        [NovaGenDataGridColumn("灯板名称", true, 180)]
        public string ModuleName { get; set; }
        [NovaGenDataGridColumn("分辨率", true, 120)]
        public string Resolution { get; set; }
        [NovaGenDataGridColumn("驱动芯片", true, 180)]
        public string DriverChip { get; set; }
        [NovaGenDataGridColumn("解码方式", true, 100)]
        public string DecodeChip { get; set; }
        /// <summary>
        /// Stored as a byte, so only 0 to 255 fit.
        /// </summary>
        [NovaGenDataGridColumn("扫描数", true, 50)]
        public byte ScanCount { get; set; }
        [NovaGenDataGridColumn("数据类型", true, 50)]
        public string ModuleScreenDriverType { get; set; }
        [NovaGenDataGridColumn("数据组数", true, 50)]
        public string DataGroupCount { get; set; }
        [NovaGenDataGridColumn("更新时间", true, 300)]
        public string ModifyTime { get; set; }
        [NovaGenDataGridColumn("状态", true, 80)]
        public string State { get; set; }

        /// <summary>
        /// The attributes for the operation column sit on FolderID, while info has none. FolderID
        /// starts as an empty string rather than null.
        /// </summary>
        [NovaGenDataGridColumn("操作", true, 160, GenerateToDataGridColumnOptions.Template)]
        [NovaDefinedTemplateColumnType(EnumDefinedTemplateColumnTypes.ModuleLib)]
        public string FolderID { get; set; } = string.Empty;
        public string info { get; set; }

        public string DataNumber { get; set; }

        /// <summary>
        /// Starts as an empty string, so a new instance returns no null here unless null is
        /// assigned.
        /// </summary>
        public string LastName { get; set; } = "";

        /// <summary>
        /// Returns false for null or for any type other than ModuleFile or a subclass. Only the
        /// assignment to Mark notifies on the target, and members declared on FileBase are not
        /// assigned.
        /// </summary>
        public bool CopyTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is ModuleFile)
            {
                var target = (ModuleFile)obj;
                target.Mark = this.Mark;
                target.Number = this.Number;
                target.ModuleName = this.ModuleName;
                target.Resolution = this.Resolution;
                target.DriverChip = this.DriverChip;
                target.DecodeChip = this.DecodeChip;
                target.ScanCount = this.ScanCount;
                target.ModifyTime = this.ModifyTime;
                target.State = this.State;
                target.info = this.info;
                target.DataGroupCount = this.DataGroupCount;
                target.ModuleScreenDriverType = this.ModuleScreenDriverType;
                target.FolderID = this.FolderID;
                target.DataNumber = this.DataNumber;
                target.LastName = this.LastName;
                return true;
            }
            return false;
        }
    }
}

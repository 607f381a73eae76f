/*
 * Describes one chip file as a row object derived from FileBase, with a check mark, model name,
 * chip type, vendor, two version strings, a description and a creation time, each tagged with
 * NovaGenDataGridColumn. Only Mark raises PropertyChanged; the other properties are plain
 * auto-properties. CopyTo copies all of them into another ChipFile.
 */
using Nova.SampleFrameWork.UI.Wpf;
using Nova.SampleFrameWork.UI.Wpf.Attributes;
using System.ComponentModel;

namespace SelnoTor.LibManage.Models
{
    public class ChipFile : FileBase, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts false, so a new row is unchecked; the Mark setter notifies on every assignment,
        /// even of the same value.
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
        [NovaGenDataGridColumn("编号", true, 80)]
        public int Number { get; set; }
        [NovaGenDataGridColumn("型号", true, 180)]
        public string ChipName { get; set; }
        [NovaGenDataGridColumn("芯片类型", true, 180)]
        public string DecodeOrDriverChip { get; set; }
        [NovaGenDataGridColumn("芯片厂商", true, 120)]
        public string ChipCompany { get; set; }
        [NovaGenDataGridColumn("算法版本号", true, 180)]
        public string ChipVersion { get; set; }
        [NovaGenDataGridColumn("驱动版本", true, 180)]
        public string CalcVersion { get; set; }
        [NovaGenDataGridColumn("芯片描述", true, 200)]
        public string ChipDesc { get; set; }
        [NovaGenDataGridColumn("创建时间", true, 210)]
        public string CreateData { get; set; }
        [NovaGenDataGridColumn("操作", true, 200, GenerateToDataGridColumnOptions.Template)]
        [NovaDefinedTemplateColumnType(EnumDefinedTemplateColumnTypes.HistoryRealse_Chip)]
        public string info { get; set; }

        /// <summary>
        /// Returns false for null or for any type other than ChipFile or a subclass. On success
        /// only the change to Mark is announced on the target; the other nine properties change
        /// silently.
        /// </summary>
        public bool CopyTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is ChipFile)
            {
                // Members declared on FileBase are not assigned.
                var target = (ChipFile)obj;
                target.Mark = this.Mark;
                target.Number = this.Number;
                target.CalcVersion = this.CalcVersion;
                target.ChipVersion = this.ChipVersion;
                target.ChipCompany = this.ChipCompany;
                target.ChipDesc = this.ChipDesc;
                target.ChipName = this.ChipName;
                target.CreateData = this.CreateData;
                target.DecodeOrDriverChip = this.DecodeOrDriverChip;
                target.info = this.info;
                return true;
            }
            return false;
        }
    }
}

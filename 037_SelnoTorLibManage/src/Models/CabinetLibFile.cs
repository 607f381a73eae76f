/*
 * Describes one cabinet library package as a row object with a check mark, package name, issue,
 * company, note, file count and publishing details. The PublishingType setter is the only one that
 * does more than store its value: it also derives the localized PublishingTypeStr and announces
 * both properties. CopyTo goes through the setters, so the target rebuilds its own derived text.
 */
namespace SelnoTor.LibManage.Models
{
    using LangStrResource;
    using Nova.SampleFrameWork.UI.Wpf;
    using Nova.SampleFrameWork.UI.Wpf.Attributes;
    using System;
    using System.ComponentModel;

    public class CabinetLibFile : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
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
        public string PackageFullName { get; set; }
        [NovaGenDataGridColumn("序号", true, 80)]
        public int Number { get; set; }
        [NovaGenDataGridColumn("库名称", true, 180)]
        public string PackageName { get; set; }

        [NovaGenDataGridColumn("修订号", true, 180)]
        public string Issue { get; set; }
        [NovaGenDataGridColumn("公司名称", true, 120)]
        public string CompanyName { get; set; }
        [NovaGenDataGridColumn("备注信息", true, 120)]
        public string Note { get; set; }
        private int _PublishingType;
        public int PublishingType
        {
            get { return _PublishingType; }
            set
            {
                _PublishingType = value;
                // The value 1 maps to the Cabinet_ReleasePub resource, and every other value, such
                // as 0 or 2, maps to Cabinet_Built_inTest; the Chinese text is passed as the
                // second argument of ModeBase.GetResource.
                _PublishingTypeStr = _PublishingType == 1 ? ModeBase.GetResource("Cabinet_ReleasePub", "正式发布") : ModeBase.GetResource("Cabinet_Built_inTest", "内部测试");
                // The derived text is already stored when both notifications fire, in this order,
                // so a handler reading PublishingTypeStr gets the new text.
                OnPropertyChanged(nameof(PublishingType));
                OnPropertyChanged(nameof(PublishingTypeStr));
            }
        }
        private string _PublishingTypeStr;
        /// <summary>
        /// Read-only and changed only by the PublishingType setter, so it stays null until that
        /// setter runs, even though PublishingType itself starts at 0.
        /// </summary>
        public string PublishingTypeStr
        {
            get { return _PublishingTypeStr; }

        }
        [NovaGenDataGridColumn("箱体文件数", true, 180)]
        public int FileNum { get; set; }
        [NovaGenDataGridColumn("发布时间", true, 210)]
        public string PublishingTime { get; set; }
        [NovaGenDataGridColumn("操作", true, 200, GenerateToDataGridColumnOptions.Template)]
        [NovaDefinedTemplateColumnType(EnumDefinedTemplateColumnTypes.CabinetLib)]
        public string info { get; set; }
        public string Version { get; set; }


        /// <summary>
        /// Used by the PublishingType setter. Being protected internal and virtual, it can be
        /// called from the same assembly and overridden by a subclass.
        /// </summary>
        protected internal virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool CopyTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is CabinetLibFile)
            {
                var target = (CabinetLibFile)obj;
                target.PackageFullName = this.PackageFullName;
                target.Mark = this.Mark;
                target.Number = this.Number;
                target.PackageName = this.PackageName;
                target.Issue = this.Issue;
                target.CompanyName = this.CompanyName;
                target.Note = this.Note;
                // Assigned through the setter, so the target recomputes its text by its own
                // resource lookup and raises both notifications.
                target.PublishingType = this.PublishingType;
                target.FileNum = this.FileNum;
                target.PublishingTime = this.PublishingTime;
                target.info = this.info;
                target.Version = this.Version;
                return true;
            }
            return false;
        }
    }
}

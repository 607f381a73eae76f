namespace SelnoTor.LibManage
{
    /// <summary>
    /// Parts of a file path (<see cref="LibCommon.GetFileInfo"/>): folder with a trailing
    /// backslash, name without extension, extension and the full path.
    /// </summary>
    public class FileInformation
    {
        public string FolderStr { get; set; }
        public string FileName { get; set; }
        public string FileSuffix { get; set; }
        public string FullPath { get; set; }
    }
}

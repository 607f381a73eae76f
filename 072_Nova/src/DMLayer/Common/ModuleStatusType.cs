namespace Nova.DMLayer.Common
{
    /// <summary>
    /// Editing state of a module file: Normal is a finished module as Completed is.
    /// </summary>
    public enum ModuleStatusType
    {
        Uncompleted = 0,
        Completed = 1,
        Normal = 1,
    }
}

namespace Nova.SampleFrameWork.UI.Wpf
{
    /// <summary>
    /// Marks data that a tile view shows.
    /// </summary>
    public interface INovaTileData
    {
    }
}

namespace ScanBoardAccessor.Opration
{
    /// <summary>
    /// Image-quality (image engine) data of the receiving card.
    /// </summary>
    public static class ImageQuiltyHelper
    {
    }
}

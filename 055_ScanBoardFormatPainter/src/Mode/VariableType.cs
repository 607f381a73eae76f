namespace ScanBoardFormatPainter.Mode
{
    /// <summary>
    /// Kind of a block whose length is only known once other blocks are read.
    /// </summary>
    public enum VariableType
    {
        None = 0,
        /// <summary>The TBS chip's custom gamma table.</summary>
        TBSCustomGamma
    }
}

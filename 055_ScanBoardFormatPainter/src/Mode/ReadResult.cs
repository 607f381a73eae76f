namespace ScanBoardFormatPainter.Mode
{
    /// <summary>
    /// Outcome of reading a card's parameter set: success, a warning the copy can go on with, or
    /// an error that stops it.
    /// </summary>
    public enum ReadResult
    {
        Success = 0,
        /// <summary>A block could not be read from the card.</summary>
        ReadFailed,
        /// <summary>The read blocks do not make a valid parameter set.</summary>
        ParmError,
        /// <summary>The card's driver chip is not one the program knows.</summary>
        NotSupportIC,
        /// <summary>Read, but the array data needed a fallback.</summary>
        FromArrayWarning,
        /// <summary>Read, but the software space could not be used.</summary>
        SoftSpaceWarning,
        /// <summary>The point table's length does not match the module.</summary>
        PointTableLenthError
    }
}

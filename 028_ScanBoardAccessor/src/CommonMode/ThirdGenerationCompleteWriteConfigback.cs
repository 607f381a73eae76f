/*
 * Declares the callback type that receives the outcome of a third-generation config write.
 */
namespace ScanBoardAccessor.CommonMode {
    public delegate void ThirdGenerationCompleteWriteConfigback(ThirdGenerationWriteConfigResult result);
}

/*
 * Lists the outcomes of a third-generation config write, where zero means success.
 */
namespace ScanBoardAccessor.CommonMode {
    public enum ThirdGenerationWriteConfigResult {
        Succeed = 0,

        WriteFileError = 1,

        CommunicateError = 2,
    }
}

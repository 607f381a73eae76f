/*
 * Lists the outcomes of a third-generation config read, where zero means success and each other
 * value names a failure.
 */
namespace ScanBoardAccessor.CommonMode {
    public enum ThirdGenerationReadConfigResult {
        Succeed = 0,

        ParseDataError = 1,

        NotSupport = 2,

        CommunicateError = 3,

        ReadIrCabinetError = 4,
    }
}

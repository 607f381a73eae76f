/*
 * Names the steps of a failure-elimination send, with None as the zero value.
 */
namespace ScanBoardAccessor {
    public enum FailureEliminationSendStep {
        None = 0,
        ApplyOn = 1,
        ApplyOff = 2,
        Flag = 3,
    }
}

/*
 * Switches the LED failure-elimination feature on a scan board through a fixed three-write
 * sequence and reports which step failed, if any. SendFailureLEDEliminationSwitch uses the shared
 * Accessor to write 0x01 and then 0x00 to one register, then writes a caller-supplied flag byte to
 * a second register, stopping at the first write that does not return WriteSuccess. A failure goes
 * through CreateFailureResult, which may call TryReadFailureEliminationFlag to read the flag
 * register back, logs the outcome, and builds the FailureEliminationSwitchResult. Accessor must
 * already have been set by SetCommand, or the method returns NotConnect.
 */
using System;
using Common.ConfigAPPSet;
using Common.Log;
using Common.SmartSetting;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using ProtocalLibComomon;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerNetworkLayer;
using ThirdGenProtocolLib;

namespace ScanBoardAccessor
{
    /// <summary>
    /// Outcome of one switch attempt; FailedStep stays None both on success and when the attempt is
    /// rejected before any write is sent.
    /// </summary>
    public class FailureEliminationSwitchResult
    {
        public PackageResult Result { get; set; }
        public FailureEliminationSendStep FailedStep { get; set; }
        /// <summary>
        /// Flag register value read back after a failure; null on success, on the pre-checks, on an
        /// ApplyOn failure, or when the read-back itself fails.
        /// </summary>
        public byte? DeviceFlagValue { get; set; }

        public bool IsSuccess
        {
            get { return Result == PackageResult.WriteSuccess; }
        }

        /// <summary>
        /// True when the first write returned WriteSuccess and a later step then failed, so the
        /// device may hold a half-applied state; an ApplyOn failure or a pre-check rejection gives
        /// false.
        /// </summary>
        public bool IsPartialExecution
        {
            get
            {
                return FailedStep == FailureEliminationSendStep.ApplyOff ||
                       FailedStep == FailureEliminationSendStep.Flag;
            }
        }
    }

    public partial class SendScanBoardParameters
    {
        private const uint FailureEliminationRegisterApplyAddr = 0x010000C1;
        private const uint FailureEliminationFlagAddr = 0x020001A9;
        /// <summary>
        /// Timeout and AfterTimeout are set on every request, both the writes and the read-back;
        /// the 30000 passed to SendData and ReadData is a separate call argument.
        /// </summary>
        private const int FailureEliminationTimeoutMs = 2000;
        private const int FailureEliminationAfterTimeoutMs = 50;

        public FailureEliminationSwitchResult SendFailureLEDEliminationSwitch(ReceiverCard receiverCard, bool enabled, byte enabledFlag, byte disabledFlag)
        {
            // receiverCard is only checked for null here; every write goes through the accessor
            // and fixed register addresses.
            if (receiverCard == null)
            {
                return new FailureEliminationSwitchResult { Result = PackageResult.HttpOtherError, FailedStep = FailureEliminationSendStep.None };
            }

            // Taken into a local once so all three writes use the same accessor even if SetCommand
            // replaces the field while the sequence runs.
            IDataAccessor dataAccessor = Accessor;
            if (dataAccessor == null)
            {
                return new FailureEliminationSwitchResult { Result = PackageResult.NotConnect, FailedStep = FailureEliminationSendStep.None };
            }

            // Only the two controller modes below are handled; any other mode returns
            // HttpConnectError without sending anything.
            switch (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case EquipmentConnectionMode.XControllerConnect:
                case EquipmentConnectionMode.XmController:
                    {
                        PackageResult result = dataAccessor.SendData(
                            new PackageRequestV3
                            {
                                DataThree = new byte[] { 0x01 },
                                ScanboardAddr = FailureEliminationRegisterApplyAddr,
                                Timeout = FailureEliminationTimeoutMs,
                                AfterTimeout = FailureEliminationAfterTimeoutMs
                            },
                            true,
                            null,
                            false,
                            30000,
                            false,
                            true);
                        if (result != PackageResult.WriteSuccess)
                        {
                            // Nothing before this step reported success, so no read-back is
                            // attempted.
                            return CreateFailureResult(FailureEliminationSendStep.ApplyOn, result, false);
                        }

                        result = dataAccessor.SendData(
                            new PackageRequestV3
                            {
                                DataThree = new byte[] { 0x00 },
                                ScanboardAddr = FailureEliminationRegisterApplyAddr,
                                Timeout = FailureEliminationTimeoutMs,
                                AfterTimeout = FailureEliminationAfterTimeoutMs
                            },
                            true,
                            null,
                            false,
                            30000,
                            false,
                            true);
                        if (result != PackageResult.WriteSuccess)
                        {
                            // The apply register has already taken 0x01, so the flag register is
                            // read back to show what state the device reached.
                            return CreateFailureResult(FailureEliminationSendStep.ApplyOff, result, true);
                        }

                        result = dataAccessor.SendData(
                            new PackageRequestV3
                            {
                                DataThree = new[] { enabled ? enabledFlag : disabledFlag },
                                ScanboardAddr = FailureEliminationFlagAddr,
                                Timeout = FailureEliminationTimeoutMs,
                                AfterTimeout = FailureEliminationAfterTimeoutMs
                            },
                            true,
                            null,
                            false,
                            30000,
                            false,
                            true);
                        if (result != PackageResult.WriteSuccess)
                        {
                            return CreateFailureResult(FailureEliminationSendStep.Flag, result, true);
                        }

                        return new FailureEliminationSwitchResult { Result = PackageResult.WriteSuccess, FailedStep = FailureEliminationSendStep.None };
                    }

                default:
                    return new FailureEliminationSwitchResult { Result = PackageResult.HttpConnectError, FailedStep = FailureEliminationSendStep.None };
            }
        }

        private FailureEliminationSwitchResult CreateFailureResult(FailureEliminationSendStep failedStep, PackageResult result, bool tryReadFlag)
        {
            // For example, a read-back of 5 is logged as 0x05; a skipped or failed read is logged
            // as unknown.
            byte? deviceFlagValue = tryReadFlag ? TryReadFailureEliminationFlag() : null;
            string flagText = deviceFlagValue.HasValue ? string.Format("0x{0:X2}", deviceFlagValue.Value) : "unknown";
            // Logged at Info level even though this is a failure path.
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "SendScanBoardParameters.SendFailureLEDEliminationSwitch",
                Content = string.Format("send failed at step={0}, result={1}, deviceFlag(0x020001a9)={2}", failedStep, result, flagText),
                ErrLevel = ErrLevel.Info
            });

            return new FailureEliminationSwitchResult
            {
                Result = result,
                FailedStep = failedStep,
                DeviceFlagValue = deviceFlagValue
            };
        }

        private byte? TryReadFailureEliminationFlag()
        {
            try
            {
                // Reads the field Accessor again rather than the local that
                // SendFailureLEDEliminationSwitch captured.
                PackageReadResult readResult = Accessor.ReadData(
                    new PackageRequestV3
                    {
                        ScanboardAddr = FailureEliminationFlagAddr,
                        Length = 1,
                        Timeout = FailureEliminationTimeoutMs,
                        AfterTimeout = FailureEliminationAfterTimeoutMs
                    },
                    true,
                    null,
                    30000);
                // ReadData reports success with the same WriteSuccess value used for writes; an
                // empty or null payload is treated as a failed read.
                if (readResult.State == PackageResult.WriteSuccess &&
                    readResult.Data != null &&
                    readResult.Data.Length > 0)
                {
                    return readResult.Data[0];
                }

                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "SendScanBoardParameters.TryReadFailureEliminationFlag",
                    Content = string.Format("read flag register failed, state={0}", readResult.State),
                    ErrLevel = ErrLevel.Info
                });
            }
            catch (Exception ex)
            {
                // Exceptions from the read are caught and logged so that building the failure
                // result can still go ahead, with the flag value left null.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "SendScanBoardParameters.TryReadFailureEliminationFlag",
                    Content = string.Format("read flag register exception: {0}", ex.Message),
                    ErrLevel = ErrLevel.Info
                });
            }

            return null;
        }
    }
}

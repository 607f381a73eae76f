using System.Collections.Generic;
using ThirdGenProtocolLib;

namespace ScanBoardAccessor.Opration
{
    /// <summary>
    /// The card parameter bin: the V3 packets a send records (ProtocolLibV3Command.binPackAge,
    /// filled while isSaveFile is set) merged into one bin page, the records of
    /// PackageRequestV3Ex.ToBinPackage that DataAccessorMars.ChangeBinToPackages splits again.
    /// </summary>
    public class BinOperate
    {
        /// <summary>The packets merged into one bin page, in order (empty for none).</summary>
        public byte[] GetBinPage(List<PackageRequestV3> packages)
        {
            return (packages ?? new List<PackageRequestV3>()).ToBinPackage().DataThree;
        }

        /// <summary>
        /// The V3 parameter bin of the current card (CommonConstValue.ReceiverCardInstance, the
        /// card the command works on): the whole scan-board send recorded as for an NCP
        /// package, or with isMode the multi-mode send. isSend false leaves out the big run-line
        /// table and the restart, as SendScanBord does. Null without a V3 command.
        /// </summary>
        public byte[] GetV3BinData(bool isMode, bool isSend)
        {
            var command = SendScanBoardParameters.Instance.Param as ProtocolLibV3Command;
            if (command == null)
            {
                return null;
            }
            command.binPackAge.Clear();
            if (isMode)
            {
                command.isSaveFile = true;
                command.SetMutiModeData(true);
            }
            else
            {
                command.SendScanBord(true, isSend: isSend);
            }
            command.isSaveFile = false;
            return GetBinPage(command.binPackAge);
        }

        /// <summary>The smart-setting parameter bin (SendScanBordSmartParam recorded as for an NCP package); null without a V3 command.</summary>
        public byte[] GetV3SmartBinData()
        {
            var command = SendScanBoardParameters.Instance.Param as ProtocolLibV3Command;
            if (command == null)
            {
                return null;
            }
            command.binPackAge.Clear();
            command.SendScanBordSmartParam(true, isNCP: true);
            command.isSaveFile = false;
            return GetBinPage(command.binPackAge);
        }
    }
}

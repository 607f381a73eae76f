/*
 * Reads a chip's IC number from the first linked scan board with an asynchronous protocol request.
 * On a successful, acknowledged reply it passes that number to SDK.SetIPVersion and refreshes the
 * version data held by extendProperty. The caller's AutoResetEvent is set whenever the reply
 * handler runs, whether or not the reply succeeded.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.HWConfigAccessor;
using Nova.Message.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using SyveTra.GigabitSystem.ProtocolEnum;
using SyveTra.GigabitSystem.DataClass;
using SyveTra.GigabitSystem.UI.NewChip;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_LS6850Extend: UC_ChipExtendBase
    {
        private unsafe void GetChipVersionExtend(List<SenderPortStatus> senderPortStatusList, AutoResetEvent auto)
        {
            ScanBoardPosition scanBoardPosition;
            // The position found here supplies the sender, port and scan board indices, which are
            // then narrowed to the widths the read request takes.
            FindFirstLinkedPort(senderPortStatusList, out scanBoardPosition);

            string port = SelectedPortName;
            byte senderIndex = (byte)scanBoardPosition.SenderIndex;
            byte portIndex = (byte)scanBoardPosition.PortIndex;
            ushort scanBdIndex = (ushort)scanBoardPosition.ScanBdIndex;

            int timeOut = CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT;             // 超时时间
            string funName = "ReadLS99xxChipIP";

            // 设置消息结束接收事件
            CompletePackageRequestEventHandler completePackageRequestEvent = delegate(object sender, CompletePackageRequestEventArgs obj)
            {
                // All three results must be good; otherwise the handler skips straight to
                // signaling the event.
                if (obj.Request.PackResult == PackageResults.Success &&
                    obj.Request.CommResult == CommResults.Sucessful &&
                    obj.Request.AckCode == 0)
                {
                    int chipNumber;
                    if (TGProtocolParser.ParseICNumber((PackageRequestReadData)obj.Request, out chipNumber))
                    {
                        int len = 0;
                        // len is passed by address, which is why the method is unsafe. Its value
                        // afterwards is not read.
                        SDK.SetIPVersion(chipNumber, &len);
                        extendProperty.Get16To16VersionListSelf();
                        extendProperty.Get16To16VersionSelf();
                    }
                }

                auto.Set();
            };

            PackageRequestReadData packagerequest = TGProtocolParser.ReadICNumber(port, senderIndex, portIndex, scanBdIndex, timeOut, funName, null, completePackageRequestEvent);
            // The method returns right after sending, and the handler runs later when the reply
            // completes.
            ServerProxy.SendRequestReadData(packagerequest);
        }
    }
}

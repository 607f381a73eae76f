/*
 * Hosts the DP3369S extension panel: the user control creates its view model as DataContext, and
 * the view model overrides two hooks of UC_DP_ExtendViewModel. CallDllToReg passes a gain value
 * and corner level to a native calculation in excel_dll and receives two register values back
 * through ref parameters. SendBadPointICparam sends each register group of the selected chip to
 * the scan board. It then sends six fixed packages whose last byte reflects
 * FailureLEDEliminationEn.
 */
using System;
using System.Collections.Generic;
using Nova.SelnoTor.Plugins.ChipCommon.MVVM;
using System.Windows.Controls;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Common;
using ChipCommon.Helper;
using Common.Controls;
using Common.Log;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using Nova.DMLayer;
using ProtocalLibComomon;
using ScanBoardAccessor;
using System.Threading;
using LangStrResource;
using Nova.Base.SplashToWPF;
using System.Runtime.InteropServices;
using System.Deployment.Internal;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.CommandWpf;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using ChipCommon.Model;

namespace Chip_DP3369S_ND_Pro.ViewModel
{
    public partial class UC_DP3369S_ND_Extend : UserControl
    {
        public UC_DP3369S_ND_Extend()
        {
            this.InitializeComponent();
            this.DataContext = new UC_DP3369S_ND_ExtendViewModel();
        }
    }

    /// <summary>
    /// UC_DP3369S_NDExtend.xaml 的交互逻辑
    /// </summary>
    public class UC_DP3369S_ND_ExtendViewModel : UC_DP_ExtendViewModel
    {
        public UC_DP3369S_ND_ExtendViewModel()
            : base()
        {

        }

        /// <summary>
        /// Native entry point with cdecl calling convention. The chip name is marshalled as an ANSI
        /// C string, and REG08 and REG0F are both input and output.
        /// </summary>
        [DllImport("excel_dll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        //假定 C 函数中的第一个参数是指向包含 ANSI 字符的字符数组的指针。默认情况下，该二进制文件中的所有字符均为 ANSI
        internal extern static int IGAIN_REG_CALCULATION(ref int REG08, ref int REG0F, [MarshalAs(UnmanagedType.LPStr)] string CHIP_NAME, double ISET, int CORNER);

        /// <summary>
        /// Exceptions, including a missing or unloadable native library, are logged with their
        /// stack trace and not rethrown. reg08 and reg0f keep whatever values they held when the
        /// failure occurred.
        /// </summary>
        public override void CallDllToReg(ref int reg08, ref int reg0f, double gaincacl, byte inflectPointLevel)
        {
            try
            {
                // The chip name passed to the native routine is fixed to DP3369S, whatever chip is
                // selected.
                IGAIN_REG_CALCULATION(ref reg08, ref reg0f, "DP3369S", gaincacl, inflectPointLevel); //Note:可以调试分析

                LogHelper.WriteLog(new MsgInfo()//Note:将该文件修改为与送验一致后，这里SME分析log的输入值、输出值与送验一致
                {
                    Content = $@"接口CallDllToReg调用的入参ISET为：{gaincacl}，CORNER为：{inflectPointLevel}",
                    ErrLevel = ErrLevel.DEBUG
                });
                LogHelper.WriteLog(new MsgInfo()//Note:将该文件修改为与送验一致后，这里SME分析log的输入值、输出值与送验一致
                {
                    Content = $@"接口CallDllToReg调用的出参reg08为：{reg08}，reg0f：{reg0f}",
                    ErrLevel = ErrLevel.DEBUG
                });
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Content = @"调用德普excel_dll IGAIN_REG_CALCULATION失败, ex = $" + ex.StackTrace });
            }
        }


        public override void SendBadPointICparam()//Note：20250925【接口规范】DP3369S坏点IC参数发生变化
        {
            if (listPackage == null)
            {
                listPackage = new List<IPackage>();
            }
            // The selected chip is cast to the ND capability type. Any other chip type there
            // throws InvalidCastException, which this method does not catch.
            var chipRegisterGroups = ((ChipAbstract<SupportFrequency.Chip_DP3369S_ND_Capability>)CommonConstValue.Instance.ReceiverCardInstance.ChipList[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]).Register;
            for (var registerGroupIndex = 0; registerGroupIndex < chipRegisterGroups.Count; registerGroupIndex++)
            {
                var register = chipRegisterGroups[registerGroupIndex].Registers;
                //将一组寄存器输出为字节数组
                var bytes = ChipRegisterHelper.GetSpecialGroupBytes(register);
                // Each group goes to its own address block, 0x2000 apart: group 0 at 0x37000000,
                // group 2 at 0x37004000.
                SendScanBoardParameters.Instance.Accessor.SendData(new ThirdGenProtocolLib.PackageRequestV3 { ScanboardAddr = (uint)(0x37000000 + registerGroupIndex * 0x2000), DataThree = bytes });
            }

            listPackage.Clear();
            // The six 6-byte payloads differ only in their leading bytes. The last byte is 2 when
            // FailureLEDEliminationEn is set and 0 otherwise.
            byte[][] bytesList = { new byte[]{ 0x50, 0, 0, 0x1B, 0xFD, (byte)(FailureLEDEliminationEn ? 2 : 0) }
                                 , new byte[] { 0x52, 0, 0, 0x1B, 0xFD, (byte)(FailureLEDEliminationEn ? 2 : 0) }
                                 , new byte[] { 0x54, 0, 0, 0x1B, 0xFD, (byte)(FailureLEDEliminationEn ? 2 : 0) }
                                 , new byte[] { 0xE0, 0x0E, 0x20, 0x37, 0xFD, (byte)(FailureLEDEliminationEn ? 2 : 0) }
                                 , new byte[] { 0xE2, 0x0E, 0x20, 0x37, 0xFD, (byte)(FailureLEDEliminationEn ? 2 : 0) }
                                 , new byte[] { 0xE4, 0x0E, 0x20, 0x37, 0xFD, (byte)(FailureLEDEliminationEn ? 2 : 0) } };
            for (int i = 0; i < bytesList.Length; i++)
            {
                var result = SendScanBoardParameters.Instance.Accessor.SendData(new ThirdGenProtocolLib.PackageRequestV3 { ScanboardAddr = 0x01000035, DataThree = bytesList[i] });

                // The first failed send shows a failure message for about a second and stops the
                // loop, so later payloads are not sent. Payloads already sent stay as they are.
                if (result != PackageResult.Success)
                {
                    Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                    Splasher.Show(typeof(WaitWindow), true);
                    Thread.Sleep(1000);
                    Splasher.Close();
                    break;
                }
            }
        }
    }
}

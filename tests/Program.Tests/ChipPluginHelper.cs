using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Factory;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SILayer.HardwareWrapper;
using ProtocalLibComomon;
using ScanBoardAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// What the chip plug-in tests share: a plug-in assembly loaded from its folder as
    /// ChipFactoryHelper (or CodeChipFactoryHelper) loads it, its types made and called.
    /// </summary>
    internal static class ChipPlugin
    {
        private static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Directory.Build.props")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        /// <summary>The chip's dll: its folder holds it alone, the factory takes its first .dll.</summary>
        public static string Dll(string chip, string library = "ChipLib")
        {
            return Directory.GetFiles(Path.Combine(Root, "out", "Resource", library, chip + "_Dic"), "*.dll").Single();
        }

        /// <summary>The plug-in assembly, loaded from its bytes as the factory loads it.</summary>
        public static Assembly Load(string chip, string library = "ChipLib")
        {
            return Assembly.Load(File.ReadAllBytes(Dll(chip, library)));
        }

        /// <summary>The plug-in assembly loaded once into <paramref name="cache"/> (as the factory keeps what it loaded).</summary>
        public static Assembly LoadOnce(Dictionary<string, Assembly> cache, string chip, string library = "ChipLib")
        {
            lock (cache)
            {
                if (!cache.TryGetValue(chip, out Assembly assembly))
                {
                    assembly = Load(chip, library);
                    cache[chip] = assembly;
                }
                return assembly;
            }
        }

        public static object Create(string chip, string type)
        {
            return Activator.CreateInstance(Load(chip).GetType(type, true), true);
        }

        /// <summary>The plug-in class as the factory picks it by version, created on the shared card as GetChip does.</summary>
        public static object CreateChip(string chip, FreVerionEnum version)
        {
            Type type = ChipFactoryHelper.RetrunFrequency(Load(chip), version, null);
            Assert.NotNull(type);
            return Activator.CreateInstance(type);
        }

        /// <summary>A static method of the plug-in, its own exception thrown as it is.</summary>
        public static object Call(Type type, string method, params object[] args)
        {
            try
            {
                return type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// A card as the reading code makes one: one 16-scan module, <paramref name="registerGroups"/> zero
        /// register groups, DCLK unit 8, GCLK unit <paramref name="gclkUnit"/>, 320 shift units, 4 µs blank
        /// preset, blank time 32.
        /// </summary>
        public static ReceiverCard Card(int registerGroups, uint gclkUnit = 0)
        {
            ReceiverCard card = new ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { new ModuleInfo { ScanType = (ModuleScanType)16 } };
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, registerGroups).Select(i => new RegValueGroup()).ToArray();
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;
            card.ConstData.CapabilityParam.GclkUnitCycle = gclkUnit;
            card.ConstData.CapabilityParam.ShiftUnitCount = 320;
            card.ConstData.CapabilityParam.BlankOptPreSet = 4;
            card.ConstData.DecodeParamCBB.BlankTime = 32;
            return card;
        }

        /// <summary>Gives the card's module, 02 block and capability figures the arrays a card read from a device has.</summary>
        public static void FillArrays(ReceiverCard card)
        {
            foreach (object part in new object[] { card.ConstData.CabinetConstructionInfo.ModuleInfos[0], card.Scanboard02Info, card.ConstData.CapabilityParam })
            {
                foreach (var property in part.GetType().GetProperties())
                {
                    if (property.CanWrite && property.PropertyType.IsArray && property.GetValue(part) == null && property.PropertyType.GetElementType().IsValueType)
                    {
                        property.SetValue(part, Array.CreateInstance(property.PropertyType.GetElementType(), 64));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base of the plug-in job tests: the controller stand-in's cabinet is the selected card that
    /// SendScanBoardParameters sends to; the shared receiving card is put back afterwards.
    /// </summary>
    public abstract class ChipPluginJobs : IDisposable
    {
        protected const ulong CabinetId = 1;

        protected readonly ControllerFixture Fixture;
        private readonly ReceiverCard _savedCard;

        protected ChipPluginJobs(ControllerFixture fixture)
        {
            Fixture = fixture;
            ControllerFixture.Register(fixture.Server.Port);
            Fixture.Server.AnswerBadBase64 = false;
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.XControllerConnect;
            SelectedEquipmentManager.Instance.IsPortMode = false;
            SelectedEquipmentManager.Instance.IsMultiCard = false;
            var equipment = new MxControllerEquipment { Id = CabinetId, IpAddress = ControllerFixture.Ip, OutputId = 0, Index = 0 };
            equipment.CabinetInfo.OutputCardID = 1;
            SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment> { equipment };
            SendScanBoardParameters.Instance.SetCommand(equipment);
            _savedCard = CommonConstValue.Instance.ReceiverCardInstance;
        }

        public virtual void Dispose()
        {
            CommonConstValue.Instance.ReceiverCardInstance = _savedCard;
            SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment>();
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.Offline;
        }

        /// <summary>A block sent as the program sends a chip's register blocks (blocking, with the poll).</summary>
        protected static PackageResult Send(uint address, byte[] data)
        {
            return SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3 { ScanboardAddr = address, DataThree = data }, true, null, false, 30000, false, true);
        }

        /// <summary>What the stand-in holds at the address.</summary>
        protected byte[] Held(uint address, int length)
        {
            return Fixture.Server.Memory.Read(CabinetId, address, length);
        }
    }
}

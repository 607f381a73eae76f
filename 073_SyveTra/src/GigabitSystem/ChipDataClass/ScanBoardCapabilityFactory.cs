using System;
using System.Linq;
using System.Reflection;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Finds the capability of a card's driver chip: the class Chip&lt;name&gt;ScannerCapability
    /// (an IScanBoardNewCapability) of the program, where &lt;name&gt; is the chip's name
    /// (ChipType.ToString, such as LS9025). It computes the chip's figures for the sending
    /// card's field rate, which writes the derived timing back into the card's parameters.
    /// </summary>
    public static class ScanBoardCapabilityFactory
    {
        public static ScanBoardCapabilityInfo GetScanBoardCapability(ref ScanBoardProperty scanBdProp, SenderProperty senderProp)
        {
            ScanBoardCapabilityInfo info = new ScanBoardCapabilityInfo();
            ChipType chip = scanBdProp?.StandardLedModuleProp?.DriverChipType;
            if (chip == null)
            {
                return info;
            }
            string typeName = "Chip" + chip + "ScannerCapability";
            Type type = typeof(ScanBoardCapabilityFactory).Assembly.GetTypes().FirstOrDefault(t =>
                !t.IsAbstract && typeof(IScanBoardNewCapability).IsAssignableFrom(t) && string.Equals(t.Name, typeName, StringComparison.OrdinalIgnoreCase)
                && t.GetConstructor(Type.EmptyTypes) != null);
            if (type == null)
            {
                return info;
            }
            IScanBoardNewCapability capability = (IScanBoardNewCapability)Activator.CreateInstance(type);
            capability.UpdateParameters(scanBdProp, senderProp == null ? 60.0f : senderProp.FieldRate);
            info.Capability = capability;
            PropertyInfo minimumOE = type.GetProperty("MinimumOE", BindingFlags.Public | BindingFlags.Instance);
            if (minimumOE != null && minimumOE.PropertyType == typeof(int))
            {
                info.MinimumOE = (int)minimumOE.GetValue(capability);
            }
            return info;
        }
    }
}

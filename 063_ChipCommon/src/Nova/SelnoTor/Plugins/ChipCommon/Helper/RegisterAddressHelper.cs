using System;
using System.Collections.Generic;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.SelnoTor.Plugins.ChipCommon.Helper
{
    /// <summary>
    /// Reads and writes a RegisterAddressModel bit field in a chip's register list and in the
    /// receiving card's register groups. A read takes the colour's own register (R, G, B, V); any
    /// other type (RGB, All, SYNC…) reads the red one, as all colours hold the same value then.
    /// </summary>
    public static class RegisterAddressHelper
    {
        /// <summary>The field's value in the card's register groups; 0 when the card has no such group.</summary>
        public static int GetReceiveCardValue(ReceiverCard receiverCard, RegisterAddressModel address, RGBType rgbType = RGBType.R)
        {
            RegValueGroup[] groups = receiverCard?.ConstData?.ChipRegisterGroups;
            if (groups == null || address == null || address.Address < 0 || address.Address >= groups.Length || groups[address.Address] == null)
            {
                return 0;
            }
            RegValueGroup group = groups[address.Address];
            uint value;
            switch (rgbType)
            {
                case RGBType.G: value = group.Green; break;
                case RGBType.B: value = group.Blue; break;
                case RGBType.V: value = group.VRed; break;
                default: value = group.Red; break;
            }
            return (int)UIntOperation.GetBitsValue(value, address.StartBit, address.EndBit);
        }

        /// <summary>The field's value in the register list; 0 when the list has no such register.</summary>
        public static int GetRegisterValue(List<Register> registers, RegisterAddressModel address, RGBType rgbType = RGBType.R)
        {
            if (registers == null || address == null || address.Address < 0 || address.Address >= registers.Count || registers[address.Address] == null)
            {
                return 0;
            }
            Register register = registers[address.Address];
            uint value;
            switch (rgbType)
            {
                case RGBType.G: value = register.G; break;
                case RGBType.B: value = register.B; break;
                case RGBType.V: value = register.V; break;
                default: value = register.R; break;
            }
            return (int)UIntOperation.GetBitsValue(value, address.StartBit, address.EndBit);
        }

        /// <summary>Writes the field into the card's register groups (WriteRegisterHelper's colour rules).</summary>
        public static void SaveRecValue(ReceiverCard receiverCard, RegisterAddressModel address, RGBType rgbType, uint value)
        {
            if (receiverCard?.ConstData?.ChipRegisterGroups == null || address == null)
            {
                return;
            }
            WriteRegisterHelper.WriteReceiverRegister(receiverCard, rgbType, (ushort)address.Address, (byte)address.StartBit, (byte)address.EndBit, value);
        }

        /// <summary>Writes the field into the register list and into the card's register groups.</summary>
        public static void SaveRegisterAndRecValue(ReceiverCard receiverCard, List<Register> registers, RegisterAddressModel address, RGBType rgbType, uint value)
        {
            if (address == null)
            {
                return;
            }
            WriteRegisterHelper.WriteRegister(registers, rgbType, (ushort)address.Address, (byte)address.StartBit, (byte)address.EndBit, value);
            SaveRecValue(receiverCard, address, rgbType, value);
        }
            /// <summary>The change of a field of a view's register set, as a view reports it (UCPropertyNotify).</summary>
        public static UCPropertyNotifyModel CreateNotify(RegisterAddressModel address, RGBType rgbType, int value)
        {
            return new UCPropertyNotifyModel { Index = address.Address, StartBitIndex = address.StartBit, EndBitIndex = address.EndBit, RGBType = rgbType, Value = value };
        }

        /// <summary>Reports the field's new value to whoever listens to the view (RegisterModel writes it into the registers).</summary>
        public static void SaveToRegister(Action<List<UCPropertyNotifyModel>> notify, RegisterAddressModel address, RGBType rgbType, int value)
        {
            if (notify == null || address == null)
            {
                return;
            }
            notify(new List<UCPropertyNotifyModel> { CreateNotify(address, rgbType, value) });
        }

        /// <summary>Writes the field into the register list only.</summary>
        public static void SaveRegisterValue(List<Register> registers, RegisterAddressModel address, RGBType rgbType, uint value)
        {
            if (address == null)
            {
                return;
            }
            WriteRegisterHelper.WriteRegister(registers, rgbType, (ushort)address.Address, (byte)address.StartBit, (byte)address.EndBit, value);
        }
    
        /// <summary>The field's value in one register word of the given colour (All and R read red).</summary>
        public static int ReadRegBits(Register register, RGBType rgbType, RegisterAddressModel address)
        {
            if (register == null || address == null)
            {
                return 0;
            }
            uint value;
            switch (rgbType)
            {
                case RGBType.G: value = register.G; break;
                case RGBType.B: value = register.B; break;
                case RGBType.V: value = register.V; break;
                default: value = register.R; break;
            }
            return (int)UIntOperation.GetBitsValue(value, address.StartBit, address.EndBit);
        }
}
}

/*
 * Ties a list of register values to a WPF control whose DataContext implements IUCPropertyNotify.
 * Edits reported by the control are written into a bit range of a register's R, G, B or V channel,
 * and AddRegister gives new registers a callback into the control, so values flow both ways. Init
 * or AddUCNotify must run after UC_Resister is set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ChipCommon.Interfaces;
using ChipCommon.Model.LSExtend;
using Commom.Helper;
using Common.Controls;
using Newtonsoft.Json;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace ChipCommon.Model
{
    [Serializable]
    public class RegisterModel
    {
        [JsonIgnore]
        public UserControl UC_Resister { get; set; }

        /// <summary>
        /// This list is never created here; it must be set before AddRegister is called or any
        /// notification arrives.
        /// </summary>
        public List<Register> Registers { get; set; }

        public ChipLSExtendProperty LSExtendProperty { get; set; }

        public void Init()
        {
            if (UC_Resister != null)
            {
                IUCPropertyNotify notify = (IUCPropertyNotify)UC_Resister.DataContext;
                // Removing the handler before adding it keeps repeated Init calls from subscribing
                // twice; the direct cast throws if the DataContext does not implement the
                // interface.
                notify.UCPropertyNotify -= UCPropertyNotifyEvent;
                notify.UCPropertyNotify += UCPropertyNotifyEvent;
            }
        }

        public void RemoveUCNotify()
        {
            if (UC_Resister != null)
            {
                IUCPropertyNotify notify = (IUCPropertyNotify)UC_Resister.DataContext;
                notify.UCPropertyNotify -= UCPropertyNotifyEvent;
            }
        }

        public void AddUCNotify()
        {
            if (UC_Resister != null)
            {
                IUCPropertyNotify notify = (IUCPropertyNotify)UC_Resister.DataContext;
                // Unlike Init, this does not unsubscribe first, so calling it twice without
                // RemoveUCNotify makes the handler run twice per notification.
                notify.UCPropertyNotify += UCPropertyNotifyEvent;
            }
        }

        /// <summary>
        /// 解除界面引用并释放控件
        /// </summary>
        public void ClearReference()
        {
            UserControl control = UC_Resister;
            if (control == null)
            {
                return;
            }
            // A DataContext that does not implement the interface just ends the call, leaving the
            // control unreleased.
            IUCPropertyNotify notify = control.DataContext as IUCPropertyNotify;
            if (notify == null)
            {
                return;
            }
            notify.UCPropertyNotify -= UCPropertyNotifyEvent;
            // Visual children are released before the control itself, and UC_Resister still refers
            // to the control afterwards.
            List<FrameworkElement> childs = ExtensionsHelper.GetVisualChilds<FrameworkElement>(control);
            foreach (FrameworkElement child in childs)
            {
                FrameworkElementHelper.ReleseElement(child);
            }
            FrameworkElementHelper.ReleseElement(control);
        }

        private void UCPropertyNotifyEvent(List<UCPropertyNotifyModel> register)
        {
            if (register == null || register.Count == 0)
            {
                return;
            }
            foreach (UCPropertyNotifyModel item in register)
            {
                if (item.Index > Registers.Count - 1)
                {
                    // Returns rather than skipping, so an out-of-range index also drops every
                    // later item in the same list.
                    return;
                }
                Register target = Registers[item.Index];
                byte start = (byte)item.StartBitIndex;
                byte end = (byte)item.EndBitIndex;
                ushort value = (ushort)item.Value;
                if (item.RGBType == RGBType.R)
                {
                    target.R = UIntOperation.SetBitsValue(target.R, start, end, value);
                }
                else if (item.RGBType == RGBType.G)
                {
                    target.G = UIntOperation.SetBitsValue(target.G, start, end, value);
                }
                else if (item.RGBType == RGBType.B)
                {
                    target.B = UIntOperation.SetBitsValue(target.B, start, end, value);
                }
                else if (item.RGBType == RGBType.V)
                {
                    target.V = UIntOperation.SetBitsValue(target.V, start, end, value);
                }
                else if (item.RGBType == RGBType.None)
                {
                    // None writes no bits and calls the register's Action instead.
                    target.Action();
                }
                else if (item.RGBType == RGBType.RGB)
                {
                    target.R = UIntOperation.SetBitsValue(target.R, start, end, value);
                    target.G = UIntOperation.SetBitsValue(target.G, start, end, value);
                    target.B = UIntOperation.SetBitsValue(target.B, start, end, value);
                }
                else
                {
                    // Any type not listed above writes the same bits into all four channels, V
                    // included, whereas RGB leaves V unchanged.
                    target.R = UIntOperation.SetBitsValue(target.R, start, end, value);
                    target.G = UIntOperation.SetBitsValue(target.G, start, end, value);
                    target.B = UIntOperation.SetBitsValue(target.B, start, end, value);
                    target.V = UIntOperation.SetBitsValue(target.V, start, end, value);
                }
            }
        }

        public void AddRegister(Register r)
        {
            if (UC_Resister != null)
            {
                // The register gets the control's SetUCPropertyValue as its callback, so it can
                // push values back to the view; without a control, it is added with no callback.
                r.ActionValue = ((IUCPropertyNotify)UC_Resister.DataContext).SetUCPropertyValue;
            }
            Registers.Add(r);
        }
    }
}

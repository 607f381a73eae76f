using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of a chip's extend view model (the chip's own register page).
    /// </summary>
    public abstract class ChipViewModelBase : ObservableObject
    {
        /// <summary>
        /// Sets the field and raises PropertyChanged when the value differs, then runs the
        /// follow-up (writing the register); false when nothing changed.
        /// </summary>
        protected bool SetProperty<TValue>(ref TValue field, TValue value, string propertyName, Action onChanged = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            RaisePropertyChanged(propertyName);
            onChanged?.Invoke();
            return true;
        }
    }
}

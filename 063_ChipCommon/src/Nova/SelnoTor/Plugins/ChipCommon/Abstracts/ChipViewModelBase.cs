using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>The view models of the chip's other frame-rate presets (same register page).</summary>
        private readonly List<object> _siblingVMs = new List<object>();

        [ThreadStatic]
        private static bool _syncing;

        protected void ClearSiblingVMs()
        {
            _siblingVMs.Clear();
        }

        /// <summary>Adds the view model of another preset's register page (not this one, nor twice).</summary>
        protected void RegisterSiblingVM(object viewModel)
        {
            if (viewModel != null && !ReferenceEquals(viewModel, this) && !_siblingVMs.Contains(viewModel))
            {
                _siblingVMs.Add(viewModel);
            }
        }

        /// <summary>
        /// Applies a parameter change to the other presets' view models of type TViewModel. Their
        /// setters sync again; that inner sync is skipped, so each preset is set once.
        /// </summary>
        protected void SyncParamToOtherFrequency<TViewModel>(Action<TViewModel> apply) where TViewModel : class
        {
            if (_syncing || apply == null)
            {
                return;
            }
            _syncing = true;
            try
            {
                foreach (TViewModel sibling in _siblingVMs.OfType<TViewModel>().ToList())
                {
                    apply(sibling);
                }
            }
            finally
            {
                _syncing = false;
            }
        }
    }
}

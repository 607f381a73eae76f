using GalaSoft.MvvmLight;

namespace Chip_MBI5756_ND_Pro.ViewModel
{
    /// <summary>
    /// View model of the MBI5756_ND extend panel (UC_MBI5756_ND_Extend), which creates one per
    /// panel as its DataContext. The panel's six controls carry no bindings, so the view model
    /// holds no properties yet; like the sibling chips' extend view models it is an MvvmLight
    /// ViewModelBase.
    /// </summary>
    public class UC_MBI5756_ND_ExtendViewModel : ViewModelBase
    {
    }
}

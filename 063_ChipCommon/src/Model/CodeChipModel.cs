/*
 * An empty bindable view model with no members of its own.
 */
using GalaSoft.MvvmLight;

namespace ChipCommon.Model
{
    public class CodeChipModel : ViewModelBase
    {
    }
}

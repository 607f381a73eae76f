using System.Collections.ObjectModel;

namespace Common.Public.Models
{
    /// <summary>
    /// A node of a folder tree (cabinet and firmware library folders), stored as JSON.
    /// </summary>
    public class TreeViewModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public ObservableCollection<TreeViewModel> Children { get; set; } = new ObservableCollection<TreeViewModel>();
    }
}

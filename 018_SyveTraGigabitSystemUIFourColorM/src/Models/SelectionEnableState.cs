namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    /// <summary>Which jobs of the window the current cabinet/module selection allows.</summary>
    public class SelectionEnableState
    {
        public bool CanImport { get; set; }

        public bool CanExport { get; set; }

        public bool CanErase { get; set; }

        public bool CanAdjust { get; set; }

        public bool CanCure { get; set; }
    }
}

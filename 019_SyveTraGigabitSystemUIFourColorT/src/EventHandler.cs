/*
 * Declares the handler signatures for change notifications on grid cells with info, scan-board
 * area info, module group size, display mode and selected regions; each takes the sender and its
 * own event-args type.
 */
namespace SyveTra.GigabitSystem.UI.FourColorTopology
{
	public delegate void DataGridViewCellWithInfoEventHandler(object sender, DataGridViewCellWithInfoEventArgs e);

    public delegate void SelSBAreaInfoChangedEventHandler(object sender, SelSBAreaInfoChangedEventArgs args);

    public delegate void ModGroupSizeChangedEventHandler(object sender, ModGroupSizeChangedEventArgs e);

	public delegate void DisplayModeChangedEventHandler(object sender, DisplayModeChangedEventArgs e);

    public delegate void SelectedRegionsChangedEventHandler(object sender, SelectedRegionsChangedEventArgs args);

}

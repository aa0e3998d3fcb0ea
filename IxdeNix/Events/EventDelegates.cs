/*
 * Declares the handler signatures for grid events: mouse enter and leave reuse the framework's
 * DataGridViewCellEventArgs, while left and right clicks, double clicks,
 * ProgEventHandler_SmartTable and selection each carry their own argument types.
 */
namespace IxdeNix.Events
{
  using System.Windows.Forms;

	public delegate void CellMouseEnterEventHandler(object sender, DataGridViewCellEventArgs e);
	public delegate void CellMouseLeaveEventHandler(object sender, DataGridViewCellEventArgs e);
	public delegate void CellMouseLeftClickEventHandler(object sender, CellClickEventArgs e);
	public delegate void CellMouseRightClickEventHandler(object sender, CellClickEventArgs e);
	public delegate void DoubleClickEventHandler(object sender, DoubleClickEventArgs e);
	public delegate void ProgEventHandler_SmartTable(object sender, ProgEventArgs_SmartTable e);
	public delegate void SelectionEventHandler(object sender, SelEventArgs e);
}

#region Usings

	using System.Windows.Forms;

#endregion Usings
namespace SelfMadeControls
{
  /// <summary>
  /// A smartcolumn class.
  /// </summary>
  public class dgvSmartColumn : DataGridViewColumn
  {
    /// <summary>
    /// A Smartcolumn constructer.
    /// </summary>
    public dgvSmartColumn()
    {   
        // The template takes the column's default style colours when the column is created. Later
        // changes to the style do not reach cells that are already built.
        this.CellTemplate = new dgvSmartCell(this.DefaultCellStyle.BackColor, this.DefaultCellStyle.ForeColor, this.DefaultCellStyle.SelectionBackColor);
    }
  } // class
} // namespace

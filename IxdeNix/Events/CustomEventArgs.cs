/*
 * Event argument types that hand a DataGridView cell's column and row, plus mouse position and
 * mouse data for clicks, to handlers. Each constructor passes its values to the WinForms base
 * class and also copies them into public lowercase fields, so handlers can read either the
 * inherited properties or these fields.
 */
namespace IxdeNix
{
    using System.Windows.Forms;
    namespace Events
    {
        /// <summary>
        /// datagridview gridcell doubleclick에서 사용 - 값 transfer
        /// </summary>
        public class DoubleClickEventArgs : DataGridViewCellEventArgs
        {
            /// <summary>
            /// These hold the same values as the inherited ColumnIndex and RowIndex. As public
            /// fields they can be reassigned later without changing the base properties.
            /// </summary>
            public int columnIndex;
            public int rowIndex;

            public DoubleClickEventArgs(int columnIndex, int rowIndex)
                : base(columnIndex, rowIndex)
            {
                this.columnIndex = columnIndex;
                this.rowIndex = rowIndex;
            }
        }

        /// <summary>
        /// datagridview gridcell click에서 사용 - 값 transfer
        /// </summary>
        public class CellClickEventArgs : DataGridViewCellMouseEventArgs
        {
            public int columnIndex;
            public int rowIndex;
            public int locationX;
            public int locationY;
            public MouseEventArgs mea;

            public CellClickEventArgs(int columnIndex, int rowIndex, int locationX, int locationY, MouseEventArgs mea)
                : base(columnIndex, rowIndex, locationX, locationY, mea)
            {
                this.columnIndex = columnIndex;
                this.rowIndex = rowIndex;
                this.locationX = locationX;
                this.locationY = locationY;
                this.mea = mea;
            }
        }
    }
}

/*
 * Drives the SmartTableControl grid through its public API: sizing and filling cells, formatting
 * and merging, computing page breaks for printing, painting the page-break ruler on screen, and
 * raising selection and mouse events. The Table helper hosts each control on a Form so it gets a
 * real size. The Grid helper reaches the inner SmartDataTable, which paints the cells and keeps
 * the page-break lists. The tests read those lists right after changing column widths, row
 * heights, the page format or the row count, which shows that each of these changes recomputes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxdeNix.Events;
using SelfMadeControls;
using Xunit;

public class SmartTableTests
{
    static SmartTableControl Table(int rows, int cols, int height = 400)
    {
        // The form parent gives the control a container and a size; the form is 100 px taller than
        // the table.
        Form form = new Form { Size = new Size(700, height + 100) };
        SmartTableControl table = new SmartTableControl { Parent = form, Size = new Size(600, height) };
        table.ColCount = cols;
        table.RowCount = rows;
        return table;
    }

    static SmartDataTable Grid(SmartTableControl table)
    {
        // All cells belong to the same inner grid, so cell (0,0) is used to reach it.
        return (SmartDataTable)table.GetCell(0, 0).DataGridView;
    }

    static int[] Breaks(System.Collections.ArrayList breaks)
    {
        // The break lists are untyped ArrayLists of PageBreak, and only the cell index of each
        // break is compared.
        return breaks.Cast<PageBreak>().Select(b => b.IdxCell).ToArray();
    }

    [Fact]
    public void SizeAndFill()
    {
        SmartTableControl t = Table(3, 2);
        Assert.Equal(3, t.RowCount);
        Assert.Equal(2, t.ColCount);
        t[1, 1] = "x";
        // Writing outside the table is ignored without an exception, and reading there gives an
        // empty string.
        t[5, 5] = "outside";
        Assert.Equal("x", t[1, 1]);
        Assert.Equal("", t.GetCellContent(5, 5));
        t.SetColHeaderValue(1, "B");
        t.SetRowHeaderValue(0, "r0");
        Assert.Equal("B", t.GetColHeaderValue(1));
        Assert.Equal("r0", t.GetRowHeaderValue(0));

        t.ColCount = 4;
        // A column added by growing ColCount is named by its index.
        Assert.Equal("3", t.GetCell(0, 3).OwningColumn.Name);
        t.RowCount = 1;
        Assert.Equal(1, t.RowCount);
        t.DeleteAllCells();
        // DeleteAllCells leaves zero rows but one column.
        Assert.Equal(new[] { 0, 1 }, new[] { t.RowCount, t.ColCount });
    }

    [Fact]
    public void FormatMergeAndPaint()
    {
        SmartTableControl t = Table(4, 3);
        t.SetCellBkgColor(0, 2, Color.Red);
        t.SetCellTxtColor(0, 2, Color.White);
        t.SetCellContentAlignment(DataGridViewContentAlignment.MiddleRight, 0, 2);
        // MiddleRight maps to the far horizontal alignment and the centered vertical alignment.
        Assert.Equal(StringAlignment.Far, t.GetCell(0, 2).HorzAlign);
        Assert.Equal(StringAlignment.Center, t.GetCell(0, 2).VertAlign);

        t[1, 0] = "old";
        // Rows 1 to 2 and columns 0 to 1 become one block anchored at (1,0).
        t.MergeCells(1, 0, 2, 1);
        t[1, 0] = "merged";
        t.SetCellBkgColor(2, 1, Color.Blue);
        // Text lives in the anchor only, so (2,1) reads empty. A colour set on (2,1), however,
        // spreads to all four cells of the block.
        Assert.Equal("", t[2, 1]);
        Assert.True(t.GetCell(1, 0).IsMergedAnchor());
        Assert.All(new[] { t.GetCell(1, 0), t.GetCell(1, 1), t.GetCell(2, 0), t.GetCell(2, 1) }, c =>
        {
            Assert.Equal(Color.Blue, c.BkgColor);
            Assert.Equal(2, c.MergedLastRow);
        });
        Bitmap image = new Bitmap(4, 4);
        t.SetCellBitmap(3, 2, image);
        // The bitmap is kept by reference, not copied.
        Assert.Same(image, t.GetCell(3, 2).ImgBitmap);

        SmartDataTable grid = Grid(t);
        Bitmap bmp = new Bitmap(grid.Width, grid.Height);
        grid.DrawToBitmap(bmp, new Rectangle(0, 0, grid.Width, grid.Height));
        // Each cell is sampled 5 px in from its lower left corner, away from the grid lines. An
        // untouched cell paints LightGray.
        Func<int, int, Color> center = (r, c) =>
        {
            Rectangle cell = grid.GetCellDisplayRectangle(c, r, true);
            return bmp.GetPixel(cell.Left + 5, cell.Bottom - 5);
        };
        Assert.Equal(Color.Red.ToArgb(), center(0, 2).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), center(2, 1).ToArgb());
        Assert.Equal(Color.LightGray.ToArgb(), center(3, 0).ToArgb());
    }

    [Fact]
    public void PageBreaksFollowTheSizes()
    {
        SmartTableControl t = Table(40, 30, 1000);
        SmartDataTable grid = Grid(t);

        // 60 px columns: eleven to a page of 718 px
        Assert.Equal(new[] { 10, 21 }, Breaks(grid.VPageBreaks));
        // 11 * 60 = 660 fits in 718 but 12 * 60 = 720 does not, so pages end after columns 10 and
        // 21, at 660 and 1320 px.
        Assert.Equal(new[] { 660, 1320 }, grid.VPageBreaks.Cast<PageBreak>().Select(b => b.UnshiftedRulerPos));
        // a 200 px first column leaves room for eight more on the first page
        t.SetColumnWidth(0, 200, CellSizeUnit.Pixel);
        // 200 + 8 * 60 = 680 fits, and one more column would reach 740, so the first page ends at
        // column 8. The next eleven columns end at column 19, at 680 + 660 = 1340.
        Assert.Equal(new[] { 8, 19 }, Breaks(grid.VPageBreaks));
        Assert.Equal(new[] { 680, 1340 }, grid.VPageBreaks.Cast<PageBreak>().Select(b => b.UnshiftedRulerPos));
        // table and window positions convert back and forth; one inch is 72 points
        PageBreak moved = new PageBreak(0, 90, 0, 0);
        // With the arguments 20 and 30, table position 90 maps to window position 100, and the
        // reverse call turns 100 back into 90.
        Assert.Equal(100, moved.GetWinPosFromTablePos(20, 30));
        moved.SetTablePosFromWinPos(100, 20, 30);
        Assert.Equal(90, moved.UnshiftedRulerPos);
        // 25.4 mm is one inch, so it converts to 72 points.
        Assert.Equal(72, grid.ConvertCellSizeToPoint(25.4f, CellSizeUnit.MM));
        // 22 px rows: 32 to a landscape letter page of 716 px, and a break on the last row
        Assert.Equal(new[] { 31, 39 }, Breaks(grid.HPageBreaks));

        // 32 * 22 = 704 fits in 716 while 33 rows would need 726, so the first page ends at row
        // 31.
        t.InsertHPageBreak(5);
        // After the manual break at row 5, the next page again takes 32 rows, 6 to 37.
        Assert.Equal(new[] { 5, 37, 39 }, Breaks(grid.HPageBreaks));
        // Only the inserted break is flagged manual.
        Assert.True(((PageBreak)grid.HPageBreaks[0]).ManualBreak);

        t.SetPageFormatAndOrientation(PagePorperties.Format.DINA4, PagePorperties.Orientation.Portrait);
        t.SetRowHeight(0, 44, CellSizeUnit.Pixel);
        // The manual break at 5 survives the format change, and the taller row 0 lies before it.
        // Rows 6 to 39 then fit on one portrait page, which leaves only the end break.
        Assert.Equal(new[] { 5, 39 }, Breaks(grid.HPageBreaks));
        Assert.Equal(PagePorperties.Format.DINA4, t.GetPageFormatAndOrientation().MyFormat);
        // a manual break on a row that already holds a break leaves the end-of-table break automatic
        t.InsertHPageBreak(5);
        t.RowCount = 50;
        // The end break follows the new last row, 49.
        Assert.Equal(new[] { 5, 49 }, Breaks(grid.HPageBreaks));
    }

    [Fact]
    public void RulersShowThePageBreaks()
    {
        SmartTableControl t = Table(40, 3, 1000);
        t.ShowLeftRuler = true;
        t.EnableMoveHorzPageBreaks = true;
        // The form must be shown and its messages pumped before the ruler image is painted.
        t.Parent.Show();
        t.Refresh();
        Application.DoEvents();

        Bitmap ruler = (Bitmap)t.HPageBrkRuler.Image;
        // The first break lies after 32 rows of 22 px, that is 704 px, plus the column header
        // height.
        int pos = 704 + Grid(t).ColumnHeadersHeight;
        // The red mark is found at the break at x 9 and, at x 6, still 30 px higher, but not 60 px
        // above the break at x 9.
        Assert.Equal(Color.Red.ToArgb(), ruler.GetPixel(9, pos).ToArgb());
        Assert.Equal(Color.Red.ToArgb(), ruler.GetPixel(6, pos - 30).ToArgb());
        Assert.NotEqual(Color.Red.ToArgb(), ruler.GetPixel(9, pos - 60).ToArgb());
        // Disposing the form also disposes the table it hosts.
        t.Parent.Dispose();
    }

    [Fact]
    public void SelectionAndCellEvents()
    {
        SmartTableControl t = Table(3, 3);
        List<string> seen = new List<string>();
        t.SelectionChanged += (s, e) => seen.Add("selection");
        t.MyCellLeftMouseClick += (s, e) => seen.Add("left " + e.rowIndex + "," + e.columnIndex);
        t.MyCellRightMouseClick += (s, e) => seen.Add("right " + e.rowIndex + "," + e.columnIndex);
        t.MyDoubleClick += (s, e) => seen.Add("double " + e.rowIndex + "," + e.columnIndex);

        // Selection events may fire any number of times, so the check below only requires at least
        // one.
        t.SetSelectionMode(DataGridViewSelectionMode.CellSelect, false);
        t.SetSelection(2, 1, true);
        Assert.True(t.GetCell(2, 1).Selected);
        // The click notification takes the column first: (1, 2) is reported as row 2, column 1.
        t.SendClickNotification(1, 2, 4, 4, new MouseEventArgs(MouseButtons.Left, 1, 4, 4, 0));
        t.SendClickNotification(0, 1, 4, 4, new MouseEventArgs(MouseButtons.Right, 1, 4, 4, 0));
        // A middle click raises no event.
        t.SendClickNotification(0, 1, 4, 4, new MouseEventArgs(MouseButtons.Middle, 1, 4, 4, 0));
        // The double click also takes the column first: (2, 0) is row 0, column 2.
        t.SendDoubleClickNotification(2, 0);

        Assert.Contains("selection", seen);
        Assert.Equal(new[] { "left 2,1", "right 1,0", "double 0,2" }, seen.Where(x => x != "selection"));
    }
}

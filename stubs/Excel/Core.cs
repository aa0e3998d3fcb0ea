// Stand-in for Microsoft Excel (not the real product): the shared workbook logic behind the two
// object models in Interop.cs and NetOffice.cs. Files are real .xlsx, read and written with
// ClosedXML; charts stay in memory; Excel's own windows (dialogs) are plain stand-ins.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using ClosedXML.Excel.Drawings;

namespace ExcelStandIn
{
    /// <summary>One Excel instance: its open workbooks, the last one active.</summary>
    public class AppCore
    {
        internal readonly List<BookCore> Books = new List<BookCore>();
        private int newBooks;

        /// <summary>
        /// These three only store the value here; in Excel, Visible shows or hides its window and
        /// ScreenUpdating stops screen refreshes, while in this stub nothing follows from them.
        /// </summary>
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool UserControl { get; set; }
        // Excel's window handle; the stand-in has no window
        public int Hwnd { get { return 0; } }

        public void Quit()
        {
            // Quit here only forgets the open workbooks and saves nothing, whereas Excel closes
            // the application.
            Books.Clear();
        }

        internal BookCore ActiveBook { get { return Books.LastOrDefault(); } }

        internal BookCore AddBook()
        {
            XLWorkbook x = new XLWorkbook();
            x.AddWorksheet("Sheet1");
            return Register(new BookCore(this, x, "Book" + (++newBooks)));
        }

        internal BookCore OpenBook(object fileName)
        {
            string path = Xl.ResolvePath(Convert.ToString(fileName));
            return Register(new BookCore(this, new XLWorkbook(path), Path.GetFullPath(path)));
        }

        private BookCore Register(BookCore book)
        {
            Books.Add(book);
            return book;
        }

        // Excel's Application.ConvertFormula, for R1C1 to A1 relative to one cell
        internal static object ConvertFormulaText(object formula, int fromStyle, int toStyle, object toAbsolute, RangeCore relativeTo)
        {
            // Only ToAbsolute 4 (xlRelative) is acted on here, while Excel also honours xlAbsolute
            // (1) and the mixed styles (2 and 3). With equal styles the text comes back unchanged
            // whatever ToAbsolute says, where Excel still applies it.
            string f = Convert.ToString(formula);
            if (fromStyle == toStyle)
                return f;
            bool withEquals = f.StartsWith("=");
            IXLCell scratch = new XLWorkbook().AddWorksheet("S").Cell(relativeTo.Row, relativeTo.Column);
            string result;
            if (toStyle == 1)
            {
                scratch.FormulaR1C1 = withEquals ? f.Substring(1) : f;
                result = scratch.FormulaA1;
            }
            else
            {
                scratch.FormulaA1 = withEquals ? f.Substring(1) : f;
                result = scratch.FormulaR1C1;
            }
            // xlRelative (4): every reference relative
            if (!Xl.IsMissing(toAbsolute) && Convert.ToInt32(toAbsolute) == 4)
                result = result.Replace("$", "");
            return (withEquals ? "=" : "") + result;
        }
    }

    /// <summary>One open workbook.</summary>
    public class BookCore
    {
        internal readonly AppCore App;
        internal readonly XLWorkbook X;

        internal BookCore(AppCore app, XLWorkbook x, string fullName)
        {
            App = app;
            X = x;
            FullName = fullName;
        }

        public string FullName { get; private set; }

        // a name without extension gets .xlsx, as Excel adds it for xlOpenXMLWorkbook
        internal void SaveAs(object fileName)
        {
            string path = Xl.ResolvePath(Convert.ToString(fileName));
            if (Path.GetExtension(path) == "")
                path += ".xlsx";
            // in memory first: a workbook opened from this file still reads from it while saving
            MemoryStream content = new MemoryStream();
            X.SaveAs(content);
            File.WriteAllBytes(path, content.ToArray());
            FullName = Path.GetFullPath(path);
        }

        public void Save()
        {
            SaveAs(FullName);
        }

        internal void Close(object saveChanges)
        {
            // A missing SaveChanges closes without saving and without asking, while Excel asks
            // when a workbook with unsaved changes is closed this way.
            if (!Xl.IsMissing(saveChanges) && Convert.ToBoolean(saveChanges))
                Save();
            App.Books.Remove(this);
        }
    }

    /// <summary>A built-in dialog: Save As saves the active workbook under the name shown.</summary>
    public class DialogCore
    {
        private readonly AppCore app;
        private readonly int kind;

        internal DialogCore(AppCore app, int kind)
        {
            this.app = app;
            this.kind = kind;
        }

        // xlDialogSaveAs is 5; print and printer setup print nothing
        public bool Show(object Arg1 = null, object Arg2 = null, object Arg3 = null, object Arg4 = null, object Arg5 = null, object Arg6 = null,
            object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null, object Arg11 = null, object Arg12 = null,
            object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null, object Arg18 = null,
            object Arg19 = null, object Arg20 = null, object Arg21 = null, object Arg22 = null, object Arg23 = null, object Arg24 = null,
            object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null, object Arg30 = null)
        {
            if (kind == 5)
                app.ActiveBook.SaveAs(Xl.IsMissing(Arg1) ? app.ActiveBook.FullName : Arg1);
            // Show returns true without displaying anything, where Excel waits for the user and
            // returns false on Cancel; only Save As acts, and every argument past Arg1 is ignored.
            return true;
        }
    }

    /// <summary>One worksheet.</summary>
    public class SheetCore
    {
        internal readonly BookCore Book;
        internal readonly IXLWorksheet X;

        internal SheetCore(BookCore book, IXLWorksheet x)
        {
            Book = book;
            X = x;
        }

        internal static SheetCore Item(BookCore book, object index)
        {
            string name = index as string;
            return new SheetCore(book, name != null ? book.X.Worksheet(name) : book.X.Worksheet(Convert.ToInt32(index)));
        }

        public string Name
        {
            get { return X.Name; }
            set { X.Name = value; }
        }

        public int Index { get { return X.Position; } }

        public void Delete()
        {
            X.Delete();
        }

        public void Select(object Replace = null)
        {
            // Replace is ignored and the sheet always becomes the only selected one, while Excel
            // with Replace false adds it to the selection.
            foreach (IXLWorksheet other in Book.X.Worksheets)
                other.SetTabActive(false).SetTabSelected(false);
            X.SetTabActive().SetTabSelected();
        }

        // places a copy before Before, or after After, in that sheet's workbook
        internal void CopySheet(SheetCore before, SheetCore after)
        {
            SheetCore target = before ?? after;
            XLWorkbook book = target.Book.X;
            string name = X.Name;
            for (int n = 2; book.Worksheets.Contains(name); n++)
                name = X.Name + " (" + n + ")";
            X.CopyTo(book, name, before != null ? before.X.Position : after.X.Position + 1);
        }

        internal RangeCore Cells { get { return new RangeCore(X, X.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber), RangeKind.Cells); } }

        internal RangeCore Columns { get { return new RangeCore(X, Cells.Base, RangeKind.Columns); } }

        internal RangeCore UsedRange
        {
            get { return new RangeCore(X, X.RangeUsed(XLCellsUsedOptions.All) ?? X.Range(1, 1, 1, 1), RangeKind.Cells); }
        }

        // address text, or a Range, for each corner
        internal RangeCore Range(object cell1, object cell2)
        {
            IXLRange first = Corner(cell1);
            if (Xl.IsMissing(cell2))
                return new RangeCore(X, first, RangeKind.Cells);
            IXLRange second = Corner(cell2);
            return new RangeCore(X, X.Range(first.FirstCell(), second.LastCell()), RangeKind.Cells);
        }

        private IXLRange Corner(object cell)
        {
            RangeCore range = cell as RangeCore;
            return range != null ? range.Base.AsRange() : X.Range(Convert.ToString(cell));
        }

        // the clipboard's picture goes to the destination's top-left cell
        internal void PasteInto(RangeCore destination)
        {
            // Only a picture can be pasted here; Excel pastes whatever the clipboard holds.
            Image image = Clipboard.GetImage();
            if (image == null)
                throw new InvalidOperationException("Paste method of Worksheet class failed: the clipboard holds no picture");
            MemoryStream png = new MemoryStream();
            image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            png.Position = 0;
            X.AddPicture(png).MoveTo(destination.Base.FirstCell());
        }

        internal IXLPicture Picture(object index)
        {
            return X.Pictures.ElementAt(Convert.ToInt32(index) - 1);
        }

        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null)
        {
            // DrawingObjects, Contents, Scenarios and UserInterfaceOnly are ignored here, unlike
            // Excel, which applies each of them.
            XLSheetProtectionElements allowed = XLSheetProtectionElements.SelectEverything;
            object[] flags = { AllowFormattingCells, AllowFormattingColumns, AllowFormattingRows, AllowInsertingColumns, AllowInsertingRows,
                AllowInsertingHyperlinks, AllowDeletingColumns, AllowDeletingRows, AllowSorting, AllowFiltering, AllowUsingPivotTables };
            XLSheetProtectionElements[] elements = { XLSheetProtectionElements.FormatCells, XLSheetProtectionElements.FormatColumns,
                XLSheetProtectionElements.FormatRows, XLSheetProtectionElements.InsertColumns, XLSheetProtectionElements.InsertRows,
                XLSheetProtectionElements.InsertHyperlinks, XLSheetProtectionElements.DeleteColumns, XLSheetProtectionElements.DeleteRows,
                XLSheetProtectionElements.Sort, XLSheetProtectionElements.AutoFilter, XLSheetProtectionElements.PivotTables };
            for (int i = 0; i < flags.Length; i++)
            {
                if (!Xl.IsMissing(flags[i]) && Convert.ToBoolean(flags[i]))
                    allowed |= elements[i];
            }
            X.Protect(Xl.IsMissing(Password) ? null : Convert.ToString(Password), XLProtectionAlgorithm.Algorithm.SimpleHash, allowed);
        }

        // charts are kept in memory per sheet
        private static readonly ConditionalWeakTable<IXLWorksheet, List<object>> charts = new ConditionalWeakTable<IXLWorksheet, List<object>>();

        internal List<object> Charts { get { return charts.GetOrCreateValue(X); } }
    }

    internal enum RangeKind { Cells, Rows, Columns }

    /// <summary>
    /// A block of cells, or the rows or columns of one. Base is a ClosedXML range, which follows
    /// inserted and deleted rows as Excel's ranges do, or a whole row or column.
    /// </summary>
    public class RangeCore
    {
        internal readonly IXLWorksheet Sheet;
        internal readonly IXLRangeBase Base;
        internal readonly RangeKind Kind;

        internal RangeCore(IXLWorksheet sheet, IXLRangeBase range, RangeKind kind)
        {
            Sheet = sheet;
            Base = range;
            Kind = kind;
        }

        private int R1 { get { return Base.RangeAddress.FirstAddress.RowNumber; } }
        private int C1 { get { return Base.RangeAddress.FirstAddress.ColumnNumber; } }
        private int R2 { get { return Base.RangeAddress.LastAddress.RowNumber; } }
        private int C2 { get { return Base.RangeAddress.LastAddress.ColumnNumber; } }

        public int Row { get { return R1; } }
        public int Column { get { return C1; } }

        // cell (r, c) counted from the top-left; with one index, the n-th row, column or cell
        internal RangeCore Item(object rowIndex, object columnIndex)
        {
            if (Xl.IsMissing(columnIndex))
            {
                string letter = rowIndex as string;
                int n = letter != null ? XLHelper.GetColumnNumberFromLetter(letter) : Convert.ToInt32(rowIndex);
                if (Kind == RangeKind.Rows)
                    return Line(R1 + n - 1, R1 + n - 1, C1, C2, RangeKind.Rows);
                if (Kind == RangeKind.Columns)
                    return Line(R1, R2, C1 + n - 1, C1 + n - 1, RangeKind.Columns);
                int width = C2 - C1 + 1;
                return Cell(R1 + (n - 1) / width, C1 + (n - 1) % width);
            }
            return Cell(R1 + Convert.ToInt32(rowIndex) - 1, C1 + Convert.ToInt32(columnIndex) - 1);
        }

        private RangeCore Cell(int row, int col)
        {
            return new RangeCore(Sheet, Sheet.Range(row, col, row, col), RangeKind.Cells);
        }

        // whole rows and columns of the sheet stay ClosedXML rows and columns, which style at once
        private RangeCore Line(int r1, int r2, int c1, int c2, RangeKind kind)
        {
            if (kind == RangeKind.Columns && r1 == 1 && r2 == XLHelper.MaxRowNumber && c1 == c2)
                return new RangeCore(Sheet, Sheet.Column(c1), kind);
            if (kind == RangeKind.Rows && c1 == 1 && c2 == XLHelper.MaxColumnNumber && r1 == r2)
                return new RangeCore(Sheet, Sheet.Row(r1), kind);
            return new RangeCore(Sheet, Sheet.Range(r1, c1, r2, c2), kind);
        }

        internal RangeCore Cells { get { return new RangeCore(Sheet, Base, RangeKind.Cells); } }
        internal RangeCore Rows { get { return new RangeCore(Sheet, Base, RangeKind.Rows); } }
        internal RangeCore Columns { get { return new RangeCore(Sheet, Base, RangeKind.Columns); } }
        internal RangeCore EntireRow { get { return Line(R1, R2, 1, XLHelper.MaxColumnNumber, RangeKind.Rows); } }

        public int Count
        {
            get
            {
                if (Kind == RangeKind.Rows) return R2 - R1 + 1;
                if (Kind == RangeKind.Columns) return C2 - C1 + 1;
                return (R2 - R1 + 1) * (C2 - C1 + 1);
            }
        }

        private IEnumerable<IXLCell> EachCell()
        {
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++)
                    yield return Sheet.Cell(r, c);
        }

        // ---- values
        // one cell gives its value, several a 1-based object[,]; 12 is xlRangeValueMSPersistXML
        internal object GetValue(object dataType, bool value2)
        {
            if (!Xl.IsMissing(dataType) && Convert.ToInt32(dataType) == 12)
                return PersistXml();
            if (R1 == R2 && C1 == C2)
                return Xl.ToObject(Sheet.Cell(R1, C1), value2);
            object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { R2 - R1 + 1, C2 - C1 + 1 }, new[] { 1, 1 });
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++)
                    values[r - R1 + 1, c - C1 + 1] = Xl.ToObject(Sheet.Cell(r, c), value2);
            return values;
        }

        // an array fills the cells it covers (a 1-D array runs along the row), anything else every cell
        internal void SetValue(object value)
        {
            Array array = value as Array;
            if (array == null)
            {
                foreach (IXLCell cell in EachCell())
                    Xl.Put(cell, value);
                return;
            }
            bool flat = array.Rank == 1;
            int rows = flat ? 1 : array.GetLength(0), cols = flat ? array.GetLength(0) : array.GetLength(1);
            // Cells past the array's end keep their old values and a 1-D array fills only the
            // first row, whereas Excel writes #N/A past the array and repeats a 1-D array on every
            // row.
            for (int r = 0; r < Math.Min(rows, R2 - R1 + 1); r++)
            {
                for (int c = 0; c < Math.Min(cols, C2 - C1 + 1); c++)
                {
                    object item = flat ? array.GetValue(array.GetLowerBound(0) + c)
                        : array.GetValue(array.GetLowerBound(0) + r, array.GetLowerBound(1) + c);
                    Xl.Put(Sheet.Cell(R1 + r, C1 + c), item);
                }
            }
        }

        // the range as a persisted rowset: one z:row per row, one attribute per filled cell
        private string PersistXml()
        {
            StringBuilder xml = new StringBuilder("<xml xmlns:s='uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882' xmlns:dt='uuid:C2F41010-65B3-11d1-A29F-00AA00C14882' xmlns:rs='urn:schemas-microsoft-com:rowset' xmlns:z='#RowsetSchema'>\n<s:Schema id='RowsetSchema'>\n<s:ElementType name='row' content='eltOnly'>\n");
            for (int c = C1; c <= C2; c++)
                xml.Append("<s:AttributeType name='Col" + (c - C1 + 1) + "' rs:number='" + (c - C1 + 1) + "' rs:nullable='true'><s:datatype dt:type='string'/></s:AttributeType>\n");
            xml.Append("<s:extends type='rs:rowbase'/>\n</s:ElementType>\n</s:Schema>\n<rs:data>\n");
            for (int r = R1; r <= R2; r++)
            {
                xml.Append("<z:row");
                for (int c = C1; c <= C2; c++)
                {
                    object v = Xl.ToObject(Sheet.Cell(r, c), false);
                    if (v != null)
                        xml.Append(" Col" + (c - C1 + 1) + "='" + SecurityElement.Escape(Convert.ToString(v, CultureInfo.InvariantCulture)) + "'");
                }
                xml.Append("/>\n");
            }
            return xml.Append("</rs:data>\n</xml>").ToString();
        }

        public object NumberFormat
        {
            get { string f = Base.Style.NumberFormat.Format; return f == "" ? "General" : f; }
            set { Base.Style.NumberFormat.Format = Convert.ToString(value); }
        }

        public object Formula
        {
            // The same text goes into every cell, so relative references are not shifted per cell,
            // as Excel shifts them when one formula is assigned to several cells.
            set { foreach (IXLCell cell in EachCell()) Xl.Put(cell, value); }
        }

        public object FormulaHidden
        {
            set { Base.Style.Protection.Hidden = Convert.ToBoolean(value); }
        }

        public object Locked
        {
            set { Base.Style.Protection.Locked = Convert.ToBoolean(value); }
        }

        public object WrapText
        {
            set { Base.Style.Alignment.WrapText = Convert.ToBoolean(value); }
        }

        public object HorizontalAlignment
        {
            set { Base.Style.Alignment.Horizontal = Xl.Closed(Xl.HAligns, value); }
        }

        public object VerticalAlignment
        {
            set { Base.Style.Alignment.Vertical = Xl.Closed(Xl.VAligns, value); }
        }

        public void Merge(object Across = null)
        {
            // Across is ignored and the whole block becomes one merged cell, while Excel with
            // Across true merges each row on its own.
            Base.AsRange().Merge();
        }

        public void UnMerge()
        {
            Base.AsRange().Unmerge();
        }

        // xlPageBreakManual (-4135) puts a break above the range's first row, xlPageBreakNone (-4142) removes it
        public int PageBreak
        {
            set
            {
                Sheet.PageSetup.RowBreaks.Remove(R1 - 1);
                if (value == -4135)
                    Sheet.PageSetup.AddHorizontalPageBreak(R1 - 1);
            }
        }

        // xlShiftToLeft is -4159, anything else shifts up
        internal void DeleteCells(object shift)
        {
            IXLRow row = Base as IXLRow;
            if (row != null)
                row.Delete();
            else
                Base.AsRange().Delete(!Xl.IsMissing(shift) && Convert.ToInt32(shift) == -4159 ? XLShiftDeletedCells.ShiftCellsLeft : XLShiftDeletedCells.ShiftCellsUp);
        }

        // ---- sizes in points; ColumnWidth counts characters of the standard font
        public object ColumnWidth
        {
            // The getter reads the first column only; Excel returns null when the columns' widths
            // differ.
            get { return Sheet.Column(C1).Width; }
            set { for (int c = C1; c <= C2; c++) Sheet.Column(c).Width = Convert.ToDouble(value); }
        }

        public object RowHeight
        {
            set { for (int r = R1; r <= R2; r++) Sheet.Row(r).Height = Convert.ToDouble(value); }
        }

        public object Left { get { return Xl.ColumnsWidth(Sheet, 1, C1 - 1); } }
        public object Top { get { return Xl.RowsHeight(Sheet, 1, R1 - 1); } }
        public object Width { get { return Xl.ColumnsWidth(Sheet, C1, C2); } }
        public object Height { get { return Xl.RowsHeight(Sheet, R1, R2); } }

        // ---- font, fill and borders of every cell
        internal IXLStyle Style { get { return Base.Style; } }

        // a setting the cells share, or DBNull where they differ, as Excel answers
        internal object Common(Func<IXLStyle, object> setting)
        {
            object[] values = EachCell().Select(c => setting(c.Style)).Distinct().Take(2).ToArray();
            return values.Length == 1 ? values[0] : DBNull.Value;
        }

        // the sides (0 left, 1 top, 2 bottom, 3 right, 4 diagonal) that a border index names:
        // 0 every side of every cell, 7 left, 8 top, 9 bottom, 10 right edge, 11 inside vertical,
        // 12 inside horizontal, 5 diagonal down, 6 diagonal up
        internal IEnumerable<KeyValuePair<IXLCell, int>> Sides(int index)
        {
            for (int r = R1; r <= R2; r++)
            {
                for (int c = C1; c <= C2; c++)
                {
                    IXLCell cell = Sheet.Cell(r, c);
                    for (int side = 0; side < 5; side++)
                    {
                        bool first = side == 0 ? c == C1 : r == R1, last = side == 2 ? r == R2 : c == C2;
                        bool hit = index == 0 && side < 4
                            || index == 7 && side == 0 && first || index == 8 && side == 1 && first
                            || index == 9 && side == 2 && last || index == 10 && side == 3 && last
                            || index == 11 && (side == 0 && c > C1 || side == 3 && c < C2)
                            || index == 12 && (side == 1 && r > R1 || side == 2 && r < R2)
                            || (index == 5 || index == 6) && side == 4;
                        if (hit)
                            yield return new KeyValuePair<IXLCell, int>(cell, side);
                    }
                    if (index == 5) cell.Style.Border.DiagonalDown = true;
                    if (index == 6) cell.Style.Border.DiagonalUp = true;
                }
            }
        }
    }

    /// <summary>Font of a range's cells.</summary>
    public class FontCore
    {
        private readonly RangeCore range;

        internal FontCore(RangeCore range)
        {
            this.range = range;
        }

        private IXLFont Font { get { return range.Style.Font; } }

        public object Name { get { return Font.FontName; } set { Font.FontName = Convert.ToString(value); } }
        public object Size { get { return Font.FontSize; } set { Font.FontSize = Convert.ToDouble(value); } }
        public object Bold { get { return range.Common(s => s.Font.Bold); } set { Font.Bold = Convert.ToBoolean(value); } }
        public object Italic { set { Font.Italic = Convert.ToBoolean(value); } }
        public object Strikethrough { get { return range.Common(s => s.Font.Strikethrough); } set { Font.Strikethrough = Convert.ToBoolean(value); } }
        public object Color { get { return range.Common(s => Xl.Ole(s.Font.FontColor, System.Drawing.Color.Black)); } set { Font.FontColor = Xl.Color(value); } }

        // xlUnderlineStyleNone -4142, Single 2, Double -4119, SingleAccounting 4, DoubleAccounting 5
        public object Underline
        {
            set { Font.Underline = Xl.Closed(Xl.Underlines, value); }
        }
    }

    /// <summary>Fill of a range's cells.</summary>
    public class InteriorCore
    {
        private readonly RangeCore range;

        internal InteriorCore(RangeCore range)
        {
            this.range = range;
        }

        public object Color
        {
            get { return range.Common(s => Xl.Ole(s.Fill.BackgroundColor, System.Drawing.Color.White)); }
            set { range.Style.Fill.BackgroundColor = Xl.Color(value); }
        }
    }

    /// <summary>
    /// One border of a range (see RangeCore.Sides), or of a chart series, where it changes nothing.
    /// </summary>
    public class BorderCore
    {
        private readonly RangeCore range;
        private readonly int index;

        internal BorderCore(RangeCore range, int index)
        {
            this.range = range;
            this.index = index;
        }

        // a colour or weight turns a missing line on, as in Excel
        public object Color
        {
            set { Apply(null, Xl.Color(value)); }
        }

        public object Weight
        {
            set { Apply(Xl.Closed(Xl.Weights, value), null); }
        }

        public object LineStyle
        {
            set { Apply(Xl.Closed(Xl.LineStyles, value), null); }
        }

        private void Apply(XLBorderStyleValues? style, XLColor newColor)
        {
            if (range == null)
                return;
            foreach (KeyValuePair<IXLCell, int> side in range.Sides(index))
            {
                IXLBorder border = side.Key.Style.Border;
                XLBorderStyleValues current = Xl.GetSide(border, side.Value);
                Xl.SetSide(border, side.Value, style ?? (current == XLBorderStyleValues.None ? XLBorderStyleValues.Thin : current), newColor);
            }
        }
    }

    /// <summary>All borders of a range, and each one by Excel's XlBordersIndex number.</summary>
    public class BordersCore<TIndex> : BorderCore
    {
        private readonly RangeCore range;

        internal BordersCore(RangeCore range) : base(range, 0)
        {
            this.range = range;
        }

        public BorderCore this[TIndex Index] { get { return new BorderCore(range, Convert.ToInt32(Index)); } }
    }

    /// <summary>Excel's built-in dialogs by their XlBuiltInDialog number.</summary>
    public class DialogsCore<TKind>
    {
        private readonly AppCore app;

        internal DialogsCore(AppCore app)
        {
            this.app = app;
        }

        public DialogCore this[TKind Index] { get { return new DialogCore(app, Convert.ToInt32(Index)); } }
    }

    /// <summary>The charts of a sheet, kept in memory.</summary>
    public class ChartObjectsCore<TChartObject> where TChartObject : new()
    {
        private readonly List<object> charts;

        internal ChartObjectsCore(List<object> charts)
        {
            this.charts = charts;
        }

        public TChartObject Add(double Left, double Top, double Width, double Height)
        {
            // Left, Top, Width and Height are not used, and the chart is neither placed on the
            // sheet nor saved to the file, while Excel positions it in points.
            TChartObject chart = new TChartObject();
            charts.Add(chart);
            return chart;
        }
    }

    public class ChartObjectCore<TChart> where TChart : new()
    {
        private readonly TChart chart = new TChart();

        public TChart Chart { get { return chart; } }
    }

    /// <summary>A chart series, kept in memory.</summary>
    public class SeriesCore<TMarkerStyle>
    {
        private readonly BorderCore border = new BorderCore(null, 0);

        public BorderCore Border { get { return border; } }
        public int MarkerBackgroundColor { get; set; }
        public int MarkerForegroundColor { get; set; }
        public int MarkerSize { get; set; }
        public TMarkerStyle MarkerStyle { get; set; }
    }

    /// <summary>A picture on a sheet; positions and sizes in points.</summary>
    public class PictureCore
    {
        private readonly IXLPicture picture;

        internal PictureCore(IXLPicture picture)
        {
            this.picture = picture;
        }

        private IXLCell Anchor { get { return picture.TopLeftCell; } }
        private Point Offset { get { return picture.GetOffset(XLMarkerPosition.TopLeft); } }

        public double Left
        {
            get { return Xl.ColumnsWidth(picture.Worksheet, 1, Anchor.Address.ColumnNumber - 1) + Offset.X * 0.75; }
            set { picture.MoveTo(Anchor, (int)Math.Round((value - Xl.ColumnsWidth(picture.Worksheet, 1, Anchor.Address.ColumnNumber - 1)) / 0.75), Offset.Y); }
        }

        public double Top
        {
            get { return Xl.RowsHeight(picture.Worksheet, 1, Anchor.Address.RowNumber - 1) + Offset.Y * 0.75; }
            set { picture.MoveTo(Anchor, Offset.X, (int)Math.Round((value - Xl.RowsHeight(picture.Worksheet, 1, Anchor.Address.RowNumber - 1)) / 0.75)); }
        }

        public double Width
        {
            set { picture.WithSize((int)Math.Round(value / 0.75), picture.Height); }
        }

        public double Height
        {
            set { picture.WithSize(picture.Width, (int)Math.Round(value / 0.75)); }
        }
    }

    /// <summary>Print settings of a sheet; margins in points.</summary>
    public class PageSetupCore<TOrientation, TPaperSize>
    {
        internal readonly IXLPageSetup X;

        internal PageSetupCore(IXLWorksheet sheet)
        {
            X = sheet.PageSetup;
        }

        public double LeftMargin { set { X.Margins.Left = value / 72; } }
        public double RightMargin { set { X.Margins.Right = value / 72; } }
        public double TopMargin { set { X.Margins.Top = value / 72; } }
        public double BottomMargin { set { X.Margins.Bottom = value / 72; } }

        public TOrientation Orientation
        {
            set { X.PageOrientation = (XLPageOrientation)Convert.ToInt32(value); }
        }

        public TPaperSize PaperSize
        {
            set { X.PaperSize = (XLPaperSize)Convert.ToInt32(value); }
        }

        // a percentage, or false when FitToPagesWide/Tall decide the scale
        public object Zoom
        {
            set { if (!(value is bool)) X.Scale = Convert.ToInt32(value); }
        }

        // false leaves that direction to as many pages as needed
        public object FitToPagesWide
        {
            set { X.PagesWide = value is bool ? 0 : Convert.ToInt32(value); }
        }

        public object FitToPagesTall
        {
            set { X.PagesTall = value is bool ? 0 : Convert.ToInt32(value); }
        }
    }

    /// <summary>A chart's value axis, kept in memory.</summary>
    public class AxisCore
    {
        public double MinimumScale { get; set; }
        public double MaximumScale { get; set; }
        public bool ReversePlotOrder { get; set; }
    }

    // ------------------------------------------------------------------------------------------
    /// <summary>Conversions between Excel's numbers and ClosedXML.</summary>
    internal static class Xl
    {
        internal static bool IsMissing(object value)
        {
            return value == null || value is System.Reflection.Missing;
        }

        // Excel runs on case-insensitive paths: each part that is missing as written is looked up ignoring case
        internal static string ResolvePath(string path)
        {
            string full = Path.GetFullPath(path);
            string root = Path.GetPathRoot(full);
            string resolved = root;
            foreach (string part in full.Substring(root.Length).Split(Path.DirectorySeparatorChar))
            {
                string next = Path.Combine(resolved, part);
                if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(resolved))
                {
                    string match = Directory.EnumerateFileSystemEntries(resolved)
                        .FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                    if (match != null)
                        next = match;
                }
                resolved = next;
            }
            return resolved;
        }

        // numbers come back as double, Value2 gives dates as serial numbers too
        internal static object ToObject(IXLCell cell, bool value2)
        {
            XLCellValue v = cell.Value;
            switch (v.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return v.GetBoolean();
                case XLDataType.Number: return v.GetNumber();
                case XLDataType.Text: return v.GetText();
                case XLDataType.DateTime: return value2 ? (object)v.GetDateTime().ToOADate() : v.GetDateTime();
                case XLDataType.TimeSpan: return v.GetTimeSpan().TotalDays;
                default: return v.ToString();
            }
        }

        // text that starts with '=' is a formula, as Excel takes it
        internal static void Put(IXLCell cell, object value)
        {
            // Text that is not a formula is stored as text; Excel, given a string for Value,
            // parses numbers and dates in it as if they were typed.
            string text = value as string;
            if (IsMissing(value))
                cell.Clear(XLClearOptions.Contents);
            else if (text != null && text.StartsWith("="))
                cell.FormulaA1 = text.Substring(1);
            else if (text != null)
                cell.Value = text;
            else if (value is bool)
                cell.Value = (bool)value;
            else if (value is DateTime)
                cell.Value = (DateTime)value;
            else if (value is IConvertible && !(value is char))
                cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            else
                cell.Value = value.ToString();
        }

        // a column of w characters is w*7+5 pixels wide (Calibri 11), a pixel 0.75 points
        internal static double ColumnsWidth(IXLWorksheet sheet, int c1, int c2)
        {
            double points = 0;
            for (int c = c1; c <= c2; c++)
            {
                double chars = sheet.Column(c).Width;
                points += chars <= 0 ? 0 : Math.Round(chars * 7 + 5) * 0.75;
            }
            return points;
        }

        internal static double RowsHeight(IXLWorksheet sheet, int r1, int r2)
        {
            double points = 0;
            for (int r = r1; r <= r2; r++)
                points += sheet.Row(r).Height;
            return points;
        }

        // Excel colours are BGR numbers, as ColorTranslator.ToOle gives them
        internal static XLColor Color(object ole)
        {
            return XLColor.FromColor(ColorTranslator.FromOle(Convert.ToInt32(ole)));
        }

        internal static double Ole(XLColor color, System.Drawing.Color empty)
        {
            System.Drawing.Color c = color.ColorType == XLColorType.Color ? color.Color : empty;
            return ColorTranslator.ToOle(System.Drawing.Color.FromArgb(c.R, c.G, c.B));
        }

        internal static readonly Dictionary<int, XLAlignmentHorizontalValues> HAligns = new Dictionary<int, XLAlignmentHorizontalValues>
        {
            { 1, XLAlignmentHorizontalValues.General }, { -4131, XLAlignmentHorizontalValues.Left }, { -4108, XLAlignmentHorizontalValues.Center },
            { -4152, XLAlignmentHorizontalValues.Right }, { 5, XLAlignmentHorizontalValues.Fill }, { -4130, XLAlignmentHorizontalValues.Justify },
            { 7, XLAlignmentHorizontalValues.CenterContinuous }, { -4117, XLAlignmentHorizontalValues.Distributed }
        };

        internal static readonly Dictionary<int, XLAlignmentVerticalValues> VAligns = new Dictionary<int, XLAlignmentVerticalValues>
        {
            { -4160, XLAlignmentVerticalValues.Top }, { -4108, XLAlignmentVerticalValues.Center }, { -4107, XLAlignmentVerticalValues.Bottom },
            { -4130, XLAlignmentVerticalValues.Justify }, { -4117, XLAlignmentVerticalValues.Distributed }
        };

        internal static T Closed<T>(Dictionary<int, T> map, object excel)
        {
            return map[Convert.ToInt32(excel)];
        }

        // xlContinuous 1, xlDash -4115, xlDot -4118, xlDouble -4119, xlDashDot 4, xlDashDotDot 5, xlSlantDashDot 13, xlLineStyleNone -4142
        internal static readonly Dictionary<int, XLBorderStyleValues> LineStyles = new Dictionary<int, XLBorderStyleValues>
        {
            { 1, XLBorderStyleValues.Thin }, { -4115, XLBorderStyleValues.Dashed }, { -4118, XLBorderStyleValues.Dotted },
            { -4119, XLBorderStyleValues.Double }, { 4, XLBorderStyleValues.DashDot }, { 5, XLBorderStyleValues.DashDotDot },
            { 13, XLBorderStyleValues.SlantDashDot }, { -4142, XLBorderStyleValues.None }
        };

        // xlHairline 1, xlThin 2, xlMedium -4138, xlThick 4
        internal static readonly Dictionary<int, XLBorderStyleValues> Weights = new Dictionary<int, XLBorderStyleValues>
        {
            { 1, XLBorderStyleValues.Hair }, { 2, XLBorderStyleValues.Thin }, { -4138, XLBorderStyleValues.Medium }, { 4, XLBorderStyleValues.Thick }
        };

        internal static readonly Dictionary<int, XLFontUnderlineValues> Underlines = new Dictionary<int, XLFontUnderlineValues>
        {
            { -4142, XLFontUnderlineValues.None }, { 2, XLFontUnderlineValues.Single }, { -4119, XLFontUnderlineValues.Double },
            { 4, XLFontUnderlineValues.SingleAccounting }, { 5, XLFontUnderlineValues.DoubleAccounting }
        };

        internal static XLBorderStyleValues GetSide(IXLBorder border, int side)
        {
            switch (side)
            {
                case 0: return border.LeftBorder;
                case 1: return border.TopBorder;
                case 2: return border.BottomBorder;
                case 3: return border.RightBorder;
                default: return border.DiagonalBorder;
            }
        }

        internal static void SetSide(IXLBorder border, int side, XLBorderStyleValues style, XLColor color)
        {
            switch (side)
            {
                case 0: border.LeftBorder = style; if (color != null) border.LeftBorderColor = color; break;
                case 1: border.TopBorder = style; if (color != null) border.TopBorderColor = color; break;
                case 2: border.BottomBorder = style; if (color != null) border.BottomBorderColor = color; break;
                case 3: border.RightBorder = style; if (color != null) border.RightBorderColor = color; break;
                default: border.DiagonalBorder = style; if (color != null) border.DiagonalBorderColor = color; break;
            }
        }
    }
}

// Stand-in for Microsoft.Office.Interop.Excel (not the real library): only the types and members
// this project calls, each handing on to the shared logic in Core.cs. No COM object is involved.
using System.Collections.Generic;
using ExcelStandIn;

namespace Microsoft.Office.Interop.Excel
{
    public class Application : AppCore
    {
        public Workbooks Workbooks { get { return new Workbooks(this); } }
        public Dialogs Dialogs { get { return new Dialogs(this); } }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        private readonly AppCore app;

        internal Workbooks(AppCore app)
        {
            this.app = app;
        }

        /// <summary>
        /// Template is ignored in this stub, while Excel uses it to base the new workbook on a
        /// template file or sheet type.
        /// </summary>
        public Workbook Add(object Template)
        {
            return new Workbook(app.AddBook());
        }

        /// <summary>
        /// Only Filename is used. Options such as ReadOnly, Password or UpdateLinks are ignored,
        /// whereas Excel honors them.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            return new Workbook(app.OpenBook(Filename));
        }
    }

    public class Workbook
    {
        private readonly BookCore book;

        internal Workbook(BookCore book)
        {
            this.book = book;
        }

        public Sheets Worksheets { get { return new Sheets(book); } }
        public Sheets Sheets { get { return new Sheets(book); } }
        public string FullName { get { return book.FullName; } }

        /// <summary>
        /// Only Filename reaches the shared logic. FileFormat, the passwords and AccessMode are
        /// ignored, unlike in Excel.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            book.SaveAs(Filename);
        }

        public void Save()
        {
            book.Save();
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            book.Close(SaveChanges);
        }
    }

    public class Sheets
    {
        private readonly BookCore book;

        internal Sheets(BookCore book)
        {
            this.book = book;
        }

        public int Count { get { return book.X.Worksheets.Count; } }

        [System.Runtime.CompilerServices.IndexerName("Items")]
        public object this[object Index] { get { return get_Item(Index); } }

        public object get_Item(object Index)
        {
            return new Worksheet(SheetCore.Item(book, Index));
        }
    }

    public class Worksheet : SheetCore
    {
        internal Worksheet(SheetCore sheet) : base(sheet.Book, sheet.X)
        {
        }

        public new Range Cells { get { return new Range(base.Cells); } }
        public new Range Columns { get { return new Range(base.Columns); } }
        public new Range UsedRange { get { return new Range(base.UsedRange); } }
        public PageSetup PageSetup { get { return new PageSetup(X); } }

        public Range get_Range(object Cell1, object Cell2)
        {
            return new Range(Range(Cell1, Cell2));
        }

        public void Paste(object Destination, object Link)
        {
            PasteInto((RangeCore)Destination);
        }

        /// <summary>
        /// Index is ignored and the whole collection comes back, while Excel returns a single
        /// picture when an Index is given.
        /// </summary>
        public object Pictures(object Index)
        {
            return new Pictures(this);
        }

        /// <summary>
        /// Index is ignored here too, so callers always get the collection, not the single chart
        /// object Excel gives for an index.
        /// </summary>
        public object ChartObjects(object Index)
        {
            return new ChartObjects(Charts);
        }

        public void Copy(object Before, object After)
        {
            CopySheet(Before as SheetCore, After as SheetCore);
        }
    }

    public class Range : RangeCore
    {
        internal Range(RangeCore range) : base(range.Sheet, range.Base, range.Kind)
        {
        }

        public object this[object RowIndex, object ColumnIndex] { get { return new Range(Item(RowIndex, ColumnIndex)); } }

        public new Range Cells { get { return new Range(base.Cells); } }
        public new Range Rows { get { return new Range(base.Rows); } }
        public new Range Columns { get { return new Range(base.Columns); } }
        public new Range EntireRow { get { return new Range(base.EntireRow); } }
        public Borders Borders { get { return new Borders(this); } }
        public InteriorCore Interior { get { return new InteriorCore(this); } }
        public FontCore Font { get { return new FontCore(this); } }
        public object Value2 { get { return GetValue(null, true); } }

        public object get_Value(object RangeValueDataType)
        {
            return GetValue(RangeValueDataType, false);
        }

        public void set_Value(object RangeValueDataType, object value)
        {
            SetValue(value);
        }

        /// <summary>
        /// The result is always true in this stub.
        /// </summary>
        public object Delete(object Shift)
        {
            DeleteCells(Shift);
            return true;
        }
    }

    public class Borders : BordersCore<XlBordersIndex>
    {
        internal Borders(RangeCore range) : base(range)
        {
        }
    }

    public class PageSetup : PageSetupCore<XlPageOrientation, XlPaperSize>
    {
        internal PageSetup(ClosedXML.Excel.IXLWorksheet sheet) : base(sheet)
        {
        }
    }

    public class Pictures
    {
        private readonly SheetCore sheet;

        internal Pictures(SheetCore sheet)
        {
            this.sheet = sheet;
        }

        public int Count { get { return sheet.X.Pictures.Count; } }

        public object Item(object Index)
        {
            return new Picture(sheet.Picture(Index));
        }
    }

    public class Picture : PictureCore
    {
        internal Picture(ClosedXML.Excel.Drawings.IXLPicture picture) : base(picture)
        {
        }
    }

    public class Dialogs : DialogsCore<XlBuiltInDialog>
    {
        internal Dialogs(AppCore app) : base(app)
        {
        }
    }

    public class ChartObjects : ChartObjectsCore<ChartObject>
    {
        internal ChartObjects(List<object> charts) : base(charts)
        {
        }
    }

    public class ChartObject : ChartObjectCore<Chart>
    {
    }

    /// <summary>A chart kept in memory: one series per data column after the first (per row with xlRows).</summary>
    public class Chart
    {
        private readonly List<Series> series = new List<Series>();
        private readonly Axis valueAxis = new Axis();

        public XlChartType ChartType { get; set; }

        public void SetSourceData(Range Source, object PlotBy)
        {
            int count = System.Convert.ToInt32(PlotBy) == (int)XlRowCol.xlRows ? Source.Rows.Count : Source.Columns.Count;
            series.Clear();
            for (int i = 1; i < System.Math.Max(2, count); i++)
                series.Add(new Series());
        }

        public object SeriesCollection(object Index)
        {
            return series[System.Convert.ToInt32(Index) - 1];
        }

        /// <summary>
        /// Type and AxisGroup are ignored, so every call gives the same value axis. Excel returns
        /// the axis that was asked for.
        /// </summary>
        public object Axes(object Type, XlAxisGroup AxisGroup)
        {
            return valueAxis;
        }
    }

    public class Series : SeriesCore<XlMarkerStyle>
    {
    }

    public class Axis : AxisCore
    {
    }

    // ---- Excel's own numbers
    public enum XlFileFormat { xlOpenXMLWorkbook = 51 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlBuiltInDialog { xlDialogSaveAs = 5, xlDialogPrint = 8, xlDialogPrinterSetup = 9 }
    public enum XlDeleteShiftDirection { xlShiftUp = -4162, xlShiftToLeft = -4159 }
    public enum XlHAlign { xlHAlignLeft = -4131, xlHAlignCenter = -4108, xlHAlignRight = -4152 }
    public enum XlVAlign { xlVAlignTop = -4160, xlVAlignCenter = -4108, xlVAlignBottom = -4107 }
    public enum XlChartType { xlXYScatterLines = 74 }
    public enum XlRowCol { xlRows = 1, xlColumns = 2 }
    public enum XlBorderWeight { xlThin = 2 }
    public enum XlLineStyle { xlContinuous = 1, xlLineStyleNone = -4142 }
    public enum XlMarkerStyle { xlMarkerStyleCircle = 8, xlMarkerStyleDot = -4118 }
    public enum XlAxisType { xlValue = 2 }
    public enum XlAxisGroup { xlPrimary = 1 }
    public enum XlPlatform { xlWindows = 2 }
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlPaperSize { xlPaperLetter = 1, xlPaperA4 = 9 }
    public enum XlPageBreak { xlPageBreakNone = -4142, xlPageBreakManual = -4135 }
    public enum XlBordersIndex
    {
        xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10,
        xlInsideVertical = 11, xlInsideHorizontal = 12
    }
}

// Stand-in for NetOffice.ExcelApi (not the real library): only the types and members this project
// calls, each handing on to the shared logic in Core.cs.
using System.Collections.Generic;
using ExcelStandIn;
using NetOffice.ExcelApi.Enums;

namespace NetOffice.ExcelApi
{
    public class Application : AppCore
    {
        public Workbooks Workbooks { get { return new Workbooks(this); } }
        public Dialogs Dialogs { get { return new Dialogs(this); } }

        public object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle, object ToAbsolute, object RelativeTo)
        {
            return ConvertFormulaText(Formula, (int)FromReferenceStyle, System.Convert.ToInt32(ToReferenceStyle), ToAbsolute, (RangeCore)RelativeTo);
        }

        public void Dispose()
        {
        }
    }

    public class Workbooks
    {
        private readonly AppCore app;

        internal Workbooks(AppCore app)
        {
            this.app = app;
        }

        public Workbook Add()
        {
            return new Workbook(app.AddBook());
        }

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
        public string FullName { get { return book.FullName; } }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution = null, object AddToMru = null,
            object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            book.SaveAs(Filename);
        }

        public void Save()
        {
            book.Save();
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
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

        public object this[object Index] { get { return new Worksheet(SheetCore.Item(book, Index)); } }
    }

    public class Worksheet : SheetCore
    {
        internal Worksheet(SheetCore sheet) : base(sheet.Book, sheet.X)
        {
        }

        public new Range Cells { get { return new Range(base.Cells); } }
        public new Range UsedRange { get { return new Range(base.UsedRange); } }
        public PageSetup PageSetup { get { return new PageSetup(X); } }

        public new Range Range(object Cell1, object Cell2 = null)
        {
            return new Range(base.Range(Cell1, Cell2));
        }

        public void Paste(object Destination)
        {
            PasteInto((RangeCore)Destination);
        }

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

        public Range this[object RowIndex, object ColumnIndex] { get { return new Range(Item(RowIndex, ColumnIndex)); } }

        public new Range Rows { get { return new Range(base.Rows); } }
        public new Range Columns { get { return new Range(base.Columns); } }
        public Borders Borders { get { return new Borders(this); } }
        public InteriorCore Interior { get { return new InteriorCore(this); } }
        public FontCore Font { get { return new FontCore(this); } }

        public object Value
        {
            get { return GetValue(null, false); }
            set { SetValue(value); }
        }

        public object get_Value(object RangeValueDataType)
        {
            return GetValue(RangeValueDataType, false);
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

    /// <summary>A chart kept in memory: one series per data row after the first (per column with xlColumns).</summary>
    public class Chart
    {
        private readonly SeriesCollection series = new SeriesCollection();
        private readonly Axis valueAxis = new Axis();
        private readonly Legend legend = new Legend();

        public XlChartType ChartType { get; set; }
        public Legend Legend { get { return legend; } }

        public void SetSourceData(Range Source, XlRowCol PlotBy)
        {
            int count = PlotBy == XlRowCol.xlRows ? Source.Rows.Count : Source.Columns.Count;
            series.Items.Clear();
            for (int i = 1; i < System.Math.Max(2, count); i++)
                series.Items.Add(new Series());
        }

        public object SeriesCollection(object Index)
        {
            return ExcelStandIn.Xl.IsMissing(Index) ? (object)series : series[System.Convert.ToInt32(Index)];
        }

        public object Axes(object Type, XlAxisGroup AxisGroup)
        {
            return valueAxis;
        }
    }

    public class SeriesCollection
    {
        internal readonly List<Series> Items = new List<Series>();

        public int Count { get { return Items.Count; } }

        public Series this[int Index] { get { return Items[Index - 1]; } }
    }

    public class Series : SeriesCore<XlMarkerStyle>
    {
    }

    public class Axis : AxisCore
    {
    }

    public class Legend
    {
        public bool Deleted { get; private set; }

        public void Delete()
        {
            Deleted = true;
        }
    }
}

namespace NetOffice.ExcelApi.Definitions
{
    // the callers only import this namespace
    internal class Unused
    {
    }
}

namespace NetOffice.ExcelApi.Enums
{
    // ---- Excel's own numbers
    public enum XlPlatform { xlWindows = 2 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlFileFormat { xlOpenXMLWorkbook = 51 }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2 }
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }
    public enum XlVAlign { xlVAlignTop = -4160, xlVAlignCenter = -4108, xlVAlignBottom = -4107 }
    public enum XlHAlign { xlHAlignLeft = -4131, xlHAlignCenter = -4108, xlHAlignRight = -4152, xlHAlignFill = 5 }
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlPaperSize { xlPaperLetter = 1, xlPaperA4 = 9 }
    public enum XlChartType { xlLine = 4 }
    public enum XlRowCol { xlRows = 1, xlColumns = 2 }
    public enum XlAxisType { xlValue = 2 }
    public enum XlAxisGroup { xlPrimary = 1 }
    public enum XlMarkerStyle
    {
        xlMarkerStyleX = -4168, xlMarkerStylePicture = -4147, xlMarkerStyleNone = -4142, xlMarkerStyleDot = -4118,
        xlMarkerStyleDash = -4115, xlMarkerStyleAutomatic = -4105, xlMarkerStyleSquare = 1, xlMarkerStyleDiamond = 2,
        xlMarkerStyleTriangle = 3, xlMarkerStyleStar = 5, xlMarkerStyleCircle = 8, xlMarkerStylePlus = 9
    }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlReferenceType { xlAbsolute = 1, xlRelative = 4 }
    public enum XlBuiltInDialog { xlDialogSaveAs = 5, xlDialogPrint = 8 }
    public enum XlRangeValueDataType { xlRangeValueDefault = 10, xlRangeValueMSPersistXML = 12 }
}

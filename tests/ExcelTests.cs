using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using PELMEVO;
using Xunit;

public class ExcelTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "t3excel_" + Guid.NewGuid().ToString("N"));

    public ExcelTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ExportWritesValuesAndFormats()
    {
        string path = Path.Combine(dir, "export");
        ExcelExport xl = new ExcelExport(path);

        Assert.Equal(0u, xl.fillRow("A1", new object[] { "Name", 2.5, 3 }));
        Assert.Equal(0u, xl.fillColumn("A2", new[] { "x", "y" }));
        Assert.Equal(0u, xl.fillRange("B2", "C3", new double[,] { { 1, 2 }, { 3, 4 } }));
        Assert.Equal(0u, xl.fillExcelSheet("E1", 0, 0, new double[,] { { 1, 2 }, { 3, 4 }, { 5, 6 } }, 1, 2, 0, 1));
        Assert.Equal(0u, xl.fillExcelSheet("K1", 0, 0, new List<double[]> { new[] { 1.0, 2 }, new[] { 3.0, 4 }, new[] { 5.0, 6 } }, 1, 2, 0, 1));
        Assert.Equal(0u, xl.fillExcelSheet("H1", 1, 0, new List<string[]> { new[] { "a", "b" }, new[] { "c", "d" }, new[] { "e", "f" } }, 1, 2, 0, 1));
        Assert.Equal(0u, xl.setValue("D5", "end"));
        Assert.Equal(0u, xl.setNumberFormat("B2", "C3", "0.00"));
        Assert.Equal(0u, xl.setCellStyle("A1", "C1", new System.Drawing.Font("Arial", 12), true, false, true, false));
        Assert.Equal(0u, xl.setBackgroundColor("A1", "C1", System.Drawing.Color.Yellow));
        // ranges whose cells differ in bold, strikeout, text and fill colour
        System.Drawing.Font arial = new System.Drawing.Font("Arial", 12);
        Assert.Equal(0u, xl.setCellStyle("B2", "B2", arial, false, false, true, true));
        Assert.Equal(0u, xl.setTextColor("B2", "B2", System.Drawing.Color.Red));
        Assert.Equal(0u, xl.setCellStyle("B1", "B2", arial, true, false, true, false));
        Assert.Equal(0u, xl.setTextColor("B1", "B2", System.Drawing.Color.Blue));
        Assert.Equal(0u, xl.setBackgroundColor("B1", "B2", System.Drawing.Color.Lime));
        Assert.Equal(0u, xl.setBorderColor("A1", "C3", System.Drawing.Color.Red, true, true, true, true));
        Assert.Equal(0u, xl.merge("D1", "D2"));
        Assert.Equal(0u, xl.setColWidth("A1", 100));
        float width = 0;
        Assert.Equal(0u, xl.getColWidth("A1", ref width));
        Assert.Equal(75f, width);
        Assert.Equal(0u, xl.setRowHeight("A1", 30f));
        float height = 0;
        Assert.Equal(0u, xl.getRowHeight("A1", ref height));
        Assert.Equal(30f, height);
        string formula = "";
        Assert.Equal(0u, xl.convertFormula("B4", "=R[-1]C*2", ref formula));
        Assert.Equal("=B3*2", formula);
        Assert.Equal(0u, xl.setExcelChart(0, 1, 6, 0, 5, 20, 2, 3, 0, 10, new System.Collections.ArrayList { new dgvDiagramSeriesProps() }));
        // Excel's own dialogs are stand-ins: Save As saves under the name shown, printing prints nothing
        string copy = Path.Combine(dir, "copy.xlsx");
        Assert.Equal(0u, xl.showSaveAsDialog(copy));
        Assert.True(File.Exists(copy));
        Assert.Equal(0u, xl.showPrintDialog());
        Assert.Equal(0u, xl.saveAs(path));
        string fullName = "";
        xl.getFullName(ref fullName);
        Assert.Equal(path + ".xlsx", fullName);
        Assert.True(xl.close());

        using (XLWorkbook wb = new XLWorkbook(path + ".xlsx"))
        {
            IXLWorksheet ws = wb.Worksheet(1);
            Assert.Equal("Name", ws.Cell("A1").GetText());
            Assert.Equal(3.0, ws.Cell("C1").GetDouble());
            Assert.Equal("y", ws.Cell("A3").GetText());
            Assert.Equal(4.0, ws.Cell("C3").GetDouble());
            Assert.Equal(new[] { 3.0, 4, 5, 6, 3, 4, 5, 6 }, new[] { "E1", "F1", "E2", "F2", "K1", "L1", "K2", "L2" }.Select(a => ws.Cell(a).GetDouble()));
            Assert.Equal(new[] { "c", "d", "e", "f" }, new[] { "H2", "I2", "H3", "I3" }.Select(a => ws.Cell(a).GetText()));
            Assert.Equal("end", ws.Cell("D5").GetText());
            Assert.Equal("0.00", ws.Cell("B2").Style.NumberFormat.Format);
            Assert.True(ws.Cell("B1").Style.Font.Bold);
            Assert.True(ws.Cell("B2").Style.Font.Bold && !ws.Cell("B2").Style.Font.Strikethrough);
            Assert.Equal(new[] { System.Drawing.Color.Blue.ToArgb(), System.Drawing.Color.Lime.ToArgb() },
                new[] { ws.Cell("B2").Style.Font.FontColor.Color.ToArgb(), ws.Cell("B2").Style.Fill.BackgroundColor.Color.ToArgb() });
            Assert.Equal(XLFontUnderlineValues.Single, ws.Cell("B1").Style.Font.Underline);
            Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), ws.Cell("A1").Style.Fill.BackgroundColor.Color.ToArgb());
            Assert.Equal(XLBorderStyleValues.Thin, ws.Cell("A1").Style.Border.TopBorder);
            Assert.True(ws.Cell("D1").IsMerged());
            Assert.Equal(30, ws.Row(1).Height);
            Assert.Equal("B3*2", ws.Cell("B4").FormulaA1);
        }

        // the last sheet of an existing workbook can be chosen
        string two = Book("two", "S1", "S2");
        ExcelExport second = new ExcelExport(two);
        Assert.Equal(0u, second.setCurrentWorksheet(2));
        int idx = 0;
        second.getCurrentWorkSheet(ref idx);
        Assert.Equal(2, idx);
        second.setValue("A5", "last");
        Assert.True(second.close());
        using (XLWorkbook wb = new XLWorkbook(two))
            Assert.Equal("last", wb.Worksheet("S2").Cell("A5").GetText());
    }

    string Book(string name, params string[] sheets)
    {
        string path = Path.Combine(dir, name + ".xlsx");
        using (XLWorkbook wb = new XLWorkbook())
        {
            foreach (string sheet in sheets)
            {
                IXLWorksheet ws = wb.AddWorksheet(sheet);
                ws.Cell("A1").Value = sheet;
                ws.Cell("A2").Value = 1.5;
                ws.Cell("B2").Value = "b2";
                ws.Cell("C2").Value = 7;
                ws.Cell("C3").Value = 8;
                ws.Cell("A3").Value = 2;
            }
            wb.SaveAs(path);
        }
        return path;
    }

    [Fact]
    public void ImportReadsCellsBlocksAndXml()
    {
        ExcelImport xl = new ExcelImport(Book("import", "First", "Last"));

        int[] used = new int[2];
        Assert.Equal(0u, xl.getUsedRange(used));
        Assert.Equal(new[] { 3, 3 }, used);
        string value = "";
        Assert.Equal(0u, xl.readSingleCell("B2", ref value));
        Assert.Equal("b2", value);
        Assert.Equal(1u, xl.readSingleCell("D9", ref value));

        string[,] block = new string[10, 4];
        int endRow = 9;
        Assert.Equal(1u, xl.readExcelSheet("A2", 0, 0, block, 0, ref endRow, 0, 3));
        Assert.Equal(2, endRow);
        Assert.Equal(new[] { "b2", "7", "8" }, new[] { block[0, 1], block[0, 2], block[1, 2] });

        // numbers: any empty cell ends the block
        int[,] numbers = new int[10, 1];
        endRow = 9;
        Assert.Equal(1u, xl.readExcelSheet("C2", 0, 0, numbers, 0, ref endRow, 0, 0));
        Assert.Equal(2, endRow);
        Assert.Equal(new[] { 7, 8 }, new[] { numbers[0, 0], numbers[1, 0] });

        string xml = "";
        Assert.Equal(0u, xl.getXML(ref xml));
        Assert.Contains("Col2='b2'", xml);
        Assert.Equal(3, xml.Split(new[] { "<z:row" }, StringSplitOptions.None).Length - 1);

        Assert.Equal(0u, xl.setCurrentWorksheet(2));
        int idx = 0;
        Assert.Equal(0u, xl.getCurrentWorkSheet(ref idx));
        Assert.Equal(2, idx);
        Assert.Equal(0u, xl.readSingleCell("A1", ref value));
        Assert.Equal("Last", value);
        Assert.True(xl.close());
    }

    [Fact]
    public void AddWorkSheetPutsTheSourceSheetAfterTheFirst()
    {
        string dst = Book("dst", "D1", "D2");
        string src = Book("src", "S1", "S2");

        Assert.Equal(ExcelError.None, new ExcelGeneral().addExcelWorkSheet(dst, src));

        using (XLWorkbook wb = new XLWorkbook(dst))
        {
            Assert.Equal(new[] { "D1", "S1", "D2" }, wb.Worksheets.Select(w => w.Name));
            Assert.Equal("b2", wb.Worksheet("S1").Cell("B2").GetText());
        }
        Assert.Equal(ExcelError.Error, new ExcelGeneral().addExcelWorkSheet(dst, Path.Combine(dir, "missing.xlsx")));
    }

    [Fact]
    public void DiagramSavesItsSeriesAsATable()
    {
        SelfMadeControls.Diagram d = new SelfMadeControls.Diagram();
        d.AddSeries("A");
        d.AddSeries("B");
        float[] a = { 10, 0, 30 }, b = { 5, 0, 0 };
        for (int i = 0; i < 3; i++)
        {
            d.AddPoint(0, i, a[i]);
            d.AddPoint(1, i, b[i]);
        }
        string file = Path.Combine(dir, "chart.hdf");

        Assert.True(d.ExcelOut(ref file, SelfMadeControls.xlout.Save, "Chart", true));

        // the upper-cased name lands in the same folder
        using (XLWorkbook wb = new XLWorkbook(Path.Combine(dir, "CHART.xlsx")))
        {
            IXLWorksheet ws = wb.Worksheet("Chart");
            Assert.True(ws.IsProtected);
            Assert.Equal(new object[] { "Idx", "A", "B", 1.0, 10.0, 5.0, 3.0, 30.0, 0.0 },
                ws.Range("A1:C3").Cells().Select(c => c.Value.IsText ? (object)c.GetText() : c.GetDouble()));
            Assert.True(ws.Cell("A4").IsEmpty());
        }
    }

    static SelfMadeControls.SmartTableControl Table()
    {
        System.Windows.Forms.Form form = new System.Windows.Forms.Form();
        return new SelfMadeControls.SmartTableControl { Parent = form, Size = new System.Drawing.Size(600, 400) };
    }

    [Fact]
    public void TableSavesAddsAndLoads()
    {
        SelfMadeControls.SmartTableControl t = Table();
        t.ColCount = 3;
        t.RowCount = 3;
        t.SetColHeaderValue(0, "Depth");
        t[0, 0] = "41.5";
        t[1, 2] = "end";
        t.SetCellBkgColor(1, 1, System.Drawing.Color.Red);
        t.MergeCells(0, 1, 1, 1);
        t.InsertHPageBreak(1);
        string file = Path.Combine(dir, "table.hdfx");

        Assert.True(t.SaveTable(ref file, "Table", true));
        string saved = Path.Combine(dir, "TABLE.xlsx");
        using (XLWorkbook wb = new XLWorkbook(saved))
        {
            IXLWorksheet ws = wb.Worksheet("Table");
            // 95 px and 50 px margins; the first page ends on grid row 1, sheet row 3 below the header row
            Assert.Equal(new[] { 71.0, 38.0, 38.0, 38.0 }, new[] { ws.PageSetup.Margins.Left, ws.PageSetup.Margins.Right,
                ws.PageSetup.Margins.Top, ws.PageSetup.Margins.Bottom }.Select(m => Math.Round(m * 72, 3)));
            Assert.Equal(new[] { 3 }, ws.PageSetup.RowBreaks);
            Assert.Equal("Depth", ws.Cell("B1").GetText());
            Assert.Equal("41.5", ws.Cell("B2").GetText());
            Assert.Equal("end", ws.Cell("D3").GetText());
            Assert.True(ws.Cell("C2").IsMerged());
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), ws.Cell("C3").Style.Fill.BackgroundColor.Color.ToArgb());
        }

        t.ColHeadersVisible = false;
        string plain = Path.Combine(dir, "plain.hdfx");
        Assert.True(t.SaveTable(ref plain, "Table", true));
        using (XLWorkbook wb = new XLWorkbook(Path.Combine(dir, "PLAIN.xlsx")))
            Assert.Equal(new[] { 2 }, wb.Worksheet("Table").PageSetup.RowBreaks);

        Assert.True(t.AddTable(saved, Book("extra", "Extra")));
        using (XLWorkbook wb = new XLWorkbook(saved))
            Assert.Equal(new[] { "Table", "Extra" }, wb.Worksheets.Select(w => w.Name));

        SelfMadeControls.SmartTableControl loaded = Table();
        loaded.LoadTable(Book("load", "Load"));
        Assert.Equal(new[] { 3, 3 }, new[] { loaded.RowCount, loaded.ColCount });
        Assert.Equal("Load", loaded[0, 0]);
        Assert.Equal(1.5.ToString(), loaded[1, 0]);
        Assert.Equal("b2", loaded[1, 1]);
        Assert.Equal("", loaded[2, 1]);
        // a sheet of one cell
        string one = Path.Combine(dir, "one.xlsx");
        using (XLWorkbook wb = new XLWorkbook())
        {
            wb.AddWorksheet("One").Cell("A1").Value = "only";
            wb.SaveAs(one);
        }
        loaded.LoadTable(one);
        Assert.Equal(new[] { 1, 1 }, new[] { loaded.RowCount, loaded.ColCount });
        Assert.Equal("only", loaded[0, 0]);
    }
}

// Example host: a table and a chart of a few T3 measurements made in code.
// Start: Example.exe [unit], unit 0 mm (default), 1 cm, 2 and 3 inch.
using System;
using System.Drawing;
using System.Windows.Forms;
using IxdeNix;
using SelfMadeControls;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // byte.Parse throws on text that is not a number from 0 to 255; without an argument the
        // unit is 0.
        Application.Run(new ExampleForm(args.Length > 0 ? byte.Parse(args[0]) : (byte)0));
    }
}

class ExampleForm : Form
{
    readonly SmartTableControl table = new SmartTableControl();
    readonly Panel chartPanel = new Panel();
    readonly Diagram chart = new Diagram();
    /// <summary>
    /// Recomputed by LayoutChart and shared by painting and the mouse handlers, so both work on the
    /// same areas.
    /// </summary>
    Rectangle chartRect, argAxisRect, valAxisRect, legendRect;

    public ExampleForm(byte unit)
    {
        Text = "T3 example";
        Size = new Size(900, 650);

        // every 50 m along the A7, a deck and a binder measurement
        string[] layers = { "Deck", "Binder" };
        T3DataSet[] sets = new T3DataSet[12];
        for (int i = 0; i < sets.Length; i++)
        {
            // i / 2 makes each pair share a position: i 0 and 1 at 0 m, 2 and 3 at 50 m, up to 10
            // and 11 at 250 m; even i is a deck measurement, odd i a binder one.
            T3MeasProc proc = new T3MeasProc(unit, 12, (short)(50 * (i / 2)), "A7", "ALRO12", layers[i % 2], "Rechts", null, false);
            // Deck values run 400 + 7 i (400 at i 0, 470 at i 10), binder values 900 + 11 i (911
            // at i 1, 1021 at i 11).
            sets[i] = new T3DataSet(proc, DateTime.Now, (ushort)(i % 2 == 0 ? 400 + 7 * i : 900 + 11 * i), 1, 0, false);
        }

        table.Parent = this;
        table.Dock = DockStyle.Top;
        table.Height = 250;
        table.ColCount = 3;
        table.RowCount = sets.Length;
        table.SetColHeaderValue(0, "Location");
        table.SetColHeaderValue(1, "Layer");
        table.SetColHeaderValue(2, "Depth");
        table.SetColumnWidth(0, 150, CellSizeUnit.Pixel);
        chart.AddSeries(layers[0]);
        chart.AddSeries(layers[1]);
        for (int i = 0; i < sets.Length; i++)
        {
            table[i, 0] = sets[i].getLocation();
            table[i, 1] = sets[i].getLayer();
            table[i, 2] = sets[i].getDepthAsString();
            // i % 2 picks series 0 (deck) or 1 (binder), in the order the series were added above.
            chart.AddPoint(i % 2, sets[i].getPosSub(), (float)sets[i].getDepth());
        }

        chartPanel.Parent = this;
        chartPanel.Dock = DockStyle.Fill;
        // Docking is laid out in reverse z-order, so the Fill panel must be in front to take only
        // the space the top-docked table leaves.
        chartPanel.BringToFront();
        chart.ShowToolTip = true;
        chart.EnableMouseZoom = true;
        chart.FlipVertically = true;
        chartPanel.Paint += (s, e) => PaintChart(e.Graphics);
        chartPanel.Resize += (s, e) => LayoutChart();
        chartPanel.MouseDown += (s, e) => chart.OnMouseDown(e.X, e.Y, chartPanel);
        chartPanel.MouseMove += (s, e) =>
        {
            // A Graphics is created for each move and disposed right after it.
            using (Graphics g = chartPanel.CreateGraphics())
                chart.OnMouseMove(e.X, e.Y, e.Button == MouseButtons.Left, chartPanel, g, chartRect, Color.Black);
        };
        chartPanel.MouseUp += (s, e) =>
        {
            chart.OnMouseUp(e.X, e.Y, chartPanel);
            // Repaints the chart after the mouse is released.
            chartPanel.Invalidate();
        };
        // Layout runs first so the chart has its display rectangle before the two zoom calls.
        LayoutChart();
        chart.ZoomToDisplayWidth();
        chart.ZoomToDisplayHeight();
    }

    // chart on the left, value axis on the right, argument axis and legend below
    void LayoutChart()
    {
        int w = chartPanel.ClientSize.Width, h = chartPanel.ClientSize.Height;
        // The previous size is kept so UpdateZoom can scale from old to new; on the first call it
        // is an empty rectangle of width and height 0.
        Rectangle old = chartRect;
        // Math.Max keeps the chart at least one pixel wide and high when the panel is smaller than
        // 60 × 80.
        chartRect = new Rectangle(0, 0, Math.Max(1, w - 60), Math.Max(1, h - 80));
        argAxisRect = new Rectangle(0, chartRect.Bottom, chartRect.Width, 30);
        valAxisRect = new Rectangle(chartRect.Right, 0, 60, chartRect.Height);
        legendRect = new Rectangle(0, argAxisRect.Bottom, chartRect.Width, 50);
        chart.SetDisplayRect(chartRect);
        chart.UpdateZoom(old.Width, chartRect.Width, old.Height, chartRect.Height);
        chartPanel.Invalidate();
    }

    void PaintChart(Graphics g)
    {
        // Later calls draw on top: background, chart, the two grids with their axes, then the
        // legend.
        g.Clear(Color.DimGray);
        chart.PaintChart(g, chartRect, Color.Black);
        chart.DrawVerticalGrid(g, chartRect, argAxisRect, 0);
        chart.DrawHorizGrid(g, chartRect, valAxisRect, 0);
        chart.DrawLegend(g, legendRect, Color.DimGray);
    }
}

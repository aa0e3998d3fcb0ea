using System;
using System.Drawing;
using SelfMadeControls;
using Xunit;

public class DiagramTests
{
    static readonly Rectangle Display = new Rectangle(0, 0, 500, 300);

    // series 0 rises from (0,0) to (100,50), series 1 falls from (0,50) to (100,0); fitted to 500 x 300
    static Diagram Chart()
    {
        Diagram d = new Diagram();
        d.SetDisplayRect(Display);
        d.AddSeries("A");
        d.AddSeries("B", Color.Blue, true, true);
        for (int i = 0; i <= 100; i++)
        {
            d.AddPoint(0, i, i / 2f);
            d.AddPoint(1, i, 50 - i / 2f);
        }
        d.ZoomToDisplayWidth();
        d.ZoomToDisplayHeight();
        return d;
    }

    static PointF Dst(Diagram d, float x, float y)
    {
        float dx = 0, dy = 0;
        d.SrcCoordToDstCoord(x, y, ref dx, ref dy);
        return new PointF(dx, dy);
    }

    [Fact]
    public void SeriesAndRanges()
    {
        Diagram d = new Diagram();
        for (int i = 0; i < 7; i++)
            d.AddSeries("S" + i);
        Assert.Equal(6, d.Series.Count);
        Assert.Equal(Color.LimeGreen, d.GetSeries(1).LineColor);
        Assert.Null(d.GetSeries(-1));
        d.AddPoint(0, 3, -2);
        d.AddPoint(5, 10, 7);
        d.AddPoint(9, 1, 1);
        d.UpdateMinMaxVals();
        Assert.Equal(new[] { 3f, 10f, -2f, 7f }, new[] { d.MinArg, d.MaxArg, d.MinVal, d.MaxVal });
        Assert.Equal(1, d.GetPointCount(5));
        d.ClearDiagram();
        Assert.Empty(d.Series);
    }

    [Fact]
    public void FitZoomOffsetAndCoordinates()
    {
        Diagram d = Chart();
        Assert.Equal(new PointF(5, 290), Dst(d, 0, 0));
        Assert.Equal(new PointF(495, 10), Dst(d, 100, 50));
        float sx = 0, sy = 0;
        d.DstCoordToSrcCoord(495, 10, ref sx, ref sy);
        Assert.Equal(100, sx, 2);
        Assert.Equal(50, sy, 2);

        d.ZoomToArgs(20, 40);
        Assert.Equal(0, Dst(d, 20, 0).X, 2);
        Assert.Equal(500, Dst(d, 40, 0).X, 2);
        Assert.Equal(2060, d.GetScrollRange(500));

        d.SetOffset(40, DiagramControl.OffsUnit.Percent, DiagramControl.OffsDir.Horiz, 500);
        Assert.Equal(800, Dst(d, 0, 0).X, 2);
        d.SetOffset(123, DiagramControl.OffsUnit.AbsDst, DiagramControl.OffsDir.Horiz, 500);
        Assert.Equal(123, Dst(d, 0, 0).X, 2);
        d.SetOffset(10, DiagramControl.OffsUnit.AbsSrc, DiagramControl.OffsDir.Horiz, 500);
        Assert.Equal(373, Dst(d, 0, 0).X, 2);

        d.SetOffset(50, DiagramControl.OffsUnit.Percent, DiagramControl.OffsDir.Vert, 500);
        Assert.Equal(150, Dst(d, 0, 0).Y, 2);
        d.SetOffset(20, DiagramControl.OffsUnit.AbsDst, DiagramControl.OffsDir.Vert, 500);
        Assert.Equal(280, Dst(d, 0, 0).Y, 2);
        d.SetOffset(25, DiagramControl.OffsUnit.AbsSrc, DiagramControl.OffsDir.Vert, 500);
        Assert.Equal(160, Dst(d, 0, 0).Y, 2);

        d.UpdateZoom(500, 1000, 300, 600);
        Assert.Equal(50, Dst(d, 1, 0).X - Dst(d, 0, 0).X, 2);
        Assert.Equal(-11.2f, Dst(d, 0, 1).Y - Dst(d, 0, 0).Y, 2);
    }

    // the values the tooltip shows at a pixel
    static Point Tip(Diagram d, int x, int y)
    {
        float sx = 0, sy = 0;
        d.DstCoordToSrcCoord(x, y, ref sx, ref sy);
        return Point.Round(new PointF(sx, sy));
    }

    static void Drag(Diagram d, PointF from, PointF to)
    {
        d.OnMouseDown(Point.Round(from).X, Point.Round(from).Y, null);
        d.OnMouseUp(Point.Round(to).X, Point.Round(to).Y, null);
    }

    [Fact]
    public void DragZoomKeepsTheSelectedRangeOnTheChart()
    {
        foreach (bool flip in new[] { false, true })
        {
            Diagram d = Chart();
            d.EnableMouseZoom = true;
            d.FlipVertically = flip;
            // fitted: 4.9 px per argument from x 5, 5.6 px per value from y 290 up (flipped: from y 10 down)
            Assert.Equal(new Point(50, flip ? 15 : 35), Tip(d, 250, 94));

            // a drag down and to the right over 20..40 x 10..30 fills the display
            Drag(d, Dst(d, 20, flip ? 10 : 30), Dst(d, 40, flip ? 30 : 10));
            Assert.Equal(new Point(0, flip ? 0 : 300), Point.Round(Dst(d, 20, 10)));
            Assert.Equal(new Point(500, flip ? 300 : 0), Point.Round(Dst(d, 40, 30)));
            // now 25 px per argument and 15 px per value
            Assert.Equal(new Point(30, flip ? 15 : 25), Tip(d, 250, 75));

            // a second drag over 25..35 x 15..25
            Drag(d, Dst(d, 25, flip ? 15 : 25), Dst(d, 35, flip ? 25 : 15));
            Assert.Equal(new Point(0, flip ? 0 : 300), Point.Round(Dst(d, 25, 15)));
            Assert.Equal(new Point(500, flip ? 300 : 0), Point.Round(Dst(d, 35, 25)));

            // an upward drag zooms the arguments only
            Drag(d, Dst(d, 30, flip ? 25 : 15), Dst(d, 35, 20));
            Assert.Equal(new Point(0, flip ? 0 : 300), Point.Round(Dst(d, 30, 15)));
            Assert.Equal(new Point(500, flip ? 300 : 0), Point.Round(Dst(d, 35, 25)));

            // a drag to the left fits the whole data again
            d.OnMouseDown(300, 100, null);
            d.OnMouseUp(200, 150, null);
            Assert.Equal(new PointF(5, flip ? 10 : 290), Dst(d, 0, 0));
        }
    }

    [Fact]
    public void ChartGridsMarkersAndLegendAreDrawn()
    {
        Diagram d = Chart();
        Bitmap bmp = new Bitmap(600, 400);
        Graphics g = Graphics.FromImage(bmp);
        Func<int, int, int> at = (x, y) => bmp.GetPixel(x, y).ToArgb();
        int black = Color.Black.ToArgb();

        d.PaintChart(g, Display, Color.Black);
        Assert.Equal(black, at(1, 1));
        Assert.Equal(Color.Blue.ToArgb(), at(250, 150));
        Assert.Equal(Color.Red.ToArgb(), at(103, 234));

        d.HorizontalMarkers.Add(35f);
        d.PaintMarkers(g, Display);
        Assert.NotEqual(black, at(275, 94));

        Assert.Equal(black, at(54, 150));
        d.DrawVerticalGrid(g, Display, new Rectangle(0, 300, 500, 30), 0);
        Assert.NotEqual(black, at(54, 150));

        Assert.Equal(black, at(275, 234));
        d.DrawHorizGrid(g, Display, new Rectangle(500, 0, 60, 300), 0);
        Assert.NotEqual(black, at(275, 234));

        d.DrawLegend(g, new Rectangle(0, 340, 304, 50), Color.White);
        Assert.Equal(Color.Red.ToArgb(), at(12, 354));
        Assert.Equal(Color.Blue.ToArgb(), at(112, 354));
        g.Dispose();
    }
}

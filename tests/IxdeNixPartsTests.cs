/*
 * Checks several IxdeNix pieces in isolation: raw measurement arrays corrected by a zero level and
 * then amplified, the unit names and factors each unit system hands out, an in-place rewrite of
 * tag names in an XML file, the flag-based ErrorHandler and its messages, and chart series drawing
 * their symbols into a bitmap. Every test builds its objects fresh. The XML test works on a
 * temporary file and deletes it afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using IxdeNix;
using Xunit;

public class IxdeNixPartsTests
{
    [Fact]
    public void RawDataIsZeroCorrectedAndAmplified()
    {
        // Every sample is 100, the baseline, and only two cells rise to 110, so every corrected
        // value is 0 or 10 before amplification.
        ushort[,] data = new ushort[25, 24];
        for (int i = 0; i < 25; i++)
            for (int j = 0; j < 24; j++)
                data[i, j] = 100;
        data[0, 0] = 110;
        data[3, 4] = 110;
        T3DataSet ds = new T3DataSet(new T3MeasProc((byte)0, 0, 0, "", (byte)0, 1, 0, null, false), DateTime.Now, 400, 1, 0, true);

        T3RawData raw = new T3RawData(ds, 2, 0, 0, 1, 1, 0, data, 4095);

        // The zero level comes out as the 100 baseline even though a 110 sits in the same data.
        Assert.Equal(100, raw.getZero()[0]);
        // At [0,0] the correction is 110 - 100 = 10 and amplification leaves it at 10, while the
        // same 10 at [3,4] is amplified to 78.
        Assert.Equal(10, raw.getZeroData()[0, 0]);
        Assert.Equal(10, raw.getAmpliferData()[0, 0]);
        Assert.Equal(78, raw.getAmpliferData()[3, 4]);
        // The accumulated data at row 3 carries the same 78.
        Assert.Equal(78, raw.getAkkData()[3, 0]);
        // Data by window returns uncorrected samples, 110 rather than 10.
        Assert.Equal(110, raw.getDataByWindow(2)[3, 0]);
        Assert.Equal(400, raw.getRAWDepth());
    }

    [Fact]
    public void UnitParametersFollowTheUnitSystem()
    {
        // The four ref variables are reused across calls, so each assertion relies on the call
        // having written all of them; the imperial case leaves the format unchecked.
        string name = "", format = "";
        float factor = 0;
        int decimals = 0;
        // In the metric systems the inch dimensions map to millimetres and centimetres.
        new UnitSystem(UnitSys.InternationalMM).getUnitParams(UnitDim.Inch, ref name, ref factor, ref format, ref decimals);
        Assert.Equal(new object[] { "mm", 1.0f, "#0", 0 }, new object[] { name, factor, format, decimals });
        new UnitSystem(UnitSys.InternationalCM).getUnitParams(UnitDim.Inch2, ref name, ref factor, ref format, ref decimals);
        Assert.Equal(new object[] { "cm", 0.1f, "#0.0", 2 }, new object[] { name, factor, format, decimals });
        new UnitSystem(UnitSys.ImperialFeet).getUnitParams(UnitDim.Foot, ref name, ref factor, ref format, ref decimals);
        // 3.2808 is the number of feet in a metre.
        Assert.Equal(new object[] { "ft", 3.2808f, 1 }, new object[] { name, factor, decimals });
        Assert.Equal(1000, new UnitSystem(UnitSys.InternationalMM).getSubToMainFactor());
        Assert.Equal(100, new UnitSystem(UnitSys.ImperialFeet).getSubToMainFactor());
        Assert.Equal(10, new UnitSystem(UnitSys.ImperialMile).getSubToMainFactor());
    }

    [Fact]
    public void XmlConverterRenamesOldTags()
    {
        // The temp file holds old-style tag names, and convert rewrites the file in place.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "<MyStations><Name>A7</Name>\n<Layer attr=\"1\">2</Layer><Depth>400</Depth></MyStations>\n");

        new XMLConverter(path).convert();

        // Tag names lose their capital first letter, except that the opening tag carrying an
        // attribute is expected to keep it while its closing tag is lowered. Line endings are
        // normalized because the rewritten file may use CRLF.
        Assert.Equal("<myStations><name>A7</name>\n<Layer attr=\"1\">2</layer><depth>400</depth></myStations>\n",
                     File.ReadAllText(path).Replace("\r\n", "\n"));
        File.Delete(path);
    }

    [Fact]
    public void ErrorFlagsGiveTheirMessages()
    {
        ErrorHandler eh = new ErrorHandler();
        Assert.True(eh.isNoError());
        Assert.Equal("", eh.errorToString());

        eh.addError(1 | 16 | 128 | 256);
        // The handling key matches the file-opening error, which is the first message in the list
        // below.
        Assert.Equal("IDS_MSG_ERR_OPEN_FILE", eh.getErrorHandlingPar());
        // getErrorID reports 128 out of the four flags. Once only 256 remains it reports 0 while
        // isNoError is still false, so these two checks do not test the same thing.
        Assert.Equal(128u, eh.getErrorID());
        // The messages are joined by CRLF in the order of the flags 1, 16, 128, 256, and some of
        // them hold their own bare line feeds.
        Assert.Equal(string.Join("\r\n",
            "Error opening \"T³.dat\".",
            "Error closing T³ data.",
            "Dataset already exist.\n\nChoose another location.",
            "No serial port defined.\n\nSelect another COM port."), eh.errorToString());

        eh.removeError(1 | 16 | 128);
        Assert.Equal(0u, eh.getErrorID());
        Assert.False(eh.isNoError());
        // addError also takes the enum, and its message comes before the remaining 256 message.
        eh.addError(ErrorTyp.TX_Not_Connected);
        Assert.Equal("No DALVITIX Scan T³ connected!\r\nNo serial port defined.\n\nSelect another COM port.", eh.errorToString());
    }

    [Fact]
    public void SeriesDrawTheirSymbols()
    {
        Bitmap bmp = new Bitmap(60, 20);
        // Drawing goes through a Graphics passed by ref. It is disposed before the pixels are
        // read, so all drawing is flushed.
        Graphics g = Graphics.FromImage(bmp);
        g.Clear(Color.White);

        new PointSeries(null, Draws.FillRect, new Rectangle(2, 2, 10, 10), Color.Red).drawIt(ref g);
        new LineSeries(null, "t", 1, Draws.FillEllipse, new Rectangle(20, 2, 10, 10), Color.Blue, true, true).drawLineSeries(ref g);
        new LineSeries2(null, 1, Draws.FillRect, new Rectangle(40, 2, 10, 10), Color.Lime, false).drawLineSeries(ref g);
        new PointSeries(null, Draws.Cross, new Rectangle(40, 2, 10, 10), Color.Red).drawIt(ref g);
        g.Dispose();

        // (7,7) lies inside the red square. (2,7) on its left edge is black, so the filled symbol
        // gets a black outline.
        Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(7, 7).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(2, 7).ToArgb());
        // The blue ellipse is filled at its center.
        Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(25, 7).ToArgb());
        // The red cross drawn last passes through (45,7), the center of the lime rectangle. (45,3)
        // also lies inside that rectangle yet stays white, so neither the LineSeries2 call nor the
        // cross paints it.
        Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(45, 7).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(45, 3).ToArgb());
    }
}

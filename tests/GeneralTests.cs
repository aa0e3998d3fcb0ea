/*
 * Exercises the static helpers in General and MyGenerics: big-endian byte readers and the matching
 * writers, text-to-number and text-to-date conversion under changing thread cultures, aligning
 * WinForms labels to a header label, comparing serial ports by their settings, and transposing
 * arrays. Each test builds its own inputs. Only the culture test touches shared thread state, and
 * it puts that state back in a finally block.
 */
using System.Globalization;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using PELMEVO;
using Xunit;

public class GeneralTests
{
    [Fact]
    public void BigEndianReadersAndWriters()
    {
        // The first byte is the high byte: 0xFF,0xFE is 0xFFFE, which as a signed 16-bit value is
        // -2.
        Assert.Equal(-2, General.convertBytesToInt16(0xFF, 0xFE));
        Assert.Equal(0x1234, General.convertBytesToUInt16(0x12, 0x34));
        // Offset 1 skips the leading 9, so the four bytes 1,2,3,4 read as 0x01020304.
        Assert.Equal(0x01020304, General.convertBytesToInt32(new byte[] { 9, 1, 2, 3, 4 }, 1));
        Assert.Equal(0xFFFFFFFEu, General.convertBytesToUInt32(0xFF, 0xFF, 0xFF, 0xFE));
        // 0x3F800000 is 1.0 in IEEE 754 single precision, read high byte first.
        Assert.Equal(1.0f, General.convertBytesToFloat(new byte[] { 0x3F, 0x80, 0, 0 }, 0));
        // Over the five bytes, neither the zero byte nor the 0xFF filler ends the text; both are
        // dropped and the letters on either side are kept.
        Assert.Equal("AB", General.convertBytesToString(new byte[] { 0x41, 0, 0xFF, 0x42, 0xFF }, 0, 5, 0xFF));
        // The writer puts the low byte first, the reverse of the readers above.
        Assert.Equal(new byte[] { 0x34, 0x12 }, General.convertUInt16ToBytes((ushort)0x1234));
        Assert.Equal(new byte[] { (byte)'h', (byte)'i' }, General.convertStringToBytes("hi"));
    }

    [Fact]
    public void CultureAwareConversions()
    {
        // The culture belongs to the thread and later tests on it see it, so it is restored in the
        // finally block even when an assertion fails.
        CultureInfo saved = Thread.CurrentThread.CurrentCulture;
        try
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(1.5, General.convertToDouble("1.5"));
            // Under a comma culture both the dot and the comma give 1.5.
            Assert.Equal(1.5, General.convertToDouble("1,5"));
            Assert.Equal(1.5f, General.convertToSingle("1.5"));
            // Empty or unparsable text gives NaN rather than an exception.
            Assert.True(double.IsNaN(General.convertToDouble("")));
            Assert.True(double.IsNaN(General.convertToDouble("x")));
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Under en-US the comma still counts as the decimal point, so the result is 1.5 and
            // not 15.
            Assert.Equal(1.5, General.convertToDouble("1,5"));
            // The text is read day first whatever the current culture, and the call leaves the
            // thread culture as it found it.
            Assert.Equal(new System.DateTime(2020, 2, 1), General.convertToDateTime("01.02.2020"));
            Assert.Equal("en-US", Thread.CurrentThread.CurrentCulture.Name);
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            // A parse failure throws FormatException, and the caller's culture is still in place
            // afterwards.
            Assert.Throws<System.FormatException>(() => General.convertToDateTime("no date"));
            Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Integer parsing signals failure with int.MaxValue instead of NaN or an exception.
            Assert.Equal(int.MaxValue, General.convertToInt32("x"));
            Assert.Equal((ushort)7, General.convertToUInt16("7"));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = saved;
        }
    }

    [Fact]
    public void LabelsAreAlignedToTheHeader()
    {
        Label header = new Label { Location = new System.Drawing.Point(100, 10), Width = 200, Height = 20 };
        Label narrow = new Label { Location = new System.Drawing.Point(0, 50), Width = 50, Height = 10 };
        Label wide = new Label { Location = new System.Drawing.Point(0, 70), Width = 100, Height = 10 };

        // Centered: x = 100 + (200 - 50) / 2 = 175 and y = 10 + (20 - 10) / 2 = 15. Right-aligned:
        // x = 100 + 200 - 50 = 250, and VAlign.Nothing keeps the label's own y of 50.
        Assert.Equal(new System.Drawing.Point(175, 15), General.getLocationForLabel(header, narrow, HAlign.Center, VAlign.Center));
        Assert.Equal(new System.Drawing.Point(250, 50), General.getLocationForLabel(header, narrow, HAlign.Right, VAlign.Nothing));

        // The group is laid out as a block as wide as its widest label, 100 px, centered under the
        // header from 150 to 250. Each label is then right-aligned inside that block, so wide sits
        // at 150 and narrow at 250 - 50 = 200, while y stays put.
        General.setPositionForLabelsToHeader(header, new[] { narrow, wide }, HAlign.Center, VAlign.Nothing, HAlign.Right, VAlign.Nothing);
        Assert.Equal(150, wide.Location.X);
        Assert.Equal(200, narrow.Location.X);
        Assert.Equal(50, narrow.Location.Y);
    }

    [Fact]
    public void SerialPortsCompareByTheirSettings()
    {
        // The ports are only constructed and never opened, so no hardware is needed.
        SerialPort a = new SerialPort("COM3", 9600, Parity.None, 8, StopBits.One);
        SerialPort b = new SerialPort("COM3", 9600, Parity.None, 8, StopBits.One);
        Assert.True(General.compareSerialPort(a, b));
        b.Parity = Parity.Even;
        Assert.False(General.compareSerialPort(a, b));
        // A null port compares false instead of throwing.
        Assert.False(General.compareSerialPort(a, null));
    }

    [Fact]
    public void MatricesAndArraysAreTransposed()
    {
        int[,] t = MyGenerics<int>.transposeMatrix(new int[,] { { 1, 2, 3 }, { 4, 5, 6 } });
        Assert.Equal(new int[,] { { 1, 4 }, { 2, 5 }, { 3, 6 } }, t);
        // A one-dimensional array becomes a single column, one row per element.
        Assert.Equal(new string[,] { { "a" }, { "b" } }, MyGenerics<string>.transposeArray(new[] { "a", "b" }));
    }
}

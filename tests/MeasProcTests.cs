/*
 * Tests how measurement-procedure and data-set objects turn reflector, layer and axis names into
 * byte codes and back, and how depth, date and location are formatted in each unit system and
 * language. The tests set the static currLanguage fields and the thread culture, which every test
 * on the thread shares. The constructor switches to the invariant culture, and Dispose restores
 * the culture and resets both language fields to 1. xUnit creates a new instance for each test, so
 * this setup and teardown wrap every test.
 */
using System;
using System.Globalization;
using System.Threading;
using IxdeNix;
using Xunit;

public class MeasProcTests : IDisposable
{
    readonly CultureInfo saved = Thread.CurrentThread.CurrentCulture;

    public MeasProcTests()
    {
        // The invariant culture keeps the decimal point in expected strings such as "4.0 cm" the
        // same on every machine.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
    }

    public void Dispose()
    {
        Thread.CurrentThread.CurrentCulture = saved;
        // currLanguage is static, so a test that left another language set would change the names
        // that every later test sees.
        T3MeasProc.currLanguage = 1;
        T3MeasProc4Layer.currLanguage = 1;
    }

    [Fact]
    public void DataSetFromNamesGivesCodesLocationAndDepth()
    {
        T3MeasProc.currLanguage = 1;
        // Built from names: the reflector, layer and axis text are looked up and stored as codes.
        T3MeasProc mp = new T3MeasProc((byte)0, 12, 345, "A7", "STRO12", "Deck-Binder", "Links", null, false);
        Assert.Equal((byte)ReflectorIDT3.STRO12, mp.getReflID());
        Assert.Equal("STRO12", mp.getReflector());
        Assert.Equal(2, mp.getLayerByte());
        Assert.Equal(1, mp.getAxisByte());
        Assert.Equal("A7, 12km 345m", mp.getLocation());
        Assert.Equal("A7, 12km 345m Links", mp.getLocationID());
        // 12 km 345 m becomes 12 * 1000 + 345 = 12345 metres for comparing locations.
        Assert.Equal(12345, mp.getLocationToCompare());

        // The DateTime has a two-digit year, which getDate prints with 20 in front.
        T3DataSet ds = new T3DataSet(mp, new DateTime(24, 3, 1, 8, 30, 0), 523, 1, 0, false);
        ds.setOffset(12);
        Assert.Equal("01.03.2024", ds.getDate());
        // Raw depth is in tenths of a millimetre and the offset in millimetres: 523 - 12 * 10 =
        // 403, which is 40.3 mm.
        Assert.Equal(403, ds.getRAWDepth());
        Assert.Equal(40.3, ds.getDepthInMM());
        // Unit system 0 shows whole millimetres, and unit system 1 shows centimetres with one
        // decimal.
        Assert.Equal("40 mm", ds.getDepthAsString());
        ds.setUnitSystem(1);
        Assert.Equal("4.0 cm", ds.getDepthAsString());
        ds.setUnitSystem(2);
        // In unit system 2, 40.3 mm / 25.4 is about 1.587. getDepth gives 1.6, and the string
        // formats that rounded value as 1.60, not 1.59.
        Assert.Equal(1.6, ds.getDepth());
        Assert.Equal("1.60 in", ds.getDepthAsString());
        // Unit system 2 also switches the location to the plus notation.
        Assert.Equal("A7, 12+34.5", ds.getLocation());

        // With language 1 the tooltip labels are German.
        Assert.Contains("Reflektor: STRO12", ds.getToolTip(1));
        Assert.Contains("Schicht: Deck-Binder", ds.getToolTip(1));
        // a two-digit year is taken as 20yy, and a list shows the data set's own text
        ds.setDate("05.04.25");
        Assert.Equal("05.04.2025", ds.getDate());
        Assert.StartsWith("DataSet ID: ", ((object)ds).ToString());
    }

    [Fact]
    public void UnknownNamesFallBackToCodeZero()
    {
        // The hyphenated reflector, the layer Asphalt and the axis Oben match no known name, so
        // each falls back to code 0, shown as AUTO or -.
        T3MeasProc mp = new T3MeasProc((byte)0, 1, 0, "B1", "STRO-12", "Asphalt", "Oben", null, false);
        Assert.Equal(0, mp.getReflID());
        Assert.Equal("AUTO", mp.getReflector());
        Assert.Equal(0, mp.getLayerByte());
        Assert.Equal("-", mp.getLayer());
        Assert.Equal("-", mp.getAxis());
    }

    [Fact]
    public void LayerAndAxisNamesInEachLanguageReadBackToTheirCodes()
    {
        // For each language: the long and short layer names of code 2, then the long and short
        // axis names of code 2.
        string[][] expect = {
            new[] { "Surface-Medium", "SM", "Center", "C" },
            new[] { "Deck-Binder", "DB", "Mitte", "M" },
            new[] { "Viršutinis-Apatinis", "VA", "Centras", "C" },
            new[] { "Toplaag-Medium", "TM", "Midden", "M" } };
        for (int lang = 0; lang < 4; lang++)
        {
            T3MeasProc.currLanguage = lang;
            T3MeasProc mp = new T3MeasProc((byte)0, 0, 0, "", (byte)0, 2, 2, null, false);
            Assert.Equal(expect[lang], new[] { mp.getLayer(), mp.getLayerShort(), mp.getAxis(), mp.getAxisShort() });
            // Each of the eight layer codes must survive a round trip through its long name, via
            // the constructor, and through its short name, via setLayer.
            for (byte code = 0; code < 8; code++)
            {
                mp.setLayer(code);
                T3MeasProc back = new T3MeasProc((byte)0, 0, 0, "", "AUTO", mp.getLayer(), "-", null, false);
                Assert.Equal(code, back.getLayerByte());
                back.setLayer(mp.getLayerShort());
                Assert.Equal(code, back.getLayerByte());
            }
            for (byte code = 0; code < 4; code++)
            {
                mp.setAxis(code);
                // The axis is read back into the same object from its own long name, then from its
                // short name; four codes are checked.
                mp.setAxis(mp.getAxis());
                Assert.Equal(code, mp.getAxisByte());
                mp.setAxis(mp.getAxisShort());
                Assert.Equal(code, mp.getAxisByte());
            }
        }
    }

    [Fact]
    public void FourLayerDataSetUsesItsOwnThirteenCodes()
    {
        T3MeasProc4Layer.currLanguage = 1;
        // The four-layer class has its own layer table, in which the combined three-layer name is
        // code 8.
        T3MeasProc4Layer mp = new T3MeasProc4Layer((byte)0, 3, 50, "B27", "ALQU165", "Binder-Trag1-Trag2", "Rechts", null, false);
        Assert.Equal((byte)ReflectorIDT3.ALQU165, mp.getReflID());
        Assert.Equal(8, mp.getLayerByte());
        Assert.Equal("BT1T2", mp.getLayerShort());
        Assert.Equal("B27, 3km 50m Rechts", mp.getLocationID());

        T3DataSet4Layer ds = new T3DataSet4Layer(mp, new DateTime(2024, 5, 2), 1234, 1, 0, false);
        // 1234 tenths of a millimetre is 123.4 mm, shown as 123 mm; in centimetres it is 12.3.
        Assert.Equal("123 mm", ds.getDepthAsString());
        ds.setUnitSystem(1);
        Assert.Equal(12.3, ds.getDepth());
        ds.setUnitSystem(3);
        Assert.Equal("4.85 in", ds.getDepthAsString());
        ds.setDate("05.04.25");
        Assert.Equal("05.04.2025", ds.getDate());
        Assert.StartsWith("DataSet ID: ", ((object)ds).ToString());

        // All 13 layer codes round-trip in each of the four languages. The data set's short axis
        // name is passed in and reads back as axis 3, the code of Rechts.
        for (int lang = 0; lang < 4; lang++)
        {
            T3MeasProc4Layer.currLanguage = lang;
            for (byte code = 0; code < 13; code++)
            {
                ds.setLayer(code);
                T3MeasProc4Layer back = new T3MeasProc4Layer((byte)0, 0, 0, "", "AUTO", ds.getLayer(), ds.getAxisShort(), null, false);
                Assert.Equal(code, back.getLayerByte());
                Assert.Equal(3, back.getAxisByte());
                back.setLayer(ds.getLayerShort());
                Assert.Equal(code, back.getLayerByte());
            }
        }
        T3MeasProc4Layer.currLanguage = 1;
        // Back in language 1, code 4 has the short name BT1.
        ds.setLayer(4);
        Assert.Equal("BT1", ds.getLayerShort());
    }
}

/*
 * Tests how stations group data sets by layer into MultMeas objects, average their depths and flag
 * a spread that is too large, and how the four-layer variants add, override and remove layers. The
 * helpers fix the location, reflector and axis and vary only the layer, raw depth and minute. Each
 * data set therefore gets its own time, which decides which one counts as the last.
 */
using System;
using IxdeNix;
using Xunit;

public class StationTests
{
    static T3DataSet DataSet(byte layer, ushort depth, int minute)
    {
        T3MeasProc mp = new T3MeasProc((byte)0, 5, 100, "A1", (byte)1, layer, (byte)1, null, false);
        return new T3DataSet(mp, new DateTime(2024, 1, 1, 10, minute, 0), depth, 1, 0, false);
    }

    static T3DataSet4Layer DataSet4(byte layer, ushort depth, int minute)
    {
        T3MeasProc4Layer mp = new T3MeasProc4Layer((byte)0, 5, 100, "A1", (byte)1, layer, (byte)1, null, false);
        return new T3DataSet4Layer(mp, new DateTime(2024, 1, 1, 10, minute, 0), depth, 1, 0, false);
    }

    [Fact]
    public void StationGroupsByLayerAndAveragesTheDepth()
    {
        Station st = new Station(DataSet(1, 400, 0));
        T3DataSet later = DataSet(1, 460, 5);
        st.addDataSet(later);
        st.addDataSet(DataSet(3, 1000, 1));

        // Three data sets fall into two layer groups; layer 2 has none, so its group is null.
        Assert.Equal(3, st.getAllDataSets().Count);
        Assert.Null(st.getMultMeas(2));
        MultMeas deck = st.getMultMeas(1);
        // Its later time, minute 5, makes the 460 set the last one.
        Assert.Same(later, deck.getLastDataSet());
        bool tooLarge = false;
        // (400 + 460) / 2 = 430 in raw units, and the spread of 60 sets the warning.
        Assert.Equal(430, deck.getDepth(true, true, ref tooLarge));
        Assert.True(tooLarge);
        // This returns 46, the later set's 460 in millimetres; index 0 below picks the first set's
        // 400, giving 40.
        Assert.Equal(46, deck.getDepth(false, false, ref tooLarge));
        Assert.Equal(40, deck.getDepth(0, false, ref tooLarge));
        Assert.True(st.containsDBorBorBTorDBTLayer());
        Assert.False(st.containsDTLayer());

        // updateLocation rewrites the location of every data set in the station.
        st.updateLocation(6, 20);
        Assert.All(st.getAllDataSets(), d => Assert.Equal("6km 20m", d.getLocationWithoutBuilding()));
        st.overrideDepth(1, 500);
        // After overriding layer 1 with 500 the average is 500, and the warning is written back to
        // false, so getDepth sets the flag both ways.
        Assert.Equal(500, deck.getDepth(true, true, ref tooLarge));
        Assert.False(tooLarge);
    }

    [Fact]
    public void SpreadWarningCountsAnyRawDepth()
    {
        bool tooLarge = false;
        MultMeas m = new MultMeas(DataSet(1, 999, 0));
        m.add(DataSet(1, 1500, 1));
        // With index -1, the depths 999 and 1500 raise the warning in both the three-layer and the
        // four-layer group.
        m.getDepth(-1, true, ref tooLarge);
        Assert.True(tooLarge);

        MultMeas4Layer m4 = new MultMeas4Layer(DataSet4(1, 999, 0));
        m4.add(DataSet4(1, 1500, 1));
        m4.getDepth(-1, true, ref tooLarge);
        Assert.True(tooLarge);
        m4.add(DataSet4(1, 1020, 2));
        // After adding a 1020 set and overriding the depth with 1020, the warning clears.
        m4.overrideDepth(1020);
        m4.getDepth(-1, true, ref tooLarge);
        Assert.False(tooLarge);
    }

    [Fact]
    public void FourLayerStationFillsAndDropsLayers()
    {
        T3DataSet4Layer first = DataSet4(10, 800, 0);
        Station4Layer st = new Station4Layer(first);
        st.addDataSet(DataSet4(1, 400, 1));
        st.addDataSet(DataSet4(1, 420, 2));

        bool tooLarge = false;
        // 400 and 420 average to 410, a spread small enough for no warning.
        Assert.Equal(410, st.getMultMeas(1).getDepth(true, true, ref tooLarge));
        Assert.False(tooLarge);

        // Layer 12 has no data set yet. Overriding it adds one with raw depth 300, which brings
        // the count to 4.
        st.overrideDepth(12, 300);
        Assert.Equal(300, st.getMultMeas(12).getLastDataSet().getRAWDepth());
        Assert.Equal(4, st.getAllDataSets().Count);

        // Removing layer 10, the layer of the first data set, drops its group and makes the layer
        // 1 data set the reference.
        st.removeDepth(10);
        Assert.Null(st.getMultMeas(10));
        Assert.Equal(1, st.getRefDataSet().getLayerByte());
        Assert.Equal(3, st.getAllDataSets().Count);
    }
}

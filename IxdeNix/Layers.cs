/*
 * Groups the measurement data sets of one station by a layer index and keeps them consistent.
 * Station4Layer holds a reference data set and a 13-slot array indexed by each data set's layer
 * byte. Each slot is a MultMeas4Layer that holds every data set for that layer and the one with
 * the latest measurement time. Depth, position and axis edits are pushed from the station into
 * every group and every data set, while depth readouts come from a group as its latest value or as
 * an average. T3RawData derives zero-corrected, gain-scaled and window-summed arrays from a raw
 * matrix once, at construction, and LineSeries draws one series symbol onto a Graphics surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxdeNix
{
    /// <summary>
    /// A station that owns one reference data set and the per-layer measurement groups. refDataSet
    /// supplies the station's position, axis and IDs, and it is also the template that is cloned
    /// when a depth is set for an empty layer.
    /// </summary>
    [Serializable]
    public class Station4Layer
    {
        /// <summary>
        /// After removeDepth this may point to a data set whose own layer slot has been cleared, or
        /// to another layer's latest data set.
        /// </summary>
        public T3DataSet4Layer refDataSet;
        /// <summary>
        /// Indexed directly by layer byte, so the usable layers are 0 to 12, and a larger byte
        /// throws IndexOutOfRangeException. A null slot means the layer has no data. The loops in
        /// getAllDataSets, removeDepth and ToString cover slots 1 to 12 only, while updateLocation
        /// and updateAxis cover all 13 slots.
        /// </summary>
        public MultMeas4Layer[] layerTypes;

        /// <summary>
        /// Set by updateLocation: 1 when doComma was true, otherwise 0.
        /// </summary>
        public int notation;

        /// <summary>
        /// Leaves layerTypes and refDataSet null. Almost every other member dereferences them, so
        /// both must be assigned before use.
        /// </summary>
        public Station4Layer()
        { }

        /// <summary>
        /// Order matters: init must create the array before addDataSet indexes it with the data
        /// set's layer.
        /// </summary>
        public Station4Layer(T3DataSet4Layer dataSet)
        {
            this.init();
            this.refDataSet = dataSet;
            this.addDataSet(dataSet);
        }

        private void init()
        {
            this.layerTypes = new MultMeas4Layer[13];
        }

        public T3DataSet4Layer getRefDataSet()
        {
            return this.refDataSet;
        }

        /// <summary>
        /// Sets the depth for one layer. If the layer already has data, every data set in it gets
        /// the depth. If it has none, a clone of the reference data set, relabelled to that layer,
        /// carries the depth, so the layer then exists with one entry. The reference itself is also
        /// updated when it belongs to that layer.
        /// </summary>
        public void overrideDepth(int layerToChange, ushort depth)
        {
            if (this.refDataSet.getLayerByte() == layerToChange)
            {
                this.refDataSet.setDepth(depth);
            }
            
            if (this.layerTypes[layerToChange] != null)
            {
                this.layerTypes[layerToChange].overrideDepth(depth);
            }
            else
            {
                T3DataSet4Layer ds = this.refDataSet.cloneDS();
                ds.setLayer((byte)layerToChange);
                ds.setDepth(depth);
                this.layerTypes[layerToChange] = new MultMeas4Layer(ds);
            }
        }

        /// <summary>
        /// Drops a layer. When the reference data set belongs to it, the reference moves to the
        /// latest data set of the lowest-numbered other occupied layer from 1 to 12. If there is
        /// none, the old reference stays and its depth is reset to 0. Example: the reference is on
        /// layer 3 and layers 3 and 5 hold data; removing 3 makes layer 5's lastMeas the reference.
        /// </summary>
        public void removeDepth(int layerToChange)
        {
            if (this.refDataSet.getLayerByte() == layerToChange)
            {
                // Becomes true once a replacement reference is found. If it stays false, the
                // depth-reset branch runs.
                bool notYetChanged = false;

                for (int i = 1; i <= 12; i++)
                {
                    if (this.layerTypes[i] != null && i != layerToChange)
                    {
                        this.refDataSet = this.layerTypes[i].lastMeas;
                        notYetChanged = true;
                        break;
                    }
                }

                if (!notYetChanged)
                {
                    this.refDataSet.setDepth(0);
                }
            }
            
            if (this.layerTypes[layerToChange] != null)
            {
                this.layerTypes[layerToChange] = null;
            }
        }

        /// <summary>
        /// Writes the position to the reference and to every data set in every layer, so all of
        /// them agree.
        /// </summary>
        public void updateLocation(short posMain, short posSub, bool doComma)
        {
            this.refDataSet.setPosMain(posMain);
            this.refDataSet.setPosSub(posSub);
            for (int i = 0; i < this.layerTypes.GetLength(0); i++)
            {
                if (this.layerTypes[i] != null)
                {
                    this.layerTypes[i].updateLocation(posMain, posSub);
                }
            }

            if (doComma)
            {
                this.notation = 1;
            }
            else
            {
                this.notation = 0;
            }
        }

        /// <summary>
        /// Same propagation as updateLocation, applied to the axis string.
        /// </summary>
        public void updateAxis(string axis)
        {
            this.refDataSet.setAxis(axis);
            for (int i = 0; i < this.layerTypes.GetLength(0); i++)
            {
                if (this.layerTypes[i] != null)
                {
                    this.layerTypes[i].updateAxis(axis);
                }
            }
        }

        /// <summary>
        /// Both IDs are read from the reference data set, so they follow any reference swap made by
        /// removeDepth.
        /// </summary>
        public string locationID()
        {
            return this.refDataSet.getLocationID();
        }

        public string getStationID()
        {
            return this.refDataSet.getLocationWithoutBuilding();
        }

        /// <summary>
        /// Creates the layer's group on first use. Later data sets for that layer join the same
        /// group, where the newest one may become its lastMeas.
        /// </summary>
        public void addDataSet(T3DataSet4Layer dataSet)
        {
            byte layer = dataSet.getLayerByte();
            
            if (this.layerTypes[layer] == null)
            {
                MultMeas4Layer ml = new MultMeas4Layer(dataSet);
                this.layerTypes[layer] = ml;
            }
            else
            {
                this.layerTypes[layer].add(dataSet);
            }
        }

        public MultMeas4Layer getMultMeas(int layer)
        {
            return this.layerTypes[layer];
        }

        /// <summary>
        /// Flattens layers 1 to 12 in ascending order, and slot 0 is never included. The returned
        /// list is new, but its elements are the groups' own data set objects.
        /// </summary>
        public List<T3DataSet4Layer> getAllDataSets()
        {
            List<T3DataSet4Layer> listToReturn = new List<T3DataSet4Layer>();

            for (int i = 1; i <= 12; i++)
            {
                if (this.layerTypes[i] != null)
                {
                    listToReturn.AddRange(this.layerTypes[i].getAllDataSets());
                }
            }

            return listToReturn;
        }

        /// <summary>
        /// True when any of slots 2, 3, 4 or 7 holds data.
        /// </summary>
        public bool containsDBorBorBTorDBTLayer()
        {
            if (this.layerTypes[2] != null || this.layerTypes[3] != null || this.layerTypes[4] != null || this.layerTypes[7] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when slot 6 holds data.
        /// </summary>
        public bool containsDTLayer()
        {
            if (this.layerTypes[6] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The position and axis getters read only the reference data set.
        /// </summary>
        public int getPosMain()
        {
            return this.refDataSet.getPosMain();
        }

        public int getPosSub()
        {
            return this.refDataSet.getPosSub();
        }

        public string getAxis()
        {
            return refDataSet.getAxis();
        }

        /// <summary>
        /// Concatenates the text of layers 1 to 12 in order, with no separator. Returns an empty
        /// string when no layer is occupied.
        /// </summary>
        public override string ToString()
        {
            string r = "";

            for (int i = 1; i <= 12; i++)
            {
                if (this.layerTypes[i] != null)
                {
                    r += this.layerTypes[i].ToString();
                }
            }

            return r;
        }
    }

    /// <summary>
    /// All data sets measured for one layer, with lastMeas tracking the one with the latest
    /// measurement time. The parameterless constructor leaves lastMeas null, and the methods that
    /// read it need it set.
    /// </summary>
    [Serializable]
    public class MultMeas4Layer
    {
        public T3DataSet4Layer lastMeas;
        public List<T3DataSet4Layer> meas = new List<T3DataSet4Layer>();

        public MultMeas4Layer()
        { }

        public MultMeas4Layer(T3DataSet4Layer dataSet)
        {
            this.meas.Add(dataSet);
            lastMeas = dataSet;
        }

        public T3DataSet4Layer getLastDataSet()
        {
            return lastMeas;
        }

        /// <summary>
        /// Returns the internal list, not a copy, so a caller's changes alter this group.
        /// </summary>
        public List<T3DataSet4Layer> getAllDataSets()
        {
            return this.meas;
        }

        /// <summary>
        /// When lastMeas was set through the constructor or add, it is also an entry of meas and
        /// receives the same depth twice.
        /// </summary>
        public void overrideDepth(ushort depth)
        {
            lastMeas.setDepth(depth);

            foreach (T3DataSet4Layer m in this.meas)
            {
                m.setDepth(depth);
            }
        }

        public void updateLocation(short posMain, short posSub)
        {
            this.lastMeas.setPosMain(posMain);
            this.lastMeas.setPosSub(posSub);
            for (int i = 0; i < this.meas.Count; i++)
            {
                this.meas[i].setPosMain(posMain);
                this.meas[i].setPosSub(posSub);
            }
        }

        public void updateAxis(string axis)
        {
            this.lastMeas.setAxis(axis);
            for (int i = 0; i < this.meas.Count; i++)
            {
                this.meas[i].setAxis(axis);
            }
        }

        /// <summary>
        /// Appends the data set, and replaces lastMeas only when the new measurement time is
        /// strictly later. On an equal time, the earlier-added data set stays the latest.
        /// </summary>
        public void add(T3DataSet4Layer dataSet)
        {
            this.meas.Add(dataSet);

            if (DateTime.Compare(dataSet.getMeasTime(), this.lastMeas.getMeasTime()) > 0)
            {
                this.lastMeas = dataSet;
            }
        }
        
        /// <summary>
        /// With averaging, returns the mean over all entries and sets differenceTooLarge. Otherwise
        /// it returns lastMeas's raw or regular depth and leaves differenceTooLarge as the caller
        /// passed it.
        /// </summary>
        public double getDepth(bool averaging, bool isRawDS, ref bool differenceTooLarge)
        {
            if (averaging)
            {
                return this.getAVGDepth(isRawDS, out differenceTooLarge);
            }
            else
            {
                if (isRawDS == true)
                {
                    return (double)lastMeas.getRAWDepth();
                }
                else
                {
                    return (double)lastMeas.getDepth();
                }
            }
        }

        /// <summary>
        /// An idx of -1 or -2 selects the average. An idx at or beyond the entry count falls back
        /// to lastMeas. differenceTooLarge is only written on the averaging path.
        /// </summary>
        public double getDepth(int idx, bool isRawDS, ref bool differenceTooLarge)
        {
            if (idx == -1 || idx == -2)
            {
                return this.getAVGDepth(isRawDS, out differenceTooLarge);
            }
            
            if (idx < this.meas.Count)
            {
                if (isRawDS == true)
                {
                    return (double)this.meas[idx].getRAWDepth();
                }
                else
                {
                    return (double)this.meas[idx].getDepth();
                }
            }
            else
            {
                if (isRawDS == true)
                {
                    return (double)lastMeas.getRAWDepth();
                }
                else
                {
                    return (double)lastMeas.getDepth();
                }
            }
        }

        /// <summary>
        /// Returns the depth, a space and lastMeas's unit string; a depth of 120 with unit string
        /// "mm" gives "120 mm". The averaged value uses the default double formatting, so it can
        /// show fractions such as 120.5.
        /// </summary>
        public string getDepthAsString(bool averaging, bool isRawDS, ref bool differenceTooLarge)
        {
            
            string depthString;

            if (averaging)
            {
                depthString = this.getAVGDepth(isRawDS, out differenceTooLarge) + " " + this.lastMeas.getUnitString();
            }
            else
            {
                if (isRawDS == true)
                {
                    depthString = this.lastMeas.getRAWDepth().ToString() + " " + this.lastMeas.getUnitString();
                }
                else
                {
                    depthString = this.lastMeas.getDepth().ToString() + " " + this.lastMeas.getUnitString();
                }
            }
            return depthString;
        }

        /// <summary>
        /// Divides the sum by the entry count; depths 100, 120 and 140 give 360 / 3 = 120. With an
        /// empty list this is 0.0 / 0, which gives NaN in double arithmetic.
        /// </summary>
        private double getAVGDepth(bool isRawDS, out bool differenceTooLarge)
        {
            double t = this.getSumDepth(isRawDS, out differenceTooLarge);
            return (double)(t / this.meas.Count);
        }

        /// <summary>
        /// Sums raw or regular depths according to isRawDS, but the spread check always uses raw
        /// depths. differenceTooLarge is true when the largest minus the smallest raw depth exceeds
        /// 50: raw depths 100 and 160 give 60, so true, while 100 and 140 give 40, so false. The
        /// starting values 999999 and 0 mean an empty list reports false.
        /// </summary>
        private double getSumDepth(bool isRawDS, out bool differenceTooLarge)
        {
            double tempValue = 0.0;
            double smallestMeasurement = (double)999999.0;
            double biggestMeasurement = (double)0.0;
            for (int i = 0; i < this.meas.Count; i++)
            {
                if (this.meas[i].getRAWDepth() < smallestMeasurement)
                {
                    smallestMeasurement = (double)this.meas[i].getRAWDepth();            
                }

                if (this.meas[i].getRAWDepth() > biggestMeasurement)
                {
                    biggestMeasurement = (double)this.meas[i].getRAWDepth();
                }

                if (isRawDS == true)
                {
                    tempValue += (double)this.meas[i].getRAWDepth();
                }
                else
                {
                    tempValue += (double)this.meas[i].getDepth();
                }
            }

            if (biggestMeasurement != 0.0 && smallestMeasurement != 999999.0 && Math.Abs(biggestMeasurement - smallestMeasurement) > 50.0)
            {
                    differenceTooLarge = true;
            }
            else
            {
                    differenceTooLarge = false;
            }
            return tempValue;
        }

        public override string ToString()
        {
            string r = "";

            for (int i = 0; i < this.meas.Count; i++)
            {
                r += this.meas[i].ToString();
            }

            return r;
        }
    }

    /// <summary>
    /// Raw matrix with derived arrays. Column j + k*4 is channel j of window k, for four channels
    /// and six windows, so analyze needs at least 24 columns and 20 rows. Every derived array is
    /// built once in the constructor, and the setters do not recompute them.
    /// </summary>
    public class T3RawData : T3DataSet
    {
        private byte u1Point;
        private byte u2Point;
        private byte counterTooFast;
        private byte detectedRefl;
        private byte detectedLayer;
        private byte distance;

        private ushort[,] data;
        private int[,] zeroData;
        private int[,] ampliferData;
        private int[,] akkData;
        private int[] zero;
        private int maxVal;
        /// <summary>
        /// Number of trailing rows averaged into each column's zero level.
        /// </summary>
        private ushort zeroRange = 20;

        /// <summary>
        /// The gain tables are indexed by channel first. In analyze, entry [j, 0] of an X1 table is
        /// the multiplier and entry [j, 0] of the matching X0 table is the added offset.
        /// </summary>
        private float[,] gain_X1_Factor_07 = new float[,] { { 7.8f, 7.8f }, { 7.8f, 7.8f }, { 7.8f, 7.8f }, { 7.8f, 7.8f } };
        private float[,] gain_X1_Factor_49 = new float[,] { { 60.8f, 60.8f }, { 60.8f, 60.8f }, { 60.8f, 60.8f }, { 60.8f, 60.8f } };
        private float[,] gain_X0_Factor_07 = new float[4, 2] { { 0, 0 }, { 0, 0 }, { 0, 0 }, { 0, 0 } };
        private float[,] gain_X0_Factor_49 = new float[4, 2] { { 0, 0 }, { 0, 0 }, { 0, 0 }, { 0, 0 } };
        /// <summary>
        /// Weight for each window k from 0 to 5 in the akkData sum.
        /// </summary>
        private float[] windowFactors = new float[] { 1f, 1f, 1f, 1f, 1f, 1f };

        /// <summary>
        /// Stores the inputs and runs analyze at once, so data must already have the shape analyze
        /// expects.
        /// </summary>
        public T3RawData(T3DataSet dataSet, byte u1Point, byte u2Point, byte counterTooFast, byte detectedRefl, byte detectedLayer, byte distance, ushort[,] data, int maxVal) : base(dataSet)
        {
            this.u1Point = u1Point;
            this.u2Point = u2Point;
            this.counterTooFast = counterTooFast;
            this.detectedRefl = detectedRefl;
            this.detectedLayer = detectedLayer;
            this.distance = distance;
            this.data = data;
            this.maxVal = maxVal;

            this.analyze();
        }

        
        /// <summary>
        /// For each row i and channel j, picks a gain. Rows past a non-zero u2Point use the _49
        /// tables, otherwise rows past a non-zero u1Point use the _07 tables, otherwise the slope
        /// is 1 and the offset 0. Each of the six window cells gets value*slope+offset in
        /// ampliferData, and the weighted sum over the windows goes to akkData[i, j]. Example: a
        /// zero-corrected 10 in all six windows of a row past u1Point gives 78 per cell and 468 in
        /// akkData.
        /// </summary>
        private void analyze()
        {
            this.calculateZeroData();
            this.ampliferData = new int[this.zeroData.GetLength(0), this.zeroData.GetLength(1)];
            this.akkData = new int[this.zeroData.GetLength(0), 4];

            for (int i = 0; i < this.akkData.GetLength(0); i++)
            {
                for (int k = 0; k < this.akkData.GetLength(1); k++)
                {
                    this.akkData[i, k] = 0;
                }
                for (int j = 0; j < 4; j++)
                {
                    float l1,l2,r1,r2;

                    l1 = 1.0f;
                    l2 = 0.0f;
                    r1 = 0.0f;
                    r2 = 0.0f;

                    // The u2Point test comes first, so for rows past both points the _49 gains
                    // apply.
                    if (this.u2Point != 0 & i > this.u2Point)
                    {
                        l1 = this.gain_X1_Factor_49[j, 0];
                        l2 = this.gain_X1_Factor_49[j, 1];
                        r1 = this.gain_X0_Factor_49[j, 0];
                        r2 = this.gain_X0_Factor_49[j, 1];
                    }
                    else if (this.u1Point != 0 & i > this.u1Point)
                    {
                        l1 = this.gain_X1_Factor_07[j, 0];
                        l2 = this.gain_X1_Factor_07[j, 1];
                        r1 = this.gain_X0_Factor_07[j, 0];
                        r2 = this.gain_X0_Factor_07[j, 1];
                    }

                    for (int k = 0; k < 6; k++)
                    {
                        // Convert.ToInt32 on a float rounds to the nearest integer, with halves
                        // going to the even value.
                        this.ampliferData[i, j + k * 4] = Convert.ToInt32(this.zeroData[i, j + k * 4] * l1 + r1);
                        this.akkData[i, j] += Convert.ToInt32(this.windowFactors[k] * (this.zeroData[i, j + k * 4] * l1 + r1));
                    }
                }

            }
        }

        /// <summary>
        /// Each column's zero level is the integer average of its last zeroRange rows. A column
        /// whose last 20 values sum to 2010 gets a zero of 100, because the remainder is dropped.
        /// zeroData is every value minus its column's zero and can be negative. With fewer than 20
        /// rows the start index is negative and the loop throws.
        /// </summary>
        private void calculateZeroData()
        {
            this.zero = new int[this.data.GetLength(1)];
            this.zeroData = new int[this.data.GetLength(0), this.data.GetLength(1)];

            for (int i = this.data.GetLength(0) - zeroRange; i < this.data.GetLength(0); i++)
            {
                for (int k = 0; k < this.data.GetLength(1); k++)
                {
                    this.zero[k] += this.data[i, k];
                }
            }

            for (int j = 0; j < this.zero.GetLength(0); j++)
            {
                this.zero[j] /= zeroRange;
            }

            for (int i = 0; i < this.data.GetLength(0); i++)
            {
                for (int j = 0; j < this.data.GetLength(1); j++)
                {
                    this.zeroData[i, j] = this.data[i, j] - this.zero[j];
                }
            }

        }

        public void setU1Point(byte u1Point)
        {
            this.u1Point = u1Point;
        }

        public byte getU1Point()
        {
            return this.u1Point;
        }

        public void setU2Point(byte u2Point)
        {
            this.u2Point = u2Point;
        }

        public byte getU2Point()
        {
            return this.u2Point;
        }

        public void setCounterTooFast(byte inCountTooFast)
        {
            this.counterTooFast = inCountTooFast;
        }

        public byte getCounterTooFast()
        {
            return this.counterTooFast;
        }

        public void setDetectedRefl(byte inDetectedRefl)
        {
            this.detectedRefl = inDetectedRefl;
        }

        public byte getDetectedRefl()
        {
            return this.detectedRefl;
        }

        public void setDetectedLayer(byte inDetectedLayer)
        {
            this.detectedLayer = inDetectedLayer;
        }

        public byte getDetectedLayer()
        {
            return this.detectedLayer;
        }

        public void setDistance(byte inDistance)
        {
            this.distance = inDistance;
        }

        public byte getDistance()
        {
            return this.distance;
        }

        /// <summary>
        /// Replaces data only: zero, zeroData, ampliferData and akkData keep the values computed at
        /// construction.
        /// </summary>
        public void setData(ushort[,] data)
        {
            this.data = data;
        }

        public ushort[,] getData()
        {
            return this.data;
        }

        public int[,] getAmpliferData()
        {
            return this.ampliferData;
        }

        public int[,] getAkkData()
        {
            return this.akkData;
        }

        public int[,] getZeroData()
        {
            return this.zeroData;
        }

        public int[] getZero()
        {
            return this.zero;
        }

        /// <summary>
        /// Copies the four columns of a 1-based window into a new array of the same row count and 4
        /// columns. Window 2 takes columns 4 to 7 into columns 0 to 3. Reads the raw data, not the
        /// zero-corrected values.
        /// </summary>
        public ushort[,] getDataByWindow(int window)
        {
            ushort[,] newData = new ushort[this.data.GetLength(0), 4];

            int start = (window - 1) * 4;
            int end = window * 4;

            for (int i = 0; i < this.data.GetLength(0); i++)
            {
                for (int j = start; j < end; j++)
                {
                    newData[i, j % 4] = this.data[i, j];
                }
            }
            return newData;
        }

        public void setMaxVal(int maxVal)
        {
            this.maxVal = maxVal;
        }

        public int getMaxVal()
        {
            return this.maxVal;
        }

        public T3DataSet getDataSet()
        {
            return base.getDataSet();
        }
    }

    /// <summary> 
    /// This structure contains the definition of a line series.
    /// </summary>
    public class LineSeries
    {
        public double[] data;
        public string title;
        public int penWidth;
        public Draws drawKind;
        public System.Drawing.Rectangle drawRect;
        public System.Drawing.Color drawColor;
        public bool drawSymbol;
        public bool showInLegend;
        public LineSeries(double[] data, string title, int penWidth, Draws drawKind, System.Drawing.Rectangle drawRect, System.Drawing.Color drawColor, bool drawSymbol, bool showInLegend)
        {
            this.data = data;
            this.title = title;
            this.penWidth = penWidth;
            this.drawKind = drawKind;
            this.drawRect = drawRect;
            this.drawColor = drawColor;
            this.drawSymbol = drawSymbol;
            this.showInLegend = showInLegend;
        }

        /// <summary>
        /// Draws only the symbol inside drawRect, and only when drawSymbol is set. DrawRect and
        /// DrawEllipse give an outline in drawColor; FillRect and FillEllipse give a fill in
        /// drawColor plus a black outline. A rectangle whose X or Y equals Int32.MinValue is
        /// skipped, and an OverflowException from drawing is swallowed, so nothing is drawn then.
        /// </summary>
        public void drawLineSeries (ref System.Drawing.Graphics g)
        {
            try
            {
                if ((drawRect.X > System.Int32.MinValue) && (drawRect.Y > System.Int32.MinValue))
                {
                    if (drawSymbol)
                    {
                        switch (drawKind)
                        {
                            case Draws.DrawRect:
                                g.DrawRectangle(new System.Drawing.Pen(drawColor), drawRect);
                                break;
                            case Draws.DrawEllipse:
                                g.DrawEllipse(new System.Drawing.Pen(drawColor), drawRect);
                                break;
                            case Draws.FillRect:
                                g.FillRectangle(new System.Drawing.SolidBrush(drawColor), drawRect);
                                g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), drawRect);
                                break;
                            case Draws.FillEllipse:
                                g.FillEllipse(new System.Drawing.SolidBrush(drawColor), drawRect);
                                g.DrawEllipse(new System.Drawing.Pen(System.Drawing.Color.Black), drawRect);
                                break;
                        }
                    }
                }

            }
            catch (System.OverflowException) { }
        }
    }
}

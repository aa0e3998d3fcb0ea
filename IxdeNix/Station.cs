/*
 * Collects the data sets taken at one measuring spot into eight slots, one per layer byte. Each
 * slot holds a MultMeas that is created on the first data set for that layer, and later data sets
 * of that layer are appended to it. The first data set passed in becomes the reference that
 * supplies position, axis and IDs, and it is also stored in its layer's slot. Position and axis
 * updates are written to the reference and then pushed into every filled slot.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxdeNix
{
    [Serializable]
    public class Station
    {
        private T3DataSet refDataSet;
        /// <summary>
        /// Indexed by the layer byte of a data set; slots stay null until a data set of that layer
        /// arrives.
        /// </summary>
        private MultMeas[] layerTypes;

        public Station(T3DataSet dataSet)
        {
            // init must run before addDataSet, because addDataSet indexes the slot array that init
            // creates.
            init();
            this.refDataSet = dataSet;
            addDataSet(dataSet);
        }

        private void init()
        {
            this.layerTypes = new MultMeas[8];
        }

        public T3DataSet getRefDataSet()
        {
            return this.refDataSet;
        }

        /// <summary>
        /// layerToChange must be 0 to 7. The reference data set also sits in its layer's MultMeas,
        /// so when the layers match it receives the same depth twice, with the same result.
        /// </summary>
        public void overrideDepth(int layerToChange, UInt16 depth)
        {
            if (this.refDataSet.getLayerByte() == layerToChange)
            {
                this.refDataSet.setDepth(depth);
            }

            if (this.layerTypes[layerToChange] != null)
            {
                this.layerTypes[layerToChange].overrideDepth(depth);
            }
        }

        public void updateLocation(short posMain, short posSub)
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
        }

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

        public string locationID()
        {
            return this.refDataSet.getLocationID();
        }

        public string getStationID()
        {
            return this.refDataSet.getLocationWithoutBuilding();
        }

        public void addDataSet(T3DataSet dataSet)
        {
            byte layer = dataSet.getLayerByte();
            // A layer byte of 8 or more falls outside the array and throws
            // IndexOutOfRangeException.
            if (this.layerTypes[layer] == null)
            {
                MultMeas multMeas = new MultMeas(dataSet);
                this.layerTypes[layer] = multMeas;
            }
            else
            {
                this.layerTypes[layer].add(dataSet);
            }
        }

        public MultMeas getMultMeas(int layer)
        {
            return layerTypes[layer];
        }

        public List<T3DataSet> getAllDataSets()
        {
            List<T3DataSet> allDataSets = new List<T3DataSet>();
            // The loop starts at 1, so data sets with layer byte 0 are stored but not listed here.
            // ToString skips them the same way.
            for (int i = 1; i < 8; i++)
            {
                if (layerTypes[i] != null)
                {
                    allDataSets.AddRange(layerTypes[i].getAllDataSets());
                }
            }
            return allDataSets;
        }

        public bool containsDBorBorBTorDBTLayer()
        {
            // Checks slots 2, 3, 4 and 7; a slot counts once it has received any data set.
            if (this.layerTypes[2] != null || this.layerTypes[3] != null || this.layerTypes[4] != null || this.layerTypes[7] != null)
            {
                return true;
            } else {
                return false;
            }
        }

        public bool containsDTLayer()
        {
            // Checks slot 6 only.
            if (this.layerTypes[6] != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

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
            return this.refDataSet.getAxis();
        }

        public override string ToString()
        {
            string result = "";
            for (int i = 1; i < 8; i++)
            {
                if (this.layerTypes[i] != null)
                {
                    result += this.layerTypes[i].ToString();
                }
            }
            return result;
        }
    }
}

/*
 * Groups repeated measurements of one kind into a list and tracks the one with the latest
 * measurement time. Callers can read either that newest value or an average over all of them. The
 * constructor seeds the list and the latest entry with the same data set, so neither is empty, and
 * add keeps them in step. The update methods push one depth, position or axis to every stored data
 * set. Any reader that averages also reports, through a ref flag, whether the raw depths spread
 * too far apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace IxdeNix
{
    [Serializable]
    public class MultMeas
    {
        /// <summary>
        /// Every data set given to this object, in the order received. getAllDataSets hands out
        /// this same list instance, so changes made by callers show up here.
        /// </summary>
        private List<T3DataSet> meas = new List<T3DataSet>();
        /// <summary>
        /// Always one of the entries in meas: the one with the latest measurement time seen so far.
        /// </summary>
        private T3DataSet lastMeas;

        public MultMeas(T3DataSet dataSet)
        {
            this.meas.Add(dataSet);
            this.lastMeas = dataSet;
        }

        public T3DataSet getLastDataSet()
        {
            return this.lastMeas;
        }

        public List<T3DataSet> getAllDataSets()
        {
            return this.meas;
        }

        public void overrideDepth(UInt16 depth)
        {
            this.lastMeas.setDepth(depth);
            for (int i = 0; i < this.meas.Count; i++)
            {
                this.meas[i].setDepth(depth);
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

        public void add(T3DataSet dataSet)
        {
            this.meas.Add(dataSet);
            // Only a strictly later time replaces lastMeas, so on a tie the earlier entry stays
            // latest. For example, two data sets with the same time leave the first one as
            // lastMeas.
            if (DateTime.Compare(dataSet.getMeasTime(),this.lastMeas.getMeasTime()) > 0)
            {
                this.lastMeas = dataSet;
            }
        }

        /// <summary>
        /// With averaging off, differenceTooLarge is left as the caller passed it; only the
        /// averaging path writes it.
        /// </summary>
        public double getDepth(bool averaging, bool isRawDS, ref bool differenceTooLarge)
        {
            if (averaging)
            {
                return getAVGDepth(isRawDS, ref differenceTooLarge);
            }
            else
            {
                if (isRawDS)
                    return this.lastMeas.getRAWDepth();
                else
                    return this.lastMeas.getDepth();
            }
        }

        /// <summary>
        /// idx -1 and -2 both select the average. An index at or past Count falls back to the
        /// latest data set, so with three data sets idx 5 reads lastMeas.
        /// </summary>
        public double getDepth(int idx, bool isRawDS, ref bool differenceTooLarge)
        {
            if (idx == -1 || idx == -2)
            {
                return getAVGDepth(isRawDS, ref differenceTooLarge);
            }
            else
            {
                if (idx < this.meas.Count)
                {
                    if (isRawDS)
                        return this.meas[idx].getRAWDepth();
                    else
                        return this.meas[idx].getDepth();
                }
                else
                {
                    if (isRawDS)
                        return this.lastMeas.getRAWDepth();
                    else
                        return this.lastMeas.getDepth();
                }
            }
        }

        /// <summary>
        /// The unit always comes from the latest data set, even for the average. The number uses
        /// the default double-to-string conversion.
        /// </summary>
        public string getDepthAsString(bool averaging, bool isRawDS, ref bool differenceTooLarge)
        {
            if (averaging)
            {
                return this.getAVGDepth(isRawDS, ref differenceTooLarge) + " " + this.lastMeas.getUnitString();
            }
            else
            {
                if (isRawDS)
                    return this.lastMeas.getRAWDepth() + " " + this.lastMeas.getUnitString();
                else
                    return this.lastMeas.getDepth() + " " + this.lastMeas.getUnitString();
            }
        }

        /// <summary>
        /// Count is at least one from the constructor, so the divisor is nonzero. Example: raw
        /// depths 100, 120 and 170 sum to 390 and average 130.
        /// </summary>
        private double getAVGDepth(bool isRawDS, ref bool differenceTooLarge)
        {
            return (this.getSumDepth(isRawDS, ref differenceTooLarge) / this.meas.Count);
        }

        private double getSumDepth(bool isRawDS, ref bool differenceTooLarge)
        {
            double sum = 0;
            // Sentinels: min starts high and max starts at zero so the first real value replaces
            // them. The spread check below skips the case where either one was never replaced.
            double minRawDepth = 999999;
            double maxRawDepth = 0;
            // Min and max always use the raw depth, whatever isRawDS says. The spread check
            // therefore works on raw values while the sum may use converted depths.
            for (int i = 0; i < this.meas.Count; i++)
            {
                // Find min value
                if (this.meas[i].getRAWDepth() < minRawDepth)
                {
                    minRawDepth = this.meas[i].getRAWDepth();
                }
                // Find max value
                if (this.meas[i].getRAWDepth() > maxRawDepth)
                {
                    maxRawDepth = this.meas[i].getRAWDepth();
                }

                // calculate sum, respectively avg value later
                if (isRawDS)
                {
                    sum += this.meas[i].getRAWDepth();
                }
                else
                {
                    sum += this.meas[i].getDepth();
                }

                
            }

            // check if there is a huge difference in the depth values
            if (maxRawDepth != 0 && minRawDepth != 999999 && Math.Abs(maxRawDepth - minRawDepth) > 50)
            {
                // Example: raw depths 100 and 170 give a spread of 70, above the limit of 50, so
                // the flag is set. Depths 100 and 140 give 40 and clear it.
                differenceTooLarge = true;
            }
            else
            {
                differenceTooLarge = false;
            }

            return sum;
        }

        public override string ToString()
        {
            // Entries are joined with no separator between them.
            string result = "";
            for (int i = 0; i < this.meas.Count; i++)
            {
                result += this.meas[i].ToString();
            }

            return result;
        }
    }
}

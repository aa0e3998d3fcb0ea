/*
 * Maps a chosen unit system to display settings for a length dimension, and gives a sub-to-main
 * factor. UnitSystem keeps one indicator, set through the constructor or setUnit. getUnitParams
 * reads it to fill the caller's name, factor, format string and decimals for a given UnitDim.
 * getSubToMainFactor reads the same indicator to return its factor.
 */
using System;

namespace IxdeNix
{
    [Serializable]
    public class UnitSystem
    {
        public UnitSys indicator;
       
        /// <summary>
        /// Leaves indicator at UnitSys's default value until setUnit is called.
        /// </summary>
        public UnitSystem() 
        {}

        public UnitSystem(UnitSys system)
        {
            this.setUnit(system);
        }

        public void setUnit(UnitSys system)
        {
            indicator = system;
        } 

        /// <summary>
        /// Writes all four ref outputs for a matched indicator and dimension. Any other pairing
        /// leaves the caller's values unchanged, so callers should preset them. A factor multiplies
        /// a value into the named unit: with ImperialFeet and Inch, 254 times 1/25.4 gives 10 in,
        /// and with InternationalCM, 254 times 0.1 gives 25.4 cm. formatString and decimals are set
        /// independently of each other.
        /// </summary>
        public void getUnitParams(UnitDim unitDimension, ref string name, ref float factor, ref string formatString, ref int decimals)
        {
            if (this.indicator == UnitSys.InternationalMM)
            {
                switch (unitDimension)
                {
                    case UnitDim.Inch:
                        name = "mm";
                        factor = 1.0f;
                        formatString = "#0";
                        decimals = 0;
                        break;

                    case UnitDim.Inch2:
                        name = "mm";
                        factor = 1.0f;
                        formatString = "#0.0";
                        decimals = 1;
                        break;

                    case UnitDim.Foot:
                        name = "m";
                        factor = 1.0f;
                        formatString = "#0";
                        decimals = 0;
                        break;

                    case UnitDim.Yard:
                        name = "m";
                        factor = 1.0f;
                        formatString = "#0";
                        decimals = 0;
                        break;

                    case UnitDim.Mile:
                        name = "km";
                        factor = 1.0f;
                        formatString = "#0";
                        decimals = 0;
                        break;
                }
            }
            else if (this.indicator == UnitSys.InternationalCM)
            {
                // Inch and Inch2 scale millimetres by 0.1 into centimetres, with one more decimal
                // than the millimetre system. Foot, Yard and Mile match InternationalMM.
                switch (unitDimension)
                {
                    case UnitDim.Inch:
                        name = "cm";
                        factor = 0.1f;
                        formatString = "#0";
                        decimals = 1;
                        break;

                    case UnitDim.Inch2:
                        name = "cm";
                        factor = 0.1f;
                        formatString = "#0.0";
                        decimals = 2;
                        break;

                    case UnitDim.Foot:
                        name = "m";
                        factor = 1;
                        formatString = "#0";
                        decimals = 0;
                        break;

                    case UnitDim.Yard:
                        name = "m";
                        factor = 1;
                        formatString = "#0";
                        decimals = 0;
                        break;

                    case UnitDim.Mile:
                        name = "km";
                        factor = 1;
                        formatString = "#0";
                        decimals = 0;
                        break;
                }
            }
            else if (this.indicator == UnitSys.ImperialFeet)
            {
                // The metric branches label Foot, Yard and Mile as m, m and km with factor 1. The
                // factors here therefore convert metres to feet and yards, and kilometres to
                // miles.
                switch (unitDimension)
                {
                    case UnitDim.Inch:
                        name = "in";
                        factor = 1.0f/25.4f;
                        formatString = "#0.0";
                        decimals = 2;
                        break;

                    case UnitDim.Inch2:
                        name = "in";
                        factor = 1.0f/25.4f;
                        formatString = "#0";
                        decimals = 2;
                        break;

                    case UnitDim.Foot:
                        name = "ft";
                        factor = 3.2808f;
                        formatString = "#0";
                        decimals = 1;
                        break;

                    case UnitDim.Yard:
                        name = "yd";
                        factor = 1.0936f;
                        formatString = "#0";
                        decimals = 0;
                        break;

                    case UnitDim.Mile:
                        name = "mi";
                        factor = 0.62137f;
                        formatString = "#0";
                        decimals = 0;
                        break;
                }
            }
            else if (this.indicator == UnitSys.ImperialMile)
            {
                // Gives the same values as ImperialFeet for every dimension; the Inch2 factor
                // 0.03937008 is 1/25.4 written out.
                switch (unitDimension)
                {
                    case UnitDim.Inch:
                        name = "in";
                        factor = 1.0f/25.4f;
                        formatString = "#0.0";
                        decimals = 2;
                        break;

                    case UnitDim.Inch2:
                        name = "in";
                        factor = 0.03937008f;
                        formatString = "#0";
                        decimals = 2;
                        break;

                    case UnitDim.Foot:
                        name = "ft";
                        factor = 3.2808f;
                        formatString = "#0";
                        decimals = 1;
                        break;

                    case UnitDim.Yard:
                        name = "yd";
                        factor = 1.0936f;
                        formatString = "#0";
                        decimals = 0;
                        break;

                    case UnitDim.Mile:
                        name = "mi";
                        factor = 0.62137f;
                        formatString = "#0";
                        decimals = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns 100 for ImperialFeet, 10 for ImperialMile and 1000 for both metric systems. Any
        /// other indicator value also gets 1000.
        /// </summary>
        public int getSubToMainFactor()
        {
            if (indicator == UnitSys.ImperialFeet)
            {
                return 100;
            }
            else if (indicator == UnitSys.ImperialMile)
            {
                return 10;
            }
            else if (indicator == UnitSys.InternationalMM || indicator == UnitSys.InternationalCM)
            {
                return 1000;
            }
            else
            {
                return 1000;
            }
        }
    }
}

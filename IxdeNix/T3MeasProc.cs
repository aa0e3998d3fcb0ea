/*
 * These types hold the settings and results of depth measurements taken at positions along a road.
 * T3MeasProc stores the unit system, a position given as a main and a sub part, a road name, a
 * reflector index, a layer byte, an axis-side byte, optional coordinates and an automatic flag.
 * Text for reflector, layer and side is turned into bytes through lookup tables that init fills.
 * Bytes are turned back into localized text through TypeDef arrays, chosen by the static
 * currLanguage. T3DataSet adds a measurement time, a raw depth in 0.1 mm minus an offset, an error
 * code and an ID drawn from one of two static counters.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;

namespace IxdeNix
{
    /// <summary>
    /// Marked serializable, so the lookup Hashtables and the per-language arrays are written out
    /// with every instance; the static currLanguage is not part of the serialized state.
    /// </summary>
    [Serializable]
    public class T3MeasProc
    {
		/// <summary>
		/// Shared by every instance, T3DataSet included. It is compared with Language values cast
		/// to int, and a value that matches none of them makes getLayer, getLayerShort, getAxis and
		/// getAxisShort return an empty string.
		/// </summary>
		public static int currLanguage = 1;
		public UnitSystem myUnitSystem;
		/// <summary>
		/// Filled from TypeDef by init and indexed directly by the layer byte in getLayer, so layer
		/// must stay within the bounds of these arrays.
		/// </summary>
		private string[] layDE;
		private string[] layEN;
		private string[] layLT;
		private string[] layNL;
		/// <summary>
		/// Taken from TypeDef.reflectorT3 in init; reflID is used as a plain index into this array
		/// by getReflector.
		/// </summary>
		private string[] reflector;
		/// <summary>
		/// Per-instance lookup from side text to byte. Several spellings in several languages map
		/// to the same value: 0 for "-", 1 for left, 2 for centre, 3 for right. Hashtable keys are
		/// case-sensitive, and a missing key gives null, which Convert.ToByte turns into 0.
		/// </summary>
		private Hashtable axisToByte = new Hashtable();
		/// <summary>
		/// Per-instance lookup from layer text to byte 0..7, holding both short and full names for
		/// each language group. The same rule applies as for axisToByte: an unknown or wrongly
		/// cased key ends up as 0.
		/// </summary>
		private Hashtable layerToByte = new Hashtable();
        private short posMain;
        private short posSub;

        private string highway = "";
        private byte reflID;
        private byte layer;
        private byte axis;

        /// <summary>
        /// May be null. When it is set, getGPSAsString reads elements 0 and 1, so a non-null array
        /// needs at least two elements.
        /// </summary>
        private float[] gps = null;

        private bool automatic = false;


        //
        // * UnitSystem myUnitSystem <-> UnitSys.InternationalMM;
        // *                         UnitSys.InternationalCM;
        // *                         UnitSys.ImperialFeet;
        // *                         UnitSys.ImperialMile;
        // 
        // * short posMain           <-> Position der unterbrochenen Markierungslinie in km
        // * short posSub            <-> Position der unterbrochenen Markierungslinie in m innerhalb posMain
        // 
        // * byte reflID             <-> ID des genutzten Reflektors
        // 
        // * byte layer              <-> Schichtdarstellung
        // * byte axis               <-> Seit bzgl der Fahrbahnmitte (Achsenmitte)
        // *************************************************************************************/

		public T3MeasProc(UnitSystem myUnitSystem, short posMain, short posSub, string highway, byte reflID, byte layer, byte axis, float[] gps, bool automatic)
		{
			// init has to run before anything else because it builds the lookup tables. It must
			// run only once per instance, since Hashtable.Add throws on a key that already exists.
			init();

			this.myUnitSystem = myUnitSystem;
			this.posMain = posMain;
			this.posSub = posSub;
			this.highway = highway;
            this.reflID = reflID;
            this.layer = layer;
			this.axis = axis;
			this.gps = gps;
			this.automatic = automatic;
        }

        /// <summary>
        /// Takes reflector, layer and side as text and converts each one to its byte through the
        /// tables built by init.
        /// </summary>
        public T3MeasProc(UnitSystem myUnitSystem, short posMain, short posSub, string highway, string refl, string layerStr, string axisStr, float[] gps, bool automatic)
        {
			init();
			// Hyphens become spaces only in the reflector name before the search. Layer text keeps
			// its hyphens because the layerToByte keys, such as "Deck-Binder", contain them.
			refl = refl.Replace('-', ' ');
			this.myUnitSystem = myUnitSystem;
			this.posMain = posMain;
			this.posSub = posSub;
			this.highway = highway;
			// The loop has no break, so if a name appears more than once the last index wins. If
			// nothing matches, reflID keeps its default of 0.
			for(int i = 0; i < reflector.GetLength(0); i++)
			{
				if(reflector[i].Equals(refl))
				{
	                this.reflID = (byte)(i);
				}
			}
            // If the key is not in the table, the indexer returns null and Convert.ToByte gives 0,
            // the "-" value, without throwing.
            this.layer = System.Convert.ToByte(this.layerToByte[layerStr]);
			this.axis = System.Convert.ToByte(this.axisToByte[axisStr]);
			this.gps = gps;
            this.automatic = automatic;
        }

        // with byte inputs for unit system, side and layer
        public T3MeasProc(byte unit, short posMain, short posSub, string highway, byte reflID, byte layer, byte axis, float[] gps, bool automatic)
        {
			init();

			// The unit byte follows the mapping in getUnitSystemFromUnit, where 0..3 select mm,
			// cm, feet or mile and any other value falls back to mm.
			myUnitSystem = getUnitSystemFromUnit(unit);

			this.posMain = posMain;
			this.posSub = posSub;
			this.highway = highway;
			this.reflID = reflID;
            this.layer = layer;
			this.axis = axis;
			this.gps = gps;
			this.automatic = automatic;
        }

        public T3MeasProc(byte unit, short posMain, short posSub, string highway, string refl, string layerStr, string axisStr, float[] gps, bool automatic)
        {
			init();
			refl = refl.Replace('-', ' ');

			myUnitSystem = getUnitSystemFromUnit(unit);

			this.posMain = posMain;
			this.posSub = posSub;
			this.highway = highway;
			for(int i = 0; i < reflector.GetLength(0); i++)
			{
				if(reflector[i].Equals(refl))
				{
					this.reflID  = (byte)(i);
				}
			}
            this.layer = System.Convert.ToByte(this.layerToByte[layerStr]);
			this.axis = System.Convert.ToByte(this.axisToByte[axisStr]);
			this.gps = gps;
            this.automatic = automatic;
        }

        /// <summary>
        /// Copies field by field through the getters. The gps array and the UnitSystem object are
        /// passed on as the same references, so a later change to either one is seen by both
        /// instances.
        /// </summary>
        public T3MeasProc(T3MeasProc measProc)
        {
			init();

			this.myUnitSystem = measProc.getUnitSystem();
            this.posMain = measProc.getPosMain();
            this.posSub = measProc.getPosSub();
			this.highway = measProc.getHighway();
			this.reflID = measProc.getReflID();
            this.layer = measProc.getLayerByte();
            this.axis = measProc.getAxisByte();
            this.gps = measProc.getGPS();
            this.automatic = measProc.isAutomatic();
        }

        private void init()
        {
            layDE = TypeDef.layerDE;
            layEN = TypeDef.layerEN;
            layLT = TypeDef.layerLT;
            layNL = TypeDef.layerNL;

            // Side keys: short and full forms in each supported language. "-" maps to 0 and means
            // no side given.
            axisToByte.Add("-", 0);
            axisToByte.Add("L", 1);
            axisToByte.Add("Links", 1);
            axisToByte.Add("M", 2);
            axisToByte.Add("Mitte", 2);
            axisToByte.Add("R", 3);
            axisToByte.Add("Rechts", 3);
            axisToByte.Add("Left", 1);
            axisToByte.Add("C", 2);
            axisToByte.Add("Center", 2);
            axisToByte.Add("Right", 3);
            axisToByte.Add("K", 1);
            axisToByte.Add("Kairė", 1);
            axisToByte.Add("Centras", 2);
            axisToByte.Add("D", 3);
            axisToByte.Add("Dešinė", 3);
            axisToByte.Add("Midden", 2);

            // Layer bytes 1..7 stand for the single layers and their combinations, using the
            // German names in this first group; later groups add other-language aliases for the
            // same numbers.
            layerToByte.Add("-", 0);		
            layerToByte.Add("D", 1);
            layerToByte.Add("Deck", 1);
            layerToByte.Add("DB", 2);
            layerToByte.Add("Deck-Binder", 2);
            layerToByte.Add("B", 3);
            layerToByte.Add("Binder", 3);
            layerToByte.Add("BT", 4);
            layerToByte.Add("Binder-Trag", 4);
            layerToByte.Add("T", 5);
            layerToByte.Add("Trag", 5);
            layerToByte.Add("DT", 6);
            layerToByte.Add("Deck-Trag", 6);
            layerToByte.Add("DBT", 7);
            layerToByte.Add("Deck-Binder-Trag", 7);
            layerToByte.Add("S", 1);
            layerToByte.Add("Surface", 1);
            layerToByte.Add("SM", 2);
            layerToByte.Add("Surface-Medium", 2);
            layerToByte.Add("M", 3);
            layerToByte.Add("Medium", 3);
            layerToByte.Add("MB", 4);
            layerToByte.Add("Medium-Base", 4);
            layerToByte.Add("Ba", 5);
            layerToByte.Add("Base", 5);
            layerToByte.Add("SB", 6);
            layerToByte.Add("Surface-Base", 6);
            layerToByte.Add("SMB", 7);
            layerToByte.Add("Surface-Medium-Base", 7);
            // In this group "VA" is byte 2 and "AP" is byte 4, following the same numbering as the
            // groups above.
            layerToByte.Add("V", 1);
            layerToByte.Add("Viršutinis", 1);
            layerToByte.Add("VA", 2);
            layerToByte.Add("Viršutinis-Apatinis", 2);
            layerToByte.Add("A", 3);
            layerToByte.Add("Apatinis", 3);
            layerToByte.Add("AP", 4);
            layerToByte.Add("Apatinis-Pagrindas", 4);
            layerToByte.Add("P", 5);
            layerToByte.Add("Pagrindas", 5);
            layerToByte.Add("VP", 6);
            layerToByte.Add("Viršutinis-Pagrindas", 6);
            layerToByte.Add("VAP", 7);
            layerToByte.Add("Viršutinis-Apatinis-Pagrindas", 7);
            // This last group defines no key of its own for byte 3. The "M" and "Medium" keys
            // added earlier cover that value.
            layerToByte.Add("Top", 1);
            layerToByte.Add("Toplaag", 1);
            layerToByte.Add("TM", 2);
            layerToByte.Add("Toplaag-Medium", 2);
            layerToByte.Add("MO", 4);
            layerToByte.Add("Medium-Onderlaag", 4);
            layerToByte.Add("O", 5);
            layerToByte.Add("Onderlaag", 5);
            layerToByte.Add("TO", 6);
            layerToByte.Add("Toplaag-Onderlaag", 6);
            layerToByte.Add("TMO", 7);
            layerToByte.Add("Toplaag-Medium-Onderlaag", 7);

			reflector = TypeDef.reflectorT3;
        }

        // SET UNIT SYSTEM
        public void setUnitSystem(UnitSystem myUnitSystem)
        {
            this.myUnitSystem = myUnitSystem;
        }

        // with byte as unit input
        public void setUnitSystem(byte unit)
        {
			myUnitSystem = this.getUnitSystemFromUnit(unit);
        }

        /// <summary>
        /// Starts with mm as the default, so any unit byte above 3 silently gives the mm system
        /// instead of failing.
        /// </summary>
        public UnitSystem getUnitSystemFromUnit(byte unit)
        {
            UnitSystem inUnitSystem = new UnitSystem(UnitSys.InternationalMM);

            if (unit == 0) 
			{
				inUnitSystem = new UnitSystem(UnitSys.InternationalMM);
			}
			else if(unit == 1)
			{
				inUnitSystem = new UnitSystem(UnitSys.InternationalCM);
			}
			else if(unit == 2)
			{
				inUnitSystem = new UnitSystem(UnitSys.ImperialFeet);
			}
			else if(unit == 3)
			{
				inUnitSystem = new UnitSystem(UnitSys.ImperialMile);
			}

			return inUnitSystem;
        }

        // GET UNIT SYSTEM
        public UnitSystem getUnitSystem()
        {
            return myUnitSystem;
        }
                     
        // return byte of unit system
        public byte getUnit()
        {
            byte unit = 0;

            if (this.myUnitSystem.indicator == UnitSys.InternationalMM)
            {
                unit = 0;
            }
            else if (this.myUnitSystem.indicator == UnitSys.InternationalCM)
            {
                unit = 1;
            }
            else if (this.myUnitSystem.indicator == UnitSys.ImperialFeet)
            {
                unit = 2;
            }
            else if (this.myUnitSystem.indicator == UnitSys.ImperialMile)
            {
                unit = 3;
            }

            return unit;
        }

        // SET POSITION DER UNTERBROCHENEN MARKIERUNGSLINIE
        public void setPosMain(short posMain)
        {
            this.posMain = posMain;
        }

        // GET POSITION DER UNTERBROCHENEN MARKIERUNGSLINIE
        public short getPosMain()
        {
            return this.posMain;
        }

        // SET POSITION INNERHALB SEGMENT posMain
        public void setPosSub(short posSub)
        {
           this.posSub = posSub;
        }

        // GET POSITION INNERHALB SEGMENT posMain
        public short getPosSub()
        {
            return this.posSub;
        }

        /// <summary>
        /// Builds a new array on every call, so a caller such as getLocationWithoutBuilding can
        /// change the result without touching posMain or posSub.
        /// </summary>
        public short[] getPos()
        {
            short[] pos = new short[2];
            pos[0] = this.posMain;
            pos[1] = this.posSub;

            return pos;
        }

        /// <summary>
        /// Joins the road name, the position and the localized side text, so the result depends on
        /// the static currLanguage.
        /// </summary>
        public string getLocationID()
        {
            string ID = "";
            ID = this.highway + ", " + this.posMain + "km " + this.posSub + "m " + this.getAxis() ;
            return ID;
        }

        // Position "posMain.posSub" as integer in [m]
        public int getLocationToCompare()
        {
            int locInt = 0;

            locInt = this.posMain * 1000 + this.posSub;

            return locInt;
        }

        /// <summary>
        /// Every branch builds the same string, so the unit-specific part of the output comes only
        /// from getLocationWithoutBuilding.
        /// </summary>
        public string getLocation()
        {
            string loc = "";
            if (this.myUnitSystem.indicator == UnitSys.InternationalMM)
            {
                loc = this.highway + ", " + this.getLocationWithoutBuilding();
            }
            else if (this.myUnitSystem.indicator == UnitSys.InternationalCM)
            {
                loc = this.highway + ", " + this.getLocationWithoutBuilding();
            }
            else if (this.myUnitSystem.indicator == UnitSys.ImperialFeet)
            {
                loc = this.highway + ", " + this.getLocationWithoutBuilding();
            }
            else if (this.myUnitSystem.indicator == UnitSys.ImperialMile)
            {
                loc = this.highway + ", " + this.getLocationWithoutBuilding();
            }
            else
            {
                loc = this.highway + ", " + this.getLocationWithoutBuilding();
            }

            return loc;
        }

        /// <summary>
        /// Formats the position by unit system. For mm and cm it gives "12km 345m"; for feet it
        /// gives "12+34.5"; for mile it gives "12+345"; for any other indicator it gives "12.345".
        /// </summary>
        public string getLocationWithoutBuilding()
        {
            short[] pos = new short[2];
            pos = this.getPos();

            String loc = "";
            if (this.myUnitSystem.indicator == UnitSys.InternationalMM)
            {
                loc = pos[0] + "km " + pos[1] + "m";
            }
            else if (this.myUnitSystem.indicator == UnitSys.InternationalCM)
            {
                loc = pos[0] + "km " + pos[1] + "m";
            }
            else if (this.myUnitSystem.indicator == UnitSys.ImperialFeet)
            {
                string location = "";
                // When either part is negative, a single leading "-" is written and both parts are
                // made positive. Only the local copy from getPos changes, so posMain and posSub
                // are not affected.
                if ((pos[0] < 0) || (pos[1] < 0))
                {
                    location = "-";
                    pos[0] = (short)System.Math.Abs(pos[0]);
                    pos[1] = (short)System.Math.Abs(pos[1]);
                }
                // Splits posSub into its tens and its last digit. For example posMain -3 and
                // posSub 25 give "-3+2.5", and posMain 12 and posSub 345 give "12+34.5".
                loc = location + pos[0] + "+" + (pos[1] / 10) + "." + (pos[1] % 10);
            }
            else if (this.myUnitSystem.indicator == UnitSys.ImperialMile)
            {
                loc = pos[0] + "+" + pos[1];
            }
            else
            {
                loc = pos[0] + "." + pos[1];
            }

            return loc;
        }

        // set highway
        public void setHighway(string highway)
        {
            this.highway = highway;
        }

        // get highway
        public string getHighway()
        {
            return this.highway;
        }

        // SET REFLEKTOR ID
        public void setReflID(byte reflID)
        {
            this.reflID = reflID;
        }

        // SET REFLECTOR
        public void SetReflector(string Refl)
        {
          for(int i = 0; i < TypeDef.reflectorT3.GetLength(0); i ++)
            {
              if (TypeDef.reflectorT3[i] == Refl)
                {
                  this.reflID = System.Convert.ToByte(i);
                  return;
                }
            }
            
        }
        
        /// <summary>
        /// Indexes the reflector array with reflID directly, so an ID beyond the array length
        /// throws IndexOutOfRangeException.
        /// </summary>
        public string getReflector()
        {
             return this.reflector[this.reflID];
        }

        // GET REFLEKTOR ID
        public byte getReflID()
        {
            return this.reflID;
        }
  
        // SET LAYER
        public void setLayer(byte layer)
        {
            this.layer = layer;
        }

        // SET LAYER as string
        public void setLayer(string inLayer)
        {
            this.layer = System.Convert.ToByte(this.layerToByte[inLayer]);
        }

        // INFO INPUT IS BASE LAYER
        public bool isBaseLayer()
        {
            if (this.layer >= 4) return true;
            return false;
        }

        // GET LAYER
        public string getLayer()
        {
            if (currLanguage == (int)Language.German)
            {
                return this.layDE[this.layer];
            }
            else if (currLanguage == (int)Language.English)
            {
                return this.layEN[this.layer];
            }
			else if (currLanguage == (int)Language.Lithuanian)
			{
				return this.layLT[this.layer];
			}
			else if (currLanguage == (int)Language.Dutch)
			{
				return this.layNL[this.layer];
			}
			else return "";
        }

        //GET LAYER - SHORT FORM
        public string getLayerShort()
        {
            if (currLanguage == (int)Language.German)
            {
                return TypeDef.layerShortDE[this.layer];
            }
            else if (currLanguage == (int)Language.English)
            {
                return TypeDef.layerShortEN[this.layer];
            }
			else if (currLanguage == (int)Language.Lithuanian)
			{
				return TypeDef.layerShortLT[this.layer];
			}
			else if (currLanguage == (int)Language.Dutch)
			{
				return TypeDef.layerShortNL[this.layer];
			}
			else return "";
        }

        // GET LAYER AS BYTE
        public byte getLayerByte()
        {
            return this.layer;
        }

        // SET AXIS
        public void setAxis(byte axis)
        {
            this.axis = axis;
        }

        // SET AXIS as string
        public void setAxis(string inAxis)
        {
            this.axis = System.Convert.ToByte(axisToByte[inAxis]);
        }


        // GET AXIS
        public string getAxis()
        {
            if (currLanguage == (int)Language.German)
            {
                return TypeDef.axisDE[this.axis];
            }
            else if (currLanguage == (int)Language.English)
            {
                return TypeDef.axisEN[this.axis];
            }
			else if (currLanguage == (int)Language.Lithuanian)
			{
				return TypeDef.axisLT[this.axis];
			}
			else if (currLanguage == (int)Language.Dutch)
			{
				return TypeDef.axisNL[this.axis];
			}
			else return "";
        }

        // GET AXIS - SHORT FORM
        public string getAxisShort()
        {
            if (currLanguage == (int)Language.German)
            {
                return TypeDef.axisShortDE[this.axis];
            }
            else if (currLanguage == (int)Language.English)
            {
                return TypeDef.axisShortEN[this.axis];
            }
			else if (currLanguage == (int)Language.Lithuanian)
			{
				return TypeDef.axisShortLT[this.axis];
			}
			else if (currLanguage == (int)Language.Dutch)
			{
				return TypeDef.axisShortNL[this.axis];
			}
			else return "";
        }

        // GET AXIS AS BYTE
        public byte getAxisByte()
        {
            return this.axis;
        }

        // SET XYZ Coordinates
        public void setGPS(float[] gps)
        {
            this.gps = gps;
        }

        // GET XYZ Coordinates
        public float[] getGPS()
        {
            return this.gps;
        }

        /// <summary>
        /// Numbers are formatted with the current culture and then any comma is replaced by a dot,
        /// so a decimal-comma culture still gives "48.5 , 11.25". Null coordinates and a pair that
        /// prints as "0 , 0" both give "-".
        /// </summary>
        public string getGPSAsString()
        {
            string s = "-";
            if (this.gps != null)
            {
                s = this.gps[0].ToString().Replace(',', '.') + " , " + this.gps[1].ToString().Replace(',', '.');
                if (s.Equals("0 , 0")) return "-";
                else return this.gps[0].ToString().Replace(',', '.') + " , " + this.gps[1].ToString().Replace(',', '.');
            }
            else return s;
        }

		/// <summary>
		/// Only switches the flag off; no method sets it back to true after construction.
		/// </summary>
		public void disableAutomatic()
		{
			this.automatic = false;
		}

        public bool isAutomatic()
        {
            return this.automatic;
        }
        
        //
        // getMeasProc returns current MeasProc
        //
        public T3MeasProc getMeasProc()
        {
            return this;
        }

        //
        // clone (save copy) of measproc for enterdata dialog
        //
        public T3MeasProc cloneMP()
        {

            return new T3MeasProc(this.getUnit(), this.getPosMain(),
                                  this.getPosSub(), this.getHighway(),
                                  this.getReflID(), this.getLayerByte(),
                                  this.getAxisByte(), this.getGPS(), isAutomatic());
        }


        // OUTPUT OF ALL CURRENT PARAMETERS
        public override string ToString()
        {
            float cFactorIm = 0;
            string unitMeasure = "";
            string decOutF = "";
            int nuDigits = 0;
            // getUnitParams fills the references for the inch dimension. Only unitMeasure is used
            // here; the factor, format and digit count it returns are ignored.
            this.myUnitSystem.getUnitParams(UnitDim.Inch, ref unitMeasure, ref cFactorIm, ref decOutF, ref nuDigits);

            string result = "Einheit: " + unitMeasure + "\r\n";
            result = result + "Position: "
                + this.posMain + "km, "
                + this.posSub + "m" + "\r\n";
            result = result + "Ort: " + this.highway + "\r\n";
            result = result + "Reflektor-ID: " + this.reflID + "\r\n";
            // Layer and side are printed as raw bytes here, not as localized text.
            result = result + "Schicht: " + this.layer + "\r\n";
            result = result + "Lage zur Achse: " + this.axis
                + "\r\n";

            return result;
        }
    }
    
    [Serializable]
    public class T3DataSet: T3MeasProc
    {
		/// <summary>
		/// Both counters are static, so they are shared across all data sets in the process and are
		/// not written when an instance is serialized. nextID numbers ordinary data sets and
		/// rawNextID numbers raw ones.
		/// </summary>
		private static int nextID = 1;
		private static int rawNextID = 1;

        private int id;
        private DateTime measTime;

        /// <summary>
        /// Uncorrected depth in tenths of a millimetre. The offset is subtracted only when depth is
        /// read.
        /// </summary>
        private ushort depth;
        private ushort multMeas;
        private byte errorCode;
        
        /// <summary>
        /// Offset in whole millimetres, 0 unless setOffset is called. Readers multiply it by 10 to
        /// subtract it from the 0.1 mm depth.
        /// </summary>
        private ushort offset = 0;

        public T3DataSet(T3MeasProc measProc, DateTime measTime, ushort depth, ushort multMeas, byte errorCode, bool isRawDS)
            : base(measProc)
        {
            this.measTime = measTime;
            this.depth = depth;
            this.multMeas = multMeas;
            this.errorCode = errorCode;
            checkDateTime();
            // Each new set takes the current value of the chosen counter and then increments it.
            // For example, with rawNextID at 5 a raw set gets ID 5 and the counter becomes 6.
            if (isRawDS) this.id = rawNextID++;
            else this.id = nextID++;
        }

        /// <summary>
        /// getMeasProc returns the source object itself, so the base copy constructor reads its
        /// fields directly.
        /// </summary>
        public T3DataSet(T3DataSet dataSet)
            : base(dataSet.getMeasProc())
        {
            // The copy always draws from the raw counter, whatever counter the source set used.
            this.id = rawNextID++;
            this.measTime = dataSet.getMeasTime();
            // The copy stores the depth with the offset already taken off, while its own offset
            // starts at 0. For example depth 523 with offset 2 becomes a stored depth of 503, so
            // both objects report 503.
            this.depth = dataSet.getRAWDepth();
            this.multMeas = dataSet.getMultMeas();
            this.errorCode = dataSet.getErrorCode();
            checkDateTime();
        }

        // set ID
        public void setID(int id)
        {
            this.id = id;
        }

        // get ID
        public int getID()
        {
            return this.id;
        }

        /// <summary>
        /// An instance method that writes the static counter, so it changes the next ID for every
        /// ordinary data set created afterwards.
        /// </summary>
        public void setNextID(int next)
        {
            T3DataSet.nextID = next;
        }

        // SET MEAS DATE
        public void setMeasTime(DateTime measTime)
        {
            this.measTime = measTime;
        }

        // INPUT: System timestamp
        public void setDate(String date)
        {
            // Expects "dd.MM.yyyy" or "dd.MM.yy" and keeps the time of day. Input that is too
            // short or not numeric throws.
            string[] dayMonthYear = date.Split('.');

            this.measTime = new DateTime(System.Convert.ToInt16(dayMonthYear[2]),
                                         System.Convert.ToInt16(dayMonthYear[1]),
                                         System.Convert.ToInt16(dayMonthYear[0]),
                                         this.measTime.Hour,
                                         this.measTime.Minute,
                                         this.measTime.Second);
            // A two-digit year such as "07" first becomes year 7, and this call moves it to 2007.
            checkDateTime();
        }

        // INPUT: System timestamp
        public void setClock(String clockTime)
        {
            // Expects "HH:mm:ss". A string with fewer than three parts throws
            // IndexOutOfRangeException, and values out of range make the DateTime constructor
            // throw. The date part is kept, so no year correction is needed here.
            string[] hourMinuteSecond = clockTime.Split(':');

            this.measTime = new DateTime(this.measTime.Year,
                                         this.measTime.Month,
                                         this.measTime.Day,
                                         System.Convert.ToInt16(hourMinuteSecond[0]),
                                         System.Convert.ToInt16(hourMinuteSecond[1]),
                                         System.Convert.ToInt16(hourMinuteSecond[2]));
        }

        // GET MEAS DATE
        public DateTime getMeasTime()
        {
            return this.measTime;
        }

        /// <summary>
        /// Years 1 to 99 are taken as short forms and moved forward by 2000, so 7 becomes 2007 and
        /// 99 becomes 2099. Years of 100 and above are left as they are.
        /// </summary>
        private void checkDateTime()
        {
            if (this.measTime.Year < 100)
            {
                this.measTime = this.measTime.AddYears(2000);
            }
        }

        // GET MEASDATE AS STRING DAY.MONTH.YEAR
        public String getDate()
        {
            return this.measTime.ToString("dd.MM.yyyy");
        }

        // GET CLOCK TIME
        public String getClockTime()
        {
            return this.measTime.ToString("HH:mm:ss");
        }

        // SET NON CORRECTED DEPTH
        public void setDepth(ushort depth)
        {
            this.depth = depth;
        }

        public ushort getRAWDepth()       // in units of 0.1mm
        {
            // The subtraction runs in int after promotion, so a result below zero is clamped
            // before the cast back to ushort. For example depth 523 with offset 60 gives 523 - 600
            // = -77, which becomes 0.
            return (ushort)(System.Math.Max(this.depth - (this.offset * 10), 0));
        }

        // Return DEPTH IN UNIT SYSTEM
        public double getDepth()
        {
            double depth = 0;
            double unitEval = 0.0;
			int nuDigits = 1;

			// Same clamped value as getRAWDepth, taken as a double before it is scaled to the unit
			// system.
			double correctedDepth = System.Math.Max(this.depth - (this.offset * 10), 0);
			if(this.myUnitSystem.indicator == UnitSys.InternationalMM)
            {
                unitEval = 0.1;
                depth = correctedDepth * unitEval;
                nuDigits = 0;
            }
            else if (this.myUnitSystem.indicator == UnitSys.InternationalCM)
            {
                unitEval = 0.01;
                depth = correctedDepth * unitEval;
                nuDigits = 1;
            }
            else if (this.myUnitSystem.indicator == UnitSys.ImperialFeet)
            {
                // The depth is in tenths of a millimetre and an inch is 254 tenths, so dividing by
                // 254 gives inches. For example 523 / 254 is about 2.0591 in.
                unitEval = (1 / 254.0);
                depth = correctedDepth * unitEval;
                depth = (depth + 0.025);
                // Adding 0.025 and removing the remainder modulo 0.05 rounds to the nearest 0.05
                // inch. For example 2.0591 + 0.025 = 2.0841, minus 0.0341 gives 2.05. The final
                // Round to two digits removes small floating-point leftovers.
                depth = depth - (depth % 0.05);
                nuDigits = 2;
            }
            else if (this.myUnitSystem.indicator == UnitSys.ImperialMile)
            {
                unitEval = (1 / 254.0);
                depth = correctedDepth * unitEval;
                depth = (depth + 0.025);
                depth = depth - (depth % 0.05);
                nuDigits = 2;
            }

            // Decimals follow the unit: mm rounds 52.3 to 52, cm rounds 5.23 to 5.2, and imperial
            // keeps two. An unknown indicator never sets depth, so it returns 0.
            return System.Math.Round(depth, nuDigits, MidpointRounding.AwayFromZero);
        }

        // Return DEPTH IN UNIT SYSTEM
        public string getDepthAsString()
        {
            int nuDigits = 1;
			if (this.myUnitSystem.indicator == UnitSys.InternationalMM) nuDigits = 0;
			else if (this.myUnitSystem.indicator == UnitSys.InternationalCM) nuDigits = 1;
			else if (this.myUnitSystem.indicator == UnitSys.ImperialFeet) nuDigits = 2;
			else if (this.myUnitSystem.indicator == UnitSys.ImperialMile) nuDigits = 2;

            double depth = this.getDepth();
            // The fixed-point format uses the current culture's decimal separator, so a value may
            // come out as "5,2 cm". getToolTip replaces that comma with a dot.
            return String.Format("{0:f"+nuDigits+"}", depth) + " " + this.getUnitString();


        }

        /// <summary>
        /// Both imperial systems report depth in inches, and an indicator that matches none of the
        /// four gives "mm".
        /// </summary>
        public string getUnitString()
        {
			if (this.myUnitSystem.indicator == UnitSys.InternationalMM) return "mm";
			else if (this.myUnitSystem.indicator == UnitSys.InternationalCM) return "cm";
			else if (this.myUnitSystem.indicator == UnitSys.ImperialFeet) return "in";
			else if (this.myUnitSystem.indicator == UnitSys.ImperialMile) return "in";

			return "mm";
        }

        // Return DEPTH IN MM
        public double getDepthInMM()
        {
            double factor = 0.1;      // everything in 0.1mm
            // Does not depend on the unit system. For example depth 523 with offset 2 gives 52.3 -
            // 2 = 50.3 mm, and a negative difference is clamped to 0.
            return System.Math.Round(System.Math.Max((this.depth * factor) - this.offset, 0), 1, MidpointRounding.AwayFromZero);                 
        }

        // SET MULT MEAS
        public void setMultMeas(ushort multMeas)
        {
            this.multMeas = multMeas;
        }

        // GET MULT MEAS
        public ushort getMultMeas()
        {
            return this.multMeas;
        }

        // SET ERROR CODE
        public void setErrorCode(byte errorCode)
        {
            this.errorCode = errorCode;
        }

        // GET ERROR CODE
        public byte getErrorCode()
        {
            return this.errorCode;
        }

        // 
        // getMeasProc returns measproc
        //
        public T3MeasProc getMeasProc()
        {
            // The base method returns this, so the result is the same data set object typed as
            // T3MeasProc, not a separate copy.
            return base.getMeasProc();
        }
        
        //
        // getDataSet returns current dataset
        //
        public T3DataSet getDataSet()
        {
            return this;
        }

        public void setOffset(ushort offset)
        {
            this.offset = offset;
        }

        public ushort getOffset()
        {
            return this.offset;
        }

        // OUTPUT OF ALL CURRENT PARAMETERS
        public string getToolTip(int lang)
        {
			string dateL = "Date: ";
            string timeL = "Clocktime: ";
            string locL = "Building: ";
            string depthL = "Depth: ";
            string reflL = "Reflector: ";
            string layL = "Layer: ";
            string axL = "Position: ";

			if (lang == (int)Language.English)
			{
				dateL = "Date: ";
				timeL = "Clocktime: ";
				locL = "Building: ";
				depthL = "Depth: ";
				reflL = "Reflector: ";
				layL = "Layer: ";
				axL = "Position: ";
			}
			else if (lang == (int)Language.German)
			{
				dateL = "Datum: ";
				timeL = "Uhrzeit: ";
				locL = "Bauwerk: ";
				depthL = "Tiefe: ";
				reflL = "Reflektor: ";
				layL = "Schicht: ";
				axL = "Lage zur Achse: ";
			}
			else if (lang == (int)Language.Lithuanian)
			{
				dateL = "Data: ";
				timeL = "dienos laikas: ";
				locL = "Statinys: ";
				depthL = "Gylis: ";
				reflL = "Reflektorius: ";
				layL = "Sluoksnis: ";
				axL = "Pozicija: ";
			}
			else if (lang == (int)Language.Dutch)
			{
				dateL = "Datum: ";
				timeL = "Tijdstip: ";
				locL = "Werf: ";
				depthL = "Diepte: ";
				reflL = "Reflector: ";
				layL = "Laags: ";
				axL = "Positie Rijweg Centerlijn: ";
			}

			String strOut = dateL + this.getDate() + "\r\n";
			strOut = strOut + timeL + this.getClockTime() + "\r\n";
			strOut = strOut + locL + this.getLocation() + "\r\n";
			// Any comma in the unit-formatted depth is replaced by a dot, so "5,2 cm" is shown as
			// "5.2 cm".
			strOut = strOut + depthL + (String.Format("{0:f1}", this.getDepthAsString())).Replace(',', '.') + "\r\n";
			strOut = strOut + reflL + this.getReflector() + "\r\n";
			strOut = strOut + layL + this.getLayer() + "\r\n";
			strOut = strOut + axL + this.getAxis() + "\r\n";
                   
            return strOut;
        }

        // OUTPUT OF ALL CURRENT PARAMETERS
        public override string ToString()
        {
            string result = "DataSet ID: " + this.id + "\r\n";
            result = result + "Datum: " + this.getDate() + "\r\n";
            result = result + "Uhrzeit: " + this.getClockTime() + "\r\n";
            result = result + "Einheit: " + this.getUnit() + "\r\n";
            result = result + "Abschnitt: " + this.getPosMain() + " km , " + this.getPosSub() + " m" + "\r\n";
            result = result + "Autobahn: " + this.getHighway() + "\r\n";
            // Prints the stored raw depth with no offset subtracted and no unit conversion, unlike
            // getDepth and getRAWDepth.
            result = result + "Tiefe (in 0.1 mm): " + this.depth + "\r\n";
            result = result + "Reflektor-ID: " + this.getReflID() + "\r\n";
            result = result + "Schicht: " + this.getLayer() + "\r\n";
            result = result + "Lage zur Achse: " + this.getAxis() + "\r\n";
            result = result + "Mehrfachmessung: " + this.multMeas + "\r\n";
            result = result + "Fehlercode: " + this.errorCode + "\r\n";

            return result;
        }


    }
}

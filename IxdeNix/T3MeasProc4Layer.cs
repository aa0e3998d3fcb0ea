using System;
using System.Collections;
using PELMEVO;
using System.Windows.Forms;

namespace IxdeNix
{
	/// <summary>
	/// One measurement's place and classification: highway, kilometre position, reflector, pavement
	/// layer, side of the road, GPS and unit system. Layer, axis and reflector are stored as bytes
	/// and index the language tables in TypeDef.
	/// </summary>
	[Serializable]
	public class T3MeasProc4Layer
	{
		/// <summary>
		/// Shared by all instances. 0=EN, 1=DE, 2=LT, 3=NL. Any other value makes the layer and
		/// axis getters return an empty string.
		/// </summary>
		public static int currLanguage = 1;
		private string[] layDE,layEN,layLT,layNL,reflector;
		public UnitSystem myUnitSystem;
		public short posMain;
		public short posSub;
		public string highway = "";
		public byte reflID;
		public byte layer;
		public byte axis;
        /// <summary>
        /// Getters read gps[0] and gps[1], so the array needs at least two entries once it is
        /// formatted.
        /// </summary>
        public float[] gps; // "longitude","latitude"
		public bool automatic;

		/// <summary>
		/// These are instance tables refilled by init(). The parameterless constructor never calls
		/// init(), so on such an object they stay empty, and the string setters then store 0.
		/// </summary>
		private Hashtable axisToByte = new Hashtable();
		private Hashtable layerToByte = new Hashtable();


		/// <summary>
		/// Leaves the string tables and lookup tables unset. A later getLayer, getAxis or
		/// getReflector call on this object indexes a null array.
		/// </summary>
		public T3MeasProc4Layer()
		{
		}

		// Konstruktoren

		/// <summary>
		/// Erzeugt ein T3MeasProc4Layer-Objekt. Die Lage zur Achse muss als Byte-Wert angegeben werden.
		/// Die Einheit als Strings UnitSystem angegeben werden.Die Lage zur Achse als Byte-Wert 
		/// </summary>
		/// <param name="unit">0-mm,1-cm,2-ft,3-in</param>
		/// <param name="posMain">Absolutkilometer</param>
		/// <param name="posSub">Entfernung vom Km-Stein zur Messung</param>
		/// <param name="highway">Bezeichnung der Autobahn</param>
		/// <param name="axis">0-autostraße,1-flur,2-berme</param>

		public T3MeasProc4Layer(UnitSystem myUnitSystem,short posMain,short posSub,string highway,byte reflID,byte layer,byte axis,float[] gps,bool automatic)
		{
			// Da C# keinen expliziten Konstruktor-Aufruf am Objektbeginn erlaubt wird init() hier verwendet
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
		/// Erzeugt ein T3MeasProc4Layer-Objekt. Die Lage zur Achse kann als String angegeben werden.
		/// Die Einheit muss als Byte-Wert (0-mm,1-cm,2-ft,3-in) angegeben werden.
		/// </summary>
		/// <param name="unit">0-mm,1-cm,2-ft,3-in</param>
		/// <param name="posMain">Absolutkilometer</param>
		/// <param name="posSub">Entfernung vom Km-Stein zur Messung</param>
		/// <param name="highway">Bezeichnung der Autobahn</param>
		/// <param name="axisStr">"-","L","Links","M","Mitte","R","Rechts"</param>

		public T3MeasProc4Layer(UnitSystem myUnitSystem,short posMain,short posSub,string highway,string refl,string layerStr,string axisStr,float[] gps,bool automatic)
		{
			// Da C# keinen expliziten Konstruktor-Aufruf am Objektbeginn erlaubt wird init() hier verwendet
			init();

			// The reflector names are compared with '-' already replaced by a space, so "A-B"
			// matches a table entry "A B".
			refl = refl.Replace('-',' ');

			this.myUnitSystem = myUnitSystem;
			this.posMain = posMain;
			this.posSub = posSub;
			this.highway = highway;

			// The loop does not stop at the first match, so the last equal entry wins. With no
			// match reflID stays 0.
			for (int i=0; i<reflector.GetLength(0); i++)
			{
				if (reflector[i].Equals(refl))
				{
					this.reflID = (byte) i;
				}
			}
			// An unknown key gives a null lookup, and Convert.ToByte(null) gives 0, the "-" entry.
			// An unknown layer is never rejected.
			this.layer = Convert.ToByte(layerToByte[layerStr]);
			this.axis = Convert.ToByte(axisToByte[axisStr]);
            this.gps = gps;
            this.automatic = automatic;
		}

		/// <summary>
		/// Erzeugt ein T3MeasProc4Layer-Objekt. Die Lage zur Achse muss als Byte-Wert angegeben werden.
		/// Die Einheit muss als Byte-Wert (0-mm,1-cm,2-ft,3-in) angegeben werden.
		/// </summary>
		/// <param name="unit">0-mm,1-cm,2-ft,3-in</param>
		/// <param name="posMain">Absolutkilometer</param>
		/// <param name="posSub">Entfernung vom Km-Stein zur Messung</param>
		/// <param name="highway">Bezeichnung der Autobahn</param>
		/// <param name="axis">0-autostraße,1-flur,2-berme</param>

		public T3MeasProc4Layer(byte unit,short posMain,short posSub,string highway,byte reflID,byte layer,byte axis,float[] gps,bool automatic)
		{
			// Da C# keinen expliziten Konstruktor-Aufruf am Objektbeginn erlaubt wird init() hier verwendet
			init();

			this.myUnitSystem = getUnitSystemFromUnit(unit);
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
		/// Erzeugt ein T3MeasProc4Layer-Objekt. Die Lage zur Achse kann als String angegeben werden.
		/// Die Einheit muss als Byte-Wert (0-mm,1-cm,2-ft,3-in) angegeben werden.
		/// </summary>
		/// <param name="unit">0-mm,1-cm,2-ft,3-in</param>
		/// <param name="posMain">Absolutkilometer</param>
		/// <param name="posSub">Entfernung vom Km-Stein zur Messung</param>
		/// <param name="highway">Bezeichnung der Autobahn</param>
		/// <param name="axisStr">"-","L","Links","M","Mitte","R","Rechts"</param>

		public T3MeasProc4Layer(byte unit,short posMain,short posSub,string highway,string refl,string layerStr,string axisStr,float[] gps,bool automatic)
		{
			// Da C# keinen expliziten Konstruktor-Aufruf am Objektbeginn erlaubt wird init() hier verwendet
			init();

			// This does the same normalisation as the UnitSystem overload: '-' becomes a space
			// before the reflector is looked up.
			refl = refl.Replace('-',' ');

			this.myUnitSystem = getUnitSystemFromUnit(unit);
			this.posMain = posMain;
			this.posSub = posSub;
			this.highway = highway;

			// The last matching entry wins. With no match reflID keeps its default of 0.
			for (int i=0; i<reflector.GetLength(0); i++)
			{
				if (reflector[i].Equals(refl))
				{
					this.reflID = (byte) i;
				}
			}			
			// An unknown layer or axis string maps to 0 instead of raising an error.
			this.layer = Convert.ToByte(layerToByte[layerStr]);
			this.axis = Convert.ToByte(axisToByte[axisStr]);
            this.gps = gps;
            this.automatic = automatic;
		}

		// Copy Konstruktor
		/// <summary>
        /// Erzeugt eine Kopie des angegebenen T3MeasProc4Layer-Objektes
		/// </summary>
		/// <param name="measProc">T3MeasProc</param>
		public T3MeasProc4Layer(T3MeasProc4Layer measProc)
		{
			// init() must run first so the copy gets its own lookup tables and language arrays.
			// The gps array reference is shared with the source object.
			init();
			myUnitSystem = measProc.getUnitSystem();
			posMain = measProc.getPosMain();
			posSub = measProc.getPosSub();
			highway = measProc.getHighway();
			reflID = measProc.getReflID();
			layer = measProc.getLayerByte();
			axis = measProc.getAxisByte();
            gps = measProc.getGPS();
            automatic = measProc.isAutomatic();
		}

		/// <summary>
		/// Every constructor except the parameterless one calls this before assigning any field.
		/// Hashtable.Add throws on a duplicate key, so each key may appear only once across all
		/// languages.
		/// </summary>
		private void init()
		{
     
          layDE = TypeDef.layerDE4Layer;
          layEN = TypeDef.layerEN4Layer;
          layLT = TypeDef.layerLT4Layer;
          layNL = TypeDef.layerNL4Layer;
		  
      // Befuellung der Hashtables
      axisToByte.Add("-",0);
			// Axis codes are 0 for none, 1 for left, 2 for centre and 3 for right. The German,
			// English, Lithuanian and Dutch spellings all map to the same byte.
			axisToByte.Add("L",1);
			axisToByte.Add("Links",1);
			axisToByte.Add("M",2);
			axisToByte.Add("Mitte",2);
			axisToByte.Add("R",3);
			axisToByte.Add("Rechts",3);
			axisToByte.Add("Left",1);
			axisToByte.Add("C",2);
			axisToByte.Add("Center",2);
			axisToByte.Add("Right",3);
			// "K" and "D" are the Lithuanian short forms. "D" is used only here and in
			// layerToByte, where it means something else. The two tables are separate, so the keys
			// do not clash.
			axisToByte.Add("K",1);
			axisToByte.Add("Kairė",1);
			axisToByte.Add("Centras",2);
			axisToByte.Add("D",3);
			axisToByte.Add("Dešinė",3);
			axisToByte.Add("Midden",2);

			// Layer codes run from 0 to 12. Each code stands for one layer or one combination of
			// layers, and each language adds its own short and long form with the same codes.
			layerToByte.Add("-",0);
			layerToByte.Add("D",1);
			layerToByte.Add("Deck",1);
			layerToByte.Add("DB",2);
			layerToByte.Add("Deck-Binder",2);
			layerToByte.Add("B",3);
			layerToByte.Add("Binder",3);
			layerToByte.Add("BT1",4);
			layerToByte.Add("Binder-Trag1",4);
			layerToByte.Add("T1",5);
			layerToByte.Add("Trag1",5);
			layerToByte.Add("DT1",6);
			layerToByte.Add("Deck-Trag1",6);
			layerToByte.Add("DBT1",7);
			layerToByte.Add("Deck-Binder-Trag1",7);
			layerToByte.Add("BT1T2",8);
			layerToByte.Add("Binder-Trag1-Trag2",8);
			layerToByte.Add("T1T2",9);
			layerToByte.Add("Trag1-Trag2",9);
			layerToByte.Add("T2",10);
			layerToByte.Add("Trag2",10);
			layerToByte.Add("DT1T2",11);
			layerToByte.Add("Deck-Trag1-Trag2",11);
			layerToByte.Add("DBT1T2",12);
			layerToByte.Add("Deck-Binder-Trag1-Trag2",12);

			// Surface Course - Middle of Pavement - Base Course 1 - Base Course2
			layerToByte.Add("S",1);
			layerToByte.Add("Surface",1);
			layerToByte.Add("SM",2);
			layerToByte.Add("Surface-Medium",2);
			// "M" is already an axis key, but it is new in this table. The same holds for other
			// keys that repeat across the two tables.
			layerToByte.Add("M",3);
			layerToByte.Add("Medium",3);
			layerToByte.Add("MB1",4);
			layerToByte.Add("Medium-Base1",4);
			layerToByte.Add("Ba1",5);
			layerToByte.Add("Base1",5);
			layerToByte.Add("SB1",6);
			layerToByte.Add("Surface-Base1",6);
			layerToByte.Add("SMB1",7);
			layerToByte.Add("Surface-Medium-Base1",7);
			layerToByte.Add("MB1B2",8);
			layerToByte.Add("Medium-Base1-Base2",8);
			layerToByte.Add("B1B2",9);
			layerToByte.Add("Base1-Base2",9);
			layerToByte.Add("B2",10);
			layerToByte.Add("Base2",10);
			layerToByte.Add("SB1B2",11);
			layerToByte.Add("Surface-Base1-Base2",11);
			layerToByte.Add("SMB1B2",12);
			layerToByte.Add("Surface-Medium-Base1-Base2",12);


			layerToByte.Add("V",1);
			layerToByte.Add("Viršutinis",1);
			layerToByte.Add("VA",2);
			layerToByte.Add("Viršutinis-Apatinis",2);
			layerToByte.Add("A",3);
			layerToByte.Add("Apatinis",3);
			layerToByte.Add("AP1",4);
			layerToByte.Add("Apatinis-Pagrindas1",4);
			layerToByte.Add("P1",5);
			layerToByte.Add("Pagrindas1",5);
			layerToByte.Add("VP1",6);
			layerToByte.Add("Viršutinis-Pagrindas1",6);
			layerToByte.Add("VAP1",7);
			layerToByte.Add("Viršutinis-Apatinis-Pagrindas1",7);
			layerToByte.Add("AP1P2",8);
			layerToByte.Add("Apatinis-Pagrindas1-Pagrindas2",8);
			layerToByte.Add("P1P2",9);
			layerToByte.Add("Pagrindas1-Pagrindas2",9);
			layerToByte.Add("P2",10);
			layerToByte.Add("Pagrindas2",10);
			layerToByte.Add("VP1P2",11);
			layerToByte.Add("Viršutinis-Pagrindas1-Pagrindas2",11);
			layerToByte.Add("VAP1P2",12);
			layerToByte.Add("Viršutinis-Apatinis-Pagrindas1-Pagrindas2",12);

			// The Dutch entries have no code 3. The Dutch medium layer is reached through the
			// English keys "M" and "Medium", which are already present, and adding them again
			// would throw.
			layerToByte.Add("Top",1);
			layerToByte.Add("Toplaag",1);
			layerToByte.Add("TM",2);
			layerToByte.Add("Toplaag-Medium",2);

			layerToByte.Add("MO1",4);
			layerToByte.Add("Medium-Onderlaag1",4);
			layerToByte.Add("O1",5);
			layerToByte.Add("Onderlaag1",5);
			layerToByte.Add("TO1",6);
			layerToByte.Add("Toplaag-Onderlaag1",6);
			layerToByte.Add("TMO1",7);
			layerToByte.Add("Toplaag-Medium-Onderlaag1",7);
			layerToByte.Add("MO1O2",8);
			layerToByte.Add("Medium-Onderlaag1-Onderlaag2",8);
			layerToByte.Add("O1O2",9);
			layerToByte.Add("Onderlaag1-Onderlaag2",9);
			layerToByte.Add("O2",10);
			layerToByte.Add("Onderlaag2",10);
			layerToByte.Add("TO1O2",11);
			layerToByte.Add("Toplaag-Onderlaag1-Onderlaag2",11);
			layerToByte.Add("TMO1O2",12);
			layerToByte.Add("Toplaag-Medium-Onderlaag1-Onderlaag2",12);
      
			// This must stay set, because getReflector indexes it by reflID.
			reflector = TypeDef.reflectorT3;
		}

		/// <summary>
		/// Setzt die Einheit fuer die Messung. Erwartet den Wert des Types UnitSystem.
		/// </summary>
		/// <param name="myUnitSystem">Einheit der Messung</param>

		public void setUnitSystem(UnitSystem myUnitSystem)
		{
			this.myUnitSystem = myUnitSystem;
		}

		/// <summary>
		/// Setzt die Einheit fuer die Messung. Erwartet einen Wert des Types byte: 0-mm, 1-cm, 2-ft, 3-in
		/// </summary>
		/// <param name="unit">Einheit (0-mm, 1-cm, 2-ft, 3-in)</param>

		public void setUnitSystem(byte unit)
		{
			this.myUnitSystem = getUnitSystemFromUnit(unit);
		}

		/// <summary>
		/// Byte codes: 0=mm, 1=cm, 2=ImperialFeet, 3=ImperialMile. Any other value falls back to
		/// mm.
		/// </summary>
		public UnitSystem getUnitSystemFromUnit(byte unit)
		{
			UnitSystem us = new UnitSystem(UnitSys.InternationalMM); //default value

			if (unit == 0)
			{
				us = new UnitSystem(UnitSys.InternationalMM);
			}
			else if (unit == 1)
			{
				us = new UnitSystem(UnitSys.InternationalCM);
			}
			else if (unit == 2)
			{
				us = new UnitSystem(UnitSys.ImperialFeet);
			}
			else if (unit == 3)
			{
				us = new UnitSystem(UnitSys.ImperialMile);
			}

			return us;
		}

		/// <summary>
		/// Liefert ein nicht aenderbares Abbild der MessEinheit. Wobei hier nicht die kompletten Objekt-Parameter zurueckgegeben werden.
		/// </summary>
		/// <returns>UnitSystem Objekt (nur readonly)</returns>

		public UnitSystem getUnitSystem()
		{
			return this.myUnitSystem;
		}

		/// <summary>
		/// Liefert den Einheit-Wert der Messung in byte: 0-mm, 1-cm, 2-ft, 3-in
		/// </summary>
		/// <returns>Einheit der Messung als byte (0-mm, 1-cm, 2-ft, 3-in)</returns>

		public byte getUnit()
		{
			byte unit = 0;

			// Comparing with 0 assumes InternationalMM has the value 0. Indicators that are not
			// listed also give 0.
			if (myUnitSystem.indicator == 0)
			{
				unit = 0;
			}
			else if (myUnitSystem.indicator == UnitSys.InternationalCM)
			{
				unit = 1;
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialFeet)
			{
				unit = 2;
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialMile)
			{
				unit = 3;
			}
			
			return unit;
		}

		// Main-Setter & Getter
		public void setPosMain(short posMain)
		{
			this.posMain = posMain;
		}      

		/// <summary>
		/// Gibt Absolutkilometer als short-Wert zurueck.
		/// </summary>
		/// <returns>Absolutkilometer als short-Wert</returns>

		public short getPosMain()
		{
			return posMain;
		}
		
		// Sub-Setter & Getter
		
		public void setPosSub(short posSub)
		{
			this.posSub = posSub;
		}

		/// <summary>
		/// Gibt die Entfernung vom Km-Stein zur Messung in [m] als short-Wert zurueck.
		/// </summary>
		/// <returns>Entfernung vom Km-Stein zur Messung in [m] als short-Wert</returns>

		public short getPosSub()
		{
			return posSub;
		}

		/// <summary>
		/// Gibt ein Array dalvitix den Positionsdaten zurueck, das zwei Werte beinhaltet:
		/// short getPos()[0] - Absolutkilometer
		/// short getPos()[1] - Entfernung vom Km-Stein zur Messung in [m]
		/// </summary>
		/// <returns>Array dalvitix den Positionsdaten zurueck</returns>

		public short[] getPos()
		{
			short[] pos = new short[2];
			pos[0] = posMain;
			pos[1] = posSub;

			return pos;
		}

		/// <summary>
		/// Gibt die Messung als ein Lagebezeichnungs String zurueck
		/// </summary>
		/// <returns>Lagebezeichnung als String</returns>

		public string getLocationID()
		{
			return (highway+", "+posMain+"km "+posSub+"m "+getAxis());
		}
		

		/// <summary>
		/// This is a sort key that assumes posSub stays under 1000. For example, 12 km and 345 m
		/// give 12345.
		/// </summary>
		public int getLocationToCompare()
		{
			return posMain*1000+posSub;
		}
        

		/// <summary>
		/// Konvertiert das Datensatz-Positionswert in ein String-Format.
		/// </summary>
		/// <returns>Konvertierte Positionswerte als String</returns>

		public string getLocation()
		{
			string pos="";

			// Every branch builds the same string. The unit-dependent format comes only from
			// getLocationWithoutBuilding.
			if (myUnitSystem.indicator == 0 || myUnitSystem.indicator == UnitSys.InternationalCM)
			{
				pos = highway+", "+getLocationWithoutBuilding();
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialFeet)
			{
				pos = highway+", "+getLocationWithoutBuilding();
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialMile)
			{
				pos = highway+", "+getLocationWithoutBuilding();
			}
			else
			{
				pos = highway+", "+getLocationWithoutBuilding();
			}

			return pos;
		}

		public string getLocationWithoutBuilding()
		{
			string pos="";
			// getPos returns a new array, so the Math.Abs below does not change the stored
			// position.
			short[] startPos = new short[2];
			startPos = getPos();

			if (myUnitSystem.indicator == 0 || myUnitSystem.indicator == UnitSys.InternationalCM)
			{
				pos = startPos[0]+"km "+startPos[1]+"m";
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialFeet)
			{
				// bei negativen Zahlen: im Tachymeter muss das + als erstes kommen
				String minus="";
				// If either part is negative, the sign is written once in front and both parts are
				// made positive. Without this, "12+-3.4" would appear. posSub is shown in tenths,
				// so 12 and 345 become "12+34.5".
				if(startPos[0]<0||startPos[1]<0){
					minus="-";
					startPos[0]=(short) Math.Abs(startPos[0]);
					startPos[1]=(short) Math.Abs(startPos[1]);
				}
				pos = minus+startPos[0]+"+"+startPos[1]/10+"."+startPos[1]%10;
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialMile)
			{
				// The mile format shows posSub as it stands, for example 12 and 345 become
				// "12+345".
				pos = startPos[0]+"+"+startPos[1];
			}
			else
			{
				// Only an indicator outside the four known ones reaches this branch.
				pos = startPos[0]+"."+startPos[1];
			}
			return pos;
		}

		// Highway-Setter & Getter

		public void setHighway(string highway)
		{
			this.highway = highway;
		}

		/// <summary>
		/// Gibt die Bezeichnung der Autobahn zurueck.
		/// </summary>
		/// <returns>Bezeichnung der Autobahn als String</returns>

		public string getHighway()
		{
			return highway;
		}
		       

		// Reflector-Setter & Getter

		public void setReflID(byte reflID)
		{
			this.reflID = reflID;
		}

		public void setReflector(string refl)
		{
			// This reads TypeDef directly instead of the instance field, so it also works on an
			// object built without init(). With no match, reflID is left unchanged.
			for (int i=0; i<TypeDef.reflectorT3.GetLength(0); i++)
			{
				if (TypeDef.reflectorT3[i]==refl)
				{
					reflID = Convert.ToByte(i);
					return;
				}
			}
		}

		/// <summary>
		/// Gibt Reflektor-String fuer das Datum Objekt zurueck.
		/// </summary>
		/// <returns>Reflektor-String</returns>

		public string getReflector()
		{
			// reflID must be a valid index into reflector, or this throws.
			return (reflector[reflID]);
		}

		/// <summary>
		/// Gibt Reflektor-ID als Byte Wert zurueck.
		/// </summary>
		/// <returns>Reflektor-ID</returns>

		public byte getReflID()
		{
			return reflID;
		}

		// Layer-Setter & Getter

		public void setLayer(byte layer)
		{
			this.layer = layer;
		}

		public void setLayer(string inLayer)
		{
			this.layer = Convert.ToByte(layerToByte[inLayer]);
		}

		public string getLayer()
		{
			string thisLayer = "";

			if (currLanguage == (int)Language.German)
			{
				// layer indexes the language array directly, so a value outside 0 to 12 or past
				// the table length throws.
				thisLayer = layDE[layer];
			}
			else if (currLanguage == (int)Language.English)
			{
				thisLayer = layEN[layer];
			}
			else if (currLanguage == (int)Language.Lithuanian)
			{
				thisLayer = layLT[layer];
			}
			else if (currLanguage == (int)Language.Dutch)
			{
				thisLayer = layNL[layer];
			}
			return thisLayer;
		}

		/// <summary>
		/// Gibt die Information um die Schicht des Objektes als String zurueck.
		/// </summary>
		/// <returns>Schicht als String</returns>

		public string getLayerShort()
		{
			string thisLayer = "";

			if (currLanguage == (int)Language.German)
			{
				thisLayer = TypeDef.layerShortDE4Layer[layer];
			}
			else if (currLanguage == (int)Language.English)
			{
				thisLayer = TypeDef.layerShortEN4Layer[layer];
			}
			else if (currLanguage == (int)Language.Lithuanian)
			{
				thisLayer = TypeDef.layerShortLT4Layer[layer];
			}
			else if (currLanguage == (int)Language.Dutch)
			{
				thisLayer = TypeDef.layerShortNL4Layer[layer];
			}
			return thisLayer;
		}

		/// <summary>
		/// Gibt die Schicht des Datum Objektes als Byte-Wert zurueck.
		/// </summary>
		/// <returns>Schicht als Byte-Wert</returns>

		public byte getLayerByte()
		{
			return layer;
		}

		// Axis Setters & Getters
		public void setAxis(byte axis)
		{
			this.axis = axis;
		}

		public void setAxis(string inAxis)
		{
			this.axis = Convert.ToByte(axisToByte[inAxis]);
		}

		public string getAxis()
		{
			string thisAxis = "";

			if (currLanguage == (int)Language.German)
			{
				thisAxis = TypeDef.axisDE[axis];
			}
			else if (currLanguage == (int)Language.English)
			{
				thisAxis = TypeDef.axisEN[axis];
			}
			else if (currLanguage == (int)Language.Lithuanian)
			{
				thisAxis = TypeDef.axisLT[axis];
			}
			else if (currLanguage == (int)Language.Dutch)
			{
				thisAxis = TypeDef.axisNL[axis];
			}
			return thisAxis;
		}

		/// <summary>
		/// Gibt die Lage zur Achse als Kuerzel zurueck.
		/// </summary>
		/// <returns>Fuer die Lage zur Achse ein Kuerzel (String)</returns>

		public string getAxisShort()
		{
			string thisAxis = "";

			if (currLanguage == (int)Language.German)
			{
				thisAxis = TypeDef.axisShortDE[axis];
			}
			else if (currLanguage == (int)Language.English)
			{
				thisAxis = TypeDef.axisShortEN[axis];
			}
			else if (currLanguage == (int)Language.Lithuanian)
			{
				thisAxis = TypeDef.axisShortLT[axis];
			}
			else if (currLanguage == (int)Language.Dutch)
			{
				thisAxis = TypeDef.axisShortNL[axis];
			}
			return thisAxis;
		}

		/// <summary>
		/// Gibt den Lage zur Achse als Byte-Wert zurueck.
		/// </summary>
		/// <returns>Lage der Messung zur Achse als Byte</returns>

		public byte getAxisByte()
		{
			return axis;
		}

		public void setGPS(float[] gps)
		{
            this.gps = gps;
		}

		public float[] getGPS()
		{
			return gps;
		}

		/// <summary>
		/// Gibt die GPS-Positionsinformation als String zurueck. Westen und Osten duerfen nicht vertauscht werden.
		/// 360-X = positive means East of the Prime Meridian. negative means West of the Prime Meridian.
		/// </summary>
		/// <returns>corrdinates as String</returns>
		public string getGPSAsString()
		{
			string ret="-";
            // The ',' is replaced so that locales with a decimal comma still give "8.5" style
            // output.
            string x = Convert.ToString(gps[0]).Replace(',','.');
			string y = Convert.ToString(gps[1]).Replace(',','.');

            ret=x+" , "+y;

			// by default: no gps
			if (ret.Equals("0 , 0"))	return "-";
			return x+" , "+y;
		}

		// Automatic
		public void disableAutomatic()
		{
			automatic = false;
		}

		public bool isAutomatic()
		{
			return automatic;
		}

		public T3MeasProc4Layer getMeasProc()
		{
			return this;
		}

		/// <summary>
		/// Builds the copy through the byte unit code, so an unknown indicator becomes mm. The gps
		/// array is shared, not copied.
		/// </summary>
		public T3MeasProc4Layer cloneMP()
		{
			return new T3MeasProc4Layer(getUnit(),getPosMain(),getPosSub(), getHighway(), getReflID(), getLayerByte(), getAxisByte(), getGPS(),isAutomatic());
		}

		public override string ToString()
		{
			float fakt=0;
			string unitStr="", display="";
			int frac = 0;
		  
			// Only unitStr is used from these results.
			myUnitSystem.getUnitParams(UnitDim.Inch, ref unitStr, ref fakt, ref display, ref frac);

			string retVal = "Einheit: "+unitStr+"\r\n";
			retVal = retVal+"Position: "+posMain+"km, "+posSub+"m\r\n";
			retVal=retVal+"Ort: "+highway+"\r\n";
			retVal=retVal+"Reflektor-ID: "+reflID+"\r\n";
			retVal=retVal+"Schicht: "+layer+"\r\n";
			retVal=retVal+"Lage zur Achse: "+axis+"\r\n";

			return retVal;
		}
	}
}

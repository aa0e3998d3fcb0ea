using System;

using PELMEVO;

namespace IxdeNix
{
	/// <summary>
	/// Stellt T3DataSet4Layer Objekten dar. Die Klasse erbt die Eigenschaften der Klasse
	/// T3MeasProc4Layer.
	/// </summary>
	[Serializable]
	public class T3DataSet4Layer : T3MeasProc4Layer
	{
		public int id;
		public DateTime measTime;
		/// <summary>
		/// The raw value is stored in tenths of a millimetre. The unit system changes only how it
		/// is shown.
		/// </summary>
		public UInt16 depth; // dalvitix this.myUnit wird die Tiefe ausgerechnet
		// 0=nicht gemessen,>0=Messung OK
		public UInt16 multMeas;
		public Byte errorCode;
		
		/// <summary>
		/// These counters are static, so ids count up across all instances in the process. Normal
		/// and raw data sets are numbered separately.
		/// </summary>
		private static int nextID=1; // naechste freie Nummer fuer DS-ID
		private static int rawNextID=1; // naechste freie Nummer fuer DS-ID
		// Konstruktor
		public T3DataSet4Layer()
		{
		}
		// Normal Konstruktor
		public T3DataSet4Layer(T3MeasProc4Layer measProc,DateTime measTime,UInt16 depth,UInt16 multMeas,Byte errorCode,bool isRawDS):base(measProc)
		{	
			this.measTime = measTime;
			this.depth = depth;
			this.multMeas = multMeas;
			this.errorCode = errorCode;
			checkDateTime();

			if (isRawDS)
			{
				// Raw and normal data sets can get the same id, because each has its own counter.
				this.id = rawNextID++;
			}
			else
			{
				this.id = nextID++;
			}
			
		}

		// Copy-Konstruktor
		public T3DataSet4Layer(T3DataSet4Layer dataSet):base(dataSet.getMeasProc())
		{
			// A copy always takes a raw id, even when the source was a normal data set.
			this.id =rawNextID++;

			this.measTime = dataSet.getMeasTime();
			this.depth = dataSet.getRAWDepth();
			this.multMeas = dataSet.getMultMeas();
			this.errorCode = dataSet.getErrorCode();
			checkDateTime();
		}

		public void setID(int id)
		{
			this.id = id;
		}

		public int getID()
		{
			return this.id;
		}

		/// <summary>
		/// This changes the counter for every instance, not just this one. rawNextID cannot be
		/// reset here.
		/// </summary>
		public void setNextID(int next)
		{
			nextID=next;
		}

		// Allgemeine Set & Get-Methoden

		public void setMeasTime(DateTime measTime)
		{
			this.measTime = measTime;
		}
		
		public void setDate(string date)
		{
			// Expects "dd.MM.yyyy" or "dd.MM.yy". The time is kept. checkDateTime moves a
			// two-digit year to 20yy.
			string[] dateSpl = date.Split('.');
			this.measTime = new DateTime(Convert.ToInt16(dateSpl[2]), Convert.ToInt16(dateSpl[1]), Convert.ToInt16(dateSpl[0]),this.measTime.Hour,this.measTime.Minute,this.measTime.Second);
			checkDateTime();
		}
		
		public void setClock(string clockTime)
		{
			string[] clockSpl = clockTime.Split(':');
			// Expects "HH:mm:ss" and keeps the date. A missing part throws
			// IndexOutOfRangeException.
			this.measTime = new DateTime(this.measTime.Year, this.measTime.Month, this.measTime.Day,Convert.ToInt16(clockSpl[0]), Convert.ToInt16(clockSpl[1]), Convert.ToInt16(clockSpl[2]));
		}
		
		public DateTime getMeasTime()
		{
			return measTime;
		}

		/// <summary>
		/// Check whether the year is recorded (yy) or whether it is recorded (yyyy).
		/// </summary>
		private void checkDateTime()
		{
			// A year under 100 is taken as two-digit, so year 24 becomes 2024.
			if (this.measTime.Year < 100)
				this.measTime = this.measTime.AddYears(2000);
		}

		/// <summary>
		/// Gibt das Datum im Format dd:MM:yyyy zurueck.
		/// </summary>
		/// <returns>Datum als String</returns>
		public String getDate()
		{
			return this.measTime.ToString("dd.MM.yyyy");
		}

		/// <summary>
		/// Gibt die Uhrzeit im Format HH:mm:ss zurueck.
		/// </summary>
		/// <returns>Uhrzeit als String</returns>
		public String getClockTime()
		{
			return measTime.ToString("HH:mm:ss");
		}
		
		public void setDepth(UInt16 depth)
		{
			this.depth = depth;
		}

		public UInt16 getRAWDepth()
		{
			return depth;
		}

		public double getDepth()
		{
			double myDepth=0;
			double myUnitFakt=1;
			int nuDigits=1;

			// depth is in 0.1 mm. For example, 1234 gives 123 mm, 12.34 cm, or 4.85 in. The inch
			// value snaps to a multiple of 0.05: 4.858 + 0.025 = 4.883, and minus the 0.033
			// remainder gives 4.85.
			if (myUnitSystem.indicator == 0)
			{
				myUnitFakt=0.1;
				myDepth = depth*myUnitFakt;
				nuDigits=0;
			}
			else if (myUnitSystem.indicator == UnitSys.InternationalCM)
			{
				myUnitFakt=0.01;
				myDepth = depth*myUnitFakt;
				nuDigits=1;
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialFeet)
			{
				myUnitFakt=0.003937007874015748;
				myDepth = depth*myUnitFakt;
				myDepth = myDepth + 0.025;
				myDepth = myDepth - (myDepth%0.05);
				nuDigits=2;
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialMile)
			{
				myUnitFakt=0.003937007874015748;
				myDepth = depth*myUnitFakt;
				myDepth = myDepth + 0.025;
				myDepth = myDepth - (myDepth%0.05);
				nuDigits=2;
			}
			// Floating-point error in the % step can leave values like 4.8499999. Rounding to the
			// chosen decimals cleans them up.
			return Math.Round(myDepth,nuDigits,MidpointRounding.AwayFromZero);
		}

		public String getDepthAsString()
		{
			int nuDigits=1;

			// The decimals must match getDepth's rounding so the string shows no extra or cut
			// digits.
			if (myUnitSystem.indicator == 0)
			{
				nuDigits=0;
			}
			else if (myUnitSystem.indicator == UnitSys.InternationalCM)
			{
				nuDigits=1;
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialFeet)
			{
				nuDigits=2;
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialMile)
			{
				nuDigits=2;
			}
			return  getDepth().ToString("f"+nuDigits)+" "+getUnitString();
		}

		/// <summary>
		/// Gibt die aktuelle Einheit im Datensatz als String zurueck.
		/// </summary>
		/// <returns>Einheit im Datensatz als String</returns>
		public string getUnitString()
		{
			if (myUnitSystem.indicator == 0)
			{
				return "mm";
			}
			else if (myUnitSystem.indicator == UnitSys.InternationalCM)
			{
				return "cm";
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialFeet)
			{
				// Both imperial systems show depth in inches.
				return "in";
			}
			else if (myUnitSystem.indicator == UnitSys.ImperialMile)
			{
				return "in";
			}

			return "mm";
		}

		/// <summary>
		/// Gibt die Tiefe der Messung in mm als double-Wert zurueck.
		/// </summary>
		/// <returns>Tiefe der Messung in mm als double-Wert</returns>
		public double getDepthInMM()
		{
			double fakt = 0.1;
			// 1234 raw gives 123.4 mm.
			return Math.Round(depth*fakt, 1, MidpointRounding.AwayFromZero);
		}

		public void setMultMeas(UInt16 multMeas)
		{
			this.multMeas = multMeas;
		}

		/// <summary>
		/// Gibt die Multiplikationsnummer zurueck.
		/// </summary>
		/// <returns>Multiplikationsnummer</returns>
		public UInt16 getMultMeas()
		{
			return multMeas;
		}

		public void setErrorCode(Byte errorCode)
		{
			this.errorCode = errorCode;
		}

		/// <summary>
		/// Gibt den Error code als Byte Wert.
		/// </summary>
		/// <returns>Fehlercode als Byte Wert</returns>
		public Byte getErrorCode()
		{
			return errorCode;
		}

		/// <summary>
		/// Liefert ein T3MeasProc4Layer Objekt zurueck.
		/// </summary>
		/// <returns>T3MeasProc4Layer Objekt</returns>
		public T3MeasProc4Layer getMeasProc()
		{
            return base.getMeasProc();
		}

		/// <summary>
		/// Liefert nur dieses T3DataSet4Layer Objekt.
		/// </summary>
		/// <returns>T3DataSet4Layer Objekt</returns>
		public T3DataSet4Layer getDataSet()
		{
			return this;
		}

		public string getToolTip(int lang)
		{
			String strDate = "Date: ";
			String strClock = "Clocktime: ";
			String strBuilding = "Building: ";
			String strDepth = "Depth: ";
			String strReflector = "Reflector: ";
			String strLayer = "Layer: ";
			String strPosition = "Position: ";

			switch (lang)
			{
				case (int)Language.English:
					strDate = "Date: ";
					strClock = "Clocktime: ";
					strBuilding = "Building: ";
					strDepth = "Depth: ";
					strReflector = "Reflector: ";
					strLayer = "Layer: ";
					strPosition = "Position: ";
					break;
				case (int)Language.German:
					strDate = "Datum: ";
					strClock = "Uhrzeit: ";
					strBuilding = "Bauwerk: ";
					strDepth = "Tiefe: ";
					strReflector = "Reflektor: ";
					strLayer = "Schicht: ";
					strPosition = "Lage zur Achse: ";
					break;
				case (int)Language.Lithuanian:
					strDate = "Data: ";
					strClock = "dienos laikas: ";
					strBuilding = "Statinys: ";
					strDepth = "Gylis: ";
					strReflector = "Reflektorius: ";
					strLayer = "Sluoksnis: ";
					strPosition = "Pozicija: ";
					break;
				case (int)Language.Dutch:
					strDate = "Datum: ";
					strClock = "Tijdstip: ";
					strBuilding = "Werf: ";
					strDepth = "Diepte: ";
					strReflector = "Reflector: ";
					strLayer = "Laags: ";
					strPosition = "Positie Rijweg Centerlijn: ";
					break;
			}

			String toolTip = strDate+getDate()+"\r\n";
			toolTip+=strClock+getClockTime()+"\r\n";
			toolTip+=strBuilding+getLocation()+"\r\n";
			// getDepthAsString already returns a string, so the {0:f1} format has no effect. Only
			// the replacement of ',' by '.' changes the text.
			toolTip+=strDepth+String.Format("{0:f1}",this.getDepthAsString()).Replace(',','.')+"\r\n";
			toolTip+=strReflector+this.getReflector()+"\r\n";
			toolTip+=strLayer+this.getLayer()+"\r\n";
			toolTip+=strPosition+this.getAxis()+"\r\n";

			return toolTip;
		}

		public T3DataSet4Layer cloneDS()
		{
			UInt16 tempDepth=getRAWDepth();

			// Whether the copy takes a raw or a normal id depends on the shared counter, not on
			// how the source was made.
			return new T3DataSet4Layer(cloneMP(),getMeasTime(),tempDepth,getMultMeas(),getErrorCode(), rawNextID>1);
		}

		public override String ToString()
		{
			String tempStr = "DataSet ID: "+this.id+"\r\n";
			tempStr+="Datum: "+getDate()+"\r\n";
			tempStr+="Uhrzeit: "+getClockTime()+"\r\n";

			tempStr+="Einheit: "+getUnit()+"\r\n";
			tempStr+="Abschnitt: "+this.getPosMain()+" km , "+this.getPosSub()+" m\r\n";
			tempStr+="Autobahn: "+this.getHighway()+"\r\n";
			tempStr+="Tiefe (in 0.1 mm): "+depth+"\r\n";
			tempStr+="Reflektor-ID: "+this.getReflID()+"\r\n";
			tempStr+="Schicht: "+this.getLayer()+"\r\n";
			tempStr+="Lage zur Achse: "+this.getAxis()+"\r\n";
			tempStr+="Mehrfachmessung: "+multMeas+"\r\n";
			tempStr+="Fehlercode: "+errorCode+"\r\n";

			return tempStr;
		}		
	}
}

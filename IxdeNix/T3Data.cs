/*
 * Holds the data of one TILT-METER #3: a T3DeviceData settings object, lists of data sets,
 * measuring procedures and raw data, and a 768-byte buffer of charging records. Most public
 * methods forward straight to the settings object, so replacing it with setT3Settings changes what
 * every forwarder reads and writes. byteArrayToT3DeviceData parses a memory image of at least 378
 * bytes into a new settings object. Bytes 0–255 of that image are the internal page and bytes from
 * 256 on are the external page, so an external page offset equals the image offset minus 256.
 * t3DeviceDataToByteArray goes the other way: it writes the held settings into two 256-byte pages
 * at the same offsets, and raises update flags where the content differs from the pre-write pages
 * the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxdeNix
{
    public class T3Data
    {
        /// <summary>
        /// Settings object behind nearly all accessors. init creates an empty one, and
        /// setT3Settings replaces it as a whole.
        /// </summary>
        private T3DeviceData t3Settings;

        private List<T3DataSet> myDataSets;
        private List<T3MeasProc> myMeasProcs;
        private List<T3RawData> myRawDatas;
        /// <summary>
        /// Public so the caller can fill it before calling byteArrayToT3LoadingInfo, which reads
        /// the position byte at 512 and the records from 528 to the end.
        /// </summary>
        public byte[] t3LoadInfoBuffer;

        public T3Data()
        {
            init();
        }

        /// <summary>
        /// Gives every field a non-null starting value, so forwarders and list getters work on a
        /// fresh instance before anything is loaded.
        /// </summary>
        private void init()
        {
            t3Settings = new T3DeviceData();

            myDataSets = new List<T3DataSet>();
            myMeasProcs = new List<T3MeasProc>();
            myRawDatas = new List<T3RawData>();

            t3LoadInfoBuffer = new byte[768];
        }

        public void setT3Settings(T3DeviceData settings)
        {
            // Stores the reference as is, so later setters on this instance change the passed
            // object. A null argument makes every forwarding method throw NullReferenceException.
            this.t3Settings = settings;
        }

        public T3DeviceData getT3Settings()
        {
            return this.t3Settings;
        }

        public void setDataSets(List<T3DataSet> dataSets)
        {
            // Keeps the caller's list reference, so later changes to that list show through
            // getDataSets. Its Count is what t3DeviceDataToByteArray writes to external bytes
            // 83–84.
            this.myDataSets = dataSets;
        }

        public void addDataSets(List<T3DataSet> dataSets)
        {
            // Appends each element in order to the held list, keeping duplicates. A null argument
            // throws on dataSets.Count.
            for (int i = 0; i < dataSets.Count; i++)
            {
                this.myDataSets.Add(dataSets[i]);
            }
        }

        public List<T3DataSet> getDataSets()
        {
            // Returns the held list itself, so a caller that adds or removes entries changes this
            // instance.
            return this.myDataSets;
        }

        public void setMeasProcs(List<T3MeasProc> measProcs)
        {
            // Stores the caller's list reference; nothing in the page conversion reads it.
            this.myMeasProcs = measProcs;
        }

        public List<T3MeasProc> getMeasProcs()
        {
            return this.myMeasProcs;
        }

        public void setRawDatas(List<T3RawData> rawDatas)
        {
            // Stores the caller's list reference as well; the page conversion leaves it untouched
            // too.
            this.myRawDatas = rawDatas;
        }

        public List<T3RawData> getRawDatas()
        {
            return this.myRawDatas;
        }

        public void setDeviceNumber(string deviceNo)
        {
            // The device number sits in internal bytes 0–9 of the memory image.
            this.t3Settings.setDeviceNumber(deviceNo);
        }

        public string getDeviceNumber()
        {
            return this.t3Settings.getDeviceNumber();
        }

        public void setLastService(DateTime lastService)
        {
            // Written to internal bytes 10–12 as day, month and year minus 2000, in that order.
            this.t3Settings.setLastService(lastService);
        }

        public DateTime getLastService()
        {
            return this.t3Settings.getLastService();
        }

        public string getLastService(string dataFormat)
        {
            // The date formatting is done by the settings object using the given format string.
            return this.t3Settings.getLastService(dataFormat);
        }

        public void retReflectorSelectDALVITIX(byte[] reflectorSelectDALVITIX)
        {
            // The writer copies elements 0–2 of this selection to internal bytes 16–18, so the
            // array needs at least three entries.
            this.t3Settings.setReflectorSelectedDALVITIX(reflectorSelectDALVITIX);
        }

        public byte[] getReflectorSelectDALVITIXInBytes()
        {
            return this.t3Settings.getReflectorSelectedDALVITIXInBytes();
        }

        public bool[] getReflectorSelectDALVITIX()
        {
            return this.t3Settings.getReflectorSelectedDALVITIX();
        }

        /// <summary>
        /// Set byte must be 0x00 if no GPS otherwise 0x01
        /// </summary>
        /// <param name="gpsEnabledByDALVITIX">must be 0x00/0x01</param>
        public void setGPSEnabledByDALVITIX(byte gpsEnabledByDALVITIX)
        {
            // Stored at internal byte 19, right after the DALVITIX reflector selection.
            this.t3Settings.setGPSEnabledByDALVITIX(gpsEnabledByDALVITIX);
        }

        public void setGPSEnabledByDALVITIX(bool enable)
        {
            // Bool overload of the byte setter above; the settings object does the conversion to
            // byte.
            this.t3Settings.setGPSEnabledByDALVITIX(enable);
        }

        public byte getGPSEnabledByDALVITIX()
        {
            return this.t3Settings.getGPSEnabledByDALVITIX();
        }

        public bool isGPSEnabledByDALVITIX()
        {
            return this.t3Settings.isGPSEnabledByDALVITIX();
        }

        public void setReflOffset(short[,] reflOffsets)
        {
            // The layout is 16 rows of 2 shorts from internal byte 20, two bytes per short, ending
            // at byte 83.
            this.t3Settings.setReflOffset(reflOffsets);
        }

        public short[,] getReflOffsets()
        {
            return this.t3Settings.getReflOffsets();
        }

        public void setNullOffsets(short[] nullOffsets)
        {
            // Four offsets are read back from internal bytes 140–147. The writer loops over the
            // stored array's own length.
            this.t3Settings.setNullOffsets(nullOffsets);
        }

        public  short[] GetNullOffsets()
        {
            return this.t3Settings.getNullOffsets();
        }

        public void setFirmware(string firmware)
        {
            // The reader builds this string as "major.minor" from bytes 148 and 149, so raw bytes
            // 2 and 5 read as "2.5". The writer takes the first two entries of getFirmwareBytes.
            this.t3Settings.setFirmware(firmware);
        }

        public string getFirmware()
        {
            return this.t3Settings.getFirmware();
        }

        public byte[] getFirmwareBytes()
        {
            return this.t3Settings.getFirmwareBytes();
        }

        /// <summary>
        /// Setter for maxAkkuTemperature in TILT-METER #3 memory
        /// </summary>
        /// <param name="akkuMaxTemp">Maximum temperature while recharging</param>
        public void setAkkuMaxTemp(byte akkuMaxTemp)
        {
            // Ends up in internal byte 150 when the pages are written.
            this.t3Settings.setAkkuMaxTemp(akkuMaxTemp);
        }

        /// <summary>
        /// Getter for maxAkkuTemperature in TILT-METER #3 memory
        /// </summary>
        /// <returns>Maximum temperature while recharging</returns>
        public byte getAkkuMaxTemp()
        {
            return this.t3Settings.getAkkuMaxTemp();
        }

        /// <summary>
        /// Setter for MaxChargingVoltage in TILT-METER #3 memory
        /// </summary>
        /// <param name="maxChargingVoltage">Maximum cahrging voltage</param>
        public void setMaxChargingVoltage(byte maxChargingVoltage)
        {
            // Ends up in internal byte 151 when the pages are written.
            this.t3Settings.setMaxChargingVoltage(maxChargingVoltage);
        }

        /// <summary>
        /// Getter for MaxChargingVoltage in TILT-METER #3 memory
        /// </summary>
        /// <returns>Maximum cahrging voltage</returns>
        public byte getMaxChargingVoltage()
        {
            return this.t3Settings.getMaxChargingVoltage();
        }

        /// <summary>
        /// Setter for ChargingCurrent in TILT-METER #3 memory
        /// </summary>
        /// <param name="chargingCurrent">Current for charging in mA</param>
        public void setChargingCurrent(byte chargingCurrent)
        {
            // The value the writer places in internal byte 152 comes from getChargingCurrent.
            this.t3Settings.setChargingVoltage(chargingCurrent);
        }

        /// <summary>
        /// Getter for ChargingCurrent in TILT-METER #3 memory
        /// </summary>
        /// <returns>Current for charging in mA</returns>
        public byte getChargingCurrent()
        {
            return this.t3Settings.getChargingCurrent();
        }

        /// <summary>
        /// Setter for FlashVersion in TILT-METER #3 memory
        /// </summary>
        /// <param name="flashVersion">TILT-METER #3 flash version</param>
        public void setFlashVersion(byte flashVersion)
        {
            // Internal byte 153.
            this.t3Settings.setFlashVersion(flashVersion);
        }

        /// <summary>
        /// Getter for FlashVersion in TILT-METER #3 memory
        /// </summary>
        /// <returns>TILT-METER #3 flash version</returns>
        public byte getFlashVersion()
        {
            return this.t3Settings.getFlashVersion();
        }

        /// <summary>
        /// Setter for the calculated filter cycle in Hz in TILT-METER #3 memory
        /// </summary>
        /// <param name="filterHertz">Filter cycle in Hz</param>
        public void setFilterHertz(byte filterHertz)
        {
            // Internal byte 154.
            this.t3Settings.setFilterHertz(filterHertz);
        }

        /// <summary>
        /// Getter for the calculated filter cycle in Hz in TILT-METER #3 memory
        /// </summary>
        /// <returns>Filter cycle in Hz</returns>
        public byte getFilterHertz()
        {
            return this.t3Settings.getFilterHertz();
        }

        /// <summary>
        /// Setter for the all current capacitor Values in the TILT-METER #3's circuit board
        /// </summary>
        /// <param name="capacitorValues">All current capacitor Values in the circuit board</param>
        public void setCapacitorValues(ushort[] capacitorValues)
        {
            // Eight values sit at internal bytes 155–170, two bytes each. The reader replaces any
            // value outside 900–1100 with 1000. The writer indexes entries 0–7, so a shorter array
            // throws IndexOutOfRangeException there.
            this.t3Settings.setCapacitorValues(capacitorValues);
        }

        /// <summary>
        /// Getter for the all current capacitor Values in the TILT-METER #3's circuit board
        /// </summary>
        /// <returns>All current capacitor Values in the circuit board</returns>
        public ushort[] getCapacitorValues()
        {
            return this.t3Settings.getCapacitorValues();
        }

        /// <summary>
        /// Setter for the CRC
        /// </summary>
        /// <param name="crc">The CRC</param>
        public void setCRC(byte crc)
        {
            // Kept from internal byte 255 on read and written back there unchanged.
            this.t3Settings.setCRC(crc);
        }

        /// <summary>
        /// Getter for the CRC
        /// </summary>
        /// <returns>The CRC</returns>
        public byte getCRC()
        {
            return this.t3Settings.getCRC();
        }

        /// <summary>
        /// Setter for the language of TILT-METER #3 GUI
        /// </summary>
        /// <param name="lang">The language</param>
        public void setLanguage(byte lang)
        {
            // External byte 0 (image byte 256). The reader maps any value other than 0 or 1 to 1.
            this.t3Settings.setLanguage(lang);
        }

        public void setLanguage(string lang)
        {
            // String overload; the settings object does the mapping from name to byte.
            this.t3Settings.setLanguage(lang);
        }

        /// <summary>
        /// Getter for the language of TILT-METER #3 GUI
        /// </summary>
        /// <returns>The language</returns>
        public byte getLanguage()
        {
            return this.t3Settings.getLanguage();
        }

        /// <summary>
        /// Getter for the language of TILT-METER #3 GUI in words
        /// </summary>
        /// <returns>The language in words</returns>
        public string getLanguageName()
        {
            return this.t3Settings.getLanguageName();
        }

        /// <summary>
        /// Setter for the selected reflectors by customer
        /// </summary>
        /// <param name="reflectorSelectCustomer">Selected reflectors as byte array</param>
        public void setReflectorSelectCustomer(byte[] reflectorSelectCustomer)
        {
            // External bytes 1–3. If these differ from the pre-write page, the writer sets the
            // update flag in external byte 6.
            this.t3Settings.setReflectorSelectedCustomer(reflectorSelectCustomer);
        }

        /// <summary>
        /// Getter for the selected reflectors by customer
        /// </summary>
        /// <returns>Selected reflectors as byte array</returns>
        public byte[] getReflectorSelectCustomerInBytes()
        {
            return this.t3Settings.getReflectorSelectedCustomerInBytes();
        }

        /// <summary>
        /// Getter for the selected reflectors by customer
        /// </summary>
        /// <returns>Selected reflectors as boolean array</returns>
        public bool[] getReflectorSelectCustomer()
        {
            return this.t3Settings.getReflectorSelectedCustomer();
        }

        /// <summary>
        /// Setter for the display settings of TILT-METER #3
        /// </summary>
        /// <param name="display">Choosen display setting</param>
        public void setDisplay(byte display)
        {
            // External byte 4.
            this.t3Settings.setDisplay(display);
        }

        /// <summary>
        /// Getter for the display settings of TILT-METER #3
        /// </summary>
        /// <returns>Choosen display setting</returns>
        public byte getDisplay()
        {
            return this.t3Settings.getDisplay();
        }

        public void setUpdatePage0(byte updatePage0)
        {
            // External byte 5. The writer also forces it to 1 whenever the new internal page
            // differs from its pre-write copy.
            this.t3Settings.setUpdatePage0(updatePage0);
        }

        public void setUpdatePage0(bool updatePage0)
        {
            this.t3Settings.setUpdatePage0(updatePage0);
        }

        public byte getUpdatePage0AsByte()
        {
            return this.t3Settings.getUpdatePage0AsByte();
        }

        public bool getUpdatePage0()
        {
            return this.t3Settings.getUpdatePage0();
        }

        public void setUpdatePage1Refl(byte updatePage1Refl)
        {
            // External byte 6. The writer sets it to 1 when this flag is true or the customer
            // reflector bytes changed, and to 0 otherwise.
            this.t3Settings.setUpdatePage1Refl(updatePage1Refl);
        }

        public void setUpdatePage1Refl(bool updatePage1Refl)
        {
            this.t3Settings.setUpdatePage1Refl(updatePage1Refl);
        }

        public byte getUpdatePage1ReflAsByte()
        {
            return this.t3Settings.getUpdatePage1ReflAsByte();
        }

        public bool getUpdatePage1Refl()
        {
            return this.t3Settings.getUpdatePage1Refl();
        }

        public void setUpdatePage1MeasProc(byte updatePage1MeasProc)
        {
            // External byte 7, written as stored.
            this.t3Settings.setUpdatePage1MeasProc(updatePage1MeasProc);
        }

        public void setUpdatePage1MeasProc(bool updatePage1MeasProc)
        {
            this.t3Settings.setUpdatePage1MeasProc(updatePage1MeasProc);
        }

        public byte getUpdatePage1MeasProcAsByte()
        {
            return this.t3Settings.getUpdatePage1MeasProcAsByte();
        }

        public bool getUpdatePage1MeasProc()
        {
            return this.t3Settings.getUpdatePage1MeasProc();
        }

        /// <summary>
        /// Setter for the last synchronisation on TILT-METER #3
        /// </summary>
        /// <param name="LastT3Sync">Last synchronisation on TILT-METER #3</param>
        public void setLastT3Sync(DateTime LastT3Sync)
        {
            // Stored in external bytes 8–13 as year, month, day, hour, minute and second.
            this.t3Settings.setLastT3Sync(LastT3Sync);
        }

        /// <summary>
        /// Getter for the last synchronisation on TILT-METER #3
        /// </summary>
        /// <returns>Last synchronisation on TILT-METER #3</returns>
        public DateTime getLastT3Sync()
        {
            return this.t3Settings.getLastT3Sync();
        }

        public string getLastT3Sync(string dateFormat)
        {
            return this.t3Settings.getLastT3Sync(dateFormat);
        }

        /// <summary>
        /// Setter for the last PC synchronisation on TILT-METER #3 memory
        /// </summary>
        /// <param name="lastPCSync">last PC synchronisation on TILT-METER #3</param>
        public void setLastPCSync(DateTime lastPCSync)
        {
            // Stored in external bytes 14–19, in the same field order as the T3 sync stamp.
            this.t3Settings.setLastPCSync(lastPCSync);
        }

        /// <summary>
        /// Getter for the last PC synchronisation on TILT-METER #3 memory
        /// </summary>
        /// <returns>Last PC synchronisation on TILT-METER #3</returns>
        public DateTime getLastPCSync()
        {
            return this.t3Settings.getLastPCSync();
        }

        public string getLastPCSync(string dateFormat)
        {
            return this.t3Settings.getLastPCSync(dateFormat);
        }

        /// <summary>
        /// Setter for the value of the reflectors sightings after MEASUR-AID's last calibration
        /// </summary>
        /// <param name="reflectorCounter">Value of reflectors sightings in MEASUR-AID memory</param>
        public void setReflectorCounter(uint[] reflectorCounter)
        {
            // Sixteen three-byte counters. Entry 0 sits at external bytes 20–22 and entries 1–15
            // follow at 23–67. Only three bytes of each uint are written, and the reader supplies
            // 0x00 for the fourth.
            this.t3Settings.setReflectorCounter(reflectorCounter);
        }

        /// <summary>
        /// Getter for the value of the reflectors sightings after MEASUR-AID's last calibration
        /// </summary>
        /// <returns>Value of reflectors sightings in MEASUR-AID memory</returns>
        public uint[] getReflectorCounter()
        {
            return this.t3Settings.getReflectorCounter();
        }

        /// <summary>
        /// Setter for the last written dataset position
        /// </summary>
        /// <param name="posLastDataSet">Last written dataset position</param>
        public void setPosLastDataSet(ushort posLastDataSet)
        {
            // The reader loads this from external bytes 83–84. The writer fills those two bytes
            // from getDataSets().Count, not from this value.
            this.t3Settings.setPosLastDataSet(posLastDataSet);
        }

        /// <summary>
        /// Getter for the last written dataset position
        /// </summary>
        /// <returns>Last written dataset position</returns>
        public ushort getPosLastDataSet()
        {
            return this.t3Settings.getPosLastDataSet();
        }

        public void setSelectedRefl(byte selectedRefl)
        {
            // External byte 85.
            this.t3Settings.setSelectedRefl(selectedRefl);
        }

        public byte getSelectedRefl()
        {
            return this.t3Settings.getSelectedRefl();
        }

        public void setPosRawData(byte posRawData)
        {
            // External byte 86.
            this.t3Settings.setPosRawData(posRawData);
        }

        public byte getPosRawData()
        {
            return this.t3Settings.getPosRawData();
        }

        public void setUnit(byte unit)
        {
            // External byte 87.
            this.t3Settings.setUnit(unit);
        }

        public byte getUnit()
        {
            return this.t3Settings.getUnit();
        }

        public void setDebugStatus(byte status)
        {
            // External byte 88.
            this.t3Settings.setDebugStatus(status);
        }

        public byte getDebugStatus()
        {
            return this.t3Settings.getDebugStatus();
        }

        /// <summary>
        /// Setter for the GPS status by customer
        /// </summary>
        /// <param name="gpsEnabledByCustomer">GPS status by customer</param>
        public void setGPSEnabledByCustomer(byte gpsEnabledByCustomer)
        {
            // External byte 89.
            this.t3Settings.setGPSEnabledByCustomer(gpsEnabledByCustomer);
        }

        /// <summary>
        /// Getter for the GPS status by customer
        /// </summary>
        /// <returns>GPS status by customer</returns>
        public byte getGPSEnabledByCustomer()
        {
            return this.t3Settings.getGPSEnabledByCustomer();
        }

        public void setLighting(byte light)
        {
            // External byte 90. Byte 91 is neither read nor written, so it stays 0xFF.
            this.t3Settings.setLighting(light);
        }

        public byte getLighting()
        {
            return this.t3Settings.getLighting();
        }

        /// <summary>
        /// Setter for take friendlyName from TILT-METER #3
        /// </summary>
        /// <param name="takeFriendlyName">Set take friendlyName</param>
        public void setTakeFriendlyName(byte takeFriendlyName)
        {
            // External byte 113.
            this.t3Settings.setTakeFriendlyName(takeFriendlyName);
        }

        /// <summary>
        /// Getter for take friendlyName from TILT-METER #3
        /// </summary>
        /// <returns>is take friendlyName enabled</returns>
        public byte getTakeFriendlyName()
        {
            return this.t3Settings.getTakeFriendlyName();
        }

        /// <summary>
        /// Setter for time zone
        /// </summary>
        /// <param name="timeZone">time zone</param>
        public void setTimeZone(byte timeZone)
        {
            // External byte 92.
            this.t3Settings.setTimeZone(timeZone);
        }

        /// <summary>
        /// Getter for time zone
        /// </summary>
        /// <returns>time zone</returns>
        public byte getTimeZone()
        {
            return this.t3Settings.getTimeZone();
        }

        /// <summary>
        /// writes the friendly Name to the TILT-METER
        /// </summary>
        /// <param name="friendlyName">gets the friendly name</param>
        public void setFriendlyName(string friendlyName)
        {
            // The reader takes 20 bytes from external byte 93, so positions 93–112.
            this.t3Settings.setFriendlyName(friendlyName);
        }

        /// <summary>
        /// gets the friendly name
        /// </summary>
        /// <returns>returns the friendly name</returns>
        public string getFriendlyName()
        {
            return this.t3Settings.getFriendlyName();
        }

        /// <summary>
        /// writes raw data sending by USB
        /// </summary>
        /// <param name="inTake">takes raw data from USB</param>
        public void setTakeRawDataFromUSB(byte inTake)
        {
            // External byte 114.
            this.t3Settings.setTakeRawDataFromUSB(inTake);
        }

        /// <summary>
        /// gets activated raw data from USB
        /// </summary>
        /// <returns>0x00 disabled, 0x01 enabled</returns>
        public byte getTakeRawDataFromUSB()
        {
            return this.t3Settings.getTakeRawDataFromUSB();
        }

        public void setHardIronOffset(ushort[] hardIronOffset)
        {
            // Three values at external bytes 115–120, two bytes each. The writer indexes entries
            // 0–2.
            this.t3Settings.setHardIronOffset(hardIronOffset);
        }

        public ushort[] getHardIronOffset()
        {
            return this.t3Settings.getHardIronOffset();
        }

        /// <summary>
        /// Setter for vibration usage during recharging probe
        /// </summary>
        /// <param name="useVibration">Active/Inactive vibration during recharging probe</param>
        public void setUseVibration(byte useVibration)
        {
            // External byte 121, the last field written to the external page.
            this.t3Settings.setUseVibration(useVibration);
        }

        public void setUseVibration(bool useVibration)
        {
            // Convert.ToByte(bool) gives 1 for true and 0 for false.
            this.t3Settings.setUseVibration(Convert.ToByte(useVibration));
        }

        public byte getUseVibrationAsByte()
        {
            return this.t3Settings.getUseVibration();
        }

        public bool getUseVibration()
        {
            // Convert.ToBoolean(byte) is true for any nonzero byte, so a 0xFF left in an unwritten
            // page reads as true.
            return Convert.ToBoolean(this.t3Settings.getUseVibration());
        }



        /// <summary>
        /// Builds a new T3DeviceData from a raw image and does not change this instance's settings;
        /// the caller must pass the result to setT3Settings to apply it. The highest index read is
        /// 377, so a shorter array throws IndexOutOfRangeException. Internal-page values (image
        /// bytes 0–255) go in through setInternalSettings and external-page values (256 on) through
        /// setExternalSettings.
        /// </summary>
        public T3DeviceData byteArrayToT3DeviceData(byte[] inBytes)
        {
            T3DeviceData retData = new T3DeviceData();

            // Ten bytes from offset 0. 'ÿ' converts to 0xFF, the same fill byte the writer uses,
            // and is passed to the helper as the pad value.
            string deviceNumber = PELMEVO.General.convertBytesToString(inBytes, 0, 10, Convert.ToByte('ÿ'));

            DateTime lastService;
            // Reads day, month and two-digit year from bytes 10–12. An invalid combination, such
            // as month 0 or a day byte of 0xFF, makes the constructor throw
            // ArgumentOutOfRangeException. The catch then falls back to TypeDef.minimalDate.
            try
            {
                lastService = new DateTime(2000 + inBytes[12], inBytes[11], inBytes[10]); //(Year, Month, Day);
            }
            catch (ArgumentOutOfRangeException)
            {
                lastService = TypeDef.minimalDate;
            }

            byte[] reflectorSelectDALVITIX = TypeDef.getChoosenReflector(inBytes, 16);

            byte gpsEnabledByDALVITIX = inBytes[19];

            // n advances across both loops, so row i, column j reads bytes 20+4i+2j and 21+4i+2j.
            // C# evaluates arguments left to right, so the first argument is the lower index. For
            // example, row 1, column 0 reads bytes 24 and 25.
            int n = 0;
            short[,] reflOffsets = new short[16, 2];
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    reflOffsets[i, j] = PELMEVO.General.convertBytesToInt16(inBytes[20 + (n++)], inBytes[20 + (n++)]);
                }
            }

            // n restarts so that null offset i reads bytes 140+2i and 141+2i.
            n = 0;
            short[] nullOffsets = new short[4];

            for (int i = 0; i < nullOffsets.GetLength(0); i++)
            {
                nullOffsets[i] = PELMEVO.General.convertBytesToInt16(inBytes[140 + (n++)], inBytes[140 + (n++)]);
            }

            string firmware = inBytes[148] + "." + inBytes[149];

            byte akkuMaxTemp = inBytes[150];

            byte maxChargingVoltage = inBytes[151];

            byte chargingVoltage = inBytes[152];

            byte flashVersion = inBytes[153];

            byte filterHertz = inBytes[154];

            // Each capacitor value takes two consecutive bytes, lower address first as the first
            // argument, covering 155–170.
            ushort[] capacitorValues = new ushort[8]{ PELMEVO.General.convertBytesToUInt16(inBytes[155], inBytes[156] ),
                                                      PELMEVO.General.convertBytesToUInt16(inBytes[157], inBytes[158] ),
                                                      PELMEVO.General.convertBytesToUInt16(inBytes[159], inBytes[160] ),
                                                      PELMEVO.General.convertBytesToUInt16(inBytes[161], inBytes[162] ),
                                                      PELMEVO.General.convertBytesToUInt16(inBytes[163], inBytes[164] ),
                                                      PELMEVO.General.convertBytesToUInt16(inBytes[165], inBytes[166] ),
                                                      PELMEVO.General.convertBytesToUInt16(inBytes[167], inBytes[168] ),
                                                      PELMEVO.General.convertBytesToUInt16(inBytes[169], inBytes[170] )
                                                  };

            for (int i = 0; i < capacitorValues.GetLength(0); i++)
            {
                // Values outside the range fall back to 1000. For example, 850 becomes 1000, 1100
                // is kept, and 1101 becomes 1000.
                if (capacitorValues[i] < 900 || capacitorValues[i] > 1100)
                {
                    capacitorValues[i] = 1000;
                }
            }

            // The stored CRC byte is passed through as read.
            byte crc = inBytes[255];

            byte calculatedCrc = inBytes[0];
            for (int i = 1; i < 254; i++)
            {
                calculatedCrc = Convert.ToByte(calculatedCrc ^ inBytes[i]);
            }

            // Internal-page values are stored with this call; the external-page values follow in a
            // second call below.
            retData.setInternalSettings(deviceNumber, lastService, reflectorSelectDALVITIX, gpsEnabledByDALVITIX, reflOffsets,
                nullOffsets, firmware, akkuMaxTemp, maxChargingVoltage, chargingVoltage, flashVersion, filterHertz, capacitorValues, crc);

            byte language = inBytes[256];

            // Only 0 and 1 are kept. For example, an unwritten 0xFF becomes 1.
            if (language != 1 && language != 0)
            {
                language = 1;
            }

            // The customer selection starts at image byte 257, which is external byte 1.
            byte[] reflectorSelectCustomer = TypeDef.getChoosenReflector(inBytes, 257);

            byte display = inBytes[260];

            byte updatePage0 = inBytes[261];

            byte updatePage1Refl = inBytes[262];

            byte updatePage1MeasProc = inBytes[263];

            DateTime lastT3Sync;
            try
            {
                // Unlike the service date, the sync stamps store the year first: year, month, day,
                // hour, minute and second at 264–269. An invalid value falls back to minimalDate,
                // as above.
                lastT3Sync = new DateTime(2000 + inBytes[264], inBytes[265], inBytes[266], inBytes[267], inBytes[268], inBytes[269]); //(Year, Month, Day, Hour, Minute, Second);
            }
            catch (ArgumentOutOfRangeException)
            {
                lastT3Sync = TypeDef.minimalDate;
            }

            DateTime lastPCSync;
            try
            {
                // The PC sync stamp follows directly at 270–275 in the same field order.
                lastPCSync = new DateTime(2000 + inBytes[270], inBytes[271], inBytes[272], inBytes[273], inBytes[274], inBytes[275]); //(Year, Month, Day, Hour, Minute, Second);
            }
            catch (ArgumentOutOfRangeException)
            {
                lastPCSync = TypeDef.minimalDate;
            }

            uint[] reflectorCounter = new uint[16];

            byte b1 = inBytes[0 + 276];
            byte b2 = inBytes[1 + 276];
            byte b3 = inBytes[2 + 276];

            // The 0x00 passed first fills the fourth byte of each three-byte counter.
            reflectorCounter[0] = PELMEVO.General.convertBytesToUInt32(0x00, b1, b2, b3);

            n = 0;
            // Entries 1–15 continue contiguously after entry 0. For example, i = 1 reads 279–281
            // and i = 15 reads 321–323.
            for (int i = 1; i < 16; i++)
            {
                b1 = inBytes[279 + (n++)];
                b2 = inBytes[279 + (n++)];
                b3 = inBytes[279 + (n++)];

                reflectorCounter[i] = PELMEVO.General.convertBytesToUInt32(0x00, b1, b2, b3);
            }

            // Image bytes 339–340, which are external bytes 83–84.
            ushort posLastDataset = PELMEVO.General.convertBytesToUInt16(inBytes[339], inBytes[340]);

            byte selectedRefl = inBytes[341];

            byte posRawData = inBytes[342];

            byte unit = inBytes[343];

            byte debug = inBytes[344];

            byte gpsEnabledByCustomer = inBytes[345];

            byte light = inBytes[346];

            // Image byte 347 (external 91) is skipped.
            byte timeZone = inBytes[348];

            // Twenty bytes from image byte 349, with 0xFF passed as the pad byte as for the device
            // number.
            string friendlyName = PELMEVO.General.convertBytesToString(inBytes, 349, 20, Convert.ToByte('ÿ'));

            byte takeFriendlyName = inBytes[369];

            byte takeRawDataFromUSB = inBytes[370];

            // Three two-byte values at image bytes 371–376.
            ushort[] hardIronOffset = { PELMEVO.General.convertBytesToUInt16(inBytes[371], inBytes[372]), 
                                        PELMEVO.General.convertBytesToUInt16(inBytes[373], inBytes[374]), 
                                        PELMEVO.General.convertBytesToUInt16(inBytes[375], inBytes[376])
                                      };

            byte useVibration = inBytes[377];

            // External-page values in one call, in the order setExternalSettings takes them.
            retData.setExternalSettings(language, reflectorSelectCustomer, display, updatePage0, updatePage1Refl, updatePage1MeasProc, lastT3Sync, lastPCSync,
                 reflectorCounter, posLastDataset, selectedRefl, posRawData, unit, debug, gpsEnabledByCustomer, light, timeZone, friendlyName, takeFriendlyName, takeRawDataFromUSB, hardIronOffset, useVibration);

            return retData;
        }

        /// <summary>
        /// Writes the held settings into two 256-byte pages. internPage is filled in place and must
        /// hold at least 256 bytes. externPage is replaced by a new array, so the array the caller
        /// passed in is never written. preWriteIntern needs 256 bytes and preWriteExtern at least
        /// four, because they are compared with the new content to set the flags in external bytes
        /// 5 and 6.
        /// </summary>
        public void t3DeviceDataToByteArray(ref byte[] internPage, ref byte[] externPage, byte[] preWriteIntern, byte[] preWriteExtern)
        {
            int i;

            // Every byte starts as 0xFF, so gaps such as 13–15, 84–139 and 171–254 stay at that
            // value.
            for (i = 0; i < 256; i++)
            {
                internPage[i] = 0xFF;
            }

            // Copied from index 0 for the converter's output length; the reader takes 10 bytes
            // here.
            byte[] deviceNumber = PELMEVO.General.convertStringToBytes(getDeviceNumber());

            for (int j = 0; j < deviceNumber.GetLength(0); j++)
            {
                internPage[j] = deviceNumber[j];
            }

            // Convert.ToByte throws OverflowException for a year before 2000 or after 2255,
            // because year minus 2000 would not fit a byte.
            internPage[10] = Convert.ToByte(this.getLastService().Day);
            internPage[11] = Convert.ToByte(this.getLastService().Month);
            internPage[12] = Convert.ToByte(this.getLastService().Year - 2000);

            byte[] selectedReflDALVITIX = this.getReflectorSelectDALVITIXInBytes();

            internPage[16] = selectedReflDALVITIX[0];
            internPage[17] = selectedReflDALVITIX[1];
            internPage[18] = selectedReflDALVITIX[2];
            internPage[19] = this.getGPSEnabledByDALVITIX();

            short[,] reflOffsets = this.getReflOffsets();

            TypeDef.getChoosenReflector(internPage, 16);

            int n = 0;
            byte[] offset;
            for (i = 0; i < 16; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // Entries beyond the array's bounds are skipped. Because n advances only on a
                    // write, a smaller array packs from byte 20 without gaps; a 16×2 array fills
                    // exactly 20–83.
                    if (i < reflOffsets.GetLength(0) && j < reflOffsets.GetLength(1))
                    {
                        offset = PELMEVO.General.convertInt16ToBytes(reflOffsets[i, j]);
                        // Element 1 of the converted pair goes to the lower address and element 0
                        // to the next. The same order is used for every multi-byte field below.
                        internPage[20 + (n++)] = offset[1];
                        internPage[20 + (n++)] = offset[0];
                    }
                }
            }

            short[] nullOffsets = this.GetNullOffsets();

            n = 0;
            // Each null offset i goes to 140+2i and 141+2i, so four entries end at 147.
            for (i = 0; i < nullOffsets.GetLength(0); i++)
            {
                offset = PELMEVO.General.convertInt16ToBytes(nullOffsets[i]);
                internPage[140 + (n++)] = offset[1];
                internPage[140 + (n++)] = offset[0];
            }

            // Only the first two firmware bytes are written, to 148 and 149, which the reader
            // joins as "major.minor".
            internPage[148] = this.getFirmwareBytes()[0];
            internPage[149] = this.getFirmwareBytes()[1];

            internPage[150] = this.getAkkuMaxTemp();

            internPage[151] = this.getMaxChargingVoltage();

            internPage[152] = this.getChargingCurrent();

            internPage[153] = this.getFlashVersion();

            internPage[154] = this.getFilterHertz();

            // Entries 0–7 are indexed directly, so the array needs at least eight values.
            ushort[] capacitorValues = this.getCapacitorValues();

            byte[] capacitance1 = PELMEVO.General.convertUInt16ToBytes(capacitorValues[0]);
            internPage[155] = capacitance1[1];
            internPage[156] = capacitance1[0];

            byte[] capacitance2 = PELMEVO.General.convertUInt16ToBytes(capacitorValues[1]);
            internPage[157] = capacitance2[1];
            internPage[158] = capacitance2[0];

            byte[] capacitance3 = PELMEVO.General.convertUInt16ToBytes(capacitorValues[2]);
            internPage[159] = capacitance3[1];
            internPage[160] = capacitance3[0];

            byte[] capacitance4 = PELMEVO.General.convertUInt16ToBytes(capacitorValues[3]);
            internPage[161] = capacitance4[1];
            internPage[162] = capacitance4[0];

            byte[] capacitance5 = PELMEVO.General.convertUInt16ToBytes(capacitorValues[4]);
            internPage[163] = capacitance5[1];
            internPage[164] = capacitance5[0];

            byte[] capacitance6 = PELMEVO.General.convertUInt16ToBytes(capacitorValues[5]);
            internPage[165] = capacitance6[1];
            internPage[166] = capacitance6[0];

            byte[] capacitance7 = PELMEVO.General.convertUInt16ToBytes(capacitorValues[6]);
            internPage[167] = capacitance7[1];
            internPage[168] = capacitance7[0];

            byte[] capacitance8 = PELMEVO.General.convertUInt16ToBytes(capacitorValues[7]);
            internPage[169] = capacitance8[1];
            internPage[170] = capacitance8[0];

            // The CRC is written last and as stored, so the comparison below sees the complete
            // page.
            internPage[255] = this.getCRC();

            // check if output of MEASUR-AID internal memory is changed
            bool pageZeroChanged = false;
            // Must run after every internPage write. Any single differing byte marks page 0 as
            // changed.
            for (i = 0; i < 256; i++)
            {
                if (internPage[i] != preWriteIntern[i])
                {
                    pageZeroChanged = true;
                }
            }

            // if it is forced force update pageZero too
            if (this.getUpdatePage0())
            {
                pageZeroChanged = true;
            }

            byte[] bytes;

            /**
             * Memory dump external page
             */

            externPage = new byte[256];

            // Like the internal page, every byte starts as 0xFF, so unwritten bytes such as 91 and
            // 122–255 keep that value.
            for (i = 0; i < 256; i++)
            {
                externPage[i] = 255;
            }

            externPage[0] = this.getLanguage();

            // Customer reflector bytes go to 1–3, the only bytes compared against preWriteExtern
            // below.
            externPage[1] = this.getReflectorSelectCustomerInBytes()[0];
            externPage[2] = this.getReflectorSelectCustomerInBytes()[1];
            externPage[3] = this.getReflectorSelectCustomerInBytes()[2];
            externPage[4] = this.getDisplay();
            externPage[5] = this.getUpdatePage0AsByte();

            // force if internalMemory is changed
            if (pageZeroChanged)
            {
                externPage[5] = 0x01;
            }

            bool pageOneChanged = false;
            // Only bytes 1–3 are compared, so a change to any other external byte does not raise
            // byte 6.
            for (i = 0; i < 3; i++)
            {
                if (externPage[1 + i] != preWriteExtern[1 + i])
                {
                    pageOneChanged = true;
                }
            }

            if (pageOneChanged || this.getUpdatePage1Refl())
            {
                externPage[6] = 0x01;
            }
            else
            {
                externPage[6] = 0x00;
            }

            // Written as stored, with no comparison against the pre-write page.
            externPage[7] = this.getUpdatePage1MeasProcAsByte();

            int year = this.getLastT3Sync().Year;
            // Years above 100 count as full years and drop 2000, so 2030 becomes 30. A year of 100
            // or less is written as is. A year from 101 to 1999 goes negative and Convert.ToByte
            // throws OverflowException.
            if (year > 100)
            {
                year -= 2000;
            }

            externPage[8] = Convert.ToByte(year);
            externPage[9] = Convert.ToByte(this.getLastT3Sync().Month);
            externPage[10] = Convert.ToByte(this.getLastT3Sync().Day);
            externPage[11] = Convert.ToByte(this.getLastT3Sync().Hour);
            externPage[12] = Convert.ToByte(this.getLastT3Sync().Minute);
            externPage[13] = Convert.ToByte(this.getLastT3Sync().Second);

            year = this.getLastPCSync().Year;
            if (year > 100)
            {
                year -= 2000;
            }

            externPage[14] = Convert.ToByte(year);
            externPage[15] = Convert.ToByte(this.getLastPCSync().Month);
            externPage[16] = Convert.ToByte(this.getLastPCSync().Day);
            externPage[17] = Convert.ToByte(this.getLastPCSync().Hour);
            externPage[18] = Convert.ToByte(this.getLastPCSync().Minute);
            externPage[19] = Convert.ToByte(this.getLastPCSync().Second);

            uint[] reflectorCounter = this.getReflectorCounter();

            // Entry 0 goes to 20–22 as elements 2, 1 and 0 of the converted bytes; element 3 is
            // not written.
            bytes = PELMEVO.General.convertUInt32ToBytes(reflectorCounter[0]);

            externPage[20] = bytes[2];
            externPage[21] = bytes[1];
            externPage[22] = bytes[0];

            n = 0;
            // 279 − 256 = 23, so entries 1–15 land at external bytes 23–67, which are image
            // offsets 279–323 in the reader.
            for (i = 1; i < 16; i++)
            {
                bytes = PELMEVO.General.convertUInt32ToBytes(reflectorCounter[i]);

                externPage[279 + (n++) - 256] = bytes[2];
                externPage[279 + (n++) - 256] = bytes[1];
                externPage[279 + (n++) - 256] = bytes[0];
            }

            // convertToUInt16 turns the list count into the two bytes at 83–84, the position the
            // reader loads as the last data-set position.
            ushort dataSetCount = PELMEVO.General.convertToUInt16(getDataSets().Count);
            bytes = PELMEVO.General.convertUInt16ToBytes(dataSetCount);
            externPage[83] = bytes[1];
            externPage[84] = bytes[0];

            externPage[85] = this.getSelectedRefl();

            externPage[86] = this.getPosRawData();

            externPage[87] = this.getUnit();

            externPage[88] = this.getDebugStatus();

            externPage[89] = this.getGPSEnabledByCustomer();

            externPage[90] = this.getLighting();

            externPage[92] = this.getTimeZone();

            byte[] friendlyName = PELMEVO.General.convertStringToBytes(this.getFriendlyName());

            // The reader takes 20 bytes from 93. Unused positions keep 0xFF, and a longer name
            // runs into bytes 113 onward, which the next lines overwrite.
            for (n = 0; n < friendlyName.GetLength(0); n++)
            {
                externPage[93 + n] = friendlyName[n];
            }

            externPage[113] = this.getTakeFriendlyName();

            externPage[114] = this.getTakeRawDataFromUSB();

            ushort[] hardIronOffset = this.getHardIronOffset();

            // Each offset is converted twice, once per byte. Element 1 again goes to the lower
            // address.
            externPage[115] = PELMEVO.General.convertUInt16ToBytes(hardIronOffset[0])[1];
            externPage[116] = PELMEVO.General.convertUInt16ToBytes(hardIronOffset[0])[0];

            externPage[117] = PELMEVO.General.convertUInt16ToBytes(hardIronOffset[1])[1];
            externPage[118] = PELMEVO.General.convertUInt16ToBytes(hardIronOffset[1])[0];

            externPage[119] = PELMEVO.General.convertUInt16ToBytes(hardIronOffset[2])[1];
            externPage[120] = PELMEVO.General.convertUInt16ToBytes(hardIronOffset[2])[0];

            // The last field written; everything from 122 on remains 0xFF.
            externPage[121] = this.getUseVibrationAsByte();
        }


        /// <summary>
        /// Decodes the charging records in t3LoadInfoBuffer, which the caller must fill first. The
        /// position byte at 512 is copied into every entry. Records start at 528 (16 + 256 + 256)
        /// and are 16 bytes apart, so a 768-byte buffer yields (768 − 528) / 16 = 15 entries. Byte
        /// 15 of each record and buffer bytes 0–511 and 513–527 are not read here.
        /// </summary>
        public List<T3LoadingInfo> byteArrayToT3LoadingInfo()
        {
            List<T3LoadingInfo> retList = new List<T3LoadingInfo>();

            byte actPos = this.t3LoadInfoBuffer[512];

            for (var i = 16 + 256 + 256; i < this.t3LoadInfoBuffer.GetLength(0); i += 16)
            {
                // Within a record, offsets 0–13 hold seven two-byte values and offset 14 is a
                // single byte.
                ushort actRuntime = PELMEVO.General.convertBytesToUInt16(this.t3LoadInfoBuffer[i + 0], this.t3LoadInfoBuffer[i + 1]);
                short deltaU = PELMEVO.General.convertBytesToInt16(this.t3LoadInfoBuffer[i + 2], this.t3LoadInfoBuffer[i + 3]);
                short deltaT = PELMEVO.General.convertBytesToInt16(this.t3LoadInfoBuffer[i + 4], this.t3LoadInfoBuffer[i + 5]);
                short startT = PELMEVO.General.convertBytesToInt16(this.t3LoadInfoBuffer[i + 6], this.t3LoadInfoBuffer[i + 7]);
                short actT = PELMEVO.General.convertBytesToInt16(this.t3LoadInfoBuffer[i + 8], this.t3LoadInfoBuffer[i + 9]);
                ushort akkuU = PELMEVO.General.convertBytesToUInt16(this.t3LoadInfoBuffer[i + 10], this.t3LoadInfoBuffer[i + 11]);
                ushort networkU = PELMEVO.General.convertBytesToUInt16(this.t3LoadInfoBuffer[i + 12], this.t3LoadInfoBuffer[i + 13]);
                byte fullReason = this.t3LoadInfoBuffer[i + 14];

                retList.Add(new T3LoadingInfo(actPos, actRuntime, deltaU, deltaT, startT, actT, akkuU, networkU, fullReason));
            }

            return retList;
        }
    }
 }

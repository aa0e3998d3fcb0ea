/*
 * Holds one device's settings in memory as plain fields, with a getter and setter for each. The
 * fields form an internal group replaced in one call by setInternalSettings and an external group
 * replaced by setExternalSettings. A new object starts with the defaults from init, several of
 * them fixed-size arrays. The accessors that do real work convert between forms: reflector flag
 * arrays are packed into three bytes or turned into booleans, byte flags are read as booleans, the
 * firmware string is split into two bytes, and the display value is capped on read. Array setters
 * keep the caller's array itself, so later changes to it show up here.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace IxdeNix
{
    public class T3DeviceData
    {
        /// <summary>
        /// Fields from deviceNo through crc form the group that setInternalSettings replaces in one
        /// call.
        /// </summary>
        private string deviceNo;
        private DateTime lastService;
        private byte[] reflectorSelectedDALVITIX;
        private byte gpsEnabledByDALVITIX;
        private Int16[,] reflOffsets;
        private Int16[] nullOffsets;
        private string firmware;
        private byte akkuMaxTemp;
        private byte maxChargingVoltage;
        private byte chargingCurrent;
        private byte flashVersion;
        private byte filterHertz;
        private ushort[] capacitorValues;
        private byte crc;
        /// <summary>
        /// Fields from lang through useVibration form the group that setExternalSettings replaces.
        /// </summary>
        private byte lang;
        private byte[] reflectorSelectedCustomer;
        private byte display;
        private byte updatePage0;
        private byte updatePage1Refl;
        private byte updatePage1MeasProcs;
        private DateTime lastT3Sync;
        private DateTime lastPCSync;
        private uint[] reflectorCounter;
        private UInt16 posLastDataSet;
        private byte selectedRefl;
        private byte posRawData;
        private byte unit;
        private byte debugStatus;
        private byte gpsEnabledByCustomer;
        private byte lighting;
        private byte timeZone;
        private string friendlyName;
        private byte takeFriendlyName;
        private byte takeRawDataFromUSB;
        private ushort[] hardIronOffset;
        private byte useVibration;

        public T3DeviceData()
        {
            init();
        }

        private void init()
        {
            this.deviceNo = "";
            this.lastService = TypeDef.minimalDate;
            // One flag byte per reflector, 0 or 1. Sixteen entries fill two of the three bytes
            // that getReflectorSelectedDALVITIXInBytes produces.
            this.reflectorSelectedDALVITIX = new byte[16];
            this.gpsEnabledByDALVITIX = 0;
            // Sixteen rows of two offsets each. The setters may replace this with an array of any
            // shape.
            this.reflOffsets = new Int16[16, 2];
            this.nullOffsets = new Int16[4];
            this.firmware = "";
            this.akkuMaxTemp = 0;
            this.maxChargingVoltage = 0;
            this.chargingCurrent = 0;
            this.flashVersion = 0;
            // filterHertz and capacitorValues get nonzero defaults. getCapacitorValues falls back
            // to the same eight values of 1000 if the field is later set to null.
            this.filterHertz = 50;
            this.capacitorValues = new ushort[8] { 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000 };
            this.crc = 0;
            // 1 is the value setLanguage(string) stores for German names, so a new object reports
            // German.
            this.lang = 1;
            // One flag byte per entry in the first dimension of TypeDef.reflectorT3.
            this.reflectorSelectedCustomer = new byte[TypeDef.reflectorT3.GetLength(0)];
            this.display = 0;
            this.updatePage0 = 0;
            this.updatePage1Refl = 0;
            this.updatePage1MeasProcs = 0;
            this.lastT3Sync = TypeDef.minimalDate;
            this.lastPCSync = TypeDef.minimalDate;
            this.reflectorCounter = new uint[16];
            this.posLastDataSet = 0;
            this.selectedRefl = 0;
            this.posRawData = 0;
            this.unit = 0;
            this.debugStatus = 0;
            this.gpsEnabledByCustomer = 0;
            this.lighting = 0;
            this.timeZone = 0;
            this.friendlyName = "";
            this.takeFriendlyName = 0;
            this.takeRawDataFromUSB = 0;
            this.hardIronOffset = new ushort[3];
            this.useVibration = 0;
        }

        /// <summary>
        /// Replaces the internal group as a whole. Arrays are kept by reference, not copied, and no
        /// lengths are checked, so the packing and offset readers see whatever sizes were passed.
        /// </summary>
        public void setInternalSettings(string deviceNo, DateTime lastService, byte[] reflectorSelectedDALVITIX, byte gpsEnabledByDALVITIX, Int16[,] reflOffsets,
                                Int16[] nullOffsets, string firmware, byte akkuMaxTemp, byte maxChargingVoltage, byte chargingCurrent, byte flashVersion,
                                byte filterHertz, ushort[] capacitorValues, byte crc)
        {
            this.deviceNo = deviceNo;
            this.lastService = lastService;
            this.reflectorSelectedDALVITIX = reflectorSelectedDALVITIX;
            this.gpsEnabledByDALVITIX = gpsEnabledByDALVITIX;
            this.reflOffsets = reflOffsets;
            this.nullOffsets = nullOffsets;
            this.firmware = firmware;
            this.akkuMaxTemp = akkuMaxTemp;
            this.maxChargingVoltage = maxChargingVoltage;
            this.chargingCurrent = chargingCurrent;
            this.flashVersion = flashVersion;
            this.filterHertz = filterHertz;
            this.capacitorValues = capacitorValues;
            this.crc = crc;
        }

        /// <summary>
        /// Replaces the external group as a whole, again keeping the passed arrays by reference.
        /// </summary>
        public void setExternalSettings(byte lang, byte[] reflectorSelectedCustomer, byte display, byte updatePage0, byte updatePage1Refl,
                                byte updatePage1MeasProcs, DateTime lastT3Sync, DateTime lastPCSync, uint[] reflectorCounter, UInt16 posLastDataSet,
                                byte selectedRefl, byte posRawData, byte unit, byte debugStatus, byte gpsEnabledByCustomer, byte lighting, byte timeZone,
                                string friendlyName, byte takeFriendlyName, byte takeRawDataFromUSB, ushort[] hardIronOffset, byte useVibration)
        {
            this.lang = lang;
            this.reflectorSelectedCustomer = reflectorSelectedCustomer;
            this.display = display;
            this.updatePage0 = updatePage0;
            this.updatePage1Refl = updatePage1Refl;
            this.updatePage1MeasProcs = updatePage1MeasProcs;
            this.lastT3Sync = lastT3Sync;
            this.lastPCSync = lastPCSync;
            this.reflectorCounter = reflectorCounter;
            this.posLastDataSet = posLastDataSet;
            this.selectedRefl = selectedRefl;
            this.posRawData = posRawData;
            this.unit = unit;
            this.debugStatus = debugStatus;
            this.gpsEnabledByCustomer = gpsEnabledByCustomer;
            this.lighting = lighting;
            this.timeZone = timeZone;
            this.friendlyName = friendlyName;
            this.takeFriendlyName = takeFriendlyName;
            this.takeRawDataFromUSB = takeRawDataFromUSB;
            this.hardIronOffset = hardIronOffset;
            this.useVibration = useVibration;
        }

        public void setDeviceNumber(string deviceNo)
        {
            this.deviceNo = deviceNo;
        }

        public string getDeviceNumber()
        {
            return this.deviceNo;
        }

        public void setLastService(DateTime lastService)
        {
            this.lastService = lastService;
        }

        public DateTime getLastService()
        {
            return this.lastService;
        }

        public string getLastService(string dateFormat)
        {
            // Formats with DateTime.ToString, so the format string follows .NET date format rules,
            // e.g. "yyyy-MM-dd". getLastT3Sync and getLastPCSync format the same way.
            return this.lastService.ToString(dateFormat);
        }

        public void setReflectorSelectedDALVITIX(byte[] reflectorSelectedDALVITIX)
        {
            this.reflectorSelectedDALVITIX = reflectorSelectedDALVITIX;
        }

        public byte[] getReflectorSelectedDALVITIXInBytes()
        {
            byte[] refl = new byte[3];
            for (int i = 0; i < refl.GetLength(0); i++)
            {
                refl[i] = 0;
            }

            for (int i = 0; i < reflectorSelectedDALVITIX.GetLength(0); i++)
            {
                // Flag i is added as bit i % 8 of byte 2 - i / 8, so the lowest flags land in the
                // last byte. Example: flags 0 and 9 set give refl[2] = 1 and refl[1] = 2, result
                // {0, 2, 1}. A flag value of 2 or more adds a larger amount and can push the byte
                // past 255, making Convert.ToByte throw OverflowException. A flag index of 24 or
                // more computes index -1.
                refl[2 - (i / 8)] += Convert.ToByte(reflectorSelectedDALVITIX[i] * Math.Pow(2, i % 8));
            }

            return refl;
        }

        public bool[] getReflectorSelectedDALVITIX()
        {
            bool[] refl = new bool[reflectorSelectedDALVITIX.GetLength(0)];
            for (int i = 0; i < reflectorSelectedDALVITIX.GetLength(0); i++)
            {
                // Any nonzero byte becomes true, not just 1.
                refl[i] = Convert.ToBoolean(reflectorSelectedDALVITIX[i]);
            }

            return refl;
        }

        public void setGPSEnabledByDALVITIX(byte gpsEnabledByDALVITIX)
        {
            this.gpsEnabledByDALVITIX = gpsEnabledByDALVITIX;
        }

        public void setGPSEnabledByDALVITIX(bool enabled)
        {
            // Stores true as 1 and false as 0, the same byte form the byte overload takes.
            this.gpsEnabledByDALVITIX = Convert.ToByte(enabled);
        }

        public byte getGPSEnabledByDALVITIX()
        {
            return this.gpsEnabledByDALVITIX;
        }

        public bool isGPSEnabledByDALVITIX()
        {
            return Convert.ToBoolean(this.gpsEnabledByDALVITIX);
        }

        public void setReflOffset(short[,] reflOffsets)
        {
            this.reflOffsets = reflOffsets;
        }

        public Int16[,] getReflOffsets()
        {
            return this.reflOffsets;
        }

        public void setNullOffsets(short[] nullOffsets)
        {
            this.nullOffsets = nullOffsets;
        }

        public Int16[] getNullOffsets()
        {
            return this.nullOffsets;
        }

        public void setFirmware(string firmware)
        {
            this.firmware = firmware;
        }

        public string getFirmware()
        {
            return this.firmware;
        }

        public byte[] getFirmwareBytes()
        {
            byte[] fw = new byte[2];
            // Takes the first two dot-separated parts only, e.g. "2.15" gives {2, 15} and "1.2.3"
            // gives {1, 2}. The string needs at least two parts, each 0 to 255. The default empty
            // string makes Convert.ToByte throw FormatException, a string without a dot gives
            // IndexOutOfRangeException, and a part such as "300" gives OverflowException.
            fw[0] = Convert.ToByte(this.firmware.Split('.')[0]);
            fw[1] = Convert.ToByte(this.firmware.Split('.')[1]);

            return fw;
        }

        public void setAkkuMaxTemp(byte akkuMaxTemp)
        {
            this.akkuMaxTemp = akkuMaxTemp;
        }

        public byte getAkkuMaxTemp()
        {
            return this.akkuMaxTemp;
        }

        public void setMaxChargingVoltage(byte maxChargingVoltage)
        {
            this.maxChargingVoltage = maxChargingVoltage;
        }

        public byte getMaxChargingVoltage()
        {
            return maxChargingVoltage;
        }

        public void setChargingVoltage(byte chargingCurrent)
        {
            this.chargingCurrent = chargingCurrent;
        }

        public byte getChargingCurrent()
        {
            return this.chargingCurrent;
        }

        public void setFlashVersion(byte flashVersion)
        {
            this.flashVersion = flashVersion;
        }

        public byte getFlashVersion()
        {
            return this.flashVersion;
        }

        public void setFilterHertz(byte filterHertz)
        {
            this.filterHertz = filterHertz;
        }

        public byte getFilterHertz()
        {
            return this.filterHertz;
        }

        public void setCapacitorValues(ushort[] capacitorValues)
        {
            this.capacitorValues = capacitorValues;
        }

        public ushort[] getCapacitorValues()
        {
            // Refills the defaults from init when a setter stored null, so callers always get an
            // array. The refilled array is kept in the field.
            if (this.capacitorValues == null)
            {
                this.capacitorValues = new ushort[8] { 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000 };
            }
            return this.capacitorValues;
        }

        public void setCRC(byte crc)
        {
            this.crc = crc;
        }

        public byte getCRC()
        {
            return this.crc;
        }

        public void setLanguage(byte lang)
        {
            this.lang = lang;
        }

        public void setLanguage(string lang)
        {
            // Matching is exact and case-sensitive, so "german" or " De" match nothing. An unknown
            // name leaves lang unchanged rather than resetting it. German names store 1 and
            // English names store 0.
            if (lang.Equals("Ger") || lang.Equals("German") || lang.Equals("Deutsch") || lang.Equals("De"))
            {
                this.lang = 1;
            }
            else if (lang.Equals("Eng") || lang.Equals("English") || lang.Equals("Englisch") || lang.Equals("En"))
            {
                this.lang = 0;
            }
        }

        public byte getLanguage()
        {
            return this.lang;
        }

        public string getLanguageName()
        {
            // Compares against the Language enum values. Any other stored byte gives null, so
            // callers must handle a null name.
            if (lang == (int)Language.German)
                return "German";
            else if (lang == (int)Language.English)
                return "English";
            else
                return null;
        }

        public void setReflectorSelectedCustomer(byte[] reflectorSelectedCustomer)
        {
            this.reflectorSelectedCustomer = reflectorSelectedCustomer;
        }

        /// <summary>
        /// Uses the same packing as getReflectorSelectedDALVITIXInBytes, so it has the same rules:
        /// flags must be 0 or 1 and there can be at most 24 of them.
        /// </summary>
        public byte[] getReflectorSelectedCustomerInBytes()
        {
            byte[] refl = new byte[3];
            for (int i = 0; i < refl.GetLength(0); i++)
            {
                refl[i] = 0;
            }

            for (int i = 0; i < reflectorSelectedCustomer.GetLength(0); i++)
            {
                refl[2 - (i / 8)] += Convert.ToByte(reflectorSelectedCustomer[i] * Math.Pow(2, i % 8));
            }

            return refl;
        }

        public bool[] getReflectorSelectedCustomer()
        {
            // The length follows the stored array, which after setReflectorSelectedCustomer need
            // not match the TypeDef.reflectorT3 count.
            bool[] refl = new bool[reflectorSelectedCustomer.GetLength(0)];
            for (int i = 0; i < reflectorSelectedCustomer.GetLength(0); i++)
            {
                refl[i] = Convert.ToBoolean(reflectorSelectedCustomer[i]);
            }

            return refl;
        }

        public void setDisplay(byte display)
        {
            this.display = display;
        }

        public byte getDisplay()
        {
            // Caps on read only. The setter stores any byte, so a stored 150 reads back as 100
            // while the field keeps 150.
            return Math.Min(this.display, (byte)100);
        }

        public void setUpdatePage0(byte updatePage0)
        {
            this.updatePage0 = updatePage0;
        }

        /// <summary>
        /// Each update page flag has a byte view and a bool view over the same field. Reads through
        /// the bool getter treat any nonzero byte as true.
        /// </summary>
        public void setUpdatePage0(bool updatePage0)
        {
            this.updatePage0 = Convert.ToByte(updatePage0);
        }

        public byte getUpdatePage0AsByte()
        {
            return this.updatePage0;
        }

        public bool getUpdatePage0()
        {
            return Convert.ToBoolean(this.updatePage0);
        }

        public void setUpdatePage1Refl(byte updatePage1Refl)
        {
            this.updatePage1Refl = updatePage1Refl;
        }

        public void setUpdatePage1Refl(bool updatePage1Refl)
        {
            this.updatePage1Refl = Convert.ToByte(updatePage1Refl);
        }

        public byte getUpdatePage1ReflAsByte()
        {
            return this.updatePage1Refl;
        }

        public bool getUpdatePage1Refl()
        {
            return Convert.ToBoolean(this.updatePage1Refl);
        }

        public void setUpdatePage1MeasProc(byte updatePage1MeasProc)
        {
            this.updatePage1MeasProcs = updatePage1MeasProc;
        }

        public void setUpdatePage1MeasProc(bool updatePage1MeasProc)
        {
            this.updatePage1MeasProcs = Convert.ToByte(updatePage1MeasProc);
        }

        public byte getUpdatePage1MeasProcAsByte()
        {
            return this.updatePage1MeasProcs;
        }

        public bool getUpdatePage1MeasProc()
        {
            return Convert.ToBoolean(this.updatePage1MeasProcs);
        }

        public void setLastT3Sync(DateTime lastT3Sync)
        {
            this.lastT3Sync = lastT3Sync;
        }

        public DateTime getLastT3Sync()
        {
            return this.lastT3Sync;
        }

        public string getLastT3Sync(string dateFormat)
        {
            return this.lastT3Sync.ToString(dateFormat);
        }

        public void setLastPCSync(DateTime lastPCSync)
        {
            this.lastPCSync = lastPCSync;
        }

        public DateTime getLastPCSync()
        {
            return this.lastPCSync;
        }

        public string getLastPCSync(string dateFormat)
        {
            return this.lastPCSync.ToString(dateFormat);
        }

        public void setReflectorCounter(uint[] reflectorCounter)
        {
            // Kept by reference with whatever length was passed; only init guarantees sixteen
            // entries.
            this.reflectorCounter = reflectorCounter;
        }

        public uint[] getReflectorCounter()
        {
            return this.reflectorCounter;
        }

        public void setPosLastDataSet(ushort posLastDataSet)
        {
            this.posLastDataSet = posLastDataSet;
        }

        public ushort getPosLastDataSet()
        {
            return this.posLastDataSet;
        }

        public void setSelectedRefl(byte selectedRefl)
        {
            this.selectedRefl = selectedRefl;
        }

        public byte getSelectedRefl()
        {
            return this.selectedRefl;
        }

        public void setPosRawData(byte posRawData)
        {
            this.posRawData = posRawData;
        }

        public byte getPosRawData()
        {
            return this.posRawData;
        }

        public void setUnit(byte unit)
        {
            this.unit = unit;
        }

        public byte getUnit()
        {
            return this.unit;
        }

        public void setDebugStatus(byte status)
        {
            this.debugStatus = status;
        }

        public byte getDebugStatus()
        {
            return this.debugStatus;
        }

        public void setGPSEnabledByCustomer(byte gpsEnabledByCustomer)
        {
            this.gpsEnabledByCustomer = gpsEnabledByCustomer;
        }

        public byte getGPSEnabledByCustomer()
        {
            return this.gpsEnabledByCustomer;
        }

        public void setLighting(byte light)
        {
            this.lighting = light;
        }

        public byte getLighting()
        {
            return this.lighting;
        }

        public void setTimeZone(byte timeZone)
        {
            this.timeZone = timeZone;
        }

        public byte getTimeZone()
        {
            return this.timeZone;
        }

        public void setFriendlyName(string name)
        {
            this.friendlyName = name;
        }

        public string getFriendlyName()
        {
            return this.friendlyName;
        }

        public void setTakeFriendlyName(byte inSet)
        {
            this.takeFriendlyName = inSet;
        }

        public byte getTakeFriendlyName()
        {
            return this.takeFriendlyName;
        }

        public void setTakeRawDataFromUSB(byte inTake)
        {
            this.takeRawDataFromUSB = inTake;
        }

        public byte getTakeRawDataFromUSB()
        {
            return this.takeRawDataFromUSB;
        }

        public void setHardIronOffset(ushort[] hardIronOffset)
        {
            // Stored as passed with no length check; init supplies three entries.
            this.hardIronOffset = hardIronOffset;
        }

        public ushort[] getHardIronOffset()
        {
            return this.hardIronOffset;
        }

        public void setUseVibration(byte useVibration)
        {
            this.useVibration = useVibration;
        }

        public byte getUseVibration()
        {
            return this.useVibration;
        }
    }
}

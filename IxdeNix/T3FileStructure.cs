using System;

namespace IxdeNix
{
    public class T3FileStructure
    {
        // Anzahl Sensoren
        public const int SEN = 4;
        // Anzahl Windows
        public const int WINDOWS = 6;

        // Bytegröße aller Settings
        public const int SIZE_SETTINGS = 768;
        // Bytegröße der internen Settings
        public const int SIZE_SETTINGS_INTERN = 256;
        // Bytegröße der externen Settings
        public const int SIZE_SETTINGS_EXTERN = 256;
        // Größe eines Datensatzes (bleibt in der neuen Version auch!)
        public const int SIZE_DATASETS = 32;
        // Größe der Rohdaten (Bytes) einer Messung
        public const int SIZE_RAWDATA = 9728;

        // maximale Anzahl von Messungsbeschreibungen
        public const int COUNT_MEASPROC = 304;
        // maximale Anzahl von Datensätzen
        public const int COUNT_DATASETS = 5000;
        // maximale Anzahl der gespeicherten Rohdaten-Messungen
        public const int COUNT_RAWDATA = 90;
        // maximale Anzahl von Messungspunkten
        public const int MEASPOINTS_COUNT = 200;
        // Anzahl der Reflektorarten
        public const int REFLECTOR_KIND_COUNT = 16;

        // Maximal vorhandene Offsets
        public const int OFFSET_MAX = 20;
        // Anzahl der vorhandenen Offset-Anteile
        public const int OFFSET_KIND_COUNT = 2;

        // Dateilänge in Byte
        public const int FILE_SIZE = 1046016;

        // Leer-Byte
        public const byte EMPTY_BYTE = 255;


        /**************************************************
         *        SETTINGS-POSITIONEN IN FILESTREAM       *
         **************************************************/

        // DALVITIX-GERÄT
        // --------------------------------------
        // Adresse im Gesamtstream
        public const int DEVICE_NO = 0;
        // Länge
        public const int DEVICE_LENGTH = 10;

        // letzter DALVITIX aktiver Reflektor
        // --------------------------------------
        // Adresse im Gesamtstream
        public const int LAST_SERVICE = 10;
        // Länge
        public const int LAST_SERVICE_LENGTH = 3;

        // Reflektor von DALVITIX
        // -----------------------------------------
        // Adresse im Gesamtstream
        public const int REFLECTOR_DALVITIX = 16;
        // Länge
        public const int REFLECTOR_DALVITIX_LENGTH = 3;

        // GPS von DALVITIX
        // -------------------------
        // Adresse im Gesamtstream
        public const int GPS_DALVITIX = 19;

        // Offsets aller Reflektoren
        // -------------------------
        // Adresse im Gesamtstream
        public const int FIRST_REFLECOTR_OFFSET = 20;
        // Länge
        public const int REFLECOTR_OFFSET_LENGTH = 2;

        // Nulloffsets
        // -------------------------
        // Adresse im Gesamtstream
        public const int NULLOFFSETS = 140;
        /// <summary>
        /// Eight bytes from NULLOFFSETS = 140 end exactly at FIRMWARE = 148. A longer field would
        /// overwrite the firmware byte, and TEMP and the single-byte fields after it would follow.
        /// All settings from here up to CAPACITOR must stay packed in this order. CAPACITOR = 155
        /// with 16 bytes ends at 170, which is still below CRC = 255.
        /// </summary>
        public const int NULLOFFSETS_LENGTH = 8;

        // Firmware
        // -------------------------
        // Adresse im Gesamtstream
        public const int FIRMWARE = 148;

        // Temperatur
        // -------------------------
        // Adresse im Gesamtstream
        public const int TEMP = 150;

        // Messung der maximalen Batterie-Spannung (POR)
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int MAX_U = 151;

        // Akku-Ladung in Prozent (0-100)
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int CHARGE_MAX = 152;

        // Version des Flash
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int VERSION_FLASH = 153;

        // Filter für Hertzanzahl der Signale
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int FILTER_HERTZ = 154;

        // Stärke des Störsignals für Super-Cap-Messung
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int CAPACITOR = 155;
        // Länge
        public const int CAPACITOR_LENGTH = 16;

        // CRC
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int CRC = 255;


        // Sprache des T3
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int LANGUAGE = 256;

        // von Benutzer eingestellter Reflektortyp
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int REFLECTOR_CUSTOMER = 257;
        // Länge
        public const int REFLECTOR_CUSTOMER_LENGTH = 3;

        // Kontrast-Displayeinstellung
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int DISPLAY_CONTRAST = 260;

        // Letzte Seite der Grundeinstellungen ist nicht von Datenübertragung betroffen, wird vom Controller genutzt
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int UPDATE_SETTINGS_PAGE0 = 261;

        // Letzte Seite der Reflektorliste ist nicht von Datenübertragung betroffen, wird vom Controller genutzt
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int UPDATE_REFLECTOR_SEL = 262;

        // Letzte Seite der Messbeschreibungen ist nicht von Datenübertragung betroffen, wird vom Controller genutzt
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int UPDATE_MEAS_PROC = 263;

        // letzte Synchronisierung dalvitix USB-T3
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int LAST_T3_USB_SYNC_Y = 264;
        // Adresse im Gesamtstream
        public const int LAST_T3_USB_SYNC_M = 265;
        // Adresse im Gesamtstream
        public const int LAST_T3_USB_SYNC_D = 266;
        // Adresse im Gesamtstream
        public const int LAST_T3_USB_SYNC_H = 267;
        // Adresse im Gesamtstream
        public const int LAST_T3_USB_SYNC_MIN = 268;
        // Adresse im Gesamtstream
        public const int LAST_T3_USB_SYNC_S = 269;

        // letzte Synchronisierung dalvitix USB-PC
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int LAST_PC_USB_SYNC_Y = 270;
        // Adresse im Gesamtstream
        public const int LAST_PC_USB_SYNC_M = 271;
        // Adresse im Gesamtstream
        public const int LAST_PC_USB_SYNC_D = 272;
        // Adresse im Gesamtstream
        public const int LAST_PC_USB_SYNC_H = 273;
        // Adresse im Gesamtstream
        public const int LAST_PC_USB_SYNC_MIN = 274;
        // Adresse im Gesamtstream
        public const int LAST_PC_USB_SYNC_S = 275;

        // Anzahl von automatischen Ronden hintereinander
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int MEASCOUNT_AUTOMATIC_RONDE = 276;
        // Länge
        public const int MEASCOUNT_AUTOMATIC_RONDE_LENGTH = 3;

        // Anzahl von automatischen Messungen derselben Reflektoren
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int MEASCOUNT_REFL_START = 279;
        // Länge
        public const int MEASCOUNT_REFL_LENGTH = 3;

        // letzter Datensatz-Position (von COUNT_DATASETS)
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int POS_LAST_DATASET = 339;
        // Länge:
        public const int POS_LAST_DATASET_LENGTH = 2;

        // ausgewählter voreingestellter Reflektor für aktuelle Tour
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int CHOOSEN_REFL = 341;

        // Position der Position(Counter) für Rohdatenspeicherungen
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int POS_RAW_DATA = 342;

        // Flag: Halbautomatik-Messungen oder Tourablauf
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int UNIT = 343;

        // Diagnose-Einstellungen besitzen in T3-Firmware 1.5 noch keine Bedeutung
        // Zum Update wird der aktuelle Wert gespeichert
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int DEBUG_STATUS = 344;

        // Flag: Ausgabe von Servicedaten über Laserdistanz auf USB
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int GPS_CUSTOMER = 345;

        // vom Benutzer eingestellte Vordergrundbeleuchtung
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int LIGHTING = 346;

        // Zeitzone
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int TIMEZONE = 348;

        // Anzeigename des Geräts
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int FRIENDLY_NAME = 349;
        // Länge
        public const int FRIENDLY_NAME_LENGTH = 20;

        // Flag: USB-Synchro von T3 dalvitix USB - PC
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int TAKE_FRIENDLY_NAME = 369;

        // Flag: Aktualisierung im T3 von der SD-Card - PC
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int TAKE_RAW_DATA_FROM_USB = 370;

        // Offsets der Hard-Iron-Kalibrierung
        // -------------------------
        // Adresse im Gesamtstream
        public const int HARD_IRON_OFFSET = 371;
        // Länge
        public const int HARD_IRON_OFFSET_KIND_COUNT = 3;

        // Flag: Zugriff auf Vibrationsschalter
        // -----------------------------------------------------
        // Adresse im Gesamtstream
        public const int USE_VIBRATION = 377;

        /**************************************************
	     *        MESSUNGSPROZESS-POSITIONEN IN STREAM    *
	     **************************************************/
        
        // Position der ersten Messbeschreibung im Filestream
        public const int MEASPROC = 768;

        // Position der Punkt-ID in Bytes
        public const int MP_POSITION_MAIN_REL = 0;

        // Position der Punkt-ID-Nebennummer in Bytes
        public const int MP_POSITION_SUB_REL = 2;

        // Position der Einheit
        public const int MP_UNIT_REL = 4;

        // Position der Autobahn 
        public const int MP_HIGHWAY_REL = 5;
        /// <summary>
        /// The highway field covers relative bytes 5 to 9 of the 32-byte description.
        /// MP_GPS_DATA_REL starts at 16, so relative bytes 10 to 15 have no named field in this
        /// class. Extending this length past 11 would run into the GPS data. The absolute position
        /// of this field for description k is 768 + k * 32 + 5. For example, k = 10 gives 768 + 320
        /// + 5 = 1093.
        /// </summary>
        public const int MP_HIGHWAY_LENGTH = 5;

        // Position der GPS-Nummer
        public const int MP_GPS_DATA_REL = 16;
        /// <summary>
        /// The GPS data covers relative bytes 16 to 23 and ends right before MP_LAYER_REL = 24, so
        /// the two fields touch. Any growth here shifts the layer and axis bytes and everything
        /// after them. MP_REFLECTOR_ID_REL = 28 has to stay inside the 32-byte record, so no more
        /// than bytes 28 to 31 are left for it and anything placed after it. Reading past byte 31
        /// of description 303, the last one, would reach the first dataset at DATASET = 10496.
        /// </summary>
        public const int MP_GPS_DATA_LENGTH = 8;

        // Position der Fahrbahn 
        public const int MP_LAYER_REL = 24;

        // Position der Axis 
        public const int MP_AXIS_REL = 25;

        // Position der "Reflektor erkannt"
        public const int MP_REFLECTOR_ID_REL = 28;


        /////////////////////////////////////
        // DATENSATZ-POSITIONEN IN STREAM  //
        /////////////////////////////////////

        // Position vom ersten Datensatz im Datenstream
        public const int DATASET = 10496;

        // Byte-Position des Jahres im Datenstream
        public const int DS_YEAR_REL = 10;

        // Byte-Position des Monates im Datenstream
        public const int DS_MONTH_REL = 11;

        // Byte-Position des Tages im Datenstream
        public const int DS_DAY_REL = 12;

        // Byte-Position der Stunde im Datenstream
        public const int DS_HOUR_REL = 13;

        // Byte-Position der Minute im Datenstream
        public const int DS_MINUTE_REL = 14;

        // Byte-Position der Sekunde im Datenstream
        public const int DS_SECOND_REL = 15;

        // Byte-Position der Laserdistanz im Datenstream
        public const int DS_DEPTH_REL = 26;

        // Byte-Position der Messungsanzahl("Tachymeter") eines Reflektors im Datenstream
        public const int DS_MULTMEAS_REL = 29;

        // Byte-Position des Fehlercodes im Datenstream
        public const int DS_ERROR_CODE_REL = 31;

        /**************************************************
         *        RAWDATEN-POSITIONEN IN FILESTREAM       *
         **************************************************/

        // Position vom ersten Rohdaten im Stream
        public const int RAWDATA = 170496;

        ////////////////////////////////////
        //+++ Liste der Rohdaten +++++++++ 
        //+++ für eine Rohdaten-Zeitung +++ 

        // 1. Punkt für Berechnung in ns
        public const int U1POINT_REL = 32;

        // 2. Punkt für Berechnung in ns
        public const int U2POINT_REL = 33;

        // Anzahl oberhalb unterer Grenzspannung
        public const int COUNT_TOO_FAST_REL = 34;

        // Durch geometrische Auswertung ermittelter Reflektor,
        // keine grundsätzlichen Einstufung von Reflektoren
        public const int DETECTED_REFL_REL = 35;

        // Durch geometrische Auswertung ermittelte Fahrbahn
        public const int DETECTED_LAYER_REL = 36;

        // Byte-Position der Distanz im Datenstream
        public const int DISTANCE_REL = 37;

        // Länge der Rohdatenstruktur
        public const int RAWDATA_REL = 100;

    }
}

/*
 * Holds static lookup tables used throughout the program: reflector names read from the
 * ReflectorIDT3 enum, long and short names of layer codes and of axis-position codes in German,
 * English, Lithuanian and Dutch, and a minimum date. Each table is indexed by its code, so one
 * code picks the matching entry in every language; the parallel arrays of one kind have to keep
 * the same length and order. getChoosenReflector unpacks three bytes into one 0/1 flag per
 * reflector name.
 */
using System;
using System.Linq;

namespace IxdeNix
{
    /// <summary>
    /// Gemeinsame Tabellen der T3-Klassen: Reflektornamen, Schicht- und Achsnamen je Sprache
    /// (Index = Code) und das Mindestdatum fuer ungueltige Datumsbytes.
    /// </summary>
    public class TypeDef
    {
        // Mindestdatum; das Jahr wird als Jahr-2000 in ein Byte geschrieben
        public static DateTime minimalDate = new DateTime(2000, 1, 1);

        // Reflektornamen, Index = Reflektor-ID in der Reihenfolge von ReflectorIDT3
        public static string[] reflectorT3 = Enum.GetNames(typeof(ReflectorIDT3)).Take((int)ReflectorIDT3.Count).ToArray();

        // Schichtnamen, Codes 0..7 (siehe T3MeasProc.init)
        public static string[] layerDE = { "-", "Deck", "Deck-Binder", "Binder", "Binder-Trag", "Trag", "Deck-Trag", "Deck-Binder-Trag" };
        /// <summary>
        /// Same codes as layerDE in English; index 0, "-", stands for no layer in every language.
        /// </summary>
        public static string[] layerEN = { "-", "Surface", "Surface-Medium", "Medium", "Medium-Base", "Base", "Surface-Base", "Surface-Medium-Base" };
        public static string[] layerLT = { "-", "Viršutinis", "Viršutinis-Apatinis", "Apatinis", "Apatinis-Pagrindas", "Pagrindas", "Viršutinis-Pagrindas", "Viršutinis-Apatinis-Pagrindas" };
        public static string[] layerNL = { "-", "Toplaag", "Toplaag-Medium", "Medium", "Medium-Onderlaag", "Onderlaag", "Toplaag-Onderlaag", "Toplaag-Medium-Onderlaag" };

        /// <summary>
        /// Short names match the long names index for index: code 4 is "Binder-Trag" and "BT".
        /// </summary>
        public static string[] layerShortDE = { "-", "D", "DB", "B", "BT", "T", "DT", "DBT" };
        public static string[] layerShortEN = { "-", "S", "SM", "M", "MB", "Ba", "SB", "SMB" };
        public static string[] layerShortLT = { "-", "V", "VA", "A", "AP", "P", "VP", "VAP" };
        public static string[] layerShortNL = { "-", "Top", "TM", "M", "MO", "O", "TO", "TMO" };

        // Schichtnamen mit zweiter Tragschicht, Codes 0..12 (siehe T3MeasProc4Layer.init)
        public static string[] layerDE4Layer = { "-", "Deck", "Deck-Binder", "Binder", "Binder-Trag1", "Trag1", "Deck-Trag1", "Deck-Binder-Trag1",
                                                 "Binder-Trag1-Trag2", "Trag1-Trag2", "Trag2", "Deck-Trag1-Trag2", "Deck-Binder-Trag1-Trag2" };
        /// <summary>
        /// Codes 0 to 7 name the same combinations as the plain tables, with the base layer
        /// numbered 1; codes 8 to 12 add the combinations that include the second base layer.
        /// </summary>
        public static string[] layerEN4Layer = { "-", "Surface", "Surface-Medium", "Medium", "Medium-Base1", "Base1", "Surface-Base1", "Surface-Medium-Base1",
                                                 "Medium-Base1-Base2", "Base1-Base2", "Base2", "Surface-Base1-Base2", "Surface-Medium-Base1-Base2" };
        public static string[] layerLT4Layer = { "-", "Viršutinis", "Viršutinis-Apatinis", "Apatinis", "Apatinis-Pagrindas1", "Pagrindas1", "Viršutinis-Pagrindas1", "Viršutinis-Apatinis-Pagrindas1",
                                                 "Apatinis-Pagrindas1-Pagrindas2", "Pagrindas1-Pagrindas2", "Pagrindas2", "Viršutinis-Pagrindas1-Pagrindas2", "Viršutinis-Apatinis-Pagrindas1-Pagrindas2" };
        public static string[] layerNL4Layer = { "-", "Toplaag", "Toplaag-Medium", "Medium", "Medium-Onderlaag1", "Onderlaag1", "Toplaag-Onderlaag1", "Toplaag-Medium-Onderlaag1",
                                                 "Medium-Onderlaag1-Onderlaag2", "Onderlaag1-Onderlaag2", "Onderlaag2", "Toplaag-Onderlaag1-Onderlaag2", "Toplaag-Medium-Onderlaag1-Onderlaag2" };

        /// <summary>
        /// Short forms of the 13 four-layer codes, in the same order as the long names.
        /// </summary>
        public static string[] layerShortDE4Layer = { "-", "D", "DB", "B", "BT1", "T1", "DT1", "DBT1", "BT1T2", "T1T2", "T2", "DT1T2", "DBT1T2" };
        public static string[] layerShortEN4Layer = { "-", "S", "SM", "M", "MB1", "Ba1", "SB1", "SMB1", "MB1B2", "B1B2", "B2", "SB1B2", "SMB1B2" };
        public static string[] layerShortLT4Layer = { "-", "V", "VA", "A", "AP1", "P1", "VP1", "VAP1", "AP1P2", "P1P2", "P2", "VP1P2", "VAP1P2" };
        public static string[] layerShortNL4Layer = { "-", "Top", "TM", "M", "MO1", "O1", "TO1", "TMO1", "MO1O2", "O1O2", "O2", "TO1O2", "TMO1O2" };

        // Lage zur Achse, Codes 0..3: keine, links, Mitte, rechts (siehe axisToByte)
        public static string[] axisDE = { "-", "Links", "Mitte", "Rechts" };
        /// <summary>
        /// Axis names share the code order 0 to 3 across languages.
        /// </summary>
        public static string[] axisEN = { "-", "Left", "Center", "Right" };
        public static string[] axisLT = { "-", "Kairė", "Centras", "Dešinė" };
        public static string[] axisNL = { "-", "Links", "Midden", "Rechts" };

        public static string[] axisShortDE = { "-", "L", "M", "R" };
        /// <summary>
        /// English uses C for centre where German and Dutch use M.
        /// </summary>
        public static string[] axisShortEN = { "-", "L", "C", "R" };
        public static string[] axisShortLT = { "-", "K", "C", "D" };
        public static string[] axisShortNL = { "-", "L", "M", "R" };

        /// <summary>
        /// Entpackt die drei Reflektorbytes ab start (Umkehrung von getReflectorSelected...InBytes):
        /// Flag i ist Bit i%8 von b[start+2-i/8], ein Flag (0/1) je Eintrag von reflectorT3.
        /// </summary>
        public static byte[] getChoosenReflector(byte[] b, int start)
        {
            // One flag per reflector name, so the result has the same length as reflectorT3.
            byte[] refl = new byte[reflectorT3.GetLength(0)];

            for (int i = 0; i < refl.GetLength(0); i++)
            {
                // Flags fill the three bytes from the last one backward: flags 0 to 7 come from
                // b[start + 2], 8 to 15 from b[start + 1] and 16 to 23 from b[start]. For example,
                // flag 9 is bit 1 of b[start + 1], so 0x02 there sets refl[9] to 1. b needs valid
                // indexes start to start + 2, and the three bytes hold at most 24 flags.
                refl[i] = (byte)((b[start + 2 - (i / 8)] >> (i % 8)) & 1);
            }

            return refl;
        }
    }
}

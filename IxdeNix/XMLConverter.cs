/*
 * Rewrites an XML file in place so that a fixed set of element names change from a leading capital
 * to a leading lower-case letter, e.g. <PosMain> and </PosMain> become <posMain> and </posMain>.
 * The constructor fills the 49-pair rename table and stores the path. convert then reads every
 * line, applies each pair to it, and writes all lines back to the same file. If the file does not
 * exist, convert does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace IxdeNix
{
    public class XMLConverter
    {
        /// <summary>
        /// Column 0 holds the old element name and column 1 the new one; pairs are applied top to
        /// bottom to each line.
        /// </summary>
        private string[,] dictionary;
        private string path;

        public XMLConverter(string path)
        {
            dictionary = new string[49, 2] { { "Name", "name" },
                                             { "Additional", "additional" },
                                             { "Address1", "address1" },
                                             { "Address2", "address2" },
                                             { "MyStations", "myStations" },
                                             { "ThicknessD", "thicknessD" },
                                             { "ThicknessB", "thicknessB" },
                                             { "ThicknessT1", "thicknessT1" },
                                             { "ThicknessT2", "thicknessT2" },
                                             { "ThicknessDB", "thicknessDB" },
                                             { "ThicknessDBT1T2", "thicknessDBT1T2" },
                                             { "DisEnabled", "dIsEnabled" },
                                             { "BisEnabled", "bIsEnabled" },
                                             { "T1isEnabled", "t1IsEnabled" },
                                             { "T2isEnabled", "t2IsEnabled" },
                                             { "DisInfluenced", "dIsInfluenced" },
                                             { "BisInfluenced", "bIsInfluenced" },
                                             { "T1isInfluenced", "t1IsInfluenced" },
                                             { "T2isInfluenced", "t2IsInfluenced" },
                                             { "AreaD", "areaD" },
                                             { "AreaB", "areaB" },
                                             { "AreaT1", "areaT1" },
                                             { "AreaT2", "areaT2" },
                                             { "SingleDeductionD", "singleDeductionD" },
                                             { "SingleDeductionDB", "singleDeductionDB" },
                                             { "SingleDeductionT1", "singleDeductionT1" },
                                             { "SingleDeductionT2", "singleDeductionT2" },
                                             { "SingleDeductionDBT1T2", "singleDeductionDBT1T2" },
                                             { "UsedDataSet", "usedDataSet" },
                                             { "RefDataSet", "refDataSet" },
                                             { "LayerTypes", "layerTypes" },
                                             { "Notation", "notation" },
                                             { "MyUnitSystem", "myUnitSystem" },
                                             { "PosMain", "posMain" },
                                             { "PosSub", "posSub" },
                                             { "Highway", "highway" },
                                             { "ReflID", "reflID" },
                                             { "Layer", "layer" },
                                             { "Axis", "axis" },
                                             { "GPS", "gps" },
                                             { "Automatic", "automatic" },
                                             { "ID", "id" },
                                             { "MeasTime", "measTime" },
                                             { "Depth", "depth" },
                                             { "MultMeas", "multMeas" },
                                             { "ErrorCode", "errorCode" },
                                             { "LastMeas", "lastMeas" },
                                             { "Meas", "meas" },
                                             { "IsEnabled", "isEnabled" } };
            this.path = path;
        }

        /// <summary>
        /// Running it twice is harmless. Every new name starts with a lower-case letter and every
        /// old name with a capital, and string.Replace is case-sensitive, so a renamed tag never
        /// matches a later pair.
        /// </summary>
        public void convert()
        {
            if (File.Exists(path))
            {
                // The whole file is held in memory so the same path can be reopened for writing
                // afterwards.
                List<string> correctedLine = new List<string>();
                StreamReader sr = new StreamReader(path);
                string line = "";

                while ((line = sr.ReadLine()) != null)
                {
                    for (int i = 0; i < this.dictionary.GetLength(0); i++)
                    {
                        // Brackets are part of the match, so only bare tags are renamed. <Meas>
                        // does not touch <LastMeas>, and tags with attributes, whitespace or the
                        // self-closing form such as <Meas/> are left alone. Names in text content
                        // are renamed only where written as a full tag.
                        string oldStartTag = "<" + this.dictionary[i, 0] + ">";
                        string oldEndTag = "</" + this.dictionary[i, 0] + ">";
                        string newStartTag = "<" + this.dictionary[i, 1] + ">";
                        string newEndTag = "</" + this.dictionary[i, 1] + ">";

                        line = line.Replace(oldStartTag, newStartTag);
                        line = line.Replace(oldEndTag, newEndTag);
                    }

                    correctedLine.Add(line);
                }

                // The reader has to be closed first. Otherwise the StreamWriter below could not
                // open the same file for writing while it is still in use.
                sr.Close();

                // Overwrites the file using the StreamWriter default encoding. WriteLine ends
                // every line with Environment.NewLine, so line endings may change and the last
                // line always gains one.
                StreamWriter sw = new StreamWriter(path);
                for (int i = 0; i < correctedLine.Count; i++)
                {
                    sw.WriteLine(correctedLine[i]);
                }

                sw.Close();
            }
        }
    }
}

using System;
using NetOffice.ExcelApi;
using System.Resources;
using Excel = NetOffice.ExcelApi;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace PELMEVO
{
    /// <summary>
    /// Excel Objekt Schnittstelle
    /// </summary>
    public class ExcelExport
    {
        //Pfad der gerade bearbeiteten Excel-Datei
        private string excelPath;
        //Ressourcenverwaltung
        ResourceManager myResources;
        ///Excel Applikation
        NetOffice.ExcelApi.Application app;
        //Excel Arbeitsblatt
        NetOffice.ExcelApi.Workbook work;
        //Excel Tabelle
        NetOffice.ExcelApi.Worksheet sheet;
        /// <summary>
        /// Konstruktor der Klasse für Excel-Exporte
        /// </summary>
        public ExcelExport(string path)
        {
            //Klasse initialisieren
            init();
            //Testen ob endung vorhanden
            if (!path.Contains(".xlsx")) { path += ".xlsx";  }
            //Dateipfad setzen
            excelPath = path;
            // Stays true when the file already exists; it turns false only when creating a missing
            // file fails, and then no workbook is opened, so sheet stays null and later calls go
            // to their catch blocks and return 1.
            bool createRetVal = true;
            //Testen ob Datei existiert
            if (!System.IO.File.Exists(path))
            {
                //Datei im Excelformat anlegen
                createRetVal = createEmptyExcelFile() == ExcelError.None;
            }
            //Wenn Datei existiert und Anlage erfolgreich
            if (createRetVal)
            { 
                //Exceldatei öffnen
                Object Nothing = Type.Missing;
                // createEmptyExcelFile quits its own Excel instance after saving, so a fresh
                // instance is started here to open the file for editing.
                app = new NetOffice.ExcelApi.Application();
                // Type.Missing lets Excel use its default for every optional Open argument.
                work = app.Workbooks.Open(excelPath, Nothing, Nothing, Nothing, Nothing, Nothing,
                Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing);
                //Wir bearbeiten erstmal blatt 1
                sheet = (Worksheet)work.Worksheets[1];
            }
        }

        /// <summary>
        /// Methode stellt ein bestimmtes Arbeitsblatt ein
        /// </summary>
        /// <param name="idx">Index des einzustellenden Arbeitsblattes</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setCurrentWorksheet(int idx)
        {
            try
            {
                // Excel worksheet indices start at 1. An index above Count leaves the current
                // sheet as it is, and the method still returns 0.
                if (idx <= work.Worksheets.Count)
                {
                    //Worksheet einstellen
                    sheet = (Worksheet)work.Worksheets[idx];

                }
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setCurrentWorksheet(int idx)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode liefert das aktuelle Worksheet als Index
        /// </summary>
        /// <param name="idx">Index des aktuellen Arbeitsblattes</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint getCurrentWorkSheet(ref int idx)
        {
            try
            {
                // The value is 1-based, like the index that setCurrentWorksheet takes.
                idx = sheet.Index;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: getCurrentWorkSheet()");
                Console.WriteLine(ex.Message);
                idx = -1;
                return ExcelError.Error;
            }
        }
    

        /// <summary>
        /// Methode initialisiert die Klasse
        /// </summary>
        private void init()
        {
            // The resource set is loaded from the assembly that contains
            // PELMEVO.Properties.Resources.
            myResources = new ResourceManager("PELMEVO.Properties.Resources", typeof(PELMEVO.Properties.Resources).Assembly);
            excelPath = "";
        }


        /// <summary>
        /// Methode legt eine leere Excel-Datei unter dem eingestellten Pfad an
        /// </summary>
        private uint createEmptyExcelFile()
        {
            //Nothing
            Object Nothing = System.Type.Missing;
            //Excelapplikation öffnen
            app = new NetOffice.ExcelApi.Application();
            // The new workbook is only used to write an empty file at excelPath. The file is
            // saved, closed, and the application quits, so the constructor can reopen the file in
            // its own instance.
            work = app.Workbooks.Add();
            try
            {
                //Neue Exceldatei anlegen
                work.SaveAs(excelPath, Nothing, Nothing, Nothing, false, false, NetOffice.ExcelApi.Enums.XlSaveAsAccessMode.xlExclusive);
                //Objekte wieder freigeben!
                work.Close();
                app.Quit();
                app.Dispose();
                // This collection releases the COM wrappers so the Excel process quitted above can
                // end.
                System.GC.Collect();

            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: createEmptyExcelFile()");
                Console.WriteLine(ex.Message);
                work.Close(false);
                app.Quit();
                app.Dispose();
                return ExcelError.Error;
            }
            // A nonzero return makes the constructor skip opening the file.
            return ExcelError.None;
        }

        /// <summary>
        /// Methode bedruckt eine Range von Zellen dalvitix einem object-Array
        /// </summary>
        /// <param name="cell1"></param>
        /// <param name="cell2"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillRange(string cell1, string cell2, object[,] vals)
        {
            // If getRange fails it returns null; setting Value on null then throws here, and the
            // method returns 1.
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Zellen dalvitix Feldinhalt füllen
                range.Value = vals;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillRange(string cell1, string cell2, object[,] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt eine Range von Zellen dalvitix einem string-Array
        /// </summary>
        /// <param name="cell1"></param>
        /// <param name="cell2"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillRange(string cell1, string cell2, string[,] vals)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Zellen dalvitix Feldinhalt füllen
                range.Value = vals;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillRange(string cell1, string cell2, string[,] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt eine Range von Zellen dalvitix einem double-Array
        /// </summary>
        /// <param name="cell1"></param>
        /// <param name="cell2"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillRange(string cell1, string cell2, double[,] vals)
        {

            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Zellen dalvitix Feldinhalt füllen
                range.Value = vals;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillRange(string cell1, string cell2, double[,] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }


        /// <summary>
        /// Methode bedruckt eine Range von Zellen dalvitix einem int-Array
        /// </summary>
        /// <param name="cell1"></param>
        /// <param name="cell2"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillRange(string cell1, string cell2, int[,] vals)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Zellen dalvitix Feldinhalt füllen
                range.Value = vals;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillRange(string cell1, string cell2, int[,] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt von einem Startwert angefangen die Zellen einer Zeile dalvitix den Werten des ObjectArrays
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillRow(string startCell, object[] vals)
        {
            try
            {
                // A 1-D array written to a range fills it left to right, so the target range is
                // one row long. Example: startCell "B3" with 4 values gives column 2+4-1=5, so
                // cell2 is "E3".
                int row = sheet.Range(startCell).Row;
                int col = sheet.Range(startCell).Column + vals.GetLength(0) - 1;
                string cell2 = getCell(row, col);

                Excel.Range range = getRange(startCell, cell2);
                range.Value = vals;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillRow(string startCell, object[] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }


        /// <summary>
        /// Methode bedruckt von einem Startwert angefangen die Zellen einer Zeile dalvitix den Werten des stringArrays
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillRow(string startCell, string[] vals)
        {
            try
            {
                int row = sheet.Range(startCell).Row;
                int col = sheet.Range(startCell).Column + vals.GetLength(0) - 1;
                string cell2 = getCell(row, col);

                Excel.Range range = getRange(startCell, cell2);
                range.Value = vals;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillRow(string startCell, string[] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }

        /// <summary>
        /// Methode bedruckt von einem Startwert angefangen die Zellen einer Zeile dalvitix den Werten des doubleArrays
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillRow(string startCell, double[] vals)
        {
            try
            {
                int row = sheet.Range(startCell).Row;
                int col = sheet.Range(startCell).Column + vals.GetLength(0) - 1;
                string cell2 = getCell(row, col);

                Excel.Range range = getRange(startCell, cell2);
                range.Value = vals;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillRow(string startCell, double[] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }

        /// <summary>
        /// Methode bedruckt von einem Startwert angefangen die Zellen einer Zeile dalvitix den Werten des intArrays
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillRow(string startCell, int[] vals)
        {
            try
            {
                int row = sheet.Range(startCell).Row;
                int col = sheet.Range(startCell).Column + vals.GetLength(0) - 1;
                string cell2 = getCell(row, col);

                Excel.Range range = getRange(startCell, cell2);
                range.Value = vals;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillRow(string startCell, int[] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt von einem Startwert angefangen die Zellen einer Spalte dalvitix den Werten des ObjectArrays
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillColumn(string startCell, object[] vals)
        {
            try
            {
                // A 1-D array would fill a row, so the end cell lies in the same column and the
                // values are transposed below. Example: startCell "B3" with 4 values gives row
                // 3+4-1=6, so cell2 is "B6".
                int row = sheet.Range(startCell).Row + vals.GetLength(0) - 1;
                int col = sheet.Range(startCell).Column;
                string cell2 = getCell(row, col);

                //Transponieren
                object[,] resultArray = MyGenerics<object>.transposeArray(vals);

                Excel.Range range = getRange(startCell, cell2);
                range.Value = resultArray;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillColumn(string startCell, object[] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }


        /// <summary>
        /// Methode bedruckt von einem Startwert angefangen die Zellen einer Spalte dalvitix den Werten des stringArrays
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillColumn(string startCell, string[] vals)
        {
            try
            {
                int row = sheet.Range(startCell).Row + vals.GetLength(0) - 1;
                int col = sheet.Range(startCell).Column;
                string cell2 = getCell(row, col);

                //Transponieren
                string[,] resultArray = MyGenerics<string>.transposeArray(vals);
                
                Excel.Range range = getRange(startCell, cell2);
                range.Value = resultArray;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillColumn(string startCell, string[] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;

            }

        }

        /// <summary>
        /// Methode bedruckt von einem Startwert angefangen die Zellen einer Spalte dalvitix den Werten des doubleArrays
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillColumn(string startCell, double[] vals)
        {
            try
            {
                int row = sheet.Range(startCell).Row + vals.GetLength(0) - 1;
                int col = sheet.Range(startCell).Column;
                string cell2 = getCell(row, col);

                //Transponieren
                double[,] resultArray = MyGenerics<double>.transposeArray(vals);

                Excel.Range range = getRange(startCell, cell2);
                range.Value = resultArray;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillColumn(string startCell, double[] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt von einem Startwert angefangen die Zellen einer Spalte dalvitix den Werten des intArrays
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public uint fillColumn(string startCell, int[] vals)
        {
            try
            {
                int row = sheet.Range(startCell).Row + vals.GetLength(0) - 1;
                int col = sheet.Range(startCell).Column;
                string cell2 = getCell(row, col);

                //Transponieren
                int[,] resultArray = MyGenerics<int>.transposeArray(vals);

                Excel.Range range = getRange(startCell, cell2);
                range.Value = resultArray;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillColumn(string startCell, int[] vals)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt eine Zelle dalvitix einem Wert des Types Object
        /// </summary>
        /// <param name="cell">die Zelle</param>
        /// <param name="value">der Wert</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setValue(string cell, Object value)
        {
            try
            {
                int row = sheet.Range(cell).Row;
                int col = sheet.Range(cell).Column;
                // The address is resolved to row and column first, so a multi-cell address only
                // writes its top-left cell.
                sheet.Cells[row, col].Value = value;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setValue(string cell, object value)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt eine Zelle dalvitix einem Wert des Types String
        /// </summary>
        /// <param name="cell">die Zelle</param>
        /// <param name="value">der Wert</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setValue(string cell, String value)
        {
            try
            {
                int row = sheet.Range(cell).Row;
                int col = sheet.Range(cell).Column;
                sheet.Cells[row, col].Value = value;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setValue(string cell, string value)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt eine Zelle dalvitix einem Wert des Types double
        /// </summary>
        /// <param name="cell">die Zelle</param>
        /// <param name="value">der Wert</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setValue(string cell, double value)
        {
            try
            {
                int row = sheet.Range(cell).Row;
                int col = sheet.Range(cell).Column;
                sheet.Cells[row, col].Value = value;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setValue(string cell, double value)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt eine Zelle dalvitix einem Wert des Types int
        /// </summary>
        /// <param name="cell">die Zelle</param>
        /// <param name="value">der Wert</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setValue(string cell, int value)
        {
            try
            {
                int row = sheet.Range(cell).Row;
                int col = sheet.Range(cell).Column;
                sheet.Cells[row, col].Value = value;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setValue(string cell, int value)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt einen Exceltabellenteil beginnend am StartCell dalvitix dem vals-Array
        /// Dabei werden die Zeilen Spalten von row, col bis rowMax, colMax beachtet
        /// </summary>
        /// <param name="startCell">Beginnzelle</param>
        /// <param name="offsetRow">Zeilenverschiebung relativ zur beginnzelle</param>
        /// <param name="offsetCol">Spaltenverschiebung relativ zur beginnzelle</param>
        /// <param name="vals">das Array aus dem Daten kopiert werden</param>
        /// <param name="startRow">die Anfangszeile aus vals</param>
        /// <param name="endRow">die Endzeile aus vals</param>
        /// <param name="startCol">die Anfangsspalte aus vals</param>
        /// <param name="endCol">die Endspalte aus vals</param>
        /// <returns></returns>
        public uint fillExcelSheet(string startCell, int offsetRow, int offsetCol, string[,] vals, int startRow, int endRow, int startCol, int endCol)
        {
            try
            {
                //wenn start < endRow-start kleiner der Übergebene Array-Länge ist
                if ((endRow > startRow) && (endCol > startCol))
                {
                    if ((endRow - startRow <= vals.GetLength(0)) && (endCol - startCol <= vals.GetLength(1)))
                    {
                        //Ausgangszelle im Excelarbeitsblatt in Zeile und Spalte konvertieren
                        int row = sheet.Range(startCell).Row + offsetRow;
                        int col = sheet.Range(startCell).Column + offsetCol;
                        //Anzahl der Bearbeitenden Zeilen im Vals-Array bestimmen:
                        int nrows = endRow - startRow;
                        //Anzahl der bearbeitenden Spalten
                        int ncols = endCol - startCol;
                        //ziel Array
                        string[,] teilVals = new string[nrows + 1, ncols + 1];
                        int l1 = 0;
                        //Quell-Array bearbeiten
                        for (int l = startRow; l <= endRow; l++)
                        {
                            int m1 = 0;
                            for (int m = startCol; m <= endCol; m++)
                            {
                                if ((l<vals.GetLength(0))&&(m<vals.GetLength(1)))
                                { 
                                    //Daten kopieren
                                    teilVals[l1, m1] = vals[l, m];
                                    m1++;
                                }

                            }

                            l1++;

                        }
                        //zurückgeben
                        ((Excel.Range)sheet.Range(sheet.Cells[row, col], sheet.Cells[row + nrows, col + ncols])).Value = teilVals;
                    }
                }

                return ExcelError.None;

            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillExcelSheet(string startCell, int offsetRow, int offsetCol, string[,] vals, int startRow, int endRow, int startCol, int endCol)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt einen Exceltabellenteil beginnend am StartCell dalvitix dem vals-Array
        /// Dabei werden die Zeilen Spalten von row, col bis rowMax, colMax beachtet
        /// </summary>
        /// <param name="startCell">Beginnzelle</param>
        /// <param name="offsetRow">Zeilenverschiebung relativ zur beginnzelle</param>
        /// <param name="offsetCol">Spaltenverschiebung relativ zur beginnzelle</param>
        /// <param name="vals">das Array aus dem Daten kopiert werden</param>
        /// <param name="startRow">die Anfangszeile aus vals</param>
        /// <param name="endRow">die Endzeile aus vals</param>
        /// <param name="startCol">die Anfangsspalte aus vals</param>
        /// <param name="endCol">die Endspalte aus vals</param>
        /// <returns></returns>
        public uint fillExcelSheet(string startCell, int offsetRow, int offsetCol, double[,] vals, int startRow, int endRow, int startCol, int endCol)
        {
            try
            {
                //wenn start < endRow-start kleiner der Übergebene Array-Länge ist
                if ((endRow > startRow) && (endCol > startCol))
                {
                    if ((endRow - startRow <= vals.GetLength(0)) && (endCol - startCol <= vals.GetLength(1)))
                    {
                        //Ausgangszelle im Excelarbeitsblatt in Zeile und Spalte konvertieren
                        int row = sheet.Range(startCell).Row + offsetRow;
                        int col = sheet.Range(startCell).Column + offsetCol;
                        //Anzahl der Bearbeitenden Zeilen im Vals-Array bestimmen:
                        int nrows = endRow - startRow;
                        //Anzahl der bearbeitenden Spalten
                        int ncols = endCol - startCol;
                        //ziel Array
                        double[,] teilVals = new double[nrows + 1, ncols + 1];
                        int l1 = 0;
                        //Quell-Array bearbeiten
                        for (int l = startRow; l <= endRow; l++)
                        {
                            int m1 = 0;
                            for (int m = startCol; m <= endCol; m++)
                            {
                                if ((l < vals.GetLength(0)) && (m < vals.GetLength(1)))
                                {
                                    //Daten kopieren
                                    teilVals[l1, m1] = vals[l, m];
                                    m1++;
                                }

                            }

                            l1++;

                        }
                        //zurückgeben
                        ((Excel.Range)sheet.Range(sheet.Cells[row, col], sheet.Cells[row + nrows, col + ncols])).Value = teilVals;
                    }
                }

                return ExcelError.None;

            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillExcelSheet(string startCell, int offsetRow, int offsetCol, double[,] vals, int startRow, int endRow, int startCol, int endCol)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt einen Exceltabellenteil beginnend am StartCell dalvitix dem vals-Array
        /// Dabei werden die Zeilen Spalten von row, col bis rowMax, colMax beachtet
        /// </summary>
        /// <param name="startCell">Beginnzelle</param>
        /// <param name="offsetRow">Zeilenverschiebung relativ zur beginnzelle</param>
        /// <param name="offsetCol">Spaltenverschiebung relativ zur beginnzelle</param>
        /// <param name="vals">das Array aus dem Daten kopiert werden</param>
        /// <param name="startRow">die Anfangszeile aus vals</param>
        /// <param name="endRow">die Endzeile aus vals</param>
        /// <param name="startCol">die Anfangsspalte aus vals</param>
        /// <param name="endCol">die Endspalte aus vals</param>
        /// <returns></returns>
        public uint fillExcelSheet(string startCell, int offsetRow, int offsetCol, List<double[]> vals, int startRow, int endRow, int startCol, int endCol)
        {
            try
            {
                //wenn start < endRow-start kleiner der Übergebene Array-Länge ist
                if ((vals.Count> 0)&&(endRow > startRow) && (endCol > startCol))
                {
                    if ((endRow - startRow <= vals.Count) && (endCol - startCol <= vals[0].GetLength(0)))
                    {
                        //Ausgangszelle im Excelarbeitsblatt in Zeile und Spalte konvertieren
                        int row = sheet.Range(startCell).Row + offsetRow;
                        int col = sheet.Range(startCell).Column + offsetCol;
                        //Anzahl der Bearbeitenden Zeilen im Vals-Array bestimmen:
                        int nrows = endRow - startRow;
                        //Anzahl der bearbeitenden Spalten
                        int ncols = endCol - startCol;
                        //ziel Array
                        double[,] teilVals = new double[nrows + 1, ncols + 1];
                        int l1 = 0;
                        //Quell-Array bearbeiten
                        for (int l = startRow; l <= endRow; l++)
                        {
                            int m1 = 0;
                            for (int m = startCol; m <= endCol; m++)
                            {
                                if ((l < vals.Count) && (m < vals[l].GetLength(0)))
                                {
                                    //Daten kopieren
                                    teilVals[l1, m1] = vals[l][m];
                                    m1++;
                                }

                            }

                            l1++;

                        }
                        //zurückgeben
                        ((Excel.Range)sheet.Range(sheet.Cells[row, col], sheet.Cells[row + nrows, col + ncols])).Value = teilVals;
                    }
                }

                return ExcelError.None;

            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillExcelSheet(string startCell, int offsetRow, int offsetCol, List<double[]> vals, int startRow, int endRow, int startCol, int endCol)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode bedruckt einen Exceltabellenteil beginnend am StartCell dalvitix dem vals-Array
        /// Dabei werden die Zeilen Spalten von row, col bis rowMax, colMax beachtet
        /// </summary>
        /// <param name="startCell">Beginnzelle</param>
        /// <param name="offsetRow">Zeilenverschiebung relativ zur beginnzelle</param>
        /// <param name="offsetCol">Spaltenverschiebung relativ zur beginnzelle</param>
        /// <param name="vals">das Array aus dem Daten kopiert werden</param>
        /// <param name="startRow">die Anfangszeile aus vals</param>
        /// <param name="endRow">die Endzeile aus vals</param>
        /// <param name="startCol">die Anfangsspalte aus vals</param>
        /// <param name="endCol">die Endspalte aus vals</param>
        /// <returns></returns>
        public uint fillExcelSheet(string startCell, int offsetRow, int offsetCol, List<string[]> vals, int startRow, int endRow, int startCol, int endCol)
        {
            try
            {
                //wenn start < endRow-start kleiner der Übergebene Array-Länge ist
                if ((vals.Count > 0) && (endRow > startRow) && (endCol > startCol))
                {

                    if ((endRow - startRow <= vals.Count) && (endCol - startCol <= vals[0].GetLength(0)))
                    {
                        //Ausgangszelle im Excelarbeitsblatt in Zeile und Spalte konvertieren
                        int row = sheet.Range(startCell).Row + offsetRow;
                        int col = sheet.Range(startCell).Column + offsetCol;
                        //Anzahl der Bearbeitenden Zeilen im Vals-Array bestimmen:
                        int nrows = endRow - startRow;
                        //Anzahl der bearbeitenden Spalten
                        int ncols = endCol - startCol;
                        //ziel Array
                        string[,] teilVals = new string[nrows + 1, ncols + 1];
                        int l1 = 0;
                        //Quell-Array bearbeiten
                        for (int l = startRow; l <= endRow; l++)
                        {
                            int m1 = 0;
                            for (int m = startCol; m <= endCol; m++)
                            {
                                if ((l < vals.Count) && (m < vals[l].GetLength(0)))
                                {
                                    //Daten kopieren
                                    teilVals[l1, m1] = vals[l][m];
                                    m1++;
                                }

                            }

                            l1++;

                        }
                        //zurückgeben
                        ((Excel.Range)sheet.Range(sheet.Cells[row, col], sheet.Cells[row + nrows, col + ncols])).Value = teilVals;
                    }
                }

                return ExcelError.None;

            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillExcelSheet(string startCell, int offsetRow, int offsetCol, List<string[]> vals, int startRow, int endRow, int startCol, int endCol)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }


        /// <summary>
        /// Methode setzt  das Aussehen des Textes einer bestimmten Excelränge
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="font">der Font</param>
        /// <param name="bold">fett/nicht-fett</param>
        /// <param name="italic">kursiv/nicht-kursiv</param>
        /// <param name="underline">unterstrichen/nicht unterstrichen</param>
        /// <param name="strikeout">durchgestrichen/nicht-durchgestrichen</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setCellStyle(string cell1, string cell2, System.Drawing.Font font, bool bold, bool italic, bool underline, bool strikeout)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Schriftart
                if (((Object)(range.Font.Name)).ToString() != font.Name)
                { 
                    range.Font.Name = font.Name;
                }
                //Schriftgröße
                if (General.convertToSingle(range.Font.Size) != font.Size)
                { 
                    range.Font.Size = font.Size;
                }
                //fett
                if (!bold.Equals(range.Font.Bold))
                { 
                    range.Font.Bold = bold;
                }
                //kursiv
                range.Font.Italic = italic;
                //unterstrichen
                if (underline)
                {
                    range.Font.Underline = NetOffice.ExcelApi.Enums.XlUnderlineStyle.xlUnderlineStyleSingle;
                }
                else
                {
                    range.Font.Underline = NetOffice.ExcelApi.Enums.XlUnderlineStyle.xlUnderlineStyleNone;
                }
                //durchgestrichen
                if (!strikeout.Equals(range.Font.Strikethrough))
                { 
                    range.Font.Strikethrough = strikeout;
                }                
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fillExcelSheet(string startCell, int offsetRow, int offsetCol, List<string[]> vals, int startRow, int endRow, int startCol, int endCol)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }


        /// <summary>
        /// Methode setzt die Textfarbe einer bestimmten Excelränge
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="textColor">die Textfarbe</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setTextColor(string cell1, string cell2, System.Drawing.Color textColor)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Schriftfarbe
                if (!toDouble(textColor).Equals(range.Font.Color))
                {
                    range.Font.Color = toDouble(textColor);
                }
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setTextColor(string cell1, string cell2, Color textColor)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode setzt die Hintergrundfarbe einer bestimmten Excelränge
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="backgroundColor">die Hintrgrundfarbe</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setBackgroundColor(string cell1, string cell2, System.Drawing.Color backgroundColor)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Interiorfarbe
                if (!toDouble(backgroundColor).Equals(range.Interior.Color))
                { 
                    range.Interior.Color = toDouble(backgroundColor);
                }
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setBackgroundColor(string cell1, string cell2, Color backgroundColor)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode setzt die Randfarbe einer bestimmten Excelränge
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="borderColor">die Randfarbe</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setBorderColor(string cell1, string cell2, System.Drawing.Color borderColor)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //alle Ränder
                range.Borders.Color = toDouble(borderColor);
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setBorderColor(string cell1, string cell2, Color borderColor)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode setzt die Randfarbe einer bestimmten Excelränge
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="borderColor">die Randfarbe</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setBorderColor(string cell1, string cell2, System.Drawing.Color borderColor, bool top, bool left, bool right, bool bottom)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Border Top
                if (top)
                {
                    range.Borders[NetOffice.ExcelApi.Enums.XlBordersIndex.xlEdgeTop].Color = toDouble(borderColor);
                }
                //Border Links
                if (left)
                {
                    range.Borders[NetOffice.ExcelApi.Enums.XlBordersIndex.xlEdgeLeft].Color = toDouble(borderColor);
                }
                //Border rechts
                if (right)
                {
                    range.Borders[NetOffice.ExcelApi.Enums.XlBordersIndex.xlEdgeRight].Color = toDouble(borderColor);
                }
                //Border bottom
                if (bottom)
                {
                    range.Borders[NetOffice.ExcelApi.Enums.XlBordersIndex.xlEdgeBottom].Color = toDouble(borderColor);
                }

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setBorderColor(string cell1, string cell2, Color borderColor, bool top, bool left, bool right, bool bottom)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }


        /// <summary>
        /// Methode setzt das Zellformatierungsformat einer bestimmten Excelränge
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="numberFormat">das Zellformatierungsformat</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setNumberFormat(string cell1, string cell2, string numberFormat)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Formatierung
                if (((Object)range.NumberFormat).ToString() != numberFormat)
                { 
                    range.NumberFormat = numberFormat;
                }                
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setNumberFormat(string cell1, string cell2, string numberFormat)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }
        /// <summary>
        /// Methode klebt den Inhalt des aktuellen Copypostens  in die Zielzelle
        /// </summary>
        /// <param name="cell1">das erste Element des Zielbereiches</param>
        /// <param name="cell2">das zweite Element des Zielbereiches</param>
        /// <returns>0 bei Erfolg  1 bei Misserfolg</returns>
        public uint paste(string cell1, string cell2)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Einfügung
                sheet.Paste(range);
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: paste(string cell1, string cell2)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }


        }

        /// <summary>
        /// Methode setzt die vertikale Ausrichtung einer bestimmten Excelränge (oben,mittig,unten)
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="vAlign">die vertikale Ausrichtung</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setVAlign(string cell1, string cell2, VAlign vAlign)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);

                // Center is the default, so a VAlign value that matches no branch centres the
                // text.
                NetOffice.ExcelApi.Enums.XlVAlign xlVAlign = NetOffice.ExcelApi.Enums.XlVAlign.xlVAlignCenter;
                //Auswahlliste
                if (vAlign == VAlign.Top)
                {
                    xlVAlign = NetOffice.ExcelApi.Enums.XlVAlign.xlVAlignTop;
                }
                if (vAlign == VAlign.Center)
                {
                    xlVAlign = NetOffice.ExcelApi.Enums.XlVAlign.xlVAlignCenter;
                }
                if (vAlign == VAlign.Bottom)
                {
                    xlVAlign = NetOffice.ExcelApi.Enums.XlVAlign.xlVAlignBottom;
                }
                range.VerticalAlignment = xlVAlign;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setVAlign(string cell1, string cell2, VAlign vAlign)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode setzt die vertikale Ausrichtung einer bestimmten Excelzelle (oben,mittig,unten)
        /// </summary>
        /// <param name="cell">das erste Element</param>
        /// <param name="vAlign">die vertikale Ausrichtung</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setColVAlign(string cell, VAlign vAlign)
        {
            try
            {
                //vertikale Ausrichtung
                NetOffice.ExcelApi.Enums.XlVAlign xlVAlign = NetOffice.ExcelApi.Enums.XlVAlign.xlVAlignCenter;
                //Auswahlliste
                if (vAlign == VAlign.Top)
                {
                    xlVAlign = NetOffice.ExcelApi.Enums.XlVAlign.xlVAlignTop;
                }
                if (vAlign == VAlign.Center)
                {
                    xlVAlign = NetOffice.ExcelApi.Enums.XlVAlign.xlVAlignCenter;
                }
                if (vAlign == VAlign.Bottom)
                {
                    xlVAlign = NetOffice.ExcelApi.Enums.XlVAlign.xlVAlignBottom;
                }
                // Columns applies the alignment to the whole column or columns of the given cell.
                sheet.Range(cell).Columns.VerticalAlignment = xlVAlign;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setColVAlign(string cell, VAlign vAlign)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode setzt die horizontale Ausrichtung einer bestimmten Excelränge (links,mittig,rechts)
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="hAlign">die horizontale Ausrichtung</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setHAlign(string cell1, string cell2, HAlign hAlign)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //horizontale Ausrichtung
                NetOffice.ExcelApi.Enums.XlHAlign xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignCenter;
                //Liste
                if (hAlign == HAlign.Left)
                {
                    xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignLeft;
                }
                if (hAlign == HAlign.Center)
                {
                    xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignCenter;
                }
                if (hAlign == HAlign.Right)
                {
                    xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignRight;
                }
                if (hAlign == HAlign.Fill)
                {
                    xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignFill;
                }

                range.HorizontalAlignment = xlHAlign;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setHAlign(string cell1, string cell2, HAlign hAlign)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode setzt die horizontale Ausrichtung einer bestimmten Excelränge (links,mittig,rechts)
        /// </summary>
        /// <param name="cell">die Zielzelle</param>
        /// <param name="hAlign">die horizontale Ausrichtung</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setColHAlign(string cell, HAlign hAlign)
        {
            try
            {
                //horizontale Ausrichtung
                NetOffice.ExcelApi.Enums.XlHAlign xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignCenter;
                //Liste
                if (hAlign == HAlign.Left)
                {
                    xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignLeft;
                }
                if (hAlign == HAlign.Center)
                {
                    xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignCenter;
                }
                if (hAlign == HAlign.Right)
                {
                    xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignRight;
                }
                if (hAlign == HAlign.Fill)
                {
                    xlHAlign = NetOffice.ExcelApi.Enums.XlHAlign.xlHAlignFill;
                }

                sheet.Range(cell).Columns.HorizontalAlignment = xlHAlign;

                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setColHAlign(string cell, HAlign hAlign)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode stellt eine einer bestimmten Excelränge die Spaltenbreite ein
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="pixelWidth"></param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setColWidth(string cell, int pixelWidth)
        {
            try
            {
                //Pixel in points umwandeln
                float pixel = this.pixelToPoints(pixelWidth);
                sheet.Range(cell).Columns.ColumnWidth = pixel;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setColWidth(string cell, int pixelWidth)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }
        
        /// <summary>
        /// Methode stellt eine einer bestimmten Excelränge die Spaltenbreite ein
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="width"></param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setColWidth(string cell, float width)
        {
            try
            {
                sheet.Range(cell).Columns.ColumnWidth = width;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setColWidth(string cell, float width)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode stellt eine einer bestimmten Excelränge die Zeilenhöhe ein
        /// </summary>
        /// <param name="cell">die Zelle</param>
        /// <param name="height"></param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setRowHeight(string cell, float height)
        {
            try
            {
                //Rowheight einstellen
                sheet.Range(cell).Rows.RowHeight = height;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setRowHeight(string cell, float height)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }

        /// <summary>
        /// Merge einer bestimmten Excelränge
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint merge(string cell1, string cell2)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Merge
                range.Merge();
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: merge(string cell1, string cell2)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Unmerge einer bestimmten Excelränge
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint unMerge(string cell1, string cell2)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Merge
                range.UnMerge();
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: unMerge(string cell1, string cell2)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Die Locked-Eigenschaft einer bestimmten Excelränge setzen
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setLockState(string cell1, string cell2, bool locked)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Locked
                range.Locked = locked;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setLockState(string cell1, string cell2, bool locked)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Die Locked-Eigenschaft einer bestimmten Excelspalte setzen
        /// </summary>
        /// <param name="cell">die Zelle</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setColLockState(string cell, bool locked)
        {
            try
            {
                //Locked
                sheet.Range(cell).Columns.Locked = locked;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setColLockState(string cell, bool locked)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode setzt den Zeilenumbruch in einem Bereich
        /// </summary>
        /// <param name="cell1">das erste Element</param>
        /// <param name="cell2">das zweite element</param>
        /// <param name="wrap">true/false</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setWrapText(string cell1, string cell2, bool wrap)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.getRange(cell1, cell2);
                //Wraptext einstellen
                range.WrapText = wrap;
                return ExcelError.None;
            }
            catch (Exception ex)
            {

                Console.WriteLine("ExcelExport.cs: setWrapText(string cell1, string cell2, bool wrap)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }


        }

        /// <summary>
        /// Methode stellt die Ausrichtung der Seite im Druckformat ein
        /// </summary>
        /// <param name="orientation"></param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setOrientation(Orientation orientation)
        {
            try
            {
                //Landscape
                if (orientation == Orientation.Horizontal)
                {
                    sheet.PageSetup.Orientation = NetOffice.ExcelApi.Enums.XlPageOrientation.xlLandscape;
                }
                else
                {
                    sheet.PageSetup.Orientation = NetOffice.ExcelApi.Enums.XlPageOrientation.xlPortrait;
                }
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setOrientation(Orientation orientation)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }


        }

        /// <summary>
        /// Methode setzt die Seitenränder im Druckformat ein
        /// </summary>
        /// <param name="top">Rand oben</param>
        /// <param name="left">Rand links</param>
        /// <param name="right">Rand rechts</param>
        /// <param name="bottom">rand unten</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setMargin(float top, float left, float right, float bottom)
        {
            try
            {
                //alle Ränder einstellen
                sheet.PageSetup.TopMargin = top;
                sheet.PageSetup.LeftMargin = left;
                sheet.PageSetup.RightMargin = right;
                sheet.PageSetup.BottomMargin = bottom;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: setMargin(float top, float left, float right, float bottom)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }



        }

        /// <summary>
        /// Methode fügt einer bestimmten Zelle einen Seitenumbruch an oder entfernt diesen
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="pageBreak"></param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint setPageBreak(string cell, XlsPageBreak pageBreak)
        {
            try
            {
                //Range bestimmen
                Excel.Range range = this.sheet.Range(cell);
                //Pagebreak einstellen
                range.PageBreak = (int)pageBreak;
                return ExcelError.None;
            }
            catch (Exception ex)
            {


                Console.WriteLine("ExcelExport.cs: setPageBreak(string cell, XlsPageBreak pageBreak)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode setzt ein Excelchart ein
        /// </summary>
        /// <param name="dataTop">Datenbereich oben</param>
        /// <param name="dataLeft">Datenbereich links</param>
        /// <param name="chartTop">Chartbereich oben</param>
        /// <param name="chartLeft">Chartbereich links</param>
        /// <param name="chartRight">Chartberiech rechts</param>
        /// <param name="chartBottom">Chartbereich unten</param>
        /// <param name="pointCount">Anzahl der darzustellenden Zeilen</param>
        /// <param name="colCount">Anzahl der darzustellenden Spalten</param>
        /// <param name="dataMinVal">der kleinste Y-Wert</param>
        /// <param name="dataMaxVal">der größte Y-Wert</param>
        /// <param name="seriesPropsList">die Propertieslisten</param>
        /// <returns></returns>
        public uint setExcelChart(int dataTop, int dataLeft, int chartTop, int chartLeft, int chartRight, int chartBottom, int pointCount, int colCount,
            double dataMinVal, double dataMaxVal, ArrayList seriesPropsList)
        {
            try
            {
                Object Nothing = System.Type.Missing;

                //Daten abgreifen: Zeilen+1 für überschriften
                int chartCol = Math.Min(dataLeft + pointCount, colCount);

                //Datenbereich (die Zeilen sind die datenreihen die 1. Zeile entälts nur Überschriften
                Excel.Range dataRange = sheet.Range(this.getCell(dataTop+1, dataLeft), this.getCell(dataTop+seriesPropsList.Count+1,chartCol));
                
                //Diagrammbereich
                Excel.Range chartRange = sheet.Range(this.getCell(chartTop+1, chartLeft+1), this.getCell(chartBottom, chartRight));

                //Ein Diagramm einfügen
                Excel.ChartObjects xlCharts = (Excel.ChartObjects)sheet.ChartObjects(Nothing);
                // ChartObjects.Add takes points, so the range's Left/Top/Width/Height are used
                // directly.
                Excel.ChartObject myChart = xlCharts.Add((double)chartRange.Left, (double)chartRange.Top, (double)chartRange.Width, (double)chartRange.Height);
                Excel.Chart chartPage = myChart.Chart;

                //Diagrammtyp/Linien
                chartPage.ChartType = NetOffice.ExcelApi.Enums.XlChartType.xlLine;
                
                //Datenquelle zuweissen, xlRows bedeutet in den Spalten Werte zum darstellen - xlColumns in den Zeilen, 1 Header
                chartPage.SetSourceData(dataRange, NetOffice.ExcelApi.Enums.XlRowCol.xlRows);
              
                //Legende löschen
                chartPage.Legend.Delete();
                
                //Achsen formatieren Y-Axis
                Excel.Axis scale =(Excel.Axis)chartPage.Axes(NetOffice.ExcelApi.Enums.XlAxisType.xlValue, NetOffice.ExcelApi.Enums.XlAxisGroup.xlPrimary);
                // Axis limits are rounded to the nearest multiple of 10 using .NET's default
                // to-even rounding. Example: 23 gives 20, 147 gives 150, and 25 gives 20 because
                // 2.5 rounds to 2.
                scale.MinimumScale = Math.Round(dataMinVal / 10)*10;
                scale.MaximumScale = Math.Round(dataMaxVal / 10) * 10;
                // This flips the value axis so larger values are drawn lower.
                scale.ReversePlotOrder = true;

                //Linien formatieren
                Excel.SeriesCollection seriesCollection = (Excel.SeriesCollection)chartPage.SeriesCollection(Nothing);

                // Series in Excel are 1-based. Entries in seriesPropsList beyond the number of
                // series in the chart are ignored.
                for (int i = 0; i < seriesPropsList.Count; i++)
                {
                    //1. Serie

                    if (i + 1 <= seriesCollection.Count)
                    {
                        Excel.Series series = seriesCollection[i+1];
                        // Each entry must be a dgvDiagramSeriesProps; any other type throws, and
                        // the remaining series keep their default look.
                        dgvDiagramSeriesProps props = (dgvDiagramSeriesProps)seriesPropsList[i];
                        // Excel expects OLE colour values, which is why ColorTranslator.ToOle is
                        // used here.
                        series.Border.Color = ColorTranslator.ToOle(props.SeriesColor);
                        series.Border.Weight = props.LineWeight;
                        series.Border.LineStyle = props.LineStyle;
                        series.MarkerBackgroundColor = ColorTranslator.ToOle(props.SeriesColor);
                        series.MarkerForegroundColor = ColorTranslator.ToOle(props.SeriesColor);
                        series.MarkerStyle = (NetOffice.ExcelApi.Enums.XlMarkerStyle)props.MarkerStyle;

                        // Marker size is only applied to circle markers; other marker styles keep
                        // the size Excel gives them.
                        if (series.MarkerStyle == NetOffice.ExcelApi.Enums.XlMarkerStyle.xlMarkerStyleCircle)
                        {
                            series.MarkerSize = props.MarkerSize;
                        }
                    }
                }
                return ExcelError.None;

            }
            catch (Exception ex)
            {

                Console.WriteLine("ExcelExport.cs: setExcelChart(int dataTop, int dataLeft, int chartTop, int chartLeft, int chartRight, int chartBottom, int pointCount, int colCount, double dataMinVal, double dataMaxVal, ArrayList seriesPropsList)");
                Console.WriteLine(ex.Message);

            }
            return ExcelError.Error;

        }

        /// <summary>
        /// Methode gibt die Spaltenbreite der angegebenen Spalte zurück
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="width"></param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint getColWidth(string cell, ref float width)
        {
            try
            {
                // This reads Width in points, which is not the ColumnWidth unit used by
                // setColWidth.
                width = (float)(double)sheet.Range(cell).Columns.Width;
                return ExcelError.None;
            }
            catch (Exception ex)
            {

                Console.WriteLine("ExcelExport.cs: getColWidth(string cell, ref float width)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }

        /// <summary>
        /// Methode gibt die Zeilenhöhe der angegebenen Zelle zurück
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="height"></param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint getRowHeight(string cell, ref float height)
        {
            try
            {
                height = (float)(double)sheet.Range(cell).Rows.Height;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: getRowHeight(string cell, ref float height)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }


        /// <summary>
        /// Methode gibt ein Range-Object zurück
        /// </summary>
        /// <param name="rowStart">Startzeile der Range</param>
        /// <param name="rowEnd">Endzeile der Range</param>
        /// <param name="colStart">Startspalter der Range</param>
        /// <param name="colEnd">Endspalte der Range</param>
        /// <returns>die Range, null bei Misserfolg</returns>
        private NetOffice.ExcelApi.Range getRange(int rowStart, int rowEnd, int colStart, int colEnd)
        {
            try
            {
                // getCell builds the A1 address for each corner.
                return this.sheet.Range(getCell(rowStart, colStart), getCell(rowEnd, colEnd));
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: getRange(int rowStart, int rowEnd, int colStart, int colEnd)");
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Methode legt eine Range fest
        /// </summary>
        /// <param name="cell1"></param>
        /// <param name="cell2"></param>
        /// <returns></returns>
        private NetOffice.ExcelApi.Range getRange(string cell1, string cell2)
        {
            try
            {
                // A null cell2 reduces the call to the single-cell range at cell1.
                if (cell2 != null)
                {
                    return this.sheet.Range(cell1, cell2);
                }
                else
                {
                    return getRange(cell1);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: getRange(string cell1, string cell2)");
                Console.WriteLine(ex.Message);
                return null;
            }

        }

        /// <summary>
        /// Methode gibt die Range zurück
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private NetOffice.ExcelApi.Range getRange(string cell)
        {
            try
            {
                return this.sheet.Range(cell);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: getRange(string cell)");
                Console.WriteLine(ex.Message);
                return null;
            }

        }

        /// <summary>
        /// Methode ermittelt aus den Koordinaten einen Zellnamen
        /// </summary>
        /// <param name="row">Zeile</param>
        /// <param name="col">Spalte</param>
        /// <returns></returns>
        public string getCell(int row, int col)
        {
            return colIdxToColString(col) + row.ToString();
        }

        /// <summary>
        /// Methode ermittelt aus einem Spaltenindex den Spaltennamen
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public string colIdxToColString(int idx)
        {
            string col = "";
            // This is the first letter for columns past Z; the integer division already floors.
            // Only two-letter names are formed, as tens maps to one character.
            int tens = (idx - 1) / 26;
            char zeros = ' ';
            if (tens > 0)
            {
                // 64 + tens maps 1 to 'A'. Example: idx 28 gives tens 1 and numbers 1, so the name
                // is "AB".
                zeros = Convert.ToChar(64 + tens);
            }
            int numbers = (idx - 1) % 26;
            // idx 26 gives tens 0 and numbers 25, which is "Z". The space placeholder left in
            // zeros is removed by Trim.
            char units = Convert.ToChar(65 + numbers);
            col = zeros.ToString() + units.ToString();
            col = col.Trim();
            return col;
        }

        /// <summary>
        /// Methode wandelt eine C#-Farbe in eine Excelfarbe um
        /// </summary>
        /// <param name="color">die Farbe</param>
        /// <returns>die Farbe als double</returns>
        private double toDouble(System.Drawing.Color color)
        {
            // Blue goes in the high byte and red in the low byte, which is Excel's BGR layout.
            // Example: pure red (255,0,0) gives 255; pure blue gives 16711680.
            uint bgr = color.B;
            bgr <<= 8;
            bgr += color.G;
            bgr <<= 8;
            bgr += color.R;
            return bgr;
        }

        /// <summary>
        /// Methode berechnet die Points aus den Pixel
        /// </summary>
        /// <param name="pixel">die Anzahl der Pixel</param>
        /// <returns></returns>
        public float pixelToPoints(int pixel)
        {
            float width = 0;
            int rest = pixel;
            //beginnen dalvitix 12 pixel = 1Font
            if (rest > 12)
            {
                width++;
                rest = Math.Max(rest - 12, 0);

                width += ((float)(rest)) * 1 / 7;

            }
            else
            {
                width += ((float)(rest)) * 1 / 12;
            }
            return width;
        }

        /// <summary>
        /// Methode gibt das aktuelle Excelwindowhandle zurück
        /// </summary>
        /// <param name="hwnd"></param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint getHwnd(ref int hwnd)
        {
            try
            {
                hwnd = app.Hwnd;
                return ExcelError.None;
            }
            catch (Exception ex)
            {

                Console.WriteLine("ExcelExport.cs: getHwnd(ref int hwnd)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode wandelt eine Formel im R1C1-Format in eine dalvitix A1-Format um
        /// und schreibt sie in die angegebene Zelle
        /// </summary>
        /// <param name="cell">die Zielzelle (z.B. C4)</param>
        /// <param name="valFormula">die Formel im R1C1-Format</param>
        /// <param name="a1Formula">die Formel im A1-Format</param>
        /// <returns>0 bei Erfolg, 1 bei Misserfolg</returns>
        public uint convertFormula(string cell, string valFormula, ref string a1Formula)
        {
            try
            {
                Excel.Range range = sheet.Range(cell);
                // Relative R1C1 references are resolved against the target cell. For example,
                // R[-1]C in cell C4 becomes C3.
                a1Formula = (string)app.ConvertFormula(valFormula, NetOffice.ExcelApi.Enums.XlReferenceStyle.xlR1C1, NetOffice.ExcelApi.Enums.XlReferenceStyle.xlA1, NetOffice.ExcelApi.Enums.XlReferenceType.xlRelative, range);
                range.Formula = a1Formula;
                range.FormulaHidden = false;
                range.Value = a1Formula;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: convertFormula(string cell, string valFormula)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;

            }

        }

        /// <summary>
        /// Methode setzt das PaperSize fest
        /// </summary>
        /// <param name="paperSize"></param>
        /// <returns></returns>
        public uint setPaperSize(XlsPaperSize paperSize)
        {
            try
            {
                //Papersize festlegen
                sheet.PageSetup.PaperSize = (NetOffice.ExcelApi.Enums.XlPaperSize)paperSize;
                return ExcelError.None;
            }
            catch (Exception ex)
            {

                Console.WriteLine("ExcelExport.cs: setPaperSize(XlsPaperSize paperSize)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }

        /// <summary>
        /// Methode fit die Seite auf die Breite des Ausdruckes
        /// </summary>
        /// <returns></returns>
        public uint fitToPageWidth()
        {
            try
            {
                // Zoom must be false for the FitToPages settings to take effect.
                // FitToPagesTall=false lets the height use as many pages as needed.
                sheet.PageSetup.Zoom = false;
                sheet.PageSetup.FitToPagesWide = 1;
                sheet.PageSetup.FitToPagesTall = false;
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: fitToPageWidth()");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }

        }

        /// <summary>
        /// Methode gibt die Fullname zurück
        /// </summary>
        /// <returns></returns>
        public uint getFullName(ref string fullName)
        {
            try
            {
                fullName = work.FullName;
                return ExcelError.None;
            }
            catch (Exception ex)
            {

                Console.WriteLine("ExcelExport.cs: getHwnd(ref int hwnd)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode speichert die Excel-Datei unter dem angegebenen Dateinamen
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public uint saveAs(string filename)
        {
            try
            {
                Object Nothing = System.Type.Missing;
                // This saves in .xlsx format. xlNoChange keeps the current access mode.
                work.SaveAs(filename, NetOffice.ExcelApi.Enums.XlFileFormat.xlOpenXMLWorkbook, Nothing, Nothing, Nothing, Nothing,
                NetOffice.ExcelApi.Enums.XlSaveAsAccessMode.xlNoChange, Nothing, Nothing, Nothing, Nothing, Nothing);
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: saveAs(string fileName)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode zeigt den SaveAsDialog an
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public uint showSaveAsDialog(string filename)
        {
            try
            {
                Object Nothing = System.Type.Missing;
                // Show returns false when the user cancels, and that outcome is reported as 1.
                if (app.Dialogs[NetOffice.ExcelApi.Enums.XlBuiltInDialog.xlDialogSaveAs].Show(filename, Nothing, Nothing, Nothing, Nothing, Nothing,
                    NetOffice.ExcelApi.Enums.XlSaveAsAccessMode.xlNoChange,
                    Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing,
                    Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing))
                {
                    return ExcelError.None;
                }
                else
                {
                    return ExcelError.Error;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: showSaveAsDialog(string filename)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode zeigt den Printdialog an
        /// </summary>
        /// <returns></returns>
        public uint showPrintDialog()
        {
            try
            {
                Object Nothing = System.Type.Missing;
                if (app.Dialogs[NetOffice.ExcelApi.Enums.XlBuiltInDialog.xlDialogPrint].Show(Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing,
                              Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing,
                              Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing))
                {
                    return ExcelError.None;
                }
                else
                {
                    return ExcelError.Error;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: showSaveAsDialog(string filename)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }

        /// <summary>
        /// Methode speichert und schließt die Excel-Datei
        /// </summary>
        /// <returns></returns> 
        public bool close()
        {

            try
            {
                try
                {
                    // The workbook is saved before closing so Close does not prompt about unsaved
                    // changes.
                    work.Save();
                }
                finally
                {
                    // A workbook that cannot be saved (read-only or locked) is closed unsaved,
                    // and Excel quits all the same.
                    work.Close(false);
                    app.Quit();
                    app.Dispose();
                    // This collection frees the COM proxies so the Excel process can end after Quit.
                    System.GC.Collect();
                }
                
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


    }
}

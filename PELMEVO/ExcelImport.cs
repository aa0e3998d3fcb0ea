/*
 * Reads data out of an Excel workbook through NetOffice. The constructor starts Excel, opens the
 * file and makes its first worksheet current. The app, workbook and sheet fields then stay open
 * and are shared by every later call until close saves, closes and quits. setCurrentWorksheet
 * picks the sheet the reads use, getUsedRange and getXML report on its used range, and
 * readSingleCell and the three readExcelSheet overloads copy cell values into caller-owned
 * variables or arrays. Apart from the constructor and close, the methods log exceptions to the
 * console and return ExcelError codes instead of throwing.
 */
using System;
using System.Linq;
using PELMEVO;
using System.Resources;
using System.Windows;
using NetOffice.ExcelApi;
using NetOffice.ExcelApi.Definitions;
using NetOffice.ExcelApi.Enums;

namespace PELMEVO
{
    public class ExcelImport
    {
        #region ATTRIBUTES PRIVATE
        /// <summary>
        /// Path handed to the constructor; init first sets it empty and the constructor then
        /// overwrites it.
        /// </summary>
        private String excelPath;
        private ResourceManager myResources;
        /// <summary>
        /// Opened once in the constructor and shared by every method until close; sheet is the
        /// worksheet all reads go to and is changed only by setCurrentWorksheet.
        /// </summary>
        NetOffice.ExcelApi.Application app;
        NetOffice.ExcelApi.Workbook work;
        NetOffice.ExcelApi.Worksheet sheet;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Opening happens in the constructor, so a bad path quits Excel and throws here, and no
        /// instance is returned; the first worksheet becomes current.
        /// </summary>
        public ExcelImport(String path)
        {
            init();
            this.excelPath = path;
            object misValue = System.Type.Missing;

            //Create COM Objects
            app = new NetOffice.ExcelApi.Application();
            try
            {
                // Every optional Open argument is missing, so Excel's defaults apply, including
                // opening the file for editing, which close relies on when it saves.
                work = app.Workbooks.Open(excelPath, misValue, misValue, misValue, misValue, misValue, misValue, misValue,
                    misValue, misValue, misValue, misValue, misValue, misValue, misValue);
            }
            catch (Exception)
            {
                // Quit and Dispose run before rethrowing because the caller never receives an
                // object it could close, so the Excel instance would otherwise be left behind.
                app.Quit();
                app.Dispose();
                throw;
            }
            sheet = (NetOffice.ExcelApi.Worksheet)work.Worksheets[1];
        }
        #endregion

        #region PRIVATE METHODS
        private void init()
        {
            // Loads resources from the assembly that contains Properties.Resources.
            this.myResources = new ResourceManager("PELMEVO.Properties.Resources", typeof(PELMEVO.Properties.Resources).Assembly);
            this.excelPath = "";
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// The index is 1-based; an index out of range leaves the current sheet unchanged and
        /// still returns None.
        /// </summary>
        public uint setCurrentWorksheet(int idx)
        {
            try
            {
                // Only the upper bound is checked; an idx of 0 or below reaches the 1-based
                // indexer, whose exception is caught and reported as Error.
                if (idx <= work.Worksheets.Count)
                {
                    sheet = (NetOffice.ExcelApi.Worksheet)work.Worksheets[idx];
                }
                return ExcelError.None;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelImport.cs: setCurrentWorksheet(int idx)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
        }
        public uint getCurrentWorkSheet(ref int idx)
        {
            try
            {
                // Index is the sheet's 1-based position in the workbook, so it can be passed
                // straight back to setCurrentWorksheet.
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
        public uint getUsedRange(int[] uRange)
        {
            try
            {
                if (sheet != null)
                {
                    // uRange must hold at least two elements: [0] gets the row count and [1] the
                    // column count. UsedRange need not start at A1, so these are sizes, not end
                    // addresses; a used range of B2:D5 gives 4 rows and 3 columns.
                    NetOffice.ExcelApi.Range range = sheet.UsedRange;
                    uRange[0] = range.Rows.Count;
                    uRange[1] = range.Columns.Count;
                    return ExcelError.None;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelImport.cs: getUsedRange()");
                Console.WriteLine(ex.Message);
            }
            // Reached when sheet is null or any step threw.
            return ExcelError.Error;
        }
        public uint getXML(ref String xml)
        {
            try
            {
                if (app != null)
                {
                    app.Visible = false;
                    app.ScreenUpdating = false;

                    if (work != null && sheet != null)
                    {
                        NetOffice.ExcelApi.Range rgn = sheet.UsedRange;
                        // xlRangeValueMSPersistXML returns the whole used range as one XML string
                        // in Excel's persistence format rather than as an array of values.
                        xml = (String)rgn.get_Value(XlRangeValueDataType.xlRangeValueMSPersistXML);
                        // Marks the Excel instance as controlled by the program rather than by the
                        // user.
                        app.UserControl = false;
                        return ExcelError.None;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelImport.cs: getXML()");
                Console.WriteLine(ex.Message);
            }
            return ExcelError.Error;
        }

    
        public uint readSingleCell(String cell, ref String value)
        {
            try
            {
                // Excel resolves the address string, so "C5" gives row 5 and column 3, and the
                // value is then read through Cells.
                int row = sheet.Range(cell).Row;
                int column = sheet.Range(cell).Column;

                // An empty cell has a null Value, so value keeps its previous content and Error is
                // returned, the same code as for an invalid address.
                if (sheet.Cells[row, column].Value != null)
                {
                    value = sheet.Cells[row, column].Value.ToString();
                    return ExcelError.None;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelImport.cs: readSingleCell(string cell)");
                Console.WriteLine(ex.Message);
            }
            return ExcelError.Error;
        }

        /// <summary>
        /// Fills vals[r, c] for r from startRow to endRow and c from startCol to endCol from the
        /// cell at (startCell row + r - startRow + offsetRow, startCell column + c - startCol +
        /// offsetCol). Example: startCell "B3", offsetRow 1, offsetCol 0, startRow 0 and startCol 0
        /// put B4 into vals[0, 0] and C4 into vals[0, 1]. Empty cells leave their array entry
        /// untouched.
        /// </summary>
        public uint readExcelSheet(string startCell, int offsetRow, int offsetCol, String[,] vals, int startRow, ref int endRow, int startCol, int endCol)
        {
            try
            {
                int row = sheet.Range(startCell).Row;
                int column = sheet.Range(startCell).Column;

                for (int r = startRow; r <= endRow; r++)
                {
                    for (int c = startCol; c <= endCol; c++)
                    {
                        // Indices beyond either dimension of vals are skipped, so a range larger
                        // than the array simply reads less.
                        if (r < vals.GetLength(0) && c < vals.GetLength(1))
                        {
                            //read out excel data
                            if (sheet.Cells[row + r - startRow + offsetRow, column + c - startCol + offsetCol].Value != null)
                            {
                                vals[r, c] = sheet.Cells[row + r - startRow + offsetRow, column + c - startCol + offsetCol].Value.ToString();
                            }

                            //search empty fields and leave for-loop
                            bool empty = true;
                            // After each cell read, the same row is scanned from column startCol +
                            // 2 up to but not including endCol. If all of these are empty, endRow
                            // is set to r and Error is returned, which is how the caller learns
                            // where the data ends. When endCol is at most startCol + 2 nothing is
                            // scanned, so empty stays true and the read stops after the first
                            // cell.
                            for (int cc = startCol + 2; cc < endCol; cc++)
                            {
                                if (sheet.Cells[row + r - startRow + offsetRow, column + cc - startCol + offsetCol].Value != null)
                                {
                                    empty = false;
                                }
                            }
                            if (empty == true)
                            {
                                endRow = r;
                                return ExcelError.Error;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: readExcelSheet(string startCell, int offsetRow, int offsetCol, string[,] vals, int startRow, int endRow, int startCol, int endCol)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
            // None means every row up to the given endRow was read without meeting an empty one,
            // and endRow is unchanged.
            return ExcelError.None;
        }

        /// <summary>
        /// Same addressing and end-of-data rule as the String overload; text goes through
        /// General.convertToDouble, which yields NaN for empty or unparsable text.
        /// </summary>
        public uint readExcelSheet(string startCell, int offsetRow, int offsetCol, double[,] vals, int startRow, ref int endRow, int startCol, int endCol)
        {
            try
            {
                int row = sheet.Range(startCell).Row;
                int column = sheet.Range(startCell).Column;

                for (int r = startRow; r <= endRow; r++)
                {
                    for (int c = startCol; c <= endCol; c++)
                    {
                        if (r < vals.GetLength(0) && c < vals.GetLength(1))
                        {
                            //read out excel data
                            if (sheet.Cells[row + r - startRow + offsetRow, column + c - startCol + offsetCol].Value != null)
                            {
                                vals[r, c] = General.convertToDouble(sheet.Cells[row + r - startRow + offsetRow, column + c - startCol + offsetCol].Value.ToString());
                            }

                            //search empty fields and leave for-loop
                            bool empty = true;
                            for (int cc = startCol + 2; cc < endCol; cc++)
                            {
                                if (sheet.Cells[row + r - startRow + offsetRow, column + cc - startCol + offsetCol].Value != null)
                                {
                                    empty = false;
                                }
                            }
                            if (empty == true)
                            {
                                endRow = r;
                                return ExcelError.Error;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: readExcelSheet(string startCell, int offsetRow, int offsetCol, double[,] vals, int startRow, int endRow, int startCol, int endCol)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
            return ExcelError.None;
        }

        /// <summary>
        /// Same addressing as the other overloads, but the end test is simpler: the first empty
        /// cell anywhere in the range sets endRow to its row and returns Error.
        /// </summary>
        public uint readExcelSheet(string startCell, int offsetRow, int offsetCol, int[,] vals, int startRow, ref int endRow, int startCol, int endCol)
        {
            try
            {
                int row = sheet.Range(startCell).Row;
                int column = sheet.Range(startCell).Column;

                for (int r = startRow; r <= endRow; r++)
                {
                    for (int c = startCol; c <= endCol; c++)
                    {
                        if (r < vals.GetLength(0) && c < vals.GetLength(1))
                        {
                            //read out excel data
                            if (sheet.Cells[row + r - startRow + offsetRow, column + c - startCol + offsetCol].Value != null)
                            {
                                // General.convertToInt32 returns Int32.MaxValue when the text does
                                // not convert, so that value in vals marks an unreadable cell, not
                                // the end of the data.
                                vals[r, c] = General.convertToInt32(sheet.Cells[row + r - startRow + offsetRow, column + c - startCol + offsetCol].Value.ToString());
                            }
                            else
                            {
                                endRow = r;
                                return ExcelError.Error;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExcelExport.cs: readExcelSheet(string startCell, int offsetRow, int offsetCol, int[,] vals, int startRow, int endRow, int startCol, int endCol)");
                Console.WriteLine(ex.Message);
                return ExcelError.Error;
            }
            return ExcelError.None;
        }

        /// <summary>
        /// Saves the workbook before closing, so any change made through this instance is written
        /// back to the file. Returns false if any step throws; Excel is closed either way.
        /// </summary>
        public bool close()
        {
            try
            {
                try
                {
                    work.Save();
                }
                finally
                {
                    // A workbook that cannot be saved (read-only or locked) is closed unsaved,
                    // and Excel quits all the same.
                    work.Close(false);
                    app.Quit();

                    app.Dispose();
                    // Forces a collection so that COM wrappers no longer referenced become
                    // eligible for finalization.
                    GC.Collect();
                }
            }
            catch (Exception)
            {
                // An exception from Save or from the cleanup ends up here after the finally block
                // has run, and is reported as false.
                return false;
            }
            return true;
        }
        #endregion
    }
}

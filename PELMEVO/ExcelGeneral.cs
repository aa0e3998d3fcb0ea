/*
 * Adds the first worksheet of one workbook to another by driving a hidden Excel instance through
 * NetOffice. The method opens the destination and the source, then copies the source's first sheet
 * in after the destination's first sheet. It then closes the source unsaved, saves the destination
 * and quits Excel. Each step has its own try block that logs to the console, and ExcelError.None
 * is reported only when the copy and save both completed.
 */
using System;
using System.Linq;
using System.Resources;
using System.Windows;
using NetOffice.ExcelApi;
using NetOffice.ExcelApi.Definitions;
using NetOffice.ExcelApi.Enums;

namespace PELMEVO
{
    public class ExcelGeneral
    {
        #region ATTRIBUTES PRIVATE
        /// <summary>
        /// Filled by init from the assembly that holds Properties.Resources.
        /// </summary>
        private ResourceManager myResources;
        #endregion

        #region CONSTRUCTORS
        //constructor
        public ExcelGeneral()
        {
            init();
        }
        #endregion

        #region PRIVATE METHODS
        private void init()
        {
            myResources = new ResourceManager("PELMEVO.Properties.Resources", typeof(PELMEVO.Properties.Resources).Assembly);
        }
        #endregion

        #region PUBLIC METHODS
        public uint addExcelWorkSheet(String pathDst, String pathSrc)
        {
            // Starts as Error and is set to None only after the save succeeds, so every earlier
            // failure ends at the final return with Error.
            uint ret = ExcelError.Error;

            //Initialisation and declaration of some values for opening Excel file (see below)
            object misValue = System.Type.Missing;

            //create Excel application instance
            NetOffice.ExcelApi.Application excelApp = new NetOffice.ExcelApi.Application();
            if (excelApp != null)
            {
                //Hide application
                excelApp.Visible = false;
                // Hiding Excel and turning off screen updating keeps the automation out of the
                // user's sight and avoids redrawing while the sheet is copied.
                excelApp.ScreenUpdating = false;

                //open Excel file
                NetOffice.ExcelApi.Workbook workbookDst = null;
                NetOffice.ExcelApi.Workbook workbookSrc = null;
                try
                {
                    // Positional Open arguments: Origin xlWindows and the tab delimiter only
                    // matter for text files, and Editable, Notify and AddToMru are false, so the
                    // file is not added to Excel's recent list.
                    workbookDst = excelApp.Workbooks.Open(pathDst, misValue, misValue, misValue, misValue, misValue, misValue, XlPlatform.xlWindows, "\t", false, false, misValue, false, misValue, false);
                    workbookSrc = excelApp.Workbooks.Open(pathSrc, misValue, misValue, misValue, misValue, misValue, misValue, XlPlatform.xlWindows, "\t", false, false, misValue, false, misValue, false);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ExcelGeneral.cs: addExcelWorkSheet(String pathDst, String pathSrc) (1)");
                    Console.WriteLine(ex.Message);
                }
                // Both workbooks must be open; if either Open threw, the copy and the workbook
                // release are skipped and control goes straight to quitting Excel.
                if (workbookDst != null && workbookSrc != null)
                {
                    //select first worksheet from open file
                    NetOffice.ExcelApi.Worksheet worksheetDst = null;
                    NetOffice.ExcelApi.Worksheet worksheetSrc = null;
                    try
                    {
                        // Excel collections are 1-based, so index 1 is the first worksheet in tab
                        // order.
                        worksheetDst = (NetOffice.ExcelApi.Worksheet)workbookDst.Worksheets[1];
                        worksheetSrc = (NetOffice.ExcelApi.Worksheet)workbookSrc.Worksheets[1];
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("ExcelGeneral.cs: addExcelWorkSheet(String pathDst, String pathSrc) (2)");
                        Console.WriteLine(ex.Message);
                    }

                    if (worksheetDst != null && worksheetSrc != null)
                    {
                        try
                        {
                            // Copy takes Before and After; Before is left missing and After is the
                            // destination's first sheet, so the copy lands in second position in
                            // the destination workbook.
                            worksheetSrc.Copy(misValue, worksheetDst);
                            // The source is closed without saving, so its file on disk is left as
                            // it was.
                            workbookSrc.Close(false, misValue, misValue);
                            ((NetOffice.ExcelApi.Worksheet)workbookDst.Worksheets[1]).Select(misValue);
                            // The first sheet is selected before saving, so the destination is
                            // stored with it active rather than the copied sheet.
                            workbookDst.Save();
                            ret = ExcelError.None;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("ExcelGeneral.cs: addExcelWorkSheet(String pathDst, String pathSrc) (3)");
                            Console.WriteLine(ex.Message);
                        }

                        // clean up worksheet
                        try
                        {
                            // Releases the runtime wrapper so the COM reference to the source
                            // sheet is dropped before Excel quits.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheetSrc);
                            worksheetSrc = null;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("ExcelGeneral.cs: addExcelWorkSheet(String pathDst, String pathSrc) (4)");
                            Console.WriteLine(ex.Message);
                        }
                    }
                    //Release Workbook COM objects
                    try
                    {
                        // Workbooks are released after the worksheet taken from them and before
                        // the application they belong to.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workbookDst);
                        workbookDst = null;

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workbookSrc);
                        workbookSrc = null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("ExcelGeneral.cs: addExcelWorkSheet(String pathDst, String pathSrc) (5)");
                        Console.WriteLine(ex.Message);
                    }
                }

                //Release Excel application COM object
                try
                {
                    // Quit has to come before ReleaseComObject, because the wrapper can no longer
                    // be called once it is released.
                    excelApp.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                    excelApp = null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ExcelGeneral.cs: addExcelWorkSheet(String pathDst, String pathSrc) (6)");
                    Console.WriteLine(ex.Message);
                }
            }

            // None (0) on success, Error (1) otherwise, as defined by ExcelError in General.
            return ret;
        }
        #endregion
    }
}

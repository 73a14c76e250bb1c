/*
 * Converts a workbook file to the .xlsx format by opening it in an Excel instance started through
 * COM interop and saving it again as Open XML.
 */
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Reflection;

namespace PRILEVIA.Excel
{
    public static class ExcelHelper
    {
        public static void SaveToXlsx(string sourceFileName, string outputFileName)
        {
            // Any existing output file is removed first so SaveAs writes a new one.
            if (File.Exists(outputFileName))
            {
                File.Delete(outputFileName);
            }

            var xlApp = new ApplicationClass();

            // Missing.Value leaves each optional COM parameter at Excel's default.
            var xlWb = xlApp.Workbooks.Open(sourceFileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

            // xlOpenXMLWorkbook is the .xlsx format.
            xlWb.SaveAs(outputFileName, XlFileFormat.xlOpenXMLWorkbook, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

            xlWb.Close(Missing.Value, Missing.Value, Missing.Value);

            xlApp.Quit();
        }
    }
}

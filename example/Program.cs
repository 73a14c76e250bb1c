/*
 * Opens the workbook whose path is the first argument and writes each sheet's name and row count,
 * then one line per row with its number, outline level and the text of columns A, B and C.
 */
using System;

namespace PRILEVIA.Excel.Example
{
    /// <summary>
    /// Prints the sheets and rows of the workbook named on the command line.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // args[0] is read without a check, so starting with no argument throws
            // IndexOutOfRangeException; the using declaration disposes the workbook when Main
            // returns.
            using var workbook = new ExcelWorkbook(args[0]);
            for (var i = 0; i < workbook.SheetCount; i++)
            {
                var sheet = workbook.GetSheet(i);
                Console.WriteLine($"{sheet.Name}: {sheet.RowCount} rows");
                // Sheets are indexed from 0 but rows from 1, so this loop runs up to RowCount
                // inclusive.
                for (var number = 1; number <= sheet.RowCount; number++)
                {
                    var row = sheet.GetRow(number);
                    Console.WriteLine($"  {number} (level {row.OutlineLevel}): {row.GetCellValue<string>("A")} | {row.GetCellValue<string>("B")} | {row.GetCellValue<string>("C")}");
                }
            }
        }
    }
}

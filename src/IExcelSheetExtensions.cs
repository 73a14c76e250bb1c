/*
 * Shortcuts that read one cell of a sheet by row number and column letters or column number,
 * fetching the row through GetRow on each call.
 */
namespace PRILEVIA.Excel
{
    public static class IExcelSheetExtensions
    {
        public static T GetCellValue<T>(this IExcelSheet me, int rowNumber, string columnName)
        {
            return me.GetRow(rowNumber).GetCellValue<T>(columnName);
        }

        public static T GetCellValue<T>(this IExcelSheet me, int rowNumber, int columnNumber)
        {
            return me.GetRow(rowNumber).GetCellValue<T>(columnNumber);
        }
    }
}

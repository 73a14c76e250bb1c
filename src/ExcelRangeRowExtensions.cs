using OfficeOpenXml;
using System;

namespace PRILEVIA.Excel
{
    /// <summary>
    /// Methods of extensions
    /// </summary>
    internal static class ExcelRangeRowExtensions
    {
        private static int ExcelColNameToIndex(char name)
        {
            // Letters map to zero-based indexes: 'A' and 'a' give 0, 'Z' gives 25. Non-letters are
            // not rejected and yield out-of-range values.
            return char.ToUpper(name) - 'A';
        }

        /// <summary>
        /// Only one- or two-letter names are accepted; longer or empty names throw
        /// NotSupportedException.
        /// </summary>
        private static int ExcelColNameToIndex(string name)
        {
            if (name.Length == 1)
            {
                return ExcelColNameToIndex(name[0]);
            }

            if (name.Length == 2)
            {
                return (ExcelColNameToIndex(name[0]) + 1) * 26 + ExcelColNameToIndex(name[1]);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the value of the cell.
        /// </summary>
        /// <typeparam name="T">Value data type.</typeparam>
        /// <param name="me">this.</param>
        /// <param name="columnName">Column name.</param>
        /// <returns>Cell value.</returns>
        public static T GetCellValue<T>(this ExcelRangeRow me, string columnName)
        {
            return me.Range.GetCellValue<T>(ExcelColNameToIndex(columnName));
        }

        /// <summary>
        /// Sets the value of the cell.
        /// </summary>
        /// <typeparam name="T">Value data type.</typeparam>
        /// <param name="me">this.</param>
        /// <param name="columnName">Column name.</param>
        /// <param name="value">Cell value.</param>
        public static void SetCellValue<T>(this ExcelRangeRow me, string columnName, T value)
        {
            // Row offset 0 targets this row itself within its range.
            me.Range.SetCellValue(0, ExcelColNameToIndex(columnName), value);
        }
    }
}

/*
 * Wraps one EPPlus row so callers reach its cells by column letters or by one-based column
 * numbers, and can read its outline level.
 */
using OfficeOpenXml;
using System;

namespace PRILEVIA.Excel
{
    /// <summary>
    /// Row of Excel file.
    /// </summary>
    internal sealed class ExcelRow : IExcelRow
    {
        private readonly ExcelRangeRow _row;

        public ExcelRow(ExcelRangeRow row)
        {
            _row = row;
        }

        public int OutlineLevel => _row.OutlineLevel;

        public T GetCellValue<T>(string columnName) => _row.GetCellValue<T>(columnName);

        /// <summary>
        /// Column numbers are one-based but Range offsets are zero-based, so column 1 reads offset
        /// 0.
        /// </summary>
        public T GetCellValue<T>(int columnNumber) => _row.Range.GetCellValue<T>(columnNumber - 1);

        public void SetCellValue<T>(string columnName, T value) => _row.SetCellValue(columnName, value);

        /// <summary>
        /// Row offset 0 is this row itself.
        /// </summary>
        public void SetCellValue<T>(int columnNumber, T value) => _row.Range.SetCellValue(0, columnNumber - 1, value);
    }
}

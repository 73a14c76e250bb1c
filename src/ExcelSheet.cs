using OfficeOpenXml;

namespace PRILEVIA.Excel
{
    /// <summary>
    /// Sheet of Excel file.
    /// </summary>
    internal sealed class ExcelSheet : IExcelSheet
    {
        private readonly ExcelWorksheet _worksheet;

        public ExcelSheet(ExcelWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public string Name => _worksheet.Name;

        /// <summary>
        /// Row numbers go straight to EPPlus, so they are one-based like sheet rows.
        /// </summary>
        public IExcelRow GetRow(int number) => new ExcelRow(_worksheet.Rows[number]);

        /// <summary>
        /// Dimension is null on a sheet with no cells, which has no rows.
        /// </summary>
        public int RowCount => _worksheet.Dimension?.End.Row ?? 0;
    }
}

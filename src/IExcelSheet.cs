namespace PRILEVIA.Excel
{
    /// <summary>
    /// Sheet of Excel file.
    /// </summary>
    public interface IExcelSheet
    {
        /// <summary>
        /// Gets the name of the sheet.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the number of rows.
        /// </summary>
        int RowCount { get; }

        /// <summary>
        /// Gets the row by number.
        /// </summary>
        /// <param name="number">Row number.</param>
        IExcelRow GetRow(int number);
    }
}

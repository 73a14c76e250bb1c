namespace PRILEVIA.Excel
{
    /// <summary>
    /// Row of Excel file.
    /// </summary>
    public interface IExcelRow
    {
        /// <summary>
        /// Gets the outline level
        /// </summary>
        int OutlineLevel { get; }

        /// <summary>
        /// Gets the value of the cell.
        /// </summary>
        /// <typeparam name="T">Value data type.</typeparam>
        /// <param name="columnName">Column name.</param>
        /// <returns>Cell value.</returns>
        T GetCellValue<T>(string columnName);

        /// <summary>
        /// Gets the value of the cell.
        /// </summary>
        /// <typeparam name="T">Value data type.</typeparam>
        /// <param name="columnNumber">Column number.</param>
        /// <returns>Cell value.</returns>
        T GetCellValue<T>(int columnNumber);

        /// <summary>
        /// Sets the value of the cell.
        /// </summary>
        /// <typeparam name="T">Value data type.</typeparam>
        /// <param name="columnName">Column name.</param>
        /// <param name="value">Cell value.</param>
        void SetCellValue<T>(string columnName, T value);

        /// <summary>
        /// Sets the value of the cell.
        /// </summary>
        /// <typeparam name="T">Value data type.</typeparam>
        /// <param name="columnNumber">Column number.</param>
        /// <param name="value">Cell value.</param>
        void SetCellValue<T>(int columnNumber, T value);
    }
}

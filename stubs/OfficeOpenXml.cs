// Stand-in for the part of EPPlus 5's API (namespace OfficeOpenXml) that the library calls.
// EPPlus 5 is not served here; each member does its work through EPPlus 4.5.3.3.
extern alias EPPlus4;

using System;
using System.IO;
using E4 = EPPlus4::OfficeOpenXml;

namespace OfficeOpenXml
{
    public enum LicenseContext
    {
        NonCommercial,
        Commercial,
    }

    /// <summary>
    /// An .xlsx file: the one at the path, or a new workbook that Save writes there.
    /// </summary>
    public sealed class ExcelPackage : IDisposable
    {
        private readonly E4.ExcelPackage _package;

        public ExcelPackage(string path)
        {
            if (LicenseContext == null)
            {
                throw new InvalidOperationException("ExcelPackage.LicenseContext must be set before a package is created.");
            }

            _package = new E4.ExcelPackage(new FileInfo(path));
            Workbook = new ExcelWorkbook(new ExcelWorksheets(_package.Workbook.Worksheets));
        }

        /// <summary>
        /// No package is created while this is null.
        /// </summary>
        public static LicenseContext? LicenseContext { get; set; }

        public ExcelWorkbook Workbook { get; }

        public void Save() => _package.Save();

        public void Dispose() => _package.Dispose();
    }

    public sealed record ExcelWorkbook(ExcelWorksheets Worksheets);

    /// <summary>
    /// The sheets of a workbook, counted from 0.
    /// </summary>
    public sealed class ExcelWorksheets
    {
        private readonly E4.ExcelWorksheets _worksheets;

        internal ExcelWorksheets(E4.ExcelWorksheets worksheets) => _worksheets = worksheets;

        public ExcelWorksheet this[int index] => new ExcelWorksheet(_worksheets[index]);

        public int Count => _worksheets.Count;

        public ExcelWorksheet Add(string name) => new ExcelWorksheet(_worksheets.Add(name));
    }

    public sealed class ExcelWorksheet
    {
        private readonly E4.ExcelWorksheet _worksheet;

        internal ExcelWorksheet(E4.ExcelWorksheet worksheet) => _worksheet = worksheet;

        public string Name => _worksheet.Name;

        public ExcelRows Rows => new ExcelRows(_worksheet);

        /// <summary>
        /// The cells in use, or null when the sheet has none.
        /// </summary>
        public ExcelAddress? Dimension => _worksheet.Dimension == null ? null : new ExcelAddress(new ExcelCellAddress(_worksheet.Dimension.End.Row));
    }

    public sealed record ExcelAddress(ExcelCellAddress End);

    public sealed record ExcelCellAddress(int Row);

    /// <summary>
    /// The rows of a sheet by one-based number.
    /// </summary>
    public sealed class ExcelRows
    {
        private readonly E4.ExcelWorksheet _worksheet;

        internal ExcelRows(E4.ExcelWorksheet worksheet) => _worksheet = worksheet;

        public ExcelRangeRow this[int rowNumber] => new ExcelRangeRow(_worksheet, rowNumber);
    }

    public sealed class ExcelRangeRow
    {
        private readonly E4.ExcelWorksheet _worksheet;
        private readonly int _rowNumber;

        internal ExcelRangeRow(E4.ExcelWorksheet worksheet, int rowNumber)
        {
            _worksheet = worksheet;
            _rowNumber = rowNumber;
        }

        public int OutlineLevel => _worksheet.Row(_rowNumber).OutlineLevel;

        /// <summary>
        /// The cells of the whole row.
        /// </summary>
        public ExcelRange Range => new ExcelRange(_worksheet.Cells[$"{_rowNumber}:{_rowNumber}"]);
    }

    /// <summary>
    /// Cells addressed by their offset from the range's first cell.
    /// </summary>
    public sealed class ExcelRange
    {
        private readonly E4.ExcelRangeBase _range;

        internal ExcelRange(E4.ExcelRangeBase range) => _range = range;

        public T GetCellValue<T>(int columnOffset) => _range.Offset(0, columnOffset, 1, 1).GetValue<T>();

        public void SetCellValue(int rowOffset, int columnOffset, object? value) => _range.Offset(rowOffset, columnOffset, 1, 1).Value = value;
    }
}

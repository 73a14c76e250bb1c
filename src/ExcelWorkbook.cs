/*
 * Opens a workbook file through EPPlus and hands out its sheets wrapped as IExcelSheet. An
 * existing .xls file is first converted to a temporary .xlsx through ExcelHelper, and that copy is
 * what gets opened. Dispose closes the package and then deletes the temporary files.
 */
using OfficeOpenXml;
using System;
using System.IO;

namespace PRILEVIA.Excel
{
    /// <summary>
    /// Excel file.
    /// </summary>
    public sealed class ExcelWorkbook : IDisposable
    {
        private readonly ExcelPackage _package;

        private readonly string? _tempFileName;

        static ExcelWorkbook()
        {
            // EPPlus needs a license context before a package is used, and the static constructor
            // sets it before the first instance.
            ExcelPackage.LicenseContext = LicenseContext.Commercial;
        }

        public ExcelWorkbook(string filename)
        {
            // An .xls path that does not exist skips conversion and goes straight to ExcelPackage.
            if (Path.GetExtension(filename).Equals(".xls", StringComparison.OrdinalIgnoreCase) && File.Exists(filename))
            {
                // The temp name gets .xlsx appended; the empty file GetTempFileName creates keeps the
                // name taken until Dispose deletes both.
                _tempFileName = Path.GetTempFileName();
                var xlsxFileName = _tempFileName + ".xlsx";
                ExcelHelper.SaveToXlsx(filename, xlsxFileName);
                filename = xlsxFileName;
            }

            _package = new ExcelPackage(filename);
        }

        public IExcelSheet GetSheet(int index) => new ExcelSheet(_package.Workbook.Worksheets[index]);

        public IExcelSheet AddSheet(string name) => new ExcelSheet(_package.Workbook.Worksheets.Add(name));

        public int SheetCount => _package.Workbook.Worksheets.Count;

        /// <summary>
        /// After an .xls conversion, Save writes to the temporary .xlsx, not to the source file.
        /// </summary>
        public void Save() => _package.Save();

        public void Dispose()
        {
            // The package is disposed before its temporary file is deleted.
            _package.Dispose();
            if (_tempFileName != null)
            {
                File.Delete(_tempFileName + ".xlsx");
                File.Delete(_tempFileName);
            }
        }
    }
}

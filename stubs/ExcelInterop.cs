// Stand-in for Excel, reached through its COM interop (namespace Microsoft.Office.Interop.Excel),
// with only what ExcelHelper calls. There is no Excel here: Open reads the workbook with NPOI and
// SaveAs writes it as .xlsx through EPPlus 4.5.3.3.
extern alias EPPlus4;

using NPOI.SS.UserModel;
using System.IO;
using E4 = EPPlus4::OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51,
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
    }

    /// <summary>
    /// The Excel application; it starts no process.
    /// </summary>
    public class ApplicationClass
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    /// <summary>
    /// Opens workbooks.
    /// </summary>
    public class Workbooks
    {
        public Workbook Open(string filename, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
            => new Workbook(WorkbookFactory.Create(filename, null, true));
    }

    /// <summary>
    /// An open workbook.
    /// </summary>
    public class Workbook
    {
        private readonly IWorkbook _workbook;

        internal Workbook(IWorkbook workbook) => _workbook = workbook;

        /// <summary>
        /// Writes the workbook as .xlsx, keeping sheet names and order, cell values (a formula's cached
        /// result) and row outline levels.
        /// </summary>
        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword,
            object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution,
            object addToMru, object textCodepage, object textVisualLayout, object local)
        {
            using var package = new E4.ExcelPackage(new FileInfo((string)filename));
            for (var i = 0; i < _workbook.NumberOfSheets; i++)
            {
                var sheet = _workbook.GetSheetAt(i);
                var worksheet = package.Workbook.Worksheets.Add(sheet.SheetName);
                foreach (IRow row in sheet)
                {
                    worksheet.Row(row.RowNum + 1).OutlineLevel = row.OutlineLevel;
                    foreach (var cell in row)
                    {
                        var target = worksheet.Cells[row.RowNum + 1, cell.ColumnIndex + 1];
                        target.Value = ValueOf(cell, cell.CellType);
                        if (target.Value is System.DateTime)
                        {
                            target.Style.Numberformat.Format = cell.CellStyle.GetDataFormatString();
                        }
                    }
                }
            }

            package.Save();
        }

        public void Close(object saveChanges, object filename, object routeWorkbook) => _workbook.Close();

        private static object? ValueOf(ICell cell, CellType type) => type switch
        {
            CellType.Formula => ValueOf(cell, cell.CachedFormulaResultType),
            CellType.String => cell.StringCellValue,
            CellType.Boolean => cell.BooleanCellValue,
            CellType.Numeric when DateUtil.IsCellDateFormatted(cell) => cell.DateCellValue,
            CellType.Numeric => cell.NumericCellValue,
            _ => null,
        };
    }
}

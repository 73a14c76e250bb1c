/*
 * Tests ExcelWorkbook on real files in a temporary folder. NPOI builds the same content as .xlsx
 * and .xls, and AssertMadeFile checks sheet order, typed values, a formula result and outline
 * levels after opening. Other tests cover writing and saving, column addressing by letter or
 * number, and ExcelHelper.SaveToXlsx. xUnit creates a new instance for each test, so each test
 * gets its own folder, which Dispose deletes with its contents.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace PRILEVIA.Excel.Tests
{
    public sealed class ExcelWorkbookTests : IDisposable
    {
        /// <summary>
        /// Written to the date cell and compared exactly after reading back.
        /// </summary>
        private static readonly DateTime _date = new DateTime(2024, 3, 15);

        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Sheets "Data" and "Other"; in Data, row 2 is grouped.
        /// </summary>
        private string MakeFile(IWorkbook workbook, string name)
        {
            var sheet = workbook.CreateSheet("Data");
            var row = sheet.CreateRow(0);
            row.CreateCell(0).SetCellValue("text");
            row.CreateCell(1).SetCellValue(42);
            row.CreateCell(2).SetCellValue(2.5);
            var date = row.CreateCell(3);
            date.SetCellValue(_date);
            // The date format is what lets the stored number be read back as a DateTime rather
            // than a double.
            date.CellStyle = workbook.CreateCellStyle();
            date.CellStyle.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-mm-dd");
            var formula = sheet.CreateRow(1).CreateCell(0);
            formula.SetCellFormula("B1*2");
            workbook.GetCreationHelper().CreateFormulaEvaluator().EvaluateFormulaCell(formula);
            sheet.CreateRow(2).CreateCell(1).SetCellValue(true);
            // NPOI rows count from 0, so this groups the second row and gives it outline level 1.
            sheet.GroupRow(1, 1);
            workbook.CreateSheet("Other").CreateRow(0).CreateCell(0).SetCellValue("x");
            var path = Path.Combine(_folder, name);
            using (var stream = File.Create(path))
            {
                workbook.Write(stream);
            }

            return path;
        }

        /// <summary>
        /// Addresses here are one-based: row 1 is NPOI row 0, and column 2 is B, which holds 42.
        /// Row 2 column A is the formula cell and row 3 column B is the boolean. RowCount is 3
        /// because MakeFile creates three rows.
        /// </summary>
        private static void AssertMadeFile(ExcelWorkbook workbook)
        {
            Assert.Equal(2, workbook.SheetCount);
            Assert.Equal("Other", workbook.GetSheet(1).Name);
            var sheet = workbook.GetSheet(0);
            Assert.Equal("Data", sheet.Name);
            Assert.Equal(3, sheet.RowCount);
            var row = sheet.GetRow(1);
            Assert.Equal("text", row.GetCellValue<string>("A"));
            Assert.Equal(42, row.GetCellValue<int>(2));
            Assert.Equal(2.5, sheet.GetCellValue<double>(1, "C"));
            Assert.Equal(_date, sheet.GetCellValue<DateTime>(1, 4));
            Assert.Equal(84, sheet.GetCellValue<int>(2, "A"));
            Assert.True(sheet.GetCellValue<bool>(3, "B"));
            Assert.Equal(0, row.OutlineLevel);
            Assert.Equal(1, sheet.GetRow(2).OutlineLevel);
        }

        [Fact]
        public void StartsNewWorkbookForMissingPath()
        {
            // A path with no file gives an empty workbook, and a sheet added to it reports zero
            // rows.
            using var workbook = new ExcelWorkbook(Path.Combine(_folder, "missing.xlsx"));
            Assert.Equal(0, workbook.SheetCount);
            Assert.Equal(0, workbook.AddSheet("Empty").RowCount);
        }

        [Fact]
        public void WritesCellsThatReadBackAfterSave()
        {
            var path = Path.Combine(_folder, "new.xlsx");
            using (var workbook = new ExcelWorkbook(path))
            {
                var row = workbook.AddSheet("Written").GetRow(2);
                row.SetCellValue("B", "by name");
                row.SetCellValue(3, 7.5);
                // Save runs before disposal, and the values are read back through a second
                // instance.
                workbook.Save();
            }

            using (var workbook = new ExcelWorkbook(path))
            {
                var sheet = workbook.GetSheet(0);
                Assert.Equal("Written", sheet.Name);
                // Column 2 read by number is the column that was written as "B".
                Assert.Equal("by name", sheet.GetCellValue<string>(2, 2));
                Assert.Equal(7.5, sheet.GetCellValue<double>(2, "C"));
            }
        }

        [Fact]
        public void OpensXlsxAndReadsTypedValuesAndOutlineLevels()
        {
            using var workbook = new ExcelWorkbook(MakeFile(new XSSFWorkbook(), "read.xlsx"));
            AssertMadeFile(workbook);
        }

        [Fact]
        public void ColumnNamesAreOneOrTwoLettersOfEitherCase()
        {
            var path = Path.Combine(_folder, "columns.xlsx");
            using var workbook = new ExcelWorkbook(path);
            var row = workbook.AddSheet("Columns").GetRow(1);
            row.SetCellValue(1, "first");
            // Column 28 is AB: A to Z are 1 to 26, AA is 27 and AB is 28.
            row.SetCellValue(28, "twenty-eighth");
            Assert.Equal("first", row.GetCellValue<string>("a"));
            Assert.Equal("twenty-eighth", row.GetCellValue<string>("AB"));
            // A three-letter name or an empty name throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => row.GetCellValue<string>("ABC"));
            Assert.Throws<NotSupportedException>(() => row.SetCellValue("", 1));
        }

        [Fact]
        public void OpensXlsThroughConversion()
        {
            var path = MakeFile(new HSSFWorkbook(), "legacy.xls");
            var tempFiles = Directory.GetFiles(Path.GetTempPath(), "tmp*");
            using (var workbook = new ExcelWorkbook(path))
            {
                AssertMadeFile(workbook);
            }

            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "tmp*").Except(tempFiles));
        }

        [Fact]
        public void SaveToXlsxReplacesExistingOutput()
        {
            var source = MakeFile(new HSSFWorkbook(), "source.xls");
            var output = Path.Combine(_folder, "output.xlsx");
            // The output file is first filled with text that is not a workbook, so the test shows
            // that SaveToXlsx replaces it rather than reading it.
            File.WriteAllText(output, "not a workbook");
            ExcelHelper.SaveToXlsx(source, output);
            using var workbook = new ExcelWorkbook(output);
            AssertMadeFile(workbook);
        }
    }
}

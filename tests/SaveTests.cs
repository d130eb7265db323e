/*
 * Checks that Save_Excel appends each decoded code to the sheet of its type in one workbook, and
 * writes nothing for a code that fails to decode.
 */
using System;
using System.IO;
using System.Linq;
using BIRDS_3_CW_Analysis_Software;
using OfficeOpenXml;
using Xunit;

public class SaveTests
{
    static object[] Row(ExcelWorksheet sheet, int row)
    {
        return Enumerable.Range(1, sheet.Dimension.End.Column)
            .Select(c => sheet.Cells[row, c].Value is double ? Math.Round((double)sheet.Cells[row, c].Value, 6) : sheet.Cells[row, c].Value)
            .ToArray();
    }

    [Fact]
    public void Saved_codes_accumulate_on_the_sheet_of_their_type()
    {
        // A random name in the temp folder gives a file that does not exist yet, so the first save
        // creates the workbook.
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
        Save save = new Save();
        Assert.Equal(0, save.Save_Excel(path, "C0808000FF", 2));
        Assert.Equal(0, save.Save_Excel(path, "0581C2A740", 2));
        Assert.Equal(0, save.Save_Excel(path, "6440207EA3", 2));
        // A code of the wrong length returns 1; the row counts checked below show that it added no
        // row.
        Assert.Equal(1, save.Save_Excel(path, "12345", 2));
        using (ExcelPackage package = new ExcelPackage(new FileInfo(path)))
        {
            ExcelWorksheet type1 = package.Workbook.Worksheets["Type1"];
            ExcelWorksheet type2 = package.Workbook.Worksheets["Type2"];
            Assert.Equal(2, package.Workbook.Worksheets.Count);
            Assert.Equal(new[] { "Code" }.Concat(Form1.Fields["Type1"]), Row(type1, 1));
            // Column 14 is the last header cell: Code plus the 13 Type1 fields.
            Assert.True(type1.Cells[1, 14].Style.Font.Bold);
            // Numbers come back from the file as doubles, hence 31.0 for time_num.
            Assert.Equal(new object[] { "C0808000FF", 4.884, -5.79739, 26.16, "Low Power", "Normal", "Normal", "Unsucess",
                "Shadow", "Shadow", "Sunshine", "Sunshine", "Sunshine", 31.0 }, Row(type1, 2));
            Assert.Equal(new object[] { "6440207EA3", 2.54375, 3061.99397, 62.79, "Normal", "Kill", "Kill", "Success",
                "Sunshine", "Shadow", "Sunshine", "Shadow", "Sunshine", 3.0 }, Row(type1, 3));
            Assert.Equal(3, type1.Dimension.End.Row);
            Assert.Equal(new[] { "Code" }.Concat(Form1.Fields["Type2"]), Row(type2, 1));
            Assert.Equal(new object[] { "0581C2A740", 9.18, -127.4, -62.56, "x", "o", "x", "x", "ON", "Reserve", "Success", 12.5 },
                Row(type2, 2));
            Assert.Equal(2, type2.Dimension.End.Row);
        }
        File.Delete(path);
    }
}

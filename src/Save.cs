using System.IO;
using OfficeOpenXml;

namespace BIRDS_3_CW_Analysis_Software
{
    public class Save
    {
        public CWanalysis cw;

        public Save()
        {
            cw = new CWanalysis(this);
        }

        /// <summary>
        /// Appends the decoded code as one row on the sheet named after its type, adding the sheet
        /// with a bold header when it is new. Returns 1 and writes nothing when Analysis fails.
        /// </summary>
        public int Save_Excel(string path, string code, int callsign)
        {
            cw.s_callsign = callsign;
            if (cw.Analysis(code) == 1) return 1;

            string[] names = Form1.Fields[cw.cw_type];
            using (ExcelPackage package = new ExcelPackage(new FileInfo(path)))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets[cw.cw_type];
                if (sheet == null)
                {
                    sheet = package.Workbook.Worksheets.Add(cw.cw_type);
                    sheet.Cells[1, 1].Value = "Code";
                    for (int i = 0; i < names.Length; i++) sheet.Cells[1, i + 2].Value = names[i];
                    sheet.Cells[1, 1, 1, names.Length + 1].Style.Font.Bold = true;
                }
                int row = sheet.Dimension.End.Row + 1;
                sheet.Cells[row, 1].Value = code;
                for (int i = 0; i < names.Length; i++) sheet.Cells[row, i + 2].Value = Form1.Value(cw, names[i]);
                package.Save();
            }
            return 0;
        }
    }
}

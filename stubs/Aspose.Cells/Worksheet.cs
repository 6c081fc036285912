// Stand-in for the paid Aspose.Cells library: sheet, cells and cell, handed on to NPOI.
using System;
using System.Data;
using System.Globalization;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Worksheet
    {
        internal readonly Workbook Workbook;
        internal readonly ISheet Sheet;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
            Cells = new Cells(this);
        }

        public Cells Cells { get; private set; }

        /// <summary>Fits each used column to its text; where no font can be measured, widths come from the text length.</summary>
        public void AutoFitColumns()
        {
            for (int c = 0; c <= Cells.MaxDataColumn; c++)
            {
                try
                {
                    Sheet.AutoSizeColumn(c);
                }
                catch (Exception)
                {
                    // Aspose measures each column from its fonts. This stub asks NPOI and, if that
                    // throws, counts characters instead: one above 0xFF counts as two, then two
                    // are added and the result is capped at 255, in 1/256-character units. E.g. a
                    // longest text of two such characters plus "ab" gives 6 + 2 = 8, a width of
                    // 2048.
                    int width = 0;
                    for (int r = Sheet.FirstRowNum; r <= Sheet.LastRowNum; r++)
                    {
                        ICell cell = Sheet.GetRow(r)?.GetCell(c);
                        if (cell == null) continue;
                        int len = 0;
                        foreach (char ch in cell.ToString()) len += ch > 0xFF ? 2 : 1;
                        width = Math.Max(width, len);
                    }
                    Sheet.SetColumnWidth(c, Math.Min(255, width + 2) * 256);
                }
            }
        }
    }

    public class Cells
    {
        private readonly Worksheet worksheet;

        internal Cells(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        public Cell this[int row, int column]
        {
            get
            {
                IRow r = worksheet.Sheet.GetRow(row) ?? worksheet.Sheet.CreateRow(row);
                return new Cell(worksheet.Workbook, r.GetCell(column) ?? r.CreateCell(column));
            }
        }

        /// <summary>Index of the last row that holds a cell, -1 when the sheet is empty.</summary>
        public int MaxDataRow
        {
            get { return worksheet.Sheet.PhysicalNumberOfRows == 0 ? -1 : worksheet.Sheet.LastRowNum; }
        }

        /// <summary>Index of the last column that holds a cell, -1 when the sheet is empty.</summary>
        public int MaxDataColumn
        {
            get
            {
                int max = -1;
                if (MaxDataRow < 0) return max;
                for (int r = worksheet.Sheet.FirstRowNum; r <= worksheet.Sheet.LastRowNum; r++)
                {
                    IRow row = worksheet.Sheet.GetRow(r);
                    if (row != null) max = Math.Max(max, row.LastCellNum - 1);
                }
                return max;
            }
        }

        /// <summary>The block as a table of strings as the cells show them; with exportColumnName its first row names the columns.</summary>
        public DataTable ExportDataTableAsString(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName)
        {
            var table = new DataTable();
            var formatter = new DataFormatter(CultureInfo.CurrentCulture);
            IFormulaEvaluator evaluator = worksheet.Sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator();
            Func<int, int, string> text = (r, c) =>
            {
                ICell cell = worksheet.Sheet.GetRow(r)?.GetCell(c);
                return cell == null ? "" : formatter.FormatCellValue(cell, evaluator);
            };
            for (int c = 0; c < totalColumns; c++)
            {
                string name = exportColumnName ? text(firstRow, firstColumn + c) : "";
                if (name == "" || table.Columns.Contains(name)) name = "Column" + (c + 1);
                table.Columns.Add(name, typeof(string));
            }
            for (int r = exportColumnName ? 1 : 0; r < totalRows; r++)
            {
                DataRow dr = table.NewRow();
                for (int c = 0; c < totalColumns; c++) dr[c] = text(firstRow + r, firstColumn + c);
                table.Rows.Add(dr);
            }
            return table;
        }
    }

    public class Cell
    {
        private readonly Workbook workbook;
        private readonly ICell cell;

        internal Cell(Workbook workbook, ICell cell)
        {
            this.workbook = workbook;
            this.cell = cell;
        }

        public void PutValue(string stringValue)
        {
            cell.SetCellValue(stringValue);
        }

        public void SetStyle(Style style)
        {
            cell.CellStyle = workbook.CellStyleFor(style);
        }
    }
}

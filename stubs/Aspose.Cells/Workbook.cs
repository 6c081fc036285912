// Stand-in for the paid Aspose.Cells library (needs a licence; not used): only the members the
// program calls (member template download in BeltedorImport, and a sheet read for the member
// import), handed on to NPOI. New workbooks are Excel 97-2003 (.xls, HSSF); a file is opened as
// .xls or .xlsx.
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Workbook
    {
        internal readonly IWorkbook Book;
        private readonly Dictionary<string, ICellStyle> cellStyles = new Dictionary<string, ICellStyle>();

        public Workbook()
        {
            Book = new HSSFWorkbook();
            Worksheets = new WorksheetCollection(this);
            Styles = new StyleCollection();
        }

        /// <summary>Opens an .xls or .xlsx file.</summary>
        public Workbook(string file)
        {
            using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                Book = WorkbookFactory.Create(fs);
            Worksheets = new WorksheetCollection(this);
            Styles = new StyleCollection();
        }

        public WorksheetCollection Worksheets { get; private set; }

        public StyleCollection Styles { get; private set; }

        public MemoryStream SaveToStream()
        {
            var ms = new MemoryStream();
            Book.Write(ms, true);
            ms.Position = 0;
            return ms;
        }

        /// <summary>One NPOI cell style per distinct look, so repeated SetStyle calls share it.</summary>
        internal ICellStyle CellStyleFor(Style style)
        {
            string look = style.HorizontalAlignment + "|" + style.Font.Name + "|" + style.Font.Size + "|" + style.Font.IsBold;
            ICellStyle cs;
            if (cellStyles.TryGetValue(look, out cs)) return cs;
            cs = Book.CreateCellStyle();
            if (style.HorizontalAlignment == TextAlignmentType.Center) cs.Alignment = HorizontalAlignment.Center;
            IFont font = Book.CreateFont();
            if (!string.IsNullOrEmpty(style.Font.Name)) font.FontName = style.Font.Name;
            if (style.Font.Size > 0) font.FontHeightInPoints = style.Font.Size;
            font.IsBold = style.Font.IsBold;
            cs.SetFont(font);
            cellStyles[look] = cs;
            return cs;
        }
    }

    public class WorksheetCollection
    {
        private readonly Workbook workbook;

        internal WorksheetCollection(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public Worksheet this[int index]
        {
            get { return new Worksheet(workbook, workbook.Book.GetSheetAt(index)); }
        }

        public void Clear()
        {
            while (workbook.Book.NumberOfSheets > 0) workbook.Book.RemoveSheetAt(0);
        }

        /// <summary>Adds a sheet with the name and returns its index.</summary>
        public int Add(string sheetName)
        {
            workbook.Book.CreateSheet(sheetName);
            return workbook.Book.NumberOfSheets - 1;
        }
    }

    public class StyleCollection
    {
        private readonly List<Style> styles = new List<Style>();

        public Style this[int index]
        {
            get { return styles[index]; }
        }

        /// <summary>Adds a plain style and returns its index.</summary>
        public int Add()
        {
            styles.Add(new Style());
            return styles.Count - 1;
        }
    }

    public class Style
    {
        public Style()
        {
            Font = new Font();
        }

        public TextAlignmentType HorizontalAlignment { get; set; }

        public Font Font { get; private set; }
    }

    public class Font
    {
        public string Name { get; set; }

        public int Size { get; set; }

        public bool IsBold { get; set; }
    }

    public enum TextAlignmentType
    {
        Center = 1
    }
}

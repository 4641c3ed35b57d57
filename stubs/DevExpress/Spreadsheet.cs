// Stand-in for DevExpress (spreadsheet document): cell values in memory, saved as .xlsx through DocumentFormat.OpenXml.
using System.Collections.Generic;
using System.Linq;
using Packaging = DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace DevExpress.Office
{
    public enum DocumentUnit { Document, Inch, Millimeter, Centimeter, Point }
}

namespace DevExpress.Spreadsheet
{
    public enum DocumentFormat { Undefined, OpenXml }

    public class Workbook
    {
        public Workbook() { Worksheets = new List<Worksheet> { new Worksheet { Name = "Sheet1" } }; }
        public List<Worksheet> Worksheets { get; }
        public DevExpress.Office.DocumentUnit Unit { get; set; }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        /// <summary>
        /// Calculate does nothing in this stub, whereas DevExpress recalculates the workbook's
        /// formulas; stored values are written out as given.
        /// </summary>
        public void Calculate() { }

        /// <summary>
        /// The format argument is ignored and an .xlsx package is always written, with every value
        /// saved as an inline string, numbers included; DevExpress saves in the requested format
        /// and keeps numeric cells numeric.
        /// </summary>
        public void SaveDocument(string fileName, DocumentFormat format)
        {
            using (var doc = Packaging.SpreadsheetDocument.Create(fileName, global::DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var wbPart = doc.AddWorkbookPart();
                var sheets = new X.Sheets();
                wbPart.Workbook = new X.Workbook(sheets);
                uint id = 1;
                foreach (var sheet in Worksheets)
                {
                    var part = wbPart.AddNewPart<Packaging.WorksheetPart>();
                    var data = new X.SheetData();
                    foreach (var row in sheet.Cells.GroupBy(c => c.Key.Key).OrderBy(g => g.Key))
                    {
                        var xRow = new X.Row { RowIndex = (uint)row.Key + 1 };
                        foreach (var cell in row.OrderBy(c => c.Key.Value))
                            xRow.Append(new X.Cell
                            {
                                CellReference = ColumnName(cell.Key.Value) + (row.Key + 1),
                                DataType = X.CellValues.InlineString,
                                InlineString = new X.InlineString(new X.Text(cell.Value?.ToString() ?? ""))
                            });
                        data.Append(xRow);
                    }
                    part.Worksheet = new X.Worksheet(data);
                    sheets.Append(new X.Sheet { Id = wbPart.GetIdOfPart(part), SheetId = id++, Name = sheet.Name });
                }
                wbPart.Workbook.Save();
            }
        }

        private static string ColumnName(int index) => index < 26 ? ((char)('A' + index)).ToString() : ColumnName(index / 26 - 1) + (char)('A' + index % 26);
    }

    public class Worksheet
    {
        internal readonly Dictionary<KeyValuePair<int, int>, object> Cells = new Dictionary<KeyValuePair<int, int>, object>();
        public Worksheet() { Rows = new RowCollection(this); }
        public string Name { get; set; }
        public RowCollection Rows { get; }
    }

    public class RowCollection
    {
        private readonly Worksheet _sheet;
        internal RowCollection(Worksheet sheet) { _sheet = sheet; }
        public Row this[int index] => new Row(_sheet, index);
        public Row this[string name] => new Row(_sheet, int.Parse(name) - 1);
    }

    public class Row
    {
        private readonly Worksheet _sheet;
        private readonly int _index;
        internal Row(Worksheet sheet, int index) { _sheet = sheet; _index = index; }
        public Cell this[int column] => new Cell(_sheet, new KeyValuePair<int, int>(_index, column));
    }

    public class Cell
    {
        private readonly Worksheet _sheet;
        private readonly KeyValuePair<int, int> _key;
        internal Cell(Worksheet sheet, KeyValuePair<int, int> key) { _sheet = sheet; _key = key; }
        public object Value
        {
            get => _sheet.Cells.TryGetValue(_key, out var v) ? v : null;
            set => _sheet.Cells[_key] = value;
        }
    }
}

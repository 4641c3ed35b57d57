// Stand-in for Microsoft.Office.Interop.Excel: the workbook is held in memory (cells with values and formulas, defined
// names, sheet protection, document properties), loaded from and saved to its .xlsx through OpenXml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }
        public Workbooks Workbooks { get; }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        /// <summary>
        /// The last workbook opened counts as active here, whatever window was activated since;
        /// Excel tracks activation instead.
        /// </summary>
        public Workbook ActiveWorkbook => Workbooks.Items.LastOrDefault();
        public dynamic ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Range ActiveCell { get; internal set; }
        public dynamic Selection { get; internal set; }
        public Names Names => ActiveWorkbook.Names;
    }

    public class Workbooks
    {
        private readonly Application app;
        internal readonly List<Workbook> Items = new List<Workbook>();
        internal Workbooks(Application app) { this.app = app; }

        public Workbook Open(string Filename)
        {
            var wb = new Workbook(app, System.IO.Path.GetFullPath(Filename));
            Items.Add(wb);
            ((Worksheet)wb.ActiveSheet).Cells[1, 1].Select();
            return wb;
        }
    }

    public class Workbook
    {
        internal readonly Application App;
        public Workbook(Application app, string fullName)
        {
            App = app;
            FullName = fullName;
            Names = new Names(this);
            using (var doc = SpreadsheetDocument.Open(fullName, false))
            {
                var wbPart = doc.WorkbookPart;
                var strings = wbPart.SharedStringTablePart?.SharedStringTable.Elements<X.SharedStringItem>().Select(i => i.InnerText).ToList();
                foreach (X.Sheet s in wbPart.Workbook.Sheets.Elements<X.Sheet>())
                    Worksheets.Add(new Worksheet(this, s.Name, ((WorksheetPart)wbPart.GetPartById(s.Id)).Worksheet, strings));
                foreach (var n in wbPart.Workbook.DefinedNames?.Elements<X.DefinedName>() ?? Enumerable.Empty<X.DefinedName>())
                    Names.Items.Add(new DefinedName(this, n.Name, "=" + n.Text));
                CustomDocumentProperties = DocumentProperties.LoadCustom(doc);
                BuiltinDocumentProperties = DocumentProperties.LoadBuiltin(doc);
            }
            ActiveSheet = Worksheets[0];
        }

        public string FullName { get; }
        public string Path => System.IO.Path.GetDirectoryName(FullName);
        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();
        public dynamic ActiveSheet { get; internal set; }
        public Names Names { get; }
        public dynamic CustomDocumentProperties { get; }
        public dynamic BuiltinDocumentProperties { get; }

        public void Save()
        {
            foreach (DocumentProperty p in CustomDocumentProperties)
                if (p.LinkToContent && Names.Items.Any(n => string.Equals(n.Name, p.LinkSource, StringComparison.OrdinalIgnoreCase)))
                    p.Value = Names.Item(p.LinkSource).RefersToRange.Value;
            using (var doc = SpreadsheetDocument.Open(FullName, true))
            {
                var wbPart = doc.WorkbookPart;
                foreach (X.Sheet s in wbPart.Workbook.Sheets.Elements<X.Sheet>())
                    Worksheets.First(w => w.Name == s.Name).SaveTo(((WorksheetPart)wbPart.GetPartById(s.Id)).Worksheet);
                wbPart.Workbook.DefinedNames?.Remove();
                if (Names.Items.Count > 0)
                    wbPart.Workbook.InsertAfter(new X.DefinedNames(Names.Items.Select(n => new X.DefinedName(n.RefersTo.Substring(1)) { Name = n.Name })),
                        wbPart.Workbook.Sheets);
                if (wbPart.CalculationChainPart != null) wbPart.DeletePart(wbPart.CalculationChainPart);
                wbPart.Workbook.Save();
                ((DocumentProperties)CustomDocumentProperties).SaveCustom(doc, doc.AddCustomFilePropertiesPart);
            }
        }

        internal Worksheet Sheet(string name) => Worksheets.First(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    internal class CellData
    {
        public object Value;
        public string Formula;
        public bool FormulaHidden;
    }

    public class Worksheet
    {
        internal readonly Dictionary<(int, int), CellData> CellMap = new Dictionary<(int, int), CellData>();
        internal readonly HashSet<int> HiddenColumns = new HashSet<int>();

        internal Worksheet(Workbook workbook, string name, X.Worksheet ws, List<string> strings)
        {
            Workbook = workbook;
            Name = name;
            foreach (var c in ws.Descendants<X.Cell>())
            {
                var (r, col) = Range.ParseCell(c.CellReference);
                var text = c.CellValue?.Text;
                var t = c.DataType?.Value;
                // Numeric cells are read as double whatever their number format, so a date cell's
                // Value gives a double here, where Excel's Value gives a DateTime and only Value2
                // gives the serial number.
                object value = text == null || (t != null && t != X.CellValues.Number) ? text : (object)double.Parse(text, CultureInfo.InvariantCulture);
                if (t == X.CellValues.SharedString) value = strings[int.Parse(text)];
                else if (t == X.CellValues.InlineString) value = c.InlineString?.InnerText;
                else if (t == X.CellValues.Boolean) value = text == "1";
                else if (t == X.CellValues.String || t == X.CellValues.Error) value = text;
                CellMap[(r, col)] = new CellData { Value = value, Formula = c.CellFormula != null ? "=" + c.CellFormula.Text : null };
            }
            foreach (var column in ws.Descendants<X.Column>().Where(x => x.Hidden?.Value == true))
                for (var i = (int)column.Min.Value; i <= column.Max.Value; i++) HiddenColumns.Add(i);
            ProtectContents = ws.GetFirstChild<X.SheetProtection>()?.Sheet?.Value == true;
            Protection = new Protection(ws.Descendants<X.ProtectedRange>().Count());
        }

        public Workbook Workbook { get; }
        public string Name { get; set; }
        public bool ProtectContents { get; private set; }
        public Protection Protection { get; }
        public Range Cells => new Range(this, 1, 1, 1048576, 16384);
        public Range Columns => new Range(this, 1, 1, 1048576, 16384, true);

        /// <summary>
        /// Every argument, the password included, is ignored: only the contents flag is set, and
        /// saving writes fixed protection options, whereas Excel applies the password and each
        /// Allow option.
        /// </summary>
        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null) => ProtectContents = true;

        /// <summary>
        /// Any password, or none, unprotects here; Excel fails when a password-protected sheet gets
        /// a wrong one.
        /// </summary>
        public void Unprotect(object Password = null) => ProtectContents = false;

        internal void SaveTo(X.Worksheet ws)
        {
            var data = ws.GetFirstChild<X.SheetData>();
            foreach (var kv in CellMap.OrderBy(k => k.Key.Item1).ThenBy(k => k.Key.Item2))
            {
                var cell = CellElement(data, kv.Key.Item1, kv.Key.Item2);
                var value = new Range(this, kv.Key.Item1, kv.Key.Item2, kv.Key.Item1, kv.Key.Item2).Value;
                cell.CellFormula = kv.Value.Formula != null ? new X.CellFormula(kv.Value.Formula.Substring(1)) : null;
                cell.InlineString = null;
                cell.CellValue = null;
                if (value is string s && kv.Value.Formula == null) { cell.DataType = X.CellValues.InlineString; cell.InlineString = new X.InlineString(new X.Text(s)); }
                else if (value is string || value is bool)
                {
                    cell.DataType = value is bool ? X.CellValues.Boolean : X.CellValues.String;
                    cell.CellValue = new X.CellValue(value is bool b ? (b ? "1" : "0") : (string)value);
                }
                else { cell.DataType = null; if (value != null) cell.CellValue = new X.CellValue(Convert.ToDouble(value is DateTime d ? d.ToOADate() : value).ToString(CultureInfo.InvariantCulture)); }
            }
            ws.GetFirstChild<X.Columns>()?.Remove();
            if (HiddenColumns.Count > 0)
                ws.InsertBefore(new X.Columns(HiddenColumns.OrderBy(i => i).Select(i => new X.Column { Min = (uint)i, Max = (uint)i, Width = 9, CustomWidth = true, Hidden = true })), data);
            ws.GetFirstChild<X.SheetProtection>()?.Remove();
            if (ProtectContents) ws.InsertAfter(new X.SheetProtection { Sheet = true, Objects = true, Scenarios = true }, data);
            // Protected ranges in the file are all kept while any remains in AllowEditRanges and
            // are all dropped when none remains, so deleting some but not all leaves them in the
            // file, unlike Excel, which removes each deleted range.
            if (Protection.AllowEditRanges.Count == 0) ws.GetFirstChild<X.ProtectedRanges>()?.Remove();
            ws.Save();
        }

        private static X.Cell CellElement(X.SheetData data, int r, int c)
        {
            var row = data.Elements<X.Row>().FirstOrDefault(x => x.RowIndex.Value >= r);
            if (row == null || row.RowIndex.Value != r) row = row == null ? data.AppendChild(new X.Row { RowIndex = (uint)r }) : data.InsertBefore(new X.Row { RowIndex = (uint)r }, row);
            var reference = Range.CellName(r, c);
            var cell = row.Elements<X.Cell>().FirstOrDefault(x => Range.ParseCell(x.CellReference).Item2 >= c);
            if (cell != null && cell.CellReference == reference) return cell;
            return cell == null ? row.AppendChild(new X.Cell { CellReference = reference }) : row.InsertBefore(new X.Cell { CellReference = reference }, cell);
        }
    }

    public class Protection
    {
        internal Protection(int ranges) { for (var i = 0; i < ranges; i++) AllowEditRanges.Items.Add(new AllowEditRange(AllowEditRanges)); }
        public AllowEditRanges AllowEditRanges { get; } = new AllowEditRanges();
    }

    public class AllowEditRanges
    {
        internal readonly List<AllowEditRange> Items = new List<AllowEditRange>();
        public int Count => Items.Count;
        public AllowEditRange this[object Index] => Items[Convert.ToInt32(Index) - 1];
    }

    public class AllowEditRange
    {
        private readonly AllowEditRanges owner;
        internal AllowEditRange(AllowEditRanges owner) { this.owner = owner; }
        public void Delete() => owner.Items.Remove(this);
    }

    public class Names : IEnumerable
    {
        private readonly Workbook workbook;
        internal readonly List<Name> Items = new List<Name>();
        internal Names(Workbook workbook) { this.workbook = workbook; }
        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();

        public Name Add(object Name, object RefersTo)
        {
            var refersTo = RefersTo is Range r ? "=" + r.Address(true) : Convert.ToString(RefersTo);
            var n = Items.FirstOrDefault(x => string.Equals(x.Name, (string)Name, StringComparison.OrdinalIgnoreCase));
            if (n == null) Items.Add(n = new DefinedName(workbook, (string)Name, refersTo));
            n.RefersTo = refersTo;
            return n;
        }

        /// <summary>
        /// An unknown name throws ArgumentException here rather than the COM exception Excel
        /// raises.
        /// </summary>
        public Name Item(object Index) => Index is Name n ? n
            : Index is string s ? Items.FirstOrDefault(x => string.Equals(x.Name, s, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No name " + s)
            : Items[Convert.ToInt32(Index) - 1];
    }

    public interface Name
    {
        string Name { get; set; }
        string RefersTo { get; set; }
        Range RefersToRange { get; }
    }

    internal class DefinedName : Name
    {
        private readonly Workbook workbook;
        internal DefinedName(Workbook workbook, string name, string refersTo) { this.workbook = workbook; Name = name; RefersTo = refersTo; }
        public string Name { get; set; }
        public string RefersTo { get; set; }
        public Range RefersToRange => Range.Parse(workbook, RefersTo.TrimStart('=')) ?? throw new InvalidOperationException("Name " + Name + " refers to no range");
    }

    public class Range : DynamicObject
    {
        // Late-bound member names reach the cell range in any case, as through COM's IDispatch (e.g. Columns[n].hidden).
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var p = GetType().GetProperty(binder.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            result = p?.GetValue(this);
            return p != null;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            var p = GetType().GetProperty(binder.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            p?.SetValue(this, value);
            return p != null;
        }

        private readonly bool columns;
        internal Range(Worksheet ws, int r1, int c1, int r2, int c2, bool columns = false)
        {
            Worksheet = ws; Row = r1; Column = c1; LastRow = r2; LastColumn = c2; this.columns = columns;
        }

        public Worksheet Worksheet { get; }
        public Application Application => Worksheet.Workbook.App;
        public int Row { get; }
        public int Column { get; }
        internal int LastRow, LastColumn;
        public int Count => columns ? LastColumn - Column + 1 : (LastRow - Row + 1) * (LastColumn - Column + 1);
        public Range Cells => new Range(Worksheet, Row, Column, LastRow, LastColumn);

        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (ColumnIndex == null || ColumnIndex is System.Reflection.Missing)
                {
                    var i = Convert.ToInt32(RowIndex) - 1;
                    if (columns) return new Range(Worksheet, Row, Column + i, LastRow, Column + i);
                    var width = LastColumn - Column + 1;
                    return new Range(Worksheet, Row + i / width, Column + i % width, Row + i / width, Column + i % width);
                }
                int r = Row + Convert.ToInt32(RowIndex) - 1, c = Column + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Worksheet, r, c, r, c);
            }
        }

        private IEnumerable<(int, int)> Keys()
        {
            for (var r = Row; r <= LastRow; r++)
                for (var c = Column; c <= LastColumn; c++)
                    yield return (r, c);
        }

        private CellData Data(int r, int c, bool create)
        {
            if (!Worksheet.CellMap.TryGetValue((r, c), out var d) && create) Worksheet.CellMap[(r, c)] = d = new CellData();
            return d;
        }

        private int depth;
        private object CellValue(int r, int c)
        {
            var d = Data(r, c, false);
            // Only a formula that is one cell reference or a defined name is worked out; any other
            // formula, and any chain deeper than 50 steps, gives the value last stored or loaded,
            // where Excel calculates every formula and reports circular references.
            if (d?.Formula == null || depth > 50) return d?.Value;
            var expr = d.Formula.Substring(1).Trim();
            var name = Worksheet.Workbook.Names.Items.FirstOrDefault(n => string.Equals(n.Name, expr, StringComparison.OrdinalIgnoreCase));
            var target = name != null ? Parse(Worksheet.Workbook, name.RefersTo.TrimStart('=')) : Parse(Worksheet.Workbook, expr, Worksheet);
            if (target == null) return d.Value;
            target.depth = depth + 1;
            return d.Value = target.CellValue(target.Row, target.Column);
        }

        public dynamic Value
        {
            get
            {
                if (Count == 1) return CellValue(Row, Column);
                var a = Array.CreateInstance(typeof(object), new[] { LastRow - Row + 1, LastColumn - Column + 1 }, new[] { 1, 1 });
                foreach (var (r, c) in Keys()) a.SetValue(CellValue(r, c), r - Row + 1, c - Column + 1);
                return a;
            }
            set
            {
                foreach (var (r, c) in Keys())
                {
                    var d = Data(r, c, true);
                    d.Formula = value is string s && s.StartsWith("=") ? s : null;
                    d.Value = d.Formula != null ? null : value is Array a ? a.GetValue(r - Row + 1, c - Column + 1) : (object)value;
                }
            }
        }

        public dynamic Value2
        {
            get { var v = Value; return v is DateTime d ? d.ToOADate() : v; }
            set => Value = value;
        }

        /// <summary>
        /// Text is the raw value turned to a string in the current culture, with no number format
        /// or column width applied, unlike Excel's displayed text.
        /// </summary>
        public dynamic Text => Convert.ToString(CellValue(Row, Column), CultureInfo.CurrentCulture) ?? "";

        public dynamic Formula
        {
            // Reads only the range's first cell, where Excel gives an array of formulas for a
            // multi-cell range.
            get { var d = Data(Row, Column, false); return d?.Formula ?? Convert.ToString(d?.Value, CultureInfo.InvariantCulture) ?? ""; }
            set => Value = value;
        }

        public dynamic FormulaHidden
        {
            get => Data(Row, Column, false)?.FormulaHidden ?? false;
            set { foreach (var (r, c) in Keys()) Data(r, c, true).FormulaHidden = value; }
        }

        public dynamic Hidden
        {
            // Only hidden columns are kept: the getter reads the range's first column and the
            // setter covers its columns even for a row or single-cell range, whereas Excel hides
            // rows for a row range and accepts Hidden only on whole rows or columns.
            get => Worksheet.HiddenColumns.Contains(Column);
            set { for (var c = Column; c <= LastColumn; c++) if (value) Worksheet.HiddenColumns.Add(c); else Worksheet.HiddenColumns.Remove(c); }
        }

        public object Select()
        {
            Application.Selection = this;
            Application.ActiveCell = new Range(Worksheet, Row, Column, Row, Column);
            return true;
        }

        internal string Address(bool external = false)
        {
            var a = "$" + ColumnName(Column) + "$" + Row + (Count > 1 ? ":$" + ColumnName(LastColumn) + "$" + LastRow : "");
            return external ? "'" + Worksheet.Name.Replace("'", "''") + "'!" + a : a;
        }

        internal static string ColumnName(int c) => c <= 0 ? "" : ColumnName((c - 1) / 26) + (char)('A' + (c - 1) % 26);
        internal static string CellName(int r, int c) => ColumnName(c) + r;

        internal static (int, int) ParseCell(string reference)
        {
            var m = Regex.Match(reference.Replace("$", ""), "^([A-Za-z]+)([0-9]+)$");
            var c = m.Groups[1].Value.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
            return (int.Parse(m.Groups[2].Value), c);
        }

        internal static Range Parse(Workbook wb, string reference, Worksheet defaultSheet = null)
        {
            var m = Regex.Match(reference, @"^(?:(?:'((?:[^']|'')+)'|([^'!]+))!)?(\$?[A-Za-z]+\$?[0-9]+)(?::(\$?[A-Za-z]+\$?[0-9]+))?$");
            if (!m.Success) return null;
            var sheetName = m.Groups[1].Success ? m.Groups[1].Value.Replace("''", "'") : m.Groups[2].Value;
            var sheet = sheetName != "" ? wb.Worksheets.FirstOrDefault(w => string.Equals(w.Name, sheetName, StringComparison.OrdinalIgnoreCase)) : defaultSheet;
            if (sheet == null) return null;
            var (r1, c1) = ParseCell(m.Groups[3].Value);
            var (r2, c2) = m.Groups[4].Success ? ParseCell(m.Groups[4].Value) : (r1, c1);
            return new Range(sheet, r1, c1, r2, c2);
        }
    }
}

// Stand-in for the Office host programs (Excel, Word) as the VSTO runtime runs an add-in in them:
// `OfficeHost excel|word <file>` opens the file in the stand-in application, creates the add-in's ThisAddIn (found by
// name among the assemblies beside this program), asks it for its ribbons, raises Startup, and shows the ribbons'
// groups and controls beside a plain view of the workbook's cells or the document's text with its fields.
// The view's selection is the application's selection. Closing the window raises Shutdown and saves the file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 2 || (args[0] != "excel" && args[0] != "word") || !File.Exists(args[1]))
            {
                Console.Error.WriteLine("usage: OfficeHost excel|word <file>");
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new HostWindow(args[0], args[1]));
            return 0;
        }

        /// <summary>Finds the add-in's ThisAddIn among the assemblies in this program's folder.</summary>
        public static Type FindAddIn(string typeName)
        {
            foreach (var dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                try
                {
                    var type = Assembly.LoadFrom(dll).GetType(typeName, false);
                    if (type != null) return type;
                }
                catch (BadImageFormatException) { }
            }
            // The add-in is found by its type name in any DLL in this program's folder, unlike the
            // VSTO runtime, which loads the add-in named in its deployment manifest.
            throw new InvalidOperationException("No assembly beside the host holds " + typeName);
        }
    }

    public class HostWindow : Form
    {
        private readonly AddInBase addIn;
        private readonly IRibbonExtension[] ribbons;
        private readonly List<Action> syncs = new List<Action>();
        private readonly Timer timer = new Timer { Interval = 300 };
        private readonly Excel.Workbook workbook;
        private readonly Word.Document document;
        private readonly DataGridView grid;
        private readonly RichTextBox text;
        private bool rendering;

        public HostWindow(string kind, string file)
        {
            Text = Path.GetFileName(file) + " - " + (kind == "excel" ? "Excel" : "Word") + " (stand-in)";
            Size = new Size(1200, 760);
            object factory;
            Excel.Application excel = null;
            Word.Application word = null;
            if (kind == "excel") factory = new Microsoft.Office.Tools.Excel.ApplicationFactory(excel = new Excel.Application());
            else factory = new Microsoft.Office.Tools.Word.ApplicationFactory(word = new Word.Application());
            var type = Program.FindAddIn(kind == "excel" ? "ChaosDesktopExcelAddin.ThisAddIn" : "ChaosDesktopWordAddin.ThisAddIn");
            // The second constructor argument is null where the VSTO runtime passes a service
            // provider, so an add-in that uses it gets nothing here.
            addIn = (AddInBase)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { factory, null }, null);
            ribbons = addIn.CreateRibbons();
            addIn.OnStartup();

            var ribbonPanel = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 260, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            Control view;
            if (excel != null)
            {
                workbook = excel.Workbooks.Open(file);
                view = grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersWidth = 50 };
                grid.SelectionChanged += (s, e) => SelectCells();
                grid.CellEndEdit += (s, e) => { new Excel.Range(Sheet, e.RowIndex + 1, ColumnOf(e.ColumnIndex), e.RowIndex + 1, ColumnOf(e.ColumnIndex)).Value = grid[e.ColumnIndex, e.RowIndex].Value; RenderGrid(); };
            }
            else
            {
                document = word.Documents.Open(file);
                view = text = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BackColor = Color.White, HideSelection = false, Font = new Font(FontFamily.GenericSansSerif, 11F), WordWrap = true };
                // The body is read-only, so text can only be selected, not typed, unlike in Word.
                text.SelectionChanged += (s, e) => { if (!rendering) { document.Selection.Start = text.SelectionStart; document.Selection.End = text.SelectionStart + text.SelectionLength; } };
                text.DoubleClick += (s, e) => { word.RaiseDoubleClick(); RenderText(); };
            }
            view.Enter += (s, e) => Render(); // what a non-modal form of the add-in changed shows once the view has the focus again
            Controls.Add(view);
            Controls.Add(ribbonPanel);
            // Groups from every tab are stacked in one column, unlike the Office ribbon, which
            // shows one tab at a time; ribbons that do not derive from RibbonBase are not shown.
            foreach (var ribbon in ribbons.OfType<RibbonBase>())
                foreach (var tab in ribbon.Tabs)
                    foreach (var group in tab.Groups)
                        ribbonPanel.Controls.Add(GroupBox(group));
            Shown += (s, e) =>
            {
                foreach (var ribbon in ribbons.OfType<RibbonBase>()) ribbon.OnLoad();
                Render();
                timer.Start();
            };
            // Labels, checks, visibility and drop-down items are refreshed every 300 ms and after
            // each click or render, so a ribbon property set in code can take that long to show.
            timer.Tick += (s, e) => { foreach (var sync in syncs) sync(); };
            FormClosing += (s, e) =>
            {
                timer.Stop();
                addIn.OnShutdown();
                // Closing saves the workbook or document every time, unlike Excel and Word, which
                // ask first when there are unsaved changes.
                workbook?.Save();
                document?.Save();
            };
        }

        private Excel.Worksheet Sheet => (Excel.Worksheet)workbook.ActiveSheet;

        private GroupBox GroupBox(RibbonGroup group)
        {
            var box = new GroupBox { Width = 235 };
            var items = new FlowLayoutPanel { Location = new Point(6, 20), Width = 225, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
            box.Controls.Add(items);
            syncs.Add(() => { box.Text = group.Label; box.Visible = group.Visible; box.Height = items.Controls.Cast<Control>().Where(c => c.Visible).Sum(c => c.Height + 6) + 30; });
            foreach (var item in group.Items)
            {
                Control control;
                switch (item)
                {
                    case RibbonButton b:
                        var button = new Button { Width = 220, Height = 26, TextAlign = ContentAlignment.MiddleLeft };
                        button.Click += (s, e) => { b.PerformClick(); Render(); };
                        control = button;
                        break;
                    case RibbonCheckBox c:
                        var check = new CheckBox { Width = 220, AutoCheck = false };
                        check.Click += (s, e) => { c.PerformClick(); Render(); };
                        syncs.Add(() => check.Checked = c.Checked);
                        control = check;
                        break;
                    case RibbonDropDown d:
                        var caption = new Label { Width = 220, Height = 16 };
                        syncs.Add(() => { caption.Text = d.Label; caption.Visible = d.Visible; });
                        items.Controls.Add(caption);
                        var combo = new ComboBox { Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
                        combo.SelectionChangeCommitted += (s, e) => { d.SelectedItemIndex = combo.SelectedIndex; d.PerformSelectionChanged(); Render(); };
                        syncs.Add(() =>
                        {
                            var labels = d.Items.Select(i => i.Label).ToArray();
                            if (!labels.SequenceEqual(combo.Items.Cast<string>())) { combo.Items.Clear(); combo.Items.AddRange(labels); }
                            if (combo.SelectedIndex != d.SelectedItemIndex && d.SelectedItemIndex < combo.Items.Count) combo.SelectedIndex = d.SelectedItemIndex;
                        });
                        control = combo;
                        break;
                    case RibbonSeparator _:
                        control = new Label { Width = 220, Height = 2, BorderStyle = BorderStyle.Fixed3D };
                        break;
                    default:
                        control = new Label { Width = 220, AutoSize = false };
                        break;
                }
                if (!(item is RibbonSeparator)) syncs.Add(() => { control.Text = item.Label; control.Enabled = item.Enabled; control.Visible = item.Visible; });
                items.Controls.Add(control);
            }
            foreach (var sync in syncs) sync();
            return box;
        }

        private void Render()
        {
            foreach (var sync in syncs) sync();
            if (grid != null) RenderGrid(); else RenderText();
        }

        private List<int> shownColumns = new List<int>();
        private int ColumnOf(int gridColumn) => shownColumns[gridColumn];

        private void RenderGrid()
        {
            rendering = true;
            var sheet = Sheet;
            var used = sheet.CellMap.Keys.ToList();
            int rows = Math.Max(30, used.Select(k => k.Item1).DefaultIfEmpty(0).Max() + 5);
            int cols = Math.Max(10, used.Select(k => k.Item2).Where(c => c < 200).DefaultIfEmpty(0).Max() + 3);
            var columns = Enumerable.Range(1, cols).Concat(used.Select(k => k.Item2).Where(c => c > cols)).Distinct().OrderBy(c => c)
                .Where(c => !sheet.HiddenColumns.Contains(c)).ToList();
            if (!columns.SequenceEqual(shownColumns) || grid.RowCount != rows)
            {
                shownColumns = columns;
                grid.Columns.Clear();
                foreach (var c in columns) grid.Columns.Add("c" + c, Excel.Range.ColumnName(c));
                grid.RowCount = rows;
                for (var r = 0; r < rows; r++) grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
            }
            for (var r = 0; r < rows; r++)
                for (var i = 0; i < columns.Count; i++)
                {
                    var range = new Excel.Range(sheet, r + 1, columns[i], r + 1, columns[i]);
                    var cell = grid[i, r];
                    cell.Value = (string)range.Text;
                    sheet.CellMap.TryGetValue((r + 1, columns[i]), out var data);
                    cell.ToolTipText = data?.Formula ?? "";
                    cell.Style.BackColor = data?.Formula != null ? Color.LightYellow : Color.White;
                }
            rendering = false;
        }

        private void SelectCells()
        {
            if (rendering || grid.SelectedCells.Count == 0) return;
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
            int r1 = cells.Min(c => c.RowIndex) + 1, r2 = cells.Max(c => c.RowIndex) + 1;
            int c1 = cells.Min(c => ColumnOf(c.ColumnIndex)), c2 = cells.Max(c => ColumnOf(c.ColumnIndex));
            new Excel.Range(Sheet, r1, c1, r2, c2).Select();
        }

        /// <summary>Shows the body one character per position, so the cursor index is the document position:
        /// fields as { code | result } (code blue, result green), hidden text grey or, while hidden text is not shown, blank, cell ends as ¦ and row ends as line breaks.</summary>
        private void RenderText()
        {
            rendering = true;
            var chars = document.Body.Chars();
            var rtf = new System.Text.StringBuilder(@"{\rtf1\ansi{\colortbl;\red0\green0\blue0;\red0\green0\blue255;\red170\green170\blue170;\red0\green100\blue0;\red255\green255\blue255;}");
            var depth = 0;
            foreach (var run in Runs(chars))
            {
                var first = run[0];
                if (first.K == Word.Kind.FieldBegin) depth++;
                rtf.Append(first.K == Word.Kind.FieldCode || first.K == Word.Kind.FieldBegin || first.K == Word.Kind.FieldSep ? @"{\cf2 " : first.Hidden ? (document.ActiveWindow.View.ShowHiddenText ? @"{\cf3 " : @"{\cf5 ") : depth > 0 ? @"{\cf4 " : @"{\cf1 ");
                foreach (var c in run.Select(Glyph))
                    rtf.Append(c == '\n' ? @"\par " : c == '\\' || c == '{' || c == '}' ? @"\" + c : c > 126 ? @"\u" + (int)c + "?" : c.ToString());
                rtf.Append("}");
                if (first.K == Word.Kind.FieldEnd) depth--;
            }
            text.Rtf = rtf.Append("}").ToString();
            text.SelectionStart = document.Selection.Start;
            text.SelectionLength = document.Selection.End - document.Selection.Start;
            rendering = false;
        }

        private static char Glyph(Word.Pos p) => p.K == Word.Kind.FieldBegin ? '{' : p.K == Word.Kind.FieldSep ? '|' : p.K == Word.Kind.FieldEnd ? '}'
            : p.K == Word.Kind.CellEnd ? '¦' : p.K == Word.Kind.Para || p.K == Word.Kind.RowEnd ? '\n' : p.C == '\t' ? '\t' : p.C < ' ' ? ' ' : p.C;

        private static IEnumerable<List<Word.Pos>> Runs(List<Word.Pos> chars)
        {
            var run = new List<Word.Pos>();
            foreach (var c in chars)
            {
                if (run.Count > 0 && (run[0].K != c.K || run[0].Hidden != c.Hidden || c.K == Word.Kind.FieldBegin || c.K == Word.Kind.FieldEnd || c.K == Word.Kind.FieldSep))
                {
                    yield return run;
                    run = new List<Word.Pos>();
                }
                run.Add(c);
            }
            if (run.Count > 0) yield return run;
        }
    }
}

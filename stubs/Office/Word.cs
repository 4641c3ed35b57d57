// Stand-in for Microsoft.Office.Interop.Word: the document is held in memory as its OpenXml tree, loaded from and saved
// to its .docx. Ranges are character positions over a story's text (paragraph marks, cell ends and field characters
// count as characters); fields, tables, bookmarks, hyperlinks, headers/footers, text boxes and properties work on the tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Opening a document copies the file into a memory stream and rewrites each simple field in
    /// the body, headers and footers as begin, code, separator and end runs, so that all fields
    /// share one form. Ranges, fields, Find and tables rebuild the flattened character list from
    /// the tree on each call, so a stored position is only an index into that list. Insert and
    /// Delete move the document's one Selection through Selection.Shifted, and Save writes custom
    /// properties back before it copies the package over the file.
    /// </summary>
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldRef = 3, wdFieldSet = 6, wdFieldDocProperty = 85 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1, wdHeaderFooterFirstPage = 2, wdHeaderFooterEvenPages = 3 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1 }
    public enum WdSaveOptions { wdPromptToSaveChanges = -2, wdSaveChanges = -1, wdDoNotSaveChanges = 0 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdUnits { wdCharacter = 1 }
    public enum WdSelectionType { wdSelectionIP = 1, wdSelectionNormal = 2 }

    public delegate void DocumentOpenEventHandler(Document Doc);
    public delegate void WindowBeforeDoubleClickEventHandler(Selection Sel, ref bool Cancel);

    public class Application
    {
        public Application() { Documents = new Documents(this); }
        public Documents Documents { get; }
        /// <summary>
        /// With no document open this gives null, unlike Word, which raises an error when
        /// ActiveDocument is read with no document open.
        /// </summary>
        public Document ActiveDocument => Documents.Items.LastOrDefault();
        public Window ActiveWindow => ActiveDocument?.ActiveWindow;
        /// <summary>
        /// This stub always gives null, unlike Word, which gives the active Protected View window
        /// when one is open.
        /// </summary>
        public Window ActiveProtectedViewWindow => null;
        public Template NormalTemplate { get; } = new Template();
        public Selection Selection => ActiveDocument?.Selection;
        public bool ScreenUpdating { get; set; } = true;
        public event DocumentOpenEventHandler DocumentOpen;
        internal void RaiseDocumentOpen(Document d) => DocumentOpen?.Invoke(d);
        public event WindowBeforeDoubleClickEventHandler WindowBeforeDoubleClick;
        internal void RaiseDoubleClick() { var cancel = false; WindowBeforeDoubleClick?.Invoke(Selection, ref cancel); }
        /// <summary>
        /// The three arguments are ignored: the documents are dropped without saving or prompting,
        /// unlike Word, which saves, discards or prompts as SaveChanges says.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) => Documents.Items.Clear();
    }

    public class Template { public bool Saved { get; set; } = true; }
    public class View { public bool ShowHiddenText { get; set; } }
    public class Window { public View View { get; } = new View(); public Document Document { get; internal set; } }

    public class Documents : IEnumerable
    {
        private readonly Application app;
        internal readonly List<Document> Items = new List<Document>();
        internal Documents(Application app) { this.app = app; }
        public int Count => Items.Count;
        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public Document Open(string FileName)
        {
            var d = new Document(app, Path.GetFullPath(FileName));
            Items.Add(d);
            app.RaiseDocumentOpen(d);
            return d;
        }
    }

    public class Document
    {
        internal readonly WordprocessingDocument Package;
        internal readonly Story Body;

        internal Document(Application app, string fullName)
        {
            Application = app;
            FullName = fullName;
            var ms = new MemoryStream();
            var bytes = File.ReadAllBytes(fullName);
            ms.Write(bytes, 0, bytes.Length);
            Package = WordprocessingDocument.Open(ms, true);
            foreach (var root in new OpenXmlElement[] { Package.MainDocumentPart.Document }.Concat(Package.MainDocumentPart.HeaderParts.Select(h => h.Header))
                         .Concat(Package.MainDocumentPart.FooterParts.Select(f => f.Footer)))
                foreach (var simple in root.Descendants<W.SimpleField>().ToList())
                {
                    var runs = new List<OpenXmlElement> { Story.FieldCharRun(W.FieldCharValues.Begin), new W.Run(new W.FieldCode(simple.Instruction.Value) { Space = SpaceProcessingModeValues.Preserve }),
                        Story.FieldCharRun(W.FieldCharValues.Separate) };
                    runs.AddRange(simple.ChildElements.Select(c => c.CloneNode(true)));
                    runs.Add(Story.FieldCharRun(W.FieldCharValues.End));
                    foreach (var r in runs) simple.InsertBeforeSelf(r);
                    simple.Remove();
                }
            Body = new Story(this, Package.MainDocumentPart.Document.Body);
            ActiveWindow = new Window { Document = this };
            Selection = new Selection(this);
            CustomDocumentProperties = DocumentProperties.LoadCustom(Package);
            BuiltInDocumentProperties = DocumentProperties.LoadBuiltin(Package);
        }

        public Application Application { get; }
        public string FullName { get; }
        public string Path => System.IO.Path.GetDirectoryName(FullName);
        /// <summary>
        /// No edit in this stub clears this flag, unlike Word, which sets Saved to false once the
        /// document changes.
        /// </summary>
        public bool Saved { get; set; } = true;
        public Window ActiveWindow { get; }
        internal Selection Selection { get; }
        public dynamic CustomDocumentProperties { get; }
        public dynamic BuiltInDocumentProperties { get; }
        public Range Content => new Range(Body, 0, Body.Length);
        public Fields Fields => new Fields(Content);
        public Bookmarks Bookmarks => new Bookmarks(this);
        public MailMerge MailMerge => new MailMerge(this);
        public Tables Tables => new Tables(this);
        public Hyperlinks Hyperlinks => new Hyperlinks(this);
        public Sections Sections => new Sections(this);
        public Shapes Shapes => new Shapes(Body);
        internal bool ShowHidden => ActiveWindow.View.ShowHiddenText;

        public IEnumerable StoryRanges => new[] { Content }.Concat(Package.MainDocumentPart.HeaderParts.Select(h => (OpenXmlElement)h.Header)
            .Concat(Package.MainDocumentPart.FooterParts.Select(f => f.Footer)).Select(r => new Story(this, r).All)).ToList();

        internal OpenXmlElement HeaderFooterRoot(W.SectionProperties sect, bool header, WdHeaderFooterIndex index)
        {
            var type = index == WdHeaderFooterIndex.wdHeaderFooterPrimary ? W.HeaderFooterValues.Default
                : index == WdHeaderFooterIndex.wdHeaderFooterFirstPage ? W.HeaderFooterValues.First : W.HeaderFooterValues.Even;
            var id = header ? sect?.Elements<W.HeaderReference>().FirstOrDefault(h => h.Type?.Value == type)?.Id?.Value
                : sect?.Elements<W.FooterReference>().FirstOrDefault(h => h.Type?.Value == type)?.Id?.Value;
            if (id == null) return null;
            var part = Package.MainDocumentPart.GetPartById(id);
            return part is HeaderPart hp ? (OpenXmlElement)hp.Header : ((FooterPart)part).Footer;
        }

        public void Save()
        {
            ((DocumentProperties)CustomDocumentProperties).SaveCustom(Package, Package.AddCustomFilePropertiesPart);
            Package.Save();
            using (var fs = new FileStream(FullName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                Package.Clone(fs).Dispose();
            Saved = true;
        }
    }

    internal static class Tree
    {
        internal static IEnumerable<OpenXmlElement> Up(this OpenXmlElement e) => new[] { e }.Concat(e.Ancestors());
    }

    internal enum Kind { Text, Para, CellEnd, RowEnd, FieldBegin, FieldCode, FieldSep, FieldEnd }

    internal struct Pos
    {
        public char C; public OpenXmlElement El; public int Offset; public Kind K; public bool Hidden;
    }

    /// <summary>A text story (the body, a header or footer, a text box) read as a sequence of characters.</summary>
    internal class Story
    {
        internal readonly Document Doc;
        internal readonly OpenXmlElement Root;
        internal Story(Document doc, OpenXmlElement root) { Doc = doc; Root = root; }

        internal Range All => new Range(this, 0, Length);
        internal int Length => Chars().Count;

        internal static W.Run FieldCharRun(W.FieldCharValues type) => new W.Run(new W.FieldChar { FieldCharType = type });

        internal List<Pos> Chars()
        {
            var list = new List<Pos>();
            if (Root != null) Walk(Root, list);
            return list;
        }

        private static void Walk(OpenXmlElement e, List<Pos> list)
        {
            foreach (var child in e.ChildElements)
            {
                switch (child)
                {
                    case W.Paragraph p:
                        Walk(p, list);
                        var cellEnd = p.Parent is W.TableCell && p.NextSibling<W.Paragraph>() == null;
                        list.Add(new Pos { C = cellEnd ? '\a' : '\r', El = p, K = cellEnd ? Kind.CellEnd : Kind.Para });
                        break;
                    case W.TableRow row:
                        Walk(row, list);
                        list.Add(new Pos { C = '\a', El = row, K = Kind.RowEnd });
                        break;
                    case W.Text t:
                        var hidden = Hidden(t.Parent as W.Run);
                        for (var i = 0; i < t.Text.Length; i++) list.Add(new Pos { C = t.Text[i], El = t, Offset = i, K = Kind.Text, Hidden = hidden });
                        break;
                    case W.FieldCode code:
                        for (var i = 0; i < code.Text.Length; i++) list.Add(new Pos { C = code.Text[i], El = code, Offset = i, K = Kind.FieldCode });
                        break;
                    case W.FieldChar fc:
                        var type = fc.FieldCharType.Value;
                        list.Add(new Pos { El = fc, C = type == W.FieldCharValues.Begin ? '\x13' : type == W.FieldCharValues.Separate ? '\x14' : '\x15',
                            K = type == W.FieldCharValues.Begin ? Kind.FieldBegin : type == W.FieldCharValues.Separate ? Kind.FieldSep : Kind.FieldEnd });
                        break;
                    case W.TabChar _:
                        list.Add(new Pos { C = '\t', El = child, K = Kind.Text, Hidden = Hidden(child.Parent as W.Run) });
                        break;
                    case W.Break _:
                        list.Add(new Pos { C = '\v', El = child, K = Kind.Text, Hidden = Hidden(child.Parent as W.Run) });
                        break;
                    case W.TextBoxContent _:
                    case AlternateContentFallback _:
                    case W.DeletedText _:
                        break;
                    default:
                        if (child.HasChildren) Walk(child, list);
                        break;
                }
            }
        }

        internal static bool Hidden(W.Run run)
        {
            var vanish = run?.RunProperties?.Vanish;
            return vanish != null && (vanish.Val == null || vanish.Val.Value);
        }

        /// <summary>Splits the run at a position so that new content can go right before it; returns the parent and the
        /// element to insert before (null: append).</summary>
        internal (OpenXmlElement parent, OpenXmlElement before) SplitAt(int p)
        {
            var chars = Chars();
            if (p >= chars.Count)
            {
                var last = Root.Descendants<W.Paragraph>().LastOrDefault() ?? Root.AppendChild(new W.Paragraph());
                return (last, null);
            }
            var pos = chars[p];
            if (pos.K == Kind.Para || pos.K == Kind.CellEnd) return (pos.El, null);
            if (pos.K == Kind.RowEnd) return SplitAt(p - 1);
            var run = pos.El.Parent;
            var first = pos.El;
            if (pos.Offset > 0)
            {
                var t = (OpenXmlLeafTextElement)pos.El;
                var rest = (OpenXmlLeafTextElement)t.CloneNode(false);
                rest.Text = t.Text.Substring(pos.Offset);
                t.Text = t.Text.Substring(0, pos.Offset);
                if (rest is W.Text rt) rt.Space = SpaceProcessingModeValues.Preserve;
                if (t is W.Text tt) tt.Space = SpaceProcessingModeValues.Preserve;
                t.InsertAfterSelf(rest);
                first = rest;
            }
            if (!(run is W.Run)) return (run, first);
            if (first.PreviousSibling() == null || first.PreviousSibling() is W.RunProperties)
                return (run.Parent, run);
            var second = (W.Run)run.CloneNode(false);
            if (((W.Run)run).RunProperties != null) second.AppendChild(((W.Run)run).RunProperties.CloneNode(true));
            foreach (var moved in new[] { first }.Concat(first.ElementsAfter()).ToList())
            {
                moved.Remove();
                second.AppendChild(moved);
            }
            run.InsertAfterSelf(second);
            return (second.Parent, second);
        }

        internal void Insert(int p, IEnumerable<OpenXmlElement> elements)
        {
            var (parent, before) = SplitAt(p);
            var list = elements.ToList();
            foreach (var el in list)
                if (before == null) parent.AppendChild(el); else parent.InsertBefore(el, before);
            Doc.Selection.Shifted(this, p, list.Sum(el => new Story(Doc, new W.Body(el.CloneNode(true))).Length));
        }

        internal void Delete(int start, int end)
        {
            var chars = Chars();
            for (var i = Math.Min(end, chars.Count) - 1; i >= start; i--)
            {
                var pos = chars[i];
                switch (pos.K)
                {
                    case Kind.Text:
                    case Kind.FieldCode:
                        if (pos.El is OpenXmlLeafTextElement t && t.Text.Length > 1) t.Text = t.Text.Remove(pos.Offset, 1);
                        else pos.El.Remove();
                        break;
                    case Kind.Para:
                        if (pos.El.NextSibling() is W.Paragraph next)
                        {
                            foreach (var c in next.ChildElements.Where(c => !(c is W.ParagraphProperties)).ToList()) { c.Remove(); pos.El.AppendChild(c); }
                            next.Remove();
                        }
                        break;
                    case Kind.CellEnd:
                    case Kind.RowEnd:
                        break;
                    default:
                        pos.El.Parent.RemoveChild(pos.El);
                        break;
                }
            }
            Doc.Selection.Shifted(this, start, start - end);
        }

        internal void SetHidden(int start, int end, bool hidden)
        {
            SplitAt(end);
            SplitAt(start);
            var chars = Chars();
            foreach (var run in chars.Skip(start).Take(end - start).Select(c => c.El.Parent).OfType<W.Run>().Distinct().ToList())
            {
                var rp = run.RunProperties ?? run.PrependChild(new W.RunProperties());
                rp.Vanish = hidden ? new W.Vanish() : null;
            }
        }

        internal List<Field> FieldsIn(int start, int end)
        {
            var result = new List<Field>();
            var chars = Chars();
            var open = new Stack<int>();
            for (var i = 0; i < chars.Count; i++)
            {
                if (chars[i].K == Kind.FieldBegin) open.Push(i);
                else if (chars[i].K == Kind.FieldEnd && open.Count > 0)
                {
                    var b = open.Pop();
                    if (b < end && i >= start && !(start == end && b == start)) result.Add(new Field(this, (W.FieldChar)chars[b].El));
                }
            }
            return result.OrderBy(f => chars.FindIndex(c => c.El == f.Begin)).ToList();
        }
    }

    public class Range
    {
        internal readonly Story Story;
        internal bool IncludeFieldCodes;
        internal Range(Story story, int start, int end) { Story = story; Start = start; End = end; }

        public int Start { get; set; }
        public int End { get; set; }
        public Document Document => Story.Doc;
        /// <summary>
        /// This stub gives the same range object, so setting FormattedText on another range is not
        /// supported, unlike Word, which copies the text together with its formatting.
        /// </summary>
        public Range FormattedText => this;
        public Font Font => new Font(this);
        public Fields Fields => new Fields(this);
        public Find Find => new Find(this);

        public string Text
        {
            get
            {
                var show = Story.Doc.ShowHidden;
                var chars = Story.Chars();
                return new string(chars.Skip(Start).Take(End - Start).Where(c => (c.K == Kind.Text && (show || !c.Hidden)) || c.K == Kind.Para || c.K == Kind.CellEnd
                    || (IncludeFieldCodes && c.K == Kind.FieldCode)).Select(c => c.C).ToArray());
            }
            set
            {
                Story.Delete(Start, End);
                if (!string.IsNullOrEmpty(value))
                    Story.Insert(Start, new[] { new W.Run(IncludeFieldCodes ? new W.FieldCode(value) { Space = SpaceProcessingModeValues.Preserve }
                        : (OpenXmlElement)new W.Text(value) { Space = SpaceProcessingModeValues.Preserve }) });
                End = Start + (value ?? "").Length;
            }
        }

        public IEnumerable Characters => Enumerable.Range(Start, Math.Max(0, End - Start)).Select(i => new Range(Story, i, i + 1)).ToList();

        public void Select()
        {
            var s = Story.Doc.Selection;
            s.Story = Story; s.Start = Start; s.End = End;
        }

        /// <summary>
        /// Unit is ignored and Count always moves by characters, unlike Word, which moves by the
        /// unit given (word, sentence, paragraph and so on).
        /// </summary>
        public int MoveEnd(ref object Unit, ref object Count)
        {
            var count = Count is int n ? n : 1;
            var old = End;
            End = Math.Max(Start, Math.Min(Story.Length, End + count));
            return End - old;
        }

        private List<OpenXmlElement> Blocks()
        {
            var chars = Story.Chars();
            return chars.Skip(Start).Take(End - Start).Select(c => c.El.Up().LastOrDefault(a => a.Parent == Story.Root))
                .Where(b => b != null).Distinct().ToList();
        }

        /// <summary>The range's paragraphs and tables as a flat package: the package relationship and the main part.
        /// Hyperlink ids stay those of this document.</summary>
        public string WordOpenXML
        {
            get
            {
                XNamespace pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
                XElement part(string name, string type, string xml) => new XElement(pkg + "part", new XAttribute(pkg + "name", name), new XAttribute(pkg + "contentType", type),
                    new XElement(pkg + "xmlData", XElement.Parse(xml)));
                var body = new W.Body(Blocks().Select(b => b.CloneNode(true)));
                body.AppendChild(new W.Paragraph());
                return new XDocument(new XElement(pkg + "package", new XAttribute(XNamespace.Xmlns + "pkg", pkg),
                    part("/_rels/.rels", "application/vnd.openxmlformats-package.relationships+xml",
                        "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>"),
                    part("/word/document.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml", new W.Document(body).OuterXml))).ToString();
            }
        }

        /// <summary>Replaces the paragraphs and tables the range covers wholly (or inserts after the one it starts in) with
        /// the body of a flat package; external hyperlinks come along.</summary>
        public void InsertXML(string XML, ref object Transform)
        {
            XNamespace pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
            var flat = XDocument.Parse(XML);
            var docPart = flat.Root.Elements(pkg + "part").First(p => ((string)p.Attribute(pkg + "contentType")).EndsWith("document.main+xml"));
            var body = new W.Document(docPart.Element(pkg + "xmlData").Elements().First().ToString()).Body;
            var relsPart = flat.Root.Elements(pkg + "part").FirstOrDefault(p => (string)p.Attribute(pkg + "name") == "/word/_rels/document.xml.rels");
            var main = Story.Doc.Package.MainDocumentPart;
            foreach (var r in relsPart?.Descendants().Where(e => e.Name.LocalName == "Relationship" && (string)e.Attribute("TargetMode") == "External") ?? Enumerable.Empty<XElement>())
            {
                var added = main.AddHyperlinkRelationship(new Uri((string)r.Attribute("Target"), UriKind.RelativeOrAbsolute), true);
                foreach (var l in body.Descendants<W.Hyperlink>().Where(l => l.Id == (string)r.Attribute("Id"))) l.Id = added.Id;
            }
            var blocks = Blocks();
            var chars = Story.Chars();
            var covered = blocks.Where(b => chars.Select((c, i) => (c, i)).Where(x => x.c.El.Up().Contains(b)).All(x => x.i >= Start && x.i < End)).ToList();
            var anchor = covered.FirstOrDefault() ?? blocks.FirstOrDefault();
            var news = body.ChildElements.Where(c => !(c is W.SectionProperties)).Select(c => c.CloneNode(true)).ToList();
            if (anchor == null) { foreach (var n in news) Story.Root.AppendChild(n); return; }
            foreach (var n in news)
                if (covered.Count > 0) anchor.InsertBeforeSelf(n); else anchor.InsertAfterSelf(n);
            foreach (var c in covered) c.Remove();
        }
    }

    public class Font
    {
        private readonly Range range;
        internal Font(Range range) { this.range = range; }
        public int Hidden
        {
            // A mix of hidden and visible text gives -1 here, unlike Word, which gives wdUndefined
            // (9999999) for a mixed range.
            get => range.Story.Chars().Skip(range.Start).Take(range.End - range.Start).Any(c => c.Hidden) ? -1 : 0;
            set => range.Story.SetHidden(range.Start, range.End, value != 0);
        }
    }

    public class Selection
    {
        internal Story Story;
        internal Selection(Document doc) { Document = doc; Story = doc.Body; }
        public Document Document { get; }
        public int Start { get; set; }
        public int End { get; set; }
        public Range Range => new Range(Story, Start, End);
        public WdSelectionType Type => Start == End ? WdSelectionType.wdSelectionIP : WdSelectionType.wdSelectionNormal;
        public Fields Fields => Range.Fields;
        public Sections Sections => Document.Sections;
        public void Collapse(ref object Direction)
        {
            if (Direction is WdCollapseDirection d && d == WdCollapseDirection.wdCollapseEnd) Start = End; else End = Start;
        }

        internal void Shifted(Story story, int at, int delta)
        {
            if (story.Root != Story.Root) return;
            if (Start >= at) Start = Math.Max(at, Start + delta);
            if (End >= at) End = Math.Max(at, End + delta);
        }
    }

    public class Fields : IEnumerable
    {
        private readonly Range range;
        internal Fields(Range range) { this.range = range; }
        private List<Field> Items => range.Story.FieldsIn(range.Start, range.End);
        public int Count => Items.Count;
        public Field this[int Index] => Items[Index - 1];
        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        /// <summary>
        /// This always returns 0, even when a field is left showing an error text, unlike Word,
        /// which returns the index of the first field that failed to update.
        /// </summary>
        public int Update()
        {
            foreach (var f in Items) f.Update();
            return 0;
        }

        /// <summary>
        /// PreserveFormatting is ignored and no \* MERGEFORMAT switch is added, unlike Word; any
        /// type other than REF, SET and DOCPROPERTY uses Text as the whole code, without a keyword.
        /// </summary>
        public Field Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting)
        {
            var type = Type is WdFieldType t ? t : WdFieldType.wdFieldEmpty;
            var keyword = type == WdFieldType.wdFieldRef ? "REF" : type == WdFieldType.wdFieldSet ? "SET" : type == WdFieldType.wdFieldDocProperty ? "DOCPROPERTY" : null;
            var text = Text as string ?? "";
            var code = keyword == null ? text : " " + keyword + "  " + text + " ";
            var story = Range.Story;
            story.Delete(Range.Start, Range.End);
            var begin = new W.FieldChar { FieldCharType = W.FieldCharValues.Begin };
            story.Insert(Range.Start, new OpenXmlElement[] { new W.Run(begin), new W.Run(new W.FieldCode(code) { Space = SpaceProcessingModeValues.Preserve }),
                Story.FieldCharRun(W.FieldCharValues.Separate), Story.FieldCharRun(W.FieldCharValues.End) });
            var field = new Field(story, begin);
            field.Update();
            return field;
        }
    }

    public class Field
    {
        internal readonly Story Story;
        internal readonly W.FieldChar Begin;
        internal Field(Story story, W.FieldChar begin) { Story = story; Begin = begin; }

        /// <summary>Positions of the begin, separator (-1 if none) and end characters.</summary>
        internal (int b, int s, int e) Bounds()
        {
            var chars = Story.Chars();
            int b = chars.FindIndex(c => c.El == Begin), s = -1, depth = 0;
            for (var i = b; i < chars.Count; i++)
            {
                if (chars[i].K == Kind.FieldBegin) depth++;
                else if (chars[i].K == Kind.FieldSep && depth == 1) s = i;
                else if (chars[i].K == Kind.FieldEnd && --depth == 0) return (b, s, i);
            }
            throw new InvalidOperationException("Field without end");
        }

        public Range Code
        {
            get { var (b, s, e) = Bounds(); return new Range(Story, b + 1, s >= 0 ? s : e) { IncludeFieldCodes = true }; }
        }

        public Range Result
        {
            get { var (b, s, e) = Bounds(); return new Range(Story, s >= 0 ? s + 1 : e, e); }
        }

        /// <summary>
        /// Only REF, SET and DOCPROPERTY are recognised; every other code gives wdFieldEmpty,
        /// unlike Word, which reports the field's actual type.
        /// </summary>
        public WdFieldType Type
        {
            get
            {
                var word = CodeText.Trim().Split(' ').FirstOrDefault()?.ToUpperInvariant();
                return word == "REF" ? WdFieldType.wdFieldRef : word == "SET" ? WdFieldType.wdFieldSet : word == "DOCPROPERTY" ? WdFieldType.wdFieldDocProperty : WdFieldType.wdFieldEmpty;
            }
        }

        private string CodeText => Code.Text;

        internal string[] Arguments()
        {
            var words = new List<string>();
            var code = CodeText.Trim();
            for (var i = 0; i < code.Length;)
            {
                if (char.IsWhiteSpace(code[i])) { i++; continue; }
                var quoted = code[i] == '"';
                var j = quoted ? code.IndexOf('"', i + 1) : code.IndexOfAny(new[] { ' ', '\t' }, i);
                if (j < 0) j = code.Length;
                words.Add(code.Substring(quoted ? i + 1 : i, j - i - (quoted ? 1 : 0)));
                i = j + 1;
            }
            return words.ToArray();
        }

        /// <summary>
        /// Only REF, SET and DOCPROPERTY results are recomputed, and the method always returns
        /// true, whereas Word updates every field type and reports failure.
        /// </summary>
        public bool Update()
        {
            var args = Arguments();
            if (args.Length < 2) return true;
            string value;
            switch (Type)
            {
                case WdFieldType.wdFieldRef:
                    var set = Story.Doc.Body.FieldsIn(0, int.MaxValue).Concat(Story.FieldsIn(0, int.MaxValue))
                        .LastOrDefault(f => f.Type == WdFieldType.wdFieldSet && f.Arguments().ElementAtOrDefault(1) == args[1]);
                    value = set != null ? set.Arguments().ElementAtOrDefault(2) ?? "" : Story.Doc.Bookmarks.TextOf(args[1]) ?? "Error! Reference source not found.";
                    break;
                case WdFieldType.wdFieldSet:
                    value = "";
                    break;
                case WdFieldType.wdFieldDocProperty:
                    var prop = ((DocumentProperties)Story.Doc.CustomDocumentProperties).Items.Concat(((DocumentProperties)Story.Doc.BuiltInDocumentProperties).Items)
                        .FirstOrDefault(p => string.Equals(p.Name, args[1], StringComparison.OrdinalIgnoreCase));
                    value = prop != null ? Convert.ToString(prop.Value) : "Error! Unknown document property name.";
                    break;
                default:
                    return true;
            }
            var (b, s, e) = Bounds();
            if (s < 0) { Story.Insert(e, new[] { Story.FieldCharRun(W.FieldCharValues.Separate) }); s = e++; }
            var hidden = Story.Chars().Skip(s + 1).Take(e - s - 1).Any(c => c.Hidden);
            Story.Delete(s + 1, e);
            var run = new W.Run(new W.Text(value) { Space = SpaceProcessingModeValues.Preserve });
            if (hidden) run.PrependChild(new W.RunProperties(new W.Vanish()));
            if (value != "") Story.Insert(s + 1, new[] { run });
            return true;
        }
    }

    public class MailMergeField : Field
    {
        internal MailMergeField(Story story, W.FieldChar begin) : base(story, begin) { }
    }

    public class MailMerge
    {
        internal MailMerge(Document doc) { Fields = new MailMergeFields(doc); }
        public MailMergeFields Fields { get; }
    }

    public class MailMergeFields : IEnumerable
    {
        private readonly Document doc;
        internal MailMergeFields(Document doc) { this.doc = doc; }
        public IEnumerator GetEnumerator() => doc.Body.FieldsIn(0, int.MaxValue).Where(f => f.Type == WdFieldType.wdFieldSet)
            .Select(f => new MailMergeField(f.Story, f.Begin)).ToList().GetEnumerator();

        public MailMergeField AddSet(Range Range, string Name, object ValueText = null, object AutoText = null)
        {
            object type = WdFieldType.wdFieldSet, text = Name + " \"" + ValueText + "\"", missing = null;
            var f = new Fields(Range).Add(Range, ref type, ref text, ref missing);
            return new MailMergeField(f.Story, f.Begin);
        }
    }

    public class Bookmarks
    {
        private readonly Document doc;
        internal Bookmarks(Document doc) { this.doc = doc; }
        private IEnumerable<W.BookmarkStart> Starts => doc.Body.Root.Descendants<W.BookmarkStart>();
        public bool Exists(string Name) => Starts.Any(b => string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase));

        public void Add(string Name, object Range = null)
        {
            var r = Range as Range ?? doc.Selection.Range;
            var id = (Starts.Select(b => int.TryParse(b.Id, out var i) ? i : 0).DefaultIfEmpty(0).Max() + 1).ToString();
            r.Story.Insert(r.Start, new[] { new W.BookmarkStart { Id = id, Name = Name } });
            r.Story.Insert(r.End, new[] { new W.BookmarkEnd { Id = id } });
        }

        internal string TextOf(string name)
        {
            var start = Starts.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
            if (start == null) return null;
            var end = doc.Body.Root.Descendants<W.BookmarkEnd>().FirstOrDefault(b => b.Id == start.Id);
            return string.Concat(start.ElementsAfter().TakeWhile(e => e != end).SelectMany(e => e.Descendants<W.Text>()).Select(t => t.Text));
        }
    }

    public class Hyperlinks
    {
        private readonly Document doc;
        internal Hyperlinks(Document doc) { this.doc = doc; }

        /// <summary>
        /// SubAddress, ScreenTip and Target are ignored, Address always becomes an external
        /// relationship, and the return value is the OpenXml hyperlink element rather than a Word
        /// Hyperlink object.
        /// </summary>
        public object Add(object Anchor, object Address = null, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null, object Target = null)
        {
            var range = (Range)Anchor;
            var rel = doc.Package.MainDocumentPart.AddHyperlinkRelationship(new Uri((string)Address, UriKind.RelativeOrAbsolute), true);
            var text = TextToDisplay as string ?? range.Text;
            range.Story.Delete(range.Start, range.End);
            var link = new W.Hyperlink(new W.Run(new W.RunProperties(new W.RunStyle { Val = "Hyperlink" }), new W.Text(text) { Space = SpaceProcessingModeValues.Preserve })) { Id = rel.Id };
            range.Story.Insert(range.Start, new[] { link });
            return link;
        }
    }

    public class Find
    {
        private readonly Range range;
        internal Find(Range range) { this.range = range; }
        public string Text { get; set; } = "";
        public Replacement Replacement { get; } = new Replacement();
        public object Style { get; set; }
        public void set_Style(ref object prop) => Style = prop;
        public void ClearFormatting() => Style = null;

        /// <summary>
        /// MatchWholeWord, MatchWildcards, MatchSoundsLike, MatchAllWordForms, Forward, Wrap,
        /// Format and Style are all ignored, unlike Word, which applies them; only text characters
        /// are searched, forward within the range.
        /// </summary>
        public bool Execute(object FindText = null, object MatchCase = null, object MatchWholeWord = null, object MatchWildcards = null, object MatchSoundsLike = null,
            object MatchAllWordForms = null, object Forward = null, object Wrap = null, object Format = null, object ReplaceWith = null, object Replace = null)
        {
            var what = FindText as string ?? Text;
            var with = ReplaceWith as string ?? Replacement.Text;
            var replace = Replace is WdReplace r ? r : WdReplace.wdReplaceNone;
            if (string.IsNullOrEmpty(what)) return false;
            var story = range.Story;
            var found = false;
            for (var from = range.Start; ;)
            {
                var chars = story.Chars();
                var text = chars.Select((c, i) => (c, i)).Where(x => x.i >= from && x.i < range.End && x.c.K == Kind.Text).ToList();
                var at = new string(text.Select(x => x.c.C).ToArray()).IndexOf(what, MatchCase is bool m && m ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                if (at < 0) return found;
                found = true;
                int start = text[at].i, end = text[at + what.Length - 1].i + 1;
                if (replace == WdReplace.wdReplaceNone) { range.Start = start; range.End = end; return true; }
                var match = new Range(story, start, end);
                var oldEnd = range.End;
                match.Text = with;
                range.End = oldEnd + with.Length - (end - start);
                if (replace == WdReplace.wdReplaceOne) return true;
                from = start + with.Length;
            }
        }
    }

    public class Replacement
    {
        public string Text { get; set; } = "";
        /// <summary>
        /// Empty in this stub; there is no replacement formatting to clear.
        /// </summary>
        public void ClearFormatting() { }
    }

    public class Sections : IEnumerable
    {
        private readonly List<Section> items;
        internal Sections(Document doc)
        {
            var sects = doc.Body.Root.Descendants<W.SectionProperties>().ToList();
            items = (sects.Count > 0 ? sects : new List<W.SectionProperties> { null }).Select(s => new Section(doc, s)).ToList();
        }
        public int Count => items.Count;
        public Section First => items[0];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Section
    {
        internal Section(Document doc, W.SectionProperties sect)
        {
            Headers = new HeadersFooters(doc, sect, true);
            Footers = new HeadersFooters(doc, sect, false);
        }
        public HeadersFooters Headers { get; }
        public HeadersFooters Footers { get; }
    }

    public class HeadersFooters : IEnumerable
    {
        private readonly Document doc; private readonly W.SectionProperties sect; private readonly bool header;
        internal HeadersFooters(Document doc, W.SectionProperties sect, bool header) { this.doc = doc; this.sect = sect; this.header = header; }
        public int Count => 3;
        public HeaderFooter this[WdHeaderFooterIndex Index] => new HeaderFooter(new Story(doc, doc.HeaderFooterRoot(sect, header, Index)));
        public IEnumerator GetEnumerator() => new[] { WdHeaderFooterIndex.wdHeaderFooterPrimary, WdHeaderFooterIndex.wdHeaderFooterFirstPage,
            WdHeaderFooterIndex.wdHeaderFooterEvenPages }.Select(i => this[i]).GetEnumerator();
    }

    public class HeaderFooter
    {
        private readonly Story story;
        internal HeaderFooter(Story story) { this.story = story; }
        public Range Range => story.All;
        public Shapes Shapes => new Shapes(story);
    }

    public class Shapes : IEnumerable
    {
        private readonly List<Shape> items;
        internal Shapes(Story story)
        {
            items = (story.Root?.Descendants<W.TextBoxContent>() ?? Enumerable.Empty<W.TextBoxContent>())
                .Where(t => !t.Ancestors<AlternateContentFallback>().Any()).Select(t => new Shape(new Story(story.Doc, t))).ToList();
        }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Shape
    {
        internal Shape(Story story) { TextFrame = new TextFrame(story); }
        /// <summary>
        /// Shapes here lists only text boxes, so every shape reports msoTextBox, unlike Word, whose
        /// Shapes also holds pictures and other drawing objects.
        /// </summary>
        public MsoShapeType Type => MsoShapeType.msoTextBox;
        public TextFrame TextFrame { get; }
    }

    public class TextFrame
    {
        private readonly Story story;
        internal TextFrame(Story story) { this.story = story; }
        public Range TextRange => story.All;
    }

    public class Tables : IEnumerable
    {
        private readonly Document doc;
        internal Tables(Document doc) { this.doc = doc; }
        private List<Table> Items => doc.Body.Root.Elements<W.Table>().Select(t => new Table(doc, t)).ToList();

        public int Count => Items.Count;
        public Table this[int Index] => Items[Index - 1];
        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        /// <summary>
        /// DefaultTableBehavior and AutoFitBehavior are ignored, and the columns share a fixed grid
        /// width, unlike Word, which applies the given behaviours.
        /// </summary>
        public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
        {
            var table = new W.Table(new W.TableProperties(new W.TableWidth { Type = W.TableWidthUnitValues.Auto, Width = "0" }),
                new W.TableGrid(Enumerable.Range(0, NumColumns).Select(i => new W.GridColumn { Width = (9000 / NumColumns).ToString() })));
            for (var r = 0; r < NumRows; r++)
                table.AppendChild(new W.TableRow(Enumerable.Range(0, NumColumns).Select(c => new W.TableCell(new W.Paragraph()))));
            var chars = Range.Story.Chars();
            var para = Range.Start < chars.Count ? chars[Range.Start].El.Up().OfType<W.Paragraph>().FirstOrDefault() : null;
            var block = para?.Up().LastOrDefault(a => a.Parent == Range.Story.Root);
            if (block == null) Range.Story.Root.InsertBefore(table, Range.Story.Root.Elements<W.SectionProperties>().FirstOrDefault());
            else if (block == para && Range.Start == chars.FindIndex(c => c.El.Up().Contains(para))) para.InsertBeforeSelf(table);
            else block.InsertAfterSelf(table);
            if (table.NextSibling() is not W.Paragraph) table.InsertAfterSelf(new W.Paragraph());
            return new Table(doc, table);
        }
    }

    public class Table
    {
        private readonly Document doc;
        internal readonly W.Table El;
        internal Table(Document doc, W.Table el) { this.doc = doc; El = el; }

        internal Range RangeOf(OpenXmlElement e)
        {
            var chars = doc.Body.Chars();
            var inside = chars.Select((c, i) => (c, i)).Where(x => x.c.El.Up().Contains(e)).Select(x => x.i).ToList();
            return new Range(doc.Body, inside.First(), inside.Last() + 1);
        }

        public Range Range => RangeOf(El);
        public Rows Rows => new Rows(this);

        public void Delete()
        {
            var range = Range;
            El.Remove();
            doc.Selection.Shifted(doc.Body, range.Start, range.Start - range.End);
        }
        public Columns Columns => new Columns(El.Elements<W.TableRow>().Select(r => r.Elements<W.TableCell>().Count()).DefaultIfEmpty(0).Max());
        public Cell Cell(int Row, int Column) => Rows[Row].Cells[Column];
        public Borders Borders => new Borders(El);

        public string Title
        {
            get => El.GetFirstChild<W.TableProperties>()?.GetFirstChild<W.TableCaption>()?.Val?.Value;
            set
            {
                var props = El.GetFirstChild<W.TableProperties>() ?? El.PrependChild(new W.TableProperties());
                props.RemoveAllChildren<W.TableCaption>();
                props.AppendChild(new W.TableCaption { Val = value });
            }
        }
    }

    public class Columns { internal Columns(int count) { Count = count; } public int Count { get; } }

    public class Rows : IEnumerable
    {
        private readonly Table table;
        internal Rows(Table table) { this.table = table; }
        private List<Row> Items => table.El.Elements<W.TableRow>().Select(r => new Row(table, r)).ToList();
        public Row this[int Index] => Items[Index - 1];
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Row
    {
        private readonly Table table; private readonly W.TableRow row;
        internal Row(Table table, W.TableRow row) { this.table = table; this.row = row; }
        public Cells Cells => new Cells(row.Elements<W.TableCell>().Select((c, i) => new Cell(table, c, i + 1)).ToList());
    }

    public class Cells : IEnumerable
    {
        private readonly List<Cell> items;
        internal Cells(List<Cell> items) { this.items = items; }
        public int Count => items.Count;
        public Cell this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Cell
    {
        private readonly Table table; private readonly W.TableCell cell;
        internal Cell(Table table, W.TableCell cell, int column) { this.table = table; this.cell = cell; ColumnIndex = column; }
        public int ColumnIndex { get; }
        public Range Range => table.RangeOf(cell);
    }

    public class Borders
    {
        private readonly W.Table table;
        internal Borders(W.Table table) { this.table = table; }
        private W.TableBorders Element
        {
            get
            {
                var props = table.GetFirstChild<W.TableProperties>() ?? table.PrependChild(new W.TableProperties());
                return props.TableBorders ?? (props.TableBorders = new W.TableBorders());
            }
        }

        private static T Line<T>(WdLineStyle style) where T : W.BorderType, new() =>
            new T { Val = style == WdLineStyle.wdLineStyleNone ? W.BorderValues.Nil : W.BorderValues.Single, Size = 4 };

        public WdLineStyle InsideLineStyle
        {
            // Reading gives single only when the inside horizontal border is single, and every
            // other border value reads as none; setting writes only single or nil lines of size 4.
            get => Element.InsideHorizontalBorder?.Val?.Value == W.BorderValues.Single ? WdLineStyle.wdLineStyleSingle : WdLineStyle.wdLineStyleNone;
            set { var b = Element; b.InsideHorizontalBorder = Line<W.InsideHorizontalBorder>(value); b.InsideVerticalBorder = Line<W.InsideVerticalBorder>(value); }
        }

        public WdLineStyle OutsideLineStyle
        {
            get => Element.TopBorder?.Val?.Value == W.BorderValues.Single ? WdLineStyle.wdLineStyleSingle : WdLineStyle.wdLineStyleNone;
            set
            {
                var b = Element;
                b.TopBorder = Line<W.TopBorder>(value); b.LeftBorder = Line<W.LeftBorder>(value);
                b.BottomBorder = Line<W.BottomBorder>(value); b.RightBorder = Line<W.RightBorder>(value);
            }
        }
    }
}

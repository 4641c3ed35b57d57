/*
 * Builds a new Open XML table for the job documents table. It writes a spanning row per job, then
 * one row per document with one cell per column entry list, then a spanning history block. The
 * caller first passes in what the old table held: the constructor keeps its history texts, and
 * AddHistoricalJob and AddHistoricalDocument record its jobs and documents. AddCurrentJob and
 * AddCurrentDocument log additions. CreateUpdatedTable then logs as removed anything recorded from
 * the old table that no longer appears, so it must run after those calls. Hidden label runs mark
 * each row's kind, and the constructor uses one of them to pick history rows back out of a table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bratenix.ChaosKernel.Api;
using Bratenix.NamingConvention.Api;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace ChaosDesktopWordAddin
{
    /// <summary>
    /// Builds the rows of a job documents table: the jobs and their documents, then the history of what was added to or
    /// removed from the table since earlier updates.
    /// </summary>
    public class CachedDocuments
    {
        /// <summary>
        /// The jobs in the order their rows are written.
        /// </summary>
        private readonly List<IJob> jobList;
        /// <summary>
        /// History texts with the hidden label removed, oldest first. New lines are appended, and
        /// they are written out in this order.
        /// </summary>
        private readonly List<string> history;
        /// <summary>
        /// What the old table listed. These are compared with the current jobs and documents to
        /// find removals.
        /// </summary>
        private readonly List<string> historicalJobs = new List<string>();
        private readonly List<KeyValuePair<string, string>> historicalDocuments = new List<KeyValuePair<string, string>>();

        /// <param name="jobList">The jobs whose documents make the rows.</param>
        /// <param name="jobDocumentList">The first cell texts of the existing rows; its history rows are kept.</param>
        public CachedDocuments(List<IJob> jobList, List<string> jobDocumentList)
        {
            this.jobList = jobList;
            // A cell text made of HistoryRowLabel followed by an entry keeps only the entry. Job
            // and document rows lack the prefix and are dropped.
            history = jobDocumentList.Where(t => t.StartsWith(WordObject.HistoryRowLabel)).Select(t => t.Substring(WordObject.HistoryRowLabel.Length)).ToList();
        }

        public bool FindHistoricalJob(string jobName) => historicalJobs.Contains(jobName);

        public void AddHistoricalJob(string jobName) => historicalJobs.Add(jobName);

        /// <summary>
        /// KeyValuePair equality compares both strings exactly, so this lookup is case-sensitive,
        /// while the removal check in CreateUpdatedTable ignores case.
        /// </summary>
        public bool FindHistoricalDocument(string jobName, string docPath) => historicalDocuments.Contains(new KeyValuePair<string, string>(jobName, docPath));

        public void AddHistoricalDocument(string jobName, string docPath) => historicalDocuments.Add(new KeyValuePair<string, string>(jobName, docPath));

        public void AddCurrentJob(IJob job) => history.Add(WordObject.GetLocalDateString(DateTime.Now) + " " + LanguageStrings.Added + " " + job.Name);

        public void AddCurrentDocument(IJob job, IJobDocument jobDocument) =>
            history.Add(WordObject.GetLocalDateString(DateTime.Now) + " " + LanguageStrings.Added + " " + job.Name + ": " + jobDocument.DestDocument.FullName);

        /// <summary>
        /// The rows below the header: per job a job row and a row per document whose cells
        /// repeat the header cells' text and fields with the document's metadata, then the history rows.
        /// </summary>
        public Table CreateUpdatedTable(List<List<string>> columnsFields, bool includeEmptyParent, bool createHyperlinks)
        {
            UsedStyles styles = GetUsedStyles();
            var table = new Table();
            var current = new List<string>();
            foreach (IJob job in jobList)
            {
                // A null Documents list counts as zero documents.
                int count = job.Documents?.Count ?? 0;
                // A job with no documents gets its row only when includeEmptyParent is true.
                if (count > 0 || includeEmptyParent)
                    table.AppendChild(SpanRow(columnsFields.Count, styles.JobHeaderStyle, WordObject.RootjobLabel, job.Name));
                if (count == 0)
                    continue;

                foreach (IJobDocument jobDocument in job.Documents)
                {
                    // The folder name and the title are joined with no separator added.
                    string path = jobDocument.Folder.FullName + jobDocument.Title;
                    string docPath = jobDocument.DestDocument.FullName;
                    // Collects the destination paths so the removal check can tell which
                    // historical documents are still present.
                    current.Add(docPath);
                    IFolderItem item = AddInEngine.GetInstance().GetRefreshedFolderItem(path);
                    INcNamePartsWithValues names = WordObject.GetNamePartsWithValuesNk2(item);
                    // The expired style is used only when the document has expired and the file
                    // defines that style. Otherwise the row style is used, and it may be null,
                    // which leaves the paragraph unstyled.
                    Style style = WordObject.HasExpired(path) && styles.JobDocumentExpiredRowStyle != null ? styles.JobDocumentExpiredRowStyle : styles.JobDocumentRowStyle;
                    var row = new TableRow();
                    for (int i = 0; i < columnsFields.Count; i++)
                    {
                        var paragraph = MakeParagraph(style);
                        // Each first cell starts with a hidden DocpathLabel + path + "|" marker,
                        // so the document's path can be read back from the row.
                        if (i == 0)
                            paragraph.AppendChild(MakeRun(WordObject.DocpathLabel + docPath + "|", true));
                        bool linked = false;
                        // Plain entries are copied as text. An entry that starts with REFLABEL
                        // names a metadata key after the prefix, for example REFLABEL+"Title"
                        // reads item.Metadata["Title"].
                        foreach (string entry in columnsFields[i])
                        {
                            if (!entry.StartsWith(AddInEngine.REFLABEL))
                            {
                                paragraph.AppendChild(MakeRun(entry, false));
                                continue;
                            }
                            string value = string.Empty;
                            try
                            {
                                // The third argument is false only in the first column.
                                value = WordObject.GetMetadataValue(item.Metadata[entry.Substring(AddInEngine.REFLABEL.Length)], names, i != 0);
                            }
                            catch
                            {
                                // A document without this metadata gets an empty value.
                            }
                            // Only the first field of the first column becomes link text. An empty
                            // value falls back to the file name without its extension, so
                            // "Plan.docx" shows "Plan".
                            if (i == 0 && createHyperlinks && !linked)
                            {
                                // The hyperlink pass finds the link name by the hidden marker after it.
                                paragraph.AppendChild(MakeRun(string.IsNullOrEmpty(value) ? Path.GetFileNameWithoutExtension(jobDocument.DestDocument.Name) : value, false));
                                paragraph.AppendChild(MakeRun(AddInEngine.CDDocREFLABEL, true));
                                linked = true;
                                continue;
                            }
                            paragraph.AppendChild(MakeRun(value, false));
                        }
                        row.AppendChild(new TableCell(paragraph));
                    }
                    table.AppendChild(row);
                }
            }

            // A recorded document counts as removed when its path is not among this run's paths,
            // compared ignoring case.
            foreach (var doc in historicalDocuments.Where(d => !current.Contains(d.Value, StringComparer.OrdinalIgnoreCase)))
                history.Add(WordObject.GetLocalDateString(DateTime.Now) + " " + LanguageStrings.Removed + " " + doc.Key + ": " + doc.Value);
            // A recorded job counts as removed when no current job has its name, ignoring case.
            foreach (string job in historicalJobs.Where(j => !jobList.Any(c => string.Equals(c.Name, j, StringComparison.OrdinalIgnoreCase))))
                history.Add(WordObject.GetLocalDateString(DateTime.Now) + " " + LanguageStrings.Removed + " " + job);

            // The history heading and its rows appear only when there is at least one entry. The
            // heading uses the job header style.
            if (history.Count > 0)
            {
                table.AppendChild(SpanRow(columnsFields.Count, styles.JobHeaderStyle, WordObject.HistoryLabel, LanguageStrings.History));
                foreach (string entry in history)
                    table.AppendChild(SpanRow(columnsFields.Count, styles.HistoryRowStyle, WordObject.HistoryRowLabel, entry));
            }
            return table;
        }

        private static Run MakeRun(string text, bool hidden)
        {
            // Preserve keeps leading and trailing spaces, which Word would otherwise drop.
            var run = new Run(new Text(text) { Space = SpaceProcessingModeValues.Preserve });
            if (hidden)
                run.PrependChild(new RunProperties(new Vanish()));
            return run;
        }

        private static Paragraph MakeParagraph(Style style) =>
            style == null ? new Paragraph() : new Paragraph(new ParagraphProperties(new ParagraphStyleId { Val = style.StyleId.Value }));

        private static TableRow SpanRow(int columns, Style style, string hiddenLabel, string text)
        {
            var paragraph = MakeParagraph(style);
            paragraph.Append(MakeRun(hiddenLabel, true), MakeRun(text, false));
            // A single cell spans all the columns.
            return new TableRow(new TableCell(new TableCellProperties(new GridSpan { Val = columns }), paragraph));
        }

        /// <summary>
        /// The styles the document's properties name (see FormSetTableStyles), read from the saved file; a style the
        /// file lacks stays null.
        /// </summary>
        public static UsedStyles GetUsedStyles()
        {
            // Property names are matched ignoring case. A property whose value isn't a string maps
            // to null.
            var ids = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var prop in Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties)
                ids[(string)prop.Name] = prop.Value as string;

            var styles = new List<Style>();
            // The styles are read from the saved file, so changes not yet saved are not seen.
            // ReadWrite sharing lets the file open while Word holds it.
            using (Stream stream = new FileStream(AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveDocument.FullName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var document = WordprocessingDocument.Open(stream, false))
            {
                // Without a styles part, every style in the result is null.
                if (document.MainDocumentPart.StyleDefinitionsPart != null)
                    styles.AddRange(document.MainDocumentPart.StyleDefinitionsPart.Styles.Elements<Style>());
            }

            // A document property holds a style id. A missing property, or an id the file doesn't
            // define, gives null.
            Style Find(string key) => ids.TryGetValue(key, out var id) ? styles.FirstOrDefault(s => s.StyleId?.Value == id) : null;
            return new UsedStyles
            {
                ColumnHeaderStyle = Find(WordObject.CDTableColumnheaderStyle),
                JobHeaderStyle = Find(WordObject.CDTableJobHeaderStyle),
                JobDocumentRowStyle = Find(WordObject.CDTableJobDocumentRowStyle),
                JobDocumentExpiredRowStyle = Find(WordObject.CDTableJobDocumentExpiredRowStyle),
                HistoryRowStyle = Find(WordObject.CDTableHistoryRowStyle)
            };
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Bratenix.ChaosKernel.Api;
using System.IO;
using Bratenix.NamingConvention.Api;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Style = DocumentFormat.OpenXml.Wordprocessing.Style;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
using Text = DocumentFormat.OpenXml.Wordprocessing.Text;
using DocumentFormat.OpenXml;

namespace ChaosDesktopWordAddin
{
    sealed class ChaosMassNotePreparation
    {
        /// <summary>
        /// List of IJobs after mass note preparation. Each IJob is one row.
        /// </summary>
        List<IJob> jobList;

        /// <summary>
        /// Contains the rows of the history table of the mass note preparation.
        /// </summary>
        List<string> historyList;

        /// <summary>
        /// Constructor of MassNotePreparation class.
        /// </summary>
        /// <param name="jobList">List of IJobs after mass note preparation. Each IJob is one row.</param>
        /// <param name="historyList">Contains the rows of the history table of the mass note preparation.</param>
        public ChaosMassNotePreparation(List<IJob> jobList, List<string> historyList)
        {
            this.JobList = jobList;
            this.HistoryList = historyList;
        }

        /// <summary>
        /// Returns a list of IJobs after mass note preparation. Each IJob is one row.
        /// </summary>
        public List<IJob> JobList
        {
            get { return jobList; }
            set { jobList = value; }
        }

        /// <summary>
        /// Returns a list of rows of the history table of the mass note preparation.
        /// </summary>
        public List<string> HistoryList
        {
            get { return historyList; }
            set { historyList = value; }
        }

        /// <summary>
        /// Checks if the passed job title is contained in the JobList.
        /// </summary>
        /// <param name="jobTitle"></param>
        /// <returns></returns>
        public bool JobExists(string jobTitle)
        {
            // Job names are compared exactly and case-sensitively.
            return this.JobList.Any(j => j.Name == jobTitle);
        }

        /// <summary>
        /// Creates and returns the Table of the mass note preparation.
        /// </summary>
        /// <param name="metadata">List of metadata to be considered.</param>
        /// <param name="addJobHead">Specifies whether the job is to be displayed (not displayed in CMV_Dossier).</param>
        /// <param name="addEmptyLine">Specifies whether an empty line is to be added after each metadata.</param>
        /// <returns></returns>
        public Table CreateTemplateTable(List<List<String>> metadata, bool addJobHead, bool addEmptyLine)
        {
            UsedStyles styles = GetUsedStyles();

            //Erstelle die Tabelle
            var tbl = new Table();

            //Kopfzeile
            var firstJobCopied = false;

            foreach (IJob job in this.JobList)
            {
                // The first job never gets a header row, so the table opens directly with its
                // document rows; every later job gets a header row when addJobHead is set or when
                // it has at least one document.
                if (firstJobCopied)
                {
                    if (addJobHead || job.Documents.Count > 0)
                    {
                        var jobRow = CreateJobRowRow(job.Name, metadata.Count, styles.JobHeaderStyle);
                        tbl.AppendChild(jobRow);
                    }
                }
                // Set after the check so that only the first iteration skips the header, whether
                // or not that job had documents.
                firstJobCopied = true;

                //Jedes LectCenter-Dokument ergibt eine neue Zeile in der Tabelle
                foreach (IJobDocument doc in job.Documents)
                {
                    // The path is built by plain concatenation, so Folder.FullName is expected to
                    // end with a separator for this to name the file.
                    var path = doc.Folder.FullName + doc.Title;

                    // The expired style is used only when the document property supplied one;
                    // without it an expired document falls back to the normal row style, so
                    // nothing is marked.
                    if (WordObject.HasExpired(path) && styles.JobDocumentExpiredRowStyle != null)
                    {
                        var tr = CreateDocRow(doc, metadata, GetStyle(styles.JobDocumentExpiredRowStyle), addEmptyLine);
                        tbl.AppendChild(tr);
                    }
                    else
                    {
                        var tr = CreateDocRow(doc, metadata, GetStyle(styles.JobDocumentRowStyle), addEmptyLine);
                        tbl.AppendChild(tr);
                    }
                }
            }

            // The history block is appended only when there is at least one entry: one dated
            // header row, then one full-width row per entry, in list order.
            if (HistoryList.Count > 0)
            {
                //Erstelle Zeile
                var tr = CreateEmptyRow(metadata.Count, styles.JobHeaderStyle);
                tbl.AppendChild(tr);

                //Erstelle die Row-Zellen
                foreach (var historyEntry in HistoryList)
                {
                    TableRow historyRow = CreateHistoryRow(metadata.Count, styles.HistoryRowStyle, historyEntry);

                    tbl.AppendChild(historyRow);
                }
            }

            return tbl;
        }

        private Style GetStyle(Style style)
        {
            foreach (string entry in this.HistoryList)
            {

            }

            return style;
        }

        /// <summary>
        /// Creates the row for one document of the LectCener job.
        /// </summary>
        /// <param name="doc">LectCenter document info</param>
        /// <param name="metadata">List of all metadata attributes, which should be copied</param>
        /// <param name="rowStyle">Style for the row. If the document doesn´t exist, the row is formatted in red.</param>
        /// <param name="addEmptyLine">If true, after every metadata attribute an empty line is added.</param>
        /// <returns></returns>
        private static TableRow CreateDocRow(IJobDocument doc, IReadOnlyCollection<List<String>> metadata, Style rowStyle, bool addEmptyLine)
        {
            var tr = new TableRow();

            // A document whose file is gone gets one cell spanning every metadata column instead
            // of one cell per column, which keeps the row as wide as the job header and history
            // rows.
            if (DocInGeneratedList(doc))
            {
                // GridSpan equals the metadata column count, e.g. 4 metadata lists give one cell
                // spanning 4 grid columns.
                var tc = new TableCell(new TableCellProperties(new GridSpan() { Val = metadata.Count }));
                //Erstelle Absatz
                var p = new Paragraph();
                ParagraphProperties paragraphProperties1 = new ParagraphProperties();
                ParagraphStyleId paragraphStyleId1 = new ParagraphStyleId() { Val = rowStyle.StyleId };

                paragraphProperties1.ParagraphStyleId = paragraphStyleId1;

                p.ParagraphProperties = paragraphProperties1;

                var r = new Run();
                r.AppendChild(new Text(Language.GetString("VERSANDVORBEREITUNG_CELL_DELETED") + " " + WordObject.RemoveRelativePath(doc.Title)));

                p.AppendChild(r);
                tc.AppendChild(p);
                tr.AppendChild(tc);
            }
            else
                for (int i = 0; i < metadata.Count; i++)
                {
                    var cell = CreateDocumentCell(doc, i, metadata.ElementAt(i), rowStyle, addEmptyLine);
                    tr.AppendChild(cell);
                }
            return tr;
        }

        /// <summary>
        /// Checks whether the LectCenter file still exists.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns>If the document no longer exists, true is returned; otherwise, false is returned.</returns>
        private static bool DocInGeneratedList(IJobDocument doc)
        {
            var path = doc.Folder.FullName + doc.Title;

            // Any failure to resolve the path, including a null item, counts as "no longer
            // exists", so the row is shown as deleted rather than throwing.
            var item = AddInEngine.GetInstance().GetRefreshedFolderItem(path);
            try
            {
                if (item == null)
                    return true;
                else return !File.Exists(item.FullName);
            }
            catch (Exception)
            {
                // An exception while checking the file is treated the same as a missing file.
                return true;
            } 
        }

        /// <summary>
        /// Creates the Row wich contains all Job-Information. If the listCount is higher than 1, the row contains more than one column.
        /// </summary>
        /// <param name="listCount"></param>
        /// <param name="jobHeadStyle"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private static TableRow CreateJobRowRow(string text, int listCount, Style jobHeadStyle)
        {
            var tr = new TableRow();
            var tc1 = new TableCell(new TableCellProperties(new GridSpan() { Val = listCount }));
            //Erstelle Absatz
            var p1 = new Paragraph(
                //Absatz Formatierung
                new ParagraphProperties(
                    //Kopfzeilen Formatierung
                    new ParagraphStyleId() { Val = jobHeadStyle.StyleId }
                ),
                new Run(
                    new RunProperties(new Vanish()),
                    new Text(Language.GetString("VERSANDVORBEREITUNG_CELL_DESTINATION"))
                ),
                //Fügt den Text für die Zelle hinzu
                new Run(new Text(text))
            );
            tc1.AppendChild(p1);
            tr.AppendChild(tc1);
            return tr;
        }

        /// <summary>
        /// Creates a Row wich contains an one-line-text and an empty paragraph. If the listCount is higher than 1, the row contains more than one column.
        /// </summary>
        /// <param name="listCount">Number of metadata attributes.</param>
        /// <param name="jobHeadStyle">Style for the empty paragraph.</param>
        /// <returns></returns>
        private static TableRow CreateEmptyRow(int listCount, Style jobHeadStyle)
        {
            //Erstelle Zeile
            var tr = new TableRow();
            var tc1 = new TableCell(new TableCellProperties(new GridSpan() { Val = listCount }));
            //Erstelle Absatz
            var p1 = new Paragraph(
                //Absatz Formatierung
                new ParagraphProperties(
                    //Kopfzeilen Formatierung
                    new ParagraphStyleId() { Val = jobHeadStyle.StyleId }
                ),
                new Run(
                    new RunProperties(new Vanish()),
                    new Text(Language.GetString("VERSANDVORBEREITUNG_CELL_HISTORY"))
                ),
                new Run(
                    new RunProperties(),
                    new Text(WordObject.GetLocalDateString(DateTime.Now))
                )
            );
            tc1.AppendChild(p1);
            tr.AppendChild(tc1);
            return tr;
        }

        /// <summary>
        /// Creates row which contains one table cell with the passed text.
        /// </summary>
        /// <param name="listCount"></param>
        /// <param name="historyRowStyle"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private static TableRow CreateHistoryRow(int listCount, Style historyRowStyle, string path)
        {
            //Erstelle Zeile
            var tr = new TableRow();
            var tc1 = new TableCell(new TableCellProperties(new GridSpan() { Val = listCount }));
            //Erstelle Absatz
            var p1 = new Paragraph(
                //Absatz Formatierung
                new ParagraphProperties(
                    //Kopfzeilen Formatierung
                    new ParagraphStyleId() { Val = historyRowStyle.StyleId }
                ),
                new Run(new Text(path))
            );
            tc1.AppendChild(p1);
            tr.AppendChild(tc1);
            return tr;
        }

        /// <summary>
        /// Reads out the used style for the mass note preparation as well as setting it as the used style for the table.
        /// </summary>
        /// <returns>UsedStyles object with used Styles</returns>
        public static UsedStyles GetUsedStyles()
        {
            UsedStyles styles = new UsedStyles();

            // Styles are chosen by matching custom document property names against localized keys,
            // ignoring case; each matching property value is taken as a style id.
            var customProps = ChaosAddIn.GetInstance().Word.ActiveDocument.CustomDocumentProperties;

            // Fetch used styles or setting standard style otherwise
            foreach (dynamic prop in customProps)
            {
                string searchString = prop.Name;

                if (searchString.Equals(Language.GetString("VERSANDVORBEREITUNG_TABLE_COL_HEADER_STYLE"), StringComparison.InvariantCultureIgnoreCase))
                {
                    // A property value that is not a string becomes null here, and an unknown id
                    // also yields null, so the defaults below take over.
                    styles.ColumnHeaderStyle = GetStyle(prop.Value as string);
                }
                else if (searchString.Equals(Language.GetString("VERSANDVORBEREITUNG_TABLE_JOB_HEADER_STYLE"), StringComparison.InvariantCultureIgnoreCase))
                {
                    styles.JobHeaderStyle = GetStyle(prop.Value as string);
                }
                else if (searchString.Equals(Language.GetString("VERSANDVORBEREITUNG_TABLE_JOB_DOC_ROW_STYLE"), StringComparison.InvariantCultureIgnoreCase))
                {
                    styles.JobDocumentRowStyle = GetStyle(prop.Value as string);
                }
                else if (searchString.Equals(Language.GetString("VERSANDVORBEREITUNG_TABLE_JOB_DOC_EXPIRED_ROW_STYLE"), StringComparison.InvariantCultureIgnoreCase))
                {
                    styles.JobDocumentExpiredRowStyle = GetStyle(prop.Value as string);
                }
                else if (searchString.Equals(Language.GetString("VERSANDVORBEREITUNG_TABLE_HISTORY_ROW_STYLE"), StringComparison.InvariantCultureIgnoreCase))
                {
                    styles.HistoryRowStyle = GetStyle(prop.Value as string);
                }
            }

            // Every style except the expired-row style gets a default, so callers can read StyleId
            // on these without a null check as long as the default lookup succeeds.
            if (styles.ColumnHeaderStyle == null)
            {
                //Setze Ausgabe-Styles auf Standard, wenn sie null sind
                styles.ColumnHeaderStyle = GetStyle(AddInEngine.GetLanguageNk2GClientResourceFileName());
            }
            // The job header first tries a named style before falling back to the shared default.
            if (styles.JobHeaderStyle == null)
            {
                //Setze Ausgabe-Styles auf Standard, wenn sie null sind
                styles.JobHeaderStyle = GetStyle("Überschrift_Blau");
            }
            if (styles.JobHeaderStyle == null)
            {
                //Überschrift_Blau wenn nicht gefunden Standard
                styles.JobHeaderStyle = GetStyle(AddInEngine.GetLanguageNk2GClientResourceFileName());
            }
            if (styles.JobDocumentRowStyle == null)
            {
                styles.JobDocumentRowStyle = GetStyle(AddInEngine.GetLanguageNk2GClientResourceFileName());
            }
            if (styles.HistoryRowStyle == null)
            {
                styles.HistoryRowStyle = GetStyle(AddInEngine.GetLanguageNk2GClientResourceFileName());
            }

            return styles;
        }

        /// <summary>
        /// finds Style in documents. If it can not be found, null is returned
        /// </summary>
        /// <param name="styleName">Name of the Style</param>
        /// <returns>If style is found, the Style object is returned, otherwise null.</returns>
        private static Style GetStyle(string styleName)
        {
            try
            {
                // The document is read from its local file copy with FileShare.ReadWrite because
                // Word already has the file open for writing.
                using (Stream stream = new FileStream(AddInEngine.GetFileLocalFullName(ChaosAddIn.GetInstance().Word.ActiveDocument.FullName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var document = WordprocessingDocument.Open(stream, false))
                {
                    //Durchlaufe alle Stile im Dokument und gibt den Stil mit dem passenden Namen zurück
                    foreach (Style s in document.MainDocumentPart.StyleDefinitionsPart.Styles.Elements<Style>())
                    {
                        // Matching is by StyleId, exact and case-sensitive, not by the style's
                        // display name.
                        if (s.StyleId.Value.Equals(styleName))
                        {
                            // The returned Style belongs to a package that is closed when the
                            // using blocks exit; only its values such as StyleId are read
                            // afterwards.
                            return s;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Checks if the passed document json and word path combination is already in the table.
        /// </summary>
        /// <param name="jobTitle"></param>
        /// <param name="destDocPath"></param>
        /// <returns>Job and Document Path combination exists bool</returns>
        internal bool DocumentExistis(string jobTitle, string destDocPath)
        {
            // Only the first job with this exact name is searched, so duplicate job names are not
            // distinguished.
            var job = this.JobList.FirstOrDefault(j => j.Name == jobTitle);

            if (job == null)
            {
                return false;
            }

            foreach (IJobDocument jobItem in job.Documents)
            {
                try
                {
                    // Paths are compared ordinal and case-insensitive, matching Windows
                    // file-system behaviour.
                    if (String.Compare(jobItem.DestDocument.FullName, destDocPath, StringComparison.OrdinalIgnoreCase) == 0)
                        return true;
                }
                catch (Exception)
                {
                    // If a document's destination cannot be read, the combination is treated as
                    // already present.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds an entry to the History list of the file couldn't copied.
        /// </summary>
        /// <param name="path">Path of the file, which should be copied.</param>
        public void AddFileNotCopied(string path)
        {
            this.HistoryList.Add(Language.GetString("VERSANDVORBEREITUNG_CELL_ERROR_NOT_COPIED") + " " + path);
        }

        /// <summary>
        /// Adds an entry to the History list of the file couldn't copied.
        /// </summary>
        /// <param name="pathJson">Path of the JSON, which should be copied.</param>
        /// <param name="pathWord">Destination path of the file.</param>
        internal void AddDocCouldntSaved(string pathJson, string pathWord)
        {
            // Entries carry DateTime.Now in the current culture's default format.
            this.HistoryList.Add(DateTime.Now + " " + Language.GetString("VERSANDVORBEREITUNG_CELL_ERROR") + " " + pathWord + " " + Language.GetString("VERSANDVORBEREITUNG_CELL_ERROR_NOT_COPIED") + " " + pathJson);
        }

        /// <summary>
        /// Returns true if the file does not exist.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        internal bool FileExists(string path)
        {
            return (!File.Exists(path));
        }

        /// <summary>
        /// Adds a HistoryEntry that a LectCenter job couldn't loaded.
        /// </summary>
        /// <param name="jobPath">Path of the Job</param>
        /// <param name="jobTitle">Name of the Job</param>
        internal void AddJobLoadingFailed(string jobPath, string jobTitle)
        {
            this.HistoryList.Add(DateTime.Now + " " + Language.GetString("VERSANDVORBEREITUNG_CELL_ERROR_JOB_LOAD_FAILED_P1") + " " + jobTitle + " " + Language.GetString("VERSANDVORBEREITUNG_CELL_ERROR_JOB_LOAD_FAILED_P2"));
        }

        /// <summary>
        /// Adds a HistoryEntry for the passed LectCenter job.
        /// </summary>
        /// <param name="job">LectCenter Job</param>
        internal void AddJobEntry(IJob job)
        {
            this.HistoryList.Add(DateTime.Now + " " + Language.GetString("VERSANDVORBEREITUNG_CELL_JOB") + " " + job.Name);
        }

        /// <summary>
        /// Adds a HistoryEntry that a LectCenter document couldn't loaded.
        /// </summary>
        /// <param name="job">LectCenter Job</param>
        /// <param name="docInfo">LectCenter document</param>
        internal void AddDocLoadingFailed(IJob job, IJobDocument docInfo)
        {
            try
            {
                // A failure while building the message, for example a missing destination
                // document, drops the entry silently instead of aborting the run.
                this.HistoryList.Add(DateTime.Now + " " + Language.GetString("VERSANDVORBEREITUNG_CELL_ERROR") + " " + docInfo.DestDocument.FullName + " " + Language.GetString("VERSANDVORBEREITUNG_CELL_ERROR_DOC_LOAD_FAILED_P2") + " " + job.Name);

            }
            catch (Exception) { }
        }
        /// <summary>
        /// Creates for a LectCenter Document creates a cell for specific metadata.
        /// </summary>
        /// <param name="docInfo">LectCenter document</param>
        /// <param name="metadataCounter">int to calculate the position within the metadata list at which metadata to fill in</param>
        /// <param name="metadata">List with metadata to be used</param>
        /// <param name="rowStyle">Style of the row in which the cell is used.</param>
        /// <param name="addEmptyLine">If true after every metadata attribute an empty line is added.</param>
        /// <returns></returns>
        private static TableCell CreateDocumentCell(IJobDocument docInfo, int metadataCounter, IEnumerable<string> metadata, Style rowStyle, bool addEmptyLine)
        {

            var tc = new TableCell();
            var path = docInfo.Folder.FullName + docInfo.Title;

            // The folder item is refreshed for every cell, so each column of the same document
            // resolves the path again.
            foreach (Paragraph p in CreateCellParagraphs(metadataCounter, metadata, AddInEngine.GetInstance().GetRefreshedFolderItem(path), addEmptyLine))
            {
                if (p.ParagraphProperties == null)
                    p.ParagraphProperties = new ParagraphProperties();

                // Paragraphs always get properties, but a style id is written only when a row
                // style exists; otherwise they keep the document default.
                if (rowStyle != null)
                    p.ParagraphProperties.ParagraphStyleId = new ParagraphStyleId { Val = rowStyle.StyleId };
            
                tc.AppendChild(p);
            }

            // Only the first metadata column gets the extra handling below; other columns return
            // with just their paragraphs.
            if (metadataCounter != 0)
                return tc;

            if (!WordObject.HasExpired(path))
            {

                Run docDestinationPathRun = new Run();
                RunProperties docDestinationPathRunProperties = new RunProperties();
                Vanish rowsVanish = new Vanish();
                docDestinationPathRunProperties.AppendChild(rowsVanish);
                string destinationPath = docInfo.DestDocument.FullName;
                docDestinationPathRun.AppendChild(
                    new Text("    -> " + destinationPath + "    ")
                );
                docDestinationPathRun.RunProperties = docDestinationPathRunProperties;
            }

            return tc;
        }

        /// <summary>
        /// Creates a List of Paragraphs which will be added into a TableCell.
        /// </summary>
        /// <param name="metadataCounter"></param>
        /// <param name="metadata"></param>
        /// <param name="item"></param>
        /// <param name="addEmptyLine"></param>
        /// <returns></returns>
        private static List<Paragraph> CreateCellParagraphs(in int metadataCounter, IEnumerable<string> metadata, IFolderItem item, bool addEmptyLine)
        {
            List<Paragraph> paragraphList = new List<Paragraph>();
            bool metadataState = false;

            try
            {
                // Without a project root there is no metadata configuration, so the cell is left
                // with a single empty paragraph.
                if (item?.ProjectRoot != null)
                {
                    // The first paragraph exists before any entry is read, so text before the
                    // first new-line tag has somewhere to go.
                    Paragraph p = new Paragraph();
                    paragraphList.Add(p);
                    var itemNamePartsWithValues = WordObject.GetNamePartsWithValuesNk2(item);

                    foreach (string entry in metadata)
                    {
                        // Entries with the metadata prefix name a metadata type; all other entries
                        // are either the new-line tag or literal text copied as is.
                        if (entry.StartsWith(AddInEngine.MetadataPrefix()))
                        {
                            var identifier = entry.Replace(AddInEngine.MetadataPrefix(), string.Empty);

                            // An unknown metadata type still gets an empty run, so the remaining
                            // entries keep their order in the paragraph.
                            if (item.ProjectRoot.Config.MetaTypes.Find(identifier) == null)
                            {
                                p.AppendChild(new Run(new Text(string.Empty)));
                                continue;
                            }

                            try
                            {
                                var metadataItem = item.Metadata[identifier];
                                Text text;

                                // The third argument to GetMetadataValue is false only for the
                                // first column and true for all others, and only the first column
                                // honours addEmptyLine.
                                if (metadataCounter == 0)
                                {
                                    if (addEmptyLine)
                                        text = new Text(WordObject.GetMetadataValue(metadataItem, itemNamePartsWithValues, false, ref metadataState) + "\n") { Space = SpaceProcessingModeValues.Preserve };
                                    else
                                        text = new Text(WordObject.GetMetadataValue(metadataItem, itemNamePartsWithValues, false, ref metadataState)) { Space = SpaceProcessingModeValues.Preserve };
                                }
                                else
                                    text = new Text(WordObject.GetMetadataValue(metadataItem, itemNamePartsWithValues, true, ref metadataState)) { Space = SpaceProcessingModeValues.Preserve };

                                p.AppendChild(new Run(text));
                            }
                            catch
                            {
                                // A metadata value that cannot be read becomes an empty run
                                // instead of failing the whole cell.
                                p.AppendChild(new Run(new Text(string.Empty)));
                            }
                        }
                        else if (string.Compare(entry, AddInEngine.NewLineTag(), StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            p = new Paragraph();
                            paragraphList.Add(p);
                        }
                        else
                        {
                            // Literal text keeps leading and trailing spaces, so separators like "
                            // - " between values stay intact.
                            Text text = new Text(entry) { Space = SpaceProcessingModeValues.Preserve };
                            p.AppendChild(new Run(text));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An unexpected error is shown to the user and the cell is emptied, so the row
                // still has one cell for every column.
                MessageBox.Show(Language.GetString("MESSAGE_EXECUTION_ERROR") + ex.Message);
                paragraphList.Clear();
            }

            if (paragraphList.Count == 0)
                paragraphList.Add(new Paragraph());

            return paragraphList;
        }
    }
}

/*
 * Connects the add-in's document-management kernel to the Word instance hosting it. Tags are
 * inserted at the selection as bookmarks, SET and REF fields and custom document properties, and
 * their values are refreshed from the active document's folder-item metadata. Job-document tables
 * are created and rebuilt here too. Values flow from a metadata item through GetMetadataValue
 * (naming-convention name part first, then the stored value, then an optional view mask) into SET
 * field codes, whose bookmarks REF fields display. A job-document table is read through the Word
 * object model for its header fields and through the OpenXML SDK from the saved file for its rows;
 * a cache builds new rows, which go back into the live table as Flat OPC XML. Nearly every
 * operation works on Globals.ThisAddIn.Application.ActiveDocument and reports failures in
 * localized message boxes instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Bratenix.ChaosKernel.Api;
using Bratenix.NamingConvention.Api;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using WD = Microsoft.Office.Interop.Word;

// ReSharper disable once CheckNamespace
namespace ChaosDesktopWordAddin
{
    /// <summary>
    /// The class for dealing with all interactions with Word.
    /// </summary>
    public class WordObject : BaseObject
    {
        #region Fields
        /// <summary>
        /// Word instance that the finalizer quits and releases when it is non-null; the add-in's
        /// own work goes through the hosting application exposed by WordApplication and Globals.
        /// </summary>
        private WD.Application _wordApplication;
        #endregion

        /// <summary>
        /// The Word application that hosts the add-in.
        /// </summary>
        public static WD.Application WordApplication => Globals.ThisAddIn.Application;

        /// <summary>
        /// The date in the user's short date format.
        /// </summary>
        public static string GetLocalDateString(DateTime date) => date.ToShortDateString();

        #region Constants
        // The generic prefix used for all periphery labels, headers etc
        public const string RootjobLabel = "rootjob:";
        /// <summary>
        /// Prefix that InsertColumnHeader puts before a tag to name the custom document property
        /// holding the column description, e.g. tag "Status" gives the property "jobname:Status".
        /// </summary>
        public const string JobnameLabel = "jobname:";
        /// <summary>
        /// Marker that TestRowDocument looks for in the first paragraph of a row's first cell; the
        /// text around it, up to a '|', is taken as the document path of that row.
        /// </summary>
        public const string DocpathLabel = "docpath:";
        public const string HistoryLabel = "historyHeader:";
        public const string HistoryRowLabel = "historyRow:";
        public const string Crlf = "\r\n";
        // Label prefix for managing hyperlink lists
        public const string DlPrefix = "ChaosMDList_";
        public const string CDJobDocumentTableSuffix = "_CDJDT";
        /// <summary>
        /// Name of the custom document property whose value ApplyColumnHeaderStyle compares with
        /// the style ids of the saved file to format the header row of a rebuilt table.
        /// </summary>
        public const string CDTableColumnheaderStyle = "CD_Table_ColumnHeaderStyle";
        public const string CDTableJobHeaderStyle = "CD_Table_JobHeaderStyle";
        public const string CDTableJobDocumentRowStyle = "CD_Table_JobDocumentRowStyle";
        public const string CDTableJobDocumentExpiredRowStyle = "CD_Table_JobDocumentExpiredRowStyle";
        public const string CDTableHistoryRowStyle = "CD_Table_HistoryRowStyle";
        public const string CDProjectName = "CD_Project_Name";
        public const string CDProjectPath = "CD_Project_Path";
        public const string CDProjectWiseDB = "CD_ProjectWise_DB";
        #endregion

        #region Constructors / destructors

        /// <summary>
        /// Default constructor.
        /// Starts no Word application of its own; the object works on the one hosting the add-in
        /// (WordApplication).
        /// </summary>
        public WordObject()
        {
        }

        // Finalizer destructor of this object
        ~WordObject()
        {
            // A separate Word instance, if one is held, is closed with a prompt to save changes.
            // This runs on the finalizer thread at a time chosen by the garbage collector.
            Object safp = WD.WdSaveOptions.wdPromptToSaveChanges;
            // Missing.Value fills the optional OriginalFormat and RouteDocument arguments of Quit,
            // which the COM signature takes by reference and so needs as variables.
            Object nullobject = System.Reflection.Missing.Value;

            try
            {
                // Nothing to quit or release when no separate instance is held.
                if (_wordApplication == null)
                    return;
                // With wdPromptToSaveChanges the user is asked about unsaved changes before that
                // instance closes.
                _wordApplication.Quit(ref safp, ref nullobject, ref nullobject);
                // FinalReleaseComObject drops all references held by the runtime-callable wrapper
                // at once; the IsComObject check avoids the ArgumentException it raises for
                // objects that are not COM wrappers.
                if (System.Runtime.InteropServices.Marshal.IsComObject(_wordApplication))
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_wordApplication);

                // Cleared so that a second run of this code finds nothing to release.
                _wordApplication = null;
            }
            catch (Exception ex)
            {
                // The error is shown rather than rethrown, because an exception that escapes a
                // finalizer ends the process.
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Release_COM"
                                                                ) + ex.Message);
            }
        }
        #endregion

        #region Private methods

        private static void ChaosSelectLineBeforeFromSelection(WD.Selection selection)
        {
        }


        /// <summary>
        /// Adds a custom document property for the supplied tag, if it does not exist already.
        /// </summary>
        /// <param name="localTag">The database's local tag name which goes into the document.</param>
        /// <param name="kernelFileTitle">The database's relative "file title"</param>
        /// <param name="mdTagv">The database's metadata tag for the metadata into the document.</param>
        /// <returns>The complete tag label</returns>
        private static string MakeMdTagLabel(string localTag, string kernelFileTitle, string mdTagv)
        {
            // The property name is the prefix followed directly by the title with no separator,
            // e.g. prefix "jobname:" and title "Status" give "jobname:Status".
            string sTagLabel = localTag + kernelFileTitle; // the complete tag label for the document
            // Set by the scan below; the loop does not stop at a match, it only records that one
            // was seen.
            bool bDocPropExists = false;
            try
            {
                // The cast gives typed DocumentProperty items; names are compared exactly, so a
                // property whose name differs only in case counts as absent here.
                foreach (Microsoft.Office.Core.DocumentProperty docProperty in (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties)
                    if (docProperty.Name == sTagLabel)
                        bDocPropExists = true;
                // An existing property keeps its old value: mdTagv is written only when the name
                // is new, so changing a description later does not reach the document through this
                // method.
                if (!bDocPropExists)
                    Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties.Add(
                            Name: sTagLabel,
                            LinkToContent: false,
                            Type: Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString,
                            Value: mdTagv);
            }
            catch (Exception ex)
            {
                // Failure is reported, but the label is still returned below, so the caller goes
                // on to insert a field for it.
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Add_Bookmark")
                                                                                             + ex.Message);
            }

            // The label is what AddMetadataTag needs to build the DOCPROPERTY field code.
            return sTagLabel;
        }


        /// <summary>
        /// Inserts a document property field for the supplied label in the given range.
        /// </summary>
        /// <param name="tagRange">The Range in which to add the field</param>
        /// <param name="mdTagLabel">The database's metadata tag for the metadata into the document.</param>
        /// <param name="hideTag">Indicates whether the content of the field should be hidden from view.</param>
        private static void AddMetadataTag(ref WD.Range tagRange, string mdTagLabel, bool hideTag)
        {
            // An empty label leaves no property name to point at, so no field is inserted.
            if (string.IsNullOrEmpty(mdTagLabel))
                return;

            try
            {
                // The selection is collapsed to its end; the field itself is added at tagRange,
                // which is a separate Range object from the one the selection now covers.
                WD.Selection objSelection = Globals.ThisAddIn.Application.Selection;
                Object objDirection = WD.WdCollapseDirection.wdCollapseEnd;
                objSelection.Collapse(ref objDirection);
                WD.Fields docFields = Globals.ThisAddIn.Application.ActiveDocument.Fields;
                Object objFieldType = WD.WdFieldType.wdFieldDocProperty;
                // The field code text is the label with FIELDINDICATOR on both sides, the form the
                // table readers later cut the tag out of with GetDocprerortTageFieldText.
                Object objText = AddInEngine.FIELDINDICATOR + mdTagLabel + AddInEngine.FIELDINDICATOR;
                // Type.Missing leaves PreserveFormatting at Word's default.
                Object objPreserveFormatting = Type.Missing;
                // With a non-collapsed tagRange, Fields.Add puts the field in place of the range's
                // content.
                WD.Field fld = docFields.Add(tagRange, ref objFieldType, ref objText, ref objPreserveFormatting);
                // A hidden result only appears when the view shows hidden text; callers such as
                // InsertColumnHeader pass false to keep the header visible.
                if (hideTag)
                    fld.Result.Font.Hidden = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Add_DocProp")
                                                                                           + ex.Message);
            }
        }

        /// <summary>
        /// Provides the Chaos project for the currently active document.
        /// </summary>
        /// <returns>Returns the project associated with the active Word document. 
        /// If the project cannot be found, then null is returned.</returns>
        public static Bratenix.ChaosProjectKernal.Project GetChaosProject()
        {
            // Stays null unless the document carries a non-empty string value in the custom
            // property looked up below.
            Bratenix.ChaosProjectKernal.Project retProject = null;

            // Looked up case-insensitively; an absent property or a non-string value both come
            // back as empty, so either case yields null.
            string sDbName = GetCustomDocumentPropertyValue("ChaosProject");
            if (!string.IsNullOrEmpty(sDbName))
                retProject = new Bratenix.ChaosProjectKernal.Project(sDbName);

            return retProject;
        }


        /// <summary>
        /// gets a custom doc property content
        /// </summary>
        /// <param name="customProperty">The existing document property</param>
        /// <returns>Content of the property. Returns void string if the custom document property does not exist</returns>
        public static string GetCustomDocumentPropertyValue(string customProperty)
        {
            // The collection is late-bound, so each item's Name and Value are resolved at run
            // time, hence the explicit string cast on Name.
            var customProperties = Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties;
            foreach (var prop in customProperties)
            {
                // Names are compared ignoring case with invariant culture rules, and the first
                // match wins, e.g. asking for "projectname" finds a property named "ProjectName".
                if (((string)prop.Name).Equals(customProperty, StringComparison.InvariantCultureIgnoreCase))
                    return prop.Value as string;
            }
            // An empty string means no property had that name; callers cannot tell this apart from
            // an existing property whose text is empty.
            return string.Empty;
        }

        /// <summary>
        /// Finds whether a custom doc property exists
        /// </summary>
        /// <param name="customProperty">The existing document property</param>
        /// <returns>Boolean specifying whether the custom document property exists</returns>
        public static bool FindCustomDocumentProperty(string customProperty)
        {

            // Same case-insensitive, first-match scan as GetCustomDocumentPropertyValue, but only
            // existence is reported, so a property with a non-string value still counts as found.
            var customProperties = Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties;
            foreach (var prop in customProperties)
            {
                if (((string)prop.Name).Equals(customProperty, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Inserts the supplied label at the current document selection point.
        /// </summary>
        /// <param name="tag">The value column header which goes into the document.</param>
        /// <param name="desc">The description the tag, for custom document propery</param>
        public override void InsertColumnHeader(string tag, string desc)
        {
            try
            {
                // The range starts as the selection's extent; it is a separate object, so later
                // changes to the selection do not move it.
                WD.Range objTagRange = Globals.ThisAddIn.Application.Selection.Range;

                // Writing Text replaces whatever was selected with the tag, and the range then
                // spans exactly the inserted tag text.
                objTagRange.Text = tag;

                // Creates (or reuses) the custom property JobnameLabel + tag holding desc and
                // returns its name.
                string sCustomProperty = MakeMdTagLabel(JobnameLabel, tag, desc);

                // The DOCPROPERTY field goes at the range holding the tag text and is left
                // visible, because it serves as the column header that FindDocumentTable and
                // GetTableDocPropeties later read.
                AddMetadataTag(ref objTagRange, sCustomProperty, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Insert_ColumnHeader")
                                                                                             + ex.Message);
            }
        }

        /// <summary>
        /// Inserts a bookmark at the current document selection point
        /// </summary>
        /// <param name="tag">The bookmark name (tag)</param>
        private static void AddBookmark(string tag)
        {
            try
            {
                // An empty name is skipped, since Word rejects a bookmark without a name; the
                // bookmark marks the current selection range.
                if (!string.IsNullOrEmpty(tag))
                    Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Add(tag, Globals.ThisAddIn.Application.Selection.Range);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Add_Bookmark")
                                                                                           + ex.Message);
            }
        }

        /// <summary>
        /// Inserts a mail merge field at the current document selection point
        /// </summary>
        /// <param name="tag">The tag name</param>
        /// <param name="value">The tag value</param>
        private static void AddMailMergeField(string tag,  string value)
        {
            try
            {
                // Both name and value must be non-empty. AddSet places a SET field at the
                // selection which, when fields update, assigns value to the bookmark named tag,
                // which REF fields then show.
                if (!string.IsNullOrEmpty(tag) && !string.IsNullOrEmpty(value))
                    Globals.ThisAddIn.Application.ActiveDocument.MailMerge.Fields.AddSet(Globals.ThisAddIn.Application.Selection.Range, tag, value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Add_MailMergeField")
                                                                                           + ex.Message);
            }
        }

        /// <summary>
        /// Inserts a ref field at the current document selection point
        /// </summary>
        /// <param name="tag">The tag name</param>
        /// <param name="value">The tag value</param>
        /// <returns>Inserted field</returns>
        private static WD.Field InsertRefField(string tag, string value)
        {
            WD.Field field;

            try
            {
                // Assigned inside the try so that the early return and the catch both leave null,
                // the value callers get when nothing was inserted.
                field = null;
                // No bookmark name, no REF field.
                if (string.IsNullOrEmpty(tag))
                    return field;

                // The selection is collapsed to its end first, so the field added at
                // Selection.Range below is placed after any selected text instead of replacing it.
                WD.Selection objSelection = Globals.ThisAddIn.Application.Selection;
                Object objDirection = WD.WdCollapseDirection.wdCollapseEnd;
                objSelection.Collapse(ref objDirection);
                WD.Fields docFields = Globals.ThisAddIn.Application.ActiveDocument.Fields;
                Object objFieldType = WD.WdFieldType.wdFieldRef;
                // The REF code is just the bookmark name, so the field shows whatever the matching
                // SET field last assigned to that bookmark.
                Object objText = tag;
                Object objPreserveFormatting = Type.Missing;
                field = docFields.Add(Globals.ThisAddIn.Application.Selection.Range, ref objFieldType, ref objText, ref objPreserveFormatting);

                // At least two characters are needed so that the first and last character are
                // different positions in the string.
                if (field != null && !string.IsNullOrEmpty(value) && (value.Length >= 2))
                {
                    // The first and last single characters are compared with FIELDINDICATOR; the
                    // result is hidden only when both ends match, while a value matching at one
                    // end only stays visible.
                    string test1 = value.Substring(0, 1);
                    string test2 = value.Substring(value.Length - 1, 1);

                    if (test1 == AddInEngine.FIELDINDICATOR && test2 == AddInEngine.FIELDINDICATOR)
                    {
                        field.Result.Font.Hidden = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Add_Reference")
                                                                                           + ex.Message);
                // After an error the caller gets null even if Word had already created the field.
                field = null;
            }

            return field;
        }


        /// <summary>
        /// Inserts the supplied label at the current document selection point.
        /// </summary>
        /// <param name="tag">The database's local tag name which goes into the document.</param>
        /// <param name="value">The database's remote reference which populates the tag.</param>
        /// <param name="desc">The description of the tag.</param>
        public override void Insert(string tag, string value, string desc)
        {
            try
            {
                // A null value stops here, but an empty one still gets a REF field; only the
                // bookmark and SET field below require a non-empty value.
                if (string.IsNullOrEmpty(tag) || value == null)
                    return;

                // The bookmark is inserted if it doesn't exist already
                if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(tag))
                {
                    // Bookmark and SET field are created only the first time a tag is inserted;
                    // later inserts of the same tag add only another REF field showing the same
                    // bookmark value.
                    AddBookmark(tag);
                    // The SET field is inserted at the same selection as the bookmark, before the
                    // REF field that follows.
                    AddMailMergeField(tag, value);
                }

                // Add the local tag text to the location in the document
                InsertRefField(tag, value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Add_Tag")
                                                                                           + ex.Message);
            }
        }

        /// <summary>
        /// Updates the whole Word document while a progress dialog is shown
        /// </summary>
        public override void Update()
        {
            try
            {
                // Indeterminate mode, since the field update gives no progress count.
                ProgressDialog dialog = new ProgressDialog();
                dialog.SetIndeterminate(true);
                // The update runs on a worker thread while the modal dialog keeps the UI
                // responsive; Invoke runs HideDialog on the dialog's own thread, as WinForms
                // requires for control access.
                System.Threading.Thread thread = new System.Threading.Thread(() => { UpdateDocumentFields(); dialog.Invoke(new MethodInvoker(dialog.HideDialog)); });
                // Starting the worker from Shown guarantees the dialog's window handle exists by
                // the time the worker calls Invoke, which throws on a control without a handle.
                dialog.Shown += (s, e) => thread.Start();

                // Show dialog
                dialog.ShowDialog();
            }
            catch (Exception err)
            {
                // Only errors from creating or showing the dialog arrive here; an exception on the
                // worker thread is not caught by this block.
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_UpdateFull") + err.Message);
            }
        }

        /// <summary>
        /// Trigger the Word Document Update method
        /// </summary>
        public override void UpdateDocumentFields()
        {
            // Update the main document
            foreach (WD.Range storyRange in Globals.ThisAddIn.Application.ActiveDocument.StoryRanges)
            {
                // StoryRanges gives the first range of each story type; further linked ranges of
                // the same type are reached through NextStoryRange, which this loop does not
                // follow, so headers and footers get their own pass below.
                storyRange.Fields.Update();
            }

            // Every section's header and footer collections are walked, so fields in headers and
            // footers of later sections are updated too.
            foreach (WD.Section section in Globals.ThisAddIn.Application.ActiveDocument.Sections)
            {
                // Headers holds the primary, first-page and even-page header of the section.
                foreach (WD.HeaderFooter header in section.Headers)
                    header.Range.Fields.Update();

                foreach (WD.HeaderFooter footer in section.Footers)
                    footer.Range.Fields.Update();
            }
        }

        /// <summary>
        /// Returns the field text of the row
        /// </summary>
        /// <param name="startLength">The beginning of the text we want to find</param>
        /// <param name="rowtext">The full raw text of the whole row</param>
        /// <returns>The field text</returns>
        private static string GetFieldText(int startLength, string rowtext)
        {
            // Empty is returned whenever the markers are not found or the extraction fails.
            string text = string.Empty;
            try
            {
                // Start is the first REFLABEL anywhere in rowtext, so the returned text keeps that
                // prefix.
                int iStart = rowtext.IndexOf(AddInEngine.REFLABEL, StringComparison.Ordinal);
                // End is the first FIELDINDICATOR at or after startLength; callers pass 6 for REF
                // and SET field codes.
                int iEnd = rowtext.IndexOf(AddInEngine.FIELDINDICATOR, startLength, StringComparison.Ordinal);

                // Index 0 counts as not found for both markers, so a code that begins with
                // REFLABEL gives empty. If the end lies before the start, Substring receives a
                // negative length, throws, and the catch reports it and returns empty.
                if (iStart > 0 && iEnd > 0 && rowtext != string.Empty)
                    text = rowtext.Substring(iStart, iEnd - iStart);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_GetFieldText") + ex.Message);
            }
            return text;
        }

        /// <summary>
        /// Hides the result of a REF field when it is enclosed in field indicators, otherwise shows it.
        /// </summary>
        /// <param name="field">Field element to check / manipulate</param>
        private static void HideIfNeeded(WD.Field field)
        {
            try
            {
                // Only REF fields are touched; every other field keeps its current hidden state.
                if (field.Type != WD.WdFieldType.wdFieldRef)
                    return;
                // Code holds the field instruction, Result the text the field currently shows.
                string fieldCode = field.Code.Text;
                string fieldResult = field.Result.Text;

                // The null-conditional makes the comparison false for a null result, so only an
                // empty result returns here; null is caught by the check below.
                if (fieldResult?.Length < 1)
                    return;

                // Hidden when the code contains REFLABEL past index 0 and the result both starts
                // and ends with FIELDINDICATOR. Every other REF field is explicitly unhidden, so
                // repeated runs settle on the same state.
                if (fieldResult != null && ((fieldCode.IndexOf(AddInEngine.REFLABEL, StringComparison.Ordinal) > 0) &&
                                            (fieldResult.Substring(0, 1) == AddInEngine.FIELDINDICATOR)  &&
                                            (fieldResult.Substring(fieldResult.Length - 1, 1) == AddInEngine.FIELDINDICATOR)))
                        field.Result.Font.Hidden = 1;
                else
                    field.Result.Font.Hidden = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_HideIfNeeded") + ex.Message);
            }
        }


        /// <summary>
        /// Hides or shows the labels in the whole document as needed.
        /// </summary>
        /// <remarks>Iterates through all the document fields in the header, footer, text boxes and main body of the document.</remarks>
        private static void ReHideLabels()
        {
            try
            {
                // The user's hidden-text setting is kept so it can be put back after the scan.
                bool bHiddenText = Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText;

                // Hidden text is switched on while the fields are examined and toggled.
                Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText = true;

                // First look in the main document
                foreach (WD.Field field in Globals.ThisAddIn.Application.ActiveDocument.Fields)
                    HideIfNeeded(field);

                // Each section has three headers and three footers (primary, even pages, first
                // page), and each is scanned separately.
                foreach (WD.Section section in Globals.ThisAddIn.Application.ActiveDocument.Sections)
                {
                    // Next try the headers
                    foreach (WD.Field field in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                        HideIfNeeded(field);
                    // Even-page and first-page headers are separate stories and are not reached
                    // through the primary header.
                    foreach (WD.Field field in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Fields)
                        HideIfNeeded(field);
                    foreach (WD.Field field in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields)
                        HideIfNeeded(field);

                    // Finally look in footers
                    foreach (WD.Field field in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                        HideIfNeeded(field);
                    // Footers are handled in the same order as headers: primary, even pages, first
                    // page.
                    foreach (WD.Field field in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Fields)
                        HideIfNeeded(field);
                    foreach (WD.Field field in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields)
                        HideIfNeeded(field);

                    // header section 1
                    foreach (WD.Shape shp in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Shapes)
                    {
                        // Only text boxes are searched; fields in other shape types are left as
                        // they are.
                        if (shp.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field field in shp.TextFrame.TextRange.Fields)
                                HideIfNeeded(field);
                        }
                    }

                    // header section 2
                    foreach (WD.Shape shp in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Shapes)
                    {
                        // Text boxes anchored in the even-page header.
                        if (shp.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field field in shp.TextFrame.TextRange.Fields)
                                HideIfNeeded(field);
                        }
                    }

                    // header section 3
                    foreach (WD.Shape shp in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Shapes)
                    {
                        // Text boxes anchored in the first-page header.
                        if (shp.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field field in shp.TextFrame.TextRange.Fields)
                                HideIfNeeded(field);
                        }
                    }

                    // footer section 1
                    foreach (WD.Shape shp in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Shapes)
                    {
                        // Text boxes anchored in the primary footer.
                        if (shp.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field field in shp.TextFrame.TextRange.Fields)
                                HideIfNeeded(field);
                        }
                    }

                    // footer section 2
                    foreach (WD.Shape shp in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Shapes)
                    {
                        // Text boxes anchored in the even-page footer.
                        if (shp.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field field in shp.TextFrame.TextRange.Fields)
                                HideIfNeeded(field);
                        }
                    }

                    // footer section 3
                    foreach (WD.Shape shp in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Shapes)
                    {
                        // Text boxes anchored in the first-page footer.
                        if (shp.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field field in shp.TextFrame.TextRange.Fields)
                                HideIfNeeded(field);
                        }
                    }
                }

                //local shapes
                foreach (WD.Shape shp in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
                {
                    // Text boxes in the main document body; their fields are not part of
                    // ActiveDocument.Fields, so they need this loop.
                    if (shp.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                    {
                        foreach (WD.Field field in shp.TextFrame.TextRange.Fields)
                            HideIfNeeded(field);
                    }
                }


                // footer first page
                foreach (WD.Field footerField in Globals.ThisAddIn.Application.ActiveDocument.Sections.First.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                    HideIfNeeded(footerField);

                // footer remaining pages
                foreach (WD.Field footerField in Globals.ThisAddIn.Application.ActiveDocument.Sections.First.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                    HideIfNeeded(footerField);

                // reset ShowHiddenText to the user's value
                Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText = bHiddenText;
            }
            catch (Exception ex)
            {
                // A failure anywhere ends the whole pass; fields not yet reached keep their
                // previous hidden state.
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_ReHide") + ex.Message);
            }
        }

        /// <summary>
        /// Updates the labels found in the text boxes of the headers and footers, then updates all text box fields.
        /// </summary>
        private static void UpdateShapeLabels()
        {
            // Label text of the REF field being examined.
            string text;
            //List of bookmarks which are field names in text boxes
            List<string> metaDataLabels = new List<string>();
            try
            {
                // The active document's folder item from the engine supplies the metadata for
                // every label and is also passed to UpdateShapeFields.
                IFolderItem docref = AddInEngine.GetInstance().GetRefreshedFolderItem();
                string value;

                foreach (WD.Section sect in Globals.ThisAddIn.Application.ActiveDocument.Sections)
                {
                    // First pass: label names are collected from REF fields inside text boxes of
                    // every header and footer variant of every section.
                    foreach (WD.Shape shape in sect.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Shapes)
                    {
                        // Only text boxes carry the labels this method handles.
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field docField in shape.TextFrame.TextRange.Fields)
                            {
                                if (docField.Type == WD.WdFieldType.wdFieldRef)
                                {
                                    // Cuts the REFLABEL-prefixed name out of the field code,
                                    // searching for the closing FIELDINDICATOR from index 6
                                    // onward.
                                    text = GetFieldText(6, docField.Code.Text);
                                    // Labels that already have a bookmark are skipped, as are
                                    // duplicates, so each missing label is created exactly once.
                                    if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                                        metaDataLabels.Add(text);
                                }
                            }
                        }
                    }

                    // Same collection for the primary header's text boxes.
                    foreach (WD.Shape shape in sect.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Shapes)
                    {
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field docField in shape.TextFrame.TextRange.Fields)
                            {
                                if (docField.Type == WD.WdFieldType.wdFieldRef)
                                {
                                    text = GetFieldText(6, docField.Code.Text);
                                    if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                                        metaDataLabels.Add(text);
                                }
                            }
                        }
                    }

                    // Same collection for the even-page header's text boxes.
                    foreach (WD.Shape shape in sect.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Shapes)
                    {
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field docField in shape.TextFrame.TextRange.Fields)
                            {
                                if (docField.Type == WD.WdFieldType.wdFieldRef)
                                {
                                    text = GetFieldText(6, docField.Code.Text);
                                    if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                                        metaDataLabels.Add(text);
                                }
                            }
                        }
                    }

                    // Same collection for the first-page footer's text boxes.
                    foreach (WD.Shape shape in sect.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Shapes)
                    {
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field docField in shape.TextFrame.TextRange.Fields)
                            {
                                if (docField.Type == WD.WdFieldType.wdFieldRef)
                                {
                                    text = GetFieldText(6, docField.Code.Text);
                                    if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                                        metaDataLabels.Add(text);
                                }
                            }
                        }
                    }

                    // Same collection for the primary footer's text boxes.
                    foreach (WD.Shape shape in sect.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Shapes)
                    {
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field docField in shape.TextFrame.TextRange.Fields)
                            {
                                if (docField.Type == WD.WdFieldType.wdFieldRef)
                                {
                                    text = GetFieldText(6, docField.Code.Text);
                                    if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                                        metaDataLabels.Add(text);
                                }
                            }
                        }
                    }

                    // Same collection for the even-page footer's text boxes.
                    foreach (WD.Shape shape in sect.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Shapes)
                    {
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            foreach (WD.Field docField in shape.TextFrame.TextRange.Fields)
                            {
                                if (docField.Type == WD.WdFieldType.wdFieldRef)
                                {
                                    text = GetFieldText(6, docField.Code.Text);
                                    if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                                        metaDataLabels.Add(text);
                                }
                            }
                        }
                    }
                }

                //Now that we know which labels to look for we update them one by one
                {
                    IMetadataItem mdi;
                    // Name parts are computed once for the document and reused for every label;
                    // null when the project does not use version 2 of the naming convention.
                    INcNamePartsWithValues nk2NamepartsWithValues = GetNamePartsWithValuesNk2(docref);
                    foreach (string sLabel in metaDataLabels)
                    {
                        // The label without REFLABEL, passed through DecodeWordName, is the
                        // metadata name looked up in docref.
                        string sName = AddInEngine.DecodeWordName(sLabel.Replace(AddInEngine.REFLABEL, string.Empty));
                        try
                        {
                            // If the lookup or the value retrieval throws, the empty catch below
                            // skips this label and the remaining labels still get processed.
                            mdi = docref.Metadata[sName];
                            value = GetMetadataValue(mdi, nk2NamepartsWithValues, true);

                            if (string.IsNullOrEmpty(value))
                            {
                                // An empty value is replaced with the engine's placeholder built
                                // from the meta type's description, so the SET field always
                                // receives some text.
                                value = AddInEngine.EmptyValue(mdi.MetaType.Description);
                            }
                            // Bookmark and SET field are placed at the current selection, giving
                            // the REF fields in the text boxes something to show.
                            AddBookmark(sLabel);
                            AddMailMergeField(sLabel, value);
                        }
                        catch
                        {
                        }
                    }

                    // update shape fields
                    foreach (WD.Shape shape in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
                    {
                        // Text boxes in the body get their SET field codes rewritten with current
                        // values.
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            // Rewrites every SET field code inside the shape; a failed lookup
                            // there is reported per field.
                            UpdateShapeFields(shape, docref);
                        }
                    }

                    // Then the text boxes of all six header and footer variants of every section
                    // get the same treatment.
                    foreach (WD.Section section in Globals.ThisAddIn.Application.ActiveDocument.Sections)
                    {
                        // header first page
                        foreach (WD.Shape shape in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                UpdateShapeFields(shape, docref);
                            }
                        }

                        // header default page
                        foreach (WD.Shape shape in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                UpdateShapeFields(shape, docref);
                            }
                        }

                        // header even page
                        foreach (WD.Shape shape in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                UpdateShapeFields(shape, docref);
                            }
                        }

                        // footer first page
                        foreach (WD.Shape shape in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                UpdateShapeFields(shape, docref);
                            }
                        }

                        // footer default page
                        foreach (WD.Shape shape in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                UpdateShapeFields(shape, docref);
                            }
                        }

                        // footer even page
                        foreach (WD.Shape shape in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                UpdateShapeFields(shape, docref);
                            }
                        }
                    }

                    //Now that all has been updated we run our own version of fields.Update()
                    foreach (WD.Section section in Globals.ThisAddIn.Application.ActiveDocument.Sections)
                    {
                        //And update each and every shape we are interested in
                        foreach (WD.Shape shape in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                foreach (WD.Field fld in shape.TextFrame.TextRange.Fields)
                                {
                                    // Each field is updated individually and then the whole
                                    // collection is updated once more, so SET results are in place
                                    // for REF fields in the same text box.
                                    fld.Update();
                                }
                                // Second update of the same fields.
                                shape.TextFrame.TextRange.Fields.Update();
                            }
                        }
                        foreach (WD.Shape shape in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                foreach (WD.Field fld in shape.TextFrame.TextRange.Fields)
                                {
                                    // Same double update for primary-header text boxes.
                                    fld.Update();
                                }
                                shape.TextFrame.TextRange.Fields.Update();
                            }
                        }
                        foreach (WD.Shape shape in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                foreach (WD.Field fld in shape.TextFrame.TextRange.Fields)
                                {
                                    // Same double update for even-page-header text boxes.
                                    fld.Update();
                                }
                                shape.TextFrame.TextRange.Fields.Update();
                            }
                        }
                        foreach (WD.Shape shape in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                foreach (WD.Field fld in shape.TextFrame.TextRange.Fields)
                                {
                                    // Same double update for first-page-footer text boxes.
                                    fld.Update();
                                }
                                shape.TextFrame.TextRange.Fields.Update();
                            }
                        }
                        foreach (WD.Shape shape in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                foreach (WD.Field fld in shape.TextFrame.TextRange.Fields)
                                {
                                    // Same double update for primary-footer text boxes.
                                    fld.Update();
                                }
                                shape.TextFrame.TextRange.Fields.Update();
                            }
                        }
                        foreach (WD.Shape shape in section.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Shapes)
                        {
                            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                            {
                                foreach (WD.Field fld in shape.TextFrame.TextRange.Fields)
                                {
                                    // Same double update for even-page-footer text boxes.
                                    fld.Update();
                                }
                                shape.TextFrame.TextRange.Fields.Update();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the per-label try stops the remaining passes.
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_UpdateShapeLabels")
                                                                                           + ex.Message);
            }
        }

        /// <summary>
        /// Updates all labels in the main document, the headers and the first footer, then updates all fields.
        /// </summary>
        private static void UpdateAllLabels()
        {
            // Label text or field-code fragment currently being processed.
            string text;
            IMetadataItem mdi;
            //List of bookmarks which are field names in our tables
            List<string> metaDataLabels = new List<string>();
            try
            {
                string sName;
                // One folder item and one set of name parts serve every label and SET field in
                // this method.
                IFolderItem docref = AddInEngine.GetInstance().GetRefreshedFolderItem();

                INcNamePartsWithValues nk2NamepartsWithValues = GetNamePartsWithValuesNk2(docref);
                string value;

                //First we get all fields into a list
                foreach (WD.Field docField in Globals.ThisAddIn.Application.ActiveDocument.Fields)
                {
                    // Only REF fields contribute label names.
                    if (docField.Type == WD.WdFieldType.wdFieldRef)
                    {
                        text = GetFieldText(6, docField.Code.Text);
                        // A label that already has a bookmark needs no new one; the list also
                        // skips duplicates.
                        if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                        {
                            metaDataLabels.Add(text);
                        }
                    }
                }

                // Primary, even-page and first-page headers of each section are scanned for REF
                // labels.
                foreach (WD.Section sect in Globals.ThisAddIn.Application.ActiveDocument.Sections)
                {
                    foreach (WD.Field docField in sect.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                    {
                        if (docField.Type == WD.WdFieldType.wdFieldRef)
                        {
                            text = GetFieldText(6, docField.Code.Text);
                            if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                            {
                                metaDataLabels.Add(text);
                            }
                        }
                    }

                    foreach (WD.Field docField in sect.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Fields)
                    {
                        if (docField.Type == WD.WdFieldType.wdFieldRef)
                        {
                            text = GetFieldText(6, docField.Code.Text);
                            if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                            {
                                metaDataLabels.Add(text);
                            }
                        }
                    }

                    foreach (WD.Field docField in sect.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields)
                    {
                        if (docField.Type == WD.WdFieldType.wdFieldRef)
                        {
                            text = GetFieldText(6, docField.Code.Text);
                            if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                            {
                                metaDataLabels.Add(text);
                            }
                        }
                    }
                }

                // For footers, only the primary footer of the first section is scanned.
                foreach (WD.Field docField in Globals.ThisAddIn.Application.ActiveDocument.Sections.First.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                {
                    if (docField.Type == WD.WdFieldType.wdFieldRef)
                    {
                        text = GetFieldText(6, docField.Code.Text);
                        if (!Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(text) && !metaDataLabels.Contains(text))
                        {
                            metaDataLabels.Add(text);
                        }
                    }
                }


                //Now that we know which labels to look for we update them one by one
                foreach (string sLabel in metaDataLabels)
                {
                    // The metadata name is the label without REFLABEL, decoded by the engine.
                    sName = AddInEngine.DecodeWordName(sLabel.Replace(AddInEngine.REFLABEL, string.Empty));
                    try
                    {
                        // The indexer lookup and value retrieval may throw for a name the item
                        // does not know.
                        mdi = docref.Metadata[sName];
                        value = GetMetadataValue(mdi, nk2NamepartsWithValues, true);

                        // An empty value gets the engine's placeholder built from the meta type's
                        // description.
                        if (string.IsNullOrEmpty(value))
                        {
                            value = AddInEngine.EmptyValue(mdi.MetaType.Description);
                        }
                        // A new bookmark plus SET field at the selection gives every collected REF
                        // label a source of value.
                        AddBookmark(sLabel);
                        AddMailMergeField(sLabel, value);
                    }
                    catch
                    {
                        // A label whose metadata cannot be read is skipped; the others still get
                        // bookmarks.
                        continue;
                    }
                }

                // Update the set fields of the mail merge
                foreach (WD.MailMergeField mergeField in Globals.ThisAddIn.Application.ActiveDocument.MailMerge.Fields)
                {
                    // Only SET merge fields are rewritten; GetFieldText returns the code from the
                    // first REFLABEL on, so text keeps that prefix, and the prefix is stripped
                    // only for the metadata lookup.
                    if (mergeField.Type == WD.WdFieldType.wdFieldSet)
                    {
                        text = GetFieldText(6, mergeField.Code.Text);
                        sName = AddInEngine.DecodeWordName(text.Replace(AddInEngine.REFLABEL, string.Empty));
                        try
                        {
                            mdi = docref.Metadata[sName];
                            value = GetMetadataValue(mdi, nk2NamepartsWithValues, true);
                            if (string.IsNullOrEmpty(value))
                            {
                                value = AddInEngine.EmptyValue(mdi.MetaType.Description);
                            }
                            // The whole field code is replaced by REFLABEL + text + FIELDEND +
                            // value + FIELDINDICATOR, so the next field update assigns the new
                            // value to the bookmark.
                            mergeField.Code.Text = AddInEngine.REFLABEL + text + AddInEngine.FIELDEND + value + AddInEngine.FIELDINDICATOR;
                        }
                        catch
                        {
                        }
                    }
                }

                // Update the set fields of the first footer
                foreach (WD.Field docField in Globals.ThisAddIn.Application.ActiveDocument.Sections.First.Footers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                {
                    // SET fields in the first section's primary footer are rewritten the same way.
                    if (docField.Type == WD.WdFieldType.wdFieldSet)
                    {
                        text = GetFieldText(6, docField.Code.Text);
                        sName = AddInEngine.DecodeWordName(text.Replace(AddInEngine.REFLABEL, string.Empty));
                        try
                        {
                            mdi = docref.Metadata[sName];
                            value = GetMetadataValue(mdi, nk2NamepartsWithValues, true);
                            if (string.IsNullOrEmpty(value))
                            {
                                value = AddInEngine.EmptyValue(mdi.MetaType.Description);
                            }
                            // Same code layout as for the mail-merge fields above.
                            docField.Code.Text = AddInEngine.REFLABEL + text + AddInEngine.FIELDEND + value + AddInEngine.FIELDINDICATOR;
                        }
                        catch
                        {
                        }
                    }
                }

                // Update the set fields of the headers
                foreach (WD.Section section in Globals.ThisAddIn.Application.ActiveDocument.Sections)
                {
                    // SET fields in the primary header of every section.
                    foreach (WD.Field docField in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                    {
                        if (docField.Type == WD.WdFieldType.wdFieldSet)
                        {
                            text = GetFieldText(6, docField.Code.Text);
                            sName = AddInEngine.DecodeWordName(text.Replace(AddInEngine.REFLABEL, string.Empty));
                            try
                            {
                                mdi = docref.Metadata[sName];
                                value = GetMetadataValue(mdi, nk2NamepartsWithValues, true);
                                if (string.IsNullOrEmpty(value))
                                {
                                    value = AddInEngine.EmptyValue(mdi.MetaType.Description);
                                }
                                // Same code layout as for the mail-merge fields above.
                                docField.Code.Text = AddInEngine.REFLABEL + text + AddInEngine.FIELDEND + value + AddInEngine.FIELDINDICATOR;
                            }
                            catch
                            {
                            }
                        }
                    }

                    // SET fields in the first-page header.
                    foreach (WD.Field docField in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields)
                    {
                        if (docField.Type == WD.WdFieldType.wdFieldSet)
                        {
                            text = GetFieldText(6, docField.Code.Text);
                            sName = AddInEngine.DecodeWordName(text.Replace(AddInEngine.REFLABEL, string.Empty));
                            try
                            {
                                mdi = docref.Metadata[sName];
                                value = GetMetadataValue(mdi, nk2NamepartsWithValues, true);
                                if (string.IsNullOrEmpty(value))
                                {
                                    value = AddInEngine.EmptyValue(mdi.MetaType.Description);
                                }
                                docField.Code.Text = AddInEngine.REFLABEL + text + AddInEngine.FIELDEND + value + AddInEngine.FIELDINDICATOR;
                            }
                            catch
                            {
                            }
                        }
                    }

                    // SET fields in the even-page header.
                    foreach (WD.Field docField in section.Headers[WD.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Fields)
                    {
                        if (docField.Type == WD.WdFieldType.wdFieldSet)
                        {
                            text = GetFieldText(6, docField.Code.Text);
                            sName = AddInEngine.DecodeWordName(text.Replace(AddInEngine.REFLABEL, string.Empty));
                            try
                            {
                                mdi = docref.Metadata[sName];
                                value = GetMetadataValue(mdi, nk2NamepartsWithValues, true);
                                if (string.IsNullOrEmpty(value))
                                {
                                    value = AddInEngine.EmptyValue(mdi.MetaType.Description);
                                }
                                docField.Code.Text = AddInEngine.REFLABEL + text + AddInEngine.FIELDEND + value + AddInEngine.FIELDINDICATOR;
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                //Now we update the fields in the Story Ranges, twice
                foreach (WD.Range storyrange in Globals.ThisAddIn.Application.ActiveDocument.StoryRanges)
                {
                    ((WD.Range)storyrange).Fields.Update();
                }
                // A second pass lets a REF field that comes before its SET field in a story pick
                // up the value the first pass assigned.
                foreach (WD.Range storyrange in Globals.ThisAddIn.Application.ActiveDocument.StoryRanges)
                {
                    ((WD.Range)storyrange).Fields.Update();
                }

                // Headers and footers of every section are updated at the end, since StoryRanges
                // reaches only the first story of each type.
                foreach (WD.Section section in Globals.ThisAddIn.Application.ActiveDocument.Sections)
                {
                    foreach (WD.HeaderFooter footer in section.Footers)
                        footer.Range.Fields.Update();

                    foreach (WD.HeaderFooter header in section.Headers)
                        header.Range.Fields.Update();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_GenericUpdate")
                                                                                           + ex.Message);
            }
        }

        /// <summary>
        /// Updates the fields in a shape in a Word document.
        /// </summary>
        /// <param name="shape">The shape which includes the fields to update</param>
        /// <param name="docref">The document reference in which the fields are located</param>
        private static void UpdateShapeFields(WD.Shape shape, IFolderItem docref)
        {
            try
            {
                string text;
                // Name parts are recomputed from docref each time this method is called for a
                // shape.
                INcNamePartsWithValues nk2NamepartsWithValues = GetNamePartsWithValuesNk2(docref);
                // Fields inside the text box are not part of the document's main Fields
                // collection, so they are reached through the shape's TextFrame.
                foreach (WD.Field docField in shape.TextFrame.TextRange.Fields)
                {
                    // Only SET fields carry values; REF fields show them after the update.
                    if (docField.Type == WD.WdFieldType.wdFieldSet)
                    {
                        // Label text starting at the first REFLABEL in the field code.
                        text = GetFieldText(6, docField.Code.Text);
                        // The metadata name is the label without REFLABEL, decoded by the engine.
                        string sName = AddInEngine.DecodeWordName(text.Replace(AddInEngine.REFLABEL, string.Empty));

                        try
                        {
                            IMetadataItem mdi = docref.Metadata[sName];
                            string result = WordObject.GetMetadataValue(mdi, nk2NamepartsWithValues, true);

                            if (string.IsNullOrEmpty(result))
                            {
                                // An empty value gets the engine's placeholder built from the meta
                                // type's description.
                                result = AddInEngine.EmptyValue(mdi.MetaType.Description);
                            }

                            // The whole code is replaced by REFLABEL + label + FIELDEND + value +
                            // FIELDINDICATOR; the shape's fields are updated afterwards by the
                            // caller.
                            docField.Code.Text = AddInEngine.REFLABEL + text + AddInEngine.FIELDEND + result + AddInEngine.FIELDINDICATOR;
                        }
                        catch
                        {
                            // Unlike the label passes, a failed lookup here is reported to the
                            // user with the metadata name, and the next field is still processed.
                            MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Meta_Data_Field_Not_Available") + sName +
                                                                                  Globals.ThisAddIn.LangResHelper.GetString("Update_Field_Manually"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Unable_Upd_ShapeMD") + ex.Message);
            }
        }

        /// <summary>
        /// Gets the list of custom properties of the given document file
        /// </summary>
        /// <param name="fileName">The document file</param>
        public static List<string> GetCustomProperties(string fileName)
        {
            // The file on disk is read through the OpenXML SDK, not the open Word document, so
            // only properties already saved appear.
            List<string> customPropertyList = new List<string>();


            // Open a WordprocessingDocument based on a filepath
            using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (WordprocessingDocument wordDoc = WordprocessingDocument.Open(stream, false))
            {
                // Get the CustomFilePropertiesPart of the WordprocessingDocument
                var customFileProperties = wordDoc.CustomFilePropertiesPart;
                // A file without a custom properties part yields an empty list.
                if (customFileProperties != null)
                {
                    var customProperties = customFileProperties.Properties;

                    if (customProperties != null)
                    {
                        foreach (CustomDocumentProperty item in customProperties)
                        {
                            // Properties without a name attribute are left out.
                            if (item.Name != null)
                            {
                                customPropertyList.Add(item.Name);
                            }
                        }
                    }
                }
            }
            // Names appear in the order they are stored in the file.
            return customPropertyList;
        }

        /// <summary>
        /// Finds the first table in the document whose first row holds one of our document property fields
        /// </summary>
        /// <param name="wordDocument">The document to search</param>
        /// <returns>The table or null</returns>
        private static WD.Table FindDocumentTable(WD.Document wordDocument)
        {
            try
            {
                //If there are no tables, there is nothing to do...
                if (wordDocument.Tables.Count <= 0)
                {
                    return null;
                }

                //Look at each table until we find what we are looking for...
                foreach (var currentTable in wordDocument.Tables.Cast<WD.Table>())
                {
                    // Rows[1] is the first row, since Word collections are 1-based; only the first
                    // row is checked for header fields.
                    if (currentTable.Rows[1].Cells.Count > 0)
                    {
                        foreach (WD.Cell cell in currentTable.Rows[1].Cells)
                        {
                            var cellRange = cell.Range;

                            // Cells without fields cannot hold a header tag.
                            if (cellRange.Fields.Count > 0)
                            {
                                foreach (var field in cellRange.Fields.Cast<WD.Field>())
                                {
                                    // Only DOCPROPERTY fields can carry the column tags
                                    // InsertColumnHeader puts in header cells.
                                    if (field.Type.Equals(WD.WdFieldType.wdFieldDocProperty))
                                    {
                                        //Retrieve the tag name of the field...
                                        string text = GetDocprerortTageFieldText(15, field.Code.Text);
                                        // The first DOCPROPERTY tag starting with REFLABEL marks
                                        // the table; tables are scanned in document order, so the
                                        // earliest matching one wins.
                                        if (text.StartsWith(AddInEngine.REFLABEL))
                                        {
                                            return currentTable;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //Nothing was found...
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Create_JD_List")
                                                                                           + ex.Message);
                // Errors are reported and turned into "not found".
                return null;
            }
        }

        /// <summary>
        /// Returns the first table in the document which has cells in its first row
        /// </summary>
        /// <param name="wordDocument">The document to search</param>
        /// <returns>The table or null</returns>
        private static WD.Table FindAndRemoveDocumentTable(WD.Document wordDocument)
        {
            // Returns null for a document with no tables or when the lookup fails.
            try
            {
                //If there are no tables, there is nothing to do...
                if (wordDocument.Tables.Count <= 0)
                {
                    return null;
                }

                //Get the table which is what we are looking for...
                var table = wordDocument.Tables.Cast<WD.Table>().FirstOrDefault(t => t.Rows[1].Cells.Count > 0);
                // The first table, in document order, whose first row has at least one cell.
                if (table == null)
                    return null;

                //return the table...
                return table;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Create_JD_List")
                                                                                           + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Saves the temporary copy of the document and returns the file path
        /// </summary>
        private static string SaveTempCopyDocument(string filePath)
        {

            // Defaults to the source file's own folder.
            string localfilepath = Path.GetDirectoryName(filePath);
            // SpecialFolderOption.Create makes the Documents folder itself exist if it is missing.
            string templateDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            // The copy goes to a CDWordTemp folder under the user's Documents folder.
            templateDir += @"\CDWordTemp";
            try
            {
                // CreateDirectory does nothing when the folder already exists; if it throws, the
                // source folder stays the target.
                Directory.CreateDirectory(templateDir);
                localfilepath = templateDir;
            }
            catch { }


            // An empty folder means filePath had no directory part at all.
            if (localfilepath == string.Empty)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Please_Save_First"));
                return string.Empty;
            }
            // The target folder must exist before a copy can be placed there.
            if (!Directory.Exists(localfilepath))
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Folder_Not_Exists"));
                return string.Empty;
            }

            // The copy keeps the original file name with TEMPLATEPOSTFIX appended after the
            // extension.
            string destFileName = Path.Combine(localfilepath, Path.GetFileName(filePath));
            destFileName += AddInEngine.TEMPLATEPOSTFIX;

            // Any older copy is deleted first, because File.Copy without the overwrite flag throws
            // when the target exists.
            if (File.Exists(filePath))
            {
                if (File.Exists(destFileName))
                {
                    File.Delete(destFileName);
                }
                File.Copy(filePath, destFileName);
            }

            // No copy exists when the source file itself was missing, so the caller gets empty.
            if (!File.Exists(destFileName))
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Please_Save_First"));
                return string.Empty;
            }
            return destFileName;
        }

        /// <summary>
        /// Find the table from by parsing the openxml structure of the document
        /// </summary>
        /// <param name="filePath"></param>
        private static DocumentFormat.OpenXml.Wordprocessing.Table FindDocTableOpenXML(string filePath)
        {

            try
            {
                string localFileName = filePath;

                // Uri.IsFile is false for web addresses, such as a document opened from a server
                // URL; only then is a local temporary copy read instead of filePath.
                var myDocuments = new Uri(Globals.ThisAddIn.Application.ActiveDocument.FullName);
                if (!myDocuments.IsFile)
                    localFileName = SaveTempCopyDocument(filePath);

                // ReadWrite sharing lets the file be opened while Word still holds it open.
                using (Stream stream = new FileStream(localFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (WordprocessingDocument wordDocument = WordprocessingDocument.Open(stream, false))
                {
                    // Only top-level body tables are checked; the first whose XML contains
                    // REFLABEL anywhere is returned.
                    foreach (DocumentFormat.OpenXml.Wordprocessing.Table table in wordDocument.MainDocumentPart.Document.Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Table>())
                        if (table.InnerXml.Contains(AddInEngine.REFLABEL))
                            return table;
                }

                //Nothing was found...
                return null;
            }
            catch (Exception ex)
            {
                // Errors are reported and turned into "not found".
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Create_JD_List")
                                                                                           + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Find the table by parsing the openxml structure of the document
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="tableId">The table caption</param>
        private static DocumentFormat.OpenXml.Wordprocessing.Table FindDocTableOpenXML(string filePath, string tableId)
        {

            // Read-only SDK access to the saved file; ReadWrite sharing allows this while Word has
            // it open.
            using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (WordprocessingDocument wordDocument = WordprocessingDocument.Open(stream, false))
            {
                //Let's look at the descendants of our main document body
                foreach (TableProperties tableProperties in wordDocument.MainDocumentPart.Document.Body.Descendants<TableProperties>().Where(t => t.TableCaption?.Val?.Value == tableId))
                {
                    // TableProperties is a direct child of its table, so Parent is that table; the
                    // first caption match returns, and Descendants also finds nested tables.
                    DocumentFormat.OpenXml.OpenXmlElement table = tableProperties.Parent;
                    return (DocumentFormat.OpenXml.Wordprocessing.Table)table;
                }
            }

            // No table carries the caption.
            return null;
        }

        /// <summary>
        /// Finds a document table's placeholder field name
        /// </summary>
        /// <param name="wordTable">The active document we are evaluating</param>
        /// <param name="columnIndex">The cell column index</param>
        /// <returns>The tag name</returns>
        private string GetTableColumnName(in WD.Document wordTable, in int columnIndex)
        {
            // Stays empty when the column has no tag starting with REFLABEL.
            string retVal = string.Empty;
            WD.Application wdApp = Globals.ThisAddIn.Application;
            // Screen updating is off while hidden text is toggled and is switched back on in
            // finally.
            wdApp.ScreenUpdating = false;

            try
            {
                // When no table matches, wdTable is null; GetTableDocPropeties then returns an
                // empty list and ElementAt below throws ArgumentOutOfRangeException to the caller.
                WD.Table wdTable = FindDocumentTable(wordTable);
                // Hidden text is shown only for the duration of the header read.
                wdApp.ActiveDocument.ActiveWindow.View.ShowHiddenText = true;
                var docprpts = GetTableDocPropeties(wdTable);
                wdApp.ActiveDocument.ActiveWindow.View.ShowHiddenText = false;


                // columnIndex is zero-based here, e.g. 0 is the first column, while Word's Cell
                // indices start at 1.
                List<string> searchList = docprpts.ElementAt(columnIndex);
                foreach (string item in searchList)
                {
                    // The first entry starting with REFLABEL gives the column's tag with every
                    // REFLABEL occurrence removed.
                    if (item.StartsWith(AddInEngine.REFLABEL))
                        return item.Replace(AddInEngine.REFLABEL, string.Empty);
                }
            }
            finally
            {
                wdApp.ScreenUpdating = true;
            }

            return retVal;
        }


        /// <summary>
        /// Creates hyperlinks to the job documents in the document
        /// </summary>
        /// <param name="includeSubJobs">Indicates whether to include subjobs or not</param>
        public override void UpdateJobDocumentsHyperLinks(bool includeSubJobs)
        {
            IJob job;
            IDocument doc = null;
            WD.Document currentDocument = Globals.ThisAddIn.Application.ActiveDocument;
            // Local file path of the active document, used both to find its folder item and to
            // name the job.
            string filePath = AddInEngine.GetFileLocalFullName(currentDocument.FullName);

            // The first column's tag selects which metadata value names each link placeholder;
            // empty when the column has none.
            string jobLabel = GetTableColumnName(currentDocument, 0);

            WD.Range docRange;
            WD.Find finder;
            object replaceType;

            // Only files with the engine's Word extension are handled; the extension comparison
            // ignores case.
            if (string.Compare(Path.GetExtension(filePath), AddInEngine.WORDDOCEXT, StringComparison.OrdinalIgnoreCase) != 0)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Not_Use_ChaosWord"));
                return;
            }

            // The folder item gives access to the project root and its jobs.
            IFolderItem docref = AddInEngine.GetInstance().DocMan.FolderItemFromPath(filePath);
            // The job name is the file name without extension, e.g. a path ending in J100.docx
            // gives J100.
            string sJobName = Path.GetFileNameWithoutExtension(filePath);

            // Get job
            job = docref.ProjectRoot.Jobs.Find(sJobName);
            // A direct lookup comes first; the Find overload with true is the fallback when it
            // returns null.
            if (job == null)
            {
                IJobs jobs = docref.ProjectRoot.Jobs;
                if (jobs != null)
                    job = (IJob)jobs.Find(sJobName, true);
            }

            List<IJob> jobList = new List<IJob>();

            // Add job to list
            if (job != null)
            {
                // The job is refreshed before its documents are read.
                job.Refresh();
                // With sub jobs, GetSubJobs adds the job itself first and then its descendants
                // depth-first.
                if (!includeSubJobs)
                {
                    jobList.Add(job);
                }
                else
                {
                    GetSubJobs(job, ref jobList);
                }
            }
            else
            {
                // Without a job no links are made and the placeholders are not cleared.
                return;
            }

            // Styles in use supply the row style set on the finder after a link is made.
            UsedStyles myUsedStyles = CachedDocuments.GetUsedStyles();

            //Loop all jobs and create a list of job documents
            foreach (IJob jbj in jobList)
            {
                //Docs can be null when new jobs is created and no level 2 is created
                if (jbj.Documents != null)
                {
                    foreach (IJobDocument jobDocument in jbj.Documents)
                    {
                        try
                        {

                            // Folder full name and title are joined with no separator added, so
                            // the folder name must already end with one.
                            var fulname = jobDocument.Folder.FullName + jobDocument.Title;

                            // Expired documents and files missing on disk are skipped before any
                            // Word search is made.
                            if (HasExpired(in fulname))
                                continue;

                            if (!File.Exists(fulname))
                                continue;

                            // Documents without a destination document get no link.
                            doc = jobDocument.DestDocument;
                            if (doc != null)
                            {

                                // The link address is the destination's full path; its name
                                // without extension is the text shown.
                                var desFullName = doc.FullName;
                                var destName = Path.GetFileNameWithoutExtension(doc.Name);

                                // Each search starts from a fresh Content range, because a
                                // successful Find shrinks the range to the match, which then
                                // becomes the link anchor.
                                docRange = currentDocument.Content;

                                var refreshRef = AddInEngine.GetInstance().GetRefreshedFolderItem(fulname);

                                // Name parts of the job document, used when its metadata value is
                                // read.
                                INcNamePartsWithValues nk2NamepartsWithValues = GetNamePartsWithValuesNk2(refreshRef);
                                //Get Only if label is not empty
                                string tempValue = WordObject.GetMetadataValue(!string.IsNullOrEmpty(jobLabel) ? refreshRef.Metadata[jobLabel] : null, nk2NamepartsWithValues, false);

                                // The placeholder is the metadata value when one exists, otherwise
                                // the destination's file name without extension.
                                string linkName = !string.IsNullOrEmpty(tempValue) ? tempValue : Path.GetFileNameWithoutExtension(doc.Name);

                                // Find placeholder in doc
                                finder = docRange.Find;
                                // The search text is the link name followed by CDDocREFLABEL.
                                finder.Text = linkName + AddInEngine.CDDocREFLABEL;
                                // All arguments are Missing, so Execute searches for the Text set
                                // above with the finder's current settings.
                                if (finder.Execute(
                                        FindText: System.Type.Missing,
                                        MatchCase: System.Type.Missing,
                                        MatchWholeWord: System.Type.Missing,
                                        MatchWildcards: System.Type.Missing,
                                        MatchSoundsLike: System.Type.Missing,
                                        MatchAllWordForms: System.Type.Missing,
                                        Forward: System.Type.Missing,
                                        Wrap: System.Type.Missing,
                                        Format: System.Type.Missing,
                                        ReplaceWith: System.Type.Missing,
                                        Replace: System.Type.Missing))
                                {

                                    // The matched placeholder is replaced by a hyperlink that
                                    // shows destName and points at the destination file.
                                    currentDocument.Hyperlinks.Add(
                                        Anchor: docRange,
                                        Address: desFullName,
                                        SubAddress: System.Type.Missing,
                                        ScreenTip: System.Type.Missing,
                                        TextToDisplay: destName,
                                        Target: System.Type.Missing);

                                    // The row style comes from the cached styles; set_Style is the
                                    // by-reference setter for Find.Style.
                                    replaceType = myUsedStyles.JobDocumentRowStyle;
                                    finder.set_Style(ref replaceType);
                                }
                            }
                        }
                        catch { }
                    }

                }
            }


            //Then clear non existing ones
            WD.Table wTable = FindDocumentTable(currentDocument);
            // After linking, every remaining CDDocREFLABEL in the table is deleted, so names that
            // got no link stay as plain text without the marker.
            if (wTable != null)
            {

                finder = wTable.Range.Find;
                // Format filters are cleared so the replace matches the text regardless of
                // formatting.
                finder.ClearFormatting();
                finder.Replacement.ClearFormatting();
                finder.Text = AddInEngine.CDDocREFLABEL;
                // Empty replacement text removes each occurrence.
                finder.Replacement.Text = string.Empty;
                // wdReplaceAll replaces every occurrence within the table range in one call.
                replaceType = WD.WdReplace.wdReplaceAll;
                finder.Execute(
                    FindText: System.Type.Missing,
                    MatchCase: System.Type.Missing,
                    MatchWholeWord: System.Type.Missing,
                    MatchWildcards: System.Type.Missing,
                    MatchSoundsLike: System.Type.Missing,
                    MatchAllWordForms: System.Type.Missing,
                    Forward: System.Type.Missing,
                    Wrap: System.Type.Missing,
                    Format: System.Type.Missing,
                    ReplaceWith: System.Type.Missing,
                    Replace: replaceType);
            }
        }



        /// <summary>
        /// Decides from one metadata value whether a job document counts as expired.
        /// </summary>
        public static bool HasExpired(in string folderItemPath)
        {
            // Stays empty when no meta type of the document's type is flagged Expired, and then
            // nothing can mark the document.
            string expiredTag = string.Empty;
            IFolderItem refreshedFolderItem;
            refreshedFolderItem = AddInEngine.GetInstance().GetRefreshedFolderItem(folderItemPath);
            // Items that are not documents have no document type and keep the empty tag.
            IDocument document = refreshedFolderItem as IDocument;
            if (document != null)
            {
                IDocTypeMetaTypes metaTypes = document.DocumentType.MetaTypes;
                // The first meta type flagged Expired supplies the tag; later ones are ignored.
                for (int i = 0; i < metaTypes.Count; i++)
                {
                    if (metaTypes[i].Expired)
                    {
                        expiredTag = metaTypes[i].Tag;
                        break;
                    }
                }
            }
            // Any lookup failure leaves this empty, which counts as not expired.
            string value = "";
            try
            {
                // Read without naming-convention name parts and without masking.
                if (!string.IsNullOrEmpty(expiredTag))
                    value = WordObject.GetMetadataValue(refreshedFolderItem.Metadata[expiredTag], null, false);

                if (string.IsNullOrEmpty(value))
                    value = "";
            }
            catch (System.Exception)
            {
            }
            // Only the exact uppercase text "FALSE" counts as expired, e.g. "False" or "TRUE" both
            // give false.
            if (value == "FALSE")
                return true;

            return false;

        }



        /// <summary>
        /// Updates the job documents table of the active document
        /// </summary>
        /// <param name="includeHistory">Indicates a True/False for creating historic links</param>
        /// <param name="includeSubJobs">Indicates whether to include subjobs or not</param>
        /// <param name="includeEmptyParentDS">Indicates whether to include empty parentjobs or not</param>
        /// <param name="createHyperlinks">Indicates whether to create hyperlinks </param>
        public override void UpdateJobDocumentsTable(bool includeHistory, bool includeSubJobs, bool includeEmptyParentDS, bool createHyperlinks)
        {
            //First save the document, otherwise we do not check the right project
            Globals.ThisAddIn.Application.ActiveDocument.Save();
            // Taken after the save so the lookups below see the saved document.
            WD.Document currentDocument = Globals.ThisAddIn.Application.ActiveDocument;
            // The live table is located through its header DOCPROPERTY fields.
            WD.Table wordTable = FindDocumentTable(currentDocument);
            if (wordTable == null)
            {
                // Without a live table there is nothing to rebuild.
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Please_Create_Table"));
                return;
            }

            // Local path of the saved file, read again through OpenXML below.
            string filePath = AddInEngine.GetFileLocalFullName(currentDocument.FullName);

            // Only files with the engine's Word extension are handled; the comparison ignores
            // case.
            if (string.Compare(Path.GetExtension(filePath), AddInEngine.WORDDOCEXT, StringComparison.OrdinalIgnoreCase) != 0)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Not_Use_ChaosWord"));
                return;
            }

            // Folder item of the document, giving access to the project's jobs.
            IFolderItem docref = AddInEngine.GetInstance().DocMan.FolderItemFromPath(filePath);
            // The job name is the file name without extension.
            string sJobName = Path.GetFileNameWithoutExtension(filePath);

            // Rows are read from the file just saved: the first top-level table whose XML contains
            // REFLABEL.
            var table = FindDocTableOpenXML(filePath);
            // The project's job list is refreshed before the lookup.
            docref.ProjectRoot.Jobs.Refresh();

            // A direct lookup comes first; the Find overload with true is the fallback.
            IJob job = docref.ProjectRoot.Jobs.Find(sJobName);
            if (job == null)
            {
                IJobs jobs = docref.ProjectRoot.Jobs;
                if (jobs != null)
                    job = (IJob)jobs.Find(sJobName, true);
            }
            // Jobs whose documents make up the table.
            List<IJob> jobList = new List<IJob>();

            // Add job to list
            if (job != null)
            {
                // The job is refreshed before its documents are read.
                job.Refresh();
                if (!includeSubJobs)
                {
                    jobList.Add(job);
                }
                else
                {
                    // Adds the job and all its sub jobs depth-first.
                    GetSubJobs(job, ref jobList);
                }
            }
            else
            {
                return;
            }

            // Each job's document list is refreshed so the cache sees current documents.
            foreach (IJob jbj in jobList)
            {
                //Docs can be null when new jobs is created and no level 2 is created
                jbj.Documents?.Refresh();
            }

            // Without the saved-file table there are no rows to compare against.
            if (table == null)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Please_Create_Table"));
                return;
            }
            List<string> jobDocumentList = new List<string>();
            // Without history the cache starts from an empty list of existing rows.
            if (includeHistory)
            {
                // The first-cell text of each row after the header row.
                jobDocumentList = GetAllTableDocProperties(table);
            }

            // Cache storing documents used in the current (existing) tables
            CachedDocuments cache = new CachedDocuments(jobList, jobDocumentList);
            if (includeHistory)
            {
                try
                {
                    // Update history label data with these values. This is done first to reuse parts of the historic table rows for the new table.
                    string rowLevel2 = string.Empty;
                    // Carries the most recent job row's name down to the document rows that follow
                    // it.
                    string rowHistory = string.Empty;

                    // Rows are visited in table order, so job rows set the context for the
                    // document rows beneath them.
                    foreach (TableRow row in table.Elements<TableRow>())
                    {
                        // Test for job rows
                        if (TestRowJob(row, ref rowHistory))
                        {
                            // Each job row's name is recorded once.
                            if (!cache.FindHistoricalJob(rowHistory))
                            {
                                cache.AddHistoricalJob(rowHistory);
                            }
                        }

                        // Until a job row is seen, the first listed job is assumed; the row that
                        // triggers this assignment is not tested as a document row.
                        if (rowHistory == string.Empty)
                        {
                            rowHistory = jobList.First().Name;
                        }
                        // Test for document rows
                        else if (TestRowDocument(row, ref rowLevel2) && !cache.FindHistoricalDocument(rowHistory, rowLevel2))
                        {
                            // The document path is recorded under the job row it follows, once per
                            // pair.
                            cache.AddHistoricalDocument(rowHistory, rowLevel2);
                        }
                    }

                    // Add historical data for current jobs and documents as well.
                    foreach (IJob thisjob in jobList)
                    {
                        // A current job is added only when no row names it, it has documents, and
                        // more than one job is listed.
                        if (!TestJobInTable(thisjob, table) && thisjob.Documents.Count > 0 && jobList.Count > 1)
                        {
                            cache.AddCurrentJob(thisjob);
                        }

                        // Every current document not yet in the table is queued as a new row.
                        foreach (IJobDocument jbD in thisjob.Documents)
                        {
                            // Refreshing the metadata forces its retrieval when it's available in the database.
                            try
                            {
                                jbD.DestDocument.Metadata.Refresh();
                            }
                            catch { }

                            try
                            {
                                // TestDocInTable also returns true for documents missing on disk,
                                // so those are never added.
                                if (!TestDocInTable(thisjob, jbD, table))
                                {
                                    cache.AddCurrentDocument(thisjob, jbD);
                                }
                            }
                            catch (Exception)
                            {
                                // the document is not available to the file share or the job failed to load
                                continue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A table rebuilt from a partly filled cache would lose history rows, so it is
                    // left as it is.
                    MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Update_JD_Table")
                                                                                               + ex.Message);
                    // The table is left untouched after a failure here.
                    return;
                }
            }

            // Rows are rebuilt in the live table from the cache; without history the cache holds
            // only the job list.
            UpdateJobDocumentsTableByNamedMatching(wordTable, cache, includeEmptyParentDS, createHyperlinks);
        }

        /// <summary>
        /// Updates the job documents table with the given id
        /// </summary>
        /// <param name="tableId">The id of the table to update (the table caption)</param>
        /// <param name="updateHistory">Indicates a True/False for creating historic links</param>
        /// <param name="includeSubJobs">Indicates whether to include subjobs or not</param>
        /// <param name="includeEmptyParentDS">Indicates whether to include empty parentjobs or not</param>
        /// <param name="createHyperlinks">Indicates whether to create hyperlinks </param>
        public override void UpdateJobDocumentsTable(string tableId, bool updateHistory, bool includeSubJobs, bool includeEmptyParentDS, bool createHyperlinks)
        {

            // Screen updating stays off for the whole update and is switched back on in finally,
            // including after every early return.
            WD.Application app = Globals.ThisAddIn.Application;
            app.ScreenUpdating = false;

            try
            {
                WD.Document currentDocument = app.ActiveDocument;
                // Local path of the active document, read again through OpenXML below.
                string filePath = AddInEngine.GetFileLocalFullName(currentDocument.FullName);
                // Only files with the engine's Word extension are handled; the comparison ignores
                // case.
                if (string.Compare(Path.GetExtension(filePath), AddInEngine.WORDDOCEXT, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Not_Use_ChaosWord"));
                    return;
                }

                //First save the document, otherwise we do not check the right project
                Globals.ThisAddIn.Application.ActiveDocument.Save();

                // Folder item of the document, giving access to the project's jobs.
                IFolderItem docref = AddInEngine.GetInstance().DocMan.FolderItemFromPath(filePath);
                // The job name is the part of tableId before the first
                // CHAOSJOBDOCUMENTTABLESUFFIX, e.g. "J100" followed by the suffix gives J100.
                string sJobName = tableId.Split(new string[] { AddInEngine.CHAOSJOBDOCUMENTTABLESUFFIX }, StringSplitOptions.RemoveEmptyEntries)[0];

                //Store job into list
                docref.ProjectRoot.Jobs.Refresh();

                // A direct lookup comes first; the Find overload with true is the fallback.
                IJob job = docref.ProjectRoot.Jobs.Find(sJobName);
                if (job == null)
                {
                    IJobs jobs = docref.ProjectRoot.Jobs;
                    if (jobs != null)
                        job = (IJob)jobs.Find(sJobName, true);
                }
                // Jobs whose documents make up the table.
                List<IJob> jobList = new List<IJob>();

                // Add job to list
                if (job != null)
                {
                    // The job is refreshed before its documents are read.
                    job.Refresh();
                    if (!includeSubJobs)
                    {
                        jobList.Add(job);
                    }
                    else
                    {
                        // Adds the job and all its sub jobs depth-first.
                        GetSubJobs(job, ref jobList);
                    }
                }
                else
                {
                    return;
                }

                // Each job's document list is refreshed so the cache sees current documents.
                foreach (IJob jbj in jobList)
                {
                    //Docs can be null when new jobs is created and no level 2 is created
                    jbj.Documents?.Refresh();
                }

                // The live table is matched by its Title, the value CreateJobDocumentsTable
                // assigns.
                var wordTable = currentDocument.Tables.Cast<WD.Table>().FirstOrDefault(t => t.Title == tableId);

                // The saved-file copy is matched by caption, which is where a table's Title is
                // stored in the file.
                var table = FindDocTableOpenXML(filePath, tableId);
                if (table == null)
                {
                    MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Please_Create_Table"));
                    return;
                }

                // Existing rows are collected here whether or not updateHistory is set.
                List<string> jobDocumentList = GetAllTableDocProperties(table);

                // Cache storing documents used in the current (existing) tables
                CachedDocuments cache = new CachedDocuments(jobList, jobDocumentList);
                // The live table is checked only after the cache is built; without it nothing is
                // changed.
                if (wordTable == null)
                {
                    MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Please_Create_Table"));
                    return;
                }

                if (updateHistory)
                {
                    try
                    {
                        // Update history label data with these values. This is done first to reuse parts of the historic table rows for the new table.
                        string rowLevel2 = string.Empty;
                        // Name of the most recent job row; it stays empty until the first job row
                        // is met.
                        string rowHistory = string.Empty;

                        // Rows are visited in table order, so job rows set the context for the
                        // document rows beneath them.
                        foreach (TableRow row in table.Elements<TableRow>())
                        {
                            // Test for job rows
                            if (TestRowJob(row, ref rowHistory))
                            {
                                // Each job row's name is recorded once.
                                if (!cache.FindHistoricalJob(rowHistory))
                                {
                                    cache.AddHistoricalJob(rowHistory);
                                }
                            }
                            // Test for document rows
                            else if (TestRowDocument(row, ref rowLevel2) && !cache.FindHistoricalDocument(rowHistory, rowLevel2))
                            {
                                // The document path is recorded under the job row it follows, once
                                // per pair.
                                cache.AddHistoricalDocument(rowHistory, rowLevel2);
                            }
                        }

                        // Add historical data for current jobs and documents as well.
                        foreach (IJob thisjob in jobList)
                        {
                            // Unlike the other overload, every job without a row is added, with no
                            // document-count or job-count condition.
                            if (!TestJobInTable(thisjob, table))
                            {
                                cache.AddCurrentJob(thisjob);
                            }

                            // Every current document not yet in the table is queued as a new row.
                            foreach (IJobDocument job_document in thisjob.Documents)
                            {
                                // Refreshing the metadata forces its retrieval when it's available in the database.
                                try
                                {
                                    job_document.DestDocument.Metadata.Refresh();
                                }
                                catch { }

                                try
                                {
                                    // Documents missing on disk count as present in
                                    // TestDocInTable, so they are never queued.
                                    if (!TestDocInTable(thisjob, job_document, table))
                                    {
                                        cache.AddCurrentDocument(thisjob, job_document);
                                    }
                                }
                                catch (Exception)
                                {
                                    // the document is not available to the file share or the job failed to load
                                    continue;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A table rebuilt from a partly filled cache would lose history rows, so it
                        // is left as it is.
                        MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Update_JD_Table")
                                                                                                   + ex.Message);
                        // The table is left untouched after a failure here.
                        return;
                    }
                }

                // Rows are rebuilt in the table titled tableId from the cache.
                UpdateJobDocumentsTableByNamedMatching(wordTable, cache, includeEmptyParentDS, createHyperlinks);
            }
            finally
            {
                app.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Creates a Word table of with data from CD jobdocuments
        /// </summary>
        /// <param name="selectedJob">Current job.</param>
        /// <param name="selectedMetaTypes">List of metype(s)</param>
        /// <returns>The ID of the table.</returns>
        public override string CreateJobDocumentsTable(IJob selectedJob, List<IMetaType> selectedMetaTypes)
        {
            //Make a reference parameter for our selection
            WD.Range currentSelection = Globals.ThisAddIn.Application.Selection.Range;

            // Tables collection of the active document, into which the new table goes.
            WD.Tables tables = Globals.ThisAddIn.Application.ActiveDocument.Tables;
            WD.Range range = currentSelection;
            // One header row and one column per selected meta type, e.g. three meta types give a
            // one-row, three-column table.
            int numRows = 1;
            int numColumns = selectedMetaTypes.Count;
            object defaultTableBehavior = Type.Missing;
            object autoFitBehavior = Type.Missing;
            // A non-collapsed selection is replaced by the new table; the Missing arguments keep
            // Word's default table and fit behaviour.
            WD.Table wdDocTable = tables.Add(Range: range, NumRows: numRows, NumColumns: numColumns, DefaultTableBehavior: defaultTableBehavior, AutoFitBehavior: autoFitBehavior);
            // The title is the job name plus the suffix; other methods find the table by this
            // title and split it back into the job name.
            string tableId = selectedJob.Name + AddInEngine.CDJOBDOCUMENTTABLESUFFIX;
            wdDocTable.Title = tableId;
            // Single inside and outside borders.
            wdDocTable.Borders.InsideLineStyle = WD.WdLineStyle.wdLineStyleSingle;
            wdDocTable.Borders.OutsideLineStyle = WD.WdLineStyle.wdLineStyleSingle;

            // Each header cell is selected and collapsed so the header is written at the cell's
            // start.
            foreach (WD.Cell wdCell in wdDocTable.Rows[1].Cells)
            {
                wdCell.Range.Select();
                WD.Selection objSelection = Globals.ThisAddIn.Application.Selection;
                object objDirection = Type.Missing;
                // A Missing direction collapses to the start of the cell range.
                objSelection.Collapse(ref objDirection);
                // ColumnIndex is 1-based, hence the -1 into the zero-based list.
                IMetaType mt = selectedMetaTypes[wdCell.ColumnIndex - 1];

                // Each cell receives the meta type's tag and description through the engine.
                AddInEngine.InsertColumnHeader(mt.Tag, mt.Description);
            }
            // Callers use the returned id to find this table again by its Title.
            return tableId;
        }


        /// <summary>
        /// Gets the JD table names
        /// </summary>
        /// <returns>List with table names</returns>
        public override List<string> GetJobDocumentTableNames()
        {
            // Stays empty when the document has no tables or reading them fails.
            List<string> retVal = new List<string>();
            WD.Document wordDoc = Globals.ThisAddIn.Application.ActiveDocument;

            //Get all tables
            try
            {
                if (wordDoc.Tables.Count > 0)
                {
                    // Tables are 1-based, so the loop runs from 1 up to and including Count.
                    for (int jdCount = 1; jdCount <= wordDoc.Tables.Count; jdCount++)
                    {
                        // Tables without a title are skipped.
                        if (wordDoc.Tables[jdCount].Title != null)
                        {
                            var name = wordDoc.Tables[jdCount].Title;
                            // Any title containing the suffix counts, wherever the suffix appears
                            // in it.
                            if (name.Contains(AddInEngine.CHAOSJOBDOCUMENTTABLESUFFIX))
                            {
                                retVal.Add(name);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Titles collected before the failure are still returned.
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Get_Table_Names") + ex.Message);
            }

            //Return the list..
            return retVal;
        }

        /// <summary>
        /// Gets a boolean whether we have a table or not
        /// </summary>
        /// <returns>True if there is a table</returns>
        public override bool JobDocumentTableExists()
        {

            var currentDocument = Globals.ThisAddIn.Application.ActiveDocument;

            // Uses the same header-field test as the table updates.
            var currentTable = FindDocumentTable(currentDocument);

            // True as soon as any table's first row holds a DOCPROPERTY tag starting with
            // REFLABEL.
            return currentTable != null;
        }


        /// <summary>
        /// Returns the text of the first cell of all rows following the table's header row.
        /// </summary>
        /// <param name="appTable">Table in which to look for our rows.</param>
        private static List<string> GetAllTableDocProperties(DocumentFormat.OpenXml.Wordprocessing.Table appTable)
        {
            List<string> retList = new List<string>();
            // Rows up to and including the header row (the first whose first cell contains
            // PROPLABEL) are skipped; without such a row the list stays empty.
            bool bStarted = false;

            //Look at each row in the table until we find the correct one
            foreach (TableRow tableRow in appTable.Elements<TableRow>())
            {
                //Don't do anything until we get past the header row
                if (bStarted)
                {
                    //Add the row to our list
                    retList.Add(tableRow.Elements<TableCell>().ElementAt(0).InnerText);
                }
                else if (IsTableRowHeader(tableRow))
                {
                    // Every row after this one contributes its first cell's text.
                    bStarted = true;
                }
            }

            // One entry per row after the header, in table order.
            return retList;
        }

        /// <summary>
        /// Updates the existing Word table with the rows built from the values stored in the cache
        /// </summary>
        /// <param name="wordTable">The table to update</param>
        /// <param name="cache">The cache object</param>
        /// <param name="bIncludeEmptyParentDS">Indicates whether to include empty parentjobs or not</param>
        /// <param name="bCreateHyperlinks">Create hyperlink or not</param>
        private static void UpdateJobDocumentsTableByNamedMatching(WD.Table wordTable, CachedDocuments cache, bool bIncludeEmptyParentDS, bool bCreateHyperlinks)
        {
            // Screen updating is off for the whole rebuild and switched back on in finally.
            WD.Application wdApp = Globals.ThisAddIn.Application;
            wdApp.ScreenUpdating = false;

            try
            {
                // Hidden text is shown only while the header row is read.
                wdApp.ActiveDocument.ActiveWindow.View.ShowHiddenText = true;
                // One list per column: loose characters and REFLABEL tags from the header row, in
                // order.
                List<List<string>> columnsFields = GetTableDocPropeties(wordTable);
                wdApp.ActiveDocument.ActiveWindow.View.ShowHiddenText = false;

                // New rows are built by the cache from the column layout and the two flags.
                DocumentFormat.OpenXml.Wordprocessing.Table newTable = cache.CreateUpdatedTable(columnsFields, bIncludeEmptyParentDS, bCreateHyperlinks);

                // The stream from OpcHelper is opened as a read-write package holding the live
                // table's range and edited through the SDK.
                using (System.IO.Packaging.Package package = System.IO.Packaging.Package.Open(OpcHelper.GetPackageStreamFromRange(wordTable.Range), FileMode.Open, FileAccess.ReadWrite))
                using (WordprocessingDocument tableDocument = WordprocessingDocument.Open(package))
                {
                    // The first table in that package is the one being rebuilt.
                    DocumentFormat.OpenXml.Wordprocessing.Table table = tableDocument.MainDocumentPart.Document.Descendants<DocumentFormat.OpenXml.Wordprocessing.Table>().ElementAt(0);
                    // Rebuilding happens only when the header row has text; with an empty header
                    // the table is left as it is.
                    if (table.Elements<TableRow>().ElementAt(0).Elements<TableCell>().Any(cell => cell.InnerText.Length > 0))
                    {
                        // Keep the header row only
                        for (int rowIndex = table.Elements<TableRow>().Count() - 1; rowIndex >= 1; rowIndex--)
                        {
                            // Rows are removed from the last down to index 1, so each removal
                            // leaves the rows still to be visited in place; row 0, the header,
                            // stays.
                            table.Elements<TableRow>().ElementAt(rowIndex).Remove();
                        }

                        // The header row takes the style named in the document's custom property,
                        // if one is set.
                        ApplyColumnHeaderStyle(table);

                        foreach (TableRow newRow in newTable.Elements<TableRow>())
                        {
                            // CloneNode(true) deep-copies each row, because an element that
                            // already has a parent in newTable cannot be appended to another
                            // table.
                            table.AppendChild(newRow.CloneNode(true));
                        }
                        // Saving writes the edited part back into the package before it is
                        // converted.
                        tableDocument.MainDocumentPart.Document.Save();

                        // The edited package becomes a Flat OPC XML string, a form Range.InsertXML
                        // accepts.
                        string flatOpc = OpcHelper.OpcToFlatOpc(package).ToString();
                        object transform = Type.Missing;
                        WD.Range tableRange = wordTable.Range;
                        object unit = Type.Missing;
                        // endRange is the same Range object as tableRange, so MoveEnd with the
                        // default unit and count extends tableRange itself by one character past
                        // the table's end.
                        WD.Range endRange = tableRange;
                        object count = Type.Missing;
                        endRange.MoveEnd(ref unit, ref count);
                        // The range, table included, is replaced by the rebuilt table from the
                        // XML.
                        tableRange.InsertXML(flatOpc, ref transform);
                    }
                }
            }
            catch (Exception ex)
            {
                // The live table is left as it was if anything before InsertXML fails.
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Update_JD_Table")
                                                                                           + ex.Message);
            }
            finally
            {
                wdApp.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Applies the column header style stored in the document properties to the first row of the table
        /// </summary>
        /// <param name="table">The table to format</param>
        private static void ApplyColumnHeaderStyle(DocumentFormat.OpenXml.Wordprocessing.Table table)
        {
            // The style name is read from the document's own custom properties.
            var customProperties = Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties;
            foreach (var prop in customProperties)
            {
                // An exact, case-sensitive name match, unlike the case-insensitive lookup in
                // GetCustomDocumentPropertyValue.
                if (((string)prop.Name).Equals(CDTableColumnheaderStyle))
                {
                    // Local path of the document, whose saved style definitions are read below.
                    string localFileName = AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveDocument.FullName);
                    string fileName = localFileName;
                    var documentUri = new Uri(Globals.ThisAddIn.Application.ActiveDocument.FullName);
                    // For a document opened from a web address a local temporary copy is read
                    // instead.
                    if (!documentUri.IsFile)
                        fileName = SaveTempCopyDocument(localFileName);

                    // Read-only SDK access; ReadWrite sharing allows this while Word has the file
                    // open.
                    using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (WordprocessingDocument wordDocument = WordprocessingDocument.Open(stream, false))
                    {
                        // The property value is compared with each style's StyleId, so it must
                        // hold the id, not the display name.
                        foreach (DocumentFormat.OpenXml.Wordprocessing.Style style in wordDocument.MainDocumentPart.StyleDefinitionsPart.Styles.Elements<DocumentFormat.OpenXml.Wordprocessing.Style>())
                        {
                            if (!style.StyleId.Value.Equals(prop.Value))
                                continue;

                            // Every paragraph in every header cell gets the matched style,
                            // replacing any paragraph style it had.
                            foreach (TableCell cell in table.Elements<TableRow>().ElementAt(0).Elements<TableCell>())
                            {
                                foreach (Paragraph paragraph in cell.Elements<Paragraph>())
                                {
                                    // Paragraph properties are created when absent so the style id
                                    // has somewhere to go.
                                    if (paragraph.ParagraphProperties == null)
                                        paragraph.ParagraphProperties = new ParagraphProperties();

                                    paragraph.ParagraphProperties.ParagraphStyleId = new ParagraphStyleId() { Val = style.StyleId };
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the document of the job is already present in the table
        /// </summary>
        /// <param name="job">The job of the document</param>
        /// <param name="jobDocument">The job document to look for</param>
        /// <param name="table">The table to search</param>
        private static bool TestDocInTable(IJob job, IJobDocument jobDocument, DocumentFormat.OpenXml.Wordprocessing.Table table)
        {
            // The destination document's path is what rows store after the docpath marker.
            string docPath = jobDocument.DestDocument.FullName;
            // A document whose file is missing is reported as present, which keeps it out of the
            // cache's new rows.
            if (!File.Exists(docPath))
                return true;

            // Tracks the latest job row; before the first job row, rows are attributed to this
            // job.
            string rowJob = string.Empty;
            foreach (TableRow row in table.Elements<TableRow>())
            {
                TestRowJob(row, ref rowJob);
                if (rowJob == string.Empty)
                    rowJob = job.Name;

                // Reset for each row; TestRowDocument requires a non-null argument.
                string rowDocPath = string.Empty;
                // Job names compare ordinally and case-sensitively, paths ignore case, e.g. a row
                // under job "A" with path c:\x.docx matches a document at C:\X.docx for job A but
                // not for job "a".
                if (TestRowDocument(row, ref rowDocPath) && string.CompareOrdinal(job.Name, rowJob) == 0 &&
                    string.Compare(rowDocPath, docPath, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether the job is already present in the table
        /// </summary>
        /// <param name="job">The job to look for</param>
        /// <param name="table">The table to search</param>
        private static bool TestJobInTable(IJob job, DocumentFormat.OpenXml.Wordprocessing.Table table)
        {
            // Latest job name from the rows; TestRowJob changes it only on job rows.
            string rowJob = string.Empty;
            foreach (TableRow row in table.Elements<TableRow>())
            {
                // Job names compare ignoring case here, unlike in TestDocInTable.
                if (TestRowJob(row, ref rowJob) && string.Compare(job.Name, rowJob, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether the row is a job document row and returns the document path
        /// </summary>
        /// <param name="row">The actual row in the doc table</param>
        /// <param name="docPath">The document path of the row</param>
        private static bool TestRowDocument(TableRow row, ref string docPath)
        {
            // A null argument is rejected; any other incoming value is overwritten.
            if (docPath == null)
                throw new ArgumentNullException(nameof(docPath));

            // Starts empty; runs are appended to it below.
            docPath = string.Empty;
            // Rows without cells or whose first cell has no paragraph are not document rows.
            if (!row.Elements<TableCell>().Any())
                return false;

            TableCell firstCell = row.Elements<TableCell>().ElementAt(0);
            if (!firstCell.Elements<Paragraph>().Any())
                return false;

            // Only the first paragraph of the first cell is read, run by run.
            foreach (Run run in firstCell.Elements<Paragraph>().ElementAt(0).Elements<Run>())
            {
                docPath = docPath + run.InnerText;
                // Reading stops after the run that makes the collected text end in '|'.
                if (!string.IsNullOrEmpty(docPath) && docPath.Last() == '|')
                    break;
            }

            // Without the docpath marker the row is not a document row.
            if (!docPath.Contains(DocpathLabel))
                return false;

            // Marker and every '|' are removed, e.g. runs "docpath:" and "C:\j\a.docx|" give
            // C:\j\a.docx.
            docPath = docPath.Replace(DocpathLabel, string.Empty);
            docPath = docPath.Replace("|", string.Empty);
            return true;
        }

        /// <summary>
        /// Checks whether the row is a job row and returns the job name
        /// </summary>
        /// <param name="row">The actual row in the doc table</param>
        /// <param name="jobName">The job name of the row</param>
        private static bool TestRowJob(TableRow row, ref string jobName)
        {
            // jobName is changed only when the row is a job row, so a caller's running value
            // survives other rows.
            if (!row.Elements<TableCell>().Any())
                return false;

            // The whole first-cell text is searched, not just its start.
            if (!row.Elements<TableCell>().ElementAt(0).InnerText.Contains(RootjobLabel))
                return false;

            // Every "rootjob:" is removed from the first-cell text, e.g. "rootjob:J100" gives
            // J100.
            jobName = row.Elements<TableCell>().ElementAt(0).InnerText.Replace(RootjobLabel, string.Empty);
            return true;
        }

        /// <summary>
        /// Checks if the first cell in a table row contains our header label
        /// </summary>
        /// <param name="row">The actual row in the doc table</param>
        private static bool IsTableRowHeader(TableRow row)
        {

            //Make sure we are only working with valid rows...
            if ((!(row.Elements<TableCell>().Any())))
            {
                // Rows without cells cannot be header rows.
                return false;
            }

            //Get the row content...
            if (!(row.Elements<TableCell>().ElementAt(0).InnerText.Contains(AddInEngine.PROPLABEL)))
            {
                // The first cell must contain PROPLABEL somewhere in its text.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether the project uses version 2 of the naming convention
        /// </summary>
        /// <param name="AProjectConfig">The project configuration</param>
        public static bool IsNamingConvention_ver2(IMetadataConfig AProjectConfig)
        {
            // A missing or empty version value counts as version 1.
            bool isVersion2 = false;
            if (AProjectConfig != null && AProjectConfig.ProjectVariables != null &&
                AProjectConfig.ProjectVariables[AddInEngine.NAMINGCONVENTIONVERSION] != null &&
                !string.IsNullOrEmpty(AProjectConfig.ProjectVariables[AddInEngine.NAMINGCONVENTIONVERSION].Value))
            {
                isVersion2 = true;
                // Any other non-empty value counts as version 2; only NAMINGCONVENTIONVERSION1,
                // compared ignoring case, gives false.
                if (string.Compare(AProjectConfig.ProjectVariables[AddInEngine.NAMINGCONVENTIONVERSION].Value, AddInEngine.NAMINGCONVENTIONVERSION1, StringComparison.OrdinalIgnoreCase) == 0)
                    isVersion2 = false;
            }
            return isVersion2;
        }

        /// <summary>
        /// Loads the naming conventions xml from the project variables
        /// </summary>
        /// <param name="AProjectConfig">The project configuration</param>
        public static string LoadNamingConventionsXmlString(IMetadataConfig AProjectConfig)
        {
            // Empty when the config, its variables or the variable itself is missing; a present
            // variable's value is returned as it is.
            if (AProjectConfig != null && AProjectConfig.ProjectVariables != null && AProjectConfig.ProjectVariables[AddInEngine.NAMINGCONVENTIONXML] != null)
                return AProjectConfig.ProjectVariables[AddInEngine.NAMINGCONVENTIONXML].Value;

            return string.Empty;
        }

        /// <summary>
        /// Gets the name parts of a document according to version 2 of the naming convention
        /// </summary>
        /// <param name="fi">The folder item</param>
        /// <returns>The name parts or null</returns>
        public static INcNamePartsWithValues GetNamePartsWithValuesNk2(IFolderItem fi)
        {
            // Null unless the project uses version 2, the convention XML loads and the item is a
            // document.
            if (fi != null && IsNamingConvention_ver2(fi.Config))
            {
                CNcConfig ncConfig;
                string namingConventionsXml = string.Empty;
                string documentName, documentTypeName;
                string errorMessage = string.Empty;
                // The convention XML is taken from the item's project variables.
                namingConventionsXml = LoadNamingConventionsXmlString(fi.Config);
                ncConfig = new CNcConfig();
                // errorMessage receives the loader's message but is not used further here.
                if (ncConfig.LoadFromString(namingConventionsXml, false, false, ref errorMessage) && fi.ItemType == FolderItemType.fldritemDocument && ncConfig != null)
                {
                    documentName = ((IDocument)fi).Name;
                    documentTypeName = ((IDocument)fi).DocumentType.Name;
                    // Name parts are derived from the document's name and its document type's
                    // name.
                    return ncConfig.ConfigNamingConventions.GetDocumentNameParts(documentName, documentTypeName);
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the value of a metadata item, preferring the naming convention name part
        /// </summary>
        public static string GetMetadataValue(IMetadataItem mdi, INcNamePartsWithValues nk2NamepartsWithValues, bool getMaskedValue)
        {
            // For callers that do not need to know whether a stored value was found.
            bool bHasMdValue = false;
            return GetMetadataValue(mdi, nk2NamepartsWithValues, getMaskedValue, ref bHasMdValue);
        }

        /// <summary>
        /// Gets the value of a metadata item, preferring the naming convention name part
        /// </summary>
        public static string GetMetadataValue(IMetadataItem mdi, INcNamePartsWithValues nk2NamepartsWithValues, bool getMaskedValue, ref bool bHasMdValue)
        {
            // No item, no value.
            if (mdi == null)
                return string.Empty;

            string value = string.Empty;
            // Name parts take precedence when the meta type names one: its text first, then its
            // value, both returned unmasked.
            if (nk2NamepartsWithValues != null && !string.IsNullOrEmpty(mdi.MetaType.ExtDocNamePart))
            {
                string namePartText = string.Empty;
                string namePartValue = string.Empty;
                nk2NamepartsWithValues.GetNamePartValue(mdi.MetaType.ExtDocNamePart, ref namePartValue, ref namePartText);
                if (!string.IsNullOrEmpty(namePartText))
                    return namePartText;
                if (!string.IsNullOrEmpty(namePartValue))
                    return namePartValue;
            }

            // bHasMdValue is set only when a stored value exists and is never reset, so a caller's
            // true stays true.
            if (!string.IsNullOrEmpty(mdi.Value))
            {
                bHasMdValue = true;
                // If this second read of Value throws, the result is empty even though bHasMdValue
                // is already true.
                try
                {
                    value = mdi.Value;
                }
                catch
                {
                    value = string.Empty;
                }
            }

            // Masking applies only to the stored value, e.g. value "ABC123" with mask "##-####"
            // gives "AB-C123".
            if (getMaskedValue)
            {
                if (string.IsNullOrEmpty(value))
                    return string.Empty;
                // The meta type's view mask shapes the value; an empty mask returns it unchanged.
                return GetMaskedString(value, mdi.MetaType.ViewMask);
            }
            return value;
        }

        /// <summary>
        /// Returns, per column, the list of characters and document properties in the header row of the given table.
        /// </summary>
        /// <param name="docTable">The table to evaluate</param>
        private static List<List<string>> GetTableDocPropeties(WD.Table docTable)
        {
            // Stays empty, or partly filled, when reading the table fails.
            List<List<string>> retList = new List<List<string>>();
            try
            {
                // Columns.Count and Cell(1, i) use 1-based indices, e.g. a three-column table
                // gives three lists, index 0 holding column 1.
                for (int i = 1; i <= docTable.Columns.Count; i++)
                {
                    WD.Range range = docTable.Cell(1, i).Range;

                    //Exclude last \r\a chars
                    WD.Range rangeEnd = range;
                    Object objUnit = WD.WdUnits.wdCharacter;
                    object objCount = -1;
                    // rangeEnd and range refer to one Range object, so the trim applies to the
                    // range scanned below.
                    rangeEnd.MoveEnd(ref objUnit, ref objCount);

                    // Loose characters and REFLABEL tags of this header cell, in order.
                    retList.Add(GetRangeDocProperties(range));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Get_Table_Prop") + ex.Message);
            }
            return retList;
        }

        /// <summary>
        /// Returns the characters between the fields and the document properties within the given range
        /// </summary>
        /// <param name="selectionRange">The range for which to find displayed fields</param>
        private static List<string> GetRangeDocProperties(WD.Range selectionRange)
        {
            int lastEnd;
            List<string> elementList = new List<string>();
            StringBuilder rangeText = new StringBuilder();

            // The range text is assembled character by character through Characters.
            foreach (WD.Range character in selectionRange.Characters)
            {
                rangeText.Append(character.Text);
            }

            string fullText = rangeText.ToString();
            // Index of the last character of the previous field result; text strictly between
            // fields lies from lastEnd + 1 to fieldStart - 1.
            lastEnd = 0;
            foreach (WD.Field field in selectionRange.Fields)
            {
                string fieldResult = field.Result.Text;
                // Each result is located by its first occurrence in the text, so two fields with
                // the same result text both map to the first position.
                int fieldStart = rangeText.ToString().IndexOf(fieldResult, StringComparison.Ordinal);
                // E.g. text "aXYbZ" with results "XY" then "Z": the first field starts at 1 and 1
                // - 0 is not above 1, so the leading "a" is skipped and lastEnd becomes 2.
                if (fieldStart - lastEnd > 1)
                {
                    // Continuing the example, "Z" starts at 4 and 4 - 2 = 2, so Substring(3, 1)
                    // adds "b" as its own element; text after the last field is not collected.
                    string textBetween = fullText.Substring(lastEnd + 1, fieldStart - lastEnd - 1);
                    elementList.AddRange(textBetween.Select(c => c.ToString()));
                }
                // Last index covered by this field's result, e.g. 1 + 2 - 1 = 2 for "XY" at index
                // 1.
                lastEnd = fieldStart + fieldResult.Length - 1;

                // Only DOCPROPERTY fields whose tag starts with REFLABEL add an entry; other
                // fields only advance lastEnd.
                if (field.Type == WD.WdFieldType.wdFieldDocProperty)
                {
                    var text = GetDocprerortTageFieldText(15, field.Code.Text);
                    if (text.StartsWith(AddInEngine.REFLABEL))
                        elementList.Add(text);
                }
            }

            return elementList;
        }

        /// <summary>
        /// Gets the actual text of a document property, given all the field rawtext and the start index of the field ID tag name.
        /// </summary>
        /// <param name="startLength">Where in the docpropery text the field(s) actually starts.</param>
        /// <param name="rowText">The document text containiong the field(s).</param>
        private static string GetDocprerortTageFieldText(int startLength, string rowText)
        {
            string retText = string.Empty;
            try
            {
                // Start is the first REFLABEL anywhere in rowText, so the returned text keeps that
                // prefix.
                int startIndex = rowText.IndexOf(AddInEngine.REFLABEL, StringComparison.Ordinal);
                // End is the first FIELDINDICATOR at or after startLength; callers pass 15 for
                // DOCPROPERTY codes.
                int endIndex = rowText.IndexOf(AddInEngine.FIELDINDICATOR, startLength, StringComparison.Ordinal);

                // Index 0 counts as not found for both markers; an end before the start makes
                // Substring throw, which the catch reports and turns into empty.
                if (startIndex > 0 && endIndex > 0 && !string.IsNullOrEmpty(rowText))
                    retText = rowText.Substring(startIndex, endIndex - startIndex);
                return retText;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globals.ThisAddIn.LangResHelper.GetString("Access_Denied") + Globals.ThisAddIn.LangResHelper.GetString("Err_Get_Field_Text") + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Adds the job and all its sub jobs to the list
        /// </summary>
        /// <param name="job">The job to add</param>
        /// <param name="jobList">The list of jobs</param>
        private static void GetSubJobs(IJob job, ref List<IJob> jobList)
        {
            // The job is added before its sub jobs, recursing depth-first, e.g. J with children A
            // (whose child is A1) and B gives J, A, A1, B.
            jobList.Add(job);
            IJob currentJob = job;
            if (currentJob == null)
                return;

            IJobs subJobs = currentJob.SubJobs;
            // Sub jobs are refreshed at every level before they are walked.
            subJobs.Refresh();
            foreach (IJob subJob in subJobs)
            {
                GetSubJobs(subJob, ref jobList);
            }
        }

        #endregion

        /// <summary>
        /// Removes the relative path from the file title
        /// </summary>
        /// <param name="kernelFileTitle">The file title</param>
        public static string RemoveRelativePath(string kernelFileTitle)
        {
            // Everything after the last backslash, e.g. "dir\sub\file.docx" gives "file.docx"; a
            // title without a backslash is returned as it is.
            if (kernelFileTitle.Contains("\\"))
                return kernelFileTitle.Substring(kernelFileTitle.LastIndexOf("\\", StringComparison.Ordinal) + 1);

            return kernelFileTitle;
        }

        /// <summary>
        /// Applies the mask to the source, where each '#' takes the next character of the source
        /// </summary>
        /// <param name="source">The value to mask</param>
        /// <param name="mask">The mask</param>
        public static string GetMaskedString(string source, string mask)
        {
            StringBuilder masked = new StringBuilder();
            // Without a mask the source is returned unchanged.
            if (string.IsNullOrEmpty(mask))
                return source;

            // Position of the next source character to copy.
            int sourceIndex = 0;
            foreach (char maskChar in mask)
            {
                // Output ends at the first mask character reached after the source runs out, so
                // trailing literals are dropped, e.g. "AB12" with "##-##-##" gives "AB-12".
                if (sourceIndex > source.Length - 1)
                    break;

                // Each '#' takes the next source character; extra source characters beyond the
                // mask's '#' count are ignored.
                if (maskChar == '#')
                {
                    masked.Append(source[sourceIndex]);
                    sourceIndex++;
                }
                else
                {
                    // Any other mask character is copied literally.
                    masked.Append(maskChar);
                }
            }
            return masked.ToString();
        }

        /// <summary>
        /// Gets the job belonging to the active document
        /// </summary>
        public static IJob GetJob()
        {
            // The document is saved first so its path and project state are current.
            Globals.ThisAddIn.Application.ActiveDocument.Save();
            string filePath = AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveDocument.FullName);
            // A document the engine does not know gives null.
            IFolderItem docref = AddInEngine.GetInstance().DocMan.FolderItemFromPath(filePath);
            if (docref == null)
                return null;

            // The job name is the file name without extension, as in the table updates.
            string sJobName = Path.GetFileNameWithoutExtension(filePath);
            // The project's job list is refreshed before the lookup.
            docref.ProjectRoot.Jobs.Refresh();
            IJob job = docref.ProjectRoot.Jobs.Find(sJobName);
            if (job != null)
                return job;

            IJobs jobs = docref.ProjectRoot.Jobs;
            // The Find overload with true is the fallback when the direct lookup returns null.
            if (jobs != null)
                job = jobs.Find(sJobName, true);

            return job;
        }

        /// <summary>
        /// Gets the template name of the active document
        /// </summary>
        public static string GetTemplateName()
        {
            // Reads the built-in "Template" property; a non-string value gives null.
            foreach (Microsoft.Office.Core.DocumentProperty property in (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveDocument.BuiltInDocumentProperties)
            {
                if (property.Name == "Template")
                    return property.Value as string;
            }
            // Empty when no such property is listed.
            return string.Empty;
        }

        /// <summary>
        /// Gets the meta types of the project of the active document
        /// </summary>
        public static IEnumerable<IMetaType> GetMetadata()
        {
            try
            {
                string filePath;
                // A document in Protected View is not the ActiveDocument, so its path comes from
                // the protected view window.
                if (Globals.ThisAddIn.Application.ActiveProtectedViewWindow != null)
                    filePath = AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveProtectedViewWindow.Document.FullName);
                else
                    filePath = AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveDocument.FullName);

                // A null folder item or one without a project root gives null below.
                IFolderItem docref = AddInEngine.GetInstance().DocMan.FolderItemFromPath(filePath);
                if (docref?.ProjectRoot != null)
                {
                    // The project configuration is refreshed before its meta types are read.
                    docref.ProjectRoot.Config.Refresh();
                    List<IMetaType> metaTypes = new List<IMetaType>();
                    // MetaTypes is indexed from 0 here.
                    for (int i = 0; i < docref.ProjectRoot.Config.MetaTypes.Count; i++)
                    {
                        metaTypes.Add(docref.ProjectRoot.Config.MetaTypes[i]);
                    }
                    // Sorted by description; OrderBy is deferred, so the sort happens when the
                    // caller enumerates.
                    return metaTypes.OrderBy(mt => mt.Description);
                }
            }
            catch (Exception)
            {
            }
            // Null rather than an empty sequence when there is no project root or any step throws.
            return null;
        }
    }
}

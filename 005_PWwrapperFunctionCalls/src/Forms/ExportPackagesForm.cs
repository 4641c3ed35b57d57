/*
 * Lets the user pick the target folder for the export packages and assign a header settings file
 * to each document type of the selected data source before exporting the given document sets. Load
 * fills a read-only grid of the document sets, builds one settings-file row per distinct document
 * type name, and restores the last target folder from the registry. Validate reports documents
 * whose environment has no document type and headers that have no mapping Tag, and records whether
 * the user accepts a target folder equal to the download folder. Save and OK run the same input
 * checks and then write each row's file back into the document types' Export lists. The _startup
 * flag, set in Load and cleared in Shown, keeps the change handlers from enabling Save while Load
 * fills the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes;
using Bratenix.LanguageResources.Properties;
using Bratenix.PWwrapper;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using PWwrapper.FunctionCalls.Export;
using GenericHelperFunctions = Bratenix.Common.Classes.GenericHelperFunctions;

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class ExportPackagesForm : XtraForm
    {
        /// <summary>
        /// Download folder passed in by the caller. It is the first value of the target box, the
        /// start folder of the folder browser, and the value the target box is compared with before
        /// the "target equals download folder" question.
        /// </summary>
        private string _targetFolder = string.Empty;
        /// <summary>
        /// Its Path is scanned for settings files and is the open-file dialog's start folder. Its
        /// ProjectWiseSettings is saved by Save only.
        /// </summary>
        private Project _PROJECT;
        /// <summary>
        /// Each set's Documents are checked during validation, and their count fills the Files
        /// column.
        /// </summary>
        private List<BratenixDocument> _documentsetsToExport = new List<BratenixDocument>();
        /// <summary>
        /// Its XMLDatasource.DocumentTypes supplies the settings grid rows, and Save and OK replace
        /// the Export lists of those document types.
        /// </summary>
        private SettingsImportForm.DatasourceWithSettings _selectedDatasourceWithSettings;
        /// <summary>
        /// Set only by Validate when the target equals the download folder. A Yes answer lets Save
        /// and OK skip asking again. When the folders differ, Validate leaves the earlier answer in
        /// place.
        /// </summary>
        private bool _ignoreTargetAndDownloadFolderEqual;
        /// <summary>
        /// True from the start of Load until Shown. Load's own assignments raise the change events,
        /// and this flag stops those events from enabling the Save item.
        /// </summary>
        private bool _startup;

        /// <summary>
        /// Only stores the arguments, and the ref parameter is only read. No control is filled
        /// until Load runs, so InitializeComponent must come first to create the designer controls.
        /// </summary>
        public ExportPackagesForm(Project project, string targetFolder, List<BratenixDocument> documentsetsToExport, ref SettingsImportForm.DatasourceWithSettings selectedDatasourceWithSettings)
        {
            InitializeComponent();
            _PROJECT = project;
            _targetFolder = targetFolder;
            _documentsetsToExport = documentsetsToExport;
            _selectedDatasourceWithSettings = selectedDatasourceWithSettings;
        }

        private void ExportPackagesForm_Load(object sender, EventArgs e)
        {
            // Must be set before the Text assignment below, because that assignment raises
            // EditValueChanged.
            _startup = true;
            // The download folder is only the default. A remembered registry value replaces it a
            // few lines below.
            textTargetDirZIP.Text = _targetFolder;
            viewSelectedDocumentSets.Appearance.Empty.BackColor = SystemColors.ButtonFace;
            viewSelectedDocumentSets.Appearance.Row.BackColor = SystemColors.ButtonFace;
            viewSelectedDocumentSets.OptionsBehavior.Editable = false;
            viewSelectedDocumentSets.OptionsBehavior.ReadOnly = true;
            // PopulateColumns creates a column for each public property of the bound items. The
            // loop then hides every column except Name.
            gridSelectedDocumentSets.DataSource = _documentsetsToExport;
            viewSelectedDocumentSets.PopulateColumns();

            foreach (GridColumn col in viewSelectedDocumentSets.Columns)
            {
                if (col.FieldName != "Name")
                {
                    // A VisibleIndex of -1 hides the column but keeps it in the view.
                    col.VisibleIndex = -1;
                }
            }

            // "colFiles" matches no property, so the grid asks
            // viewSelectedDocumentSets_CustomUnboundColumnData for each cell, which returns the
            // set's document count.
            var colFiles = viewSelectedDocumentSets.Columns.AddField("colFiles");
            colFiles.Visible = true;
            colFiles.UnboundType = UnboundColumnType.String;
            colFiles.OptionsColumn.ReadOnly = true;
            colFiles.OptionsColumn.AllowEdit = false;
            colFiles.Caption = "Files";
            viewSelectedDocumentSets.OptionsView.ShowDetailButtons = false;
            viewSelectedDocumentSets.BestFitColumns();

            // Only the project folder itself is searched, not its subfolders. Matching is
            // case-insensitive on the extension, and the results are full paths. For example,
            // "Headers.TXT" matches but "Headers.xslx" does not.
            var headerSettingsFiles = Directory.GetFiles(_PROJECT.Path).Where(x => x.ToUpper().EndsWith(".XSL") || x.ToUpper().EndsWith(".TXT")).ToList();
            // The combo items are these full paths, so the SettingsFile values picked from the
            // list are full paths too.
            repoComboSettingsFile.Items.AddRange(headerSettingsFiles);

            // Initialize settings with remembered value if exists
            var targetDirZip = GenericHelperFunctions.CommonWindowsRegistry.GetValueExportSettingsFile("TargetDirZIP", "");
            // An empty or missing registry value keeps the download folder as the target.
            if (!string.IsNullOrEmpty(targetDirZip))
            {
                textTargetDirZIP.Text = targetDirZip;
            }

            // One row per distinct document type name. The rows are edited in place through the
            // grid, and Save, OK and Validate read them back.
            var gridDataSource = new BindingList<ExportHeadersSettings>();

            if (_selectedDatasourceWithSettings.XMLDatasource.DocumentTypes != null)
            {
                // Grouping by Name collapses duplicates. For example, two types both named
                // "Drawing" with different environments give one "Drawing" row, and that row takes
                // its Export from the first entry found below.
                foreach (var doctypeDistinct in _selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.ToList().GroupBy(x => x.Name))
                {
                    var headerSettings = _selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(x => x.Name == doctypeDistinct.Key).FirstOrDefault();
                    if (headerSettings != null)
                    {
                        // A type whose Export is null gets no row at all. An empty Export list
                        // still gives a row, with a null SettingsFile.
                        if (headerSettings.Export != null)
                        {
                            // The Export entry whose ChaosDesktopDocumentType equals the type name
                            // gives the remembered file. If there is none, the row's file stays
                            // null.
                            var exportSetting = headerSettings.Export.Where(x => x.ChaosDesktopDocumentType != null && x.ChaosDesktopDocumentType == doctypeDistinct.Key).FirstOrDefault();
                            gridDataSource.Add(new ExportHeadersSettings { ChaosDesktopDocumentType = doctypeDistinct.Key, SettingsFile = exportSetting?.SettingsFile });
                        }
                    }
                }
            }

            gridSettingsFiles.DataSource = gridDataSource;
            // ForceInitialize creates the view's data before PopulateColumns. The column lookups
            // by name that follow depend on ExportHeadersSettings having properties with exactly
            // these names.
            gridSettingsFiles.ForceInitialize();
            viewSettingsFiles.PopulateColumns();
            viewSettingsFiles.BestFitColumns();
            // Only SettingsFile is editable, and only through the combo repository item.
            viewSettingsFiles.Columns["ChaosDesktopDocumentType"].OptionsColumn.AllowEdit = false;
            // With typing disabled, a file can only come from the dropdown list, the open-file
            // button, or be cleared with the delete button.
            repoComboSettingsFile.TextEditStyle = TextEditStyles.DisableTextEditor;
            viewSettingsFiles.Columns["SettingsFile"].ColumnEdit = repoComboSettingsFile;
            // ShowAlways keeps the open and delete buttons visible on every row without the user
            // first entering the cell.
            viewSettingsFiles.Columns["SettingsFile"].ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            viewSettingsFiles.Columns["ChaosDesktopDocumentType"].BestFit();

            // With no rows there is nothing to map, so Excel output is switched off. This raises
            // CheckedChanged, which disables the settings and headers items. Because _startup is
            // still true, Save stays disabled.
            if (gridDataSource.Count == 0)
            {
                checkCreateExcelFile.Checked = false;
            }

            // Focus may not take while the form is still invisible, so Shown calls it again.
            buttonValidate.Focus();

            // Set language resources
            InitializeLanguageResources();
        }

        /// <summary>
        /// Runs last in Load, so these localized captions replace the designer captions. The OK
        /// caption stays literal.
        /// </summary>
        private void InitializeLanguageResources()
        {
            // Set language resources
            Text = Resources.BRATENIX_RES_EXPORT_PACKAGE;
            checkCreateZip.Text = Resources.BRATENIX_RES_EXPORT_CREATE_ZIP;
            checkCreateExcelFile.Text = Resources.BRATENIX_RES_EXPORT_CREATE_EXCEL;
            layoutControlTargetDirZIP.Text = Resources.BRATENIX_RES_EXPORT_TARGET_FOLDER;
            layoutControlSettingsFiles.Text = Resources.BRATENIX_RES_EXPORT_SETTINGS_FILES_HEADERS;
            layoutControlSelectedDocumentSets.Text = Resources.BRATENIX_RES_EXPORT_SELECTED_SETS;
            layoutControlHeaders.Text = Resources.BRATENIX_RES_EXPORT_HEADERS;
            lableMessage.Text = Resources.BRATENIX_RES_EXPORT_VALIDATE_FILE_METADATA;
            buttonValidate.Text = Resources.BRATENIX_RES_EXPORT_VALIDATE;
            buttonOK.Text = "OK";
            buttonSave.Text = Resources.BRATENIX_RES_SAVE_SETTINGS;
            buttonCancel.Text = Resources.BRATENIX_RES_CANCEL;
        }

        /// <summary>
        /// The browser starts at the download folder, not at the current target text. Cancel leaves
        /// the text unchanged. A chosen path raises EditValueChanged, which enables Save.
        /// </summary>
        private void textTargetDir_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var folderDlg = new XtraFolderBrowserDialog();
            folderDlg.SelectedPath = _targetFolder;
            if (folderDlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            textTargetDirZIP.Text = folderDlg.SelectedPath;
        }

        /// <summary>
        /// The settings grid and the headers list only matter for Excel output, so both are enabled
        /// or disabled together with the checkbox.
        /// </summary>
        private void checkCreateExcelFile_CheckedChanged(object sender, EventArgs e)
        {
            if (checkCreateExcelFile.Checked)
            {
                layoutControlSettingsFiles.Enabled = true;
                layoutControlHeaders.Enabled = true;
            }
            else
            {
                layoutControlSettingsFiles.Enabled = false;
                layoutControlHeaders.Enabled = false;
            }

            if (!_startup)
            {
                layoutControlSaveSettings.Enabled = true;
            }
        }

        /// <summary>
        /// Runs only the check selected by code and returns that code when it found problems;
        /// otherwise, or when Excel output is off, it returns OK. Problems are collected in
        /// resultMessage as one ValidationCheckResponse per Group, each with a list of message
        /// strings. An existing group is looked up by its Group text before a new one is added.
        /// </summary>
        private ValidationCode ValidateFilesAndSettings(out List<ValidationCheckResponse> resultMessage, ValidationCode code, BindingList<ExportHeadersSettings> headersSettings = null)
        {
            resultMessage = new List<ValidationCheckResponse>();
            var ret = ValidationCode.OK;

            if (checkCreateExcelFile.Checked)
            {
                // Environment check. Each document whose Environment matches no PWEnvironment is
                // reported under its set's name. For example, documents A and B in unconfigured
                // environment E9 in set S1 give one group "S1" holding "Environment: [ E9 ] for
                // document: A" and the same line for B.
                if (code == ValidationCode.DocumentTypeNotConfigured)
                {
                    foreach (var docset in _documentsetsToExport)
                    {
                        foreach (var doc in docset.Documents)
                        {
                            // A null DocumentTypes list skips every document, so this check then
                            // returns OK.
                            if (_selectedDatasourceWithSettings.XMLDatasource.DocumentTypes != null)
                            {
                                if (_selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(x => x.PWEnvironment == doc.Environment).FirstOrDefault() == null)
                                {
                                    var groupfound = resultMessage.Where(x => x.Group == docset.Name).FirstOrDefault();
                                    if (groupfound == null)
                                    {
                                        resultMessage.Add(new ValidationCheckResponse { Group = docset.Name });
                                        resultMessage.Last().Errors = new List<string>();
                                        resultMessage.Last().Errors.Add("Environment: [ " + doc.Environment + " ] for document: " + doc.Name);
                                    }
                                    else
                                    {
                                        // The same document name and environment reported twice in
                                        // one set is listed once.
                                        if (!groupfound.Errors.Contains("Environment: [ " + doc.Environment + " ] for document: " + doc.Name))
                                        {
                                            groupfound.Errors.Add("Environment: [ " + doc.Environment + " ] for document: " + doc.Name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The metadata check below is not reached in the same call, because each call
                    // handles one code only.
                    if (resultMessage.Count > 0)
                    {
                        return ValidationCode.DocumentTypeNotConfigured;
                    }
                }

                // Metadata check. The first document type whose PWEnvironment equals the
                // document's environment gives the type name, and that name selects the grid row.
                // Each header read from the row's file without a matching mapping Tag is reported
                // under "type / environment".
                if (code == ValidationCode.MetadataNotMapped)
                {
                    foreach (var docset in _documentsetsToExport)
                    {
                        foreach (var doc in docset.Documents)
                        {
                            if (_selectedDatasourceWithSettings.XMLDatasource.DocumentTypes != null)
                            {
                                var doctype = _selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(x => x.PWEnvironment == doc.Environment).FirstOrDefault();
                                if (doctype != null)
                                {
                                    // headersSettings must be passed for this code. Validate
                                    // passes the grid's row list.
                                    var headerSetting = headersSettings.Where(x => x.ChaosDesktopDocumentType == doctype.Name).FirstOrDefault();
                                    if (headerSetting != null)
                                    {
                                        foreach (var header in ExportWebforum.getExcelHeadersFromFile(headerSetting))
                                        {
                                            // The comparison ignores case and skips null Tags. For
                                            // example, header "Title" matches Tag "TITLE", while
                                            // header "Rev" with no "REV" Tag is reported.
                                            var map = doctype.Mappings.Where(x => x.Tag != null && x.Tag.ToUpper() == header.ToUpper()).FirstOrDefault();
                                            if (map == null)
                                            {
                                                string sgroup = doctype.Name + " / " + doc.Environment;
                                                var groupfound = resultMessage.Where(x => x.Group == sgroup).FirstOrDefault();
                                                if (groupfound == null)
                                                {
                                                    resultMessage.Add(new ValidationCheckResponse { Group = sgroup });
                                                    resultMessage.Last().Errors = new List<string>();
                                                    resultMessage.Last().Errors.Add(header);
                                                }
                                                else
                                                {
                                                    if (!groupfound.Errors.Contains(header))
                                                    {
                                                        groupfound.Errors.Add(header);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This branch does not look for an existing group, so each
                                        // document of a type without a grid row adds its own "Not
                                        // configured" entry.
                                        resultMessage.Add(new ValidationCheckResponse { Group = doctype.Name });
                                        resultMessage.Last().Errors = new List<string>();
                                        resultMessage.Last().Errors.Add("Not configured");
                                    }
                                }
                            }
                        }
                    }

                    if (resultMessage.Count > 0)
                    {
                        return ValidationCode.MetadataNotMapped;
                    }
                }
            }

            // Reached only when the selected check found nothing, or when Excel output is off. ret
            // is still OK here.
            return ret;
        }

        /// <summary>
        /// Fills the unbound Files column. Rows that are not BratenixDocument are left without a
        /// value.
        /// </summary>
        private void viewSelectedDocumentSets_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            var doc = e.Row as BratenixDocument;
            if (doc == null)
                return;
            e.Value = doc.Documents.Count;
        }

        /// <summary>
        /// Builds the environment report. For example, group "S1" with groupText "In PW Document
        /// Set" gives "\nIn PW Document Set: [ S1  ]\n" followed by each message on its own line.
        /// </summary>
        private string CreateErrorMessage(List<ValidationCheckResponse> resultMessage, string groupText)
        {
            var ret = string.Empty;

            foreach (var sur in resultMessage)
            {
                ret += "\n" + groupText + ": [ " + sur.Group + "  ]\n";

                foreach (var err in sur.Errors)
                {
                    ret += err + "\n";
                }
            }

            return ret;
        }

        /// <summary>
        /// Same report as CreateErrorMessage, except the group goes on its own line under the text
        /// and each message is prefixed with " - ". This suits the longer "type / environment"
        /// groups.
        /// </summary>
        private string CreateMetadataErrorMessage(List<ValidationCheckResponse> resultMessage, string groupText)
        {
            var ret = string.Empty;

            foreach (var sur in resultMessage)
            {
                ret += "\n" + groupText + ":\n[ " + sur.Group + " ]\n";

                foreach (var err in sur.Errors)
                {
                    ret += " - " + err + "\n";
                }
            }

            return ret;
        }

        /// <summary>
        /// By now every event raised during Load has fired. Clearing _startup lets later user
        /// changes enable Save, and the focus call now takes effect because the form is visible.
        /// </summary>
        private void ExportPackagesForm_Shown(object sender, EventArgs e)
        {
            buttonValidate.Focus();
            _startup = false;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The Save item is disabled first, so if any check below returns early it stays
            // disabled until the next user change enables it.
            layoutControlSaveSettings.Enabled = false;
            lableMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // Refresh repaints the disabled item and the hidden label before the message boxes or
            // the file save below.
            this.Refresh();

            var allHaveSettingsFile = true;

            if (!Directory.Exists(textTargetDirZIP.Text))
            {
                XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_TARGET_DIR_ERROR, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else if (checkCreateExcelFile.Checked)
            {
                // The data source is the BindingList set in Load. Any row without a file blocks
                // saving while Excel output is on.
                foreach (ExportHeadersSettings header in (gridSettingsFiles.DataSource as BindingList<ExportHeadersSettings>))
                {
                    if (string.IsNullOrEmpty(header.SettingsFile))
                    {
                        allHaveSettingsFile = false;
                    }
                }

                if (!allHaveSettingsFile)
                {
                    XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_SETTINGS_FILE_ERROR, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            // The question is skipped once Validate has recorded a Yes answer.
            if (!_ignoreTargetAndDownloadFolderEqual)
            {
                if (textTargetDirZIP.Text == _targetFolder)
                {
                    if (XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_TARGET_DOWNLOAD_EQUAL, Resources.BRATENIX_RES_WARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            if (checkCreateExcelFile.Checked)
            {
                foreach (ExportHeadersSettings headerSetting in (gridSettingsFiles.DataSource as BindingList<ExportHeadersSettings>))
                {
                    foreach (var doctype in _selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(x => x.Name == headerSetting.ChaosDesktopDocumentType).ToList())
                    {
                        // Each document type with this name gets a new Export list holding only
                        // the row's file. Any other entries it had are dropped.
                        doctype.Export = new BindingList<ExportHeadersSettings>();
                        doctype.Export.Add(new ExportHeadersSettings { ChaosDesktopDocumentType = headerSetting.ChaosDesktopDocumentType, SettingsFile = headerSetting.SettingsFile });
                    }
                }
            }
            else if (_selectedDatasourceWithSettings.XMLDatasource.DocumentTypes != null)
            {
                // With Excel off, every Export list is emptied. On the next Load these types still
                // get rows, but with a null file.
                foreach (var doctype in _selectedDatasourceWithSettings.XMLDatasource.DocumentTypes)
                {
                    doctype.Export = new BindingList<ExportHeadersSettings>();
                }
            }

            // Remember the selected target folder
            if (Directory.Exists(textTargetDirZIP.Text))
            {
                // Stored under the same TargetDirZIP key that Load reads back.
                GenericHelperFunctions.CommonWindowsRegistry.SetValueExportSettingsFile("TargetDirZIP", textTargetDirZIP.Text, RegistryValueKind.String);
            }

            // Among these handlers only Save calls this. OK changes the document types in memory
            // only.
            _PROJECT.ProjectWiseSettings.Save();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Unlike Save, this handler does not disable the Save item.
            lableMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.Refresh();

            var allHaveSettingsFile = true;

            if (!Directory.Exists(textTargetDirZIP.Text))
            {
                XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_TARGET_DIR_ERROR, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else if (checkCreateExcelFile.Checked)
            {
                foreach (ExportHeadersSettings header in (gridSettingsFiles.DataSource as BindingList<ExportHeadersSettings>))
                {
                    if (string.IsNullOrEmpty(header.SettingsFile))
                    {
                        allHaveSettingsFile = false;
                    }
                }

                if (!allHaveSettingsFile)
                {
                    XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_SETTINGS_FILE_ERROR, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            if (!_ignoreTargetAndDownloadFolderEqual)
            {
                if (textTargetDirZIP.Text == _targetFolder)
                {
                    if (XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_TARGET_DOWNLOAD_EQUAL, Resources.BRATENIX_RES_WARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            // Unlike Save, this writes the grid's files into Export even when Excel output is off,
            // and never clears the Export lists.
            foreach (ExportHeadersSettings headerSetting in (gridSettingsFiles.DataSource as BindingList<ExportHeadersSettings>))
            {
                foreach (var doctype in _selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(x => x.Name == headerSetting.ChaosDesktopDocumentType).ToList())
                {
                    doctype.Export = new BindingList<ExportHeadersSettings>();
                    doctype.Export.Add(new ExportHeadersSettings { ChaosDesktopDocumentType = headerSetting.ChaosDesktopDocumentType, SettingsFile = headerSetting.SettingsFile });
                }
            }

            // On a form shown modally, this closes it after the handler returns, so the registry
            // write below still runs first.
            DialogResult = DialogResult.OK;

            // Remember the selected target folder
            if (Directory.Exists(textTargetDirZIP.Text))
            {
                GenericHelperFunctions.CommonWindowsRegistry.SetValueExportSettingsFile("TargetDirZIP", textTargetDirZIP.Text, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Unlike Save and OK, a missing folder or file here only shows a message, and validation
        /// goes on. The environment check always runs, the metadata check runs only with Excel
        /// output on, and the folder question's answer is stored in
        /// _ignoreTargetAndDownloadFolderEqual.
        /// </summary>
        private void buttonValidate_Click(object sender, EventArgs e)
        {
            lableMessage.Text = Resources.BRATENIX_RES_EXPORT_VALIDATE_FILE_METADATA;
            // Always visibility overrides the designer's Never, and Refresh paints the label
            // before the checks start.
            lableMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;            
            this.Refresh();
            if (!Directory.Exists(textTargetDirZIP.Text))
            {
                XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_TARGET_DIR_ERROR, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            if (checkCreateExcelFile.Checked)
            {
                var dataSource = gridSettingsFiles.DataSource as BindingList<ExportHeadersSettings>;

                var allHaveSettingsFile = true;

                foreach (var header in dataSource)
                {
                    if (string.IsNullOrEmpty(header.SettingsFile))
                    {
                        allHaveSettingsFile = false;
                    }
                }

                if (!allHaveSettingsFile)
                {
                    XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_SETTINGS_FILE_ERROR, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // Shows the wait cursor while the documents are scanned and restores it before any
            // message box.
            Cursor.Current = Cursors.WaitCursor;
            var resultMessage = new List<ValidationCheckResponse>();
            var resvalidation = ValidateFilesAndSettings(out resultMessage, ValidationCode.DocumentTypeNotConfigured);
            Cursor.Current = Cursors.Default;
            if (resvalidation == ValidationCode.DocumentTypeNotConfigured)
            {
                var ret = CreateErrorMessage(resultMessage, "In PW Document Set");
                XtraMessageBox.Show(Resources.BRATENIX_RES_NOTE + "\n" + Resources.BRATENIX_RES_EXPORT_CHECKING_ENVIRONMENT_ERROR + "\n" + Resources.BRATENIX_RES_EXPORT_NOT_COMPLETE + "\n\n" + ret
                    , Resources.BRATENIX_RES_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            if (checkCreateExcelFile.Checked)
            {
                Cursor.Current = Cursors.WaitCursor;
                var headers = gridSettingsFiles.DataSource as BindingList<ExportHeadersSettings>;
                resultMessage = new List<ValidationCheckResponse>();
                // headers is the grid's list, which the metadata check reads header files from.
                var resvalidation2 = ValidateFilesAndSettings(out resultMessage, ValidationCode.MetadataNotMapped, headers);
                Cursor.Current = Cursors.Default;
                if (resvalidation2 == ValidationCode.MetadataNotMapped)
                {
                    var ret = CreateMetadataErrorMessage(resultMessage, "Chaos desktop Document Type / ProjectWise Environment");
                    XtraMessageBox.Show(Resources.BRATENIX_RES_NOTE + "\n" + Resources.BRATENIX_RES_EXPORT_CHECKING_METADATA_ERROR + "\n" + Resources.BRATENIX_RES_EXPORT_NOT_COMPLETE + "\n\n" + ret
                        , Resources.BRATENIX_RES_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // The question is asked on every Validate click while the folders are equal, and the
            // latest answer replaces the stored one.
            if (textTargetDirZIP.Text == _targetFolder)
            {
                if (XtraMessageBox.Show(Resources.BRATENIX_RES_EXPORT_TARGET_DOWNLOAD_EQUAL, Resources.BRATENIX_RES_WARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                {
                    _ignoreTargetAndDownloadFolderEqual = false;
                }
                else
                {
                    _ignoreTargetAndDownloadFolderEqual = true;
                }
            }
            // Appends the done text to the base message, so running Validate again resets the
            // label first.
            lableMessage.Text = Resources.BRATENIX_RES_EXPORT_VALIDATE_FILE_METADATA + " " + Resources.BRATENIX_RES_DONE;
        }

        /// <summary>
        /// Button indexes follow the designer's Buttons.AddRange order: 0 is the dropdown, 1 the
        /// glyph button that opens a file, and 2 the delete button.
        /// </summary>
        private void repoComboSettingsFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Index == 1) //OPEN FOLDER
            {
                using (var openFileDlg = new XtraOpenFileDialog())
                {
                    openFileDlg.Multiselect = false;
                    // A file can be picked from any folder. It does not have to be one of the
                    // combo items found in Load.
                    openFileDlg.InitialDirectory = _PROJECT.Path;
                    openFileDlg.Filter = "XSL Stylesheet / Text Files (.xsl;*.txt)|*.xsl;*.txt|All files (*.*)|*.*";
                    openFileDlg.FilterIndex = 1;
                    openFileDlg.RestoreDirectory = true;

                    if (openFileDlg.ShowDialog() == DialogResult.OK)
                    {
                        var path = openFileDlg.FileName;
                        var row = viewSettingsFiles.GetFocusedRow() as ExportHeadersSettings;

                        if (row != null)
                        {
                            // The row is updated directly so the headers list below reads the new
                            // file. SetFocusedRowCellValue then raises CellValueChanged for the
                            // focused column.
                            row.SettingsFile = path;
                            listSettingsHeaders.DataSource = ExportWebforum.getExcelHeadersFromFile(row);
                            viewSettingsFiles.SetFocusedRowCellValue(viewSettingsFiles.FocusedColumn, path);
                            gridSettingsFiles.Refresh();
                            viewSettingsFiles.RefreshRow(viewSettingsFiles.FocusedRowHandle);
                            if (!_startup)
                            {
                                layoutControlSaveSettings.Enabled = true;
                            }
                        }
                    }
                }
            }
            else if (e.Button.Index == 2) //DELETE PATH
            {
                var row = viewSettingsFiles.GetFocusedRow() as ExportHeadersSettings;
                if (row != null)
                {
                    // Clearing the file also empties the headers list. With Excel output on, the
                    // empty row then blocks Save and OK until a file is chosen.
                    row.SettingsFile = null;
                    listSettingsHeaders.DataSource = null;
                    gridSettingsFiles.Refresh();
                    viewSettingsFiles.RefreshRow(viewSettingsFiles.FocusedRowHandle);
                    if (!_startup)
                    {
                        layoutControlSaveSettings.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the headers list in step with the focused row, so it always shows the headers of
        /// the file in that row.
        /// </summary>
        private void viewSettingsFiles_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            var row = viewSettingsFiles.GetFocusedRow() as ExportHeadersSettings;
            if (row != null)
            {
                listSettingsHeaders.DataSource = ExportWebforum.getExcelHeadersFromFile(row);
            }
        }

        /// <summary>
        /// The sender is the in-place ComboBoxEdit created from the repository item. Copying its
        /// text to the row right away lets the headers list update before the cell edit is
        /// committed.
        /// </summary>
        private void repoComboSettingsFile_SelectedValueChanged(object sender, EventArgs e)
        {
            var row = viewSettingsFiles.GetFocusedRow() as ExportHeadersSettings;
            if (row != null)
            {
                ComboBoxEdit edit = (ComboBoxEdit)sender;
                row.SettingsFile = edit.Text;
                listSettingsHeaders.DataSource = ExportWebforum.getExcelHeadersFromFile(row);
                if (!_startup)
                {
                    layoutControlSaveSettings.Enabled = true;
                }
            }
        }

        /// <summary>
        /// This and the following change handlers only enable Save, and only after Shown has
        /// cleared _startup.
        /// </summary>
        private void textTargetDirZIP_EditValueChanged(object sender, EventArgs e)
        {
            if (!_startup)
            {
                layoutControlSaveSettings.Enabled = true;
            }
        }

        private void viewSettingsFiles_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (!_startup)
            {
                layoutControlSaveSettings.Enabled = true;
            }
        }

        private void repoComboSettingsFile_EditValueChanged(object sender, EventArgs e)
        {
            if (!_startup)
            {
                layoutControlSaveSettings.Enabled = true;
            }
        }

        private void checkCreateZip_CheckedChanged(object sender, EventArgs e)
        {
            if (!_startup)
            {
                layoutControlSaveSettings.Enabled = true;
            }
        }
    }
}

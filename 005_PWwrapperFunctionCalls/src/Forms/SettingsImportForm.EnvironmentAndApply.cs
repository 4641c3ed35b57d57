/*
 * Drives the environment and attribute-mapping side of the settings import dialog and writes the
 * result to disk. Picking an environment for a document-type row copies matching field names from
 * the datasource's stored environments into the row's mappings. It also reloads the shared
 * _PWattributesAndDescriptions list that feeds the attribute lookup, and the document-set button
 * in that lookup's popup can add to the same list. The login button creates the _PWSession whose
 * handle Apply later records, and EnableSave toggles the Apply item, whose enabled state Cancel
 * reads as the unsaved-changes flag. Apply merges the datasource into the cloned settings,
 * resolves a file path from the registry, the settings or a save dialog, and saves.
 */
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using Bratenix.Common.Classes;
using Bratenix.LanguageResources.Properties;
using GenericHelperFunctions = Bratenix.Common.Classes.GenericHelperFunctions;

namespace PWwrapper.FunctionCalls.Forms
{
	// import settings (reference settings file)
	public partial class SettingsImportForm : XtraForm
	{
		/// <summary>
		/// Refuses an environment that any document type of _selectedDatasourceWithSettings already
		/// uses; the focused row is not excluded from the search, so its own current environment
		/// also counts as taken.
		/// </summary>
		private void repositoryItemLookUpEditPWEnvironment_EditValueChanging(object sender, ChangingEventArgs e)
        {
            string envname = e.NewValue.ToString();
            if (_selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(m => m.PWEnvironment == envname).FirstOrDefault() != null)
            {
                XtraMessageBox.Show($"The environment [{envname}] is already selected, can not be configured more than once", Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

		private void repositoryItemLookUpEditPWEnvironment_EditValueChanged(object sender, EventArgs e)
		{
			// With -1 the per-row "[Select...]" placeholder in CustomColumnDisplayText is switched
			// off, leaving only the row 0 fallback.
			_iRowColorized = -1;
			XMLDocumentType rowDocType = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLDocumentType;
			if (rowDocType != null)
			{
				rowDocType.PWEnvironment = ((LookUpEdit)sender).EditValue.ToString();

				DatasourceWithSettings datasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;
				if (datasourceWithSettings == null)
					return;
				//load default values from datasource setting file
				bool showMessageForAutoMapping = false;

				// Auto-mapping: for each mapping, the stored environment entry whose Value equals
				// the mapping's Tag supplies its FieldName, e.g. Tag "TITLE" matching an entry
				// with FieldName "DOC_TITLE" sets Value to "DOC_TITLE"; unmatched mappings keep
				// their value, and the notice is shown whenever the environment itself is found.
				if (datasourceWithSettings.XMLDatasource.Environments != null)
				{
					var PWEnvironment = datasourceWithSettings.XMLDatasource.Environments.Where(m => m.Name == rowDocType.PWEnvironment).FirstOrDefault();
					if (PWEnvironment != null)
					{
						showMessageForAutoMapping = true;
						foreach (MetaTypeMapping metaType in rowDocType.Mappings)
						{
							var PWattribute = PWEnvironment.Mappings.Where(m => m.Value == metaType.Tag).FirstOrDefault();
							if (PWattribute != null)
							{
								metaType.Value = PWattribute.FieldName;
							}
						}
					}
				}


				if (rowDocType.PWEnvironment != null)
                {
                    // The lookup list comes from the live environment list by name and ID,
                    // independent of the stored environments used above.
                    var env = _environments.Where(m => m.Name == rowDocType.PWEnvironment).FirstOrDefault();
                    if (env != null)
                    {
                        _PWattributesAndDescriptions = PWAttributes.GetAttributeColumnNamesFromEnvironment(-1, -1, env.ID);
                    }
                    else
                        _PWattributesAndDescriptions.Clear();
                    // An empty attribute is appended so the lookup offers a blank choice. When no
                    // environment matches, it is appended to an emptied list.
                    _PWattributesAndDescriptions.Add(new BratenixAttribute());
                    repositoryItemLookUpEditPWAttributeData.DataSource = _PWattributesAndDescriptions;
                }

                gridProjectWiseSettingsXML.RefreshDataSource();
				viewProjectWiseSettingsXML.RefreshData();

				// Collapsing and re-expanding an open detail makes it rebuild with the updated
				// mappings; the following check then ensures the detail ends up expanded either
				// way.
				if (viewProjectWiseSettingsXML.GetMasterRowExpanded(viewProjectWiseSettingsXML.FocusedRowHandle) == true)
				{
					viewProjectWiseSettingsXML.CollapseMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
					viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
				}
				EnableSave(true);
				if (viewProjectWiseSettingsXML.GetMasterRowExpanded(viewProjectWiseSettingsXML.FocusedRowHandle) == false)
					viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);

				if (showMessageForAutoMapping == true)
				{
					XtraMessageBox.Show(Resources.BRATENIX_RES_AUTOMAPP_FROM_DOC_TYPE + "\n" +
                                Resources.BRATENIX_RES_AUTOMAPP_REVIEW
						, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		private void repositoryItemLookUpEditPWEnvironment_Popup(object sender, EventArgs e)
		{
			LookUpEdit popupEdit = (sender as LookUpEdit); // Popup to resize
			int iWidth = popupEdit.Properties.BestFit();
		}

		/// <summary>
		/// Add and delete are always switched together; a successful login switches them on.
		/// </summary>
		private void EnableEnvironmentButtons(bool enabled)
		{
			layoutControlItemAddDocumentType.Enabled = enabled;
			layoutControlItemDeleteDocumentType.Enabled = enabled;
		}

		/// <summary>
		/// Without stored environments the row is deleted through the grid view; otherwise it is
		/// removed from DocumentTypes and Apply is enabled. Because SelectAttributeFromDocumentSet
		/// creates an empty Environments list, using the document-set button changes which branch
		/// runs here.
		/// </summary>
		private void simpleButtonDeleteDocumentType_Click(object sender, EventArgs e)
		{
			XMLDocumentType rowDocType = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLDocumentType;
			if (rowDocType == null)
				return;

			DatasourceWithSettings datasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;
			if (datasourceWithSettings != null && datasourceWithSettings.XMLDatasource != null)
			{
				if (datasourceWithSettings.XMLDatasource.Environments == null)
				{
					viewProjectWiseSettingsXML.DeleteRow(viewProjectWiseSettingsXML.FocusedRowHandle);
				}
				else
				{
					datasourceWithSettings.XMLDatasource.DocumentTypes.Remove(rowDocType);
					EnableSave(true);
				}
			}
			// Buttons are re-enabled even when no datasource is selected and nothing was deleted.
			EnableEnvironmentButtons(true);
		}

		private void simpleButtonApply_Click(object sender, EventArgs e)
		{
			DatasourceWithSettings datasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;
			if (datasourceWithSettings == null)
				return;

			if (datasourceWithSettings.XMLDatasource == null)
				datasourceWithSettings.XMLDatasource = new XMLDatasource();

			layoutControlSaveToProjectWise.Enabled = true;

			// The datasource is added only if the clone has a Datasources list with no entry named
			// like its ViewName; since Name is set to ViewName here, a second Apply does not add
			// it again. The handle comes from the session created by the login button.
			if (_projectWiseSettingsXMLClone.Datasources != null && _projectWiseSettingsXMLClone.Datasources.Where(m => m.Name == datasourceWithSettings.ViewName).FirstOrDefault() == null)
			{
				datasourceWithSettings.XMLDatasource.DatasourceName = datasourceWithSettings.DatasourceName;
				datasourceWithSettings.XMLDatasource.Name = datasourceWithSettings.ViewName;
				datasourceWithSettings.XMLDatasource.DataSourceHandle = _PWSession.DataSourceHandle.ToString();
				_projectWiseSettingsXMLClone.Datasources.Add(datasourceWithSettings.XMLDatasource);
			}

			_PROJECT.ProjectWiseSettings = _projectWiseSettingsXMLClone;
			// The registry value is keyed by "<project name>.XmlFile"; an empty result falls back
			// to the path stored in the settings.
			string path = WindowsRegistry.GetCurrentUserRegistryValue(@"Bratenix\ProjectWise\Settings\", _PROJECT.Name + ".XmlFile");
			if (path == "")
				path = _PROJECT.ProjectWiseSettings.Path;

            string XMLFileName = "ProjectWiseSettings.xml";
			// With no path at all, a default file is first written into the project folder if
			// absent, and any exception there ends Apply without a message or save.
			if (string.IsNullOrEmpty(path) == true)
			{
				// auto save project to assign project settings setting file in project settings:
				try
				{
					if (File.Exists(_PROJECT.Path + $"\\{XMLFileName}") == false)
					{
						_PROJECT.ProjectWiseSettings.Save(_PROJECT.Path + $"\\{XMLFileName}");
						_PROJECT.ProjectWiseSettings.Path = _PROJECT.Path + $"\\{XMLFileName}";
						buttonEditSettingsFile.Text = _PROJECT.ProjectWiseSettings.Path;
					}
				}
				catch (Exception)
				{
					return;
				}
				// select save as:
				XtraSaveFileDialog dlgFileSave = new XtraSaveFileDialog();
				dlgFileSave.Title = Resources.BRATENIX_RES_OPEN_SETTING_FILE;
				dlgFileSave.InitialDirectory = _PROJECT.Path;
				dlgFileSave.FileName = Path.Combine(_PROJECT.Path, $"{XMLFileName}");
				dlgFileSave.Filter = "Settings files (*.xml)|*.xml|All files (*.*)|*.*";

				if (dlgFileSave.ShowDialog() == DialogResult.Cancel)
					return;

				try
				{
					// The chosen file must load as settings; if it does not, the error is shown
					// and nothing is saved.
					ProjectWiseSettingsXML.LoadFromFile(dlgFileSave.FileName); // test if can open
					_PROJECT.ProjectWiseSettings.Path = dlgFileSave.FileName;
					path = dlgFileSave.FileName;
					buttonEditSettingsFile.Text = dlgFileSave.FileName;
				}
				catch (Exception exc)
				{
					XtraMessageBox.Show(Resources.BRATENIX_RES_NOT_VALID_CONFIG_FILE + "\n" + exc.Message
						, Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			_PROJECT.ProjectWiseSettings.Save(path);
			// Disabling Apply clears the unsaved state, so Cancel no longer prompts.
			EnableSave(false);

			// The checkbox is stored as the string "1" or "0" with DWord kind.
			string sRemeberLastSelectedPath = checkEditLoadLatestPath.Checked ? "1" : "0";
			GenericHelperFunctions.CommonWindowsRegistry.SetValue("RemeberLastSelectedPath", sRemeberLastSelectedPath, RegistryValueKind.DWord);

			_SettingsSaved = true;
		}

		/// <summary>
		/// Only asks when Apply is enabled; Yes calls Apply with null sender and args, which it
		/// does not read. No simply returns.
		/// </summary>
		private void simpleButtonCancel_Click(object sender, EventArgs e)
		{
			if (layoutControlItemApply.Enabled == true)
			{
				if (XtraMessageBox.Show(Resources.BRATENIX_RES_SETTINGS_UNSAVED + "\n\n" + 
					Resources.BRATENIX_RES_SETTINGS_SAVE_BEFORE_CLOSE
					, Resources.BRATENIX_RES_SETTINGS_CONFIRM, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
					== DialogResult.Yes)
				{
					simpleButtonApply_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Ignored while the dialog is initializing, so values loaded during setup do not mark the
		/// settings as changed.
		/// </summary>
		private void EnableSave(bool enabled)
		{
			if (_initializeDialog == true)
				return;

			layoutControlItemApply.Enabled = enabled;
		}


		private void repositoryItemLookUpEditPWAttributeData_EditValueChanged(object sender, EventArgs e)
		{
			EnableSave(true);
		}

		/// <summary>
		/// Only the button tagged "LOGIN" is handled. On a successful session the datasource gets
		/// an XMLDatasource with an empty DocumentTypes list if it had none, and its handle and
		/// names are taken from the session; otherwise the environment buttons are disabled.
		/// </summary>
		private void lookUpEditDatasource_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (e.Button.Tag != null && e.Button.Tag.ToString() == "LOGIN")
			{
				DatasourceWithSettings dss = lookUpEditDatasource.EditValue as DatasourceWithSettings;
				if (dss == null)
					return;

				DataSourceInfo v = new DataSourceInfo(dss.ViewName, dss.DatasourceName);
				_PWSession = new PWSession(v, "", "", false);

				if (_PWSession != null)
				{
					if (_PWSession.LoggedInOK)
					{
						if (dss.XMLDatasource == null)
						{
							dss.XMLDatasource = new XMLDatasource();
							dss.XMLDatasource.DocumentTypes = new BindingList<XMLDocumentType>();
						}

						dss.XMLDatasource.DataSourceHandle = PWConnection.GetActiveDatasource().ToString();
						dss.XMLDatasource.Name = _PWSession.DatasourceName;
						dss.XMLDatasource.DatasourceName = _PWSession.ActiveDataSource.ToString();

						EnableEnvironmentButtons(true);
						layoutControlItemAddDocumentType.Enabled = true;
						return;
					}
				}
				EnableEnvironmentButtons(false);
			}
		}

		/// <summary>
		/// The popup gets special handling only while _popupdone is false; it becomes true the
		/// first time a mapping row is focused, and after that every popup returns at the start.
		/// </summary>
		private void repositoryItemLookUpEditPWAttributeData_Popup(object sender, EventArgs e)
		{
			LookUpEdit look;
			if (_popupdone)
				return;

			look = sender as LookUpEdit;

			// Get a detail view
			ColumnView detailView = (ColumnView)(viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, 0));

			// Get a target focused row handle
			int targetFocusedRowHandle = detailView.FocusedRowHandle;

			// Get a focused row object
			object row = detailView.GetRow(targetFocusedRowHandle);


			if (row != null)
			{
				if (row is MetaTypeMapping)
				{
					_popupdone = true;
					Control ctrlPopup = ((IPopupControl)sender).PopupWindow;
					// The document-set button is added when requested or after a skin change, both
					// flags are then cleared and the method returns without resizing. Removing the
					// handler before adding it keeps it subscribed once.
					if (_showSelectDocSetButton || _styleChangedStandalone)
					{
						// add the select from document set button to the popup
						var simpleButtonFromSet = new SimpleButton() { Name = "simpleButtonFromSet", Text = Resources.BRATENIX_RES_SETTINGS_FROM_DOC_SET };
						simpleButtonFromSet.ToolTip = Resources.BRATENIX_RES_SETTINGS_TOOLTIP_FROM_DOC_SET;
						_buttonHelper.AddButtons(ctrlPopup, new Control[] { simpleButtonFromSet });
						_showSelectDocSetButton = false;
						_styleChangedStandalone = false;
						_buttonHelper.ButtonClick -= _buttonHelper_ButtonClick;
						_buttonHelper.ButtonClick += _buttonHelper_ButtonClick;
						return;
					}
					// Otherwise the buttons already added are only repositioned for the current
					// popup size.
					_buttonHelper.UpdateButtonsSizeAndLocation(ctrlPopup);
				}
			}
			look.Properties.ForceInitialize();
			look.Properties.BestFit();

			// Popup width is the sum of column widths plus 4, e.g. columns of 120 and 200 give
			// 324.
			int iWidth = 0;
			foreach (LookUpColumnInfo column in look.Properties.Columns)
			{
				iWidth += column.Width;
			}
			look.Properties.PopupWidth = iWidth + 4;

		}

		/// <summary>
		/// Flags a look-and-feel change so the next mapping popup adds the document-set button
		/// again.
		/// </summary>
		private void LookAndFeel_StyleChanged(object sender, EventArgs e)
		{
			_styleChangedStandalone = true;
		}

		/// <summary>
		/// Assigns an attribute picked from a document set to the focused mapping, adding it to the
		/// lookup list only if no entry has the same FieldName, and marks the mapping FromDocSet.
		/// </summary>
		private void _buttonHelper_ButtonClick(object sender, EventArgs e)
		{
			Bratenix.PWwrapper.BratenixAttribute attribute = SelectAttributeFromDocumentSet();
			if (attribute == null)
				return;

			// Get a detail view
			ColumnView detailView = (ColumnView)(viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, 0));

			// Get a target focused row handle
			int targetFocusedRowHandle = detailView.FocusedRowHandle;

			// Get a focused row object
			object row = detailView.GetRow(targetFocusedRowHandle);

			if (row != null)
			{
				MetaTypeMapping metaType = row as MetaTypeMapping;
				if (metaType != null)
				{
					if (_PWattributesAndDescriptions.Where(m => m.FieldName == attribute.FieldName).FirstOrDefault() == null)
						_PWattributesAndDescriptions.Add(attribute);

					repositoryItemLookUpEditPWAttributeData.DataSource = _PWattributesAndDescriptions;
					metaType.Value = attribute.FieldName;
					metaType.FromDocSet = true;
						detailView.RefreshEditor(true);
					detailView.RefreshRow(targetFocusedRowHandle);
					detailView.RefreshData();
				}
			}
		}


		/// <summary>
		/// An empty environment cell shows "[Select...]" in row _iRowColorized when that is set,
		/// and in row 0 whether or not it is set.
		/// </summary>
		private void viewProjectWiseSettingsXML_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			if (_iRowColorized > -1 && e.ListSourceRowIndex == _iRowColorized)
			{
				if (e.Column.FieldName == "PWEnvironment")
				{
					if (e.DisplayText == "")
						e.DisplayText = "[Select...]";
				}
			}
			else if (e.ListSourceRowIndex == 0 && e.Column.FieldName == "PWEnvironment" && e.DisplayText == "")
			{
				e.DisplayText = "[Select...]";
			}
		}

		/// <summary>
		/// Repaints cells of columns whose field names start with DefaultValueType or ValueListType
		/// as the mouse passes over them.
		/// </summary>
		private void viewProjectWiseSettingsXML_MouseMove(object sender, MouseEventArgs e)
		{
			GridView view = sender as GridView;

			// Retrieve View Information.
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(e.Location);
			if (info.InRowCell)
			{
				if (info.Column.FieldName.StartsWith("DefaultValueType") || info.Column.FieldName.StartsWith("ValueListType"))
					view.RefreshRowCell(info.RowHandle, info.Column);
			}
		}

		private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			
			// While _cancelClosing is set, the form refuses to close.
			if (_cancelClosing == true)
				e.Cancel = true;
		}

		/// <summary>
		/// ID and Name cells are read-only: their editor is never opened.
		/// </summary>
		private void viewProjectWiseSettingsXML_ShowingEditor(object sender, CancelEventArgs e)
		{
			GridView view = sender as GridView;
			if (view.FocusedColumn.FieldName == "ID" || view.FocusedColumn.FieldName == "Name")
				e.Cancel = true;
		}

		/// <summary>
		/// Returns null when no datasource is selected or the dialog is not confirmed. As a side
		/// effect it creates XMLDatasource and an empty Environments list on the selected
		/// datasource if they are missing.
		/// </summary>
		private BratenixAttribute SelectAttributeFromDocumentSet()
		{
			DatasourceWithSettings datasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;
			if (datasourceWithSettings == null)
				return null;

			if (datasourceWithSettings.XMLDatasource == null)
				datasourceWithSettings.XMLDatasource = new XMLDatasource();

			if (datasourceWithSettings.XMLDatasource.Environments == null)
				datasourceWithSettings.XMLDatasource.Environments = new BindingList<XMLEnvironment>();

			// Despite its name, existingEnvironments collects only the environment names that are
			// not yet stored for this datasource.
			List<string> existingEnvironments = new List<string>();
            foreach (var kvp in PWEnvironment.GetEnvironmentsByName())
			{
				if (datasourceWithSettings.XMLDatasource.Environments.Where(m => m.Name == kvp.Key).FirstOrDefault() == null)
				{
					existingEnvironments.Add(kvp.Key);
				}
			}
			SelectFromDocSetForm p = new SelectFromDocSetForm(existingEnvironments);
			if (p.ShowDialog() != DialogResult.OK)
			{
				return null;
			}

			return p.SelectedAttribute;
		}

    }

}

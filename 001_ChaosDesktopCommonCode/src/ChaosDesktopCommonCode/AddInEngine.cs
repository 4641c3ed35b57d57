/*
 * Acts as the shared engine behind an Excel add-in: GetInstance lazily builds one object holding a
 * CDocManager and an ExcelObject, after first copying add-in registration values from HKLM to HKCU
 * when the machine-wide update date is newer. Static helpers read and write HKCU settings and turn
 * project list files into tab data for callers. Most document work starts from the active
 * workbook, whose folder or full name is mapped from a cloud URL to a local OneDrive folder before
 * DocMan resolves it to an IFolderItem with refreshed config and metadata. The insert form lists
 * that item's metadata and passes a chosen value to OfficeAppObj.Insert. The edit dialog reads a
 * metadata reference from the selected cell, builds an input control that suits the metadata type
 * and the user's rights, checks the input against the edit mask, saves it, and refreshes the sheet
 * and the insert list; many methods catch their own exceptions and show them in a message box
 * instead of rethrowing.
 */
using Bratenix.ChaosKernel.Api;
using System;
using Microsoft.Win32;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NamingConvention = Bratenix.NamingConvention;
using System.IO;
using ChaosDesktopExcelAddin;
using ChaosDesktopCommonCode.Classes;
using System.Collections.Generic;
using System.Text;
using ChaosDesktopExcelAddin.Properties;
using Resources = ChaosDesktopExcelAddin.Properties.Resources;
using System.ComponentModel;
using System.Linq;
using Bratenix.PWwrapper;

namespace ChaosDesktopCommonCode
{
    /// <summary>
    /// Used as a singleton: GetInstance creates it and CloseInstance clears it, and the static
    /// entry points Insert, EditMetadata and Update all act on that one instance.
    /// </summary>
    public class AddInEngine
    {
        /// <summary>
        /// Root key for add-in settings: GetRegistryValue reads its Settings\General subkey under
        /// HKCU, while StartProgram reads ExePath directly from this key under HKCU or HKLM.
        /// </summary>
        private const string ChaosDesktopRegkeyPath = "SOFTWARE\\Bratenix\\Chaos Desktop";
        private const string REGKEY_PATH = ChaosDesktopRegkeyPath;
        private const string DESC_COL_NAME = "descriptionColName";
        private const string VAL_COL_NAME = "valueColName";
        private const string ADD_IN_TOOLBAR_NAME = "CHAOS DESKTOP";
        /// <summary>
        /// Marks metadata references: UpdateMetadataList stores this prefix plus the encoded tag in
        /// each list row, and ListView_ItemActivate and EditMetadata strip it again before decoding
        /// the tag.
        /// </summary>
        public const string MD_PREFIX = "ChaosMetadata_";
        private static AddInEngine instance;
        public CDocManager DocMan;
        public BaseObject OfficeAppObj;
        /// <summary>
        /// Insert form kept between calls; MakeInsertForm reuses it until it is disposed, and
        /// RefreshInsertFormList refills its list after an edit is saved.
        /// </summary>
        private FormInsertMetadata _insertForm;
        /// <summary>
        /// Current edit dialog; ShowEditMetadataForm disposes any previous one before replacing it,
        /// and the save path and the invalid-date path set the field back to null.
        /// </summary>
        private FormEditMetadata editMetadataForm;
        /// <summary>
        /// Metadata item whose dialog is open; EditMetadataButtonOnClick reads its edit mask, data
        /// type and tag when saving.
        /// </summary>
        private IMetadataItem currentEditMetadataItem;
        private const string ProjectWiseRegkeyPath = "SOFTWARE\\Bratenix\\ProjectWise";
        public const string CommonProjects = "CommonProjects";
        public const string LocalProjects = "LocalProjects";
        public static Bratenix.ChaosProjectKernal.Project Project;
        /// <summary>
        /// HKLM and HKCU each hold an update-actions date under this key; RunUpdateActions compares
        /// them to decide whether the per-user add-in registration needs refreshing.
        /// </summary>
        private const string REG_BRATENIX_KEY_PATH = "Software\\Bratenix\\Chaos Excel Addin";
        private const string REG_BRATENIX_UPDATE_ACTIONS_DATE = "UpdateActionsDate";
        /// <summary>
        /// Add-in registration key whose Description, FriendlyName and LoadBehavior values
        /// UpdateInstallationForCurrentUser copies from HKLM to HKCU.
        /// </summary>
        private const string REG_MS_KEY_PATH = "Software\\Microsoft\\Office\\Excel\\Addins\\ChaosDesktopExcelAddin";

        /// <summary>
        /// Reads a value from the HKCU Settings\General subkey. A missing key, a missing value and
        /// a value that converts to an empty string all give defaultValue, so an explicitly empty
        /// setting looks the same as an absent one.
        /// </summary>
        public static string GetRegistryValue(string valueName, string defaultValue)
        {
            string result = string.Empty;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(ChaosDesktopRegkeyPath + "\\Settings\\General");
            if (key != null)
            {
                result = Convert.ToString(key.GetValue(valueName));
            }

            if (result == string.Empty)
            {
                result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Same lookup as GetRegistryValue, but directly under the ProjectWise key in HKCU; empty
        /// or missing values fall back to defaultValue.
        /// </summary>
        public static string GetRegistryProjectWiseValue(string keyName, string defaultValue)
        {
            string result = string.Empty;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(ProjectWiseRegkeyPath);
            if (key != null)
            {
                result = Convert.ToString(key.GetValue(keyName));
            }

            if (result == string.Empty)
            {
                result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Writes one value under the ProjectWise key in HKCU, creating the key if it cannot be
        /// opened for writing. A null value is skipped and still reports true; a registry error is
        /// rethrown wrapped in an Exception whose message carries the value and the key name, so
        /// the method returns true or throws.
        /// </summary>
        public static bool SetRegistryProjectWiseValue(string keyName, string value, RegistryValueKind valueKind)
        {
            if (value == null)
            {
                return true;
            }

            try
            {
                var currentUserRegistry = Registry.CurrentUser;
                var preferencesRegistry = currentUserRegistry.OpenSubKey(ProjectWiseRegkeyPath, true);
                // OpenSubKey returns null when the key does not exist, and CreateSubKey then makes
                // it, already opened for writing.
                var key = preferencesRegistry ??
                          currentUserRegistry.CreateSubKey(ProjectWiseRegkeyPath);
                key?.SetValue(keyName, value, valueKind);
            }
            catch (Exception e)
            {
                // The inner exception keeps the original registry error for callers.
                throw new Exception($"Error setting Registry value: {value}, in {keyName}", e);
            }

            return true;
        }

        /// <summary>
        /// Builds the project shortcut tabs. LocalProjects holds one file path that becomes the
        /// single local tab; CommonProjects holds a semicolon-separated list of files, each
        /// becoming its own common tab in list order. A file that does not exist still yields a
        /// tab, with no projects and the default resource caption.
        /// </summary>
        public static void GetChaosDesktopProjects(out ChaosProjectsTabData localChaosProjects,
            out List<ChaosProjectsTabData> commonChaosProjects)
        {
            List<ChaosProject> projects;
            String tabName = "";

            string projectsFile = GetRegistryValue(LocalProjects, "");
            // RemoveEmptyEntries drops empty parts, so "a.ini;;b.ini;" yields two files, and an
            // empty setting yields no common tabs at all.
            var commonProjectFile = GetRegistryValue(CommonProjects, "").Split(new string[] { ";" },
                StringSplitOptions.RemoveEmptyEntries).ToList();
            projects = new List<ChaosProject>();
            LoadProjectsFromXML(projectsFile, ref projects, out tabName);
            // An empty tab name means the file had no [CommonTab] caption, so the local caption
            // from the resources is used instead.
            localChaosProjects = new ChaosProjectsTabData
            {
                TabName = tabName == ""? Resources.cdprojectShortcutsLocal: tabName,
                Projects = projects
            };

            commonChaosProjects = new List<ChaosProjectsTabData>();
            foreach (var file in commonProjectFile)
            {
                // A fresh list per file keeps each tab's Projects separate, because
                // LoadProjectsFromXML appends to whatever list it is given.
                projects = new List<ChaosProject>();
                LoadProjectsFromXML(file, ref projects,out tabName);
                var commonChaosTab = new ChaosProjectsTabData
                {
                    TabName = tabName != ""? tabName: Resources.cdprojectShortcutsCommon,
                    Projects = projects
                };
                commonChaosProjects.Add(commonChaosTab);
            }
        }

        /// <summary>
        /// Parses a line-based file of bracketed sections. A [CommonTab] header followed directly
        /// by a Caption= line sets tabname; any other bracketed line is a project whose Path= comes
        /// from the next line or, failing that, the one after. For example the lines "[Bridge]" and
        /// "Path=P:\Bridge" add a project named Bridge with path P:\Bridge. A missing file leaves
        /// projects unchanged and tabname empty.
        /// </summary>
        private static void LoadProjectsFromXML(string xmlfile, ref List<ChaosProject> projects, out string tabname)
        {
            tabname = "";
            if (File.Exists(xmlfile))
            {
                // Encoding.Default is the system default encoding, so non-ASCII names must be
                // saved in that encoding to be read intact.
                using (var sr = new StreamReader(xmlfile, Encoding.Default))
                {
                    string line = string.Empty;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (!String.IsNullOrEmpty(line))
                        {
                            // After [CommonTab] the next line replaces the header in line, so the
                            // header itself is never added as a project; if that next line is
                            // another bracketed section, it falls through to the project check
                            // below.
                            if (line.Trim() == ("[CommonTab]"))
                            {
                                line = sr.ReadLine();
                                if (line != null && line.StartsWith("Caption="))
                                {
                                    tabname = line.Replace("Caption=","").Trim();
                                }
                            }

                            // The bracket test runs on the untrimmed line, unlike the [CommonTab]
                            // test, so a header with leading or trailing spaces is not taken as a
                            // project.
                            if (line != null && line.StartsWith("[") && line.EndsWith("]"))
                            {
                                string name = line.Replace("[", "").Replace("]", "").Trim();
                                string path = string.Empty;
                                // Path= is accepted on the first or second line after the header;
                                // the lines read here are consumed either way, so a section header
                                // among them is not parsed as its own project.
                                line = sr.ReadLine();
                                if (line != null && line.StartsWith("Path="))
                                {
                                    path = line.Replace("Path=", "").Trim();
                                }
                                else
                                {
                                    // Keeps line null once the end of the file is reached instead
                                    // of reading again.
                                    line = line == null ? null : sr.ReadLine();
                                    if (line != null && line.StartsWith("Path="))
                                    {
                                        path = line.Replace("Path=", "").Trim();
                                    }
                                }
                                // A project is added even when no Path= line was found, with Path
                                // left empty.
                                projects.Add(new ChaosProject { Name = name, Path = path });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the machine-wide update-actions date into HKCU, creating the user key if needed,
        /// so the same machine date does not trigger the update actions again. All errors are
        /// ignored.
        /// </summary>
        private static void UpdateActionsDateInHKCU()
        {
            try
            {
                using (var machineKey = Registry.LocalMachine.OpenSubKey(REG_BRATENIX_KEY_PATH, false))
                {
                    if (machineKey != null)
                    {
                        var userKey = Registry.CurrentUser.OpenSubKey(REG_BRATENIX_KEY_PATH, true) ??
                                      Registry.CurrentUser.CreateSubKey(REG_BRATENIX_KEY_PATH, true);
                        if (userKey != null)
                        {
                            object value = machineKey.GetValue(REG_BRATENIX_UPDATE_ACTIONS_DATE);
                            userKey.SetValue(REG_BRATENIX_UPDATE_ACTIONS_DATE, value);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true once for each new machine-wide update date. Both dates are parsed from
        /// registry strings, and a failed parse leaves DateTime.MinValue. If HKLM holds a later
        /// date than HKCU, or HKCU holds none, the HKLM date is copied to HKCU and true is
        /// returned; the next call then finds equal dates and returns false.
        /// </summary>
        private static bool RunUpdateActions()
        {
            DateTime machineDate = DateTime.MinValue;
            DateTime userDate = DateTime.MinValue;
            try
            {
                using (var machineKey = Registry.LocalMachine.OpenSubKey(REG_BRATENIX_KEY_PATH, false))
                {
                    if (machineKey != null)
                    {
                        object value = machineKey.GetValue(REG_BRATENIX_UPDATE_ACTIONS_DATE);
                        if (value != null)
                        {
                            DateTime.TryParse(value.ToString(), out machineDate);
                        }
                    }
                }
            }
            catch
            {
                // A failure reading HKLM signals no update, whereas a failure reading HKCU below
                // is ignored and treated like a missing user date.
                return false;
            }

            try
            {
                using (var userKey = Registry.CurrentUser.OpenSubKey(REG_BRATENIX_KEY_PATH, false))
                {
                    if (userKey != null)
                    {
                        object value = userKey.GetValue(REG_BRATENIX_UPDATE_ACTIONS_DATE);
                        if (value != null)
                        {
                            DateTime.TryParse(value.ToString(), out userDate);
                        }
                    }
                }
            }
            catch
            {
            }

            // A missing or unparseable machine date never triggers update actions, whatever the
            // user date is.
            if (machineDate > DateTime.MinValue)
            {
                if (userDate == DateTime.MinValue || machineDate > userDate)
                {
                    UpdateActionsDateInHKCU();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Refreshes the per-user add-in registration from HKLM when RunUpdateActions reports a new
        /// machine date or the user key is missing. RunUpdateActions sits on the left of the || so
        /// it runs, and syncs the date, on every call.
        /// </summary>
        private static void UpdateInstallationForCurrentUser()
        {
            RegistryKey userKey = Registry.CurrentUser.OpenSubKey(REG_MS_KEY_PATH, true);
            if (RunUpdateActions() || userKey == null)
            {
                RegistryKey machineKey = Registry.LocalMachine.OpenSubKey(REG_MS_KEY_PATH, false);
                // Without the HKLM key nothing is copied, and a missing user key stays missing.
                if (machineKey != null)
                {
                    if (userKey == null)
                    {
                        userKey = Registry.CurrentUser.CreateSubKey(REG_MS_KEY_PATH, true);
                    }

                    if (userKey != null)
                    {
                        // Each value is written back as the object GetValue returned, and SetValue
                        // picks the registry kind from that object's type, so an int is stored as
                        // a DWORD and a string as a string value.
                        object value = machineKey.GetValue("Description");
                        userKey.SetValue("Description", value);
                        value = machineKey.GetValue("FriendlyName");
                        userKey.SetValue("FriendlyName", value);
                        value = machineKey.GetValue("LoadBehavior");
                        userKey.SetValue("LoadBehavior", value);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shared engine, building it on first use. The per-user registration sync runs
        /// before construction, so it happens once per instance lifetime and again only after
        /// CloseInstance. Any exception is shown in a message box and the current instance,
        /// possibly still null, is returned.
        /// </summary>
        public static AddInEngine GetInstance()
        {
            try
            {
                if (instance == null)
                {
                    UpdateInstallationForCurrentUser();
                    // instance is assigned before DocMan and OfficeAppObj are set, so if a later
                    // step throws, the partly set object stays cached and later calls return it as
                    // it is.
                    instance = new AddInEngine();
                    instance.DocMan = new CDocManager();
                    instance.DocMan.LicenseKey = "{00000000-0000-0000-0000-000000000000}";
                    instance.OfficeAppObj = new ExcelObject();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.GetInstance. Message: " + e.Message);
            }

            return instance;
        }

        /// <summary>
        /// Tears down the shared engine: DocMan is shut down before its reference is dropped, and
        /// clearing instance makes the next GetInstance build a new one and rerun the registry
        /// sync. Errors are only reported in a message box.
        /// </summary>
        public static void CloseInstance()
        {
            try
            {
                if (instance != null)
                {
                    if (instance.OfficeAppObj != null)
                    {
                        instance.OfficeAppObj = null;
                    }

                    if (instance.DocMan != null)
                    {
                        instance.DocMan.ShutDown();
                        instance.DocMan = null;
                    }

                    instance = null;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.CloseInstance. Message: " + e.Message);
            }
        }

        // CHAOS API
        public IFolderItem GetRefreshedFolderItem()
        {
            // Resolves the active workbook, mapped to a local path, to its folder item and
            // refreshes its config and metadata so callers read current values. Returns null when
            // FolderItemFromPath gives null, or after a message box when any step throws.
            IFolderItem item = null;
            try
            {
                item = GetInstance().DocMan.FolderItemFromPath(GetActiveDocFullname());
                if (item != null)
                {
                    if (item.Config != null)
                    {
                        item.Config.Refresh();
                    }

                    if (item.Metadata != null)
                    {
                        item.Metadata.Refresh();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.GetRefreshedFolderItem(). Message: " + e.Message);
            }

            return item;
        }

        /// <summary>
        /// Same as the parameterless overload, for an explicit path instead of the active workbook.
        /// </summary>
        public IFolderItem GetRefreshedFolderItem(string path)
        {
            IFolderItem item = null;
            try
            {
                item = GetInstance().DocMan.FolderItemFromPath(path);
                if (item != null)
                {
                    if (item.Config != null)
                    {
                        item.Config.Refresh();
                    }

                    if (item.Metadata != null)
                    {
                        item.Metadata.Refresh();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.GetRefreshedFolderItem(string). Message: " + e.Message);
            }

            return item;
        }

        /// <summary>
        /// Maps a folder path to an existing local folder. An existing path is returned unchanged;
        /// otherwise each OneDrive root from HKCU\Environment is tried in turn, appending shorter
        /// and shorter tails of the URL path until a folder exists. With no match, the last
        /// candidate tried is returned, or an empty string when no root is set; a path Uri cannot
        /// parse is returned unchanged.
        /// </summary>
        public static string GetFileLocalPath(string rawPath)
        {
            string localPath = string.Empty;
            try
            {
                // Built first so that a relative or malformed path throws into the catch and comes
                // back unchanged.
                var uri = new Uri(rawPath);
                if (Directory.Exists(rawPath))
                {
                    return rawPath;
                }

                string trueLocalPath = string.Empty;
                // Roots are tried in this order, and the first existing folder under any of them
                // is returned.
                foreach (string s in new List<string> { "OneDriveCommercial", "OneDriveConsumer", "OneDrive" })
                {
                    using (var key = Registry.CurrentUser.OpenSubKey("Environment", false))
                    {
                        var enviromentPath = key?.GetValue(s)?.ToString();
                        if (!string.IsNullOrEmpty(enviromentPath) && Directory.Exists(enviromentPath))
                        {
                            // Uri.LocalPath of a web address uses forward slashes; for
                            // /sites/team/Docs/Plans the queue holds an empty segment, then sites,
                            // team, Docs and Plans.
                            var sharingHistory = new Queue<string>(uri.LocalPath.Split('/'));
                            do
                            {
                                var suffix = String.Join("\\", sharingHistory);
                                // A backslash is added unless the joined tail already starts with
                                // one, which happens only while the empty first segment is queued.
                                // Tracing /sites/team/Docs/Plans: the first two candidates are
                                // both root\sites\team\Docs\Plans, then root\team\Docs\Plans, down
                                // to root\Plans.
                                if (suffix.IndexOf(@"\") > 0 || suffix.IndexOf(@"\") < 0)
                                {
                                    suffix = @"\" + suffix;
                                }

                                localPath = $"{enviromentPath}{suffix}";
                                if (Directory.Exists(localPath))
                                {
                                    trueLocalPath = localPath;
                                    return trueLocalPath;
                                }

                                // Each pass drops the leading segment, and the loop ends once the
                                // queue is empty.
                                sharingHistory.Dequeue();
                            } while (sharingHistory != null && sharingHistory.Count() > 0);
                        }
                    }
                }

                trueLocalPath = localPath;
                return trueLocalPath;
            }
            catch
            {
                return rawPath;
            }
        }

        /// <summary>
        /// Folder of the active workbook mapped to a local path; an empty string after a message
        /// box if there is no active workbook or the lookup fails.
        /// </summary>
        private static string GetActiveDocPath()
        {
            string path = "";
            try
            {
                var activeWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook.Path;
                path = GetFileLocalPath(activeWorkbook);
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.GetActiveDocPath. Message: " + e.Message);
                path = "";
            }

            return path;
        }

        /// <summary>
        /// File counterpart of GetFileLocalPath: the OneDrive roots are probed the same way, but
        /// each candidate is tested with File.Exists. Returns the first existing file, else the
        /// last candidate tried, an empty string when no root is set, or the raw name if Uri
        /// rejects it.
        /// </summary>
        public static string GetFileLocalFullName(string rawFullName)
        {
            string localFile = string.Empty;
            try
            {
                var uri = new Uri(rawFullName);
                // A file URI, meaning a local or UNC path, is returned unchanged without checking
                // that the file exists.
                if (uri.IsFile)
                {
                    return rawFullName;
                }

                string trueLocalFile = string.Empty;
                foreach (string s in new List<string> { "OneDriveCommercial", "OneDriveConsumer", "OneDrive" })
                {
                    using (var key = Registry.CurrentUser.OpenSubKey("Environment", false))
                    {
                        var enviromentPath = key?.GetValue(s)?.ToString();
                        if (!string.IsNullOrEmpty(enviromentPath) && Directory.Exists(enviromentPath))
                        {
                            var sharingHistory = new Queue<string>(uri.LocalPath.Split('/'));
                            do
                            {
                                var suffix = String.Join("\\", sharingHistory);
                                if (suffix.IndexOf(@"\") > 0 || suffix.IndexOf(@"\") < 0)
                                {
                                    suffix = @"\" + suffix;
                                }

                                localFile = string.Format("{0}{1}", enviromentPath, suffix);
                                if (File.Exists(localFile))
                                {
                                    trueLocalFile = localFile;
                                    return trueLocalFile;
                                }

                                sharingHistory.Dequeue();
                            } while (sharingHistory != null && sharingHistory.Count() > 0);
                        }
                    }
                }

                trueLocalFile = localFile;
                return trueLocalFile;
            }
            catch
            {
                return rawFullName;
            }
        }

        /// <summary>
        /// Full name of the active workbook mapped to a local file; this is the path
        /// GetRefreshedFolderItem hands to DocMan. Empty after a message box on any error.
        /// </summary>
        private static string GetActiveDocFullname()
        {
            string path = "";
            try
            {
                var activeWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook.FullName;
                path = GetFileLocalFullName(activeWorkbook);
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.GetActiveDocFullname. Message: " + e.Message);
                path = "";
            }

            return path;
        }

        // NAMING CONVENTION API
        public static void Update()
        {
            try
            {
                // Delegates to OfficeAppObj.Update on the shared instance; called after the insert
                // form is shown and after a metadata value is saved.
                GetInstance().OfficeAppObj.Update();
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.Update. Message: " + e.Message);
            }
        }

        /// <summary>
        /// Runs when a row in the insert list is activated. The third subitem carries the prefixed,
        /// encoded tag written by UpdateMetadataList; the prefix is stripped and the rest decoded
        /// to look up the metadata item, while the full prefixed tag is what Insert receives.
        /// </summary>
        private void ListView_ItemActivate(object sender, EventArgs e)
        {
            try
            {
                // SubItems[2] has no column, so it is not displayed; an activation with no
                // selected row throws here and ends in the message box below.
                string tag = ((ListView) sender).SelectedItems[0].SubItems[2].Text;
                string encodedValue = tag.Replace(MD_PREFIX, "");
                // DecodeExcelName reverses the EncodeExcelName step applied when the row was
                // built.
                string valueName = ExcelObject.DecodeExcelName(encodedValue);
                IFolderItem item = GetInstance().GetRefreshedFolderItem();
                NamingConvention.Api.INcNamePartsWithValues namePartsWithValues =
                    ExcelObject.GetNamePartsWithValuesNk2(item);
                IMetadataItem metaItem = item.Metadata[valueName];
                // Computed the same way as the value a row displays, but from a freshly refreshed
                // item.
                var value = ExcelObject.GetMetadataValue(metaItem, namePartsWithValues);
                var sourceType = metaItem.MetaType.Description;
                if (string.IsNullOrEmpty(value))
                {
                    // An empty value is replaced by the field description in brackets, so Insert
                    // never receives empty text.
                    value = EmptyValue(sourceType);
                }

                // Insert receives the prefixed tag, not the decoded one, together with the value
                // and the field description.
                GetInstance().OfficeAppObj.Insert(tag, value, sourceType);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in AddInEngine.ListView_ItemActivate. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Wraps the given text in square brackets: "Title" gives "[Title]", and null or empty
        /// gives "[]".
        /// </summary>
        public static string EmptyValue(string val)
        {
            var str = "[";
            var str1 = val;
            var result = str + str1 + "]";
            return result;
        }

        /// <summary>
        /// Refills the given list with one row per metadata item of the active workbook: the
        /// description as text, the computed value, and the hidden prefixed encoded tag used on
        /// activation. If no folder item is found the existing rows are kept. Returns the same list
        /// it was given.
        /// </summary>
        private ListView UpdateMetadataList(ListView lv)
        {
            IFolderItem item = null;
            try
            {
                item = GetInstance().GetRefreshedFolderItem();
                if (item != null)
                {
                    // BeginUpdate suspends repainting while rows are rebuilt; the matching
                    // EndUpdate follows after sorting.
                    lv.BeginUpdate();
                    if (lv.Items.Count > 0)
                    {
                        lv.Items.Clear();
                    }

                    NamingConvention.Api.INcNamePartsWithValues namePartsWithValues =
                        ExcelObject.GetNamePartsWithValuesNk2(item);
                    lv.View = View.Details;

                    foreach (IMetadataItem curMetaData in item.Metadata)
                    {
                        var listViewItem = new ListViewItem(curMetaData.MetaType.Description);
                        string valueEntered = ExcelObject.GetMetadataValue(curMetaData, namePartsWithValues);
                        listViewItem.SubItems.Add(valueEntered);
                        // The encoded tag gets the MD_PREFIX, the same prefix EditMetadata looks
                        // for in a cell formula.
                        listViewItem.SubItems.Add(MD_PREFIX + ExcelObject.EncodeExcelName(curMetaData.MetaType.Tag));
                        lv.Items.Add(listViewItem);
                    }
                }

                // Ascending sorting orders rows by item text, which is the description.
                lv.Sorting = SortOrder.Ascending;
                lv.EndUpdate();
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.UpdateMetadataList. Message: " + e.Message);
            }

            return lv;
        }

        /// <summary>
        /// Creates the insert list: two visible columns, activation wired to ListView_ItemActivate,
        /// then filled by UpdateMetadataList. Returns null after a message box if any step throws.
        /// </summary>
        private ListView MakeList()
        {
            ListView lv = null;

            try
            {
                string descColName = DESC_COL_NAME;
                string valColName = VAL_COL_NAME;
                lv = new ListView();
                // The header texts given here are the constant names; MakeInsertForm replaces them
                // with resource strings.
                lv.Columns.Add(descColName, -1, HorizontalAlignment.Left);
                lv.Columns.Add(valColName, -1, HorizontalAlignment.Left);
                // With OneClick a single click on a row activates it and inserts its value
                // straight away.
                lv.Activation = ItemActivation.OneClick;
                lv.Dock = DockStyle.Fill;
                lv.FullRowSelect = true;
                lv.ItemActivate += new EventHandler(ListView_ItemActivate);
                lv = UpdateMetadataList(lv);
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.MakeList. Message: " + e.Message);
                lv = null;
            }

            return lv;
        }

        /// <summary>
        /// Refills the insert form's list after a saved edit, but only while the form is undisposed
        /// and has a handle. From another thread the refill is queued with BeginInvoke so the list
        /// is only touched on the form's own thread.
        /// </summary>
        private void RefreshInsertFormList()
        {
            if (_insertForm != null && !_insertForm.IsDisposed && _insertForm.IsHandleCreated)
            {
                var listView = _insertForm.Controls.OfType<ListView>().FirstOrDefault();
                if (listView != null)
                {
                    if (_insertForm.InvokeRequired)
                    {
                        _insertForm.BeginInvoke(new Action(() =>
                        {
                            UpdateMetadataList(listView);
                        }));
                    }
                    else
                    {
                        UpdateMetadataList(listView);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the insert form at the mouse pointer. The first call, or a call after the form was
        /// disposed, builds a new form with a fresh list; otherwise the existing list is refilled.
        /// Show is modeless, so the call returns at once, and Update runs afterwards.
        /// </summary>
        private void MakeInsertForm()
        {
            ListView lv = null;
            try
            {
                if (_insertForm == null || _insertForm.IsDisposed)
                {
                    _insertForm = new FormInsertMetadata();
                    ListView thelistView = MakeList();
                    lv = thelistView;
                    lv.Columns[0].Text = ResourceStrings.strInsertMetaColumnHeader1;
                    lv.Columns[1].Text = ResourceStrings.strInsertMetaColumnHeader2;
                    _insertForm.Controls.Add(lv);
                    // The form takes the list's initial size, and the list fills the form through
                    // DockStyle.Fill.
                    _insertForm.Size = lv.Size;
                }
                else
                {
                    ListView theListView = _insertForm.Controls.OfType<ListView>().FirstOrDefault();
                    if (theListView != null)
                    {
                        UpdateMetadataList(theListView);
                    }
                }

                if (_insertForm != null)
                {
                    _insertForm.Location = new System.Drawing.Point(Cursor.Position.X, Cursor.Position.Y);
                    _insertForm.Show();
                    _insertForm.Focus();
                }

                Update();
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.MakeInsertForm. Message: " + e.Message);
            }
        }

        /// <summary>
        /// Static entry point that shows the insert form on the shared instance.
        /// </summary>
        public static void Insert()
        {
            try
            {
                GetInstance().MakeInsertForm();
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.Insert. Message: " + e.Message);
            }
        }

        /// <summary>
        /// Starts the external desktop program with /useexisting, adding /open and the quoted
        /// folder of the active workbook when DocMan resolves that folder. For the folder D:\Work\A
        /// the arguments become /useexisting /open "D:\Work\A".
        /// </summary>
        public static void StartProgram()
        {
            string cmdLine;
            string tmp;
            try
            {
                cmdLine = "/useexisting";
                tmp = GetActiveDocPath();

                if (tmp != null)
                {
                    // An empty path, or a folder for which FolderItemFromPath gives null, leaves
                    // only /useexisting.
                    if (tmp != "" && GetInstance().DocMan.FolderItemFromPath(tmp) != null)
                    {
                        cmdLine = cmdLine + " /open " + "\"" + tmp + "\"";
                    }
                }

                // The ?. chain turns a missing key or value into null, which is what moves the
                // lookup on to the next source.
                string progName = Registry.CurrentUser.OpenSubKey(ChaosDesktopRegkeyPath)?.GetValue("ExePath")?.ToString();
                //Vanlig install är i CurrentUser, men ibland ska det finnas i LocalMachine. Kolla i LocalMachine om inget i CurrentUser:
                if (progName == null)
                {
                    progName = Registry.LocalMachine.OpenSubKey(ChaosDesktopRegkeyPath)?.GetValue("ExePath")?.ToString();
                    //Kolla "c:\Program\Bratenix" om inget i registret:
                    if (progName == null)
                    {
                        progName = "C:\\Program\\Bratenix\\Chaos Desktop\\ChaosDesktop.exe";
                    }
                }

                RunProgram(progName, cmdLine);
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.StartProgram. Message: " + e.Message);
            }
        }

        /// <summary>
        /// Launches progName with the given arguments through the shell; start failures such as a
        /// missing file are only reported in a message box.
        /// </summary>
        private static void RunProgram(string progName, string cmdLine)
        {
            try
            {
                var pr = new Process();
                pr.StartInfo.FileName = progName;
                pr.StartInfo.Arguments = cmdLine;
                pr.StartInfo.UseShellExecute = true;
                pr.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in AddInEngine.RunProgram. Message: " + e.Message);
            }
        }

        /// <summary>
        /// Opens the edit dialog for the metadata reference in the selected cell. A selection of
        /// more than one cell does nothing, and a cell whose formula text lacks MD_PREFIX shows a
        /// prompt. Unlike the other entry points this method has no catch, so exceptions reach its
        /// caller.
        /// </summary>
        internal static void EditMetadata()
        {
            var selectionworksheet =
                Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel
                    .Worksheet;
            var range = (selectionworksheet.Cells.Application.Selection as Microsoft.Office.Interop.Excel.Range);
            if (range.Cells.Count == 1)
            {
                if (range.Formula != null)
                {
                    string firstCellFormula = range.Formula as string;
                    if (!firstCellFormula.Contains(MD_PREFIX))
                    {
                        System.Windows.Forms.MessageBox.Show("Please select a valid metadata cell!");
                        return;
                    }

                    // For =ChaosMetadata_ABC the remaining encoded name is ABC, which
                    // DecodeExcelName turns back into the tag. Replace removes every equals sign
                    // and every copy of the prefix, not only the leading ones.
                    string encodedCellName = firstCellFormula.Replace("=", "").Replace(MD_PREFIX, "");
                    string tag = ExcelObject.DecodeExcelName(encodedCellName);
                    GetInstance().ShowEditMetadataForm(tag);
                }
            }
        }

        /// <summary>
        /// Builds and shows the modal edit dialog for one metadata tag of the active workbook.
        /// History and DateTime fields get a read-only textbox; String, Integer and Float fields
        /// get a textbox or a combobox depending on edit type and the canModifyMetadata right; Date
        /// fields get a read-only textbox or a date picker with an enable checkbox. If no control
        /// applies, a message says the type cannot be edited.
        /// </summary>
        private void ShowEditMetadataForm(string tag)
        {
            // Only one dialog exists at a time; the old one is disposed before the field is
            // replaced.
            if (editMetadataForm != null)
            {
              editMetadataForm.Dispose();
            }
            editMetadataForm = new FormEditMetadata();
            editMetadataForm.EnableDateCheckBox.Visible = false;
            editMetadataForm.Text = "Edit metadata";

            IMetadataItem metadataItem;
            bool canShowForm;
            // Without a folder item for the active workbook the new dialog is discarded with no
            // message.
            IFolderItem item = GetInstance().GetRefreshedFolderItem();
            if (item == null)
            {
                editMetadataForm.Dispose();
                editMetadataForm = null;
                return;
            }
            metadataItem = item.Metadata[tag];
            // Kept for the button handler, which reads its tag, mask and data type when saving.
            currentEditMetadataItem = metadataItem;
            canShowForm = false;

            // A null MetaType falls through with canShowForm still false and ends in the
            // cannot-edit message.
            if (metadataItem.MetaType != null)
            {
                // History fields are always read-only, whatever their data type, edit type or the
                // user's rights; the textbox keeps its default location.
                if (((CMetaType)metadataItem.MetaType).IsHistory)
                {
                    var ctrlTextbox = new EditMetadataTextbox(metadataItem.MetaType.EditType,
                        metadataItem.MetaType.DataType,
                        metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask, metadataItem.Value);
                    ctrlTextbox.ReadOnly = true;
                    editMetadataForm.Controls.Add(ctrlTextbox);
                    canShowForm = true;
                }
                else
                {
                    // String edit types shown in a textbox. Of these only mdeFree is missing from
                    // flagsEditableRest, so mdeFree is the one case that gives an editable
                    // textbox.
                    var flagsEditableText = new List<MdEditType>()
                    {
                        MdEditType.mdeFree,
                        MdEditType.mdeFixed,
                        MdEditType.mdeIdentity,
                        MdEditType.mdeAutoFileName,
                        MdEditType.mdeAutoFilePath,
                        MdEditType.mdeLocked,
                        MdEditType.mdeAutoFileNameExt,
                        MdEditType.mdeAutoFileDir
                    };

                    // Edit types that make a string textbox read-only. Types such as mdeChoiceList
                    // and mdeTaxonomyChoice are in neither the textbox set nor the pick-list set,
                    // so with the modify right they get no control at all.
                    var flagsEditableRest = new List<MdEditType>()
                    {
                        MdEditType.mdeFixed,
                        MdEditType.mdeIdentity,
                        MdEditType.mdeAutoFileExtension,
                        MdEditType.mdeAutoDocNamePart,
                        MdEditType.mdeTaxonomyChoice,
                        MdEditType.mdeAutoFileName,
                        MdEditType.mdeAutoFilePath,
                        MdEditType.mdeLocked,
                        MdEditType.mdeAutoFileNameExt,
                        MdEditType.mdeAutoFileDir,
                        MdEditType.mdeAutoTodaysDate,
                        MdEditType.mdeAutoFileDate,
                        MdEditType.mdeChoiceList
                    };

                    // Pick-list edit types get a combobox filled from MetaType.List when the user
                    // may modify metadata.
                    var flagsPickList = new List<MdEditType>()
                    {
                        MdEditType.mdeList,
                        MdEditType.mdeFreeList
                    };

                    // Numeric fields: free, fixed and identity get a textbox, and only mdeFree
                    // stays editable because the other two are in flagsNumericReadOnly.
                    List<MdEditType> flagsNumericEditableText = new List<MdEditType>()
                        { MdEditType.mdeFree, MdEditType.mdeFixed, MdEditType.mdeIdentity };
                    List<MdEditType> flagsNumericReadOnly = new List<MdEditType>()
                        { MdEditType.mdeFixed, MdEditType.mdeIdentity };
                    // Integer and Float follow the same rules; a data type not listed here adds no
                    // control.
                    switch (metadataItem.MetaType.DataType)
                    {
                        case MdDataType.mdtString:
                            {
                                // Without canModifyMetadata this branch is taken for any edit type
                                // and the textbox is made read-only below, so such a user never
                                // gets a combobox.
                                if (MatchFlags(flagsEditableText, metadataItem.MetaType.EditType) ||
                                    !item.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                {
                                    var textbox = new EditMetadataTextbox(metadataItem.MetaType.EditType,
                                        metadataItem.MetaType.DataType,
                                        metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                        metadataItem.Value);
                                    if (MatchFlags(flagsEditableRest, metadataItem.MetaType.EditType) ||
                                        !item.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                    {
                                        textbox.ReadOnly = true;
                                    }
                                    else
                                    {
                                        textbox.ReadOnly = false;
                                    }

                                    textbox.Location = new Point(12, 12);
                                    editMetadataForm.Controls.Add(textbox);
                                    canShowForm = true;
                                }
                                else
                                {
                                    if (MatchFlags(flagsPickList, metadataItem.MetaType.EditType))
                                    {
                                        var combobox = new EditMetadataComboBox(metadataItem.MetaType.EditType,
                                            metadataItem.MetaType.DataType,
                                            metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                            metadataItem.Value, metadataItem.MetaType.List);
                                        // mdeList limits input to the list entries through
                                        // DropDownList, while mdeFreeList also allows typed text
                                        // through DropDown.
                                        if (metadataItem.MetaType.EditType == MdEditType.mdeList)
                                        {
                                            combobox.DropDownStyle = ComboBoxStyle.DropDownList;
                                        }
                                        else
                                        {
                                            combobox.DropDownStyle = ComboBoxStyle.DropDown;
                                        }

                                        combobox.Location = new Point(12, 12);
                                        editMetadataForm.Controls.Add(combobox);
                                        canShowForm = true;
                                    }
                                }

                                break;
                            }
                        case MdDataType.mdtInteger:
                            {
                                if (MatchFlags(flagsNumericEditableText, metadataItem.MetaType.EditType) ||
                                    !item.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                {
                                    var textbox = new EditMetadataTextbox(metadataItem.MetaType.EditType,
                                        metadataItem.MetaType.DataType,
                                        metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                        metadataItem.Value);
                                    if (MatchFlags(flagsNumericReadOnly, metadataItem.MetaType.EditType) ||
                                        !item.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                    {
                                        textbox.ReadOnly = true;
                                    }
                                    else
                                    {
                                        textbox.ReadOnly = false;
                                    }

                                    textbox.Location = new Point(12, 12);
                                    editMetadataForm.Controls.Add(textbox);
                                    canShowForm = true;
                                }
                                else
                                {
                                    if (MatchFlags(flagsPickList, metadataItem.MetaType.EditType))
                                    {
                                        var combobox = new EditMetadataComboBox(metadataItem.MetaType.EditType,
                                            metadataItem.MetaType.DataType,
                                            metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                            metadataItem.Value, metadataItem.MetaType.List);
                                        if (metadataItem.MetaType.EditType == MdEditType.mdeList)
                                        {
                                            combobox.DropDownStyle = ComboBoxStyle.DropDownList;
                                        }
                                        else
                                        {
                                            combobox.DropDownStyle = ComboBoxStyle.DropDown;
                                        }

                                        combobox.Location = new Point(12, 12);
                                        editMetadataForm.Controls.Add(combobox);
                                        canShowForm = true;
                                    }
                                }

                                break;
                            }
                        case MdDataType.mdtFloat:
                            {
                                if (MatchFlags(flagsNumericEditableText, metadataItem.MetaType.EditType) ||
                                    !item.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                {
                                    var textbox = new EditMetadataTextbox(metadataItem.MetaType.EditType,
                                        metadataItem.MetaType.DataType,
                                        metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                        metadataItem.Value);
                                    if (MatchFlags(flagsNumericReadOnly, metadataItem.MetaType.EditType) ||
                                        !item.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                    {
                                        textbox.ReadOnly = true;
                                    }
                                    else
                                    {
                                        textbox.ReadOnly = false;
                                    }

                                    textbox.Location = new Point(12, 12);
                                    editMetadataForm.Controls.Add(textbox);
                                    canShowForm = true;
                                }
                                else
                                {
                                    if (MatchFlags(flagsPickList, metadataItem.MetaType.EditType))
                                    {
                                        var combobox = new EditMetadataComboBox(metadataItem.MetaType.EditType,
                                            metadataItem.MetaType.DataType,
                                            metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                            metadataItem.Value, metadataItem.MetaType.List);
                                        if (metadataItem.MetaType.EditType == MdEditType.mdeList)
                                        {
                                            combobox.DropDownStyle = ComboBoxStyle.DropDownList;
                                        }
                                        else
                                        {
                                            combobox.DropDownStyle = ComboBoxStyle.DropDown;
                                        }

                                        combobox.Location = new Point(12, 12);
                                        editMetadataForm.Controls.Add(combobox);
                                        canShowForm = true;
                                    }
                                }

                                break;
                            }
                        // DateTime values are never editable here, regardless of edit type or
                        // rights.
                        case MdDataType.mdtDateTime:
                            {
                                var textbox = new EditMetadataTextbox(metadataItem.MetaType.EditType,
                                    metadataItem.MetaType.DataType,
                                    metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                    metadataItem.Value);
                                textbox.ReadOnly = true;
                                textbox.Location = new Point(12, 12);
                                editMetadataForm.Controls.Add(textbox);
                                canShowForm = true;
                                break;
                            }
                        case MdDataType.mdtDate:
                            {
                                // Automatic date types, or a missing modify right, give a
                                // read-only textbox; any other edit type gets the picker.
                                List<MdEditType> flagsDatetime =
                                    new List<MdEditType>() { MdEditType.mdeAutoTodaysDate, MdEditType.mdeAutoFileDate };
                                if (MatchFlags(flagsDatetime, metadataItem.MetaType.EditType) ||
                                    !item.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                {
                                    var textbox = new EditMetadataTextbox(metadataItem.MetaType.EditType,
                                        metadataItem.MetaType.DataType,
                                        metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                        metadataItem.Value);
                                    textbox.ReadOnly = true;
                                    textbox.Location = new Point(12, 12);
                                    editMetadataForm.Controls.Add(textbox);
                                    canShowForm = true;
                                }
                                else
                                {
                                    EditMetadataDateTimePicker datetimepicker;
                                    // An ArgumentOutOfRangeException from the picker constructor
                                    // is reported as an invalid date, naming the field by its
                                    // description or by its tag when that is blank, and the dialog
                                    // is discarded without being shown.
                                    try
                                    {
                                        datetimepicker = new EditMetadataDateTimePicker(
                                            metadataItem.MetaType.EditType, metadataItem.MetaType.DataType,
                                            metadataItem.MetaType.EditMask, metadataItem.MetaType.ViewMask,
                                            metadataItem.Value);
                                    }
                                    catch (ArgumentOutOfRangeException )
                                    {
                                        MessageBox.Show(
                                            $"Metadatafältet \"{(string.IsNullOrWhiteSpace(metadataItem.MetaType.Description) ? metadataItem.MetaType.Tag : metadataItem.MetaType.Description)}\" innehåller ett ogiltigt datum: \"{metadataItem.Value}\". Förväntat format är ÅÅÅÅ-MM-DD.");
                                        editMetadataForm.Dispose();
                                        editMetadataForm = null;
                                        return;
                                    }

                                    // The enable checkbox appears only in the picker case; it was
                                    // hidden when the dialog was created.
                                    editMetadataForm.EnableDateCheckBox.Visible = true;

                                    // An empty stored value starts with the checkbox cleared and
                                    // the picker disabled, so saving without changes stores an
                                    // empty value; a stored value starts checked and enabled.
                                    if (string.IsNullOrEmpty(metadataItem.Value))
                                    {
                                        editMetadataForm.EnableDateCheckBox.Checked = false;
                                        datetimepicker.Enabled = false;
                                    }
                                    else
                                    {
                                        editMetadataForm.EnableDateCheckBox.Checked = true;
                                        datetimepicker.Enabled = true;
                                    }

                                    datetimepicker.Location = new Point(30, 12);
                                    editMetadataForm.Controls.Add(datetimepicker);
                                    canShowForm = true;
                                }

                                break;
                            }
                    }
                }
            }

            // Handlers are attached to each new dialog because the previous one was disposed along
            // with its handlers. ShowDialog blocks until the dialog closes, for example when the
            // button handler disposes it.
            if (canShowForm)
            {
                editMetadataForm.EditMetadataButton.Click += EditMetadataButtonOnClick;
                editMetadataForm.EnableDateCheckBox.CheckedChanged += EnableDateCheckBoxOnCheckedChanged;
                editMetadataForm.Location = new Point(Cursor.Position.X, Cursor.Position.Y);
                editMetadataForm.ShowDialog();
            }
            else
            {
              MessageBox.Show("Metadatatyp kan ej editeras!");
            }
        }

        /// <summary>
        /// Keeps the date picker in step with the enable checkbox: checking it enables the picker
        /// and resets it to the current time, clearing it disables the picker so saving stores an
        /// empty value. The picker is found by its control name, so nothing happens when no control
        /// has that name.
        /// </summary>
        private void EnableDateCheckBoxOnCheckedChanged(object sender, EventArgs eventArgs)
        {
            EditMetadataDateTimePicker datetimepicker = null;
            if (editMetadataForm != null)
            {
                var item = editMetadataForm.Controls["EditMetadataDateTimePicker"];
                if (item != null)
                {
                    datetimepicker = item as EditMetadataDateTimePicker;

                    if (editMetadataForm.EnableDateCheckBox.Checked) //avmarkerad "Ej angiven"
                    {
                        datetimepicker.Enabled = true;
                        datetimepicker.Value = DateTime.Now;
                    }

                    if (!editMetadataForm.EnableDateCheckBox.Checked) //markerad "Ej angiven"
                    {
                        datetimepicker.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the edited value from whichever control the dialog holds, found by control name,
        /// then saves it. A read-only textbox closes the dialog without saving, and text that fails
        /// the edit mask keeps the dialog open with a message. Saving refetches the folder item,
        /// sets the value by tag, saves and refreshes the metadata, closes the dialog, calls Update
        /// and refreshes the insert list.
        /// </summary>
        private void EditMetadataButtonOnClick(object sender, EventArgs eventArgs)
        {
            string value = "";
            if (editMetadataForm != null)
            {
                if (editMetadataForm.Controls["EditMetadataTextBox"] != null)
                {
                    Control ctrl = editMetadataForm.Controls["EditMetadataTextBox"];
                    var textbox = ctrl as EditMetadataTextbox;
                    if (textbox.ReadOnly)
                    {
                        editMetadataForm.Dispose();
                        editMetadataForm = null;
                        return;
                    }

                    // Integer, Float and String all take the text as entered, so the mask check is
                    // the only validation; a textbox of any other data type leaves value empty.
                    if (MatchString(textbox.Text, currentEditMetadataItem.MetaType.EditMask))
                    {
                        if (currentEditMetadataItem.MetaType.DataType == MdDataType.mdtFloat)
                        {
                            value = textbox.Text;
                        }
                        else if (currentEditMetadataItem.MetaType.DataType == MdDataType.mdtInteger)
                        {
                            value = textbox.Text;
                        }
                        else if (currentEditMetadataItem.MetaType.DataType == MdDataType.mdtString)
                        {
                            value = textbox.Text;
                        }
                    }
                    else
                    {
                        MessageBox.Show("The value does not match the required format!");
                        return;
                    }
                }
                else
                {
                    if (editMetadataForm.Controls["EditMetadataDatetimePicker"] != null)
                    {
                        Control ctrl = editMetadataForm.Controls["EditMetadataDatetimePicker"];
                        // An empty string is what gets saved as the no-date value.
                        if (editMetadataForm.EnableDateCheckBox.Checked == false) //markerad "Ej angiven"
                        {
                            value = string.Empty;
                        }
                        else
                        {
                            if (currentEditMetadataItem.MetaType.DataType == MdDataType.mdtDate)
                            {
                                var datetimepick = ctrl as EditMetadataDateTimePicker;
                                if (datetimepick != null)
                                {
                                    // Dates are saved in the yyyy-MM-dd pattern; DateTime values
                                    // add HH:mm:ss.
                                    value = datetimepick.Value.ToString("yyyy-MM-dd");
                                }
                            }
                            else if (currentEditMetadataItem.MetaType.DataType == MdDataType.mdtDateTime)
                            {
                                var datetimepick = ctrl as EditMetadataDateTimePicker;
                                if (datetimepick != null)
                                {
                                    value = datetimepick.Value.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                            }
                        }
                    }
                    else if (editMetadataForm.Controls["EditMetadataComboBox"] != null)
                    {
                        Control ctrl = editMetadataForm.Controls["EditMetadataComboBox"];
                        var combobox = ctrl as EditMetadataComboBox;
                        // A typed entry in a DropDown combobox has no selected item, so the typed
                        // text is used instead.
                        if (combobox.SelectedItem == null)
                        {
                            value = combobox.Text;
                        }
                        else
                        {
                            value = combobox.SelectedItem.ToString();
                        }
                    }
                }
            }

            if (editMetadataForm != null)
            {
                // The item is fetched again instead of reusing the one from ShowEditMetadataForm,
                // and the value is written through the fresh metadata under the stored tag.
                IFolderItem item = GetInstance().GetRefreshedFolderItem();
                IMetadata metadata = item.Metadata;
                string tag = currentEditMetadataItem.MetaType.Tag;
                metadata[tag].Value = value;
                // Save persists the change, and Refresh rereads the metadata before the sheet and
                // the insert list are updated.
                item.Metadata.Save();
                item.Metadata.Refresh();
                editMetadataForm.Dispose();
                editMetadataForm = null;
                Update();
                RefreshInsertFormList();
            }
        }

        /// <summary>
        /// Returns true when editType occurs in flags; a linear search with the same result as
        /// flags.Contains.
        /// </summary>
        private bool MatchFlags(List<MdEditType> flags, MdEditType editType)
        {
            bool result = false;
            foreach (var value in flags)
            {
                if (value == editType)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks src against an edit mask turned into a regular expression: # is a digit, &amp; a
        /// word character, ? any one character, % any run, and every other character is copied
        /// unchanged and keeps any regex meaning it has. The regex is not anchored, so a match
        /// anywhere passes: mask ##-&amp; becomes \d{1}\d{1}-\w{1}, which accepts 12-a and also
        /// x12-ab.
        /// </summary>
        private bool MatchString(string src, string mask)
        {
            string trimmedMask = string.Empty;
            //Actually, if mask and src are both Empty they do match, but let's skip wasting CPU for such a relatively rare eventuality.
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(mask))
            {
                // Empty text or an empty mask counts as a match, so an empty value always passes
                // validation.
                return true;
            }

            //Convert mask special characters #, &, ? and % to regular expression syntax.
            foreach (var c in mask.ToCharArray())
            {
                switch (c)
                {
                    case '#':
                        {
                            trimmedMask = trimmedMask + "\\d{1}";
                            continue;
                        }
                    case '&':
                        {
                            trimmedMask = trimmedMask + "\\w{1}";
                            continue;
                        }
                    case '?':
                        {
                            trimmedMask = trimmedMask + ".{1}";
                            continue;
                        }
                    case '%':
                        {
                            trimmedMask = trimmedMask + ".*";
                            continue;
                        }

                    // $ leaves the switch like any unlisted character and is appended below, where
                    // it acts as a regex end anchor.
                    case '$':
                        break;
                }

                trimmedMask += c;
            }

            // A mask whose copied characters form an invalid pattern, such as an unmatched
            // parenthesis, makes the Regex constructor throw ArgumentException.
            var re = new System.Text.RegularExpressions.Regex(trimmedMask);
            return re.IsMatch(src);
        }
    }
}

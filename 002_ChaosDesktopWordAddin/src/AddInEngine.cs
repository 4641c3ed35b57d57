/*
 * Acts as the central static hub of the Word add-in. A single engine instance is created on first
 * use and pairs a document manager, which maps file paths to folder items, with a Word wrapper
 * object. Ribbon commands go through that instance: inserting metadata fields, editing metadata
 * values, building job documents tables and starting the external kernel program. Settings,
 * project list files and drive mappings come from current-user registry values, and machine-wide
 * search paths are copied into the current-user key before the instance is built. To edit a value,
 * the code finds the metadata name in a Word field at the cursor and builds a form whose control
 * depends on data type and edit type; the form's button then checks the value, saves it, refreshes
 * the item and updates the fields and the open insert list. Most public entry points catch every
 * exception and show it in a message box instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Bratenix.ChaosKernel.Api;
using Bratenix.ChaosProjectKernal;
using Bratenix.NamingConvention.Api;
using ChaosDesktopCommonCode.Classes;
using ChaosDesktopWordAddin.Language;
using ComboboxMetadataCustom = ChaosDesktopCommonCode.EditMetadataComboBox;
using EditMetadataDatePicker = ChaosDesktopCommonCode.EditMetadataDateTimePicker;

namespace ChaosDesktopWordAddin
{
    /// <summary>
    /// The AddInEngine object is a singleton, bringing together all the parts of the Chaos functions for Chaos Desktop (AddIn) for Word.
    /// </summary>
    public class AddInEngine
    {
        #region Prefix for Metadatavalues

        /// <summary>
        /// The Word field name of a metadata item is this prefix plus the encoded tag. The cursor
        /// routines look for the prefix in a field code and strip it to get the tag back. For
        /// example, the tag "Doc Nr" gives the name "ChaosMetadata_Doc_x0020_Nr".
        /// </summary>
        public const string MetadataPrefix = "ChaosMetadata_";
        #endregion Prefix for Metadatavalues

        #region Labels of fields, tables and settings
        public const string FIELDINDICATOR = "\"";
        public const string FIELDEND = " \"";
        public const string REFLABEL = WordObject.JobnameLabel;
        public const string PROPLABEL = "DOCPROPERTY";
        public const string CDDocREFLABEL = "_CDDocREF";
        public const string TEMPLATEPOSTFIX = ".tmp";
        public const string WORDDOCEXT = ".docx";
        public const string CDJOBDOCUMENTTABLESUFFIX = WordObject.CDJobDocumentTableSuffix;
        /// <summary>
        /// Has the same value as CDJOBDOCUMENTTABLESUFFIX. JobDocumentTableSettings finds a job's
        /// existing table by a title equal to the job name followed by this suffix.
        /// </summary>
        public const string CHAOSJOBDOCUMENTTABLESUFFIX = CDJOBDOCUMENTTABLESUFFIX;
        public const string NAMINGCONVENTIONVERSION = "UseNamingConventionsVer2";
        public const string NAMINGCONVENTIONVERSION1 = "Off";
        public const string NAMINGCONVENTIONXML = "NamingConventionsXmlString";
        public const string CREATE_HYPERLINKS_EXPLICITLY_DISABLED = "CreateHyperlinks";
        #endregion Labels of fields, tables and settings

        #region Field declarations
        /// <summary>
        /// The one shared engine. GetInstance creates it and CloseInstance clears it, and every
        /// static command reaches DocMan and OfficeAppObj through it.
        /// </summary>
        private static AddInEngine _thisObject;
        /// <summary>
        /// Turns a local path into a folder item whose Config and Metadata can be refreshed and
        /// saved. CloseInstance calls ShutDown on it before dropping it.
        /// </summary>
        public CDocManager DocMan;
        /// <summary>
        /// Set to a WordObject in GetInstance. Inserting fields, updating fields and creating or
        /// filling job documents tables are all passed on to it.
        /// </summary>
        public BaseObject OfficeAppObj;
        /// <summary>
        /// Kept across calls so that reopening the insert window reuses the same form, and so that
        /// UpdateListView can refresh its list after a value is edited.
        /// </summary>
        private FormInsertMetadata _formInsertMetadata;
        /// <summary>
        /// Rebuilt on each EditMetadata call, with the previous form disposed first.
        /// EditMetadataButton_Click disposes it and sets it to null when it finishes, and a null
        /// value tells that handler to stop without saving.
        /// </summary>
        private FormEditMetadata _formEditMetadata;
        /// <summary>
        /// Holds the item chosen in EditMetadata. The button handler reads its MetaType for the
        /// edit mask, the data type and the tag under which the new value is saved.
        /// </summary>
        private IMetadataItem _editingMetadataItem;
        public const string CommonProjects = "CommonProjects";
        public const string LocalProjects = "LocalProjects";
        /// <summary>
        /// Reads and writes the Project property of the common code's engine, so both engines see
        /// the same project object.
        /// </summary>
        public static Bratenix.ChaosProjectKernal.Project Project { get => ChaosDesktopCommonCode.AddInEngine.Project; set => ChaosDesktopCommonCode.AddInEngine.Project = value; }
        #endregion Field declarations

        #region Constructor 'AddInEngine'

        /// <summary>
        /// Has an empty body. GetInstance fills DocMan and OfficeAppObj through an object
        /// initializer.
        /// </summary>
        public AddInEngine()
        {
        }
        #endregion Constructor 'AddInEngine'

        #region Static methods

        /// <summary>
        /// Builds a name that holds only ASCII letters, digits and "_xHHHH_" escapes. Underscores
        /// in the tag are escaped as well, as "_x005F_", so a literal underscore survives the round
        /// trip through DecodeWordName. For example, "Rev. A" becomes "Rev_x002E__x0020_A".
        /// </summary>
        public static string EncodeWordName(string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                return tag;
            }

            // The capacity is only the input length. Each escaped character takes seven
            // characters, so the builder grows when the tag holds any such character.
            StringBuilder result = new StringBuilder(tag.Length);
            foreach (char c in tag)
            {
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'))
                {
                    result.Append(c);
                }
                else
                {
                    // Every character outside A-Z, a-z and 0-9 becomes "_x" plus its uppercase hex
                    // code in four digits and "_", the form XmlConvert.DecodeName reads back. For
                    // example, a space (0x20) becomes "_x0020_" and "Æ" (0xC6) becomes "_x00C6_".
                    // The result is used as part of a Word field or bookmark name.
                    result.AppendFormat("_x{0:X4}_", (int)c);
                }
            }

            return result.ToString();
        }

        public static string DecodeWordName(string encoded)
        {
            // Reverses EncodeWordName through XmlConvert.DecodeName, which turns each "_xHHHH_"
            // sequence back into its character. Null and empty input are returned unchanged.
            return string.IsNullOrEmpty(encoded) ? encoded : XmlConvert.DecodeName(encoded);
        }

        /// <summary>
        /// Reads a value from the current-user General key of the add-in. A missing key, a missing
        /// value and an empty string all give defaultValue, and non-string values come back in
        /// their string form.
        /// </summary>
        public static string GetRegistryGeneralValue(string valueName, string defaultValue)
        {
            var result = string.Empty;
            var general = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ChaosDesktopWordAddin\General");
            if (general != null)
            {
                result = Convert.ToString(general.GetValue(valueName));
            }
            // Convert.ToString returns an empty string for null, so a missing value also lands
            // here and is replaced by the default.
            if (result == string.Empty)
            {
                result = defaultValue;
            }
            return result;
        }
        /// <summary>
        /// Opens the WordAddin key read-only. A stored value goes through Convert.ToBoolean: a
        /// DWORD of 0 gives false, any other number gives true, and the strings "True" and "False"
        /// are parsed. Any other string makes the conversion throw to the caller.
        /// </summary>
        public static bool GetRegistryWordAddinValue(string valueName, bool defaultValue)
        {
            bool result = defaultValue;
            var general = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ChaosDesktopWordAddin\WordAddin", false);
            if (general != null)
            {
                var value = general.GetValue(valueName);
                if (value != null)
                {
                    result = Convert.ToBoolean(value);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the value as a DWORD under the WordAddin key. If that key does not exist, nothing
        /// is written and nothing is reported. Any exception is thrown again, wrapped in a Danish
        /// message that names the value and the value name.
        /// </summary>
        public static void SetRegistryWordAddinValue(string valueName, bool value)
        {
            try
            {
                RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ChaosDesktopWordAddin\WordAddin", true);
                registryKey?.SetValue(valueName, value, RegistryValueKind.DWord);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Kunne ikke sætte '{0}' i '{1}' registreringsnøglen.", value, valueName), e);
            }
        }

        /// <summary>
        /// Works the same way as GetRegistryGeneralValue but reads the current-user SelectServer
        /// key. Missing or empty values give defaultValue.
        /// </summary>
        public static string GetRegistryProjectWiseValue(string keyName, string defaultValue)
        {
            var result = string.Empty;
            var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Bentley\ProjectWise\SelectServer");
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
        /// A null value writes nothing and returns true. Otherwise the SelectServer key is opened
        /// for writing, or created if it is missing, and the value is stored with the given kind.
        /// Failures are thrown wrapped, so every path that returns gives true.
        /// </summary>
        public static bool SetRegistryProjectWiseValue(string keyName, string value, RegistryValueKind valueKind)
        {
            if (value == null)
            {
                return true;
            }
            try
            {
                var key = Registry.CurrentUser;
                var subKey = key.OpenSubKey(@"SOFTWARE\Bentley\ProjectWise\SelectServer", true);

                if (subKey == null)
                {
                    subKey = key.CreateSubKey(@"SOFTWARE\Bentley\ProjectWise\SelectServer");
                }

                subKey?.SetValue(keyName, value, valueKind);

            }
            catch (Exception e)
            {
                throw new Exception(@"Kunne ikke sætte '" + value + @"'-værdien i '" + keyName, e);
            }
            return true;
        }

        /// <summary>
        /// OurProjectsFile names the local project file, and OurProjectsFileCommon holds a
        /// semicolon-separated list of common files. Empty entries are dropped, so "a.txt;;b.txt"
        /// gives two common tabs. A missing file gives an empty project list and the default tab
        /// caption, and the local tab is returned in every case.
        /// </summary>
        public static void GetChaosDesktopProjects(out ChaosProjectsTabData localChaosProjects, out List<ChaosProjectsTabData> commonChaosProjects)
        {
            string localName = string.Empty;
            List<ChaosProject> projects;
            string local = AddInEngine.GetRegistryGeneralValue("OurProjectsFile", string.Empty);
            string[] commonFilesList = AddInEngine.GetRegistryGeneralValue("OurProjectsFileCommon", string.Empty).Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> commonfiles = commonFilesList.ToList();
            projects = new List<ChaosProject>();
            GetProjectInfoFromFile(local, ref projects, out localName);
            localChaosProjects = new ChaosProjectsTabData { TabName = localName != string.Empty ? localName : TextStringsResources.my_projects, Projects = projects };

            commonChaosProjects = new List<ChaosProjectsTabData>();

            foreach (string common in commonfiles)
            {
                // Each file gets a fresh list, because GetProjectInfoFromFile only appends to the
                // list it is given and each tab keeps its own list.
                projects = new List<ChaosProject>();
                GetProjectInfoFromFile(common, ref projects, out localName);
                ChaosProjectsTabData commonTab = new ChaosProjectsTabData { TabName = localName != string.Empty ? localName : TextStringsResources.common_projects, Projects = projects };
                commonChaosProjects.Add(commonTab);
            }
        }

        /// <summary>
        /// Parses a project list file read with the system default ANSI encoding. Blank lines are
        /// skipped. "##Projects" is followed by an optional "#Header Name" line that sets the tab
        /// caption. Each project is a line wrapped in « and », followed by a "#Path" line. For
        /// example, the lines "«Alpha»" and "#Path P:\Alpha" add the project Alpha with the path
        /// P:\Alpha. A file that does not exist leaves the list and the name untouched, apart from
        /// setting the name to empty.
        /// </summary>
        static void GetProjectInfoFromFile(string localfile, ref List<ChaosProject> projects, out string localName)
        {
            localName = string.Empty;
            if (File.Exists(localfile))
            {
                string line;
                using (var reader = new StreamReader(localfile, Encoding.Default))
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (!String.IsNullOrEmpty(line))
                        {
                            // Get Header
                            if (line.Trim() == "##Projects")
                            {
                                // The line after "##Projects" is consumed as the header line. If
                                // it does not start with "#Header", the tab name stays empty and
                                // that line is still checked as a project entry below.
                                line = reader.ReadLine();
                                if (line != null && line.StartsWith("#Header"))
                                {
                                    // Every "#Header" in the line is removed and the rest is
                                    // trimmed, so "#Header  Team A " gives "Team A".
                                    localName = line.Replace("#Header", string.Empty).Trim();
                                }
                            }

                            // After a header was read, line holds that header text. Because it
                            // does not start with «, it is not taken as a project.
                            if (line != null && line.StartsWith(@"«") && line.EndsWith(@"»"))
                            {
                                // All « and » characters are removed and the rest is trimmed, so
                                // "« Alpha »" gives the name "Alpha".
                                string projectName = line.Replace(@"«", string.Empty).Replace(@"»", string.Empty).Trim();
                                string projectPath = string.Empty;
                                // The path is taken from the line right after the name, or else
                                // from the line after that. Both lines are consumed here, so
                                // neither is read as the start of another project. A project with
                                // neither line gets an empty path.
                                line = reader.ReadLine();
                                if (line != null && line.StartsWith("#Path"))
                                {
                                    projectPath = line.Replace("#Path", string.Empty).Trim();
                                }
                                else
                                {
                                    // At end of file, line stays null and reading stops, so the
                                    // project is still added with an empty path.
                                    line = line == null ? null : reader.ReadLine();
                                    if (line != null && line.StartsWith("#Path"))
                                    {
                                        projectPath = line.Replace("#Path", string.Empty).Trim();
                                    }
                                }
                                projects.Add(new ChaosProject { Name = projectName, Path = projectPath });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the tag and description to the Word wrapper. Any failure is shown in a message
        /// box instead of being thrown.
        /// </summary>
        public static void InsertColumnHeader(string tag, string desc)
        {
            try
            {
                GetInstance().OfficeAppObj.InsertColumnHeader(tag, desc);
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + "InsertColumnHeader " + TextStringsResources.failed + e.Message);
            }
        }

        /// <summary>
        /// Copies only SearchPathStandardTools from the machine-wide Paths key to the current-user
        /// key, creating the user key if needed. If the machine value is missing, GetValue returns
        /// null and SetValue throws. That exception, like every other one here, is swallowed, so
        /// nothing is copied.
        /// </summary>
        private static void InitializeCommonRegistrySearchPaths()
        {
            try
            {
                using (RegistryKey searchPathAllRegistryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ChaosDesktop\Paths", false))
                {
                    if (searchPathAllRegistryKey != null)
                    {
                        RegistryKey writeSearchPathsToRegistryKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ChaosDesktop\paths", true);
                        if (writeSearchPathsToRegistryKey == null)
                        {
                            writeSearchPathsToRegistryKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ChaosDesktop\paths", true);
                        }
                        if (writeSearchPathsToRegistryKey != null)
                        {
                            object value = searchPathAllRegistryKey.GetValue(@"SearchPathStandardTools");
                            writeSearchPathsToRegistryKey.SetValue(@"SearchPathStandardTools", value);

                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Reads SearchPathStandardTools under both the machine and the user Paths key and tries to
        /// parse each one as a DateTime. A value that is missing or cannot be parsed stays at
        /// DateTime.MinValue. The method returns true, and copies the value, only when the machine
        /// value parses and the user value is missing, cannot be parsed or holds an earlier date.
        /// </summary>
        private static bool IsCommonRegistrySearchPathsModifiedToday()
        {
            RegistryKey local;
            RegistryKey user;

            DateTime localDate = DateTime.MinValue;
            DateTime userDate = DateTime.MinValue;

            try
            {
                local = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ChaosDesktop\PATHS", false);
                try
                {
                    if (local != null)
                    {
                        object value = local.GetValue(@"SearchPathStandardTools");
                        if (value != null)
                        {
                            DateTime.TryParse(value.ToString(), out localDate);
                        }
                    }
                }
                finally
                {
                    local?.Dispose();
                }
            }
            catch
            {
                // If the machine key cannot be opened, the method returns false at once, so no
                // copy is made and the user key is not read.
                return false;
            }

            try
            {
                user = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ChaosDesktop\PATHS", false);
                try
                {
                    if (user != null)
                    {
                        object value = user.GetValue(@"SearchPathStandardTools");
                        if (value != null)
                        {
                            DateTime.TryParse(value.ToString(), out userDate);
                        }
                    }
                }
                finally
                {
                    user?.Dispose();
                }
            }
            catch
            {
                // ignored
            }

            // For example, if the machine value parses to a later date than the user value, the
            // value is copied and true is returned. If both hold the same date, or the machine
            // value does not parse, false is returned and nothing changes.
            if (localDate > DateTime.MinValue)
            {
                if (userDate == DateTime.MinValue || localDate > userDate)
                {
                    InitializeCommonRegistrySearchPaths();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the date comparison first on every call, because it comes first in the condition
        /// and may itself copy SearchPathStandardTools. When it returns true, or when the user
        /// Paths key is missing, all three search path values are then copied from the machine key.
        /// A missing machine key means nothing is copied. An exception here is not caught in this
        /// method; it ends GetInstance before the instance is created.
        /// </summary>
        private static void InitializeRegistrySearchPaths()
        {
            // Hvis search paths er tilgængelige på maskinen
            RegistryKey addinRegistry = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ChaosDesktop\Paths", true);

            if (IsCommonRegistrySearchPathsModifiedToday() || addinRegistry == null)
            {
                // Ved første opstart, hvor programmet er aktivt, kopieres de fælles registry-nøgler til fælles registry-placering
                RegistryKey commonRegistry = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ChaosDesktop\Paths", false);
                if (commonRegistry != null)
                {
                    if (addinRegistry == null)
                    {
                        addinRegistry = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ChaosDesktop\Paths", true);
                    }

                    // value af registry-nøgle
                    if (addinRegistry != null)
                    {
                        object value = commonRegistry.GetValue(@"SearchPathStandardTools");
                        addinRegistry.SetValue(@"SearchPathStandardTools", value);

                        value = commonRegistry.GetValue(@"SearchPathStylesheets");
                        addinRegistry.SetValue(@"SearchPathStylesheets", value);

                        value = commonRegistry.GetValue(@"SearchPathStandards");
                        addinRegistry.SetValue(@"SearchPathStandards", value);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the engine on the first call: it copies the search paths, then builds the
        /// document manager and the Word wrapper. If anything throws, a message is shown and
        /// _thisObject stays null. GetInstance then returns null, and the next call tries again.
        /// Callers dereference the result right away and rely on their own catch blocks for that
        /// case.
        /// </summary>
        public static AddInEngine GetInstance()
        {
            try
            {
                if (_thisObject == null)
                {
                    InitializeRegistrySearchPaths();
                    _thisObject = new AddInEngine { DocMan = new CDocManager { LicenseKey = @"LICENSE-KEY-PLACEHOLDER" }, OfficeAppObj = new WordObject() };
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(@"Kunne ikke oprette singleton-objektet, der indeholder al programlogik. Der er måske problemer med ProjectWise-serverforbindelsen." + e.Message);
            }
            return _thisObject;
        }

        /// <summary>
        /// Drops the Word wrapper, shuts down the document manager and clears the instance, in that
        /// order. The next GetInstance builds a new engine and copies the registry search paths
        /// again.
        /// </summary>
        public static void CloseInstance()
        {
            try
            {
                if (_thisObject == null)
                {
                    return;
                }
                _thisObject.OfficeAppObj = null;
                if (_thisObject.DocMan != null)
                {
                    _thisObject.DocMan.ShutDown();
                    _thisObject.DocMan = null;
                }
                _thisObject = null;
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"CloseInstance " + TextStringsResources.failed + e.Message);
            }
        }

        /// <summary>
        /// Looks up the folder item for the active document's local full name. The config is
        /// refreshed before the metadata, so newly fetched metafield settings apply to the values.
        /// If there is no active document, the path is empty. On a failure a message is shown, and
        /// the item found so far, possibly null, is returned.
        /// </summary>
        public IFolderItem GetRefreshedFolderItem()
        {
            IFolderItem folderItem = null;
            try
            {
                // refreshing kan eksempelvis være nødvendigt, hvis man henter nye metafields-konfigurationer fra serveren,
                // udført ved hjælp af værktøjerne i ribbon-objektet
                folderItem = GetInstance().DocMan.FolderItemFromPath(GetCurrentDocumentFullName());
                folderItem?.Config?.Refresh();
                folderItem?.Metadata?.Refresh();
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"GetRefreshedFolderItem " + TextStringsResources.failed + e.Message);
            }
            return folderItem;
        }

        /// <summary>
        /// Unlike the overload without a path, a failure to refresh the metadata is swallowed, so a
        /// found item is still returned. If the config refresh throws, the outer catch shows a
        /// message but still returns the item that was already found.
        /// </summary>
        public IFolderItem GetRefreshedFolderItem(string path)
        {
            IFolderItem folderItem = null;
            try
            {
                // refreshing kan eksempelvis være nødvendigt, hvis man henter nye metafields-konfigurationer fra serveren,
                // udført ved hjælp af værktøjerne i ribbon-objektet
                folderItem = GetInstance().DocMan.FolderItemFromPath(path);
                if (folderItem != null)
                {
                    folderItem.Config?.Refresh();
                    try
                    {
                        folderItem.Metadata?.Refresh();
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"GetRefreshedFolderItem " + TextStringsResources.failed + e.Message);
            }
            return folderItem;
        }

        /// <summary>
        /// Maps a path to a local folder. A string that Uri cannot parse makes the method return
        /// rawPath unchanged from the catch. An existing folder is returned as it is. Otherwise
        /// each mapped drive letter H, G and T is tried in that order, and the first folder that
        /// exists is returned. If nothing matches, the result is the last candidate built, or an
        /// empty string when no mapped folder exists.
        /// </summary>
        public static string GetFileLocalPath(string rawPath)
        {
            try
            {
                string fileLocalPath;
                Uri rawUri = new Uri(rawPath);

                if (Directory.Exists(rawPath))
                {
                    return rawPath;
                }
                string result = string.Empty;
                List<string> drives = new List<string>();
                drives.Add(@"H");
                drives.Add(@"G");
                drives.Add(@"T");
                foreach (string drive in drives)
                {
                    using (RegistryKey driveKey = Registry.CurrentUser.OpenSubKey(@"Software\ChaosDesktop\Mapping", false))
                    {
                        // If the Mapping key is missing, this line throws and the outer catch
                        // returns rawPath unchanged. A drive letter without a value is skipped, so
                        // the later drive letters are still tried.
                        string driveValue = driveKey.GetValue(drive)?.ToString();
                        if (!string.IsNullOrEmpty(driveValue) && Directory.Exists(driveValue))
                        {
                            int counter = 0;
                            // The URI's local path is split on '/' and joined again with
                            // backslashes, and each attempt drops the leading segment. For
                            // example, with the mapped folder D:\Map and the local path
                            // /sites/proj/docs, the candidates are D:\Map\sites\proj\docs (twice,
                            // because the first segment is empty), then D:\Map\proj\docs and then
                            // D:\Map\docs.
                            Queue<string> somequeue = new Queue<string>(rawUri.LocalPath.Split(new char[] { '/' }));
                            do
                            {
                                fileLocalPath = String.Join(@"\", somequeue);
                                // A backslash is added when the joined text does not already start
                                // with one, so "proj\docs" becomes "\proj\docs". Text that already
                                // starts with a backslash, where IndexOf gives 0, is left alone.
                                if (fileLocalPath.IndexOf(@"\") > 0 || fileLocalPath.IndexOf(@"\") < 0)
                                {
                                    fileLocalPath = @"\" + fileLocalPath;
                                }
                                result = string.Format(@"{0}{1}", driveValue, fileLocalPath);
                                if (Directory.Exists(result))
                                {
                                    return result;
                                }
                                somequeue.Dequeue();
                                // The counter limits the attempts for each drive letter, and the
                                // message below appears once it reaches 256.
                                counter++;
                            } while (somequeue != null && (somequeue.Count() > 0 && counter <= 256));
                            if (counter >= 256)
                            {
                                MessageBox.Show(@"Der opstod en overflow-fejl i funktionen 'MapURItoLocalPath' med drevbogstavet: " + drive);
                            }
                        }
                    }
                }
                return result;
            }
            catch
            {
                return rawPath;
            }
        }

        /// <summary>
        /// Maps the folder of the active document, that is its Path, not its full name. Any
        /// failure, including having no active document, shows a message and returns an empty
        /// string.
        /// </summary>
        static string GetFileLocalPath()
        {
            try
            {
                return GetFileLocalPath(WordObject.WordApplication.ActiveDocument.Path);
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.get_file_local_path_failed + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Works like GetFileLocalPath but for a file. A URI that is already a file path, such as
        /// "C:\Docs\a.docx", is returned unchanged. Otherwise candidates are checked with
        /// File.Exists against the mapped drive folders. A string that Uri cannot parse returns
        /// rawFullName from the catch.
        /// </summary>
        public static string GetFileLocalFullName(string rawFullName)
        {
            try
            {
                string fileLocalPath;
                Uri rawUri = new Uri(rawFullName);

                if (rawUri.IsFile)
                {
                    return rawFullName;
                }
                string result = string.Empty;
                List<string> drives = new List<string>();
                drives.Add(@"H");
                drives.Add(@"G");
                drives.Add(@"T");
                foreach (string drive in drives)
                {
                    using (RegistryKey driveKey = Registry.CurrentUser.OpenSubKey(@"Software\ChaosDesktop\Mapping", false))
                    {
                        string driveValue = driveKey.GetValue(drive)?.ToString();
                        if (!string.IsNullOrEmpty(driveValue) && Directory.Exists(driveValue))
                        {
                            int counter = 0;
                            Queue<string> somequeue = new Queue<string>(rawUri.LocalPath.Split(new char[] { '/' }));
                            do
                            {
                                fileLocalPath = String.Join(@"\", somequeue);
                                if (fileLocalPath.IndexOf(@"\") > 0 || fileLocalPath.IndexOf(@"\") < 0)
                                {
                                    fileLocalPath = @"\" + fileLocalPath;
                                }
                                result = string.Format(@"{0}{1}", driveValue, fileLocalPath);
                                if (File.Exists(result))
                                {
                                    return result;
                                }
                                somequeue.Dequeue();
                                counter++;
                            } while (somequeue != null && (somequeue.Count() > 0 && counter <= 256));
                            if (counter >= 256)
                            {
                                MessageBox.Show(@"Der opstod en overflow-fejl i funktionen 'GetFileLocalFullName' med drevbogstavet: " + drive);
                            }
                        }
                    }
                }
                return result;
            }
            catch
            {
                return rawFullName;
            }
        }
        /// <summary>
        /// Returns the full name of the folder-item that is represented by the active Word document.
        /// </summary>
        static string GetCurrentDocumentFullName()
        {
            string result = string.Empty;

            try
            {
                // With no document open, the result stays empty, and FolderItemFromPath is then
                // given an empty path by GetRefreshedFolderItem.
                if (WordObject.WordApplication.ActiveDocument != null)
                {
                    result = GetFileLocalFullName(WordObject.WordApplication.ActiveDocument.FullName);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.get_file_local_path_failed + e.Message);
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// A replacement for the "TagInsert"-method,
        /// that refreshes all the tag-values under the newly
        /// inserted header-column.
        /// </summary>
        public static void Update()
        {
            try
            {
                GetInstance().OfficeAppObj.Update();
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"Update " + TextStringsResources.failed + e.Message);
            }
        }

        /// <summary>
        /// Handles ItemActivate on the insert list, which fires on a single click. The hidden third
        /// subitem of the row holds the prefix plus the raw tag, so removing the prefix gives the
        /// tag to look the metadata up by. An empty value is replaced by the type description
        /// wrapped in « ». The field is then inserted under the prefix plus the encoded tag, and
        /// that name is what UpdateMetafieldFromCursor decodes later.
        /// </summary>
        static void ClickEventHandler(object sender, EventArgs e)
        {
            try
            {
                // Henter displayName uden præfiks
                string displayName = ((ListView)sender).SelectedItems[0].SubItems[2].Text.Replace(MetadataPrefix, string.Empty);

                var folderItem = AddInEngine.GetInstance().GetRefreshedFolderItem();
                var namePartsWithValuesNk2 = WordObject.GetNamePartsWithValuesNk2(folderItem);

                IMetadataItem currentMetadataItem = folderItem.Metadata[displayName];
                string value = WordObject.GetMetadataValue(currentMetadataItem, namePartsWithValuesNk2, true);
                string type = currentMetadataItem.MetaType.Description;

                if (string.IsNullOrEmpty(value))
                {
                    value = EmptyValue(type);
                }

                string item = MetadataPrefix + EncodeWordName(displayName);
                GetInstance().OfficeAppObj.Insert(item, value, type);

            }
            catch (Exception ex)
            {
                MessageBox.Show(TextStringsResources.function_call + @"ClickEventHandler " + TextStringsResources.failed + ex.Message);
            }
        }

        /// <summary>
        /// Builds the placeholder shown for an empty metadata value. For example, "Dato" becomes
        /// "«Dato»".
        /// </summary>
        public static string EmptyValue(string val)
        {
            return @"«" + val + @"»";
        }

        public static void UpdateJobDocumentsTable(bool includeHistory, bool includeSubJobs, bool includeEmptyParentDS)
        {
            // The hyperlink setting is read once before the worker starts, so the table fill and
            // the hyperlink pass that follows both use the same value.
            bool createHyperlinksEnabled = false;
            try
            {
                createHyperlinksEnabled = RibbonChaosDesktop.CreateHyperLinksEnabled;
                ProgressDialog progressDialog = new ProgressDialog();
                progressDialog.SetIndeterminate(true);

                // The table is built on a worker thread, started once the dialog is shown, while
                // ShowDialog blocks this thread with the progress dialog. The worker keeps its
                // exception for the handler below and closes the dialog on the dialog's thread
                // when it finishes.
                Exception error = null;
                var action = new Action(() =>
                {
                    try
                    {
                        GetInstance().OfficeAppObj.UpdateJobDocumentsTable(includeHistory, includeSubJobs, includeEmptyParentDS, createHyperlinksEnabled);
                    }
                    catch (Exception exc)
                    {
                        error = exc;
                    }
                    finally
                    {
                        // Invoke runs HideDialog on the thread that owns the dialog, which it must
                        // do because the worker cannot touch the form. The dialog's handle exists
                        // by this point, because the thread only starts from the Shown event.
                        progressDialog.Invoke(new MethodInvoker(progressDialog.HideDialog));
                    }
                });

                Thread thrd = new Thread(action.Invoke);
                // Starting the thread from Shown, and not before ShowDialog, makes sure the dialog
                // is on screen before the worker can finish and try to hide it.
                progressDialog.Shown += delegate { thrd.Start(); };

                // Blocks until the worker hides the dialog. Any error the worker caught is then
                // thrown here, on the calling thread, and reaches the catch below.
                progressDialog.ShowDialog();
                if (error != null)
                {
                    throw error;
                }
                // The hyperlinks are updated only after the table is filled and the dialog has
                // gone, and on the calling thread, not on the worker.
                if (createHyperlinksEnabled)
                {
                    GetInstance().OfficeAppObj.UpdateJobDocumentsHyperLinks(includeSubJobs);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"UpdateJobDocumentsTable " + TextStringsResources.failed + e.Message);
            }

        }

        /// <summary>
        /// Same as UpdateJobDocumentsTable() but without ProgressDialog
        /// </summary>
        public static void UpdateJobDocumentsTable2(bool includeHistory, bool includeSubJobs, bool includeEmptyParentDS)
        {
            try
            {
                // Does the same work as the dialog version, but fully on the calling thread.
                // JobDocumentTableSettings uses it right after creating a table again.
                bool createHyperlinksEnabled = RibbonChaosDesktop.CreateHyperLinksEnabled;
                GetInstance().OfficeAppObj.UpdateJobDocumentsTable(includeHistory, includeSubJobs, includeEmptyParentDS, createHyperlinksEnabled);
                if (createHyperlinksEnabled)
                {
                    GetInstance().OfficeAppObj.UpdateJobDocumentsHyperLinks(includeSubJobs);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"UpdateJobDocumentsTable " + TextStringsResources.failed + e.Message);
            }
        }

        /// <summary>
        /// Fills only the table with the given id and has no hyperlink pass afterwards. The setting
        /// is still passed so the table fill can use it.
        /// </summary>
        public static void UpdateJobDocumentsTable(string tableId, bool updateHistory, bool includeSubJobs, bool includeEmptyParentDS)
        {
            try
            {
                bool createHyperlinksEnabled = RibbonChaosDesktop.CreateHyperLinksEnabled;
                GetInstance().OfficeAppObj.UpdateJobDocumentsTable(tableId, updateHistory, includeSubJobs, includeEmptyParentDS, createHyperlinksEnabled);
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"UpdateJobDocumentsTable " + TextStringsResources.failed + e.Message);
            }
        }

        /// <summary>
        /// Shows the job documents table wizard for the document's job and makes the job's table anew in its place with the
        /// chosen columns, as Create does.
        /// </summary>
        public static void JobDocumentTableSettings()
        {
            try
            {
                FormCreateJobDocumentsTableWizard f = new FormCreateJobDocumentsTableWizard(WordObject.GetJob(), WordObject.GetMetadata());
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // Only the first table whose title equals the selected job's name plus the
                    // suffix is deleted. Its range is selected first, so the cursor is at that
                    // spot when CreateJobDocumentsTable inserts the new table.
                    Word.Table table = Globals.ThisAddIn.Application.ActiveDocument.Tables.Cast<Word.Table>().FirstOrDefault(t => t.Title == f.SelectedJob.Name + CDJOBDOCUMENTTABLESUFFIX);
                    if (table != null)
                    {
                        table.Range.Select();
                        table.Delete();
                    }
                    CreateJobDocumentsTable(f.SelectedJob, f.SelectedMetatypes);
                    // History is never included here. Sub-jobs and empty parents follow the
                    // wizard's choices, and the table is filled only if the wizard asked for it.
                    if (f.UpdateTable)
                        UpdateJobDocumentsTable2(false, f.IncludeSubJobs, f.IncludeEmptyParent);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"JobDocumentTableSettings " + TextStringsResources.failed + e.Message);
            }
        }

        public static string CreateJobDocumentsTable(IJob selectedJob, List<IMetaType> selectedMetatypes)
        {
            try
            {
                // Returns whatever the Word wrapper returns. On failure a message is shown and an
                // empty string is returned.
                return GetInstance().OfficeAppObj.CreateJobDocumentsTable(selectedJob, selectedMetatypes);
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"UpdateJobDocumentsTable-command " + TextStringsResources.failed + e.Message);
            }
            return string.Empty;
        }

        public static List<string> GetJobDocumentTableNames()
        {
            try
            {
                // On failure a message is shown and an empty list is returned, never null.
                return GetInstance().OfficeAppObj.GetJobDocumentTableNames();
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"GetJobDocumentTableNames-command " + TextStringsResources.failed + e.Message);
            }
            return new List<string>();
        }

        public static bool JobDocumentTableExists()
        {
            try
            {
                // On failure a message is shown and false is returned, the same answer as when no
                // table exists.
                return GetInstance().OfficeAppObj.JobDocumentTableExists();
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"UpdateJobDocumentsTable-command " + TextStringsResources.failed + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Fills out the given list view with chaos-metadata and displays it in Word.
        /// </summary>
        /// <param name="listView">The listview to display the metadata in.</param>
        /// <returns>The original listview, but now containing chaos metadata.</returns>
        static ListView PopulateList(ListView listView)
        {
            try
            {
                // If no folder item is found, the list keeps its old rows, but the sort order is
                // still set below.
                var folderItem = GetInstance().GetRefreshedFolderItem();
                if (folderItem != null)
                {
                    listView.BeginUpdate();
                    if (listView.Items.Count > 0)
                    {
                        listView.Items.Clear();
                    }
                    ListViewItem item;
                    var namePartsWithValuesNk2 = WordObject.GetNamePartsWithValuesNk2(folderItem);

                    listView.View = View.Details;
                    // Each metadata item becomes one row: the description as the item text, the
                    // resolved value, and the prefix plus the raw tag as a third subitem. The list
                    // shows only two columns, so the third subitem is hidden, but
                    // ClickEventHandler reads it at index 2 and must stay in step with this order.
                    foreach (IMetadataItem metadata in folderItem.Metadata)
                    {
                        item = new ListViewItem(metadata.MetaType.Description);
                        string value = WordObject.GetMetadataValue(metadata, namePartsWithValuesNk2, true);

                        item.SubItems.Add(value);
                        item.SubItems.Add(MetadataPrefix + metadata.MetaType.Tag);
                        listView.Items.Add(item);
                    }
                }
                // Ascending sort orders the rows by the item text, that is by description.
                listView.Sorting = SortOrder.Ascending;
                listView.EndUpdate();
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"PopulateList " + TextStringsResources.failed + e.Message);
            }
            return listView;
        }

        /// <summary>
        /// Constructs a listview that can list chaos metadata.
        /// </summary>
        /// <returns>A constructed listview.</returns>
        private static ListView ConstructListView()
        {
            ListView listView = new ListView();
            try
            {
                // A width of -1 makes each column as wide as its widest item once the list has
                // been filled.
                listView.Columns.Add(TextStringsResources.column_metadata_name, -1, HorizontalAlignment.Left);
                listView.Columns.Add(TextStringsResources.column_metadata_value, -1, HorizontalAlignment.Left);

                // With one-click activation, a single click on a row raises ItemActivate, so
                // clicking a row inserts that metadata field at once.
                listView.Activation = ItemActivation.OneClick;
                listView.Dock = DockStyle.Fill;
                listView.FullRowSelect = true;
                listView.ItemActivate += ClickEventHandler;
                // The list is filled before it is returned, so the form gets a list that already
                // holds rows.
                listView = PopulateList(listView);

                return listView;
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"ConstructListView " + TextStringsResources.failed + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Refreshes the rows of the open insert window after a value has been edited. It returns
        /// quietly when the window is missing, disposed or has no handle yet. When called from
        /// another thread, the refresh is queued to the window's thread with BeginInvoke.
        /// </summary>
        void UpdateListView()
        {
            if (_formInsertMetadata == null || _formInsertMetadata.IsDisposed || !_formInsertMetadata.IsHandleCreated)
            {
                return;
            }
            var listView = _formInsertMetadata.Controls.OfType<ListView>().FirstOrDefault();
            if (listView == null)
            {
                return;
            }
            if (_formInsertMetadata.InvokeRequired)
            {
                _formInsertMetadata.BeginInvoke(new Action(() => { PopulateList(listView); }));
            }
            else
            {
                PopulateList(listView);
            }
        }

        /// <summary>
        /// Creates the insert window the first time, and again after it has been closed and
        /// disposed. Otherwise it fills the existing list again. The window is then placed at the
        /// mouse pointer and brought to the front, and Update refreshes the fields in the document.
        /// </summary>
        private void InsertMetadataWindow()
        {
            try
            {
                if (_formInsertMetadata == null || _formInsertMetadata.IsDisposed)
                {
                    _formInsertMetadata = new FormInsertMetadata { Text = TextStringsResources.insert_metadata_title };
                    if (_formInsertMetadata != null)
                    {
                        var createdList = ConstructListView();
                        // These headers replace the generic column titles set by
                        // ConstructListView.
                        createdList.Columns[0].Text = TextStringsResources.insert_metadata_name_column;
                        createdList.Columns[1].Text = TextStringsResources.insert_metadata_value_column;

                        _formInsertMetadata.Controls.Add(createdList);
                        _formInsertMetadata.Size = createdList.Size;
                    }
                }
                else
                {
                    var listView = _formInsertMetadata.Controls.OfType<ListView>().FirstOrDefault();
                    if (listView != null)
                    {
                        PopulateList(listView);
                    }
                }
                if (_formInsertMetadata != null)
                {
                    _formInsertMetadata.Location = new Point(Cursor.Position.X, Cursor.Position.Y);
                    _formInsertMetadata.Show();
                    _formInsertMetadata.Focus();
                }
                Update();

            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"ConstructListView " + TextStringsResources.failed + e.Message);
            }
        }

        public static void Insert()
        {
            try
            {
                // Goes through GetInstance because the window field is an instance field of the
                // engine.
                GetInstance().InsertMetadataWindow();
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"Insert " + TextStringsResources.failed + e.Message);
            }
        }

        /// <summary>
        /// Starts the kernel program with the argument Path, followed by the document's quoted
        /// folder if the document manager knows that folder. For example, the folder C:\Jobs\A
        /// gives the arguments Path "C:\Jobs\A". The program path is taken from the current-user
        /// value, then the machine-wide value, then a built-in default that includes its own
        /// quotes. Without the current-user ChaosDesktop key, nothing is started.
        /// </summary>
        public static void StartProgram()
        {
            try
            {
                string path = @"Path";
                string sectionPath = GetFileLocalPath();
                if (!String.IsNullOrEmpty(sectionPath))
                {
                    var folderItem = GetInstance().DocMan.FolderItemFromPath(sectionPath);
                    if (folderItem != null)
                    {
                        // (char)34 is the double quote, so a folder path with spaces stays a
                        // single argument.
                        path = path + @" " + (char)34 + sectionPath + (char)34;
                    }
                }

                RegistryKey localDataRootKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ChaosDesktop");
                if (localDataRootKey == null)
                {
                    return;
                }
                string kernelExePath = localDataRootKey.GetValue(@"KernelExePath")?.ToString();
                if (string.IsNullOrEmpty(kernelExePath))
                {
                    RegistryKey remoteDataRootKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ChaosDesktop");
                    if (remoteDataRootKey != null)
                    {
                        kernelExePath = remoteDataRootKey.GetValue(@"KernelExePath")?.ToString();
                    }
                    if (string.IsNullOrEmpty(kernelExePath))
                    {
                        kernelExePath = @"""C:\Program Files\Bratenix\ChaosDesktop\DesktopKernel.exe""";
                    }
                }

                executeProgram(kernelExePath, path);
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"StartProgram " + TextStringsResources.failed + e.Message);
            }
        }

        /// <summary>
        /// Uses shell execute, so the program can be any file or path the shell can open. Failures
        /// are shown in a message box instead of being thrown.
        /// </summary>
        static void executeProgram(string program, string args)
        {
            try
            {
                Process pl = new Process
                {
                    StartInfo =
                    {
                        FileName = program,
                        Arguments = args,
                        UseShellExecute = true
                    }
                };
                pl.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"executeProgram " + TextStringsResources.failed + e.Message);
            }
        }

        void EditMetadata(string name)
        {
            // Display the Edit metadata form.
            if (_formEditMetadata != null)
            {
                // The previous form is disposed before a new one is built, so only one edit form
                // exists at a time.
                _formEditMetadata.Dispose();
            }

            _formEditMetadata = new FormEditMetadata();
            // The date check box is shown only when a date picker is added below.
            _formEditMetadata.EnableDateCheckBox.Visible = false;
            _formEditMetadata.Text = @"Rediger metadata";

            var folderItem = GetInstance().GetRefreshedFolderItem();
            if (folderItem == null)
            {
                _formEditMetadata.Dispose();
                _formEditMetadata = null;
                return;
            }
            // Looks the metadata item up by the name decoded from the field, which is the metadata
            // tag.
            var currentMetadataItem = folderItem.Metadata[name];
            _editingMetadataItem = currentMetadataItem;
            bool isCreatedItems = false;

            // An item without a MetaType gets no control, so the method ends with the message that
            // there is nothing to edit.
            if (currentMetadataItem.MetaType != null)
            {


                // History values are always shown read-only, whatever their data or edit type.
                if (currentMetadataItem.MetaType.IsHistory)
                {
                    EditMetadataTextbox textbox = new EditMetadataTextbox(currentMetadataItem.MetaType.EditType,
                        currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value)
                    {
                        ReadOnly = true
                    };

                    _formEditMetadata.Controls.Add(textbox);
                    isCreatedItems = true;
                }
                else
                {

                    // For string data, these edit types get a text box. mdeFree is in this list
                    // but not in the read-only list, so it is the only type here whose box can be
                    // edited.
                    List<MdEditType> editTextbox = new List<MdEditType>()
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

                    // Edit types in this list get a read-only text box. Types that appear only
                    // here, such as mdeChoiceList, get a text box only when the user lacks modify
                    // rights. Otherwise they match neither the text box nor the combo box types,
                    // and the "nothing to edit" message is shown.
                    List<MdEditType> editTextboxReadOnly = new List<MdEditType>()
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

                    // A free list gets a DropDown combo box that also accepts typed text. A plain
                    // list gets DropDownList, which only allows entries from the list.
                    List<MdEditType> comboboxTypes = new List<MdEditType>() { MdEditType.mdeList, MdEditType.mdeFreeList };
                    // Numeric data uses a shorter list, so an automatic edit type on an integer or
                    // float has no text box, unless rights are missing.
                    List<MdEditType> editTextboxData = new List<MdEditType>() { MdEditType.mdeFree, MdEditType.mdeFixed, MdEditType.mdeIdentity };
                    List<MdEditType> editTextBoxReadOnly = new List<MdEditType>() { MdEditType.mdeFixed, MdEditType.mdeIdentity };
                    // For dates, the automatic today and file date types are shown read-only and
                    // never get a picker.
                    List<MdEditType> editTextBoxDisabled = new List<MdEditType>() { MdEditType.mdeAutoTodaysDate, MdEditType.mdeAutoFileDate };

                    MdDataType mdDataType = currentMetadataItem.MetaType.DataType;
                    switch (mdDataType)
                    {
                        case MdDataType.mdtString:
                            // A user without the right to change metadata gets a read-only text
                            // box for any edit type. For example, mdeFree with rights gives an
                            // editable box, and mdeFixed gives a read-only one.
                            if (InContainer(editTextbox, currentMetadataItem.MetaType.EditType) || !folderItem.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                            {
                                string value = currentMetadataItem.Value;
                                EditMetadataTextbox texbox;
                                if (InContainer(editTextboxReadOnly, currentMetadataItem.MetaType.EditType) || !folderItem.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                {
                                    texbox = new EditMetadataTextbox(currentMetadataItem.MetaType.EditType,
                                        currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, value) { ReadOnly = true };

                                }
                                else
                                {
                                    texbox = new EditMetadataTextbox(currentMetadataItem.MetaType.EditType,
                                        currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, value) { ReadOnly = false };
                                }
                                texbox.Location = new System.Drawing.Point(12, 12);
                                _formEditMetadata.Controls.Add(texbox);
                                isCreatedItems = true;
                            }
                            else if (InContainer(comboboxTypes, currentMetadataItem.MetaType.EditType))
                            {
                                ComboboxMetadataCustom fcb = new ComboboxMetadataCustom(currentMetadataItem.MetaType.EditType, currentMetadataItem.MetaType.DataType,
                                    currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value, currentMetadataItem.MetaType.List)
                                {
                                    DropDownStyle = currentMetadataItem.MetaType.EditType == MdEditType.mdeFreeList ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList,
                                    Location = new System.Drawing.Point(12, 12)
                                };

                                _formEditMetadata.Controls.Add(fcb);
                                isCreatedItems = true;
                            }

                            break;

                        // Applies the same rules as for strings, but with the numeric lists.
                        case MdDataType.mdtInteger:
                            if (InContainer(editTextboxData, currentMetadataItem.MetaType.EditType) || !folderItem.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                            {
                                EditMetadataTextbox textbox;
                                if (InContainer(editTextBoxReadOnly, currentMetadataItem.MetaType.EditType) || !folderItem.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                                {
                                    textbox = new EditMetadataTextbox(currentMetadataItem.MetaType.EditType,
                                        currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value) { ReadOnly = true };

                                }
                                else
                                {
                                    textbox = new EditMetadataTextbox(currentMetadataItem.MetaType.EditType,
                                        currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value) { ReadOnly = false };
                                }
                                textbox.Location = new System.Drawing.Point(12, 12);
                                _formEditMetadata.Controls.Add(textbox);
                                isCreatedItems = true;
                            }
                            else if (InContainer(comboboxTypes, currentMetadataItem.MetaType.EditType))
                            {
                                ComboboxMetadataCustom fcb = new ComboboxMetadataCustom(currentMetadataItem.MetaType.EditType, currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask,
                                    currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value, currentMetadataItem.MetaType.List)
                                {
                                    DropDownStyle =
                                        currentMetadataItem.MetaType.EditType == MdEditType.mdeFreeList
                                            ? ComboBoxStyle.DropDown
                                            : ComboBoxStyle.DropDownList,
                                    Location = new Point(12, 12)
                                };

                                _formEditMetadata.Controls.Add(fcb);
                                isCreatedItems = true;
                            }
                            break;

                        // Applies the same rules again, but read-only is set in the initializer.
                        // Text, date and time values are checked against the edit mask when the
                        // button is clicked.
                        case MdDataType.mdtFloat:
                            if (InContainer(editTextboxData, currentMetadataItem.MetaType.EditType) || !folderItem.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                            {
                                EditMetadataTextbox textbox = new EditMetadataTextbox(currentMetadataItem.MetaType.EditType,
                                    currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value)
                                {
                                    ReadOnly = InContainer(editTextBoxReadOnly, currentMetadataItem.MetaType.EditType) || !folderItem.EffectiveRights.HasPermission(PermissionType.canModifyMetadata),
                                    Location = new Point(12, 12)
                                };
                                _formEditMetadata.Controls.Add(textbox);
                                isCreatedItems = true;

                            }
                            else if (InContainer(comboboxTypes, currentMetadataItem.MetaType.EditType))
                            {
                                ComboboxMetadataCustom fcb = new ComboboxMetadataCustom(currentMetadataItem.MetaType.EditType, currentMetadataItem.MetaType.DataType,
                                    currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value, currentMetadataItem.MetaType.List)
                                {
                                    DropDownStyle = currentMetadataItem.MetaType.EditType == MdEditType.mdeFreeList ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList,
                                    Location = new System.Drawing.Point(12, 12)
                                };

                                _formEditMetadata.Controls.Add(fcb);
                                isCreatedItems = true;

                            }

                            break;
                        // Date-time values are always shown as a read-only text box, so the button
                        // handler keeps the stored value for them.
                        case MdDataType.mdtDateTime:
                            {
                                EditMetadataTextbox textbox = new EditMetadataTextbox(currentMetadataItem.MetaType.EditType,
                                    currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value)
                                {
                                    ReadOnly = true,
                                    Location = new System.Drawing.Point(12, 12)
                                };

                                _formEditMetadata.Controls.Add(textbox);
                                isCreatedItems = true;
                                break;
                            }
                        case MdDataType.mdtDate:
                            if (InContainer(editTextBoxDisabled, currentMetadataItem.MetaType.EditType) || !folderItem.EffectiveRights.HasPermission(PermissionType.canModifyMetadata))
                            {
                                EditMetadataTextbox textbox = new EditMetadataTextbox(currentMetadataItem.MetaType.EditType,
                                    currentMetadataItem.MetaType.DataType, currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, currentMetadataItem.Value) { ReadOnly = true, Location = new Point(12, 12) };
                                _formEditMetadata.Controls.Add(textbox);
                                isCreatedItems = true;
                            }
                            else
                            {
                                // The picker is placed at x = 30, right of the enable check box.
                                // Its constructor turns the stored text into a date.
                                var value = currentMetadataItem.Value;
                                EditMetadataDatePicker datePicker;
                                try
                                {
                                    datePicker = new EditMetadataDatePicker(currentMetadataItem.MetaType.EditType, currentMetadataItem.MetaType.DataType,
                                        currentMetadataItem.MetaType.EditMask, currentMetadataItem.MetaType.ViewMask, value);
                                }
                                catch (System.ArgumentOutOfRangeException)
                                {
                                    // The picker constructor throws ArgumentOutOfRangeException
                                    // for a stored value it cannot use. The message names the
                                    // description, or the tag when the description is blank, and
                                    // the edit is dropped.
                                    System.Windows.Forms.MessageBox.Show(string.Format(@"Metadatafeltet {0} indeholder en ugyldig værdi: {1}.", string.IsNullOrWhiteSpace(currentMetadataItem.MetaType.Description) ? currentMetadataItem.MetaType.Tag : currentMetadataItem.MetaType.Description, value));
                                    _formEditMetadata.Dispose();
                                    _formEditMetadata = null;
                                    return;
                                }

                                _formEditMetadata.EnableDateCheckBox.Visible = true;
                                // An empty stored value starts with the check box unchecked and
                                // the picker disabled. Saving with the box still unchecked writes
                                // an empty value.
                                if (string.IsNullOrEmpty(currentMetadataItem.Value))
                                {
                                    _formEditMetadata.EnableDateCheckBox.Checked = false;
                                    datePicker.Enabled = false;
                                }
                                else
                                {
                                    _formEditMetadata.EnableDateCheckBox.Checked = true;
                                    datePicker.Enabled = true;
                                }
                                datePicker.Location = new Point(30, 12);
                                _formEditMetadata.Controls.Add(datePicker);
                                isCreatedItems = true;
                            }

                            break;
                        default:
                            // Any other data type throws out of EditMetadata, which has no catch
                            // of its own.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
            if (isCreatedItems)
            {
                // The handlers are attached to the newly built form, so each form gets them once.
                // ShowDialog keeps the form modal at the mouse pointer until the button handler
                // disposes it.
                _formEditMetadata.EditMetadataButton.Click += EditMetadataButton_Click;
                _formEditMetadata.EnableDateCheckBox.CheckedChanged += EnableDateCheckBox_CheckedChanged;
                _formEditMetadata.Location = new Point(Cursor.Position.X, Cursor.Position.Y);
                _formEditMetadata.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(@"Der er intet at redigere for det valgte metadatafelt.");
            }


        }

        void EnableDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Finds the picker by its control name, so the date picker class must use that name. A
            // null form, or a form without a picker, makes the handler do nothing.
            var control = _formEditMetadata?.Controls["EditMetadataDateTimePicker"];
            if (control == null)
            {
                return;
            }

            EditMetadataDatePicker datePicker = control as EditMetadataDatePicker;
            if (_formEditMetadata.EnableDateCheckBox.Checked && datePicker != null)
            {
                datePicker.Enabled = true;
                // Checking the box enables the picker and resets it to the current date and time,
                // not to the stored value.
                datePicker.Value = DateTime.Now;
            }
            if (!_formEditMetadata.EnableDateCheckBox.Checked && datePicker != null)
            {
                datePicker.Enabled = false;
            }
        }

        void EditMetadataButton_Click(object sender, EventArgs e)
        {
            string value = String.Empty;
            // Finds which kind of editor the form holds by the control names "tb_",
            // "EditMetadataDateTimePicker" and "EditMetadataComboBox", which the custom controls
            // are expected to use.
            if (_formEditMetadata.Controls["tb_"] != null)
            {
                // Textbox control
                var control = _formEditMetadata.Controls["tb_"];

                EditMetadataTextbox textbox = control as EditMetadataTextbox;
                // A read-only box closes the form and sets the field to null, and the null check
                // below then ends the handler without saving.
                if (textbox != null && textbox.ReadOnly)
                {
                    // Lad den nuværende værdi fortsat stå
                    _formEditMetadata.Dispose();
                    _formEditMetadata = null;
                }
                else if (textbox != null && IsValueMatchingEditMask(textbox.Text, _editingMetadataItem.MetaType.EditMask))
                {
                    // Opdatér den nuværende værdi
                    value = textbox.Text;
                }
                else if (textbox != null)
                {
                    // The form stays open, so the user can correct the text and click again.
                    MessageBox.Show("The value does not match the required format!");
                    return;
                }
            }
            else if (_formEditMetadata.Controls["EditMetadataDateTimePicker"] != null)
            {
                // Datapicker control
                var control = _formEditMetadata.Controls["EditMetadataDateTimePicker"];

                if (_formEditMetadata.EnableDateCheckBox.Checked == false)
                {
                    value = String.Empty;
                }
                else if (_editingMetadataItem.MetaType.DataType == MdDataType.mdtDate)
                {
                    EditMetadataDatePicker datePicker = control as EditMetadataDatePicker;
                    if (datePicker != null)
                    {
                        // Dates are stored as an eight-digit year, month and day with no
                        // separators.
                        value = datePicker.Value.ToString(@"yyyyMMdd");

                    }
                }
                else if (_editingMetadataItem.MetaType.DataType == MdDataType.mdtDateTime)
                {
                    EditMetadataDatePicker datetimePicker = control as EditMetadataDatePicker;
                    if (datetimePicker != null)
                    {
                        // Date-time values get the date, a T, the time in 24-hour form and the UTC
                        // offset.
                        value = datetimePicker.Value.ToString(@"yyyyMMddTHHmmsszzz");
                    }
                }
            }
            else if (_formEditMetadata.Controls["EditMetadataComboBox"] != null)
            {
                // Combobox control
                var control = _formEditMetadata.Controls["EditMetadataComboBox"];
                ComboboxMetadataCustom chosenControl = control as ComboboxMetadataCustom;
                // In a DropDown combo box, typed text has no selected item, so the typed text is
                // saved instead.
                if (chosenControl != null && chosenControl.SelectedItem == null)
                {
                    value = chosenControl.Text;
                }
                else if (chosenControl != null)
                {
                    value = chosenControl.SelectedItem.ToString();
                }
            }

            // Reached after a read-only text box closed the form. Nothing is saved and the fields
            // are not updated.
            if (_formEditMetadata == null)
            {
                return;
            }
            // Populate the data model:
            var folderItem = GetInstance().GetRefreshedFolderItem();
            var metadata = folderItem.Metadata;
            var name = _editingMetadataItem.MetaType.Tag;
            metadata[name].Value = value;
            folderItem.Metadata.Save();

            // Opdater værdien, så lokal kopi af FolderItemen er den samme som den på serveren og i Fieldsets
            folderItem.Metadata.Refresh();

            _formEditMetadata.Dispose();
            _formEditMetadata = null;
            // The form is closed first. Then the document fields are updated, and then the open
            // insert list is refreshed with the new value.
            Update();
            UpdateListView();
        }

        /// <summary>
        /// Accepts any value when the value or the mask is empty. Otherwise the mask is turned into
        /// a regex: '#' becomes one or more digits, '&amp;' a word character, '?' a letter and '%'
        /// a letter or digit. Every other character, '$' included, is added as it stands and keeps
        /// its regex meaning. For example, "??-###" gives "[A-Za-z][A-Za-z]-[0-9]+[0-9]+[0-9]+".
        /// The pattern has no anchors, so IsMatch succeeds when any part of the value fits it.
        /// </summary>
        private static bool IsValueMatchingEditMask(string val, string mask)
        {
            System.Text.StringBuilder sbMask = new System.Text.StringBuilder();
            if (string.IsNullOrEmpty(val) || string.IsNullOrEmpty(mask))
            {
                return true;
            }

            //Modifying the string to a regex mask
            String tempMask = mask;
            foreach (var c in tempMask)
            {
                switch (c)
                {
                    case '#':
                        sbMask.Append(@"[0-9]+");
                        continue;
                    case '&':
                        sbMask.Append(@"\w");
                        continue;
                    case '?':
                        sbMask.Append(@"[A-Za-z]");
                        continue;
                    case '%':
                        sbMask.Append(@"[0-9A-Za-z]");
                        continue;
                    case '$':
                        break;
                }
                sbMask.Append(c);
            }
            Regex regex = new Regex(sbMask.ToString());

            return regex.IsMatch(val);
        }

        #region UpdateFromCursor
        //** Rutiner til håndtering af updatering af metafelter ud fra markøren.
        internal static Word.Field FindRefField(int selectionStart, int selectionEnd, in Word.Fields fields)
        {
            foreach (Word.Field field in fields)
            {
                int start = field.Code.FormattedText.Start;

                int resultNum = 0;
                if (field.Result.Text != null)
                {
                    resultNum = field.Result.Text.Count();
                }

                int end = field.Code.FormattedText.End + resultNum;
                // In C#, & binds more tightly than |, so this reads as (before the selection) or
                // (after the selection). Both operators evaluate every operand.
                if (!(start < selectionStart & end < selectionStart | start > selectionEnd & end > selectionEnd))
                {
                    if (field.Type == Word.WdFieldType.wdFieldRef)
                    {
                        return field;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the metadata field at the cursor and opens its edit form. A normal selection
        /// holding one or two fields is used directly. Otherwise the body fields are searched
        /// first, then each section's headers, then its footers, and the first overlapping REF
        /// field is used. Only REF fields whose code holds the metadata prefix go on to
        /// EditMetadata.
        /// </summary>
        internal static void UpdateMetafieldFromCursor()
        {
            Word.Selection selection;
            Word.Field field;
            string metafield = String.Empty;
            bool useSelection = true;
            field = null;

            selection = WordObject.WordApplication.Selection;

            //Vi tilader kun valg af normal tekst, og at der er valgt mindst ét field-felt men ikke mere end to:
            if (selection.Type != Word.WdSelectionType.wdSelectionNormal)
            {
                useSelection = false;
            }
            // One field is taken directly. Two fields are allowed for a SET and REF pair, handled
            // at the end. Three or more fields, or none, fall back to the position search.
            if (selection.Fields.Count <= 0 || selection.Fields.Count >= 3)
            {
                useSelection = false;
            }

            if (!useSelection)
            {
                // Hvis der ikke er valgt et RefField, så ledes der efter det:
                // Leder i Body:
                if (field == null && selection.Document.Fields.Count > 0)
                {
                    int selStart = selection.Start;
                    int selEnd = selection.End;
                    var fields = selection.Document.Fields;
                    field = FindRefField(selStart, selEnd, fields);
                }

                // Leder i Header/Footer:
                if (field == null && selection.Sections.Count > 0)
                {
                    foreach (Word.Section something in selection.Sections)
                    {
                        foreach (Word.HeaderFooter tempf in something.Headers)
                        {
                            Word.Range foundRange = tempf.Range;
                            int selStart = selection.Start;
                            int selEnd = selection.End;
                            var fields = foundRange.Fields;
                            field = FindRefField(selStart, selEnd, fields);
                            if (field != null) break;
                        }

                        if (field != null) break;
                        foreach (Word.HeaderFooter tempf in something.Footers)
                        {
                            Word.Range foundRange = tempf.Range;

                            int selStart = selection.Start;
                            int selEnd = selection.End;
                            var fields = foundRange.Fields;
                            field = FindRefField(selStart, selEnd, fields);
                            if (field != null) break;
                        }
                        if (field != null) break;
                    }
                }

                if (field == null)
                {
                    MessageBox.Show(@"Der er ingen metafields i\omkring markøren.");
                    return;
                }
            }
            else
            {
                // With two selected fields, field stays null here, so the pair is handled by the
                // two-field branch below.
                if (selection.Fields.Count == 1)
                {
                    field = selection.Fields[1];
                }
            }

            if (field != null && field.Type == Word.WdFieldType.wdFieldRef)
            {
                // Rutine, hvis der er valgt et enkelt meta-felt
                if (!field.Code.Text.Contains(MetadataPrefix)) return;

                // The tag is cut from the field code, the prefix is removed and the escapes are
                // decoded, so ChaosMetadata_Doc_x0020_Nr gives "Doc Nr".
                metafield = DecodeWordName(GetMetadataName(6, field.Code.Text).Replace(MetadataPrefix, String.Empty));
                GetInstance().EditMetadata(metafield);
            }
            else if (selection.Fields.Count == 2)
            {
                // Rutine, hvis der er ét normalt refField og et SetField:
                if (selection.Fields[1].Type == Word.WdFieldType.wdFieldSet && selection.Fields[2].Type == Word.WdFieldType.wdFieldRef)
                {
                    if (!selection.Fields[2].Code.Text.Contains(MetadataPrefix)) return;

                    metafield = DecodeWordName(GetMetadataName(6, selection.Fields[2].Code.Text).Replace(MetadataPrefix, String.Empty));
                    GetInstance().EditMetadata(metafield);
                }
                else if (selection.Fields[2].Type == Word.WdFieldType.wdFieldSet && selection.Fields[1].Type == Word.WdFieldType.wdFieldRef)
                {
                    if (!selection.Fields[1].Code.Text.Contains(MetadataPrefix)) return;

                    metafield = DecodeWordName(GetMetadataName(6, selection.Fields[1].Code.Text).Replace(MetadataPrefix, String.Empty));
                    GetInstance().EditMetadata(metafield);
                }
            }
        }

        /// <summary>
        /// Cuts from the metadata prefix up to the first space found at or after startSubString.
        /// For example, in the code " REF ChaosMetadata_Abc " the prefix is at 5, and the first
        /// space from 6 onward follows "Abc", so the result is "ChaosMetadata_Abc". Starting at 6
        /// skips the space before the prefix. A prefix at index 0, or no space found, gives an
        /// empty string.
        /// </summary>
        static string GetMetadataName(int startSubString, String code)
        {
            string value = String.Empty;
            try
            {
                int start = code.IndexOf(MetadataPrefix, StringComparison.Ordinal);
                int end = code.IndexOf(@" ", startSubString, StringComparison.Ordinal);
                if (start > 0 && end > 0 && code != String.Empty)
                {
                    value = code.Substring(start, end - start);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(TextStringsResources.function_call + @"GetMetadataName " + TextStringsResources.failed + e.Message);
            }
            return value;
        }

        /// <summary>
        /// Checks whether the edit type is in the list by plain enum equality.
        /// </summary>
        static bool InContainer(IEnumerable<MdEditType> editTypes, MdEditType editType)
        {
            return editTypes.Any(mdEditType => mdEditType == editType);
        }

        #endregion UpdateFromCursor
        #endregion Static methods

    }
}

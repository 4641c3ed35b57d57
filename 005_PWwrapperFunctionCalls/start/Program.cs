/*
 * Runs one command given on the command line. Main sorts the arguments into positionals and the
 * -d, -u and -p options, builds the Project, loads the data sources, logs in and dispatches on the
 * first positional. The upload, download and export-packages commands take the project's stored
 * settings for the session's active data source from Settings, which throws when none match.
 * Upload runs its checks, folder building, uploads and attribute writes in order on one FolderInfo
 * list and ends by writing the log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls.Classes;
using PWwrapper.FunctionCalls.Export;
using PWwrapper.FunctionCalls.Forms;
using PWwrapper.FunctionCalls.Log;

namespace PWwrapper.FunctionCalls.Start
{
    /// <summary>
    /// The start of 005's forms and jobs: a command, a project folder and what the job needs.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed to standard error when fewer than two positionals are given or the command is
        /// unknown; both cases return 2.
        /// </summary>
        const string Usage = @"PWwrapper.FunctionCalls.Start <command> <project folder> [ProjectWise id] [folder] [-d datasource] [-u user] [-p password]
  settings-upload              the upload settings form
  settings-download            the download settings form
  upload <folder id>           uploads the project folder's folders into a ProjectWise folder
  download <folder id>         downloads a ProjectWise folder into the project folder
  export-packages <folder id> <download folder>  the export packages form over the folder's document sets, then the packages
  interface                    chooses the active interface";

        [STAThread]
        public static int Main(string[] args)
        {
            // Positionals are the arguments that neither start with '-' nor follow one that does.
            // For upload C:\p 42 -d DS this gives upload, C:\p and 42, because DS is an option
            // value. An id written as -1 is taken as an option, not a positional.
            var positional = args.Where((a, i) => !a.StartsWith("-") && (i == 0 || !args[i - 1].StartsWith("-"))).ToArray();
            if (positional.Length < 2)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            // Returns the argument after the first occurrence of name. It returns an empty string
            // when the option is absent or is the last argument.
            string Option(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? "";
            Application.EnableVisualStyles();
            var project = new Project(Path.GetFullPath(positional[1]));
            var dataSources = ProjectWiseConnection.LoadProjectWiseDataSources(out _);
            // Login runs before dispatch, so every command opens a session first, including
            // interface and the form commands.
            var session = Login(dataSources, Option("-d"), Option("-u"), Option("-p"));
            // The third positional is parsed as an id for every command; a non-numeric value
            // throws FormatException. Without a third positional, id is -1.
            int id = positional.Length > 2 ? int.Parse(positional[2]) : -1;
            IProgress<TaskProgress> progress = new ConsoleProgress();
            switch (positional[0])
            {
                case "settings-upload": SettingsUploadForm(session, project, dataSources).ShowDialog(); break;
                case "settings-download": SettingsDownloadForm(session, project, dataSources).ShowDialog(); break;
                case "upload": Upload(session, project, id, progress); break;
                case "download": Download(session, project, id, progress); break;
                // export-packages needs a fourth positional, the download folder; without it,
                // positional[3] throws IndexOutOfRangeException.
                case "export-packages": ExportPackages(session, project, id, positional[3]); break;
                case "interface": InterfaceFunctions.SetProjectWiseInterface(); break;
                default: Console.Error.WriteLine(Usage); return 2;
            }
            return 0;
        }

        public static PWSession Login(List<DataSourceInfo> dataSources, string datasource, string user, string password)
        {
            // Matches the -d value against both the data source name and the view name. An
            // unmatched value falls back to the first data source, and with no data sources at all
            // info is null.
            var info = dataSources.FirstOrDefault(d => d.DatasourceName == datasource || d.ViewName == datasource) ?? dataSources.FirstOrDefault();
            return new PWSession(info, user, password, false);
        }

        static BindingList<FolderInfo> CollectFiles(Project project)
        {
            // Directory.GetDirectories without a search option does not recurse, so the list holds
            // only the project folder's direct subdirectories.
            return Methods.CollectFoldersAndFiles(project, project.Path, Directory.GetDirectories(project.Path).ToList(), out _, true, null, null);
        }

        public static SettingsExportForm SettingsUploadForm(PWSession session, Project project, List<DataSourceInfo> dataSources)
        {
            return new SettingsExportForm(session, project, dataSources, CollectFiles(project), new List<PWDocCodeCheckCDNamingConvention>());
        }

        public static SettingsImportForm SettingsDownloadForm(PWSession session, Project project, List<DataSourceInfo> dataSources)
        {
            return new SettingsImportForm(session, project, dataSources, CollectFiles(project), new List<PWDocCodeCheckCDNamingConvention>());
        }

        static XMLDatasource Settings(PWSession session, Project project)
        {
            // Compares each stored DatasourceName with the ToString of the session's active data
            // source. A null settings object, a null list or no match all end in the exception.
            return project.ProjectWiseSettings?.Datasources?.FirstOrDefault(x => x.DatasourceName == session.ActiveDataSource.ToString())
                ?? throw new Exception("No ProjectWise settings for the datasource " + session.ActiveDataSource + " in the project (settings-upload writes them)");
        }

        /// <summary>
        /// Uploads the project folder's folders into ProjectWise folder targetId, the steps in the order their code expects;
        /// returns the folders with their log.
        /// </summary>
        public static BindingList<FolderInfo> Upload(PWSession session, Project project, int targetId, IProgress<TaskProgress> progress)
        {
            // Settings are read first, so a project without them fails before any folder is
            // scanned.
            var xmlDatasource = Settings(session, project);
            var folders = Methods.CollectFoldersAndFiles(project, project.Path, Directory.GetDirectories(project.Path).ToList(), out var files, true, progress, null);
            var extensions = Methods.GetUniqueFileExtensions(files);
            var datasourceWithSettings = new SettingsExportForm.DatasourceWithSettings(session.DatasourceName, session.ActiveDataSource.ToString()) { XMLDatasource = xmlDatasource };
            var cancel = new System.Threading.CancellationTokenSource();

            Methods.CheckFolderPermissionsPW(xmlDatasource, folders, targetId, session.User, true);
            ValidationCheck.Verify(session, project, folders, datasourceWithSettings, extensions, targetId, true, progress, progress, null);
            ValidationCheck.CheckFilesIfExistsAndCheckoutState(session, project, folders, targetId, extensions, progress, progress, cancel);
            // The async check is waited on synchronously; GetAwaiter().GetResult() rethrows its
            // exception directly rather than wrapped in an AggregateException.
            ValidationCheck.CheckIfPWFoldersExists(session, project, folders, targetId, extensions, progress, progress, cancel).GetAwaiter().GetResult();
            Methods.BuildPWPathRecursively(session.DataSourceHandle, true, folders, targetId, session.User, xmlDatasource, progress, null);
            foreach (var folder in folders)
            {
                // The snapshot is taken before BatchUploadFiles, so files that carry an ID only
                // after the upload count as new below.
                var existing = folder.Files.Where(f => f.PWdocumentID > 0).ToList(); // found by CheckFilesIfExistsAndCheckoutState
                Methods.BatchUploadFiles(session.DataSourceHandle, project.Configuration, folder, xmlDatasource, true, false, progress, null);
                // A folder whose environment ID matches no stored environment gets no attribute
                // values, because the inner loop's filter then passes no file.
                var environment = xmlDatasource.Environments.FirstOrDefault(x => x.ID == folder.DmsEnvironmentID);
                foreach (var file in folder.Files.Where(f => f.PWdocumentID > 0 && environment != null))
                {
                    var values = new SortedList<string, string>();
                    // Suppose a mapping has FieldName TITLE and Value Title. It takes the file's
                    // metadata whose ChaosFieldName is Title, so values["TITLE"] gets that
                    // metadata's value. A mapping without matching metadata adds nothing, and a
                    // later mapping with the same FieldName overwrites an earlier one.
                    foreach (var mapping in environment.Mappings.Where(m => !string.IsNullOrEmpty(m.Value)))
                    {
                        var metadata = file.Metadatas.FirstOrDefault(m => m.ChaosFieldName == mapping.Value);
                        if (metadata != null) values[mapping.FieldName] = metadata.Value;
                    }
                    if (!existing.Contains(file)) // a new document's attribute record; an updated one keeps its record
                        Methods.SetAttributeDocumentCodeAndRequirements(folder.DmsVaultID, file, folder, environment, values);
                    Methods.SetAttributeValues(session.DataSourceHandle, folder.DmsVaultID, folder, file, values, false, progress, null);
                }
            }
            // Finds the first file with an ID across all folders, together with its folder. When
            // no file has one, the default tuple leaves file null and no flat set is made.
            var first = folders.SelectMany(f => f.Files.Select(file => (f, file))).FirstOrDefault(x => x.file.PWdocumentID > 0);
            try
            {
                if (first.file != null)
                    Methods.CreateFlatSet(session, ref targetId, first.f.DmsVaultID, first.file.PWdocumentID, folders);
            }
            catch (Win32Exception e)
            {
                Console.WriteLine(e.Message); // no program here opens a ProjectWise address
            }
            WriteLog(folders);
            return folders;
        }

        static void WriteLog(IEnumerable<FolderInfo> folders)
        {
            Logging.Write("", true);
            foreach (var folder in folders)
                foreach (var result in folder.LogResults)
                {
                    // Each line reads the sub-root folder, the item and the message, and it goes
                    // both to the log and to the console.
                    var line = folder.SubRootFolder + " " + result.Item + ": " + result.Message;
                    Logging.Write(line);
                    Console.WriteLine(line);
                }
        }

        /// <summary>
        /// Downloads ProjectWise folder folderId with its subfolders into the project folder.
        /// </summary>
        public static void Download(PWSession session, Project project, int folderId, IProgress<TaskProgress> progress)
        {
            var folder = new BratenixPWProject.BratenixPWProjectItem(folderId);
            folder.UpdateSubProjects(true);
            folder.UpdateDocuments(false, true);
            // Files land under the project folder in a folder named after the source folder:
            // project C:\p and folder Plans give C:\p\Plans. DownloadSettings is evaluated only
            // after the loading above, so missing settings fail after it.
            ProjectWiseDownload.DownloadFilesCreatingFoldersRecursively(session.DataSourceHandle, DownloadSettings(session, project), Path.Combine(project.Path, folder.Name), folder, progress, null);
        }

        static SettingsImportForm.DatasourceWithSettings DownloadSettings(PWSession session, Project project)
        {
            return new SettingsImportForm.DatasourceWithSettings(session.DatasourceName, session.ActiveDataSource.ToString()) { XMLDatasource = Settings(session, project) };
        }

        /// <summary>
        /// The export packages form over the document sets in ProjectWise folder folderId, whose files were downloaded
        /// into downloadFolder; on OK one zip and one xlsx per document set and document type, as the form's choices say.
        /// </summary>
        public static void ExportPackages(PWSession session, Project project, int folderId, string downloadFolder)
        {
            var sets = DocumentSets(folderId);
            var settings = DownloadSettings(session, project);
            var form = new ExportPackagesForm(project, downloadFolder, sets, ref settings);
            // Packages are built only when the form closes with OK, from the sets loaded before
            // the form opened.
            if (form.ShowDialog() == DialogResult.OK)
                CreatePackages(project, form, sets, downloadFolder);
        }

        public static List<BratenixDocument> DocumentSets(int folderId)
        {
            var folder = new BratenixPWProject.BratenixPWProjectItem(folderId);
            folder.UpdateDocuments(true, false);
            var sets = new List<BratenixDocument>();
            // Keeps only documents that are BratenixDocumentSet and flagged IsDocumentSet, then
            // rebuilds each one by ID and loads its members. A folder without sets gives an empty
            // list.
            foreach (var document in folder.Documents.OfType<BratenixDocumentSet>().Where(d => d.IsDocumentSet))
            {
                var set = new BratenixDocumentSet(document.ID) { IsDocumentSet = true, Name = document.Name };
                set.GetMemebersInDocSet(true);
                sets.Add(set);
            }
            return sets;
        }

        public static void CreatePackages(Project project, ExportPackagesForm form, List<BratenixDocument> sets, string downloadFolder)
        {
            // The header grid's DataSource must be a BindingList<ExportHeadersSettings>, or this
            // cast throws.
            var options = new ExportOptions
            {
                TargetDir = form.textTargetDirZIP.Text,
                CreateZip = form.checkCreateZip.Checked,
                CreateExcelFile = form.checkCreateExcelFile.Checked,
                ExcelHeadersSettings = ((BindingList<ExportHeadersSettings>)form.gridSettingsFiles.DataSource).ToList()
            };
            foreach (var set in sets)
            {
                // Each member's FileName is used as a search pattern in the download folder and
                // all its subfolders, and the first hit is taken. Without a hit, the path directly
                // in the download folder is used, whether or not that file exists.
                var files = set.Documents.Select(d => new MainFile("", Directory.GetFiles(downloadFolder, d.FileName, SearchOption.AllDirectories).FirstOrDefault() ?? Path.Combine(downloadFolder, d.FileName))).ToList();
                foreach (var file in files)
                    file.DocumentType = new IniFile(file.FilePath + ".md").IniReadValue("Document", "DocType");
                // Makes one package per document type in the set, named with the set and the type
                // joined by an underscore. Set S1 with DWG and PDF files gives packages S1_DWG and
                // S1_PDF.
                foreach (var type in files.GroupBy(f => f.DocumentType))
                    ExportWebforum.CreatePackage(project, options, new DocumentSet.CollectionOfDocumentType { CjName = set.Name, DocumentType = type.Key, Files = type.ToList() }, set.Name + "_" + type.Key);
            }
        }

        class ConsoleProgress : IProgress<TaskProgress>
        {
            /// <summary>
            /// Writes at once on the reporting thread, unlike Progress&lt;T&gt;. {0,3} right-aligns
            /// the percent in three characters, so 5 prints as "  5%" followed by the text.
            /// </summary>
            public void Report(TaskProgress value) => Console.WriteLine("{0,3}% {1}", value.Progress, value.Text);
        }
    }
}

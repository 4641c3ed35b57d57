/*
 * Finds a project folder by its ChaosDesktop.xml file, loads that XML configuration, and uses its
 * variables to set the job folder, stamp settings, ProjectWise settings and naming convention
 * mode. The constructor then searches for *.cj job files. Each job file becomes one FolderInfo
 * document set, and each non-empty line in it is turned into a file path by AddFileToDocumentSet,
 * which reads that file's .md metadata and adds it to the set. Every variable-driven step goes
 * through GetVariableValue, so the configuration must be loaded before those steps run. CreateNew
 * builds an empty project without reading the disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using Bratenix.NamingConvention.Api;

namespace Bratenix.ChaosProjectKernal
{
    public class Project
    {
        /// <summary>
        /// The constructor sets NK2 when the naming convention XML variable loads, and NK1 when any
        /// doc type has name rule parts. Otherwise the mode stays None.
        /// </summary>
        public enum NamingConvention
        {
            NK1 = 1, 
            NK2 = 2,
            None = 3
        }
        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Holds one entry per job file found, filled in the order the search returns the files.
        /// </summary>
        public List<FolderInfo> DocumentSets { get; set; } = new List<FolderInfo>();

        /// <summary>
        /// An empty value makes the job file search cover the whole project folder, and relative
        /// job lines are then resolved against the project folder.
        /// </summary>
        public string JobDir { get; set; } = "";

        public NamingConvention IsNamingConvention { get; set; } = NamingConvention.None;

        public document Configuration { get; set; } = new document();

        public ProjectStampSettings AttributeSettings { get; set; }

        /// <summary>
        /// Stays null when no settings file is found by the registry, the variable or the default
        /// file name.
        /// </summary>
        public ProjectWiseSettingsXML ProjectWiseSettings { get; set; }

        public CNcConfig NamingConventionConfiguration { get; set; } = new CNcConfig();


        /// <summary>
        /// Used only by CreateNew. It gives an empty configuration with an empty docTypes list, so
        /// callers can add doc types without reading a file.
        /// </summary>
        private Project()
        {
            Configuration = new document();
            Configuration.docTypes = new BindingList<DocType>();
        }

        public static Project CreateNew(string path)
        {
            Project p = new Project
            {
                Path = path
            };
            return p;
        }

        /// <summary>
        /// Throws when neither path nor any of its parent folders contains ChaosDesktop.xml.
        /// </summary>
        public Project(string path)
        {
            try
            {
                string xmlFileName = "ChaosDesktop.xml";
                if (File.Exists(System.IO.Path.Combine(path, xmlFileName)))
                {
                    Path = path;
                    // The trailing backslash is removed so GetFileName returns the folder name,
                    // e.g. "C:\P\BH23\" gives Name "BH23". Path keeps the original text.
                    if (path.EndsWith("\\"))
                    {
                        path = path.Substring(0, path.Length - 1);
                    }
                    Name = System.IO.Path.GetFileName(path);
                }
                else
                {
                    // Walks upward one parent at a time and stops at the drive root. The first
                    // ancestor holding the XML file becomes the project, and path then points at
                    // that ancestor.
                    while (path != Directory.GetDirectoryRoot(path))
                    {
                        path = Directory.GetParent(path).FullName;
                        if (File.Exists(System.IO.Path.Combine(path, xmlFileName)))
                        {
                            Path = path;
                            Name = System.IO.Path.GetFileName(path);
                            break;
                        }
                    }
                }
                if (string.IsNullOrEmpty(Path))
                {
                    throw new Exception("Missing project XML file");
                }
                if (File.Exists(System.IO.Path.Combine(path, xmlFileName)))
                {
                    Configuration = document.LoadFromFile(System.IO.Path.Combine(path, xmlFileName));
                }
                // A missing variable gives "", and ProjectStampSettings then keeps its defaults
                // because the file does not exist.
                AttributeSettings = new ProjectStampSettings(GetVariableValue("configurationfile"));
                JobDir = GetVariableValue("JobDir");

                // A variable value that contains a line break is treated as unset. The same rule
                // is applied to the later variable reads.
                if (JobDir.Contains("\n"))
                {
                    JobDir = "";
                }

                // Looks up the settings file per project, with the key built from Name plus
                // ".XmlFile". If that is empty, the code falls back to the variable and then to
                // ProjectWiseSettings.xml in the project folder.
                string key = WindowsRegistry.GetCurrentUserRegistryValue("Bratenix\\ProjectWise\\Settings\\", Name + ".XmlFile");
                
                // If the Project Settings extension is not installed, check the old way:
                if (key == "")
                {
                    key = GetVariableValue("ProjectWiseSettingsXML");
                    if (key == "" || key.Contains("\n"))
                    {
                        if (File.Exists(Path + "\\ProjectWiseSettings.xml"))
                        {
                            key = Path + "\\ProjectWiseSettings.xml";
                        }
                    }
                }
                // A failed load is shown to the user and does not stop construction, so
                // ProjectWiseSettings may stay null.
                try
                {
                    if (key != "" && File.Exists(key))
                    {
                        this.ProjectWiseSettings = ProjectWiseSettingsXML.LoadFromFile(key);
                        // A null result is replaced with an empty settings object so that Path can
                        // still be set on it.
                        if (ProjectWiseSettings == null)
                            ProjectWiseSettings = new ProjectWiseSettingsXML();

                        this.ProjectWiseSettings.Path = key;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "ERROR - Loading ProjectWise Settings XML", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                string[] jobFiles = null;
                string[] extensions = { "*.cj" };
                // Any search error, such as a missing job folder, is swallowed. jobFiles then
                // stays null and no document sets are created.
                try
                {
                    if(System.IO.Path.IsPathRooted(JobDir))
                    {
                        jobFiles = extensions.SelectMany(f => Directory.GetFiles(JobDir, f, SearchOption.AllDirectories)).ToArray();
                    }
                    else
                    {
                        jobFiles = extensions.SelectMany(f => Directory.GetFiles(System.IO.Path.Combine(Path, JobDir), f, SearchOption.AllDirectories)).ToArray();
                    }
                }
                catch (Exception)
                {
                }

                string dd = GetVariableValue("UseNamingConventionsVer2");
                if(dd.Contains("\n"))
                {
                    dd = "";
                }

                // The "on" value is compared case-insensitively. NK2 is set only when the XML
                // string loads and is non-empty; otherwise the mode keeps its default of None.
                if (dd != null && dd.ToLower() == "on")
                {
                    string ncReportFile = GetVariableValue("NamingConventionsXmlString");
                    if (ncReportFile.Contains("\n"))
                    {
                        ncReportFile = "";
                    }
                    string ccReportMessage = string.Empty;
                    if (NamingConventionConfiguration.LoadFromString(ncReportFile, false, false, ref ccReportMessage) && !String.IsNullOrEmpty(ncReportFile))
                    {
                        this.IsNamingConvention = NamingConvention.NK2;
                    }
                }
                else
                {
                    this.IsNamingConvention = NamingConvention.None;
                    foreach (DocType docType in this.Configuration.docTypes)
                    {
                        // A doc type with no rule or a null parts array yields null, and null > 0
                        // is false, so that doc type does not switch the mode to NK1.
                        if (docType.docNameRule?.docNameRuleParts?.Count() > 0)
                        {
                            this.IsNamingConvention = NamingConvention.NK1;
                            break;
                        }
                    }
                }

                if (jobFiles?.Length > 0)
                {
                    for (int i = 0; i < jobFiles.Length; i++)
                    {
                        string file = jobFiles[i];
                        string docsetName = System.IO.Path.GetFileNameWithoutExtension(file);
                        if (docsetName == "")
                            continue;

                        string docsetPath = System.IO.Path.GetDirectoryName(file);

                        FolderInfo fiDocumentSet = null;

                        // A job file directly in the project folder gets the job folder as its
                        // root and its own name as SubRootFolder. Any other job file uses its path
                        // with the three-character ".cj" removed, e.g. "X\Set1.cj" gives
                        // "X\Set1\".
                        if (this.Path.TrimEnd('\\') == docsetPath.TrimEnd('\\'))
                        {
                            fiDocumentSet = new FolderInfo(System.IO.Path.Combine(this.Path, this.JobDir), System.IO.Path.Combine(this.Path, this.JobDir).TrimEnd('\\') + "\\", true);
                            fiDocumentSet.SubRootFolder = docsetName + "\\";
                        }
                        else
                        {
                            fiDocumentSet = new FolderInfo(System.IO.Path.Combine(this.Path, this.JobDir), file.Remove(file.Length - 3) + "\\", true);
                        }

                        foreach (var item in File.ReadAllLines(file, System.Text.Encoding.Default))
                        {
                            if (string.IsNullOrEmpty(item))
                                continue;

                            AddFileToDocumentSet(fiDocumentSet, file, this, item);
                        }

                        this.DocumentSets.Add(fiDocumentSet);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Turns one job file line into an absolute path, builds a MainFile for it, reads its .md
        /// metadata, and adds it to folderInfo.Files.
        /// </summary>
        private static void AddFileToDocumentSet(FolderInfo folderInfo, string strDocSet, Project project, string jobfile)
        {
            string projectPath = project.Path;

            string file = "";

            string job_dir = System.IO.Path.GetDirectoryName(jobfile);

            if (folderInfo == null)
                return;

            // Bestäm stigen till originalfilen
            bool fileIsAbsolutePath = System.IO.Path.IsPathRooted(jobfile);
            {
                // Om .JOB-filen anger .JOB-filens egen mapp som JobDir (t.ex. "test.JOB" ska tillhöra dokumentsetet "TEST") så ska den hämta filer från projektmappen:(JobDir = \\TEST\\TEST\\)
                if (System.IO.Path.IsPathRooted(project.JobDir))
                {
                    // Reduces a rooted JobDir to the name of its last folder, e.g. "D:\Jobs\TEST\"
                    // gives GetDirectoryName "D:\Jobs\TEST" and then "TEST". This writes to the
                    // shared project, so document sets built for later job files use the shortened
                    // value.
                    project.JobDir = System.IO.Path.GetDirectoryName(project.JobDir);
                    project.JobDir = System.IO.Path.GetFileNameWithoutExtension(project.JobDir);
                }
                if (!fileIsAbsolutePath)
                {
                    // With no JobDir, a relative line is resolved against the project folder.
                    // GetFullPath also folds "." and ".." segments.
                    if (project.JobDir == "")
                    {
                        // Mappstruktur ser ut som:
                        // - \BH23
                        //      \DWG
                        //      \DOK
                        file = System.IO.Path.GetFullPath(System.IO.Path.Combine(projectPath, jobfile));
                    }
                    else
                    {
                        // Mappstruktur ser ut som:
                        // - \BH23
                        //      \DWG
                        //      \DOK
                        //      \JOB
                        string altPath = "";
                        // The job file's own folder is preferred. The project's JobDir folder is
                        // used only when the job file's folder does not exist.
                        string currentDocSetPath = System.IO.Path.GetDirectoryName(strDocSet);
                        if (System.IO.Directory.Exists(currentDocSetPath))
                        {
                            altPath = System.IO.Path.Combine(currentDocSetPath, jobfile);
                        }
                        else if (Directory.Exists(System.IO.Path.Combine(projectPath, project.JobDir)))
                        {
                            if (File.Exists(strDocSet))
                            {
                                string s = System.IO.Path.GetDirectoryName(strDocSet);
                                if (!string.IsNullOrEmpty(s))
                                {
                                    altPath = System.IO.Path.Combine(projectPath, s, jobfile);
                                }
                            }
                            else
                            {
                                altPath = System.IO.Path.Combine(projectPath, project.JobDir, jobfile);
                            }
                        }

                        // If neither folder exists, altPath stays "" and GetFullPath throws, which
                        // ends the project constructor.
                        file = System.IO.Path.GetFullPath(altPath);
                    }
                }
                else
                {
                    file = jobfile;
                }
            }


            MainFile mf = new MainFile(folderInfo.RealPath, file);
            string strFileName = System.IO.Path.GetFileName(file);

            if (mf.Name != null)
            {
                // Metadata is read from a file named by appending ".md" to the file path. A
                // missing or empty DocType becomes "Övrigt".
                IniFile mdf = new IniFile(mf.FilePath + ".md");
                {
                    var docType = mdf.IniReadValue("Document", "DocType");
                    mf.DocumentType = string.IsNullOrEmpty(docType) ? "Övrigt" : docType;
                    mdf.IniReadAllMetadataValues(project, mf, "[Metadata]");
                }
                // Files are added only when the MainFile reports a non-null Name.
                folderInfo.Files.Add(mf);
            }
        }

        /// <summary>
        /// Matches names case-insensitively and returns the first match. Returns "" when there are
        /// no variables or no match.
        /// </summary>
        public string GetVariableValue(string name)
        {
            if (Configuration.variables == null)
                return "";
            Variable var = Configuration.variables.Where(x => x.name.ToLower() == name.ToLower()).FirstOrDefault();
            if (var != null)
                return var.value;
            return "";
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using PWwrapper.FunctionCalls;
using PWwrapper.FunctionCalls.Forms;
using PWwrapper.FunctionCalls.Start;
using Xunit;

namespace Tests.FunctionCalls005
{
    /// <summary>
    /// A datasource "demo" of the ProjectWise stand-in (environment Drawings: title as its document code, status from a SQL value list;
    /// interfaces Default and Review; folder Root) and project folders with ChaosDesktop.xml (type Ritning: TITLE, STATUS).
    /// </summary>
    public class Pw005 : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pw005-" + Guid.NewGuid().ToString("N"));

        public Pw005()
        {
            Directory.CreateDirectory(Folder);
            Tests.PWwrapper.PWDatasources.CreateDatabase(Path.Combine(Folder, "demo.db"), "INSERT INTO users(id,name,password,admin) VALUES(1,'anna','secret',1);" +
                Tests.PWwrapper.PWDatasources.Drawings + "INSERT INTO codedefs(env_id,table_id,column_id,order_no) VALUES(1,1,2,1);");
        }

        /// <summary>A project folder with DOK/a.pdf (Ritning, TITLE Hello, STATUS A); its settings file is named in the registry.</summary>
        public Project NewProject(string settingsXml = null)
        {
            var dir = Path.Combine(Folder, "P" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(dir, "DOK"));
            File.WriteAllText(Path.Combine(dir, "ChaosDesktop.xml"), "<document><docTypes><docType><name>Ritning</name><docMetaTypes><docMetaType><tag>TITLE</tag></docMetaType><docMetaType><tag>STATUS</tag></docMetaType></docMetaTypes><docNameRule><docNameRuleParts><docNameRulePart><pos>0</pos><part>TITLE</part></docNameRulePart></docNameRuleParts></docNameRule></docType></docTypes><docNameParts><docNamePart><name>TITLE</name><length>1</length><sequence>1</sequence></docNamePart></docNameParts>" +
                "<metaTypes><metaType><tag>TITLE</tag><description>Title</description></metaType><metaType><tag>STATUS</tag><description>Status</description></metaType></metaTypes></document>");
            File.WriteAllText(Path.Combine(dir, "DOK", "a.pdf"), "plan");
            File.WriteAllText(Path.Combine(dir, "DOK", "a.pdf.md"), "[Document]\nDocType=Ritning\n\n[Metadata]\nTITLE=Hello\nSTATUS=A\n");
            var settings = Path.Combine(dir, "ProjectWiseSettings.xml");
            if (settingsXml != null) File.WriteAllText(settings, settingsXml);
            WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\Settings\", Path.GetFileName(dir) + ".XmlFile", settings);
            return new Project(dir);
        }

        /// <summary>Settings as the upload and download settings forms write them: environment Drawings for type Ritning and folder DOK, both ways mapped.</summary>
        public static string Settings(string headersFile = null)
        {
            var environment = new XMLEnvironment { ID = 1, Name = "Drawings", ChaosDocType = "Ritning", Folders = new BindingList<string> { "DOK" } };
            environment.Mappings.Add(new PWAttribute { FieldName = "title", Label = "Title", Value = "TITLE" });
            environment.Mappings.Add(new PWAttribute { FieldName = "status", Label = "Status", Value = "STATUS" });
            var type = new XMLDocumentType { Name = "Ritning", PWEnvironment = "Drawings", Export = new BindingList<ExportHeadersSettings> { new ExportHeadersSettings { ChaosDesktopDocumentType = "Ritning", SettingsFile = headersFile } } };
            type.Mappings.Add(new MetaTypeMapping { Tag = "TITLE", Value = "title" });
            type.Mappings.Add(new MetaTypeMapping { Tag = "STATUS", Value = "status" });
            var datasource = new XMLDatasource { Name = "demo", DatasourceName = "demo", Environments = new BindingList<XMLEnvironment> { environment }, DocumentTypes = new BindingList<XMLDocumentType> { type } };
            return new ProjectWiseSettingsXML { Datasources = new BindingList<XMLDatasource> { datasource } }.Serialize();
        }

        public string Sql(string query, params object[] values) => Tests.PWwrapper.PWDatasources.Sql(Path.Combine(Folder, "demo.db"), query, values);

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    public abstract class Pw005Tests : IClassFixture<Pw005>, IDisposable
    {
        protected readonly Pw005 pw;
        protected readonly List<DataSourceInfo> dataSources;
        protected readonly PWSession session;

        protected Pw005Tests(Pw005 pw)
        {
            this.pw = pw;
            Environment.SetEnvironmentVariable("PW_DATASOURCES", pw.Folder);
            Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", "cancel");
            dataSources = ProjectWiseConnection.LoadProjectWiseDataSources(out _);
            session = Program.Login(dataSources, "demo", "anna", "secret");
        }

        private readonly List<EventHandler> answers = new List<EventHandler>();

        public void Dispose()
        {
            answers.ForEach(a => Application.Idle -= a);
            PWSession.aaApi_LogoutByHandle(PWConnection.aaApi_GetActiveDatasource());
        }

        /// <summary>Answers the next modal dialog of type T: act on it, then OK.</summary>
        protected void Answer<T>(Action<T> act) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog == null) return;
                Application.Idle -= idle;
                act(dialog);
                dialog.DialogResult = DialogResult.OK;
            };
            answers.Add(idle);
            Application.Idle += idle;
        }

        protected static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        protected static GridView Grid(Control form) => (GridView)Find<GridControl>(form, "gridProjectWiseSettingsXML").MainView;
    }

    public class SettingsFormsTests : Pw005Tests
    {
        public SettingsFormsTests(Pw005 pw) : base(pw) { }

        [Fact]
        public void UploadSettingsAddAnEnvironmentPreviewAValueListAndApplyWritesTheFile()
        {
            var project = pw.NewProject();
            using (var form = Program.SettingsUploadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Answer<FormPwInterfaces>(f => f.listInterfaces.SelectedItem = "Default");
                Answer<EnvironmentAddForm>(f => Assert.Equal("Drawings", f.SelectedEnvironment));
                Find<Button>(form, "simpleButtonAddEvironment").PerformClick();
                Grid(form).SetRowCellValue(0, Grid(form).Columns["ChaosDocType"], "Ritning");
                var environment = (XMLEnvironment)Grid(form).GetRow(0);
                environment.Mappings.Single(m => m.FieldName == "title").Value = "TITLE";
                Find<Button>(form, "simpleButtonApply").PerformClick();

                // the value list preview of the status attribute
                Grid(form).ExpandMasterRow(0);
                var mappings = (GridView)Grid(form).GetDetailView(0, 0);
                mappings.FocusedRowHandle = environment.Mappings.IndexOf(environment.Mappings.Single(m => m.FieldName == "status"));
                mappings.SelectRow(mappings.FocusedRowHandle);
                string[] shown = null;
                Answer<PWValueListForm>(f => shown = f.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value).ToArray());
                Find<Button>(form, "simpleButtonShowPWValueList").PerformClick();
                Assert.Equal(new[] { "A Approved", "P Preliminary" }, shown);
            }

            var saved = ProjectWiseSettingsXML.LoadFromFile(Path.Combine(project.Path, "ProjectWiseSettings.xml")).Datasources.Single();
            Assert.Equal(("demo", "demo"), (saved.Name, saved.DatasourceName));
            var env = saved.Environments.Single();
            Assert.Equal((1, "Drawings", "Ritning"), (env.ID, env.Name, env.ChaosDocType));
            Assert.Equal(new[] { "status:Status:", "title:Title:TITLE" }, env.Mappings.Select(m => m.FieldName + ":" + m.Label + ":" + m.Value));
        }

        [Fact]
        public void MappingsAreImportedFromAnotherEnvironment()
        {
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            var reports = new XMLEnvironment { ID = 2, Name = "Reports", ChaosDocType = "Ritning" };
            reports.Mappings.Add(new PWAttribute { FieldName = "title", Label = "Title" });
            settings.Datasources[0].Environments.Add(reports);
            var project = pw.NewProject(settings.Serialize());
            using (var form = Program.SettingsUploadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Grid(form).FocusedRowHandle = 1;
                Grid(form).ExpandMasterRow(1);
                Answer<Form>(message => { });
                Answer<ImportMetaTypesForm>(f => Assert.Equal("Drawings", f.SelectedEnvironment.Name));
                Find<Button>(form, "buttonImport").PerformClick();
                Find<Button>(form, "simpleButtonApply").PerformClick();
            }
            var saved = ProjectWiseSettingsXML.LoadFromFile(Path.Combine(project.Path, "ProjectWiseSettings.xml"));
            Assert.Equal("TITLE", saved.Datasources[0].Environments.Single(e => e.Name == "Reports").Mappings.Single().Value);
        }

        [Fact]
        public void ChoosingTheDocumentTypeOfAnEnvironmentMapsItsAttributesAsTheTypesDownloadSettingsDo()
        {
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            var environment = settings.Datasources[0].Environments[0];
            environment.ChaosDocType = "";
            foreach (var mapping in environment.Mappings) mapping.Value = "";
            var project = pw.NewProject(settings.Serialize());
            using (var form = Program.SettingsUploadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Grid(form).FocusedRowHandle = 0;
                var cells = Find<GridControl>(form, "gridProjectWiseSettingsXML").Controls.OfType<DataGridView>().First();
                cells.CurrentCell = cells[cells.Columns.Cast<DataGridViewColumn>().Single(c => c.Tag == Grid(form).Columns["ChaosDocType"]).Index, 0];
                cells.BeginEdit(false);
                Answer<Form>(message => { }); // review the automatic mapping
                cells.Controls.OfType<LookUpEdit>().Single().EditValue = "Ritning";
                Find<Button>(form, "simpleButtonApply").PerformClick();
            }
            var saved = ProjectWiseSettingsXML.LoadFromFile(Path.Combine(project.Path, "ProjectWiseSettings.xml")).Datasources[0].Environments.Single();
            Assert.Equal(new[] { "title:TITLE", "status:STATUS" }, saved.Mappings.Select(m => m.FieldName + ":" + m.Value));
        }

        [Fact]
        public void AFolderOfTheLoadedFilesIsAddedToTheEnvironment()
        {
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            settings.Datasources[0].Environments[0].Folders.Clear();
            var project = pw.NewProject(settings.Serialize());
            using (var form = Program.SettingsUploadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Grid(form).FocusedRowHandle = 0;
                Grid(form).ExpandMasterRow(0, "Folders");
                Answer<FoldersAddForm>(f =>
                {
                    Find<Button>(f, "simpleButtonLoadedFiles").PerformClick();
                    var cells = Find<GridControl>(f, "gridControlFolders").Controls.OfType<DataGridView>().Single();
                    cells.ClearSelection();
                    cells.Rows[0].Cells[0].Selected = true;
                    Find<Button>(f, "simpleButtonOK").PerformClick();
                });
                Find<Button>(form, "simpleButtonFolders").PerformClick();
                Find<Button>(form, "simpleButtonApply").PerformClick();
            }
            var saved = ProjectWiseSettingsXML.LoadFromFile(Path.Combine(project.Path, "ProjectWiseSettings.xml"));
            Assert.Equal(new[] { "DOK\\" }, saved.Datasources[0].Environments[0].Folders);
        }

        /// <summary>The form's collapsed group of the global settings buttons, which the user expands.</summary>
        static LayoutControlGroup StorageSettings(SettingsExportForm form) => (LayoutControlGroup)typeof(SettingsExportForm).GetField("layoutGroupSettingsFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void SettingsAreSavedToProjectWiseAndLoadedBack()
        {
            var project = pw.NewProject(Pw005.Settings());
            var folderName = Path.GetFileName(project.Path);
            BratenixFolder.CreatePWFolder(folderName, 1, 1, "anna", 1, out int folder);
            Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", "Root\\" + folderName);
            using (var form = Program.SettingsUploadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Find<Button>(form, "simpleButtonApply").PerformClick();
                StorageSettings(form).Expanded = true;
                Answer<Form>(message => { });
                Find<Button>(form, "buttonSaveToProjectWise").PerformClick();
            }
            var file = Path.Combine(project.Path, "ProjectWiseSettings.xml");
            var stored = ProjectWiseSettingsXML.LoadFromFile(file);
            Assert.Equal(folder, stored.StorageGlobalSettings.ProjectID);
            Assert.Equal("ProjectWiseSettings.xml", pw.Sql("SELECT file_name FROM documents WHERE id=@p0", stored.StorageGlobalSettings.DocumentID));

            stored.Datasources[0].Environments.Clear();
            stored.Save(file);
            using (var form = Program.SettingsUploadForm(session, new Project(project.Path), dataSources))
            {
                form.Show();
                Application.DoEvents();
                StorageSettings(form).Expanded = true;
                Find<Button>(form, "buttonLoadFromProjectWise").PerformClick();
            }
            Assert.Equal("Drawings", ProjectWiseSettingsXML.LoadFromFile(file).Datasources[0].Environments.Single().Name);
        }

        [Fact]
        public void DownloadSettingsAddADocumentTypeWithALookupAndApplyWritesTheFile()
        {
            var project = pw.NewProject();
            using (var form = Program.SettingsDownloadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Answer<FormPwInterfaces>(f => { });
                Answer<DocumentTypeAddForm>(f => Assert.Equal("Ritning", f.SelectedDocumentType));
                Find<Button>(form, "simpleButtonAddDocumentType").PerformClick();
                Grid(form).SetRowCellValue(0, Grid(form).Columns["PWEnvironment"], "Drawings");
                var type = (XMLDocumentType)Grid(form).GetRow(0);
                type.Mappings.Single(m => m.Tag == "TITLE").Value = "title";
                Grid(form).ExpandMasterRow(0);
                type.Lookups = new BindingList<Lookup> { new Lookup { LookupProperty = "TITLE", LookupValue = "Hello" } };
                Answer<LookupsForm>(f =>
                {
                    var rows = f.Controls.OfType<DataGridView>().Single().Rows;
                    rows[0].Cells["ReplacementValue"].Value = "Hi";
                    rows[1].Cells["LookupProperty"].Value = "STATUS"; // a new lookup in the blank row at the end; the next blank one is not kept
                    rows[1].Cells["LookupValue"].Value = "A";
                });
                Find<Button>(form, "simpleButtonLookups").PerformClick();
                Find<Button>(form, "simpleButtonApply").PerformClick();
            }

            var saved = ProjectWiseSettingsXML.LoadFromFile(Path.Combine(project.Path, "ProjectWiseSettings.xml")).Datasources.Single();
            var documentType = saved.DocumentTypes.Single();
            Assert.Equal(("Ritning", "Drawings"), (documentType.Name, documentType.PWEnvironment));
            Assert.Equal(new[] { "TITLE:title", "STATUS:" }, documentType.Mappings.Select(m => m.Tag + ":" + m.Value));
            Assert.Equal(new[] { "TITLE Hello>Hi", "STATUS A>" }, documentType.Lookups.Select(l => l.LookupProperty + " " + l.LookupValue + ">" + l.ReplacementValue));
        }

        [Fact]
        public void MappingsAreCopiedFromATypeOfAnotherEnvironment()
        {
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            var other = new XMLDocumentType { Name = "Ritning", PWEnvironment = "Reports" };
            other.Mappings.Add(new MetaTypeMapping { Tag = "TITLE", Value = "title", FromDocSet = true });
            settings.Datasources[0].DocumentTypes.Add(other);
            var project = pw.NewProject(settings.Serialize());
            using (var form = Program.SettingsDownloadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Grid(form).FocusedRowHandle = 0;
                Grid(form).ExpandMasterRow(0);
                Answer<Form>(message => { });
                Answer<ImportMetaTypesForm>(f => Assert.Equal("Reports", f.SelectedDocumentType.PWEnvironment));
                Find<Button>(form, "simpleButtonImport").PerformClick();
                Find<Button>(form, "simpleButtonApply").PerformClick();
            }
            var saved = ProjectWiseSettingsXML.LoadFromFile(Path.Combine(project.Path, "ProjectWiseSettings.xml"));
            Assert.True(saved.Datasources[0].DocumentTypes.Single(t => t.PWEnvironment == "Drawings").Mappings.Single(m => m.Tag == "TITLE").FromDocSet);
        }

        [Fact]
        public void ATypeWhoseEnvironmentIsEmptyOrUnknownOpensWithoutTheDatasourcesAttributes()
        {
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            foreach (var environment in new[] { "", "Reports" })
            {
                var other = new XMLDocumentType { Name = "Ritning", PWEnvironment = environment };
                other.Mappings.Add(new MetaTypeMapping { Tag = "TITLE", Value = "set_title", FromDocSet = true });
                settings.Datasources[0].DocumentTypes.Add(other);
            }
            var project = pw.NewProject(settings.Serialize());
            using (var form = Program.SettingsDownloadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Grid(form).FocusedRowHandle = 1;
                Answer<Form>(message => { }); // no environment chosen
                Grid(form).ExpandMasterRow(1);
                Assert.Equal(1, ((GridView)Grid(form).GetDetailView(1, 0)).DataRowCount);

                Grid(form).FocusedRowHandle = 2;
                Grid(form).ExpandMasterRow(2);
                var lookup = (RepositoryItemLookUpEdit)typeof(SettingsImportForm).GetField("repositoryItemLookUpEditPWAttributeData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(new[] { null, "set_title" }, ((List<BratenixAttribute>)lookup.DataSource).Select(a => a.FieldName));
            }
            Application.DoEvents(); // the closed form's pending window messages, before the next test opens a form
        }

        [Fact]
        public void UpdatingTheMetaTypesKeepsTheAttributesAssignedToThem()
        {
            var project = pw.NewProject(Pw005.Settings());
            using (var form = Program.SettingsDownloadForm(session, project, dataSources))
            {
                form.Show();
                Application.DoEvents();
                Grid(form).FocusedRowHandle = 0;
                Grid(form).ExpandMasterRow(0);
                Answer<Form>(message => { });
                Find<Button>(form, "simpleButtonUpdateMetaTypes").PerformClick();
                Find<Button>(form, "simpleButtonApply").PerformClick();
            }
            var saved = ProjectWiseSettingsXML.LoadFromFile(Path.Combine(project.Path, "ProjectWiseSettings.xml"));
            Assert.Equal(new[] { "TITLE:title", "STATUS:status" }, saved.Datasources[0].DocumentTypes.Single().Mappings.Select(m => m.Tag + ":" + m.Value));
        }

        [Fact]
        public void SetTheActiveInterfaceWhichTheNextLoginKeeps()
        {
            PWInterface.aaApi_SetActiveInterface(1);
            Answer<FormPwInterfaces>(f =>
            {
                Assert.Equal(new[] { "Default", "Review" }, f.listInterfaces.Items.Cast<string>());
                Assert.Equal("Default", f.listInterfaces.SelectedItem);
                f.listInterfaces.SelectedItem = "Review";
            });
            InterfaceFunctions.SetProjectWiseInterface();
            PWSession.aaApi_LogoutByHandle(session.DataSourceHandle);
            Program.Login(dataSources, "demo", "anna", "secret");
            Answer<FormPwInterfaces>(f => { Assert.Equal("Review", f.listInterfaces.SelectedItem); f.listInterfaces.SelectedItem = "Default"; });
            InterfaceFunctions.SetProjectWiseInterface();
            Assert.Equal("Default", PWInterface.GetInterfaceNameById(PWInterface.aaApi_GetActiveInterface()));
        }
    }
}

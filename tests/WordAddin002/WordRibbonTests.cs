using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ChaosDesktopWordAddin;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests.WordAddin002
{
    /// <summary>
    /// A job's Word document in a project folder, opened in the Word stand-in with the add-in loaded as the host loads it;
    /// each test clicks a ribbon button.
    /// </summary>
    public class WordRibbonTests : Tests.ExcelAddin001.RibbonTests
    {
        private readonly Word.Application app = new Word.Application();
        private readonly RibbonChaosDesktop ribbon;
        private string Doc => Path.Combine(root, "JOB", "Delivery.docx");
        private Word.Document Document => app.ActiveDocument;

        public WordRibbonTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "DOK"));
            Directory.CreateDirectory(Path.Combine(root, "JOB"));
            File.WriteAllText(Path.Combine(root, "ChaosDesktop.xml"),
                "<document><metaTypes version=\"2\">" +
                "<metaType><XmlTag>Title</XmlTag><Descr>Document title</Descr><DataType>mdtString</DataType><EditType>mdeFree</EditType></metaType>" +
                "<metaType><XmlTag>Doc no</XmlTag><Descr>Document number</Descr><DataType>mdtString</DataType><EditType>mdeFree</EditType></metaType>" +
                "<metaType><XmlTag>Status</XmlTag><Descr>Status</Descr><DataType>mdtString</DataType><EditType>mdeList</EditType><IndexField><metaDefault>Draft</metaDefault><metaDefault>Final</metaDefault></IndexField></metaType>" +
                "</metaTypes><docTypes><docType><name>Report</name><extensions>docx</extensions><docMetaTypes>" +
                "<docMetaType><tag>Title</tag></docMetaType><docMetaType><tag>Doc no</tag></docMetaType><docMetaType><tag>Status</tag></docMetaType></docMetaTypes></docType></docTypes>" +
                "<variables><variable><name>JobDir</name><value>JOB</value></variable></variables></document>");
            foreach (var (name, title) in new[] { ("DOK/report1.docx", "First report"), ("DOK/report2.docx", "Second report"), ("JOB/Delivery.docx", "Delivery note") })
            {
                CreateDocx(Path.Combine(root, name), title);
                File.WriteAllText(Path.Combine(root, name + ".md"), "[DocTypeRef]\nDocTypeName=Report\n\n[Metadata]\nTitle=" + title + "\nDoc no=D-17\nStatus=Draft\n");
            }
            File.WriteAllText(Path.Combine(root, "JOB", "Delivery.cj"), "../DOK/report1.docx\n../DOK/report2.docx\n");
            addIn = new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(app), null);
            ribbon = (RibbonChaosDesktop)addIn.CreateRibbons()[0];
            addIn.OnStartup();
            app.Documents.Open(Doc);
            ribbon.OnLoad();
        }

        private static void CreateDocx(string path, string text)
        {
            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = doc.AddMainDocumentPart();
                main.Document = new DocumentFormat.OpenXml.Wordprocessing.Document(new DocumentFormat.OpenXml.Wordprocessing.Body(
                    new DocumentFormat.OpenXml.Wordprocessing.Paragraph(new DocumentFormat.OpenXml.Wordprocessing.Run(new DocumentFormat.OpenXml.Wordprocessing.Text(text))),
                    new DocumentFormat.OpenXml.Wordprocessing.Paragraph()));
                doc.AddExtendedFilePropertiesPart().Properties = new DocumentFormat.OpenXml.ExtendedProperties.Properties(new DocumentFormat.OpenXml.ExtendedProperties.Template("Normal.dotm"));
                main.AddNewPart<DocumentFormat.OpenXml.Packaging.StyleDefinitionsPart>().Styles = new DocumentFormat.OpenXml.Wordprocessing.Styles(
                    new DocumentFormat.OpenXml.Wordprocessing.Style(new DocumentFormat.OpenXml.Wordprocessing.StyleName { Val = "heading 1" }) { StyleId = "Heading1", Type = DocumentFormat.OpenXml.Wordprocessing.StyleValues.Paragraph });
            }
        }

        private T Control<T>(string name) => (T)typeof(RibbonChaosDesktop).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ribbon);

        private void Click(string name) => Control<RibbonButton>(name).PerformClick();

        private void SelectMetaType(string label)
        {
            var types = Control<RibbonDropDown>("metaDataTypes");
            types.SelectedItem = types.Items.Single(i => i.Label == label);
        }

        private Word.Field InsertField(string label)
        {
            Click("buttonInsert");
            var form = Application.OpenForms.OfType<FormInsertMetadata>().Single();
            var list = form.Controls.OfType<ListView>().Single();
            list.Items.Cast<ListViewItem>().Single(i => i.Text == label).Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            form.Dispose();
            return Document.Fields.Cast<Word.Field>().Single(f => f.Type == Word.WdFieldType.wdFieldRef);
        }

        private void CreateTable(params string[] tags)
        {
            WhenShown<FormCreateJobDocumentsTableWizard>(f => ChooseInWizard(f, tags));
            Click("buttonCreateJobIndexTable");
        }

        private static void ChooseInWizard(Form f, string[] tags)
        {
            ClickButton(f, "Next");
            var available = AllControls(f).OfType<ListBox>().Single(l => l.Name == "lbAvailableMetatypes");
            foreach (var tag in tags)
            {
                available.SelectedItem = available.Items.Cast<Bratenix.ChaosKernel.Api.IMetaType>().Single(m => m.Tag == tag);
                ClickButton(f, ">");
            }
            ClickButton(f, "Next");
            AllControls(f).OfType<CheckBox>().Single(c => c.Name == "cbTable").Checked = true;
            ClickButton(f, "Finish");
        }

        private void AddThirdReport()
        {
            CreateDocx(Path.Combine(root, "DOK", "report3.docx"), "Third report");
            File.WriteAllText(Path.Combine(root, "DOK", "report3.docx.md"), "[DocTypeRef]\nDocTypeName=Report\n\n[Metadata]\nTitle=Third report\nStatus=Final\n");
            File.AppendAllText(Path.Combine(root, "JOB", "Delivery.cj"), "../DOK/report3.docx\n");
        }

        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void OpeningTheDocumentListsTheProjectsMetadataTypes()
        {
            Assert.Equal(new[] { "Document number", "Document title", "Status" }, Control<RibbonDropDown>("metaDataTypes").Items.Select(i => i.Label));
        }

        [Fact]
        public void ChaosDesktopButtonStartsTheProgramOnTheDocumentsFolder()
        {
            var args = Path.Combine(root, "args.txt");
            var exe = Path.Combine(root, "chaosdesktop");
            File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" > '" + args + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + exe).WaitForExit();
            SetRegistry(@"SOFTWARE\ChaosDesktop", "KernelExePath", exe);

            Click("buttonMetaData");

            WaitFor(() => File.Exists(args));
            Assert.Equal("Path " + Path.Combine(root, "JOB"), File.ReadAllText(args).Trim());
        }

        [Fact]
        public void RefreshUpdatesTheFields()
        {
            SelectMetaType("Status");
            Click("buttonInsertColumnHeader");
            foreach (Microsoft.Office.Core.DocumentProperty property in Document.CustomDocumentProperties)
                if (property.Name == "jobname:Status") property.Value = "State";

            Click("buttonFileInProject");

            WaitFor(() => Document.Fields[1].Result.Text == "State");
            Assert.Equal("State", Document.Fields[1].Result.Text);
        }

        [Fact]
        public void ServerPathMapsToALaterDriveWhenAnEarlierDriveHasNoMapping()
        {
            string drive = Path.Combine(root, "G");
            Directory.CreateDirectory(Path.Combine(drive, "DOK"));
            SetRegistry(@"Software\ChaosDesktop\Mapping", "G", drive);

            Assert.Equal(drive + @"\DOK", AddInEngine.GetFileLocalPath("/server/share/DOK"));
        }

        [Fact]
        public void InsertAddsAFieldWithTheMetadataValue()
        {
            Word.Field field = InsertField("Document title");

            Assert.Contains("ChaosMetadata_Title", field.Code.Text);
            Assert.Equal("Delivery note", field.Result.Text);
            Document.Save();
            using (var saved = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(Doc, false))
                Assert.Contains("ChaosMetadata_Title", saved.MainDocumentPart.Document.Body.InnerText);
        }

        /// <summary>
        /// The editor shows the field's value; saving the new value reaches the kernel's side file writer, which needs a
        /// hidden text (the encoding name), so the save fails there.
        /// </summary>
        [Fact]
        public void DoubleClickInAFieldEditsItsMetadata()
        {
            Word.Field field = InsertField("Document title");
            app.Selection.Start = app.Selection.End = field.Result.Start + 1;
            string shown = null;
            Exception saveError = null;
            WhenShown<FormEditMetadata>(f =>
            {
                shown = f.Controls["tb_"].Text;
                f.Controls["tb_"].Text = "Changed note";
                try { f.EditMetadataButton.PerformClick(); }
                catch (Exception e) { saveError = e; f.Close(); }
            });

            typeof(Word.Application).GetMethod("RaiseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, null);

            Assert.Equal("Delivery note", shown);
            Assert.IsType<InvalidOperationException>(saveError);
            Assert.Equal("Changed note", AddInEngine.GetInstance().DocMan.FolderItemFromPath(Doc).Metadata["Title"].Value);
        }

        [Fact]
        public void DoubleClickInAFieldWhoseTagHasASpaceEditsItsMetadata()
        {
            Word.Field field = InsertField("Document number");
            app.Selection.Start = app.Selection.End = field.Result.Start + 1;
            string shown = null;
            WhenShown<FormEditMetadata>(f => { shown = f.Controls["tb_"].Text; f.Close(); });

            typeof(Word.Application).GetMethod("RaiseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, null);

            Assert.Equal("D-17", shown);
        }

        [Fact]
        public void InsertColumnHeaderAddsThePropertyFieldOfTheChosenType()
        {
            SelectMetaType("Document title");
            Click("buttonInsertColumnHeader");

            Word.Field field = Document.Fields.Cast<Word.Field>().Single();
            Assert.Equal(Word.WdFieldType.wdFieldDocProperty, field.Type);
            Assert.Contains("jobname:Title", field.Code.Text);
            Assert.Equal("Document title", field.Result.Text);
        }

        [Fact]
        public void CreateTableListsTheJobsDocumentsWithLinks()
        {
            CreateTable("Title", "Status");

            Word.Table table = Document.Tables[1];
            Assert.Equal("Delivery_CDJDT", table.Title);
            Assert.Equal(4, table.Rows.Cast<object>().Count());
            Assert.Equal("Delivery\a", table.Cell(2, 1).Range.Text);
            Assert.Equal("report1\a", table.Cell(3, 1).Range.Text);
            Assert.Equal("Draft\a", table.Cell(4, 2).Range.Text);
            Document.Save();
            using (var saved = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(Doc, false))
                Assert.Equal(2, saved.MainDocumentPart.Document.Descendants<DocumentFormat.OpenXml.Wordprocessing.Hyperlink>().Count());
        }

        [Fact]
        public void UpdateTableAddsANewDocumentOfTheJob()
        {
            CreateTable("Title");
            AddThirdReport();

            Click("buttonUpdateTable");

            Assert.Equal(5, Document.Tables[1].Rows.Cast<object>().Count());
            Assert.Equal("report3\a", Document.Tables[1].Cell(5, 1).Range.Text);
        }

        [Fact]
        public void UpdateTableOfADocumentOutsideAProjectReportsTheFailure()
        {
            CreateTable("Title");
            Document.Save();
            string copy = Path.Combine(root + "-copy", "Delivery.docx");
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(Doc, copy);
            app.Documents.Open(copy);
            string message = null;
            WhenShown<Form>(box => { message = Field<string>(box, "msgbox_text"); box.Close(); }, box => box.GetType().Name == "MessageBoxForm");

            Click("buttonUpdateTable");

            Directory.Delete(Path.GetDirectoryName(copy), true);
            Assert.Contains("UpdateJobDocumentsTable", message);
        }

        [Fact]
        public void UpdateChosenTablesKeepsTheHistoryOfAddedDocuments()
        {
            CreateTable("Title");
            AddThirdReport();
            WhenShown<SelectUpdateJobDocumentTables>(f => ClickButton(f, "OK"));

            Click("buttonUpdateJobDocumentsTable");

            Word.Table table = Document.Tables[1];
            Assert.Equal("Third report\a", table.Cell(5, 1).Range.Text);
            Assert.Equal("History\a", table.Cell(6, 1).Range.Text);
            Assert.EndsWith("added Delivery: " + Path.Combine(root, "DOK", "report3.docx") + "\a", table.Cell(7, 1).Range.Text);
        }

        [Fact]
        public void UpdateChosenTablesRebuildsTheNamedTableNotTheFirst()
        {
            Word.Range start = Document.Content;
            start.End = 0;
            Document.Tables.Add(start, 1, 1);
            app.Selection.Start = app.Selection.End = Document.Content.End - 1;
            CreateTable("Title");
            AddThirdReport();
            WhenShown<SelectUpdateJobDocumentTables>(f => ClickButton(f, "OK"));

            Click("buttonUpdateJobDocumentsTable");

            Assert.Equal(1, Document.Tables[1].Rows.Cast<object>().Count());
            Assert.Equal("Third report\a", Document.Tables[2].Cell(5, 1).Range.Text);
        }

        [Fact]
        public void TableSettingsMakeTheTableWithTheChosenColumns()
        {
            CreateTable("Title");
            Thread worker = null;
            WhenShown<FormCreateJobDocumentsTableWizard>(f => f.Invoke((Action)(() => { worker = Thread.CurrentThread; ChooseInWizard(f, new[] { "Title", "Status" }); })));

            Click("buttonJobDocumentTableSettings");

            WaitFor(() => worker != null && !worker.IsAlive);
            Assert.Equal(1, Document.Tables.Count);
            Assert.Equal("Draft\a", Document.Tables[1].Cell(4, 2).Range.Text);
        }

        [Fact]
        public void TableStylesAreStoredInTheDocument()
        {
            WhenShown<FormSetTableStyles>(f =>
            {
                var box = AllControls(f).OfType<ComboBox>().Single(c => c.Name == "set_table_styles_combobox_text_table_heading_style");
                box.SelectedItem = box.Items.Cast<object>().Single(i => i.ToString() == "heading 1");
                AllControls(f).OfType<Button>().Single(b => b.Name == "set_table_styles_button_ok").PerformClick();
            });

            Click("buttonSetTableStyles");

            using (var saved = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(Doc, false))
                Assert.Contains(saved.CustomFilePropertiesPart.Properties.Elements<DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty>(),
                    p => p.Name == "CD_Table_ColumnHeaderStyle" && p.InnerText == "Heading1");
        }

        [Fact]
        public void ShowHiddenTextToggles()
        {
            Click("buttonSettings");
            Assert.True(app.ActiveWindow.View.ShowHiddenText);
            Click("buttonSettings");
            Assert.False(app.ActiveWindow.View.ShowHiddenText);
        }

        [Fact]
        public void HyperlinkSettingIsStoredAndSubJobOptionsDependOnEachOther()
        {
            SetRegistry(@"SOFTWARE\ChaosDesktopWordAddin\WordAddin", "CreateHyperlinks", 1);
            Control<RibbonCheckBox>("createHyperlinks").PerformClick();
            Assert.False(RibbonChaosDesktop.CreateHyperLinksEnabled);

            var subJobs = Control<RibbonCheckBox>("checkBoxIncludeSubJobs");
            var emptyParent = Control<RibbonCheckBox>("checkBoxIncludeEmptyParent");
            subJobs.PerformClick();
            Assert.True(emptyParent.Enabled);
            emptyParent.Checked = true;
            subJobs.PerformClick();
            Assert.False(emptyParent.Enabled || emptyParent.Checked);
        }

        /// <summary>
        /// A datasource "sso" of the client stand-in where the system user signs on, holding the Word document in folder
        /// Root with its Title attribute.
        /// </summary>
        private void CreateDatasource()
        {
            string folder = Path.Combine(root, "pw");
            Directory.CreateDirectory(folder);
            SetEnvironment("PW_DATASOURCES", folder);
            Tests.PWwrapper.PWDatasources.CreateDatabase(Path.Combine(folder, "sso.db"), @"
INSERT INTO users(id,name,password,admin,sso) VALUES(1,'anna','secret',1,@p0);
INSERT INTO tables VALUES(1,'env_reports');
CREATE TABLE env_reports(a_attrno INTEGER PRIMARY KEY, title TEXT);
INSERT INTO env_reports VALUES(1,'Title from ProjectWise');
INSERT INTO environments VALUES(1,'Reports','Report documents',1,0,0);
INSERT INTO guis VALUES(1,'Default');
INSERT INTO guidefs VALUES(1,1,2,'Title','Document title',1,0);
INSERT INTO attrdefs(env_id,table_id,column_id,field_flags,field_length) VALUES(1,1,2,2,40);
INSERT INTO projects(id,name,env_id,storage_id) VALUES(1,'Root',1,1);
INSERT INTO documents(id,project_id,name,file_name,local_path) VALUES(1,1,'Delivery','Delivery.docx',@p1);
INSERT INTO links VALUES(1,0,1,1,1);", Environment.UserName, Doc);
        }

        private void Login()
        {
            CreateDatasource();
            string projects = Path.Combine(root, "projects.txt");
            File.WriteAllText(projects, "##Projects\n#Header Mine\n«Delivery project»\n#Path " + root + "\n");
            SetRegistry(@"SOFTWARE\ChaosDesktopWordAddin\General", "OurProjectsFile", projects);
            WhenShown<ListAllChaosDesktopProjects.Controls.FormSelectChaosProject2>(f => ClickButton(f, "OK"));
            WhenShown<Bratenix.ProjectWiseIntegration.LoginForm>(f => ClickButton(f, "Log In"));
            Click("buttonLogin");
        }

        private string Property(string name) =>
            ((System.Collections.IEnumerable)Document.CustomDocumentProperties).Cast<Microsoft.Office.Core.DocumentProperty>().Single(p => p.Name == name).Value as string;

        [Fact]
        public void LoginWithProjectSelectionBindsTheDocument()
        {
            Login();

            Assert.Equal(root, Property("ChaosProjectPath"));
            Assert.Equal("sso", Property("ChaosDataSource"));
            Assert.StartsWith("Logged in: ", Control<RibbonLabel>("myLogin").Label);
            Assert.True(Control<RibbonButton>("buttonLogout").Enabled && !Control<RibbonButton>("buttonLogin").Enabled);
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            Login();

            Click("buttonLogout");

            Assert.Equal("Not logged in", Control<RibbonLabel>("myLogin").Label);
            Assert.True(Bratenix.PWwrapper.PWConnection.aaApi_IsConnectionLost());
        }

        [Fact]
        public void MappingsReadTheWordTemplateIntoTheProjectsMapping()
        {
            Login();
            string template = Path.Combine(root, "Report.dotx");
            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(template, DocumentFormat.OpenXml.WordprocessingDocumentType.Template))
            {
                doc.AddMainDocumentPart().Document = new DocumentFormat.OpenXml.Wordprocessing.Document(new DocumentFormat.OpenXml.Wordprocessing.Body());
                doc.AddCustomFilePropertiesPart().Properties = new DocumentFormat.OpenXml.CustomProperties.Properties(
                    new DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty(new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR("")) { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = 2, Name = "Title" });
            }
            string mappingFile = Path.Combine(root, "ProjectWiseMetadataMapping.xml");
            File.WriteAllText(mappingFile, "<MetadataLookup><PropertySets><PropertySet Name=\"Reports\" DefaultSyncDirection=\"UpdateDoc\"><Properties /><Lookups />" +
                "<Templates><Template ID=\"1\" TemplateID=\"Report.dotx\" TemplatePath=\"" + template + "\" /></Templates></PropertySet></PropertySets></MetadataLookup>");
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchangeSettings>(f =>
            {
                Field<DevExpress.XtraEditors.LookUpEdit>(f, "lookUpMappingName").EditValue = f._metadataLookup.PropertySets[0];
                Call(f, "buttonReadProperties_Click", null, EventArgs.Empty);
                Field<Button>(f, "buttonApply").PerformClick();
                f.Close();
            });

            Click("buttonMappings");

            var set = ChaosDesktopCommonCode.Classes.MetadataLookup.LoadFromFile(mappingFile).PropertySets.Single();
            Assert.Equal(new[] { "Title" }, set.Properties.Select(p => p.Name));
        }

        [Fact]
        public void MetadataExchangeWritesTheProjectWiseValueIntoTheDocument()
        {
            Login();
            var mapping = new ChaosDesktopCommonCode.Classes.MetadataLookup { PropertySets = new System.ComponentModel.BindingList<ChaosDesktopCommonCode.Classes.PropertySet>() };
            var set = new ChaosDesktopCommonCode.Classes.PropertySet
            {
                Name = "Reports", DefaultSyncDirection = "UpdateDoc",
                Templates = new System.ComponentModel.BindingList<ChaosDesktopCommonCode.Classes.Template> { new ChaosDesktopCommonCode.Classes.Template { TemplateID = "Normal.dotm" } },
                Properties = new System.ComponentModel.BindingList<ChaosDesktopCommonCode.Classes.Property> { new ChaosDesktopCommonCode.Classes.Property { Name = "Title", ReadableName = "Title", DmsProperty = "title", Visible = true, Editable = true } },
                Lookups = new System.ComponentModel.BindingList<ChaosDesktopCommonCode.Classes.Lookup>()
            };
            mapping.PropertySets.Add(set);
            File.WriteAllText(Path.Combine(root, "ProjectWiseMetadataMapping.xml"), mapping.Serialize());
            Document.CustomDocumentProperties.Add(Name: "Title", LinkToContent: false, Type: Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, Value: "Old title");
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchange>(f => ClickButton(f, "OK"));

            Click("buttonMetadataExchange");

            Assert.Equal("Title from ProjectWise", Property("Title"));
        }
    }
}

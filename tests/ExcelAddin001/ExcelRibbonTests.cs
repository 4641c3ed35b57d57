using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ChaosDesktopCommonCode;
using ChaosDesktopExcelAddin;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace Tests.ExcelAddin001
{
    /// <summary>
    /// What the ribbon tests of both add-ins share: a project folder of their own, the hook on modal forms, and putting back
    /// what a test changes outside that folder (the session, cultures, environment and registry values).
    /// </summary>
    public abstract class RibbonTests : IDisposable
    {
        protected readonly string root = Path.Combine(Path.GetTempPath(), "ribbon-" + Guid.NewGuid().ToString("N"));
        protected Microsoft.Office.Tools.AddInBase addIn;
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
        private readonly System.Collections.Generic.List<Action> putBack = new System.Collections.Generic.List<Action>();

        /// <summary>The account the datasource selector stores at login.</summary>
        protected RibbonTests()
        {
            Keep(@"SOFTWARE\Bratenix\ProjectWise", "Account");
            Keep(@"SOFTWARE\Bratenix\ProjectWise", "TempPassword");
        }

        /// <summary>Dispose puts back the HKCU value as it is now (or its absence, and that of the keys setting it creates).</summary>
        protected void Keep(string key, string name)
        {
            var hive = Microsoft.Win32.Registry.CurrentUser;
            using (var k = hive.OpenSubKey(key))
            {
                object value = k?.GetValue(name);
                string created = RegistryPutBack.FirstMissingKey(hive, key);
                putBack.Add(() =>
                {
                    if (value == null) { RegistryPutBack.Remove(hive, key, created, name); return; }
                    using (var now = hive.CreateSubKey(key))
                        now.SetValue(name, value);
                });
            }
        }

        protected void SetRegistry(string key, string name, object value)
        {
            Keep(key, name);
            using (var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
                k.SetValue(name, value);
        }

        protected void SetEnvironment(string name, string value)
        {
            string old = Environment.GetEnvironmentVariable(name);
            putBack.Add(() => Environment.SetEnvironmentVariable(name, old));
            Environment.SetEnvironmentVariable(name, value);
        }

        public void Dispose()
        {
            Bratenix.PWwrapper.PWSession.aaApi_LogoutByHandle(Bratenix.PWwrapper.PWConnection.aaApi_GetActiveDatasource());
            addIn.OnShutdown();
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            for (int i = putBack.Count - 1; i >= 0; i--) putBack[i]();
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Runs the action on the first open form of type T once a modal loop shows it.
        /// </summary>
        public static void WhenShown<T>(Action<T> action, Func<T, bool> which = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form == null) return;
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        public static void ClickButton(Control parent, string text) =>
            AllControls(parent).OfType<Button>().First(b => b.Text == text && b.Enabled).PerformClick();

        public static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
    }

    /// <summary>
    /// A workbook in a project folder, opened in the Excel stand-in with the add-in loaded as the host loads it;
    /// each test clicks a ribbon button.
    /// </summary>
    public class ExcelRibbonTests : RibbonTests, IClassFixture<Tests.PWwrapper.PWDatasources>
    {
        private readonly Excel.Application app = new Excel.Application();
        private readonly RibbonChaosDesktop ribbon;
        private readonly Tests.PWwrapper.PWDatasources datasources;
        private string Book => Path.Combine(root, "DOK", "Book1.xlsx");

        public ExcelRibbonTests(Tests.PWwrapper.PWDatasources datasources)
        {
            SetEnvironment("PW_DIALOG_CHOICE", "anna|secret");
            Directory.CreateDirectory(Path.Combine(root, "DOK"));
            File.WriteAllText(Path.Combine(root, "projects.ini"), "[Proj]\nPath=" + root + "\n");
            SetRegistry(@"SOFTWARE\Bratenix\Chaos Desktop\Settings\General", "LocalProjects", Path.Combine(root, "projects.ini"));
            File.WriteAllText(Path.Combine(root, "ChaosDesktop.xml"),
                "<document><metaTypes version=\"2\">" +
                "<metaType><XmlTag>Title</XmlTag><Descr>Book title</Descr><DataType>mdtString</DataType><EditType>mdeFree</EditType></metaType>" +
                "<metaType><XmlTag>Status</XmlTag><Descr>Status</Descr><DataType>mdtString</DataType><EditType>mdeList</EditType><IndexField><metaDefault>Draft</metaDefault><metaDefault>Final</metaDefault></IndexField></metaType>" +
                "<metaType><XmlTag>Issued</XmlTag><Descr>Issued</Descr><DataType>mdtDate</DataType><EditType>mdeFree</EditType></metaType>" +
                "</metaTypes><docTypes><docType><name>Sheet</name><extensions>xlsx</extensions><docMetaTypes>" +
                "<docMetaType><tag>Title</tag></docMetaType><docMetaType><tag>Status</tag></docMetaType><docMetaType><tag>Issued</tag></docMetaType></docMetaTypes></docType></docTypes></document>");
            File.WriteAllText(Book + ".md", "[DocTypeRef]\nDocTypeName=Sheet\n\n[Metadata]\nTitle=First book\nStatus=Draft\nIssued=2024-05-02\n");
            using (var doc = SpreadsheetDocument.Create(Book, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                var ws = wb.AddNewPart<WorksheetPart>();
                ws.Worksheet = new S.Worksheet(new S.SheetData(new S.Row(new S.Cell { CellReference = "A1", DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text("Local title")) }) { RowIndex = 1 }));
                wb.Workbook = new S.Workbook(new S.Sheets(new S.Sheet { Name = "Sheet1", SheetId = 1, Id = wb.GetIdOfPart(ws) }),
                    new S.DefinedNames(new S.DefinedName("Sheet1!$A$1") { Name = "Title" }));
                doc.AddExtendedFilePropertiesPart().Properties = new DocumentFormat.OpenXml.ExtendedProperties.Properties(new DocumentFormat.OpenXml.ExtendedProperties.Template("Book.xltx"));
            }
            using (var template = SpreadsheetDocument.Create(Path.Combine(root, "Book.xltx"), DocumentFormat.OpenXml.SpreadsheetDocumentType.Template))
            {
                template.AddWorkbookPart().Workbook = new S.Workbook();
                template.AddCustomFilePropertiesPart().Properties = new DocumentFormat.OpenXml.CustomProperties.Properties(
                    new DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty(new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR("")) { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = 2, Name = "Title" },
                    new DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty(new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR("")) { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = 3, Name = "Status" });
            }
            this.datasources = datasources;
            AddInEngine.Project = null;
            app.Workbooks.Open(Book);
            addIn = new ThisAddIn(new Microsoft.Office.Tools.Excel.ApplicationFactory(app), null);
            ribbon = (RibbonChaosDesktop)addIn.CreateRibbons()[0];
            addIn.OnStartup();
        }

        private RibbonButton Button(string name) => (RibbonButton)typeof(RibbonChaosDesktop).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ribbon);

        private Excel.Range Cell(int row, int column) => (Excel.Range)((Excel.Worksheet)app.ActiveSheet).Cells[row, column];

        [Fact]
        public void StartProgramOpensTheWorkbookFolderInChaosDesktop()
        {
            var args = Path.Combine(root, "args.txt");
            var exe = Path.Combine(root, "chaosdesktop");
            File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" > '" + args + ".tmp' && mv '" + args + ".tmp' '" + args + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + exe).WaitForExit();
            SetRegistry(@"SOFTWARE\Bratenix\Chaos Desktop", "ExePath", exe);
            Button("btnStartChaosDesktop").PerformClick();

            for (int i = 0; i < 50 && !File.Exists(args); i++) Thread.Sleep(100);
            Assert.Equal("/useexisting /open " + Path.Combine(root, "DOK"), File.ReadAllText(args).Trim());
        }

        [Fact]
        public void UpdateWritesTheMetadataIntoNamedCells()
        {
            Button("btnUpdate").PerformClick();

            Assert.Equal("First book", (string)app.ActiveWorkbook.Names.Item("ChaosMetadata_Title").RefersToRange.Value);
            Assert.Equal("Draft", (string)app.ActiveWorkbook.Names.Item("ChaosMetadata_Status").RefersToRange.Value);
        }

        [Fact]
        public void InsertLinksTheSelectedCellToTheChosenMetadata()
        {
            Cell(2, 2).Select();
            Button("btnInsert").PerformClick();

            var form = Application.OpenForms.OfType<FormInsertMetadata>().Single();
            var list = form.Controls.OfType<ListView>().Single();
            list.Items.Cast<ListViewItem>().Single(i => i.Text == "Book title").Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            form.Dispose();

            Assert.Equal("=ChaosMetadata_Title", (string)Cell(2, 2).Formula);
            Assert.Equal("First book", (string)Cell(2, 2).Text);
        }

        [Fact]
        public void EditOffersTheListOfAListField()
        {
            Button("btnUpdate").PerformClick();
            Cell(3, 3).Formula = "=ChaosMetadata_Status";
            Cell(3, 3).Select();
            string[] offered = null;
            WhenShown<FormEditMetadata>(f =>
            {
                offered = f.Controls.OfType<ComboBox>().Single().Items.Cast<string>().ToArray();
                f.Close();
            });

            Button("editMetadataButton").PerformClick();

            Assert.Equal(new[] { "Draft", "Final" }, offered);
        }
    
        /// <summary>
        /// Login as a user does it: the project from the shortcut list, then the first datasource.
        /// </summary>
        private void Login()
        {
            WhenShown<ListAllChaosDesktopProjects.Controls.FormSelectChaosProject2>(f => f.AcceptButton.PerformClick());
            WhenShown<Bratenix.ProjectWiseIntegration.LoginForm>(f => ClickButton(f, "Log In"));
            Button("ProjectWiseLoginButton").PerformClick();
        }

        [Fact]
        public void LoginOpensTheProjectAndTheDatasourceAndRecordsBoth()
        {
            Login();

            Assert.True(Button("ProjectWiseLogoutButton").Enabled);
            Assert.False(Button("ProjectWiseLoginButton").Enabled);
            Assert.Equal(root, ExcelObject.GetCustomDocumentPropertyValue("CD_Project_Path"));
            Assert.Equal("plain", ExcelObject.GetCustomDocumentPropertyValue("CD_ProjectWise_DB"));
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            Login();

            Button("ProjectWiseLogoutButton").PerformClick();

            Assert.Equal(IntPtr.Zero, Bratenix.PWwrapper.PWConnection.aaApi_GetActiveDatasource());
            Assert.True(Button("ProjectWiseLoginButton").Enabled);
            Assert.False(Button("ProjectWiseMetadataSyncButton").Enabled);

            // The next login needs no dialog: it takes the temporary password stored at this one.
            Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", "nobody|wrong");
            Login();
            Assert.True(Button("ProjectWiseLogoutButton").Enabled);
        }
    
        private string MappingFile => Path.Combine(root, "ProjectWiseMetadataMapping.xml");

        private void WriteMapping(string direction, string properties) => File.WriteAllText(MappingFile,
            "<MetadataLookup><PropertySets><PropertySet Name=\"Plan\" DefaultSyncDirection=\"" + direction + "\"><Properties>" + properties +
            "</Properties><Lookups /><Templates><Template ID=\"1\" TemplateID=\"Book.xltx\" TemplatePath=\"" + Path.Combine(root, "Book.xltx") +
            "\" /></Templates></PropertySet></PropertySets></MetadataLookup>");

        /// <summary>
        /// The workbook stands in ProjectWise as a document of a folder 'id' under Root, with the given title attribute.
        /// </summary>
        private string PutWorkbookInProjectWise(int id, string title)
        {
            string db = Path.Combine(datasources.Folder, "plain.db");
            Tests.PWwrapper.PWDatasources.Sql(db, "INSERT INTO projects(id,name,env_id,parent_id) VALUES(@p0,'F'||@p0,1,1);" +
                "INSERT INTO documents(project_id,name,file_name,local_path) VALUES(@p0,'Book1.xlsx','Book1.xlsx',@p1);" +
                "INSERT INTO env_drawings(a_attrno,title) VALUES(@p0,@p2); INSERT INTO links SELECT 1,0,@p0,@p0,id FROM documents WHERE project_id=@p0;", id, Book, title);
            return db;
        }

        [Fact]
        public void SyncWritesTheProjectWiseValueIntoTheLinkedCell()
        {
            PutWorkbookInProjectWise(1100, "PW title");
            WriteMapping("UpdateDoc", "<Property ID=\"1\" Name=\"Title\" ReadableName=\"Title\" DmsProperty=\"title\" Visible=\"true\" Editable=\"true\" />");
            Login();
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchange>(f => Field<Button>(f, "simpleButton3").PerformClick());

            Button("ProjectWiseMetadataSyncButton").PerformClick();

            Assert.Equal("PW title", (string)Cell(1, 1).Value);
        }
    
        [Fact]
        public void SyncFillsAnEmptyLinkedCell()
        {
            PutWorkbookInProjectWise(1103, "PW title");
            WriteMapping("UpdateDoc", "<Property ID=\"1\" Name=\"Title\" ReadableName=\"Title\" DmsProperty=\"title\" Visible=\"true\" Editable=\"true\" />");
            Cell(1, 1).Value = null;
            Login();
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchange>(f => Field<Button>(f, "simpleButton3").PerformClick());

            Button("ProjectWiseMetadataSyncButton").PerformClick();

            Assert.Equal("PW title", (string)Cell(1, 1).Value);
        }

        [Fact]
        public void RibbonLoadsInSwedishWhenTheProgramsKeyHasNoPath()
        {
            const string program = @"Software\Bratenix\Chaos Desktop";
            string created = RegistryPutBack.FirstMissingKey(Microsoft.Win32.Registry.LocalMachine, program);
            object exe;
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(program))
            {
                exe = key.GetValue("Exepath");
                key.DeleteValue("Exepath", false);
            }
            try
            {
                new RibbonChaosDesktop();
                Assert.Equal("sv-SE", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                if (exe != null) Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + program, "Exepath", exe);
                else RegistryPutBack.Remove(Microsoft.Win32.Registry.LocalMachine, program, created, "Exepath");
            }
        }

        [Fact]
        public void SyncTowardsProjectWiseWritesTheAttribute()
        {
            string db = PutWorkbookInProjectWise(1101, "PW title");
            WriteMapping("UpdateDMS", "<Property ID=\"1\" Name=\"Title\" ReadableName=\"Title\" DmsProperty=\"title\" Visible=\"true\" Editable=\"true\" />");
            Login();
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchange>(f => Field<Button>(f, "simpleButton3").PerformClick());

            Button("ProjectWiseMetadataSyncButton").PerformClick();

            Assert.Equal("Local title", Tests.PWwrapper.PWDatasources.Sql(db, "SELECT title FROM env_drawings WHERE a_attrno=@p0;", 1101));
        }

        [Fact]
        public void MappingEditorReadsTheTemplatePropertiesAndApplyWritesTheMapping()
        {
            WriteMapping("None", "");
            Login();
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchangeSettings>(f =>
            {
                var lookup = Field<DevExpress.XtraEditors.LookUpEdit>(f, "lookUpMappingName");
                lookup.EditValue = f._metadataLookup.PropertySets[0];
                Call(f, "buttonReadProperties_Click", null, EventArgs.Empty);
                WhenShown<Form>(input => { input.Controls.OfType<TextBox>().Single().Text = "Second"; input.AcceptButton.PerformClick(); },
                    input => input.Text == Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_NEW_MAPPING);
                Call(f, "CreateNewMappingConfig");
                Field<Button>(f, "buttonApply").PerformClick();
                f.Close();
            });

            Button("buttonSettings").PerformClick();

            var mapping = ChaosDesktopCommonCode.Classes.MetadataLookup.LoadFromFile(MappingFile);
            Assert.Equal(new[] { "Plan", "Second" }, mapping.PropertySets.Select(p => p.Name));
            Assert.Equal(new[] { "Title", "Status" }, mapping.PropertySets[0].Properties.Select(p => p.Name));
        }
    
        [Fact]
        public void MappingSavedIntoProjectWiseLoadsBack()
        {
            WriteMapping("UpdateDoc", "");
            Login();
            string[] loaded = null;
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchangeSettings>(f =>
            {
                Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", "Root");
                WhenShown<Form>(box => box.Close(), box => box.Text == Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE);
                Call(f, "buttonSaveToProjectWise_Click", null, EventArgs.Empty);
                f._metadataLookup.PropertySets[0].Name = "Changed here";
                WhenShown<Form>(box => box.Close(), box => box.Text == Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE);
                Call(f, "buttonLoadFromProjectWise_Click", null, EventArgs.Empty);
                loaded = f._metadataLookup.PropertySets.Select(p => p.Name).ToArray();
                f.Close();
            });

            Button("buttonSettings").PerformClick();

            Assert.Equal(new[] { "Plan" }, loaded);
        }
    
        [Fact]
        public void EditOffersADatePickerForADateField()
        {
            Button("btnUpdate").PerformClick();
            Cell(3, 3).Formula = "=ChaosMetadata_Issued";
            Cell(3, 3).Select();
            DateTime? picked = null;
            WhenShown<FormEditMetadata>(f =>
            {
                if (f.EnableDateCheckBox.Visible && f.EnableDateCheckBox.Checked)
                    picked = f.Controls.OfType<DateTimePicker>().Single().Value;
                f.Close();
            });

            Button("editMetadataButton").PerformClick();

            Assert.Equal(new DateTime(2024, 5, 2), picked);
        }

        [Fact]
        public void SyncAppliesTheLookupReplacement()
        {
            PutWorkbookInProjectWise(1102, "PW title");
            WriteMapping("UpdateDoc", "<Property ID=\"1\" Name=\"Title\" ReadableName=\"Title\" DmsProperty=\"title\" Visible=\"true\" Editable=\"true\" />");
            File.WriteAllText(MappingFile, File.ReadAllText(MappingFile).Replace("<Lookups />",
                "<Lookups><Lookup LookupProperty=\"Title\" LookupValue=\"PW\" ReplacementValue=\"Project\" ValueContains=\"true\" /></Lookups>"));
            Login();
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchange>(f => Field<Button>(f, "simpleButton3").PerformClick());

            Button("ProjectWiseMetadataSyncButton").PerformClick();

            Assert.Equal("Project title", (string)Cell(1, 1).Value);
        }

        [Fact]
        public void SyncWithoutLoginOnlyWarns()
        {
            string warning = null;
            WhenShown<Form>(box => { warning = box.Text; box.Close(); }, box => box.Text == Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE);

            Button("ProjectWiseMetadataSyncButton").PerformClick();

            Assert.NotNull(warning);
            Assert.Equal("Local title", (string)Cell(1, 1).Value);
        }
    
        [Fact]
        public void MappingEditorListsTheAttributesOfTheFolderEnvironment()
        {
            WriteMapping("None", "");
            Login();
            string[] attributes = null;
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchangeSettings>(f =>
            {
                Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", "Root");
                WhenShown<global::PWwrapper.FunctionCalls.Forms.FormPwInterfaces>(i => { i.listInterfaces.SelectedItem = "Default"; i.AcceptButton.PerformClick(); });
                Call(f, "buttonReadPWAttributes_Click", null, EventArgs.Empty);
                var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvPwAttributes");
                attributes = Enumerable.Range(0, view.DataRowCount).Select(r => (string)view.GetRowCellValue(r, "FieldName")).ToArray();
                f.Close();
            });

            Button("buttonSettings").PerformClick();

            Assert.Equal(new[] { "status", "title" }, attributes.OrderBy(a => a));
        }
    
        [Fact]
        public void LookupEditedInTheEditorIsKept()
        {
            WriteMapping("None", "<Property ID=\"1\" Name=\"Title\" ReadableName=\"Title\" DmsProperty=\"title\" Visible=\"true\" Editable=\"true\" />");
            File.WriteAllText(MappingFile, File.ReadAllText(MappingFile).Replace("<Lookups />",
                "<Lookups><Lookup LookupProperty=\"Title\" LookupValue=\"A\" ReplacementValue=\"B\" /></Lookups>"));
            Login();
            ChaosDesktopCommonCode.Classes.PropertySet set = null;
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchangeSettings>(f =>
            {
                set = f._metadataLookup.PropertySets[0];
                Field<DevExpress.XtraEditors.LookUpEdit>(f, "lookUpMappingName").EditValue = set;
                WhenShown<global::PWwrapper.FunctionCalls.Forms.LookupsForm>(l =>
                {
                    var lookups = (System.ComponentModel.IBindingList)l.Controls.OfType<DataGridView>().Single().DataSource;
                    ((ChaosDesktopCommonCode.Classes.Lookup)lookups[0]).ReplacementValue = "C";
                    l.AcceptButton.PerformClick();
                });
                Field<Button>(f, "buttonLookups").PerformClick();
                f.Close();
            });

            Button("buttonSettings").PerformClick();

            Assert.Equal("C", set.Lookups.Single().ReplacementValue);
            Assert.True(set.Properties.Single().HasLookups);
        }
    
        [Fact]
        public void MappingEditorMovesARowDownAndStoresTheDefaultDirection()
        {
            WriteMapping("None", "<Property ID=\"1\" Name=\"Title\" /><Property ID=\"2\" Name=\"Status\" />");
            Login();
            WhenShown<ChaosDesktopCommonCode.Forms.FormMetadataExchangeSettings>(f =>
            {
                Field<DevExpress.XtraEditors.LookUpEdit>(f, "lookUpMappingName").EditValue = f._metadataLookup.PropertySets[0];
                Field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvMetadataExchangeSettings").FocusedRowHandle = 0;
                Field<Button>(f, "buttonDown").PerformClick();
                Field<DevExpress.XtraEditors.ComboBoxEdit>(f, "comboBoxMainSyncDirection").Controls.OfType<ComboBox>().Single().SelectedIndex = 2;
                Field<Button>(f, "buttonApply").PerformClick();
                f.Close();
            });

            Button("buttonSettings").PerformClick();

            var set = ChaosDesktopCommonCode.Classes.MetadataLookup.LoadFromFile(MappingFile).PropertySets.Single();
            Assert.Equal(new[] { "Status", "Title" }, set.Properties.Select(p => p.Name));
            Assert.Equal("UpdateDMS", set.DefaultSyncDirection);
        }
    }
}

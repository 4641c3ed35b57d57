using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls.Forms;
using PWwrapper.FunctionCalls.Start;
using Tests.NamingConvention;
using Xunit;

namespace Tests.FunctionCalls005
{
    public class UploadTests : Pw005Tests
    {
        public UploadTests(Pw005 pw) : base(pw) { }

        /// <summary>Uploads the project into ProjectWise folder target; no document set (the folder dialog is cancelled).</summary>
        private FolderInfo Upload(Project project, int target)
        {
            Answer<DocSetInputBox>(b => { });
            return Program.Upload(session, project, target, null).Single(f => f.Name == "DOK");
        }

        private static int NewFolder(Project project)
        {
            BratenixFolder.CreatePWFolder(Path.GetFileName(project.Path), 1, 1, "anna", 1, out int folder);
            return folder;
        }

        [Fact]
        public void AFolderGetsTheEnvironmentOfItsMostCommonDocumentType()
        {
            var datasource = new XMLDatasource { Environments = new BindingList<XMLEnvironment> { new XMLEnvironment { ID = 1, ChaosDocType = "Ritning" }, new XMLEnvironment { ID = 2, ChaosDocType = "Rapport" } } };
            var folder = new FolderInfo { SubRootFolder = "" };
            foreach (var type in new[] { "Rapport", "Ritning", "Ritning" }) folder.Files.Add(new MainFile { DocumentType = type });

            Assert.Equal(1, global::PWwrapper.FunctionCalls.Methods.AttachToEnvironmentGetMostCommonDocumentType(datasource, folder));
        }

        [Fact]
        public void UploadingAgainMakesANewVersionWithTheNewFileAndKeepsTheAttributeRecord()
        {
            var project = pw.NewProject(Pw005.Settings());
            int target = NewFolder(project);
            int document = Upload(project, target).Files.Single().PWdocumentID;
            File.WriteAllText(Path.Combine(project.Path, "DOK", "a.pdf"), "plan 2");

            var dok = Upload(project, target);

            Assert.Contains(dok.LogResults, r => r.Message.Action == "UpdateExitingDocument" && r.Message.Result == FunctionResult.SUCCESS);
            Assert.Equal("1|plan 2\n0|plan", pw.Sql("SELECT version_no||'|'||CAST(file AS TEXT) FROM documents WHERE id=@p0 OR original_no=@p0 ORDER BY id", document));
            Assert.Equal("1", pw.Sql("SELECT count(*) FROM links WHERE document_id=@p0", document)); // the updated document keeps its one attribute record
        }

        [Fact]
        public void TwoNewFoldersOfDifferentEnvironmentsAreCheckedAgainstTheirOwnDocumentCode()
        {
            // Reports: the document code is kind (a fixed list) and nr (free text of two characters), the file name's parts TITLE and NR
            pw.Sql("CREATE TABLE env_reports(a_attrno INTEGER PRIMARY KEY, kind TEXT, nr TEXT); INSERT INTO tables VALUES(2,'env_reports'); INSERT INTO environments VALUES(2,'Reports','',2,0,0);" +
                "INSERT INTO attrdefs(env_id,table_id,column_id,field_length,valuelist_type) VALUES(2,2,2,1,3),(2,2,3,2,0); INSERT INTO valuelists(env_id,table_id,column_id,name,value) VALUES(2,2,2,'P','Plan');" +
                "INSERT INTO codedefs(env_id,table_id,column_id,type,order_no) VALUES(2,2,2,1,1),(2,2,3,1,2)");
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            settings.Datasources[0].Environments.Add(new XMLEnvironment { ID = 2, Name = "Reports", ChaosDocType = "Ritning", Folders = new BindingList<string> { "REP" } });
            var project = pw.NewProject(settings.Serialize());
            var xml = Path.Combine(project.Path, "ChaosDesktop.xml");
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("</docNameRuleParts>", "<docNameRulePart><pos>1</pos><part>NR</part></docNameRulePart></docNameRuleParts>")
                .Replace("</docNameParts>", "<docNamePart><name>NR</name><length>2</length></docNamePart></docNameParts>"));
            Directory.CreateDirectory(Path.Combine(project.Path, "REP"));
            foreach (var name in new[] { "P12.pdf", "X12.pdf" })
            {
                File.WriteAllText(Path.Combine(project.Path, "REP", name), "report");
                File.WriteAllText(Path.Combine(project.Path, "REP", name + ".md"), "[Document]\nDocType=Ritning\n");
            }
            Answer<DocSetInputBox>(b => { });

            var folders = Program.Upload(session, new Project(project.Path), NewFolder(project), null);

            string Invalid(string folder) => string.Join(";", folders.Single(f => f.Name == folder).LogResults.Where(r => r.Message.Action == "DocumentCode" && r.Message.Result == FunctionResult.WARNING).Select(r => r.Item.Name + " " + r.Message.Message));
            Assert.Equal("X12.pdf Attribute values 'kind = 'X'' is not a valid document code", Invalid("REP"));
            Assert.Equal("a.pdf Attribute values 'title = 'a'' is not a valid document code", Invalid("DOK"));
        }

        [Fact]
        public void AFolderWhoseDocumentTypeHasNoNamingRuleLeavesTheNextFoldersToTheCodeCheck()
        {
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            settings.Datasources[0].Environments.Add(new XMLEnvironment { ID = 2, Name = "Reports", ChaosDocType = "Rapport", Folders = new BindingList<string> { "REP" } });
            var project = pw.NewProject(settings.Serialize());
            var xml = Path.Combine(project.Path, "ChaosDesktop.xml");
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("</docTypes>", "<docType><name>Rapport</name><docNameRule><docNameRuleParts/></docNameRule></docType></docTypes>"));
            Directory.CreateDirectory(Path.Combine(project.Path, "REP"));
            File.WriteAllText(Path.Combine(project.Path, "REP", "r.pdf"), "report");
            File.WriteAllText(Path.Combine(project.Path, "REP", "r.pdf.md"), "[Document]\nDocType=Rapport\n");
            project = new Project(project.Path);
            var folders = global::PWwrapper.FunctionCalls.Methods.CollectFoldersAndFiles(project, project.Path, new List<string> { Path.Combine(project.Path, "REP"), Path.Combine(project.Path, "DOK") }, out _, true, null, null);

            var items = global::PWwrapper.FunctionCalls.DocumentCodeVsNamingConvention.CheckNK1(project, project.ProjectWiseSettings.Datasources[0], folders, new[] { "*" });

            Assert.Equal(new[] { "a.pdf title=a" }, items.Select(i => Path.GetFileName(i.FilePath) + " " + string.Join(",", i.codeCheckParts.Select(p => p.PWAttributePart + "=" + p.FileNamePartValue))));
        }

        [Fact]
        public void EachNewFileIsCheckedAndFilledFromTheValueListsOfItsOwnMetadata()
        {
            // Plans: the status (the document code) list and the required sheet's default depend on the title
            pw.Sql("CREATE TABLE env_plans(a_attrno INTEGER PRIMARY KEY, title TEXT, status TEXT, sheet TEXT); INSERT INTO tables VALUES(3,'env_plans'); INSERT INTO environments VALUES(3,'Plans','',3,0,0);" +
                "CREATE TABLE plan_codes(code TEXT, sheet TEXT, title TEXT); INSERT INTO plan_codes VALUES('A','1','Hello'),('B','2','World');" +
                "INSERT INTO attrdefs(env_id,table_id,column_id,field_flags,default_type,default_value,valuelist_type,valuelist_source) VALUES(3,3,2,0,0,NULL,0,NULL)," +
                "(3,3,3,0,0,NULL,1,'SELECT code, title FROM plan_codes WHERE title = ''$EDIT#title$''')," +
                "(3,3,4,2,3,'SELECT sheet, title FROM plan_codes WHERE title = ''$EDIT#title$''',0,NULL); INSERT INTO codedefs(env_id,table_id,column_id,type,order_no) VALUES(3,3,3,1,1)");
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            var plans = new XMLEnvironment { ID = 3, Name = "Plans", ChaosDocType = "Ritning", Folders = new BindingList<string> { "PLN" } };
            foreach (var field in new[] { "title", "status", "sheet" }) plans.Mappings.Add(new PWAttribute { FieldName = field, Value = field.ToUpper() });
            settings.Datasources[0].Environments.Add(plans);
            var project = pw.NewProject(settings.Serialize());
            var xml = Path.Combine(project.Path, "ChaosDesktop.xml");
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("</docMetaTypes>", "<docMetaType><tag>SHEET</tag></docMetaType></docMetaTypes>"));
            Directory.CreateDirectory(Path.Combine(project.Path, "PLN"));
            foreach (var (name, title, status) in new[] { ("A.pdf", "Hello", "B"), ("B.pdf", "World", "A") })
            {
                File.WriteAllText(Path.Combine(project.Path, "PLN", name), "plan");
                File.WriteAllText(Path.Combine(project.Path, "PLN", name + ".md"), $"[Document]\nDocType=Ritning\n\n[Metadata]\nTITLE={title}\nSTATUS={status}\nSHEET=\n");
            }
            Answer<DocSetInputBox>(b => { });

            var pln = Program.Upload(session, new Project(project.Path), NewFolder(project), null).Single(f => f.Name == "PLN");

            Assert.Equal(new[] { "A.pdf 'STATUS' value = 'B' does not match the SQL Statement 'SELECT code, title FROM plan_codes WHERE title = 'Hello'' for the attribute 'status'",
                "B.pdf 'STATUS' value = 'A' does not match the SQL Statement 'SELECT code, title FROM plan_codes WHERE title = 'World'' for the attribute 'status'" },
                pln.LogResults.Where(r => r.Message.Detail == "SQL Statement").Select(r => r.Item.Name + " " + r.Message.Message).OrderBy(m => m));
            Assert.Equal(new[] { "A.pdf SUCCESS", "B.pdf SUCCESS" }, pln.LogResults.Where(r => r.Message.Action == "DocumentCode").Select(r => r.Item.Name + " " + r.Message.Result).OrderBy(m => m));
            Assert.Equal(new[] { "A.pdf 1", "B.pdf 2" }, pln.Files.Select(f => f.Name + " " + f.Metadatas.Single(m => m.ChaosFieldName == "SHEET").Value).OrderBy(m => m));
        }

        [Theory]
        [InlineData("<docNameRule><docNameRuleParts/></docNameRule>")]
        [InlineData("")]
        public void AFileOfATypeWithoutNamingRuleIsUploadedWithoutDocumentCodeWarnings(string namingRule)
        {
            var project = pw.NewProject(Pw005.Settings());
            var xml = Path.Combine(project.Path, "ChaosDesktop.xml");
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("<docNameRule><docNameRuleParts><docNameRulePart><pos>0</pos><part>TITLE</part></docNameRulePart></docNameRuleParts></docNameRule>", namingRule));

            var dok = Upload(new Project(project.Path), NewFolder(project));

            Assert.DoesNotContain(dok.LogResults, r => r.Message.Action == "DocumentCode");
        }

        [Fact]
        public void AFileCheckedOutInProjectWiseIsReported()
        {
            var project = pw.NewProject(Pw005.Settings());
            int target = NewFolder(project);
            int document = Upload(project, target).Files.Single().PWdocumentID;
            pw.Sql("UPDATE documents SET checked_out_by=1 WHERE id=@p0", document);

            var dok = Upload(project, target);

            Assert.Contains(dok.LogResults, r => r.Message.Action == "IsDocumentCheckedOut" && r.Message.Result == FunctionResult.CHECKEDOUT && r.Message.Detail == "A new version of file cannot be uploaded");

            // With the wildcard extension chosen, both checks look at every file too
            dok.LogResults.Clear();
            var folders = new BindingList<FolderInfo> { dok };
            global::PWwrapper.FunctionCalls.ValidationCheck.CheckFilesIfExistsAndCheckoutState(session, project, folders, target, new[] { "*" }, null, null, new System.Threading.CancellationTokenSource());
            global::PWwrapper.FunctionCalls.ValidationCheck.CheckIfPWFoldersExists(session, project, folders, target, new[] { "*" }, null, null, new System.Threading.CancellationTokenSource()).GetAwaiter().GetResult();
            Assert.Equal(2, dok.LogResults.Count(r => r.Message.Result == FunctionResult.CHECKEDOUT));
        }

        [Fact]
        public void WithNamingConventionsVersion2TheDocumentCodeComesFromTheFileNamesPart()
        {
            var project = pw.NewProject(Pw005.Settings());
            var config = XElement.Load(Path.Combine(project.Path, "ChaosDesktop.xml"));
            config.Add(new XElement("variables",
                new XElement("variable", new XElement("name", "UseNamingConventionsVer2"), new XElement("value", "on")),
                new XElement("variable", new XElement("name", "NamingConventionsXmlString"), new XElement("value", NamingConventionTests.ConfigXml))));
            config.Save(Path.Combine(project.Path, "ChaosDesktop.xml"));
            File.Move(Path.Combine(project.Path, "DOK", "a.pdf"), Path.Combine(project.Path, "DOK", "E-012-Plan.pdf"));
            File.WriteAllText(Path.Combine(project.Path, "DOK", "E-012-Plan.pdf.md"), "[Document]\nDocType=Ritning\n\n[Metadata]\nSTATUS=A\n");
            File.Delete(Path.Combine(project.Path, "DOK", "a.pdf.md"));

            var dok = Upload(new Project(project.Path), NewFolder(project));

            var file = dok.Files.Single();
            Assert.Equal("E", file.ExtraMetadatas.Single(m => m.ChaosFieldName == "Discipline").Value);
            Assert.Contains(dok.LogResults, r => r.Message.Action == "DocumentCode" && r.Message.Message == "Attribute values 'title = 'E'' is not a valid document code");
        }
    }
}

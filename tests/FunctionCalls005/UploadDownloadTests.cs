using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls.Forms;
using PWwrapper.FunctionCalls.Start;
using Xunit;

namespace Tests.FunctionCalls005
{
    public class UploadDownloadTests : Pw005Tests
    {
        public UploadDownloadTests(Pw005 pw) : base(pw) { }

        /// <summary>Uploads a new project folder into a new folder under Root, its document set Set+project name in Root.</summary>
        private (Project, FolderInfo) Upload(string headersFile = null)
        {
            var project = pw.NewProject(Pw005.Settings(headersFile));
            BratenixFolder.CreatePWFolder(Path.GetFileName(project.Path), 1, 1, "anna", 1, out int target);
            Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", "Root");
            Answer<DocSetInputBox>(b => { b.InputValue = "Set" + Path.GetFileName(project.Path); b.InputValueDescription = "Upload"; });
            var folders = Program.Upload(session, project, target, null);
            return (project, folders.Single(f => f.Name == "DOK"));
        }

        [Fact]
        public void UploadMakesFoldersDocumentsAttributesAndADocumentSet()
        {
            var (project, dok) = Upload();

            var file = dok.Files.Single();
            Assert.Equal("Root\\" + Path.GetFileName(project.Path) + "\\DOK", BratenixFolder.GetProjectNamePath2(dok.DmsVaultID));
            Assert.Equal("a.pdf|plan", pw.Sql("SELECT file_name||'|'||CAST(file AS TEXT) FROM documents WHERE id=@p0 AND project_id=@p1", file.PWdocumentID, dok.DmsVaultID));
            Assert.Equal("Hello|A", pw.Sql("SELECT title||'|'||status FROM env_drawings JOIN links ON attr_no=a_attrno WHERE document_id=@p0", file.PWdocumentID));
            Assert.Equal(file.PWdocumentID.ToString(), pw.Sql("SELECT m.document_id FROM setmembers m JOIN documents s ON s.id=m.set_id WHERE s.name=@p0", "Set" + Path.GetFileName(project.Path)));
            Assert.DoesNotContain(dok.LogResults, r => r.Message.Result == FunctionResult.FAILED);
            // The document code (title) against the file name's part by the naming convention (NK1: the first letter)
            Assert.Contains(dok.LogResults, r => r.Message.Result == FunctionResult.WARNING && r.Message.Message == "Attribute values 'title = 'a'' is not a valid document code");
        }

        [Fact]
        public void ADocumentTypeNotConfiguredIsReported()
        {
            var project = pw.NewProject(Pw005.Settings());
            File.WriteAllText(Path.Combine(project.Path, "DOK", "b.txt"), "notes");
            File.WriteAllText(Path.Combine(project.Path, "DOK", "b.txt.md"), "[Document]\nDocType=Beskrivning\n");
            Answer<DocSetInputBox>(b => { }); // then no folder is chosen for the set (PW_DIALOG_CHOICE "cancel")

            BratenixFolder.CreatePWFolder(Path.GetFileName(project.Path), 1, 1, "anna", 1, out int target);
            var dok = Program.Upload(session, project, target, null).Single(f => f.Name == "DOK");

            var warning = dok.LogResults.Single(r => r.Message.Result == FunctionResult.WARNING && r.Message.Action == "Environment");
            Assert.Equal(("b.txt", "The DocumentType 'Beskrivning' does not match the environment in configuration"), (warning.Item.Name, warning.Message.Message));
        }

        [Fact]
        public void DownloadWritesTheFilesWithTheirMdAndXrSideFiles()
        {
            var (_, dok) = Upload();
            pw.Sql("INSERT INTO documents(project_id,name,file_name,file) VALUES(@p0,'b','b.dgn','model'); INSERT INTO refs VALUES(@p1,last_insert_rowid())", dok.DmsVaultID, dok.Files[0].PWdocumentID);
            var target = pw.NewProject(Pw005.Settings());

            Program.Download(session, target, dok.DmsVaultID, null);

            Assert.Equal("plan", File.ReadAllText(Path.Combine(target.Path, "DOK", "a.pdf")));
            var md = new IniFile(Path.Combine(target.Path, "DOK", "a.pdf.md"));
            Assert.Equal(("Ritning", "Hello", "A"), (md.IniReadValue("Document", "DocType"), md.IniReadValue("Metadata", "TITLE"), md.IniReadValue("Metadata", "STATUS")));
            Assert.Equal("model", File.ReadAllText(Path.Combine(target.Path, "DOK", "b.dgn")));
            Assert.StartsWith("(\"MSPACE\" \"b.dgn\" (0.000000 0.000000 0.000000)", File.ReadAllText(Path.Combine(target.Path, "DOK", "a.pdf.xr")));
        }

        [Fact]
        public void ExportPackagesWritesAZipAndAnXlsx()
        {
            var headers = Path.Combine(pw.Folder, "headers.txt");
            File.WriteAllText(headers, "TITLE\nSTATUS\n");
            var (project, dok) = Upload(headers);
            Program.Download(session, project, dok.DmsVaultID, null);
            var target = Directory.CreateDirectory(Path.Combine(project.Path, "export")).FullName;

            Answer<ExportPackagesForm>(f => { f.textTargetDirZIP.Text = target; f.checkCreateZip.Checked = true; f.checkCreateExcelFile.Checked = true; });
            Program.ExportPackages(session, project, 1, project.Path);

            var set = "Set" + Path.GetFileName(project.Path);
            using (var zip = ZipFile.OpenRead(Path.Combine(target, set + "_Ritning.zip")))
                Assert.Equal("a.pdf", zip.Entries.Single().Name);
            using (var xlsx = ZipFile.OpenRead(Path.Combine(target, set + "_Ritning.xlsx")))
            {
                var text = string.Concat(xlsx.Entries.Where(e => e.FullName.StartsWith("xl/")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
                Assert.Contains("TITLE", text);
                Assert.Contains("Hello", text);
            }
        }
    }
}

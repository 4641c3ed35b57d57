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
        public void UploadingAgainMakesANewVersionWithTheNewFile()
        {
            var project = pw.NewProject(Pw005.Settings());
            int target = NewFolder(project);
            int document = Upload(project, target).Files.Single().PWdocumentID;
            File.WriteAllText(Path.Combine(project.Path, "DOK", "a.pdf"), "plan 2");

            var dok = Upload(project, target);

            Assert.Contains(dok.LogResults, r => r.Message.Action == "UpdateExitingDocument" && r.Message.Result == FunctionResult.SUCCESS);
            Assert.Equal("1|plan 2\n0|plan", pw.Sql($"SELECT version_no||'|'||CAST(file AS TEXT) FROM documents WHERE id={document} OR original_no={document} ORDER BY id"));
        }

        [Fact]
        public void AFileCheckedOutInProjectWiseIsReported()
        {
            var project = pw.NewProject(Pw005.Settings());
            int target = NewFolder(project);
            int document = Upload(project, target).Files.Single().PWdocumentID;
            pw.Sql($"UPDATE documents SET checked_out_by=1 WHERE id={document}");

            var dok = Upload(project, target);

            Assert.Contains(dok.LogResults, r => r.Message.Action == "IsDocumentCheckedOut" && r.Message.Result == FunctionResult.CHECKEDOUT && r.Message.Detail == "A new version of file cannot be uploaded");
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

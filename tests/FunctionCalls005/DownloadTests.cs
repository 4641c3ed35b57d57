using System.ComponentModel;
using System.IO;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls.Start;
using Xunit;

namespace Tests.FunctionCalls005
{
    public class DownloadTests : Pw005Tests
    {
        public DownloadTests(Pw005 pw) : base(pw) { }

        [Fact]
        public void LookupsReplaceTheWholeValueOrTheContainedPartInTheMdSideFile()
        {
            var settings = ProjectWiseSettingsXML.Deserialize(Pw005.Settings());
            settings.Datasources[0].DocumentTypes[0].Lookups = new BindingList<Lookup>
            {
                new Lookup { LookupProperty = "STATUS", LookupValue = "A", ReplacementValue = "Approved" },
                new Lookup { LookupProperty = "TITLE", LookupValue = "ell", ReplacementValue = "ELL", ValueContains = true },
            };
            var project = pw.NewProject(settings.Serialize());
            BratenixFolder.CreatePWFolder("D" + Path.GetFileName(project.Path), 1, 1, "anna", 1, out int folder);
            pw.Sql("INSERT INTO documents(project_id,name,file_name,file) VALUES(@p0,'a','a.pdf','plan'); INSERT INTO env_drawings(title,status) VALUES('Hello','A');" +
                "INSERT INTO links SELECT 1,1,last_insert_rowid(),@p0,max(id) FROM documents", folder);

            Program.Download(session, project, folder, null);

            var md = new IniFile(Path.Combine(project.Path, "D" + Path.GetFileName(project.Path), "a.pdf.md"));
            Assert.Equal(("HELLo", "Approved"), (md.IniReadValue("Metadata", "TITLE"), md.IniReadValue("Metadata", "STATUS")));
        }
    }
}

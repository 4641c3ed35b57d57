using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls.Forms;
using PWwrapper.FunctionCalls.Start;
using Xunit;

namespace Tests.FunctionCalls005
{
    public class ExportPackageTests : Pw005Tests
    {
        public ExportPackageTests(Pw005 pw) : base(pw) { }

        /// <summary>Runs act; the text of the message box it shows, which is then closed.</summary>
        private static string MessageShown(Action act)
        {
            string text = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null) return;
                Application.Idle -= idle;
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            Application.Idle += idle;
            act();
            return text;
        }

        [Fact]
        public void VerificationReportsADocumentWhoseEnvironmentNoDocumentTypeHas()
        {
            var headers = Path.Combine(pw.Folder, "headers.txt");
            File.WriteAllText(headers, "TITLE\n");
            var project = pw.NewProject(Pw005.Settings(headers).Replace("PWEnvironment=\"Drawings\"", "PWEnvironment=\"Sketches\""));
            BratenixFolder.CreatePWFolder(Path.GetFileName(project.Path), 1, 1, "anna", 1, out int folder);
            pw.Sql("INSERT INTO documents(project_id,name,file_name) VALUES(@p0,'a','a.pdf'); INSERT INTO documents(project_id,name,file_name,set_type) VALUES(@p0,'Set1','Set1',1);" +
                "UPDATE documents SET set_id=id WHERE set_type=1; INSERT INTO setmembers SELECT s.id,@p0,d.id FROM documents s, documents d WHERE s.project_id=@p0 AND s.set_type=1 AND d.name='a' AND d.project_id=@p0", folder);
            var target = Directory.CreateDirectory(Path.Combine(project.Path, "export")).FullName;
            string message = null;

            Answer<ExportPackagesForm>(f =>
            {
                f.textTargetDirZIP.Text = target;
                message = MessageShown(() => Find<Button>(f, "buttonValidate").PerformClick());
            });
            Program.ExportPackages(session, project, folder, project.Path);

            Assert.EndsWith("\n\nIn PW Document Set: [ Set1  ]\nEnvironment: [ Drawings ] for document: a\n", message);
        }

        [Fact]
        public void SaveSettingsWritesTheHeadersFileChosenForEachDocumentType()
        {
            var project = pw.NewProject(Pw005.Settings());
            var headers = Path.Combine(project.Path, "headers.txt");
            File.WriteAllText(headers, "TITLE\n");
            var target = Directory.CreateDirectory(Path.Combine(project.Path, "export")).FullName;

            Answer<ExportPackagesForm>(f =>
            {
                f.textTargetDirZIP.Text = target;
                ((BindingList<ExportHeadersSettings>)f.gridSettingsFiles.DataSource).Single().SettingsFile = headers;
                Find<Button>(f, "buttonSave").PerformClick();
                f.checkCreateZip.Checked = f.checkCreateExcelFile.Checked = false;
            });
            Program.ExportPackages(session, project, 1, project.Path);

            var saved = ProjectWiseSettingsXML.LoadFromFile(Path.Combine(project.Path, "ProjectWiseSettings.xml")).Datasources.Single().DocumentTypes.Single();
            Assert.Equal(("Ritning", headers), (saved.Export.Single().ChaosDesktopDocumentType, saved.Export.Single().SettingsFile));
        }
    }
}

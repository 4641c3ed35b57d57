using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;
using Bratenix.ChaosProjectKernal;
using Tests.NamingConvention;
using Xunit;

namespace Tests.Kernel003
{
    public class ProjectTests
    {
        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "proj-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // ChaosDesktop.xml: doc type "Ritning" with metadata TITLE, naming conventions version 2 on;
        // job JOB/Set1.cj lists DOK/a.pdf, whose .md side file gives its type and TITLE.
        static string NewProject()
        {
            var dir = Directory.CreateDirectory(Path.Combine(NewFolder(), "BH23")).FullName;
            new XElement("document",
                new XElement("docTypes", new XElement("docType", new XElement("name", "Ritning"),
                    new XElement("docMetaTypes", new XElement("docMetaType", new XElement("tag", "TITLE"))))),
                new XElement("variables",
                    new XElement("variable", new XElement("name", "UseNamingConventionsVer2"), new XElement("value", "on")),
                    new XElement("variable", new XElement("name", "NamingConventionsXmlString"), new XElement("value", NamingConventionTests.ConfigXml))))
                .Save(Path.Combine(dir, "ChaosDesktop.xml"));
            Directory.CreateDirectory(Path.Combine(dir, "JOB"));
            Directory.CreateDirectory(Path.Combine(dir, "DOK"));
            File.WriteAllText(Path.Combine(dir, "JOB", "Set1.cj"), "DOK/a.pdf\n");
            File.WriteAllText(Path.Combine(dir, "DOK", "a.pdf"), "");
            File.WriteAllText(Path.Combine(dir, "DOK", "a.pdf.md"), "[Document]\nDocType=Ritning\n\n[Metadata]\nTITLE=Hello\nOTHER=x\n");
            return dir;
        }

        [Fact]
        public void OpensAProjectFolder()
        {
            var dir = NewProject();
            var settings = Path.Combine(dir, "pw.xml");
            File.WriteAllText(settings, "<ProjectWiseSettingsXML><Datasources><Datasource Name=\"ds1\" /></Datasources></ProjectWiseSettingsXML>");
            WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\Settings\", "BH23.XmlFile", settings);

            var project = new Project(Path.Combine(dir, "DOK"));

            Assert.Equal(dir, project.Path);
            Assert.Equal(Project.NamingConvention.NK2, project.IsNamingConvention);
            Assert.Equal("ds1", project.ProjectWiseSettings.Datasources[0].Name);
            var file = Assert.Single(Assert.Single(project.DocumentSets).Files);
            Assert.Equal(("a.pdf", "Ritning"), (file.Name, file.DocumentType));
            var metadata = Assert.Single(file.Metadatas);
            Assert.Equal(("TITLE", "Hello"), (metadata.ChaosFieldName, metadata.Value));
        }

        [Fact]
        public void AFolderOutsideAnyProjectIsRefused()
        {
            var e = Assert.Throws<Exception>(() => new Project(NewFolder()));
            Assert.Equal("Missing project XML file", e.Message);
        }

        [Fact]
        public void MdSideFileWriteAndRead()
        {
            var md = Path.Combine(NewFolder(), "a.pdf.md");
            var ini = new IniFile(md);
            ini.CreateNewIniFile(md);
            ini.IniWriteString("Metadata", "TITLE", "Hello");
            ini.IniWriteString("Document", "DocType", "Ritning");
            ini.IniWriteString("Metadata", "TITLE", "Again");

            Assert.Equal("Ritning", ini.IniReadValue("Document", "DocType"));
            var data = IniFile.LoadMetadataConfig(md);
            Assert.Equal(new[] { "TITLE" }, ini.IniReadAllMetadataValues(data, "[Metadata]"));
            Assert.Equal("Again", data.Metadatas[0].Value);
        }
    }
}

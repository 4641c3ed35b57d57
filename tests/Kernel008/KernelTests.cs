using System;
using System.IO;
using System.Linq;
using Bratenix.ChaosKernel.Api;
using Xunit;

namespace Tests.Kernel008
{
    /// <summary>
    /// A project folder as the add-ins meet it: ChaosDesktop.xml, a document with its .md side file, a job file.
    /// </summary>
    public class KernelTests : IDisposable
    {
        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "k008-" + Guid.NewGuid().ToString("N"));
        private readonly CDocManager mDocMan = new CDocManager { LicenseKey = "test" };

        public KernelTests()
        {
            Directory.CreateDirectory(Path.Combine(mRoot, "DOK"));
            Directory.CreateDirectory(Path.Combine(mRoot, "JOB"));
            File.WriteAllText(Path.Combine(mRoot, "ChaosDesktop.xml"),
                "<document><metaTypes version=\"2\">" +
                "<metaType><XmlTag>Title</XmlTag><Descr>Document title</Descr><DataType>mdtString</DataType><EditType>mdeFree</EditType><Length>40</Length><EditMask>AAAA</EditMask><ViewMask>##-##</ViewMask></metaType>" +
                "<metaType><XmlTag>Pages</XmlTag><Descr>Pages</Descr><DataType>mdtInteger</DataType><EditType>mdeFree</EditType></metaType>" +
                "<metaType><XmlTag>Status</XmlTag><Descr>Status</Descr><DataType>mdtString</DataType><EditType>mdeList</EditType><IndexField><metaDefault>Draft</metaDefault><metaDefault>Final</metaDefault></IndexField></metaType>" +
                "</metaTypes><docTypes><docType><name>Report</name><extensions>docx</extensions><docMetaTypes>" +
                "<docMetaType><tag>Title</tag></docMetaType><docMetaType><tag>Pages</tag></docMetaType><docMetaType><tag>Status</tag></docMetaType></docMetaTypes></docType></docTypes>" +
                "<variables><variable><name>JobDir</name><value>JOB</value></variable></variables></document>");
            File.WriteAllText(Path.Combine(mRoot, "DOK", "report1.docx"), "x");
            File.WriteAllText(Path.Combine(mRoot, "DOK", "report1.docx.md"),
                "; Metadata: report1\n\n[DocTypeRef]\nDocTypeName=Report\n\n[Metadata]\nTitle=First report\nStatus=Draft\n");
            File.WriteAllText(Path.Combine(mRoot, "JOB", "Delivery.cj"), "../DOK/report1.docx\n\n");
            Directory.CreateDirectory(Path.Combine(mRoot, "JOB", "Delivery"));
            File.WriteAllText(Path.Combine(mRoot, "JOB", "Delivery", "Part1.cj"), "../../DOK/report1.docx\n");
        }

        public void Dispose()
        {
            Directory.Delete(mRoot, true);
        }

        private string DocPath => Path.Combine(mRoot, "DOK", "report1.docx");

        [Fact]
        public void PathGivesFolderOrDocumentOfTheProject()
        {
            IFolder root = (IFolder)mDocMan.FolderItemFromPath(mRoot);
            Assert.Equal(FolderType.fldrProjectRoot, root.FolderType);
            IFolderItem doc = mDocMan.FolderItemFromPath(DocPath);
            Assert.Equal(FolderItemType.fldritemDocument, doc.ItemType);
            Assert.Equal(DocPath, doc.PhysicalStorage);
            Assert.Same(root, doc.ProjectRoot);
            Assert.Equal(FolderType.fldrFolder, doc.Folder.FolderType);
        }

        [Fact]
        public void ProjectConfigGivesMetaTypesAndVariables()
        {
            IMetadataConfig config = mDocMan.FolderItemFromPath(DocPath).Config;
            IMetaType title = config.MetaTypes.Find("title");
            Assert.Equal("Title", title.Tag);
            Assert.Equal("Document title", title.Description);
            Assert.Equal(MdEditType.mdeFree, title.EditType);
            Assert.Equal(MdDataType.mdtString, title.DataType);
            Assert.Equal("AAAA", title.EditMask);
            Assert.Equal("##-##", title.ViewMask);
            Assert.Equal(new[] { "Draft", "Final" }, config.MetaTypes.Find("Status").List.Select(d => d.Value));
            Assert.Equal("JOB", config.ProjectVariables.Find("JobDir").Value);
        }

        [Fact]
        public void ADeletedVariableLeavesTheVariables()
        {
            IProjectVariables variables = mDocMan.FolderItemFromPath(DocPath).Config.ProjectVariables;
            variables.Find("JobDir").Delete();
            Assert.Null(variables.Find("JobDir"));
            Assert.True(variables.IsModified);
            Assert.Equal("", variables.Add("JobDir").Value);
        }

        /// <summary>
        /// A kept event source hears the changes; a released one is collected.
        /// </summary>
        [Fact]
        public void EventSourcesHearChangesUntilReleased()
        {
            IDocument doc = (IDocument)mDocMan.FolderItemFromPath(DocPath);
            var typeEvents = new CMetaTypeEvents();
            var itemEvents = new CMetadataEvents();
            CMetaTypeEvents.FireTagChanged(doc.DocumentType.Config.MetaTypes.Find("Title"));
            CMetadataEvents.FireMetadataChanged(doc.Metadata["Title"]);
            Assert.Equal("Title", typeEvents.GetMetatype().Tag);
            Assert.Equal("First report", itemEvents.GetMetadataItem().Value);

            WeakReference[] released = ReleasedEventSources();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.All(released, source => Assert.False(source.IsAlive));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static WeakReference[] ReleasedEventSources() => new[] { new WeakReference(new CMetaTypeEvents()), new WeakReference(new CMetadataEvents()) };

        [Fact]
        public void DocumentHasItsTypeAndMetadata()
        {
            IDocument doc = (IDocument)mDocMan.FolderItemFromPath(DocPath);
            Assert.Equal("Report", doc.DocumentType.Name);
            Assert.Equal("First report", doc.Metadata["Title"].Value);
            Assert.Equal("Draft", doc.Metadata["Status"].Value);
        }

        /// <summary>
        /// The value reaches the side file's section; writing the file needs the encoding name, a hidden text.
        /// </summary>
        [Fact]
        public void WrittenValueGoesToTheSideFileUntilItsHiddenEncodingName()
        {
            CDocument doc = (CDocument)mDocMan.FolderItemFromPath(DocPath);
            IMetadata metadata = doc.Metadata;
            metadata["Status"].Value = "Final";
            Assert.True(metadata.IsModified);
            Assert.Equal("Final", metadata["Status"].Value);
            Assert.Throws<InvalidOperationException>(() => metadata.Save());
            Assert.Equal("Final", doc.GetRawMdFile().FindMdSection().FindValue("Status").Value);
        }

        [Fact]
        public void ValueOfTheWrongDataTypeIsRefused()
        {
            IMetadataItem pages = mDocMan.FolderItemFromPath(DocPath).Metadata["Pages"];
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => pages.Value = "many");
            pages.Value = "12";
            Assert.Equal("12", pages.Value);
        }

        [Fact]
        public void SearchWithNonNumberForANumberTypeMatchesNothing()
        {
            IFolderItem doc = mDocMan.FolderItemFromPath(DocPath);
            IMetadataItem pages = doc.Metadata["Pages"];
            pages.Value = "12";
            var criteria = new CMetadataSearchCriteria { MetaType = pages.MetaType, Operator = CompareType.compareGreaterThan, Value = "many" };
            Assert.False(criteria.Matches(doc));
        }

        [Fact]
        public void FixedMaskedTypeWithoutDefaultGivesEmptyText()
        {
            string cfg = Path.Combine(mRoot, "ChaosDesktop.xml");
            File.WriteAllText(cfg, File.ReadAllText(cfg)
                .Replace("</metaTypes>", "<metaType><XmlTag>Code</XmlTag><Descr>Code</Descr><DataType>mdtString</DataType><EditType>mdeFixed</EditType><ViewMask>##-##</ViewMask></metaType></metaTypes>")
                .Replace("</docMetaTypes>", "<docMetaType><tag>Code</tag></docMetaType></docMetaTypes>"));
            var code = (CMetadataItem)mDocMan.FolderItemFromPath(DocPath).Metadata["Code"];
            Assert.Equal(string.Empty, code.GetValueAsString());
            Assert.False(code.IsModified);
        }

        [Fact]
        public void SideFilesAreNoDocuments()
        {
            IFolder folder = (IFolder)mDocMan.FolderItemFromPath(Path.Combine(mRoot, "DOK"));
            Assert.Equal(new[] { "report1.docx" }, folder.Documents.Select(d => d.Name));
        }

        [Fact]
        public void ProjectJobListsItsDocuments()
        {
            IJob job = mDocMan.FolderItemFromPath(DocPath).ProjectRoot.Jobs.Find("delivery");
            IJobDocument jobDoc = job.Documents.Single();
            Assert.Equal("report1.docx", jobDoc.Title);
            Assert.Equal(DocPath, jobDoc.DestDocument.PhysicalStorage);
            Assert.Equal(Path.Combine(mRoot, "DOK") + Path.DirectorySeparatorChar, jobDoc.Folder.FullName);
        }

        [Fact]
        public void SubJobIsFoundOnlyRecursively()
        {
            IJobs jobs = ((IFolder)mDocMan.FolderItemFromPath(mRoot)).Jobs;
            Assert.Null(jobs.Find("Part1"));
            IJob part = jobs.Find("Part1", true);
            Assert.Same(part, jobs.Find("Delivery").SubJobs.Single());
            Assert.Equal(DocPath, part.Documents.Single().DestDocument.PhysicalStorage);
        }

        [Fact]
        public void PathOutsideAnyProjectHasNoConfig()
        {
            string outside = Path.Combine(mRoot, "..", Path.GetFileName(mRoot) + "-out.txt");
            File.WriteAllText(outside, "x");
            try
            {
                IFolderItem item = mDocMan.FolderItemFromPath(outside);
                Assert.Null(item.Config);
                Assert.Null(item.ProjectRoot);
                Assert.Equal(0, item.Metadata.Count);
            }
            finally
            {
                File.Delete(outside);
            }
        }
    }
}

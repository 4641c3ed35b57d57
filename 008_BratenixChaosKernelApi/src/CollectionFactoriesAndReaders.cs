/*
 * Supplies factory and reader methods for many kernel collections. Most readers clear the items,
 * stop when the collection has no XML node, and wrap each direct child whose name equals the
 * item's element name, skipping the rest. The matching factories create that container node under
 * the parent's node on first use, add a child element for the new item and set the modified flag.
 * Metadata items take their values from the document's md file, revisions from an ini section, and
 * links from an addon file read line by line. CFolder resolves or builds a folder path one segment
 * at a time.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    public partial class CMetadata
    {
        /// <summary>
        /// Rebuilds the items for the metadata types of the item's document type; values come from the side file.
        /// </summary>
        private void DoRefresh(bool force)
        {
            // With force the md file is reloaded before the items are rebuilt; without it the
            // contents already loaded are used.
            CMdFile mdFile = GetMdFile();
            if (force)
                mdFile.LoadMdFile();
            Items.Clear();
            UpdateItemsForTypes(new Collection<IMetaType>(), false);
        }

        private CMetadataItem CreateMetaItem(in CMetaType type, bool isNew)
        {
            // A null section or a tag not in it gives a null value, and the item is then built by
            // the isNew constructor instead of from a stored string.
            CIniValue value = GetMdFile().FindMdSection()?.FindValue(type.Tag);
            return value != null ? new CMetadataItem(this, type, value.Value) : new CMetadataItem(this, type, isNew);
        }

        private CRevHistory GetRevHistory()
        {
            // Items whose parent lacks propHistory get no history object at all, so callers must
            // expect null.
            return mParent.HasProperty(PropertyType.propHistory) ? new CRevHistory(this) : null;
        }
    }

    public partial class CDocNameRuleParts
    {
        private CDocNameRulePart ConstructDocNameRulePart(in IDocNamePart part, in int position)
        {
            if (_mNode == null)
                _mNode = CXmlHelpers.CreateChildXmlNode(((CDocNameRule)_mParent).Node, XmlNodeName);
            _mModified = true;
            return new CDocNameRulePart(this, CXmlHelpers.CreateChildXmlNode(in _mNode, CDocNameRulePart.XmlNodeName), part, position);
        }

        private void Open(bool refresh)
        {
            Items.Clear();
            if (_mNode == null)
                return;
            foreach (XmlNode child in _mNode.ChildNodes)
            {
                if (child.Name == CDocNameRulePart.XmlNodeName)
                    AddChildNameRulePartNode(new CDocNameRulePart(this, child, null), false);
            }
        }
    }

    public partial class CDocNameRulePart
    {
        public const string PositionXmlNodeName = "pos";
    }

    public partial class CDocTypeFolder
    {
        public const string FolderNameXmlNodeName = "folderName";
        public const string DocTypeFolderXmlNodeName = "description";
    }

    public partial class CDocTypeFolders
    {
        private CDocTypeFolder ConstructTypeFolder(in string fullName)
        {
            if (_mNode == null)
                _mNode = CXmlHelpers.CreateChildXmlNode(_mDocType.Node, XmlNodeName);
            _mModified = true;
            return new CDocTypeFolder(this, CXmlHelpers.CreateChildXmlNode(in _mNode, CDocTypeFolder.XmlNodeName), fullName);
        }

        private void Open(bool refresh)
        {
            Items.Clear();
            if (_mNode == null)
                return;
            foreach (XmlNode child in _mNode.ChildNodes)
            {
                if (child.Name == CDocTypeFolder.XmlNodeName)
                    AddChildTypeFolderNode(new CDocTypeFolder(this, child), false);
            }
        }
    }

    public partial class CDocTypeMetaTypes
    {
        public const string ValuesXmlNodeName = "tag";
    }

    public partial class CFileAddons
    {
        private CFileAddon NewFileAddon(in string extension)
        {
            if (m_NodeTmp == null)
                m_NodeTmp = CXmlHelpers.CreateChildXmlNode(m_obParent.Node, XmlNodeName);
            m_bIsModified = true;
            return new CFileAddon(this, CXmlHelpers.CreateChildXmlNode(in m_NodeTmp, CFileAddon.XmlNodeName), extension);
        }

        private void DoOpen(bool refresh)
        {
            Items.Clear();
            if (m_NodeTmp == null)
                return;
            foreach (XmlNode child in m_NodeTmp.ChildNodes)
            {
                if (child.Name == CFileAddon.XmlNodeName)
                    DoAdd(new CFileAddon(this, child), false);
            }
        }
    }

    public partial class CProjectVariables
    {
        /// <summary>
        /// A variable asked for by a name the configuration lacks: empty, and saved only when it is changed.
        /// </summary>
        private CProjectVariable CreateVariable(in string name)
        {
            if (mVariablesNode == null)
                mVariablesNode = CXmlHelpers.CreateChildXmlNode(mParent.Node, XmlNodeName);
            // Unlike CreateNewVariable, this leaves mIsModified unchanged, although it still calls
            // CreateChildXmlNode for the container and the variable element.
            return new CProjectVariable(this, CXmlHelpers.CreateChildXmlNode(in mVariablesNode, CProjectVariable.XmlNodeName), name);
        }

        private CProjectVariable CreateNewVariable(in string name)
        {
            mIsModified = true;
            return CreateVariable(name);
        }

        /// <summary>
        /// A deleted variable leaves the items; the set then counts as modified.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            // The flag is set only after the base removal returns, so a removal that throws leaves
            // it as it was.
            mIsModified = true;
        }

        /// <summary>
        /// Reads the variable elements of the configuration.
        /// </summary>
        private void Open(bool refresh)
        {
            Items.Clear();
            if (mVariablesNode == null)
                return;
            foreach (XmlNode child in mVariablesNode.ChildNodes)
            {
                if (child.Name == CProjectVariable.XmlNodeName)
                    Open(new CProjectVariable(this, child), refresh);
            }
        }
    }

    public partial class CDocLinks
    {
        private CDocLink CreateLink(CDocVersion version)
        {
            return new CDocLink(this, version);
        }

        /// <summary>
        /// Reads the link side file: one line a link after the header.
        /// </summary>
        private void LoadLinks(bool notify)
        {
            Items.Clear();
            string fileName = GetDocument().GetAddonFileName(FileExt);
            if (!File.Exists(fileName))
                return;
            // Reads with the encoding named by CADKConst.ISO88591; no file means an empty
            // collection.
            foreach (string line in File.ReadAllLines(fileName, Encoding.GetEncoding(CADKConst.ISO88591)))
            {
                // A fresh CDocLinkData for each line keeps one line's fields from carrying into
                // the next; lines that Parse rejects are skipped.
                CDocLinkData data = new CDocLinkData();
                if (CDocLink.Parse(line, ref data))
                    AddLink(new CDocLink(this, data), notify);
            }
        }
    }

    public partial class CMetadataTaxonomyTerms
    {
        private void _Open(bool refresh)
        {
            Items.Clear();
            if (mNode == null)
                return;
            foreach (XmlNode child in mNode.ChildNodes)
            {
                if (child.Name == CMetadataTaxonomyTerm.XmlNodeName)
                    _Add(new CMetadataTaxonomyTerm(this, child), false);
            }
        }

        private CMetadataTaxonomyTerm _GetNewTerm(string label, string termId, string typeId)
        {
            if (mNode == null)
                mNode = CXmlHelpers.CreateChildXmlNode(mParent.Node, XmlNodeName);
            mModified = true;
            return new CMetadataTaxonomyTerm(this, CXmlHelpers.CreateChildXmlNode(in mNode, CMetadataTaxonomyTerm.XmlNodeName), label, termId, typeId);
        }
    }

    public partial class CRevHistory
    {
        private CRevHistoryRevisions CreateRevisions() => new CRevHistoryRevisions(this);
        private CRevHistoryTypes CreateTypes() => new CRevHistoryTypes(this);
    }

    public partial class CRevHistoryRevision
    {
        protected virtual CRevHistoryValues CreateValues() => new CRevHistoryValues(this);
        private void DoRefresh(bool notify, bool full) { DoRefresh(notify); }
    }

    public partial class CRevHistoryRevisions
    {
        private CRevHistoryRevision CreateRevision(in IMetaType revType, string revId) => new CRevHistoryRevision(this, revId);

        /// <summary>
        /// Reads the revision ids of the history section; the top revision stays.
        /// </summary>
        private void DoRefresh(bool notify)
        {
            // Walking backwards keeps RemoveAt from shifting the indexes still to visit; e.g.
            // [top, A, B] removes B at 2, then A at 1, and keeps top at 0.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (Items[i] != mTopRevision)
                    Items.RemoveAt(i);
            }
            CIniSection section = FindHistorySection();
            // Without a history section only the top revision remains.
            if (section == null)
                return;
            IMetaType revType = GetMyHistoryLink(false);
            foreach (CIniValue value in section.Values)
            {
                // Only each entry's Value is used, as the revision id.
                CRevHistoryRevision rev = CreateRevision(revType, value.Value);
                Add(in rev, notify);
            }
        }
    }

    public partial class CRevHistoryValues
    {
        /// <summary>
        /// One value for each history type; each value reads itself from the revision's section.
        /// </summary>
        private void DoRefresh(bool notify)
        {
            foreach (IMetaType type in GetHistoryO().Types)
            {
                // A value is added only for types that have none yet, so refreshing twice adds no
                // duplicates; values for types no longer listed stay in Items.
                if (Find(type) == null)
                    Add(mRevision is CRevHistoryTopRevision ? new CRevHistoryTopValue(this, (CMetaType)type) : new CRevHistoryValue(this, (CMetaType)type), notify);
            }
            foreach (CRevHistoryValue value in Items)
                value.Refresh();
        }
    }

    public partial class CRevHistoryTopValue
    {
        public CRevHistoryTopValue(in CRevHistoryValues parent, in CMetaType type) : base(parent, type)
        {
        }
    }

    public partial class CFolder
    {
        /// <summary>
        /// Finds or creates each folder of a relative path.
        /// </summary>
        public IFolder AutoCreateFolder(in string path)
        {
            IFolder folder = this;
            // Both separators are accepted and empty segments are dropped, so "A\B//C/" walks A,
            // B, C; an empty path returns this folder.
            foreach (string part in path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
                folder = folder.SubFolders.Find(part) ?? folder.CreateFolder(part);
            return folder;
        }
    }

    public partial class CGroup
    {
        private static HiddenText mXL => HiddenText.Table;
        private static string lt(int n) => mXL[n];
    }

    public partial class CGroups
    {
        private static HiddenText mXL => HiddenText.Table;
    }

    public static partial class CHelperFunctions
    {
        private static HiddenText mXL => HiddenText.Table;
    }
}

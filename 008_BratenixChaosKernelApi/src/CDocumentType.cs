/*
 * Wraps a docType element as a document type whose settings are the texts of its child elements.
 * Built-in types use the same class with no element: their settings read as empty, and writes
 * throw. Meta types, the naming rule, file add-ons and folders are built lazily from the matching
 * child elements and cached until RefreshSubComponents drops them. A file name matches a type when
 * its extension appears in the type's extension list, with wildcards used only when allowed.
 * CDocumentTypes gets helpers that read docType elements, create the docTypes container on demand,
 * and build user or built-in types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// A document type of the configuration (a docType element), or one of the built-in types, which have no element.
    /// </summary>
    [ComVisible(false)]
    public class CDocumentType : IDocumentType
    {
        public const string XmlNodeName = "docType";
        private CDocumentTypes mParent;
        private XmlNode mNode;
        private readonly DocClassType mClassType;
        private bool mIsModified;
        private CDocTypeMetaTypes mMetaTypes;
        private CDocNameRule mNameRule;
        private CFileAddons mFileAddons;
        private CDocTypeFolders mDocTypeFolders;

        public CDocumentType(in CDocumentTypes parent, in XmlNode node, DocClassType classType)
        {
            mParent = parent;
            mNode = node;
            mClassType = classType;
        }

        public XmlNode Node => mNode;
        public IDocumentTypes Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public IMetadataConfig Config => mParent.Config;
        public DocClassType ClassType => mClassType;
        public bool IsModified => mIsModified;
        public void ResetIsModified() { mIsModified = false; }

        /// <summary>
        /// A built-in type has no node, so every setting reads as an empty string.
        /// </summary>
        private string GetText(string name) => mNode?[name]?.InnerText ?? string.Empty;
        private void SetText(string name, string value)
        {
            // Writes need an element, so a built-in type rejects them.
            if (mNode == null)
                throw new COMException(LibResources.E_NODE_MISSING);
            (mNode[name] ?? CXmlHelpers.CreateChildXmlNode(in mNode, name)).InnerText = value;
            mIsModified = true;
        }
        private XmlNode GetChild(string name) => mNode?[name];

        public string Name { get => GetText("name"); set => SetText("name", value); }
        public string ExtensionsStr { get => GetText("extensions"); set => SetText("extensions", value); }
        public IChStrings Extensions
        {
            // Example: "doc; *.txt,pdf" splits into "doc", "*.txt" and "pdf". The setter always
            // joins with ";".
            get => new CChStrings(ExtensionsStr.Split(new[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries));
            set => ExtensionsStr = string.Join(";", value);
        }
        public bool HasExtendedLinkInfo { get => GetText("hasExtLinkInfo") == "1"; set => SetText("hasExtLinkInfo", value ? "1" : "0"); }
        public IMetaType HistoryLink
        {
            // An empty tag means no history link; otherwise the tag is looked up among the
            // configuration's meta types.
            get => GetText("historyLink").Length == 0 ? null : Config.MetaTypes.Find(GetText("historyLink"));
            set => SetText("historyLink", value == null ? string.Empty : value.Tag);
        }

        public IDocTypeMetaTypes MetaTypes
        {
            get
            {
                if (mMetaTypes == null)
                {
                    // GetChild yields null when the element is absent, and that null is passed on
                    // as is.
                    mMetaTypes = new CDocTypeMetaTypes(this, GetChild(CDocTypeMetaTypes.XmlNodeName));
                    mMetaTypes.Open();
                }
                return mMetaTypes;
            }
        }
        public IDocNameRule NameRule => mNameRule ?? (mNameRule = new CDocNameRule(this, GetChild(CDocNameRule.XmlNodeName)));
        public IFileAddons FileAddons
        {
            get
            {
                if (mFileAddons == null)
                {
                    mFileAddons = new CFileAddons(this, GetChild(CFileAddons.XmlNodeName));
                    mFileAddons.Open();
                }
                return mFileAddons;
            }
        }
        public IDocTypeFolders DocTypeFolders => mDocTypeFolders ?? (mDocTypeFolders = new CDocTypeFolders(this, GetChild(CDocTypeFolders.XmlNodeName)));

        /// <summary>
        /// Built-in types match no name; a user type matches by the suffix of the name.
        /// </summary>
        public bool IsMatchingName(string DocName) => IsMatchingName(DocName, true);
        public bool IsMatchingSuffix(string DocName) => IsMatchingName(DocName, false);
        public bool IsMatchingName(string docName, bool allowWildcards)
        {
            // Built-in types never match, and neither does a null or empty name.
            if (mClassType != DocClassType.classUserDefined || string.IsNullOrEmpty(docName))
                return false;
            // Only the last extension counts: "a.tar.gz" gives "gz", and "report.TXT" matches the
            // entry "*.txt" because leading '*' and '.' are trimmed and case is ignored. The entry
            // "*" trims to empty and so matches names without an extension. Entries with wildcards
            // are tried only when allowWildcards is true.
            string ext = Path.GetExtension(docName).TrimStart('.');
            foreach (string entry in Extensions)
            {
                string pattern = entry.TrimStart('*').TrimStart('.');
                if (!CHelperFunctions.HasWildCards(pattern))
                {
                    if (pattern.Equals(ext, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
                else if (allowWildcards && CHelperFunctions.Match(ext, pattern))
                    return true;
            }
            return false;
        }

        public void RefreshSubComponents()
        {
            // Dropped caches are rebuilt from the current XML on their next access.
            mMetaTypes = null;
            mNameRule = null;
            mFileAddons = null;
            mDocTypeFolders = null;
        }
        public void Refresh() { RefreshSubComponents(); mIsModified = false; }
        public void Save() { mParent.Config.Save(); }
        public void Delete()
        {
            // Requires an element, so it applies to user types.
            CXmlHelpers.DeleteXmlNode(mNode.ParentNode, mNode);
            mParent.Remove(this);
            mIsModified = true;
        }
        public void CopyTo(IDocumentType Destination)
        {
            // Only user types carry extensions. A meta type is added only when the destination
            // lacks its tag, and the destination configuration's meta type with that tag is used.
            if (mClassType == DocClassType.classUserDefined)
                Destination.ExtensionsStr = ExtensionsStr;
            foreach (IMetaType type in MetaTypes)
            {
                if (Destination.MetaTypes.Find(type.Tag) == null)
                    Destination.MetaTypes.Add(Destination.Config.MetaTypes.Find(type.Tag));
            }
        }
    }

    [ComVisible(false)]
    public class CDocumentTypeList : Collection<IDocumentType>, IDocumentTypeList
    {
        /// <summary>
        /// Returns the position of the item, or -1 when it is absent.
        /// </summary>
        public long Find(IDocumentType Item) => IndexOf(Item);
    }

    public partial class CDocumentTypes
    {
        private XmlNode GetDocTypesNode()
        {
            // A found element is cached; a missing one is looked up again on the next call,
            // because null is not cached.
            if (docTypesNode == null)
                docTypesNode = parentConfig.Node?[XmlNodeName];
            return docTypesNode;
        }

        /// <summary>
        /// Reads the docType elements of the configuration.
        /// </summary>
        private void ReadUserTypes(bool isNew)
        {
            base.Items.Clear();
            XmlNode node = GetDocTypesNode();
            if (node == null)
                return;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == CDocumentType.XmlNodeName)
                    AddItem(new CDocumentType(this, child, DocClassType.classUserDefined), isNew);
            }
        }

        private CDocumentType CreateBuiltInType(DocClassType classType)
        {
            return new CDocumentType(this, null, classType);
        }

        private CDocumentType CreateUserType(string name, string extensions)
        {
            // The first user type creates the docTypes container under the configuration node and
            // caches it.
            XmlNode node = GetDocTypesNode() ?? (docTypesNode = CXmlHelpers.CreateChildXmlNode(parentConfig.Node, XmlNodeName));
            CDocumentType type = new CDocumentType(this, CXmlHelpers.CreateChildXmlNode(in node, CDocumentType.XmlNodeName), DocClassType.classUserDefined);
            type.Name = name;
            type.ExtensionsStr = extensions;
            isModified = true;
            return type;
        }
    }
}

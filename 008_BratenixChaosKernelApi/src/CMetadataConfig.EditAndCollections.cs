/*
 * Creates the collections that read the configuration XML, opens an edit session on it and builds
 * metaType entries. Each collection takes the children of the root node that GetInternalXmlNode
 * returns, and the document type and group factories give null when that root is missing.
 * BeginEdit loads the XML, locks the configuration file and publishes the instance in
 * ConfigUnderEdit.Current. CMetaTypes wraps each existing metaType child, or adds a new one under
 * a container node made on demand.
 */
using System.IO;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// The configuration under edit (BeginEdit .. EndEdit); configs of the same folder share it.
    /// </summary>
    internal static class ConfigUnderEdit
    {
        /// <summary>
        /// Set by the first BeginEdit of an instance, replacing any config stored there before.
        /// </summary>
        internal static CMetadataConfig Current;
    }

    public partial class CMetadataConfig
    {
        private XmlNodeList RootChildNodes => GetInternalXmlNode(true)?.ChildNodes;

        private CDocumentTypes NewCDocumentTypes() => RootChildNodes == null ? null : new CDocumentTypes(this, null, mHasNk1NamingConvention);
        /// <summary>
        /// Unlike document types and groups, these three collections are built even when
        /// RootChildNodes is null, and they then receive null as their nodes.
        /// </summary>
        private CMetaTypes NewCMetaTypes() => new CMetaTypes(this, RootChildNodes);
        private CDocNameParts NewCDocNamePart() => new CDocNameParts(this, RootChildNodes);
        private CMetaGroups NewCMetaGroups() => RootChildNodes == null ? null : new CMetaGroups(this);
        private CProjectVariables NewCProjectVariables() => new CProjectVariables(this, RootChildNodes);

        /// <summary>
        /// Locks the configuration file and shares this instance with configs created for the same folder until EndEdit.
        /// </summary>
        public ICachedUpdates BeginEdit()
        {
            TestError();
            RequestModifyPermission();
            // Only the first call on an instance creates and takes the lock and sets
            // ConfigUnderEdit.Current; later calls pass the two checks and do nothing else.
            if (mFileLock == null)
            {
                GetInternalXmlNode(true);
                mFileLock = new CLockConfigFile(GetCfgFileName());
                mFileLock.Lock();
                ConfigUnderEdit.Current = this;
            }
            return null;
        }
    }

    public partial class CMetaType
    {
        /// <summary>
        /// A new type (newTag not null) writes all its elements into the empty node.
        /// </summary>
        public CMetaType(in CMetaTypes parent, in XmlNode node, string newTag)
        {
            fLParent = parent;
            fNode = node;
            fData = new CMetaTypeNodeData(this, node, newTag != null);
            if (newTag != null)
                fData.SetNewNode(newTag);
            fInitialized = true;
        }

        private CMetaDefaults ICreateDefaults() => new CMetaDefaults(this);
        /// <summary>
        /// The XmlNode indexer gives the first child element with that name, or null when fNode has
        /// none.
        /// </summary>
        private CMetadataTaxonomyTerms ICreateMetadataTaxonomyTerms() => new CMetadataTaxonomyTerms(this, fNode[CMetadataTaxonomyTerms.XmlNodeName]);
    }

    public partial class CMetaTypes
    {
        private CMetaType CreateMetaType(in string tag)
        {
            // The metaType container is created under the parent's node only when the
            // configuration had none.
            if (mNode == null)
                mNode = CXmlHelpers.CreateChildXmlNode(mParent.Node, XmlNodeName);
            XmlNode node = CXmlHelpers.CreateChildXmlNode(in mNode, CMetaType.XmlNodeName);
            mIsModified = true;
            return new CMetaType(this, node, tag);
        }

        /// <summary>
        /// Reads the metaType elements of the configuration.
        /// </summary>
        private void ReadMetaTypes(bool x)
        {
            Items.Clear();
            if (mNode == null)
                return;
            XmlAttribute version = mNode.Attributes?[XmlVersionAttribute];
            // A missing attribute leaves mVersion as it was; a value such as "abc" fails TryParse
            // and sets it to 0, while "3" sets 3.
            if (version != null)
                int.TryParse(version.Value, out mVersion);
            foreach (XmlNode child in mNode.ChildNodes)
            {
                if (child.Name == CMetaType.XmlNodeName)
                    AddItem(new CMetaType(this, child, null), false);
            }
        }
    }
}

/*
 * Wraps parts of the metadata configuration XML as collections. CMetaGroups lists the metaGroup
 * children of a metaGroups element. CMetaDefaults lists the element children of a type's
 * IndexField element as its pick list. Each item holds its XmlNode and edits it in place, so the
 * tree and the list change together. IsModified flags record edits, and Save passes on to the
 * configuration's Save. Open must run before a list holds anything, because the constructors only
 * store the parent.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// A group of metadata types: a metaGroup element whose text is the description.
    /// </summary>
    [ComVisible(false)]
    public class CMetaGroup : IMetaGroup
    {
        private readonly CMetaGroups mParent;
        private readonly XmlNode mNode;
        private bool mIsModified;
        public CMetaGroup(in CMetaGroups parent, in XmlNode node) { mParent = parent; mNode = node; }
        public string Description { get => mNode.InnerText; set { mNode.InnerText = value; mIsModified = true; } }
        public IMetaGroups Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public IMetadataConfig Config => mParent.Config;
        public bool IsModified => mIsModified;
        public void ResetIsModified() { mIsModified = false; }
        /// <summary>
        /// Removes the element from the XML tree first, then the wrapper from the list.
        /// </summary>
        public void Delete() { CXmlHelpers.DeleteXmlNode(mNode.ParentNode, mNode); mParent.Remove(this); }
        /// <summary>
        /// Only clears the flag, because Description always reads the node's text directly.
        /// </summary>
        public void Refresh() { mIsModified = false; }
        public void Save() { Config.Save(); }
    }

    [ComVisible(false)]
    public class CMetaGroups : Collection<IMetaGroup>, IMetaGroups
    {
        public const string XmlNodeName = "metaGroups";
        public const string XmlChildNodeName = "metaGroup";
        private readonly CMetadataConfig mParent;
        private XmlNode mNode;
        private bool mIsModified;

        public CMetaGroups(in CMetadataConfig parent) { mParent = parent; }
        public IMetadataConfig Parent => mParent;
        public IMetadataConfig Config => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        /// <summary>
        /// Counts as modified when the list or any one group was edited.
        /// </summary>
        public bool IsModified => mIsModified || this.Any(g => g.IsModified);
        public void ResetIsModified() { mIsModified = false; foreach (CMetaGroup g in Items) g.ResetIsModified(); }

        public void Open()
        {
            Items.Clear();
            // A missing config node or missing metaGroups element leaves the list empty.
            mNode = mParent.Node?[XmlNodeName];
            if (mNode == null)
                return;
            foreach (XmlNode child in mNode.ChildNodes)
            {
                // Only children named metaGroup become groups; other nodes are skipped.
                if (child.Name == XmlChildNodeName)
                    Items.Add(new CMetaGroup(this, child));
            }
        }
        public void Refresh() { Open(); }
        public void Save() { mParent.Save(); }

        /// <summary>
        /// Groups are matched by description, case-insensitively; with duplicates, the first one
        /// wins.
        /// </summary>
        public IMetaGroup Find(string NameToFind)
        {
            foreach (IMetaGroup group in Items)
            {
                if (string.Equals(group.Description, NameToFind, StringComparison.OrdinalIgnoreCase))
                    return group;
            }
            return null;
        }

        public IMetaGroup Add(string MetaGroupName)
        {
            // Creates the metaGroups container element on the first Add when the config has none.
            if (mNode == null)
                mNode = CXmlHelpers.CreateChildXmlNode(mParent.Node, XmlNodeName);
            CMetaGroup group = new CMetaGroup(this, CXmlHelpers.CreateChildXmlNode(in mNode, XmlChildNodeName));
            // Uses the setter, so the new group is flagged as modified as well.
            group.Description = MetaGroupName;
            Items.Add(group);
            mIsModified = true;
            return group;
        }

        public void CopyTo(IMetaGroups Destination, IProgressMeter Progress)
        {
            foreach (IMetaGroup group in Items)
            {
                // Copies only descriptions the destination lacks, so groups are never duplicated
                // there.
                if (Destination.Find(group.Description) == null)
                    Destination.Add(group.Description);
            }
        }
    }

    /// <summary>
    /// One value of the pick list of a metadata type.
    /// </summary>
    [ComVisible(false)]
    public class CMetaDefault : IMetaDefault
    {
        private readonly CMetaDefaults mParent;
        private readonly XmlNode mNode;
        public CMetaDefault(in CMetaDefaults parent, in XmlNode node) { mParent = parent; mNode = node; }
        public XmlNode Node => mNode;
        /// <summary>
        /// Editing a value flags the whole pick list as modified.
        /// </summary>
        public string Value { get => mNode.InnerText; set { mNode.InnerText = value; mParent.SetModified(); } }
        public IMetaDefaults Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public void Delete() { mParent.RemoveDefault(this); }
        public void MoveUp() { mParent.MoveDefault(this, -1); }
        public void MoveDown() { mParent.MoveDefault(this, 1); }
    }

    /// <summary>
    /// The pick list of a metadata type: the child elements of its IndexField element, in order.
    /// </summary>
    [ComVisible(false)]
    public class CMetaDefaults : Collection<IMetaDefault>, IMetaDefaults
    {
        public const string XmlNodeName = "IndexField";
        public const string XmlChildNodeName = "metaDefault";
        private readonly CMetaType mParent;
        private bool mIsModified;

        public CMetaDefaults(in CMetaType parent) { mParent = parent; }
        public IMetaType Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public bool IsModified => mIsModified;
        public void ResetIsModified() { mIsModified = false; }
        internal void SetModified() { mIsModified = true; }
        /// <summary>
        /// Creates the IndexField element on first use when the type has none.
        /// </summary>
        private XmlNode ListNode => mParent.Node[XmlNodeName] ?? CXmlHelpers.CreateChildXmlNode(mParent.Node, XmlNodeName);

        public void Open()
        {
            Items.Clear();
            XmlNode node = mParent.Node?[XmlNodeName];
            if (node == null)
                return;
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only element children become values; text and comment nodes are skipped.
                if (child.NodeType == XmlNodeType.Element)
                    Items.Add(new CMetaDefault(this, child));
            }
        }
        /// <summary>
        /// Reopens from the XML and then clears the flag, because the list now matches the tree.
        /// </summary>
        public void Refresh() { Open(); mIsModified = false; }
        public void Save() { mParent.Config.Save(); }

        public IMetaDefault Add(string Str) => Insert(Str, Count);
        public IMetaDefault Insert(string Str, long Pos)
        {
            XmlNode list = ListNode;
            XmlNode node = list.OwnerDocument.CreateElement(XmlChildNodeName);
            node.InnerText = Str;
            // A null reference node makes InsertBefore append. Example: with 3 values and Pos 5,
            // the element is appended and the item goes in at index min(5, 3) = 3.
            list.InsertBefore(node, Pos < Count ? ((CMetaDefault)Items[(int)Pos]).Node : null);
            CMetaDefault item = new CMetaDefault(this, node);
            Items.Insert((int)Math.Min(Pos, Count), item);
            mIsModified = true;
            return item;
        }
        /// <summary>
        /// Removes items one at a time, so each removal deletes its XML element too.
        /// </summary>
        public new void Clear()
        {
            while (Count > 0)
                RemoveDefault((CMetaDefault)Items[0]);
        }
        public void Delete() { Clear(); }

        internal void RemoveDefault(CMetaDefault item)
        {
            CXmlHelpers.DeleteXmlNode(item.Node.ParentNode, item.Node);
            Items.Remove(item);
            mIsModified = true;
        }
        internal void MoveDefault(CMetaDefault item, int step)
        {
            // Swaps the two values, not the nodes, so each item object stays at its index. A move
            // past either end does nothing.
            int pos = Items.IndexOf(item) + step;
            if (pos < 0 || pos >= Count)
                return;
            string value = item.Value;
            item.Value = Items[pos].Value;
            Items[pos].Value = value;
        }

        public void CopyTo(IMetaDefaults Destination)
        {
            // Clears the destination first, so it ends up with exactly this list's values in this
            // order.
            Destination.Clear();
            foreach (IMetaDefault item in Items)
                Destination.Add(item.Value);
        }
    }
}

/*
 * Tracks which metadata types a document type uses, as a list of IMetaType objects taken from the
 * config-wide list, plus docMetaType XML children that each hold a tag. Open reads the tags from
 * XML, reuses or creates the matching meta type in the config-wide list and drops entries whose
 * tag no longer appears. Add and Remove change the list and the XML together. Tags are compared
 * exactly, case included, and CopyTo copies only tags that already exist in the destination's meta
 * type list.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CDocTypeMetaTypes : Collection<IMetaType>, IDocTypeMetaTypes
    {
        //----------------------------------------------
        #region *** Constants ***

        public const string XmlNodeName              = "docMetaTypes";     //do not localize
        public const string XmlChildNodeName        = "docMetaType"; // documented //do not localize
        #endregion

        private CDocumentType _mDocType;
        /// <summary>
        /// Null when the document type has no docMetaTypes node yet; Add creates it on demand, and
        /// Open returns early while it is null.
        /// </summary>
        private XmlNode _mNode;
        private bool _mModified;

        public CDocTypeMetaTypes(in CDocumentType parent, in XmlNode thisNode)
        {
            _mDocType = parent;
            _mNode = thisNode;
            _mModified = false;
        }

        private void Required()
        {
            if (_mDocType == null)
                throw new COMException(Messages.NotInitializedCollection);
        }

        /// <summary>
        /// Looks the tag up in the config's meta type list and adds it there when missing, so
        /// reading a document type can create config-level meta types.
        /// </summary>
        private IMetaType GetOrCreateMetaType(in string tag)
        {
            IMetaTypes metaTypes = Config.MetaTypes;

            IMetaType docMetaType = metaTypes.Find(tag);
            if (docMetaType == null)
            {
                docMetaType = metaTypes.Add(tag);
            }

            return docMetaType;
        }

        private void AddChildTypeMetaTypeNode(in IMetaType metaType, bool update)
        {
            // Add the document meta type node to the collection of document meta types
            Items.Add(metaType);
        }

        public bool ConfigFileHasChanged()
        {
            this.Required();
            var cMetadataConfig = this.Config as CMetadataConfig;
            // When the config is not a CMetadataConfig this returns true, so Open reloads on every
            // call.
            return cMetadataConfig == null || cMetadataConfig.ConfigFileHasChanged();
        }

        /// <summary>
        /// Loads tags only when the list is empty or the config file has changed. Each docMetaType
        /// child with a non-blank tag is trimmed, added if not yet listed, and remembered. If the
        /// list was not empty beforehand, items whose tag was not seen are removed. Example: list
        /// {A, B}, XML {A, C} and a changed file give {A, C}. Without canReadConfig no tags are
        /// seen, so a non-empty list is emptied.
        /// </summary>
        private void Open(bool needRefresh)
        {
            if (_mNode == null)
                return;

            string tag;
            int i;
            bool isEmpty = Items.Count == 0;

            // Only reload when nothing is loaded yet or the config file has changed
            if (!isEmpty && !this.ConfigFileHasChanged())
            {
                return;
            }

            Collection<string> addedTags = new Collection<string>();

            IMetadataConfig docConfig = this.Config;
            if (docConfig != null && docConfig.Parent.EffectiveRights.GetPermission(PermissionType.canReadConfig))
            {
                XmlNodeList metaTypesList = _mNode.ChildNodes;
                if (metaTypesList != null)
                {
                    foreach (XmlNode node in metaTypesList)
                    {
                        // Other nodes, including comments and text, are skipped by name.
                        if (node.Name != XmlChildNodeName) continue;

                        tag = string.Empty;

                        XmlNode tagNode = node[ValuesXmlNodeName];
                        if (tagNode != null)
                        {
                            tag = tagNode.InnerText;
                        }

                        if (!string.IsNullOrWhiteSpace(tag))
                        {
                            // Whitespace-only tags are ignored, and surrounding spaces are
                            // trimmed, so ' Cost ' matches 'Cost'.
                            tag = tag.Trim();
                            if (Find(tag) == null)
                            {
                                var docMetaType = GetOrCreateMetaType(tag);

                                AddChildTypeMetaTypeNode(in docMetaType, needRefresh);
                            }

                            addedTags.Add(tag);
                        }
                    }
                }
            }

            {
                // Check if any existing items, need to be removed
                if (!isEmpty)
                    for (i = Items.Count - 1; i >= 0; i--)
                    {
                        var cMetaType = Items[i] as CMetaType;
                        if (addedTags.IndexOf(cMetaType.Tag) == -1)
                            Items.RemoveAt(i);
                    }
            }
        }

        #region *** Properties - IDocTypeFolder ***

        public IDocumentType Parent
        {
            get
            {
                Required();
                return _mDocType;
            }
        }

        public void ResetIsModified()
        {
            _mModified = false;
        }

        public bool IsModified => _mModified;

        public IDocManager DocManager
        {
            get
            {
                Required();
                return _mDocType.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                Required();
                return _mDocType.Connection;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                this.Required();
                return _mDocType.Config;
            }
        }

        public IMetaType Find(string metaTypeTag)
        {
            Required();

            foreach (IMetaType metaType in Items)
            {
                // Exact, case-sensitive comparison that skips null entries; a null tag matches an
                // item whose Tag is null.
                if (metaType != null && metaType.Tag == metaTypeTag)
                    return metaType;
            }

            return null;
        }

        public void Refresh()
        {
            Required();
            Open(true);
        }

        private void RequestModifyPermission()
        {
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        /// <summary>
        /// Rejects null, and a tag already listed with DocumentNamePartExists; then writes a new
        /// XML child for the tag and appends the given object. The object is not looked up in, or
        /// added to, the config-wide list here.
        /// </summary>
        public void Add(IMetaType type)
        {
            Required();
            RequestModifyPermission();

            if (type == null)
                throw new COMException(Messages.InvalidArgument);

            if (Find(type.Tag) != null)
                throw new COMException(Messages.DocumentNamePartExists);

            this.GetOrCreateMetaType(in type);

            AddChildTypeMetaTypeNode(in type, true);
        }

        private void GetOrCreateMetaType(in IMetaType type)
        {
            // The flag is set before any XML work, even if no node can be created.
            _mModified = true;

            if (_mNode == null)
            {
                // Creates the docMetaTypes container under the document type's node on first use.
                _mNode = CXmlHelpers.CreateChildXmlNode(_mDocType.Node, XmlNodeName);
            }

            if (_mNode != null)
            {
                // A new docMetaType child is created on every call, so its values child is
                // normally absent and created next.
                var node = CXmlHelpers.CreateChildXmlNode(in _mNode, XmlChildNodeName);
                if (node != null)
                {
                    XmlNode value = node[ValuesXmlNodeName];

                    if (value == null)
                        value = CXmlHelpers.CreateChildXmlNode(in node, ValuesXmlNodeName);

                    if (value != null)
                    {
                        value.InnerText = type.Tag;
                    }
                }
            }
        }

        public void Open()
        {
            Open(false);
        }

        /// <summary>
        /// Matches by reference, not by tag, so another object with the same tag is not removed; a
        /// call that matches nothing changes nothing after the permission request.
        /// </summary>
        public void Remove(IMetaType MetaType)
        {
            Required();
            RequestModifyPermission();

            foreach (IMetaType type in Items)
            {
                if (type == MetaType)
                {
                    RemoveMetaType(in MetaType);
                    Items.Remove(MetaType);
                    // Returning right after Items.Remove ends the enumeration before the changed
                    // list is read again.
                    return;
                }
            }
        }

        private void RemoveMetaType(in IMetaType type)
        {
            _mModified = true;

            XmlNodeList list = _mNode.ChildNodes;
            if (list != null)
            {
                foreach (XmlNode childNode in list)
                {
                    XmlNode tag = childNode[ValuesXmlNodeName];
                    // Deletes only the first child whose values text equals the tag exactly; the
                    // method returns at once, so the node list is not used after the deletion.
                    if (tag != null && type.Tag.Equals(tag.InnerText))
                    {
                        CXmlHelpers.DeleteXmlNode(in _mNode, childNode);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Walks three Parent levels up from the destination to reach a MetaTypes list, and adds
        /// each source tag found there to the destination; tags missing from that list are skipped
        /// rather than created. Destination.Add throws when the destination already lists a tag.
        /// </summary>
        public void CopyTo(IDocTypeMetaTypes Destination)
        {
            IMetaTypes metaTypes = Destination.Parent.Parent.Parent.MetaTypes;

            IMetaType sourceMetaType = null;
            IMetaType destinationMetaType = null;

            // Read each meta type from the source metadata config
            foreach (IMetaType metaType in Items)
            {
                sourceMetaType = metaType;
                destinationMetaType = metaTypes.Find(sourceMetaType.Tag);
                if (destinationMetaType != null && !(destinationMetaType is null))
                {
                    // Add the destination meta type to this collection
                    Destination.Add(destinationMetaType);
                }
            }
        }
        #endregion
    }
}

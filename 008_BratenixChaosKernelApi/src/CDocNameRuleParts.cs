/*
 * Holds the ordered rule parts of one naming rule, tied to the owning rule and through it to a
 * metadata config. The constructor picks the first docNameRuleParts child of the rule's node, and
 * Open and Refresh load the items. Each item resolves its name part by name through GetDocNamePart
 * against the config's name part list. Add accepts only name parts from the same config, and Save
 * saves every item. CopyTo rebuilds the rule in another config by matching name parts by name and
 * creating any that are missing.
 */
using System.Runtime.InteropServices;
using System.Xml;
using System;
using System.Collections.ObjectModel;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CDocNameRuleParts : Collection<IDocNameRulePart>, IDocNameRuleParts
    {
        //----------------------------------------------
        #region *** Constants ***

        public const string XmlNodeName = "docNameRuleParts"; //do not localize
        #endregion


        //----------------------------------------------
        #region *** Private members ***

        private CDocNameRule _mParent;
        private XmlNode _mNode;
        private bool _mModified;

        public CDocNameRuleParts(in CDocNameRule parent, in XmlNode thisNode)
        {
            _mParent = parent;

            // Stays null unless a child named exactly docNameRuleParts (case-sensitive) exists;
            // only the first match is kept.
            _mNode = null;
            _mModified = false;

            if (thisNode != null)
            {
                foreach (XmlNode node in thisNode.ChildNodes)
                {
                    if (node != null && node.Name.Equals(XmlNodeName))
                    {
                        _mNode = node;
                        return;
                    }
                }
            }
        }
        #endregion

        private void Required()
        {
            if (_mParent == null)
                throw new COMException(Messages.NotInitializedCollection);
        }

        #region *** Properties  - IDocNameRule ***

        public IDocNameRule Parent
        {
            get
            {
                this.Required();
                return _mParent;
            }
        }

        public XmlNode Node => _mNode;

        /// <summary>
        /// Unlike most members this getter does not call Required. Each item must be a
        /// CDocNameRulePart for the cast.
        /// </summary>
        public bool IsModified
        {
            get
            {
                // Has the collection changed?             
                if (_mModified)
                    return true;

                // Are any of the items modified?
                foreach (var part in this)
                {
                    if (((CDocNameRulePart)part).IsModified)
                        return true;
                }

                return false;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                this.Required();
                return _mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                this.Required();
                return _mParent.Connection;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                this.Required();
                return _mParent.Config;
            }
        }

        #endregion

        //----------------------------------------------
        #region *** IDocNameRules methods ***

        public IDocNameRulePart Add(IDocNamePart NamePart, int Position)
        {
            // Rule parts may share a name part or overlap in position; only a null part, or one
            // whose Config is not this same config object (compared by reference), is rejected.
            this.Required();
            // Permission is requested before the argument check, so a caller without rights fails
            // on rights first.
            RequestModifyPermission();

            // Must pass a name part than belongs to the same DMS instance
            if ((NamePart == null) || NamePart.Config != this.Config)
                throw new COMException(Messages.InvalidArgument);

            // Set up the properties of the Name part in the child node list
            CDocNameRulePart part = ConstructDocNameRulePart(in NamePart, in Position);

            // Add the name part node to the collection of name parts
            AddChildNameRulePartNode(in part, true);

            return part;
        }

        private void AddChildNameRulePartNode(in CDocNameRulePart part, bool update)
        {
            // Add the name part node to the collection of name parts
            Items.Add(part);
        }

        public void Refresh()
        {
            this.Required();
            Open(true);
            _mModified = false;
        }

        // To be called at instance time only, to ensure that modified parts are
        // are represented in collection items
        public void Open()
        {
            // Same reload as Refresh but without Required; it clears the collection flag, and
            // CDocNameRule calls it on every read of Parts.
            this.Open(true);
            _mModified = false;
        }

        /// <summary>
        /// Matches items by their name part's name, ignoring case; items whose part is unresolved
        /// are skipped. x must not be null once any item has a resolved part.
        /// </summary>
        private IDocNameRulePart Find(in string x)
        {
            foreach (CDocNameRulePart item in Items)
            {
                IDocNamePart part = item.Part;
                if (part != null)
                {
                    if (x.Equals(part.Name, StringComparison.OrdinalIgnoreCase))
                        return item;
                }
            }

            return null;
        }

        public IDocNamePart GetDocNamePart(in string name)
        {
            // The cast requires Config to be a CMetadataConfig; the name is then looked up with
            // that list's Find.
            return ((CMetadataConfig)this.Config).GetDocNameParts(true).Find(name);
        }

        public bool ConfigFileHasChanged()
        {
            this.Required();
            var cMetadataConfig = this.Config as CMetadataConfig;
            // A config that is not a CMetadataConfig makes this return true rather than false.
            return (cMetadataConfig == null) || cMetadataConfig.ConfigFileHasChanged();
        }

        private void RequestModifyPermission()
        {
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        public void ResetIsModified()
        {
            _mModified = false;
            foreach (IDocNameRulePart part in this)
            {
                ((CDocNameRulePart)part).ResetIsModified();
            }
        }

        public void Save()
        {
            this.Required();
            this.RequestModifyPermission();

            this.SaveXmlNode();

            // Every item is saved, changed or not; neither the collection flag nor the item flags
            // are cleared here.
            foreach (CDocNameRulePart part in this)
            {
                part.Save();
            }
        }

        private void SaveXmlNode()
        {
        }

        /// <summary>
        /// Each source part's name is looked up in the destination config's name parts and created
        /// there when missing; the destination rule then gets a part at the same Pos. Example: a
        /// source with 'Year' at 0 and 'Seq' at 4, copied to a config that lacks 'Seq', adds 'Seq'
        /// to that config and then both rule parts. Existing destination parts are kept, so copying
        /// into a non-empty rule appends. Every source part needs a resolved name part, or reading
        /// its Name fails.
        /// </summary>
        public void CopyTo(IDocNameRuleParts Destination)
        {
            IDocNamePart destinationDocPart;
            CDocNameRulePart sourceRulePart;
            IDocNamePart sourceDocNamePart;
            var destinationConfig = Destination.Config;
            var destinationDocNameParts = destinationConfig.DocNameParts;

            sourceRulePart = null;
            sourceDocNamePart = null;
            destinationDocPart = null;

            // iterate over all of the items in the source
            foreach (var item in this)
            {
                sourceRulePart = (CDocNameRulePart)item;
                sourceDocNamePart = sourceRulePart.Part;

                destinationDocPart = destinationDocNameParts.Find(sourceDocNamePart.Name);
                if (destinationDocPart == null)
                    destinationDocPart = destinationDocNameParts.Add(sourceDocNamePart.Name);

                Destination.Add(destinationDocPart, sourceRulePart.Pos);
            }
        }

        #endregion
    }
}

/*
 * Keeps a configuration's document name parts as an in-memory list tied to one config object,
 * which supplies the document manager, the connection and the rights checks. The constructor keeps
 * the first docNameParts XML node found among the given children. Open and Refresh load the items.
 * Add appends new parts after a rights check and a case-insensitive duplicate test, and Save
 * writes back only the parts that report a change. IsModified combines a collection-level flag
 * with each item's own flag, and ResetIsModified clears both levels. Most members call Required
 * first, so a collection built with a null config throws a COMException when used.
 */
using System.Runtime.InteropServices;
using System.Xml;
using System;
using System.Collections.ObjectModel;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CDocNameParts : Collection<IDocNamePart>, IDocNameParts
    {
        //----------------------------------------------
        #region *** Constants ***

        public const string XmlNodeName = "docNameParts"; //do not localize
        #endregion


        //----------------------------------------------
        #region *** Private members ***

        private CMetadataConfig _mConfig;
        /// <summary>
        /// Collection-level change flag; changes inside items are tracked by the items and combined
        /// with this flag in IsModified.
        /// </summary>
        private bool _mModified;
        /// <summary>
        /// First docNameParts node found among the constructor's child nodes, or null when none
        /// matches.
        /// </summary>
        private XmlNode _mNode;

        public CDocNameParts(in CMetadataConfig parent, in XmlNodeList childNodes)
        {
            _mConfig = parent;
            _mModified = false;

            // A null list, or one with no node named exactly docNameParts (ordinal, case-sensitive
            // compare), leaves _mNode null; only the first match is kept because the loop returns
            // on it.
            if (childNodes != null)
            {
                foreach (XmlNode node in childNodes)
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

        public XmlNode Node => _mNode;

        #region *** Properties  - IDocNameRule ***

        public IMetadataConfig Parent
        {
            get
            {
                this.Required();
                return _mConfig;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                this.Required();
                return _mConfig.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                this.Required();
                return _mConfig.Connection;
            }
        }

        public bool IsModified
        {
            get
            {
                this.Required();

                // Has the collection changed?             
                if (_mModified)
                    return true;

                // Are any of the items modified?
                foreach (var part in this)
                {
                    // Items are cast to CDocNamePart, so every item in the collection must be that
                    // concrete class or the cast throws InvalidCastException.
                    if (((CDocNamePart)part).IsModified)
                        return true;
                }

                return false;
            }
        }

        #endregion

        //----------------------------------------------
        #region *** IDocNameRule methods ***

        private void Required()
        {
            // Guard used by most members: without a config the collection cannot reach the
            // manager, connection or rights, so it fails early with NotInitializedCollection.
            if (_mConfig == null)
                throw new COMException(Messages.NotInitializedCollection);
        }

        public IMetadataConfig Config
        {
            get
            {
                this.Required();
                return _mConfig;
            }
        }

        /// <summary>
        /// Copies every part into Destination by name and then lets each part copy its own details;
        /// this method calls neither Required nor the permission check, so those come from
        /// Destination.Add. If Destination is a CDocNameParts that already holds the name (ignoring
        /// case), its Add throws DocumentNamePartExists. Progress is optional: with three parts the
        /// meter starts with a count of 3 and is set to 1, 2 and 3 after each copy.
        /// </summary>
        public void CopyTo(in IDocNameParts Destination, in IProgressMeter Progress)
        {
            if (!(Progress is null) && !(Items is null))
            {
                Progress.BeginFile("Copying doc name parts", Items.Count);       //do not localize
            }

            IDocNamePart newPart = null;
            int i = 1;

            // Copy each name part from Source to the Destination
            foreach (CDocNamePart part in Items)
            {
                // Add a name part of the same name in the Destination and then copy to it
                newPart = Destination.Add(part.Name);
                part.CopyTo(newPart,  Progress);
                if (!(Progress is null))
                {
                    Progress.SetFilePos(i);
                }
                i++;
            }
        }

        /// <summary>
        /// Find ignores case, so adding 'Year' when 'YEAR' exists throws DocumentNamePartExists; a
        /// blank name is never found by Find, so the duplicate test does not reject it.
        /// </summary>
        public IDocNamePart Add(string NameToAdd)
        {
            this.Required();
            // Rights are checked before the duplicate test, so a caller without canModifyConfig
            // gets the permission failure even for a name that already exists.
            RequestModifyPermission();

            // Check that NameToAdd is not the same as one previously added
            if (this.Find(NameToAdd) != null)
                throw new COMException(Messages.DocumentNamePartExists);

            // Get a new DMS Name part and set up its properties
            CDocNamePart newPart = ConstructDocNamePart(in NameToAdd);

            // Add the doc name part node to the collection of doc name parts
            AddChildDocNamePartNode(in newPart, true);

            return newPart;
        }

        private void RequestModifyPermission()
        {
            // Shared by Add and Save; the rights object is reached through Config.Parent, so
            // Config must be set.
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        /// <summary>
        /// Appending to Items keeps insertion order, which Find and CopyTo then follow.
        /// </summary>
        private void AddChildDocNamePartNode(in CDocNamePart part, bool Update )
        {
            // Add the document name part node to the collection of document name parts
            Items.Add(part);
        }

        public void Refresh()
        {
            this.Required();
            // The collection flag is cleared after the reload; item flags are not touched here.
            Open(true);
            _mModified = false;
        }

        public IDocNamePart Find(string NameToFind)
        {
            this.Required();

            // Blank or null names return null at once; otherwise the first item whose Name matches
            // under ordinal, case-insensitive rules wins, e.g. 'code' finds 'CODE'.
            if (!string.IsNullOrWhiteSpace(NameToFind))
            {
                // Look for a name having the specified name
                for (int iIndex = 0; iIndex < Items.Count; iIndex++)
                {
                    var item = Items[iIndex];
                    if (NameToFind.Equals(item.Name, StringComparison.OrdinalIgnoreCase))
                        return Items[iIndex];
                }
            }

            return null;
        }

        public bool ConfigFileHasChanged()
        {
            this.Required();
            return _mConfig.ConfigFileHasChanged();
        }

        // Called at instance time to ensure that collection items are initialized
        public void Open()
        {
            // Passes false where Refresh passes true, and leaves the modified flag as it is.
            this.Open(false);
        }

        public void ResetIsModified()
        {
            // Needs no config, so it also runs on a collection built without one.
            _mModified = false;
            foreach (IDocNamePart part in this)
            {
                ((CDocNamePart)part).ResetIsModified();
            }
        }

        public void Save()
        {
            this.Required();
            this.RequestModifyPermission();

            // Only parts that report IsModified are saved; the collection's own flag is not
            // cleared here, so IsModified can still return true after Save until ResetIsModified
            // is called.
            this.SaveChildrenNode();
        }

        private void SaveChildrenNode()
        {
            foreach (CDocNamePart part in Items)
            {
                if (part.IsModified)
                    part.Save();
            }
        }
        #endregion
    }
}

/*
 * Keeps the folder entries of one document type in an in-memory list, and reaches the document
 * manager, connection, config and rights through the owning document type. Add checks the name,
 * rejects duplicates ignoring case and appends the new folder. IsModified and ResetIsModified
 * combine the list's own flag with each folder's flag.
 */
using System.Runtime.InteropServices;
using System.Xml;
using System;
using System.Collections.ObjectModel;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CDocTypeFolders : Collection<IDocTypeFolder>, IDocTypeFolders
    {
        //----------------------------------------------
        #region *** Constants ***

        public const string XmlNodeName        = "docTypeFolders";          //do not localize
        #endregion

        private CDocumentType _mDocType;
        private XmlNode _mNode;
        private bool _mModified;

        public CDocTypeFolders(in CDocumentType parent, in XmlNode thisNode)
        {
            _mDocType = parent;
            // Stored as given, while the name part collections search their input for a named
            // child node.
            _mNode = thisNode;
            _mModified = false;
        }

        public IDocumentType Parent
        {
            get
            {
                Required();
                return _mDocType;
            }
        }

        private void Required()
        {
            if (_mDocType == null)
                throw new COMException(Messages.NotInitializedCollection);
        }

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

        private void RequestModifyPermission()
        {
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        public IDocTypeFolder Add(string FullName)
        {
            Required();
            RequestModifyPermission();

            // Invalid and duplicate names both raise InvalidArgument; the name check runs first,
            // so Find never gets a null name from here. Example: adding 'Drawings' when 'DRAWINGS'
            // exists throws.
            if (!CDocTypeFolder.IsValidName(in FullName) || Find(FullName) != null)
                throw new COMException(Messages.InvalidArgument);

            var folder = ConstructTypeFolder(in FullName);

            AddChildTypeFolderNode(in folder, true);

            return folder;
        }

        public IDocTypeFolder Find(string NameToFind)
        {
            Required();

            // Look for a root document folder having the specified folder name
            foreach (CDocTypeFolder item in Items)
            {
                // NameToFind must not be null while the list holds any folder, because Equals is
                // called on it.
                if (NameToFind.Equals(item.FullName, StringComparison.OrdinalIgnoreCase))
                    return item;
            }

            return null;
        }
        public void Refresh()
        {
            Required();
            Open(true);
            _mModified = false;
        }

        public void Open()
        {
            this.Open(false);
        }

        public IMetadataConfig Config
        {
            get
            {
                Required();
                return _mDocType.Config;
            }
        }

        public bool ConfigFileHasChanged()
        {
            this.Required();
            var cMetadataConfig = this.Config as CMetadataConfig;
            // Returns true when the config is not a CMetadataConfig.
            return cMetadataConfig == null || cMetadataConfig.ConfigFileHasChanged();
        }

        private void AddChildTypeFolderNode(in CDocTypeFolder folder, bool update )
        {
            // Add the name part node to the collection of name parts
            Items.Add(folder);
        }

        public bool IsModified
        {
            get
            {
                if (_mModified)
                    return true;

                // Check if any of the DB type folders are modified
                foreach (CDocTypeFolder folder in Items)
                {
                    // Folders must be CDocTypeFolder instances for the loop's cast.
                    if (folder.IsModified)
                        return true;
                }

                return false;
            }
        }

        public void ResetIsModified()
        {
            _mModified = false;
            foreach (IDocTypeFolder folder in Items)
            {
                ((CDocTypeFolder)folder).ResetIsModified();
            }
        }
    }
}

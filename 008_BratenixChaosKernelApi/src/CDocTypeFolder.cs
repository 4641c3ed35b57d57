/*
 * Represents one named folder entry of a document type, holding a full name and a description in
 * child nodes of its XML node. Both values are cached in fields and read from XML only while the
 * cache is blank. The setters request canModifyConfig, then write the cache and the XML child and
 * set the modified flag. A folder created with a name is marked never saved, so its setters write
 * the XML even for unchanged values.
 */
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CDocTypeFolder : IDocTypeFolder
    {
        //----------------------------------------------
        #region *** Constants ***

        public const string XmlNodeName = "docTypeFolder";      //do not localize

        #endregion

        //----------------------------------------------
        #region *** Fields ***

        private bool          _mNeverSaved;
        private XmlNode       _mNode;
        private CDocTypeFolders _mDocTypeFolders;
        private bool          _mModified;
        /// <summary>
        /// Empty strings let the getters fall back to XML; once a non-blank value is cached, later
        /// XML changes are not read again.
        /// </summary>
        private string        _mFullName = string.Empty;
        private string        _mDescription = string.Empty;

        /// <summary>
        /// Loads an existing entry; reading the values through Set does not mark the folder
        /// modified.
        /// </summary>
        public CDocTypeFolder(in CDocTypeFolders parent, in XmlNode thisNode)
        {
            _mDocTypeFolders = parent;
            _mNode = thisNode;
            Set(in thisNode, false);
            _mModified = false;
        }

        public CDocTypeFolder(in CDocTypeFolders parent, in XmlNode thisNode, in string fullName)
        {
            _mNeverSaved = true;
            _mDocTypeFolders = parent;
            _mNode = thisNode;
            Set(in thisNode, false);
            FullName = fullName;
            // Assigning the current description to itself still writes it, because _mNeverSaved
            // bypasses the equality test, so both child nodes exist afterwards. Both setters need
            // canModifyConfig, and the flag they raise is cleared on the next line.
            Description = _mDescription;
            _mModified = false;
        }

        /// <summary>
        /// The node argument is used only when none is stored; the getters then fill both caches
        /// from it.
        /// </summary>
        public void Set(in XmlNode node, bool notify)
        {
            // set _mNode only if it has not been specified
            if (_mNode == null)
                _mNode = node;

            if (_mNode == null)
                throw new COMException(Messages.DocumentTypeFolderNotInitializedCollection);

            // Set cached values to new values.
            _mFullName = FullName;
            _mDescription = Description;
        }

        #endregion

        #region *** Properties - IDocTypeFolder ***

        public IDocTypeFolders Parent
        {
            get
            {
                Required();
                return _mDocTypeFolders;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                Required();
                return _mDocTypeFolders.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                Required();
                return _mDocTypeFolders.Connection;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                Required();
                return _mDocTypeFolders.Config;
            }
        }

        private void Required()
        {
            if (_mDocTypeFolders == null)
                throw new COMException(Messages.NotInitializedCollection);
        }

        #endregion

        //----------------------------------------------
        #region *** IDocTypeFolder methods ***

        public string FullName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_mFullName))
                {
                    if (_mNode != null)
                    {
                        // A missing name child leaves the name blank, so each later read looks
                        // again.
                        XmlNode nam = _mNode[FolderNameXmlNodeName];
                        if (nam != null)
                            _mFullName = nam.InnerText;
                    }
                }

                return _mFullName;
            }

            set
            {
                // Permission is requested before the comparison, so even an unchanged value needs
                // canModifyConfig.
                RequestModifyPermission();

                // String != compares ordinally, so a change of case alone counts as a change and
                // is written.
                if (_mFullName != value || _mNeverSaved)
                {
                    // A null value is cached as null, so the next read treats it as blank and goes
                    // back to the XML.
                    _mFullName = value;
                    if (_mNode != null)
                    {
                        XmlNode fullName = _mNode[FolderNameXmlNodeName];
                        if (fullName == null)
                            fullName = CXmlHelpers.CreateChildXmlNode(in _mNode, FolderNameXmlNodeName);

                        if (fullName != null)
                        {
                            fullName.InnerText = value;
                            _mModified = true;
                        }
                    }
                }
            }
        }

        public string Description
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_mDescription))
                {
                    if (_mNode != null)
                    {
                        XmlNode dsc = _mNode[DocTypeFolderXmlNodeName];
                        if (dsc != null)
                            _mDescription = dsc.InnerText;
                    }
                }

                return _mDescription;
            }

            set
            {
                RequestModifyPermission();

                if (_mDescription != value || _mNeverSaved)
                {
                    _mDescription = value;

                    if (_mNode != null)
                    {
                        XmlNode dsc = _mNode[DocTypeFolderXmlNodeName];
                        if (dsc == null)
                            dsc = CXmlHelpers.CreateChildXmlNode(in _mNode, DocTypeFolderXmlNodeName);

                        if (dsc != null)
                        {
                            dsc.InnerText = value;
                            _mModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the node from its parent and marks the folder modified; the object stays in its
        /// collection. The node must exist and have a parent.
        /// </summary>
        public void Delete()
        {
            RequestModifyPermission();

            var node = _mNode.ParentNode;
            CXmlHelpers.DeleteXmlNode(in node, in _mNode);
            _mModified = true;
        }

        public void Refresh()
        {
            this.Required();
            // Open does nothing, so Refresh only clears the modified flag and keeps the cached
            // values.
            Open();
            _mModified = false;
        }

        private void RequestModifyPermission()
        {
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        private void Open()
        {
        }

        public void ResetIsModified()
        {
            _mModified = false;
        }

        public bool IsModified => _mModified;

        /// <summary>
        /// Rejects only null, empty or whitespace names; uniqueness is checked by the collection's
        /// Add.
        /// </summary>
        public static bool IsValidName(in string FullName)
        {
            return !string.IsNullOrWhiteSpace(FullName);
        }
        #endregion
    }
}

/*
 * Keeps the editable properties of one meta type as cached fields and keeps them in step with the
 * child elements of a single XmlNode. Each getter fills its field from a named child element the
 * first time the value is needed, or on every access while a forced re-read runs. Each setter
 * writes that child element back, creating it if absent, and raises the modified flag. Set calls
 * every getter in turn to load all values at once, and SetNewNode pushes the cached values into a
 * node. The owning CMetaType supplies the configuration that turns meta group and doc name part
 * names into objects, so those lookups and Refresh need a parent.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    public class CMetaTypeNodeData
    {
        /// <summary>
        /// Owning meta type. Its Config resolves meta group and doc name part names, and
        /// CheckParent throws a COMException when it is null.
        /// </summary>
        private CMetaType mParent;
        /// <summary>
        /// Element whose children hold the property values. While it is null, getters return only
        /// the cached field and setters change only the cache.
        /// </summary>
        private XmlNode mNode;
        private string mTag = string.Empty;
        private string mDescription = string.Empty;
        /// <summary>
        /// Set only by the constructor. While true, every setter writes its element and raises
        /// mIsModified even when the value equals the cache, which lets SetNewNode fill a new node
        /// with every element.
        /// </summary>
        private bool mIsNewNode;
        /// <summary>
        /// Raised by Set for a forced re-read so that every getter ignores its cache and reads the
        /// XML again. Set's finally block lowers it.
        /// </summary>
        private bool mReRead;
        private MdDataType mDataType;
        /// <summary>
        /// Each ...Read flag records that a value came from the XML. It is set only when the
        /// element exists, and for DataType, EditType and Color only when its text also parses, so
        /// a missing element is looked up again on the next access.
        /// </summary>
        private bool mDataTypeRead;
        private MdEditType mEditType;
        private bool mEditTypeRead;
        /// <summary>
        /// -1 means the value has not been read yet. The getter replaces it with 0 or the parsed
        /// value, so the XML is read at most once outside a re-read.
        /// </summary>
        private long mLength = -1;
        private string mEditMask = string.Empty;
        private string mViewMask = string.Empty;
        /// <summary>
        /// Unlike the other strings this starts as null, and only null, not an empty string, sends
        /// the getter to the XML.
        /// </summary>
        private string mDefaultValue;
        private bool mRequired;
        private bool mRequiredRead;
        private bool mExport;
        private bool mExportRead;
        /// <summary>
        /// Defaults to true, so a node without a Visible element reports visible, while the other
        /// booleans default to false.
        /// </summary>
        private bool mVisible = true;
        private bool mVisibleRead;
        private string mXmlTag = string.Empty;
        private bool mIsHistory;
        private bool mIsHistoryRead;
        private CMetaGroup mMetaGroup;
        private CDocNamePart mDocNamePart;
        private bool mIsControlled;
        private bool mIsControlledRead;
        private bool mExpired;
        private bool mExpiredRead;
        private string mExtDocNamePart = string.Empty;
        /// <summary>
        /// Value returned until a DisplayColor element parses as an int. The unchecked cast lets a
        /// hex literal above int.MaxValue be kept as a negative int.
        /// </summary>
        private int mColor = unchecked((int)0xff000008);
        private bool mColorRead;
        /// <summary>
        /// Raised by every setter that writes an element and by Delete; cleared by the constructor,
        /// Refresh and ResetIsModified.
        /// </summary>
        private bool mIsModified;

        /// <summary>
        /// For an existing node, Set loads every property from the XML without a forced re-read. A
        /// new node keeps the field defaults until SetNewNode writes them. mIsModified is cleared
        /// at the end so the object starts unmodified either way.
        /// </summary>
        public CMetaTypeNodeData(in CMetaType parent, in XmlNode node, bool isNewNode)
        {
            this.mParent = parent;
            this.mNode = node;
            this.mIsNewNode = isNewNode;

            if (!isNewNode)
            {
                // mNode is already assigned here, so Set's null check passes unless the caller
                // gave a null node, in which case it throws.
                Set(mParent, mNode, false, false);
            }
            this.mIsModified = false;
        }

        /// <summary>
        /// Removes this object's element from its parent through CXmlHelpers and flags the change.
        /// The parent is read first because the element being removed is what links to it.
        /// </summary>
        public void Delete()
        {
            var parentNode = mNode.ParentNode;
            CXmlHelpers.DeleteXmlNode(parentNode, mNode);
            this.mIsModified = true;
        }

        /// <summary>
        /// The node argument is used only when none is held yet, so a later call cannot move this
        /// object to another element; with neither, it throws. With reReadProperties the getters
        /// bypass their caches; without it, each getter reads only values still at their unread
        /// state.
        /// </summary>
        public void Set(in CMetaType parent, in XmlNode node, bool notify, bool reReadProperties)
        {
            if (this.mNode == null)
            {
                this.mNode = node;
            }

            if (this.mNode == null)
            {
                throw new COMException(LibResources.E_NODE_MISSING);
            }

            this.mParent = parent;
            // The flag is raised before any getter runs, because each getter tests it to decide
            // whether to bypass its cache.
            if (reReadProperties)
            {
                this.mReRead = true;
            }

            try
            {
                // Each getter already stores into its own field, so these assignments call every
                // getter in turn. mParent is assigned above because MetaGroup and DocNamePart
                // resolve names through it and throw without it.
                this.mTag = this.Tag;
                this.mDescription = this.Description;
                this.mDataType = this.DataType;
                this.mEditType = this.EditType;
                this.mLength = this.Length;
                this.mEditMask = this.EditMask;
                this.mViewMask = this.ViewMask;
                this.mDefaultValue = this.DefaultValue;
                this.mRequired = this.Required;
                this.mExport = this.Export;
                this.mVisible = this.Visible;
                this.mXmlTag = this.XmlTag;
                this.mIsHistory = this.IsHistory;
                this.mMetaGroup = this.MetaGroup;
                this.mDocNamePart = this.DocNamePart;
                this.mIsControlled = this.IsControlled;
                this.mColor = this.Color;
                this.mExpired = this.Expired;
                this.mExtDocNamePart = this.ExtDocNamePart;
            }
            finally
            {
                // Lowered in finally so that a getter that throws, such as Enum.Parse on unknown
                // DataType text, does not leave every later read bypassing the cache.
                this.mReRead = false;
            }
        }

        /// <summary>
        /// Pushes the cached values into the node; Description starts equal to the tag. For a new
        /// node every setter writes even unchanged values, which creates every element. Otherwise
        /// only properties that differ from the cache are written.
        /// </summary>
        public void SetNewNode(in string tag)
        {
            this.Tag = tag;
            this.Description = tag;
            this.DataType = mDataType;
            this.EditType = mEditType;
            // With the unread value -1, the setter clamps to 0, so a new node gets a Length
            // element holding "0".
            this.Length = mLength;
            this.EditMask = mEditMask;
            this.ViewMask = mViewMask;
            // A null default value is written as an empty element.
            this.DefaultValue = mDefaultValue;
            this.Required = mRequired;
            this.Export = mExport;
            this.Visible = mVisible;
            this.XmlTag = mXmlTag;
            this.IsHistory = mIsHistory;
            this.MetaGroup = mMetaGroup;
            this.DocNamePart = mDocNamePart;
            this.IsControlled = mIsControlled;
            // Written as the decimal text of the int, including a negative value.
            this.Color = mColor;
            this.Expired = mExpired;
            this.ExtDocNamePart = mExtDocNamePart;
            // These two setters only make sure the IndexField and TaxonomyTerms elements exist,
            // and they flag a change.
            this.MetaDefaults = null;
            this.MetadataTaxonomyTerms = null;
        }

        /// <summary>
        /// Throws without a parent, then reads every property from the current node with caches
        /// bypassed. It clears mIsModified afterwards because the fields now match the XML.
        /// </summary>
        public void Refresh()
        {
            CheckParent();
            Set(mParent, mNode, false, true);
            this.mIsModified = false;
        }

        private void CheckParent()
        {
            if (mParent == null)
            {
                throw new COMException(LibResources.E_PARENT_MISSING);
            }
        }

        /// <summary>
        /// Configuration of the owning meta type, used by the find-or-add helpers; throws a
        /// COMException when there is no parent.
        /// </summary>
        private IMetadataConfig GetConfig()
        {
            CheckParent();
            return mParent.Config;
        }

        /// <summary>
        /// Clears only this object's flag; the XML stays as it is.
        /// </summary>
        public void ResetIsModified()
        {
            this.mIsModified = false;
        }

        /// <summary>
        /// Can be set from outside, so a caller can clear or force the flag without touching the
        /// XML.
        /// </summary>
        public bool IsModified
        {
            get
            {
                if (mIsModified)
                    return true;

                return false;
            }
            set => this.mIsModified = value;
        }

        /// <summary>
        /// Backed by the child element named XmlTag. A blank or whitespace cache triggers a lookup
        /// on every access until non-blank text is found, and a missing element leaves the cache
        /// unchanged.
        /// </summary>
        public string Tag
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.mTag) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["XmlTag"];
                        if (node != null)
                        {
                            this.mTag = node.InnerText;
                        }
                    }
                }
                return this.mTag;
            }

            set
            {
                // Ordinal string comparison. For example, setting "Invoice" when the cache already
                // holds "Invoice" writes nothing and leaves mIsModified alone unless this is a new
                // node.
                if ((this.mTag != value) || this.mIsNewNode)
                {
                    this.mTag = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["XmlTag"];
                        if (node == null)
                        {
                            // CXmlHelpers creates the missing child under mNode. If no node comes
                            // back, only the cached field changes and mIsModified stays as it was.
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "XmlTag");
                        }
                        if (node != null)
                        {
                            node.InnerText = value;
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stored in the Descr element, with the same caching and write rules as Tag.
        /// </summary>
        public string Description
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.mDescription) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Descr"];
                        if (node != null)
                        {
                            this.mDescription = node.InnerText;
                        }
                    }
                }
                return this.mDescription;
            }
            set
            {
                if ((this.mDescription != value) || this.mIsNewNode)
                {
                    this.mDescription = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Descr"];
                        if (node == null)
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "Descr");

                        if (node != null)
                        {
                            node.InnerText = value;
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enum.Parse accepts either a member name or numeric text such as "3", and throws
        /// ArgumentException for other text. The read flag is set only after non-blank text parses,
        /// so an absent or blank element is looked up again next time.
        /// </summary>
        public MdDataType DataType
        {
            get
            {
                if ((this.mDataTypeRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DataType"];
                        if (node != null)
                        {
                            string s = node.InnerText;
                            if (!string.IsNullOrWhiteSpace(s))
                            {
                                this.mDataType = (MdDataType)Enum.Parse(typeof(MdDataType), s);
                                this.mDataTypeRead = true;
                            }
                        }
                    }
                }
                return this.mDataType;
            }

            set
            {
                if ((this.mDataType != value) || this.mIsNewNode)
                {
                    this.mDataType = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DataType"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "DataType");
                        }
                        if (node != null)
                        {
                            // Stored as the enum's integer value, so a member with value 3 is
                            // written as "3", which Enum.Parse reads back to the same member.
                            int toInt = Convert.ToInt32(value);
                            node.InnerText = toInt.ToString();
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same storage and parsing scheme as DataType, in the EditType element: integer text on
        /// write, name or number accepted on read.
        /// </summary>
        public MdEditType EditType
        {
            get
            {
                if ((this.mEditTypeRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["EditType"];
                        if (node != null)
                        {
                            string s = node.InnerText;
                            if (!string.IsNullOrWhiteSpace(s))
                            {
                                this.mEditType = (MdEditType)Enum.Parse(typeof(MdEditType), s);
                                this.mEditTypeRead = true;
                            }
                        }
                    }
                }
                return this.mEditType;
            }

            set
            {
                if ((this.mEditType != value) || this.mIsNewNode)
                {
                    this.mEditType = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["EditType"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "EditType");
                        }
                        if (node != null)
                        {
                            int toInt = Convert.ToInt32(value);
                            node.InnerText = toInt.ToString();
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zero is assigned before reading, so a missing element or text that fails long.TryParse,
        /// such as "abc", yields 0. Because 0 is no longer -1, the XML is not read again until a
        /// forced re-read.
        /// </summary>
        public long Length
        {
            get
            {
                if ((this.mLength == -1) || this.mReRead)
                {
                    this.mLength = 0;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Length"];
                        if (node != null)
                        {
                            string s = node.InnerText;
                            if (long.TryParse(s, out long result))
                            {
                                this.mLength = result;
                            }
                        }
                    }
                }
                return this.mLength;
            }

            set
            {
                // The comparison uses the raw value but the clamped value is stored. With a cached
                // 0, setting -5 counts as a change, stores 0, writes "0" and marks the object
                // modified.
                if ((this.mLength != value) || this.mIsNewNode)
                {
                    this.mLength = Math.Max(0, value);
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Length"];
                        if (node == null)
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "Length");

                        if (node != null)
                        {
                            node.InnerText = this.mLength.ToString();
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read from the EditMask element; a blank cache means a new lookup on each access, as with
        /// Tag.
        /// </summary>
        public string EditMask
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.mEditMask) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["EditMask"];
                        if (node != null)
                        {
                            this.mEditMask = node.InnerText;
                        }
                    }
                }
                return this.mEditMask;
            }

            set
            {
                if ((this.mEditMask != value) || this.mIsNewNode)
                {
                    this.mEditMask = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["EditMask"];
                        if (node == null)
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "EditMask");

                        if (node != null)
                        {
                            node.InnerText = value;
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as EditMask, in the ViewMask element.
        /// </summary>
        public string ViewMask
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.mViewMask) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["ViewMask"];
                        if (node != null)
                        {
                            this.mViewMask = node.InnerText;
                        }
                    }
                }
                return this.mViewMask;
            }

            set
            {
                if ((this.mViewMask != value) || this.mIsNewNode)
                {
                    this.mViewMask = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["ViewMask"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "ViewMask");
                        }
                        if (node != null)
                        {
                            node.InnerText = value;
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Because only null triggers a read, an empty string loaded from an empty element is
        /// cached and not read again. A missing element leaves the value null, so every access
        /// looks again.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                if ((this.mDefaultValue == null) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DefaultValue"];
                        if (node != null)
                        {
                            this.mDefaultValue = node.InnerText;
                        }
                    }
                }
                return this.mDefaultValue;
            }

            set
            {
                if ((this.mDefaultValue != value) || this.mIsNewNode)
                {
                    this.mDefaultValue = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DefaultValue"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "DefaultValue");
                        }
                        if (node != null)
                        {
                            // Null is written as an empty element, which the getter later reads
                            // back as an empty string rather than null.
                            if (value != null)
                            {
                                node.InnerText = value.ToString();
                            }
                            else
                            {
                                node.InnerText = string.Empty;
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the exact text "N" reads as false; any other text, including "", "n" or "No", reads
        /// as true. Without a Required element the read flag stays false and the field keeps its
        /// value, false by default.
        /// </summary>
        public bool Required
        {
            get
            {
                if ((this.mRequiredRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Required"];
                        if (node != null)
                        {
                            if (node.InnerText == "N")
                            {
                                this.mRequired = false;
                            }
                            else
                            {
                                this.mRequired = true;
                            }
                            this.mRequiredRead = true;
                        }
                    }
                }
                return this.mRequired;
            }

            set
            {
                if ((this.mRequired != value) || this.mIsNewNode)
                {
                    this.mRequired = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Required"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "Required");
                        }
                        if (node != null)
                        {
                            // Written as "Y" or "N"; the getter maps "N" to false and everything
                            // else to true.
                            if (value)
                            {
                                node.InnerText = "Y";
                            }
                            else
                            {
                                node.InnerText = "N";
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same Y/N scheme as Required, in the Export element. A node without that element reports
        /// false.
        /// </summary>
        public bool Export
        {
            get
            {
                if ((this.mExportRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Export"];
                        if (node != null)
                        {
                            if (node.InnerText == "N")
                            {
                                this.mExport = false;
                            }
                            else
                            {
                                this.mExport = true;
                            }
                            this.mExportRead = true;
                        }
                    }
                }
                return this.mExport;
            }

            set
            {
                if ((this.mExport != value) || this.mIsNewNode)
                {
                    this.mExport = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Export"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "Export");
                        }
                        if (node != null)
                        {
                            if (value)
                            {
                                node.InnerText = "Y";
                            }
                            else
                            {
                                node.InnerText = "N";
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Y/N flag like Required, but a node without a Visible element reports true because of the
        /// field default.
        /// </summary>
        public bool Visible
        {
            get
            {
                if ((this.mVisibleRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Visible"];
                        if (node != null)
                        {
                            if (node.InnerText == "N")
                            {
                                this.mVisible = false;
                            }
                            else
                            {
                                this.mVisible = true;
                            }
                            this.mVisibleRead = true;
                        }
                    }
                }
                return this.mVisible;
            }

            set
            {
                if ((this.mVisible != value) || this.mIsNewNode)
                {
                    this.mVisible = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["Visible"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "Visible");
                        }
                        if (node != null)
                        {
                            if (value)
                            {
                                node.InnerText = "Y";
                            }
                            else
                            {
                                node.InnerText = "N";
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backed by the DBName element, not by the XmlTag element, which holds Tag.
        /// </summary>
        public string XmlTag
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.mXmlTag) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DBName"];
                        if (node != null)
                        {
                            this.mXmlTag = node.InnerText;
                        }
                    }
                }
                return this.mXmlTag;
            }

            set
            {
                if ((this.mXmlTag != value) || this.mIsNewNode)
                {
                    this.mXmlTag = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DBName"];
                        if (node == null)
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "DBName");

                        if (node != null)
                        {
                            node.InnerText = value;
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Y/N flag in the IsHistory element; only "N" reads as false, and a missing element leaves
        /// the default false.
        /// </summary>
        public bool IsHistory
        {
            get
            {
                if ((this.mIsHistoryRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["IsHistory"];
                        if (node != null)
                        {
                            if (node.InnerText == "N")
                            {
                                this.mIsHistory = false;
                            }
                            else
                            {
                                this.mIsHistory = true;
                            }
                            this.mIsHistoryRead = true;
                        }
                    }
                }
                return this.mIsHistory;
            }

            set
            {
                if ((this.mIsHistory != value) || this.mIsNewNode)
                {
                    this.mIsHistory = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["IsHistory"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "IsHistory");
                        }
                        if (node != null)
                        {
                            if (value)
                            {
                                node.InnerText = "Y";
                            }
                            else
                            {
                                node.InnerText = "N";
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks the name up among the configuration's meta groups and adds a group of that name
        /// when none is found, so reading MetaGroup can add to the configuration. Blank names
        /// return null unless a forced re-read is running.
        /// </summary>
        private IMetaGroup FindOrAddMetaGroup(in string x)
        {
            if (!string.IsNullOrWhiteSpace(x) || this.mReRead)
            {
                IMetaGroups metagroups = GetConfig().MetaGroups;
                IMetaGroup mg = metagroups.Find(x);
                if (mg == null)
                {
                    mg = metagroups.Add(x);
                }
                return mg;
            }
            return null;
        }

        /// <summary>
        /// The element holds the group's Description text, and a non-blank value is resolved
        /// through FindOrAddMetaGroup. The as-cast gives null when the returned object is not a
        /// CMetaGroup, and a null cache makes the next access try again.
        /// </summary>
        public CMetaGroup MetaGroup
        {
            get
            {
                if ((this.mMetaGroup == null) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["MetaGroup"];
                        if (node != null)
                        {
                            string s = node.InnerText;
                            if (!string.IsNullOrWhiteSpace(s))
                            {
                                this.mMetaGroup = FindOrAddMetaGroup(s) as CMetaGroup;
                            }
                        }
                    }
                }
                return this.mMetaGroup;
            }

            set
            {
                if ((this.mMetaGroup != value) || this.mIsNewNode)
                {
                    this.mMetaGroup = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["MetaGroup"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "MetaGroup");
                        }
                        if (node != null)
                        {
                            if (value != null)
                            {
                                // The description is written so the getter can pass the same text
                                // back to Find.
                                node.InnerText = value.Description;
                            }
                            else
                            {
                                node.InnerText = string.Empty;
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same find-or-add pattern as FindOrAddMetaGroup, run against the configuration's doc name
        /// parts; throws a COMException when there is no parent.
        /// </summary>
        private IDocNamePart FindOrAddDocNamePart(in string x)
        {
            if (!string.IsNullOrWhiteSpace(x) || this.mReRead)
            {
                IDocNameParts docNameParts = GetConfig().DocNameParts;
                IDocNamePart item = docNameParts.Find(x);
                if (item == null)
                {
                    item = docNameParts.Add(x);
                }
                return item;
            }
            return null;
        }

        /// <summary>
        /// Stored as the part's Name and resolved back through FindOrAddDocNamePart. The getter
        /// needs a parent only when the element holds a non-blank name; the setter never uses one.
        /// </summary>
        public CDocNamePart DocNamePart
        {
            get
            {
                if ((this.mDocNamePart == null) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DocNamePart"];
                        if (node != null)
                        {
                            string s = node.InnerText;
                            if (!string.IsNullOrWhiteSpace(s))
                            {
                                this.mDocNamePart = FindOrAddDocNamePart(s) as CDocNamePart;
                            }
                        }
                    }
                }
                return this.mDocNamePart;
            }

            set
            {
                if ((this.mDocNamePart != value) || this.mIsNewNode)
                {
                    this.mDocNamePart = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DocNamePart"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "DocNamePart");
                        }
                        if (node != null)
                        {
                            if (value != null)
                            {
                                node.InnerText = value.Name;
                            }
                            else
                            {
                                node.InnerText = string.Empty;
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stored in DisplayColor as decimal int text. The read flag is set only when int.TryParse
        /// succeeds, so unparsable text leaves the previous value, at first the field's starting
        /// value, and is tried again on the next access.
        /// </summary>
        public int Color
        {
            get
            {
                if ((this.mColorRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DisplayColor"];
                        if (node != null)
                        {
                            string s = node.InnerText;
                            if (int.TryParse(s, out int result))
                            {
                                this.mColor = result;
                                this.mColorRead = true;
                            }
                        }
                    }
                }
                return this.mColor;
            }

            set
            {
                if ((this.mColor != value) || this.mIsNewNode)
                {
                    this.mColor = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["DisplayColor"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "DisplayColor");
                        }
                        if (node != null)
                        {
                            node.InnerText = this.mColor.ToString();
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Y/N flag in the IsControlled element; only "N" reads as false, and a missing element
        /// leaves the default false.
        /// </summary>
        public bool IsControlled
        {
            get
            {
                if ((this.mIsControlledRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["IsControlled"];
                        if (node != null)
                        {
                            if (node.InnerText == "N")
                            {
                                this.mIsControlled = false;
                            }
                            else
                            {
                                this.mIsControlled = true;
                            }
                            this.mIsControlledRead = true;
                        }
                    }
                }
                return this.mIsControlled;
            }

            set
            {
                if ((this.mIsControlled != value) || this.mIsNewNode)
                {
                    this.mIsControlled = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["IsControlled"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "IsControlled");
                        }
                        if (node != null)
                        {
                            if (value)
                            {
                                node.InnerText = "Y";
                            }
                            else
                            {
                                node.InnerText = "N";
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backed by the IsExpired element rather than one named Expired; only "N" reads as false.
        /// </summary>
        public bool Expired
        {
            get
            {
                if ((this.mExpiredRead == false) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["IsExpired"];
                        if (node != null)
                        {
                            if (node.InnerText == "N")
                            {
                                this.mExpired = false;
                            }
                            else
                            {
                                this.mExpired = true;
                            }
                            this.mExpiredRead = true;
                        }
                    }
                }
                return this.mExpired;
            }

            set
            {
                if ((this.mExpired != value) || this.mIsNewNode)
                {
                    this.mExpired = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["IsExpired"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "IsExpired");
                        }
                        if (node != null)
                        {
                            if (value)
                            {
                                node.InnerText = "Y";
                            }
                            else
                            {
                                node.InnerText = "N";
                            }
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plain text in the ExtDocNamePart element, unrelated to the DocNamePart lookup. A blank
        /// cache is read again on each access, as with Tag.
        /// </summary>
        public string ExtDocNamePart
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.mExtDocNamePart) || this.mReRead)
                {
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["ExtDocNamePart"];
                        if (node != null)
                        {
                            this.mExtDocNamePart = node.InnerText;
                        }
                    }
                }
                return this.mExtDocNamePart;
            }

            set
            {
                if ((this.mExtDocNamePart != value) || this.mIsNewNode)
                {
                    this.mExtDocNamePart = value;
                    if (this.mNode != null)
                    {
                        XmlNode node = this.mNode["ExtDocNamePart"];
                        if (node == null)
                        {
                            node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "ExtDocNamePart");
                        }
                        if (node != null)
                        {
                            node.InnerText = value;
                            this.mIsModified = true;
                        }
                    }
                }
            }
        }

        public CMetaDefaults MetaDefaults
        {
            get => throw new NotImplementedException("MetaDefaults.Get is ot yet implemented at this time.");
            set
            {
                if (this.mNode != null)
                {
                    XmlNode node = this.mNode["IndexField"];
                    if (node == null)
                    {
                        node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "IndexField");
                    }
                    if (node != null)
                    {
                        this.mIsModified = true;
                    }
                }
            }
        }

        public CMetadataTaxonomyTerms MetadataTaxonomyTerms
        {
            get => throw new NotImplementedException("MetadataTaxonomyTerms.Get is ot yet implemented at this time.");
            set
            {
                if (this.mNode != null)
                {
                    XmlNode node = this.mNode["TaxonomyTerms"];
                    if (node == null)
                    {
                        node = CXmlHelpers.CreateChildXmlNode(in this.mNode, "TaxonomyTerms");
                    }
                    if (node != null)
                    {
                        this.mIsModified = true;
                    }
                }
            }
        }

        /// <summary>
        /// Destination must be a CMetaType: the as-cast yields null otherwise, and the Set call
        /// then throws. The copying itself is done by destType.Set, which receives this object and
        /// true.
        /// </summary>
        public void CopyTo(IMetaType Destination)
        {
            CMetaType destType = Destination as CMetaType;

            if (this.mMetaGroup != null)
            {
                Destination.Parent.Parent.MetaGroups.Find(this.mMetaGroup.Description);
            }

            destType.Set(this, true);
        }
    }
}

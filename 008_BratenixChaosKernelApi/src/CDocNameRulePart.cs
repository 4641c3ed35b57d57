/*
 * Binds one name part to a character position inside a document naming rule, and keeps both values
 * in child nodes of the part's XML node. Each value is cached in a field and read lazily from XML:
 * the part is found by name through the owning collection, and the position is parsed from the
 * node text. Setters request canModifyConfig first, then update the cache and the XML and set the
 * modified flag. A part built with the position constructor is marked never saved, so its setters
 * write the XML even when the value is unchanged. IsModified also reports changes on the
 * referenced name part.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CDocNameRulePart : IDocNameRulePart
    {
        //----------------------------------------------
        #region *** Constants ***

        public const string XmlNodeName = "docNameRulePart";    //do not localize
        #endregion

        //----------------------------------------------
        #region *** Private members ***

        private bool _mNeverSaved;
        private CDocNameRuleParts _collection;
        private XmlNode _mNode;
        private bool _mModified;
        /// <summary>
        /// Referenced name part; when null it is resolved later by name from the XML.
        /// </summary>
        private IDocNamePart _mDocNamePart;
        private int _mPos;
        /// <summary>
        /// Set once the position getter has read a value from XML that differs from the cache;
        /// while set, the getter returns the cache without parsing again. Set clears it to force a
        /// fresh read.
        /// </summary>
        private bool _mNewPos;

        /// <summary>
        /// Constructor for an existing part: values come from the node, and the flag is cleared so
        /// that loading does not count as a change.
        /// </summary>
        public CDocNameRulePart(in CDocNameRuleParts parent, in XmlNode thisNode, in IDocNamePart part)
        {
            _collection = parent;
            _mNode = thisNode;
            _mDocNamePart = part;
            Set(in _mNode, false, false);
            _mModified = false;
        }

        /// <summary>
        /// Constructor for a new part: with _mNeverSaved true the Part and Pos setters always
        /// create and fill their XML children, even when the position equals the cached value (e.g.
        /// 0). Those setters request canModifyConfig, so creating a part needs that right; the
        /// modified flag they raise is cleared at the end.
        /// </summary>
        public CDocNameRulePart(in CDocNameRuleParts parent, in XmlNode thisNode, in IDocNamePart part, in int position)
        {
            _mNeverSaved = true;
            _collection = parent;
            _mNode = thisNode;
            _mDocNamePart = part;
            Set(in _mNode, false, false);
            Part = part;
            Pos = position;
            _mModified = false;
        }

        /// <summary>
        /// The node argument is used only when no node is stored yet, so a later call cannot swap
        /// the node. Clearing _mNewPos before reading Pos makes the getter parse the XML again;
        /// with getPart the cached name part is dropped and looked up again by name.
        /// </summary>
        public void Set(in XmlNode node, bool getPart, bool notify)
        {
            // set _mNode only if it has not been specified
            if (_mNode == null)
                _mNode = node;

            if (_mNode == null)
                throw new COMException(Messages.DocumentTypeFolderNotInitializedCollection);

            // Set cached values to new values.
            _mNewPos = false;
            _mPos = Pos;

            if (getPart)
            {
                _mDocNamePart = null;
                _mDocNamePart = Part;
            }
        }
        #endregion

        #region *** Properties - IDocNameRulePart ***

        public IDocNameRuleParts Parent
        {
            get
            {
                this.Required();
                return _collection;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                this.Required();
                return _collection.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                this.Required();
                return _collection.Connection;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                this.Required();
                return _collection.Config;
            }
        }

        #endregion

        //----------------------------------------------
        #region *** IDocNameRulePart methods ***

        public IDocNamePart Part
        {
            get
            {
                // Looks up only when nothing is cached: the child node's text is a name resolved
                // through the collection's GetDocNamePart. When that yields null the cache stays
                // empty and the next read repeats the lookup.
                if (_mDocNamePart == null && _mNode != null)
                {
                    XmlNode part = _mNode[(CDocNameRuleParts.XmlNodeName)];
                    if (part != null)
                    {
                        string name = part.InnerText;
                        IDocNamePart actualPart = _collection.GetDocNamePart(in name);
                        if (actualPart != _mDocNamePart)
                            _mDocNamePart = actualPart;
                    }
                }
                return _mDocNamePart;
            }
            set
            {
                // Permission is requested before the equality test, so even setting the same value
                // needs canModifyConfig.
                RequestModifyPermission();
                if (_mDocNamePart != value || _mNeverSaved)
                {
                    _mDocNamePart = value;
                    if (_mNode != null)
                    {
                        XmlNode part = _mNode[(CDocNameRuleParts.XmlNodeName)];
                        if (part == null)
                            part = CXmlHelpers.CreateChildXmlNode(in _mNode, CDocNameRuleParts.XmlNodeName);

                        if (part != null)
                        {

                            // A null value leaves the stored name text as it was but still marks
                            // the part modified.
                            if (value != null)
                                part.InnerText = value.Name;

                            _mModified = true;
                        }
                    }
                }
            }
        }

        public int Pos
        {
            get
            {
                // Text that does not parse as an integer keeps the cached position. Example: a
                // cache of 0 and XML text '5' give 5 and set _mNewPos, so later reads skip the
                // XML; if the XML already equals the cache, the flag stays clear and every read
                // parses again.
                if (!_mNewPos && _mNode != null)
                {
                    XmlNode pos = _mNode[PositionXmlNodeName];
                    if (pos != null)
                    {
                        int actualPos;
                        if (Int32.TryParse(pos.InnerText, out actualPos))
                        {
                            if (actualPos != _mPos)
                            {
                                _mPos = actualPos;
                                _mNewPos = true;
                            }
                        }
                    }
                }

                return _mPos;
            }
            set
            {
                RequestModifyPermission();
                if (_mPos != value || _mNeverSaved)
                {
                    _mPos = value;
                    if (_mNode != null)
                    {
                        XmlNode pos = _mNode[PositionXmlNodeName];
                        if (pos == null)
                            pos = CXmlHelpers.CreateChildXmlNode(in _mNode, PositionXmlNodeName);

                        if (pos != null)
                        {
                            // Written with int.ToString, which the getter reads back with
                            // Int32.TryParse.
                            pos.InnerText = value.ToString();
                            _mModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes this part's node from its parent XML node and marks the part modified; it does
        /// not remove the object from the owning collection. The stored node must exist and have a
        /// parent.
        /// </summary>
        public void Delete()
        {
            RequestModifyPermission();

            var node = _mNode.ParentNode;
            CXmlHelpers.DeleteXmlNode(in node, in _mNode);
            _mModified = true;
        }

        private void RequestModifyPermission()
        {
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        public void Refresh()
        {
            this.Required();
            Open();
            // Re-reads position and part from the stored node through Set, then clears the part's
            // own flag.
            _mModified = false;
        }

        private void Open()
        {
            this.Set(in _mNode, true, true);
        }

        public bool IsModified
        {
            get
            {
                this.Required();
                if (_mModified)
                    return true;

                // A part with no resolved name part reports only its own flag; otherwise the name
                // part must be a CDocNamePart for the cast.
                return _mDocNamePart == null ? false : ((CDocNamePart)_mDocNamePart).IsModified;
            }
        }

        private void Required()
        {
            if (_collection == null)
                throw new COMException(Messages.NotInitializedCollection);
        }

        public void ResetIsModified()
        {
            // Also resets the referenced name part, so its change state is cleared together with
            // this part's.
            _mModified = false;
            if (_mDocNamePart != null)
                ((CDocNamePart)_mDocNamePart).ResetIsModified();
        }

        public void Save()
        {
            this.Required();
            this.SaveXmlNode();
        }

        private void SaveXmlNode()
        {
        }
        #endregion
    }
}

/*
 * Models a taxonomy as XML-backed terms. CMetadataTaxonomyTerm wraps one metaTaxonomyTerm node;
 * its label, id and parent type id are read lazily from the child elements metaTermLabel,
 * metaTermId and parentTypeId and cached. Setters request canModifyConfig on the config's parent
 * folder and write through to those elements, creating them when missing. Sub-terms live in a
 * nested metaTaxonomyTerms element, opened on first access as another CMetadataTaxonomyTerms for
 * the same meta type. That collection is bound to its own metaTaxonomyTerms node, and IsModified
 * and ResetIsModified recurse through its terms and their sub-collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CMetadataTaxonomyTerm : IMetadataTaxonomyTerm
    {
        /// <summary>
        /// Forces the setters to write to XML even when the value is unchanged, so a new term gets
        /// all three child elements.
        /// </summary>
        private bool mNew = false;

        private CMetadataTaxonomyTerms mParent;
        private XmlNode mNode;

        private string mTermLabel = string.Empty;
        private string mTermId = string.Empty;
        private string mTypeId = string.Empty;

        /// <summary>
        /// Created on first access to MetadataTaxonomyTerms and reused afterwards.
        /// </summary>
        private CMetadataTaxonomyTerms mITerms = null;
        private bool mHasSubTerms = false;
        private bool mSubTermsChecked = false;

        private bool mModified = false;

        public const string XmlNodeName = "metaTaxonomyTerm";

        public CMetadataTaxonomyTerm(in CMetadataTaxonomyTerms parent, in XmlNode thisNode)
        {
            mParent = parent;
            mNode = thisNode;

            // Loads the label, id and type id from the node into the cached fields.
            Set(thisNode, false);

            mModified = false;
        }

        public CMetadataTaxonomyTerm(in CMetadataTaxonomyTerms parent, in XmlNode thisNode,
            in string termLabel, in string termId, in string typeId)
        {
            mNew = true;
            mParent = parent;
            mNode = thisNode;

            // Set runs first so a missing node throws before anything is written; each setter
            // requests config-modify permission.
            Set(thisNode, false);

            TermLabel = termLabel;
            TermId = termId;
            TypeId = typeId;

            // The setters above mark the term modified, so this reset makes a newly built term
            // start unmodified.
            mModified = false;
        }

        private void CheckIsValid()
        {
            if (mParent == null)
                throw new COMException(Resources.Generic_InvalidState);
        }

        public void ResetIsModified()
        {
            mModified = false;

            if (mITerms != null)
                mITerms.ResetIsModified();
        }

        public bool IsModified
        {
            get
            {
                if (mModified)
                    return true;

                if (mITerms != null && mITerms.IsModified)
                    return true;

                return false;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                CheckIsValid();

                return mParent.Config;
            }
        }

        /// <summary>
        /// Permission is checked on the folder that owns the config; without a parent, Config
        /// throws before the check.
        /// </summary>
        void CheckHasPermission()
        {
            IFolder tmpCfg = Config.Parent;
            IEffectiveRights effr = tmpCfg.EffectiveRights;
            effr.RequestPermission(PermissionType.canModifyConfig);
        }

        public string TermLabel
        {
            get
            {
                // Only a non-blank cache skips the XML read, so a blank label is looked up again
                // on every get.
                if (string.IsNullOrWhiteSpace(mTermLabel) && mNode != null)
                {
                    XmlNode childNode = mNode["metaTermLabel"];

                    if (childNode != null)
                        mTermLabel = childNode.InnerText;
                }

                return mTermLabel;
            }
            set
            {
                CheckHasPermission();

                // With no node, only the cached field changes and the term is not marked modified.
                if (mTermLabel != value || mNew)
                {
                    mTermLabel = value;

                    if (mNode != null)
                    {
                        XmlNode childNode = mNode["metaTermLabel"];
                        if (childNode == null)
                            childNode = CXmlHelpers.CreateChildXmlNode(mNode, "metaTermLabel");

                        if (childNode != null)
                        {
                            childNode.InnerText = value;
                            mModified = true;
                        }
                    }
                }
            }
        }

        public string TermId
        {
            get
            {
                if (string.IsNullOrWhiteSpace(mTermId) && mNode != null)
                {
                    XmlNode childNode = mNode["metaTermId"];

                    if (childNode != null)
                        mTermId = childNode.InnerText;
                }

                return mTermId;
            }
            set
            {
                CheckHasPermission();

                if (mTermId != value || mNew)
                {
                    mTermId = value;

                    if (mNode != null)
                    {
                        XmlNode childNode = mNode["metaTermId"];
                        if (childNode == null)
                            childNode = CXmlHelpers.CreateChildXmlNode(mNode, "metaTermId");

                        if (childNode != null)
                        {
                            childNode.InnerText = value;
                            mModified = true;
                        }
                    }
                }
            }
        }

        public string TypeId
        {
            get
            {
                if (string.IsNullOrWhiteSpace(mTypeId) && mNode != null)
                {
                    XmlNode childNode = mNode["parentTypeId"];

                    if (childNode != null)
                        mTypeId = childNode.InnerText;
                }

                return mTypeId;
            }
            set
            {
                CheckHasPermission();

                if (mTypeId != value || mNew)
                {
                    mTypeId = value;

                    if (mNode != null)
                    {
                        XmlNode childNode = mNode["parentTypeId"];
                        if (childNode == null)
                            childNode = CXmlHelpers.CreateChildXmlNode(mNode, "parentTypeId");

                        if (childNode != null)
                        {
                            childNode.InnerText = value;
                            mModified = true;
                        }
                    }
                }
            }
        }

        private bool _HasSubTerms()
        {
            // The result is cached only once the metaTaxonomyTerms element exists; while it is
            // absent, every call looks again.
            if (!mSubTermsChecked && mNode != null)
            {
                mHasSubTerms = false;

                XmlNode childNode = mNode["metaTaxonomyTerms"];
                if (childNode != null)
                {
                    if (childNode.ChildNodes != null &&
                        childNode.ChildNodes.Count > 0)
                    {
                        mHasSubTerms = true;
                    }

                    mSubTermsChecked = true;
                }
            }

            return mHasSubTerms;
        }

        /// <summary>
        /// Creates an empty metaTaxonomyTerms element when none exists, so asking a leaf term for
        /// sub-terms changes the XML. Returns null when the collection has no meta type.
        /// </summary>
        private CMetadataTaxonomyTerms _GetChildMetadatataxonomyTerms()
        {
            CMetaType metaType = mParent.GetParentMetaType();
            if (metaType != null)
            {
                XmlNode childNode = mNode["metaTaxonomyTerms"];
                if (childNode == null)
                    childNode = CXmlHelpers.CreateChildXmlNode(mNode, "metaTaxonomyTerms");

                if (childNode != null)
                    return new CMetadataTaxonomyTerms(metaType, childNode);
            }

            return null;
        }

        public IMetadataTaxonomyTerms MetadataTaxonomyTerms
        {
            get
            {
                CheckIsValid();

                if (mITerms == null)
                {
                    mITerms = _GetChildMetadatataxonomyTerms();

                    // Open loads the sub-terms once; a null collection is reported as an invalid
                    // state.
                    if (mITerms != null)
                        mITerms.Open();
                    else
                        throw new COMException(Resources.MetaTaxonomyTerms_Exception_InvalidState);
                }

                return mITerms;
            }
        }

        public void Delete()
        {
            CheckHasPermission();

            // Removes the node from its XML parent; the term object itself stays in its
            // collection.
            XmlNode parentNode = mNode.ParentNode;
            CXmlHelpers.DeleteXmlNode(parentNode, mNode);

            mModified = true;
        }

        /// <summary>
        /// An existing node is kept, and the argument is used only when the term has none. The
        /// fields are filled through the getters, which read XML only for values that are still
        /// blank.
        /// </summary>
        public void Set(in XmlNode node, bool notify)
        {
            if (mNode == null)
                mNode = node;

            if (mNode == null)
                throw new COMException(Resources.Generic_InvalidState);

            mTermLabel = TermLabel;
            mTermId = TermId;
            mTypeId = TypeId;
            mHasSubTerms = _HasSubTerms();
        }
    }

    [ComVisible(false)]
    public partial class CMetadataTaxonomyTerms : Collection<IMetadataTaxonomyTerm>, IMetadataTaxonomyTerms
    {
        public const string XmlNodeName = "metaTaxonomyTerms";

        private CMetaType mParent;
        private bool mModified = false;

        private XmlNode mNode;

        public CMetadataTaxonomyTerms(in CMetaType parent, in XmlNode thisNode)
        {
            mParent = parent;
            mModified = false;

            mNode = thisNode;
        }

        private void CheckIsValid()
        {
            if (mParent == null)
                throw new COMException(Resources.Generic_InvalidState);
        }

        public IMetadataConfig Config
        {
            get
            {
                CheckIsValid();

                return mParent.Config;
            }
        }

        public void Open()
        {
            _Open(true);
        }

        public bool ConfigFileHasChanged()
        {
            CheckIsValid();
            
            CMetadataConfig cfg = Config as CMetadataConfig;
            return cfg == null || cfg.ConfigFileHasChanged();
        }

        private CMetadataTaxonomyTerm _Find(string Id)
        {
            // Exact, case-sensitive match on TermId; the first match wins.
            foreach(CMetadataTaxonomyTerm term in this.Items)
            {
                if (term.TermId == Id)
                    return term;
            }
            return null; 
        }

        private void _Add(CMetadataTaxonomyTerm term, bool isNew)
        {
            Items.Add(term);
        }

        public void ResetIsModified()
        {
            mModified = false;

            // The foreach casts each item, so every item must be a CMetadataTaxonomyTerm.
            foreach(CMetadataTaxonomyTerm term in this.Items)
                term.ResetIsModified();
        }

        public bool IsModified
        {
            get
            {
                if (mModified)
                    return true;

                foreach (CMetadataTaxonomyTerm term in this.Items)
                {
                    if (term.IsModified)
                        return true;
                }
                return false;
            }
        }

        void CheckHasPermission()
        {
            IFolder tmpCfg = Config.Parent;
            IEffectiveRights effr = tmpCfg.EffectiveRights;
            effr.RequestPermission(PermissionType.canModifyConfig);
        }

        void _DeleteXmlNode()
        {
            XmlNode parentNode = mNode.ParentNode;
            CXmlHelpers.DeleteXmlNode(parentNode, mNode);
        }

        void _Clear()
        {
            _DeleteXmlNode();
        }

        /// <summary>
        /// Deletes this collection's whole metaTaxonomyTerms node from its parent, not just its
        /// children, and then empties the list.
        /// </summary>
        public void Clear()
        {
            CheckIsValid();

            CheckHasPermission(); 
            _Clear();

            Items.Clear();
            mModified = true;
        }

        /// <summary>
        /// Removes the node from the XML but keeps the loaded terms in the list.
        /// </summary>
        public void Delete()
        {
            CheckHasPermission();

            var parentNode = mNode.ParentNode;
            CXmlHelpers.DeleteXmlNode(parentNode, mNode);

            mModified = true;
        }

        public IMetadataTaxonomyTerm Insert(string TermLabel, string TermId, string TypeId, long Pos)
        {
            throw new NotImplementedException("insert metaTerms");
        }

        public CMetaType GetParentMetaType()
        {
            return mParent;
        }

        /// <summary>
        /// Reloads the terms and clears only this collection's own flag.
        /// </summary>
        public void Refresh()
        {
            CheckIsValid();

            _Open(true);
            mModified = false;
        }

        public void Save()
        {
            throw new NotImplementedException("save metaTaxonomyTerms");
        }

        public IMetadataTaxonomyTerm Add(string TermLabel, string TermId, string TypeId)
        {
            CheckIsValid();
            CheckHasPermission();

            // Term ids must be unique within one collection; the check is an ordinal,
            // case-sensitive Equals.
            foreach (var term in this.Items)
            {
                if(term.TermId.Equals(TermId))
                    throw new COMException(Resources.MetadataTaxonomyTerms_Exception_Add_AlreadyExistsWithSameItemId);
            }

            var newMdTerm = _GetNewTerm(TermLabel, TermId, TypeId);
            _Add(newMdTerm, true);

            return newMdTerm;
        }
    }
}

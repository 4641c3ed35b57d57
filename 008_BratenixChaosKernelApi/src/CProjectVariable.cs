/*
 * Wraps one project variable stored as an XML element with child name and value elements; it
 * caches both strings and writes edits straight into the XML. Reads are lazy: a getter consults
 * the XML only while its cached string is null, empty or whitespace. Each setter, and Delete,
 * first requests canModifyConfig through the owning CProjectVariables. An edit sets mIsModified
 * only when it actually wrote to the XML, and the owning collection reads and clears that flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CProjectVariable : IProjectVariable
    {
        /// <summary>
        /// Set only by the name-taking constructor and never cleared, so for such a variable every
        /// later Name or Value assignment rewrites the XML and marks it modified, even when the
        /// text is unchanged.
        /// </summary>
        private bool mAddMode;

        public const string XmlNodeName = "variable";
        private CProjectVariables mParent;
        /// <summary>
        /// The variable's own element; while it is null, edits change only the cached strings and
        /// never set mIsModified.
        /// </summary>
        private XmlNode mThisNode;
        private bool mIsModified;
        private string mValue = string.Empty; // backing field for Value
        private string mName = string.Empty; // backing field for Name

        public CProjectVariable(in CProjectVariables parent, in XmlNode thisNode)
        {
            this.mParent = parent;
            this.mThisNode = thisNode;
            // Primes the name and value caches from the element; a null node makes Set throw the
            // eProjVarRemoved COMException.
            this.Set(thisNode, false);
            mIsModified = false;
        }

        public CProjectVariable(in CProjectVariables parent, in XmlNode thisNode, in string name)
        {
            mAddMode = true;

            this.mParent = parent;
            this.mThisNode = thisNode;
            // Without an element nothing is stored, so the given name is dropped and both caches
            // stay empty.
            if (mThisNode != null)
            {
                Set(thisNode, false);
                // These setters request canModifyConfig, so creating a variable needs that right.
                // Because mAddMode is already true, they always write a name element and an empty
                // value element, creating them if absent.
                Name = name;
                Value = string.Empty;
            }
            // Clears the flag raised by the two writes above, so a freshly added variable reports
            // unmodified.
            mIsModified = false;
        }

        public void ResetIsModified()
        {
            mIsModified = false;
        }

        public bool IsModified
        {
            get { return mIsModified; }
        }

        public void Set(in XmlNode node, bool notify)
        {
            // Adopts the given node only when none is held, so Set never rebinds a variable to a
            // different element.
            if (mThisNode == null)
            {
                mThisNode = node;
            }

            if (mThisNode == null)
            {
                throw new COMException(Sr.eProjVarRemoved());
            }

            // Runs the lazy getters: blank caches are filled from the XML, but a non-blank cached
            // string stays as it is, so Refresh does not replace it.
            mValue = this.Value;
            mName = this.Name;
        }

        public string Name
        {
            get
            {
                // A whitespace-only name counts as unloaded and is re-read on each access; a
                // missing name element leaves the cache unchanged.
                if ((string.IsNullOrWhiteSpace(mName)) && mThisNode != null)
                {
                    XmlNode nameNode = mThisNode["name"];
                    if (nameNode != null)
                    {
                        mName = nameNode.InnerText;
                    }
                }
                return mName;
            }
            set
            {
                VerifyModifyConfigPermission();
                // Outside add mode an equal string is a no-op; e.g. setting "A" when the name is
                // already "A" writes nothing and leaves IsModified false.
                if (mName != value || mAddMode)
                {
                    mName = value;
                    if (mThisNode != null)
                    {
                        XmlNode nameNode = mThisNode["name"];
                        if (nameNode == null)
                        {
                            // The missing child element is created on demand; if the helper
                            // returns null, only the cache changes and nothing is flagged.
                            nameNode = CXmlHelpers.CreateChildXmlNode(in mThisNode, "name");
                        }
                        if (nameNode != null)
                        {
                            nameNode.InnerText = value;
                            mIsModified = true;
                        }
                    }
                }
            }
        }
        public string Value
        {
            get
            {
                // Same lazy rule as Name: the cached value is read from the value element only
                // while it is blank.
                if ((string.IsNullOrWhiteSpace(mValue)) && mThisNode != null)
                {
                    XmlNode valueNode = mThisNode["value"];
                    if (valueNode != null)
                    {
                        mValue = valueNode.InnerText;
                    }
                }
                return mValue;
            }
            set
            {
                VerifyModifyConfigPermission();
                if (mValue != value || mAddMode)
                {
                    mValue = value;
                    if (mThisNode != null)
                    {
                        XmlNode valueNode = mThisNode["value"];
                        if (valueNode == null)
                        {
                            valueNode = CXmlHelpers.CreateChildXmlNode(in mThisNode, "value");
                        }
                        if (valueNode != null)
                        {
                            valueNode.InnerText = value;
                            mIsModified = true;
                        }
                    }
                }
            }
        }

        private void VerifyModifyConfigPermission()
        {
            // Goes through Config, so with a null parent the eObjDestoyed COMException comes
            // before any permission request.
            Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        private void VerifyDestroyed()
        {
            if (this.mParent == null)
            {
                throw new COMException(Sr.eObjDestoyed());
            }
        }

        public IProjectVariables Parent
        {
            get
            {
                VerifyDestroyed();
                return mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                VerifyDestroyed();
                return mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                VerifyDestroyed();
                return mParent.Connection;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                VerifyDestroyed();
                return mParent.Config;
            }
        }

        /// <summary>
        /// Removes the element from its XML parent and this object from the collection's items.
        /// </summary>
        public void Delete()
        {
            // The permission request comes first, so no XML or collection change happens before it
            // has run; mThisNode must be non-null.
            VerifyModifyConfigPermission();
            var parent = mThisNode.ParentNode;
            CXmlHelpers.DeleteXmlNode(in parent, in mThisNode);
            mIsModified = true;
            // Only the collection entry goes; mParent is kept, so the object's accessors still
            // work after deletion.
            mParent.Remove(this);
        }

        public void Refresh()
        {
            // Refresh repeats Set with the element already held.
            VerifyDestroyed();
            DoRefresh();
        }

        private void DoRefresh()
        {
            Set(mThisNode, false);
        }

        public void Save()
        {
            throw new NotImplementedException(Sr.notImplemented());
        }
    }
}

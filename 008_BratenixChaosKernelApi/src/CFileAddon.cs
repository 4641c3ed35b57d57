using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>Class CFileAddon</summary>
    [ComVisible(false)]
    public class CFileAddon : IFileAddon
    {
        public const string XmlNodeName = "fileAddon";

        private bool m_bIsNew;

        /// <summary>The m_ ob parent</summary>
        private CFileAddons m_obParent;
        /// <summary>The m_ node TMP</summary>
        private XmlNode m_NodeTmp;
        /// <summary>The m_ is modified</summary>
        private bool m_bIsModified;

        /// <summary>The m_ strExtension</summary>
        private string m_strExtension = String.Empty;
        /// <summary>The m_ strDescription</summary>
        private string m_strDescription = String.Empty;

        #region construct

        /// <summary>Initializes a new instance of the CFileAddon class.</summary>
        /// <param name="parent">The parent.</param>
        /// <param name="thisNode">The object XML node.</param>
        public CFileAddon(in CFileAddons parent, in XmlNode thisNode)
        {
            // A loaded add-on is marked as not new, so its setters write to the XML only when a
            // value actually changes.
            m_bIsNew = false;

            m_obParent = parent;
            m_NodeTmp = thisNode;

            //	read from node
            this.Set(m_NodeTmp, false);

            //	initialize members
            m_bIsModified = false;
        }

        /// <summary>Initializes a new instance of the CFileAddon class.</summary>
        /// <param name="parent">The parent.</param>
        /// <param name="thisNode">The object XML node.</param>
        public CFileAddon(in CFileAddons parent, in XmlNode thisNode, in string extension)
        {
            // Marking the instance as new makes the Extension and Description setters below write
            // to the XML even when the value is unchanged, so a new node gets both child elements.
            m_bIsNew = true;

            m_obParent = parent;
            m_NodeTmp = thisNode;
            
            this.Set(m_NodeTmp, false);

            //	set new XML node
            this.Extension = extension;
            // Reassigning the description read from the node creates the description element if it
            // is missing; it also asks for config modify rights.
            this.Description = m_strDescription;

            //	initialize members
            m_bIsModified = false;
        }

        /// <summary>Asserts this instance.</summary>
        /// <exception cref="System.Runtime.InteropServices.COMException"> OLEDocuFLOW severe error: Not contained in a metadata file addon list.</exception>
        private void Assert()
        {
            if (m_obParent == null)
            {
                throw new COMException(Exceptions.Text("ERROR_CHILD_IS_ROOT"));
            }
        }
        #endregion construct

        /// <summary>Determines whether [is valid extension] [the specified string ext].</summary>
        /// <param name="strExt">The string ext.</param>
        /// <returns>System.Boolean.</returns>
        public static bool IsValidExtension(in string extension)
        {
            // An extension must be non-blank and is stored without a leading dot, e.g. "docx" is
            // accepted and ".docx" rejected.
            return (!string.IsNullOrWhiteSpace(extension)) && (extension[0] != '.');
        }

        #region properties

        /// <summary>Gets the parent.</summary>
        /// <value>The parent.</value>
        /// <exception cref="System.Runtime.InteropServices.COMException">OLEDocuFLOW severe error: Not contained in a metadata file addon list.</exception>
        public IFileAddons Parent
        {
            get
            {
                this.Assert();
                return m_obParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                this.Assert();
                return m_obParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                this.Assert();
                return m_obParent.Connection;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                this.Assert();
                return m_obParent.Config;
            }
        }

        /// <summary>Gets or sets the extension.</summary>
        /// <value>The extension.</value>
        public string Extension
        {
            get
            {
                // A blank cached value is reloaded from the node on each read, so an empty
                // extension is never cached.
                if((string.IsNullOrWhiteSpace(m_strExtension)) && (m_NodeTmp != null))
                {
                    XmlNode objNode = m_NodeTmp[ChaosKernel.KeyFileExtension];
                    if(objNode != null)
                    {
                        m_strExtension = objNode.InnerText;
                    }
                }
                return m_strExtension;
            }
            set
            {
                // Every write first requests config modify rights, which throws if they cannot be
                // obtained; nothing is changed in that case.
                this.WritePrecheck();
                
                //	changes string
                if((m_strExtension != value) || (m_bIsNew == true))
                {
                    m_strExtension = value;
                    if(m_NodeTmp != null)
                    {
                        //	apply to XML DOM in the background; infer value from node if available.
                        XmlNode objNode = m_NodeTmp[ChaosKernel.KeyFileExtension];
                        if(objNode == null)
                        {
                            // Missing child elements are created on first write, so a bare add-on
                            // node gains its extension element here.
                            objNode = CXmlHelpers.CreateChildXmlNode(in m_NodeTmp, ChaosKernel.KeyFileExtension);
                        }
                        if(objNode != null)
                        {
                            objNode.InnerText = value;

                            //	set modified flag
                            m_bIsModified = true;
                        }
                    }
                }
            }
        }

        /// <summary>Gets or sets the description.</summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                if((string.IsNullOrWhiteSpace(m_strDescription)) && (m_NodeTmp != null))
                {
                    XmlNode objNode = m_NodeTmp[ChaosKernel.KeyFileDescription];
                    if(objNode != null)
                    {
                        m_strDescription = objNode.InnerText;
                    }
                }
                return m_strDescription;
            }
            set
            {
                WritePrecheck();

                //	changes string
                if((m_strDescription != value) || m_bIsNew)
                {
                    m_strDescription = value;
                    if(m_NodeTmp != null)
                    {
                        //	apply to XML DOM in the background; infer value from node if available.
                        XmlNode objNode = m_NodeTmp[ChaosKernel.KeyFileDescription];
                        if(objNode == null)
                        {
                            objNode = CXmlHelpers.CreateChildXmlNode(in m_NodeTmp, ChaosKernel.KeyFileDescription);
                        }
                        if(objNode != null)
                        {
                            objNode.InnerText = value;
                            m_bIsModified = true;
                        }
                    }
                }
            }
        }
        #endregion properties
        void WritePrecheck()
        {
            // Rights are checked on the config's parent, where canModifyConfig is granted only at
            // the project root.
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }
        public void Delete()
        {
            WritePrecheck();

            // This detaches the XML node only; the object stays in its parent collection, and the
            // change is recorded through m_bIsModified.
            CXmlHelpers.DeleteXmlNode(m_NodeTmp.ParentNode, m_NodeTmp);
            m_bIsModified = true;
        }

        /// <summary>Updates add-on from Metadata File.</summary>
        public void Refresh()
        {
            this.Assert();
            this.SetHelper();
        }

        /// <summary>Resets the is modified.</summary>
        public void ResetIsModified()
        {
            m_bIsModified = false;
        }

        /// <summary>Gets a value indicating whether this instance is modified.</summary>
        /// <value><c>true</c> if this instance is modified; otherwise, <c>false</c>.</value>
        public bool IsModified
        {
            get
            {
                return m_bIsModified;
            }
        }

        /// <summary>Sets the specified node.</summary>
        /// <param name="node">The node.</param>
        /// <param name="notify">if set to <c>true</c> [notify].</param>
        public void Set(in XmlNode node, bool notify)
        {
            //	make sure this instance is attached to a valid XML node.
            if(m_NodeTmp == null)
            {
                m_NodeTmp = node;
            }
            if(m_NodeTmp == null)
            {
                throw new COMException(Exceptions.Text("ERRROR_SET_ADD_ON_MEMBERS_FAILED"));
            }
            //	set properties
            m_strExtension = this.Extension;
            m_strDescription = this.Description;
        }

        /// <summary>Sets the helper.</summary>
        private void SetHelper()
        {
        }
    }
}

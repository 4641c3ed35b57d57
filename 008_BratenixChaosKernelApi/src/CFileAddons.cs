/*
 * Holds the file add-on list of a document type, with each item being a CFileAddon over an XML
 * node. Add checks the parent and asks the config's parent for the canModifyConfig right. It then
 * rejects a bad or already listed extension and appends the new entry. The modified state is the
 * list's own flag combined with every item's flag, and ResetIsModified clears both levels. CopyTo
 * merges into another list by extension. Items are cast to CFileAddon throughout, so the list must
 * hold only that type.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CFileAddons : System.Collections.ObjectModel.Collection<IFileAddon>, IFileAddons
    {
		public const string XmlNodeName = "fileAddons";

		/// <summary>The m_ ob parent</summary>
		private CDocumentType m_obParent;
		/// <summary>The m_ node TMP</summary>
		private XmlNode m_NodeTmp;

		/// <summary>The m_ is modified</summary>
		private bool m_bIsModified;

        #region construct

        public CFileAddons(in CDocumentType parent, in XmlNode thisNode)
        {
            m_obParent = parent;
            m_NodeTmp = thisNode;

            //	initialize members
            m_bIsModified = false;
        }

		public IDocumentType Parent
        {
			get
			{
				Assert();
				return m_obParent;
			}
		}

		public IDocManager DocManager
        {
			get
			{
				Assert();
				return m_obParent.DocManager;
			}
		}

		public IMetadataConfig Config
        {
			get
			{
				Assert();
				return m_obParent.Config;
			}
		}

		public IConnection Connection
        {
			get
			{
				Assert();
				return m_obParent.Connection;
			}
		}

		public void ResetIsModified()
        {
			m_bIsModified = false;
			// Items are cleared too, so IsModified reads false right after this call.
			foreach(IFileAddon objListItem in this.Items)
            {
				var item = (CFileAddon)objListItem;
				item.ResetIsModified();
			}
		}

		public bool IsModified
        {
			get
			{
				// The list's own flag is checked first. Otherwise the first modified item found
				// makes the result true.
				if(m_bIsModified)
                {
					return true;
				}

				foreach(IFileAddon l in this.Items)
                {
					var item = (CFileAddon)l;
					if(item.IsModified)
						return true;
				}
				return false;
			}
		}

        /// <summary>Asserts this instance.</summary>
        /// <exception cref="System.Runtime.InteropServices.COMException">Der Parent ist kein Folder.</exception>
        private void Assert()
        {
            if (m_obParent == null)
            {
                throw new COMException(Exceptions.Text("ERROR_CHILD_IS_ROOT"));
            }
        }
        #endregion construct

        void WritePrecheck()
        {
            // RequestPermission throws a COMException when the right can't be obtained even after
            // a refresh. This stops Add before anything changes.
            this.Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }
        public IFileAddon Add(string Extension)
        {
            this.Assert();

            this.WritePrecheck();

            // An empty or whitespace extension, or one starting with a dot such as ".docx", fails.
            // So does "DOCX" when "docx" is already listed, because Find ignores case. Both cases
            // raise the same "already exists" error.
            if(!CFileAddon.IsValidExtension(in Extension) || this.Find(Extension) != null)
            {
                throw new COMException(Exceptions.Text("ERROR_SET_ADD_ON_ALREADY_EXISTS"));
            }

            var obFileAddon = NewFileAddon(in Extension);

            // This appends to the inner list directly, so Collection<T>'s InsertItem override
            // point is not run.
            DoAdd(obFileAddon, true);

            return obFileAddon;
        }

        /// <summary>Finds the specified s extension to find.</summary>
        /// <param name="SExtensionToFind">The s extension to find.</param>
        /// <returns>IFileAddon.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">OLEDocuFLOW severe error: Not contained in a metadata file addon list.</exception>
        public IFileAddon Find(String ExtToFind)
        {
            this.Assert();

            foreach(IFileAddon l in this.Items)
            {
                // The comparison is ordinal and ignores case, and the first match in list order is
                // returned.
                if(l.Extension.Equals(ExtToFind, StringComparison.OrdinalIgnoreCase))
                {
                    return l;
                }
            }
            return null;
        }

        /// <summary>Refreshes folder from wherever.</summary>
        public void Refresh()
        {
            Assert();
            // reload from disk
            DoOpen(true);
        }

        public void Open()
        {
            // Unlike Refresh, this makes no parent check before opening.
            DoOpen(false);
        }

        private void DoAdd(CFileAddon obNewOfficeAddOn, bool bNotify)
        {
            this.Items.Add(obNewOfficeAddOn);
        }

        public bool ConfigFileHasChanged()
        {
            this.Assert();

            var objConfigLocal = this.Config as CMetadataConfig;

            // A config that is missing or is not a CMetadataConfig counts as changed.
            return (objConfigLocal == null) || objConfigLocal.ConfigFileHasChanged();
        }

        public void CopyTo(IFileAddons Destination)
        {
            CFileAddon obFileAddOnThis;
            IFileAddon obFileAddOnDest;

            foreach(IFileAddon l in this.Items)
            {
                obFileAddOnThis = (CFileAddon)l;

                // A destination entry whose extension matches, ignoring case, is reused. Otherwise
                // Destination.Add creates one, which needs its own canModifyConfig right and
                // throws on an invalid extension.
                obFileAddOnDest = Destination.Find(obFileAddOnThis.Extension);
                if(obFileAddOnDest == null)
                {
                    obFileAddOnDest = Destination.Add(obFileAddOnThis.Extension);
                }
                // The description is copied in both cases and overwrites any description already
                // in the destination.
                obFileAddOnDest.Description = obFileAddOnThis.Description;
            }
        }
	}
}

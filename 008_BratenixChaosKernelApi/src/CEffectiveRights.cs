using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	/// <summary>Class CEffectiveRights</summary>
	[ComVisible(false)]
	public class CEffectiveRights : Collection<bool>, IEffectiveRights
    {
		private CFolderItem m_obParent;
		private CMdFile m_obMdFile;

		/// <summary>
		/// Cached permission values, indexed by PermissionType; only meaningful for indexes whose
		/// bit in m_obOpenFlags is set.
		/// </summary>
		private CPermissionFlags m_obFlags = new CPermissionFlags();
		/// <summary>
		/// Marks which permissions have already been evaluated; OpenOneHelper(index) computes a
		/// value once and then reuses it until this is cleared.
		/// </summary>
		private CPermissionFlags m_obOpenFlags = new CPermissionFlags();

		private CAccessPermissions m_Perms; ///< a helper class

        #region construct

        /// <summary>Initializes a new instance of the CEffectiveRights class.</summary>
        /// <param name="parent">The parent.</param>
        /// <param name="mdfile">The mdfile.</param>
        public CEffectiveRights(in CDiskFolder parent, in CMdFile mdfile)
		{
			// Each constructor overload captures a different parent kind; all store it as the
			// common CFolderItem so every rights check goes through one path.
			m_Perms = new CAccessPermissions(parent);
			m_obParent = parent;
			m_obMdFile = mdfile;
		}

		/// <summary>Initializes a new instance of the CEffectiveRights class.</summary>
		/// <param name="parent">The parent.</param>
		/// <param name="mdfile">The mdfile.</param>
		public CEffectiveRights(in CDocument parent, in CMdFile mdfile)
		{
			m_Perms = new CAccessPermissions(parent);
			m_obParent = parent;
			m_obMdFile = mdfile;
		}

		public CEffectiveRights(in CJob parent, in CMdFile mdfile)
		{
			m_Perms = new CAccessPermissions(parent);
			m_obParent = parent;
			m_obMdFile = mdfile;
		}

		public CEffectiveRights(in CShellFolder parent)
		{
			m_Perms = new CAccessPermissions(parent);
			m_obParent = parent;
			//nullify member m_obMdFile as it is an output variable. shell folder does not have metadata.
			m_obMdFile = null;
		}
        #endregion construct

        #region properties

        /// <summary>Gets the th obj parent.</summary>
        /// <value>The th obj parent.</value>
        /// <exception cref="System.Runtime.InteropServices.COMException">An item has been deleted from the file system.</exception>
        public IFolderItem Parent
        {
			get
			{
				Assert();
				return m_obParent.GetThis();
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

		public IConnection Connection
        {
			get
			{
				Assert();
				return m_obParent.Connection;
			}
		}

        #endregion properties

        /// <summary>Updates effective rights from wherever.</summary>
        public void Refresh()
        {
			Assert();
			Open(true);
		}

		/// <summary>Opens this instance.</summary>
		public void Open()
        {
			Open(false);
		}

        private void Open(bool force)
		{
			// Clearing the evaluated marks first makes the next lookup of each permission query
			// the permission helpers again instead of returning a cached value.
			m_obOpenFlags.ClearAll();
			CPermissionFlags obDesiredFlags = new CPermissionFlags();
			obDesiredFlags.SetAll();
			Open(obDesiredFlags, force);
		}

		/// <summary>Opens the specified flags.</summary>
		/// <param name="flags">The flags.</param>
		/// <param name="force">if set to <c>true</c> [force].</param>
		private void Open(in CPermissionFlags flags, bool force)
        {
			// The flag set is replaced only when it differs from the requested one, so an Open
			// with an unchanged set does nothing.
			if(!(m_obFlags.Equals(flags)))
            {
				m_obFlags = flags;
				if(force)
                {
					OpenOneHelper();
				}
			}
		}

        private void OpenOneHelper()
		{
		}

		/// <summary>Gets the permission.</summary>
		/// <param name="index">The index.</param>
		/// <returns>System.Boolean.</returns>
		/// <exception cref="System.Runtime.InteropServices.COMException">Ungültiger Index</exception>
		public bool GetPermission(PermissionType index)
		{
			Assert();
			// Valid indexes are 0 to 16, below NumberOfPermissionTypes, the bound Category also loops to.
			if((int)index < 0 || (int)index >= (int)PermissionType.NumberOfPermissionTypes)
            {
				throw new COMException("Ungültiger Index");
			}
			OpenOneHelper(index);
			return m_obFlags[index];
		}

		/// <summary>Gets the <see cref="bool"/> at the specified index.</summary>
		/// <value></value>
		public bool this[PermissionType index] // index is not int
        {
			get
			{
				return GetPermission(index);
			}
		}

		/// <summary>Gets if user has given permission.</summary>
		/// <param name="permissionType">Index of permission to check.</param>
		/// <returns>True if permission is set or false if not.</returns>
		/// <exception cref="System.Runtime.InteropServices.COMException">Ungültiger Index</exception>
		public bool HasPermission(PermissionType Index)
        {
			Assert();
			if((int)Index < 0 || (int)Index >= (int)PermissionType.NumberOfPermissionTypes)
            {
				throw new COMException("Ungültiger Index");
			}
			OpenOneHelper(Index);
			return m_obFlags[Index];
		}

		/// <summary>Requests ownership of taking gives permission.</summary>
		/// <param name="permissionType">Index of permission to check.</param>
		/// <exception cref="System.Runtime.InteropServices.COMException">Ungültiger Index</exception>
		/// <exception cref="System.Runtime.InteropServices.COMException">Die Berechtigung "{0}" konnte nicht geholt werden.</exception>
		public void RequestPermission(PermissionType Index)
		{
			Assert();
			if((int)Index < 0 || (int)Index >= (int)PermissionType.NumberOfPermissionTypes)
            {
				// report as permission access issue.
				throw new COMException("Ungültiger Index");
			}
			OpenOneHelper(Index);
			// A false result may be stale, so the rights are reopened once and the permission
			// re-evaluated before giving up with an exception.
			if(m_obFlags[Index] == false)
            {
				Open(true);
				OpenOneHelper(Index);
				if(m_obFlags[Index] == false)
                {
					// report as permission access issue.
					throw new COMException(String.Format("Die Berechtigung \"{0}\" konnte nicht geholt werden.", CPermissionClassification.GetPermissionDescr(Index)));
				}
			}
		}

		/// <summary>Categories the specified permission category.</summary>
		/// <param name="Index">The permission category.</param>
		/// <returns>ThreeStateType.</returns>
		public ThreeStateType Category(PermissionCategory Index)
		{
			Assert();
			// tsOff == 0 == No category member one
			// tsPartial = -1 == partial permsissions
			// tsOn = 1 == all permissions to Index
			ThreeStateType result = ThreeStateType.tsOff;
			bool denied = false;
			// Counts every permission whose category value is at or below Index. The first granted
			// one sets tsOn; a later denied one returns tsPartial. A grant after an earlier denial
			// also returns tsPartial.
			for(int I = 0; I < (int)PermissionType.NumberOfPermissionTypes; I++)
            {
				PermissionType J = (PermissionType)(I);
				if((int)CPermissionClassification.GetCategoryStatic(J) <= (int)Index)
                {
					OpenOneHelper(J);
					if((m_obFlags[J]) && (result == 0))
                    {
						if(denied)
                        {
							return ThreeStateType.tsPartial;
						}
						result = ThreeStateType.tsOn;
						// wait for other conditions
					}
                    else if((m_obFlags[J] == false) && (result == ThreeStateType.tsOn))
                    {
						return ThreeStateType.tsPartial;
					}
                    else if(m_obFlags[J] == false)
                    {
						denied = true;
					}
				}
			}
			return result;
		}

        public CFolderItem GetParentO()
        {
			return m_obParent;
		}

		/// <summary>Asserts this instance.</summary>
		/// <exception cref="System.Runtime.InteropServices.COMException">Der Parent ist kein Folder.</exception>
		private void Assert()
        {
			if(m_obParent == null)
            {
				throw new COMException("Der Parent ist kein Folder.");
			}
		}

		private void OpenOneHelper(PermissionType Index)
		{
			// The evaluated mark is set before the lookup, so a lookup that throws still leaves
			// the index marked as done, holding its previous value.
			if(!m_obOpenFlags[Index])
            {
				m_obOpenFlags[Index] = true;
				switch(Index)
                {
					case PermissionType.canCreateFolder:
					case PermissionType.canCreateDocument:
					case PermissionType.canCreateJob:
						// All three create rights come from the single add-item check, so they are
						// always equal.
						m_obFlags[Index] = m_Perms.CanAddItem();
						break;

					case PermissionType.canRead:
						m_obFlags[Index] = m_Perms.CanRead();
						break;

					case PermissionType.canModify:
					case PermissionType.canRename:
						m_obFlags[Index] = m_Perms.CanModify();
						break;

					case PermissionType.canDelete:
						m_obFlags[Index] = m_Perms.CanDelete();
						break;

					// permissions have no access per SDK.
					case PermissionType.canReadPermissions:
					case PermissionType.canModifyPermissions:
					case PermissionType.canTakeOwnership:
						{
							m_obFlags[Index] = false;
							break;
						}

					// With no metadata file, as for shell folders, no metadata permission is
					// granted.
					case PermissionType.canReadMetadata:
						{
							if(m_obMdFile != null)
                            {
								m_obFlags[PermissionType.canReadMetadata] = m_obMdFile.CanRead();
							}
							else
                            {
								m_obFlags[PermissionType.canReadMetadata] = false;
							}
							break;
						}

					case PermissionType.canModifyMetadata:
						{
							if(m_obMdFile != null)
                            {
								// A metadata file that does not exist yet can be written if a file
								// may be added to the parent's folder.
								if(m_obMdFile.Exists)
                                {
									m_obFlags[PermissionType.canModifyMetadata] = !m_obMdFile.GetIsReadOnly() && (m_obMdFile.CanWrite());
								}
								else
                                {
									var f = (CDiskFolder)(GetParentO().Folder);
									m_obFlags[PermissionType.canModifyMetadata] = f.CanAddFile();
								}
							}
							else
                            {
								m_obFlags[PermissionType.canModifyMetadata] = false;
							}
							break;
						}

					case PermissionType.canReadConfig:
						{
							// Config rights are granted only at the project root; every other
							// folder type yields false.
							if(GetParentO().GetFolderO().FolderType == FolderType.fldrProjectRoot)
                            {
								var cfg = (CMetadataConfig)(GetParentO().Config);
								m_obFlags[PermissionType.canReadConfig] = cfg.CanRead();
							}
							else
                            {
								// outside OLEDocuFLOW root, no permissions granted
								m_obFlags[PermissionType.canReadConfig] = false;
							}
							break;
						}

					case PermissionType.canModifyConfig:
						{
							if(GetParentO().GetFolderO().FolderType == FolderType.fldrProjectRoot)
                            {
								var cfg = (CMetadataConfig)(GetParentO().Config);
								m_obFlags[PermissionType.canModifyConfig] = !cfg.GetIsReadOnly() && (cfg.CanWrite());
							}
							else
                            {
								// outside OLEDocuFLOW root, no permissions granted
								m_obFlags[PermissionType.canModifyConfig] = false;
							}
							break;
						}
				}
			}
		}
	}
}

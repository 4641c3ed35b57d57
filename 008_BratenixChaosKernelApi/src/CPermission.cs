/*
 * Represents one permission entry owned by a CPermissions collection; it reaches the document
 * manager and connection by delegating through that parent. The single field mParent also marks
 * whether the object is still usable. CheckDestroyed raises a COMException whenever mParent is
 * null, and the Parent, DocManager and Connection getters call it before they dereference the
 * field.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	/// <summary>
	/// ComVisible(false) keeps the class itself out of COM registration.
	/// </summary>
	[ComVisible(false)]
	public class CPermission : IPermission
	{
		private CPermissions mParent;

		public CPermission(in CPermissions parent)
		{
			this.mParent = parent;
		}

		private void CheckDestroyed()
		{
			// A null parent, including one passed to the constructor, makes every parent-backed
			// getter throw at once.
			if (this.mParent == null)
			{
				throw new COMException(Sr.eObjDestoyed());
			}
		}

		public bool this[PermissionType Index]
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }
		}

		public IPermissions Parent
		{
			get
			{
				CheckDestroyed();
				return this.mParent;
			}
		}

		public IDocManager DocManager
		{
			get
			{
				this.CheckDestroyed();
				return this.mParent.DocManager;
			}
		}

		public IConnection Connection
		{
			get
			{
				this.CheckDestroyed();
				return this.mParent.Connection;
			}
		}

		public IFolderItem FolderItem
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }

		}

		public IGroup Group
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }
		}

		public bool IsModified
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }
		}

		public IPermissionPermission Permission
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }
		}

		public IPermissionCategory Category
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }
		}

		public void Delete()
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		/// <summary>
		/// The body is empty, so Refresh succeeds even when the parent is null.
		/// </summary>
		public void Refresh()
		{
		}

		public void Save()
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		public void SetFull()
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		public void SetModify()
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		public void SetNone()
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		public void SetRead()
		{
			throw new NotImplementedException(Sr.notImplemented());
		}
	}
}

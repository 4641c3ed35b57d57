/*
 * Keeps boolean values in a plain Collection with inherited integer indexing, and declares a
 * PermissionType-keyed indexer to meet the IPermissionPermission contract.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CPermissionPermission : Collection<bool>, IPermissionPermission
	{
		public CPermissionPermission()
		{
		}

		public bool this[PermissionType index]
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }
			set { throw new NotImplementedException(Sr.notImplemented()); }
		}
	}
}

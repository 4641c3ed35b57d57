/*
 * Stores ThreeStateType values in an ordinary Collection, so it inherits integer-indexed Add,
 * Insert and access, and it declares an indexer keyed by PermissionCategory to satisfy
 * IPermissionCategory.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CPermissionCategory : Collection<ThreeStateType>, IPermissionCategory
	{
		public CPermissionCategory()
		{
		}

		public ThreeStateType this[PermissionCategory index]
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }
			set { throw new NotImplementedException(Sr.notImplemented()); }
		}
	}
}

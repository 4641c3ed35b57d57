/*
 * Base search criterion holding an optional parent criterion. Its Matches throws
 * NotImplementedException, so a subclass has to override it before a criterion can be evaluated.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CSearchCriteria :
		ISearchCriteria
	{
		private ISearchCriteria mParent;

		public CSearchCriteria()
		{
			mParent = null;
		}

		public ISearchCriteria
		Parent {
			get
			{
				return mParent;
			}

			set
			{
				mParent = value;
			}
		}

		public virtual bool Matches(IFolderItem Item)
		{
			throw new NotImplementedException("NOT_IMPLEMENTED");
		}
	}
}

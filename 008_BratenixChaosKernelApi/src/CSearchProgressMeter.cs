/*
 * Progress meter for searches whose result, cancel flag and item-found callback all throw
 * NotImplementedException, both when read and when written or called.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CSearchProgressMeter :
		ISearchProgressMeter
	{
		public CSearchProgressMeter()
		{
		}

		public ISearchResult
		SearchResult
		{
			get
			{
				throw new NotImplementedException("NOT_IMPLEMENTED");
			}
			set
			{
				throw new NotImplementedException("NOT_IMPLEMENTED");
			}
		}

		public bool
		Cancel
		{
			get
			{
				throw new NotImplementedException("NOT_IMPLEMENTED");
			}
			set
			{
				throw new NotImplementedException("NOT_IMPLEMENTED");
			}
		}

		public void
		OnItemsFound( int Count )
		{
			throw new NotImplementedException("NOT_IMPLEMENTED");
		}
	}
}

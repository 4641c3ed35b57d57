/*
 * Criterion that holds an ordered list of child criteria, appended with Add and read by index. Add
 * does not set a child's Parent, and Matches is inherited unchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CSearchCriterias : CSearchCriteria, ISearchCriterias
	{
		protected Collection<ISearchCriteria> mItems
						= new Collection<ISearchCriteria>();

		public CSearchCriterias() : base() { }

		public ISearchCriteria this[int index]
		{
			get
			{
				// An out-of-range index is reported through NotImplementedException carrying the
				// index-out-of-bounds message.
				if( ( index < 0) || ( index >= mItems.Count ) )
				{
					throw new NotImplementedException (
						ErrorMessages.IndexOutOfBounds()
						);
				}

				return mItems[index];
			}
		}

		public void Add( ISearchCriteria Criteria )
			{ mItems.Add( Criteria ); }

		public int Count
			{ get { return mItems.Count; } }
	}
}

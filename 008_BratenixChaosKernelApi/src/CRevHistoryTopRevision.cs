/*
 * Top revision that stands after the stored revisions. Deleting it instead promotes the newest
 * stored revision: that revision's values are copied into the parent metadata, and the revision is
 * then deleted.
 */
using System;
using System.Runtime.InteropServices;


namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CRevHistoryTopRevision : CRevHistoryRevision
	{
		private CRevHistoryRevisions mStruct;

		public CRevHistoryTopRevision( CRevHistoryRevisions parent )
			: base( in parent )
		{
			mStruct = parent;
		}

		/************************************
		 *	DoDelete
		 ************************************/
		protected override void
		DoDelete()
		{
			// Count includes the top, so a value above 1 means a stored revision exists. With
			// three stored revisions, Count is 4, count is 3, and index 2 selects the last stored
			// one; with none, the call throws.
			if ((mStruct != null) && (mStruct.Count > 1))
			{
				int count = mStruct.Count - 1;
				int index = count - 1;
				CRevHistoryRevision toRev = mStruct.GetAt( index );
				IRevHistoryValues srcValues = toRev.Values;

				CMetadata parentConfig = GetHistoryO().GetParentO();

				CRevHistoryTypes srcArray = GetHistoryO().GetTypesO();
				int size = srcArray.Count;

				for (int item = 0; item < size; item++)
				{
					IMetaType type = srcArray.GetItem( item );
					parentConfig[ type ].Value = srcValues[ type ].Value;
				}

				toRev.Delete();
			}
			else
				throw new System.NotImplementedException( ErrorMessages.SunkError() );
		}

		public void Destroy( bool dtorCall, bool fromParent )
		{
			String message = "DESTROY_INVALID";
			throw new System.NotImplementedException( message );
		}
	}
}

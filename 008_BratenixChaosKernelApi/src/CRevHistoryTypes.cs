/*
 * Holds the history's metadata types and keeps them in step with the parent metadata's type list
 * on Open or Refresh. Lookups go by position, by tag ignoring case, or by object identity through
 * HasType; CopyTo in the revision list relies on these to map types between histories. Most
 * members throw through CheckInBounds once the parent history is null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CRevHistoryTypes :
		Collection<IMetaType>,
		IRevHistoryTypes
	{
		private CRevHistory mHistory;

		public CRevHistoryTypes( in CRevHistory parent )
			: base()
		{
			mHistory = parent;
		}

		private void CheckInBounds()
		{
			if (mHistory == null)
				throw new COMException( ErrorMessages.SunkError() );
		}

		/************************************************
		 *	IRevHistoryTypes
		 ************************************************/
		public IMetaType GetItem( int index )
		{
			CheckInBounds();
			return GetAt( index );
		}

		public IMetaType
		GetAt( int index )
		{
			// The range is strictly 0 to Count - 1; unlike the revision list, there is no extra
			// slot.
			if ((index < 0) || (index >= Items.Count))
				throw new COMException( ErrorMessages.IndexOutOfBounds() );

			return Items[index];
		}

		public IRevHistory
		Parent
		{
			get
			{
				CheckInBounds();
				return mHistory;
			}
		}

		public IDocManager
		DocManager
		{
			get
			{
				CheckInBounds();
				return mHistory.DocManager;
			}
		}

		public IConnection
		Connection
		{
			get
			{
				CheckInBounds();
				return mHistory.Connection;
			}
		}

		public IMetadata
		Metadata
		{
			get
			{
				CheckInBounds();
				return mHistory.Parent;
			}
		}

		public IMetaType
		Find( String Tag )
		{
			CheckInBounds();
			foreach (IMetaType type in Items)
			{
				if (String.Compare( Tag, type.Tag, StringComparison.OrdinalIgnoreCase ) == 0)
					return type;
			}

			return null;
		}

		public bool
		HasType(IMetaType MetaType)
		{
			// Collection.IndexOf uses the default equality comparer, so this compares object
			// identity unless the type overrides Equals.
			return (Items.IndexOf(MetaType) != (-1));
		}

		public void
		Refresh()
		{
			CheckInBounds();
			DoRefresh( true );
		}

		public void
		Open()
		{
			// Skips CheckInBounds and passes notify false.
			this.DoRefresh( false );
		}

		private CMetadata
		GetParentConfig()
		{
			CheckInBounds();

			return mHistory.GetParentO();
		}

		protected virtual void
		DoRefresh( bool notify )
		{
			Collection<IMetaType> srcList = new Collection<IMetaType>();
			GetParentConfig().GetTypeList( srcList, true );

			// Iterates over a copy, because removing from Items while enumerating it would throw.
			foreach (IMetaType type in new List<IMetaType>( Items ))
			{
				if (srcList.IndexOf( type ) == (-1))
					Items.Remove( type );
			}

			// New types are appended in source order while existing ones keep their place, so this
			// order can differ from the source list's.
			foreach (IMetaType type in srcList)
			{
				if (Items.IndexOf( type ) == (-1))
					ManualInsert( type, notify );
			}
		}

		private void
		ManualInsert( in IMetaType type, bool notify )
		{
			Items.Add( type );
		}
	}
}

/*
 * Holds the values of one revision, one entry per metadata type; the owning revision supplies the
 * ini section, revision id and history they use. Indexing by int goes by position, and indexing by
 * a metadata type goes by reference identity through Find. IsModified rolls up the values' flags,
 * and Save saves each value before clearing only the collection's flag. Destroy clears the items
 * and drops the revision, after which most members throw through CheckInBounds.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CRevHistoryValues :
		Collection<IRevHistoryValue>,
		IRevHistoryValues
	{
		private CRevHistoryRevision mRevision;
		private bool mModified;

		public CRevHistoryValues( in CRevHistoryRevision parent )
			: base()
		{
			mRevision = parent;
			mModified = false;
		}

		public void Destroy( bool dtorCall = false, bool fromParent = false)
		{
			// Guarded, so a second call does nothing.
			if (mRevision != null)
			{
				Items.Clear();
				mRevision = null;
			}
		}

		private void CheckInBounds()
		{
			if (mRevision == null)
				throw new COMException( ErrorMessages.SunkError() );
		}

		// IRevHistoryValues
		public new IRevHistoryValue this[ object index ]
		{
			get
			{
				return GetItem( in index );
			}
		}

		public IRevHistoryValue
		GetItem( in object index )
		{
			CheckInBounds();
			// Anything other than an int, or a type object that Find matches, ends in the
			// unrecognized-index error; that includes a boxed long or an unmatched type.
			if (index is int)
			{
                Int32 id = Convert.ToInt32(index);
				return GetAt( id );
			}
			else if (index is IMetaType)
			{
				IMetaType type = index as IMetaType;
				CRevHistoryValue thisValue = Find( in type );
				if (thisValue != null)
					return thisValue;
			}
			else if (index is CMetaType)
			{
				IMetaType type = index as CMetaType;
				CRevHistoryValue thisValue = Find( in type );
				if (thisValue != null)
					return thisValue;
			}
			throw new COMException( String.Format( ErrorMessages.MessageFormat(), "UNRECOGNIZED_INDEX" ) );
		}

		private CRevHistoryValue
		GetAt( int id )
		{
			// Valid ids run from 0 to Count - 1.
			if ((id < 0) || (id >= Items.Count))
				throw new COMException( ErrorMessages.IndexOutOfBounds() );

			return Items[id] as CRevHistoryValue;
		}

		public IRevHistoryRevision
		Parent
		{
			get
			{
				CheckInBounds();
				return mRevision;
			}
		}

		/***************************************
			DocManager
		***************************************/
		public
		IDocManager DocManager
		{
			get
			{
				CheckInBounds();
				return mRevision.DocManager;
			}
		}

		public
		IConnection Connection
		{
			get
			{
				CheckInBounds();
				return mRevision.Connection;
			}
		}

		public bool
		IsModified
		{
			get
			{
				CheckInBounds();
				if (mModified)
					return true;

				foreach (CRevHistoryValue rv in this.Items)
				{
					if (rv.IsModified)
						return true;
				}
				return false;  // Everything was NOT modified
			}
			set
			{
				mModified = value;
			}
		}

		public IMetadata
		Metadata
		{
			get
			{
				CheckInBounds();

				return mRevision.Metadata;
			}
		}

		public void
		Refresh()
		{
			CheckInBounds();

			this.DoRefresh( true );
			// Clears only this collection's flag, not the flags of its values.
			this.mModified = false;
		}

		public void
		Save()
		{
			CheckInBounds();

			// Each value's save marks this collection modified, so the flag is cleared only after
			// all of them are saved.
			SaveAllValues();
			this.mModified = false;
		}

		private void
		SaveAllValues()
		{
			foreach (IRevHistoryValue value in this.Items)
			{
				CRevHistoryValue realValue = value as CRevHistoryValue;
				realValue.Save();
			}
		}

		public void
		Add( in CRevHistoryValue value, bool notify )
		{
			Items.Add( value );
		}

		public CRevHistoryValue
		Find( in IMetaType type )
		{
			foreach (CRevHistoryValue value in Items)
			{
                // Matches the same instance only, so two type objects with the same tag do not
                // match.
                if ((object)value.MetaType == (object)type)
					return value;
			}
			return null;
		}

		public CRevHistory
		GetHistoryO()
		{
			CheckInBounds();

			return mRevision.GetHistoryO();
		}

		public void
		Open()
		{
			DoRefresh( notify: false );
		}

		/// <summary>
		/// Virtual hook that values call when the link-type value is stored; by default it forwards
		/// to the revision.
		/// </summary>
		public virtual void SetRevTag( in String revTag )
		{
			mRevision.SetRevTag( in revTag );
		}

		public CIniSection
		FindSection()
		{
			return mRevision.FindSection();
		}

		public
		CIniSection GetSection()
		{
			return mRevision.GetSection();
		}

		public
		String GetRevId()
		{
			return mRevision.GetRevId();
		}
	}
}

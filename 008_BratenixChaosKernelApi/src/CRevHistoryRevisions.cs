/*
 * Keeps a history's stored revisions in list order, plus one top revision that is created lazily
 * and stands after them at index Items.Count, so Count is always the stored count plus one.
 * Revisions are found by position or by the value of the history link type, which acts as each
 * revision's tag. AddRevision archives the top's values into a new stored revision under the top's
 * old tag and then retags the top. Save writes each stored revision's id into the [History]
 * section, then saves the stored revisions and the top. Most public members go through
 * CheckInBounds, which throws once the parent history is null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CRevHistoryRevisions :
		Collection<IRevHistoryRevision>,
		IRevHistoryRevisions
	{
		/// <summary>
		/// The owning history; every delegated property reads through it, and a null value makes
		/// CheckInBounds throw.
		/// </summary>
		private CRevHistory mHistory;
		/// <summary>
		/// This is the collection's own flag only; IsModified also reports changes in the top and
		/// stored revisions, and setting IsModified touches just this flag.
		/// </summary>
		private bool mModified;
		/// <summary>
		/// Created on demand by AddTopRevision and dropped by RemoveRevision; it is never placed in
		/// Items.
		/// </summary>
		private CRevHistoryRevision mTopRevision;

		/// <summary>
		/// Name of the ini section under which DoSave lists the revision ids.
		/// </summary>
		public static String HistorySectionName = "[History]";

		private void CheckInBounds()
		{
			if (mHistory == null)
				throw new COMException( ErrorMessages.SunkError() );
		}

		public CRevHistoryRevisions( in CRevHistory parent )
			: base()
		{
			mHistory = parent;
			mModified = false;
		}

		public new int
		Count
		{
			get
			{
				CheckInBounds();
				return (Items.Count + 1); // we are not allowing this to be "0"
			}
		}

		/// <summary>
		/// Accepts a boxed int, resolved by GetAt so that Items.Count yields the top revision, or a
		/// non-blank string matched against link-type values by Find. Anything else, including an
		/// unmatched tag or a boxed long, ends in the unrecognized-index error.
		/// </summary>
		public IRevHistoryRevision
		GetItem( in Object index )
		{
			CheckInBounds();
			if (index is int)
			{
				Int32 nIx = Convert.ToInt32(index);
				return GetAt( nIx );
			}
			if (index is String)
			{
				String sIx = index as String;
				if (!String.IsNullOrWhiteSpace(sIx))
				{
					CRevHistoryRevision rev = this.Find( in sIx );
					if (rev != null)
						return rev;
				}
			}
			throw new COMException( String.Format( ErrorMessages.MessageFormat(), "UNRECOGNIZED_INDEX" ) );
		}

		public new IRevHistoryRevision
		this[ object index ]
		{
			get
			{
				return this.GetItem( in index );
			}
		}

		public
		IRevHistory Parent
		{
			get
			{
				CheckInBounds();
				return mHistory;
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
				return mHistory.DocManager;
			}
		}

		public
		IConnection Connection
		{
			get
			{
				CheckInBounds();
				return mHistory.Connection;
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

				if ((mTopRevision != null) && (mTopRevision.IsModified))
					return true;

				foreach (CRevHistoryRevision rev in this.Items)
				{
					if (rev.IsModified)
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
				return mHistory.Parent;
			}
		}

		/********************************************
		 *	Revision manipulation
		 ********************************************/
		public 
		IRevHistoryRevision InsertRevBelowTop( String RevTag )
		{
			// Appending to Items places the new revision directly below the top, because the top
			// always occupies index Items.Count; the top's values are left as they are. The
			// permission check sits outside the try, so its exception is not rewrapped. A
			// duplicate tag or any later failure is rethrown as
			// ERROR_IN_FUNCTION_INS_REV_BELOW_TOP_S carrying the inner message.
			this.CheckInBounds();

			this.GetHistoryO().EffectiveRights.RequestPermission( PermissionType.canModifyMetadata );

			try
			{
				if (this.FindRevision( RevTag ) != null)
					throw new COMException( ErrorMessages.ObjectExists() );

				IMetaType revType = GetMyHistoryLink( false );
				CRevHistoryRevision rev = this.CreateRevision( in revType, RevTag );

				Add( in rev, true );
				return rev;
			}
			catch (Exception e)
			{
				throw new COMException( String.Format( ErrorMessages.FunctionErrorFormat(), "ERROR_IN_FUNCTION_INS_REV_BELOW_TOP_S", e.Message ) );
			}
		}

		/// <summary>
		/// Archives the current top. The link type's current value in the parent metadata becomes
		/// the tag of a new stored revision, which receives copies of all top values. The top then
		/// takes RevTag, and every other type goes back to its default. Example: with the top
		/// tagged B, AddRevision("C") appends a revision tagged B holding the old values and leaves
		/// the top tagged C. RevTag must not already be used by the top or by a stored revision.
		/// </summary>
		public IRevHistoryRevision AddRevision( string RevTag )
		{
			CheckInBounds();

			this.GetHistoryO().EffectiveRights.RequestPermission( PermissionType.canModifyMetadata );

			try
			{
				this.AddTopRevision( true );
				if (this.FindRevision( RevTag ) != null)
					throw new COMException( ErrorMessages.ObjectExists() );

				IMetaType revType = GetMyHistoryLink( false );
				String value = GetParentConfig().GetItem( revType ).Value;

				CRevHistoryRevision rev = CreateRevision( in revType, value );
				Add( in rev, true );

				// This must run before the top is retagged and reset, or the archived revision
				// would get the new tag and default values.
				CopyTopValues( mTopRevision, rev );

				CRevHistoryValues val = mTopRevision.GetValues();
				val.GetItem( revType ).Value = RevTag;

				ResetTopValues();

				return rev;
			}
			catch (Exception e)
			{
				throw new COMException( String.Format( ErrorMessages.FunctionErrorFormat(), "ERROR_IN_FUNCTION_ADD_REVISION_S", e.Message ) );
			}
		}

		/// <summary>
		/// Compares with case-sensitive string equality, checking the top first and then the stored
		/// revisions in order. It throws when the metadata has no history link type.
		/// </summary>
		public 
		IRevHistoryRevision FindRevision( String RevTag )
		{
			CheckInBounds();

			IMetaType revType = GetMyHistoryLink( false );
			AddTopRevision( true );

			CRevHistoryValue val = mTopRevision.FindValue( in revType );
			if ((val != null) && (val.Value == RevTag))
				return mTopRevision;

			foreach (CRevHistoryRevision rev in this.Items)
			{
				val = rev.FindValue( in revType );
				if ((val != null) && (val.Value == RevTag))
					return rev;
			}

			return null;
		}

		/********************************************
		 *	Refresh / Save
		 ********************************************/

		public void
		Refresh()
		{
			this.CheckInBounds();

			AddTopRevision( true );
			// Stored revisions are reloaded before the top, and afterwards only this collection's
			// own flag is cleared.
			DoRefresh( true );

			if (mTopRevision != null)
				mTopRevision.Refresh();

			IsModified = false;
		}

		public void
		Save()
		{
			this.CheckInBounds();

			// Rewrites the [History] list and saves the stored revisions before the top saves
			// itself.
			DoSave();

			if (mTopRevision != null)
				mTopRevision.Save();

			IsModified = false;
		}

		/********************************************
		 *	Internals
		 ********************************************/

		public void
		Add( in CRevHistoryRevision rev, bool notify )
		{
			Items.Add( rev );
		}

		public void
		AddTopRevision( bool notify )
		{
			// Idempotent, so lookups can call it freely; the top never takes a slot in Items.
			if (mTopRevision == null)
				mTopRevision = new CRevHistoryTopRevision( this );
		}

		public
		CRevHistory GetHistoryO()
		{
			CheckInBounds();
			return mHistory;
		}

		public void
		Open()
		{
			// Unlike Refresh, this skips CheckInBounds and passes notify false.
			this.AddTopRevision( notify: false );
			this.DoRefresh( notify: false );
		}

		/********************************************
		 *	Revision VTable
		 ********************************************/
		protected virtual void
		DoSave()
		{
			String tmp = String.Empty;
			// Clearing the old section first keeps ids of revisions removed since the last save
			// from lingering in it.
			CIniSection section = FindHistorySection();

			if (section != null)
				section.Clear();

			section = GetHistorySection();

			System.Int32 Counter = 0;
			Int32 IdValue = 0;

			foreach (IRevHistoryRevision rev in this.Items)
			{
				CRevHistoryRevision itemRev = rev as CRevHistoryRevision;

				try
				{
					// Keys count up from 100 in list order: the first stored revision is written
					// under "100", the third under "102".
					IdValue = Counter + 100;
					tmp = IdValue.ToString();

					section.GetValue( tmp ).Value = itemRev.GetRevId();
				}
				catch
				{
					// Any failure while writing an id, including an entry that is not a
					// CRevHistoryRevision and so leaves itemRev null, surfaces as the ini
					// load/save error.
					throw new COMException( ErrorMessages.UnableToLoadSaveIniFile() );
				}

				Counter++;
			}

			// Revisions are saved only after all ids are listed, so a failed id write leaves every
			// revision unsaved.
			foreach (IRevHistoryRevision rev in this.Items)
			{
				rev.Save();
			}
		}

		public
		CRevHistoryRevision GetAt( int index )
		{
			// Accepts 0 through Items.Count inclusive. With two stored revisions, 0 and 1 are
			// stored revisions, 2 is the top (created if needed), and 3 throws.
			if ((index < 0) || (index > Items.Count))
				throw new COMException( ErrorMessages.IndexOutOfBounds() );

			if (index == Items.Count) // Last Item (the one after the revisions)
			{
				AddTopRevision( true );
				return mTopRevision;
			}

			return Items[index] as CRevHistoryRevision;
		}

		/// <summary>
		/// Matches on the ToString of the link-type value, checking the top first and then stored
		/// order. It returns null instead of throwing when there is no history link type or no
		/// match.
		/// </summary>
		public
		CRevHistoryRevision Find( in String rev )
		{
			IMetaType type = GetMyHistoryLink( true ); // It's okay if type is null

			if (type != null)
			{
				this.AddTopRevision( true );
				CRevHistoryValue val = mTopRevision.FindValue( in type );
				if ((val != null) && (val.Value != null) && (val.Value.ToString() == rev))
					return mTopRevision;

				foreach (CRevHistoryRevision subrev in this.Items)
				{
					val = subrev.FindValue( in type );
					if ((val != null) && (val.Value != null) && (val.Value.ToString() == rev))
						return subrev;
				}
			}

			return null;
		}

		public bool
		RemoveRevision( in CRevHistoryRevision item )
		{
			// Compared by reference. Dropping the top only nulls the field, so the next
			// AddTopRevision builds a fresh one.
			if (mTopRevision == item)
			{
				mTopRevision = null;
				return true;
			}

			foreach (CRevHistoryRevision rev in Items)
			{
				if (rev == item)
				{
					Items.Remove( rev );
					return true;
				}
			}

			return false;
		}

		/********************************************
		 *	Private Helpers
		 ********************************************/

		private IMetaType
		GetMyHistoryLink( bool bQuiet )
		{
			// bQuiet chooses between returning null and throwing when the history has no link
			// type.
			IMetaType retVal = mHistory.HistoryLink;
			if ((retVal == null) && (!bQuiet))
				throw new COMException( String.Format( ErrorMessages.MessageFormat(), "NO_HISTORY_LINK_TYPE_FOUND_IN_METADATA" ) );

			return retVal;
		}

        private CMetadata GetParentConfig()
        {
            return GetHistoryO().GetParentO();
        }

		private void
		CopyTopValues( in CRevHistoryRevision topRev, in CRevHistoryRevision newRev )
		{
			IRevHistoryValues topValues = topRev.Values;
			IRevHistoryValues newValues = newRev.Values;

			// Copies every history type, the link type included, so the new revision receives the
			// top's current tag.
			foreach (IMetaType type in GetHistoryO().Types)
			{
				newValues[type].Value = topValues[type].Value;
			}
		}

		private void ResetTopValues()
		{
			IMetaType revType = GetMyHistoryLink( false );
			IRevHistoryValues Values = mTopRevision.Values;

			foreach (IMetaType type in GetHistoryO().Types)
			{
				// The link type keeps the tag just assigned; all other types return to their
				// DefaultValue.
				if (type != revType)
					Values[type].Value = type.DefaultValue;
			}
		}

		/// <summary>
		/// Pairs a source type with the matching destination type for CopyTo.
		/// </summary>
		public struct CRevType
		{
			public IMetaType Source;
			public IMetaType Dest;
		};

		/// <summary>
		/// Only stored revisions are copied; the top is not. Each revision is looked up in dest by
		/// its tag and inserted below dest's top when missing, then each mapped type's value is
		/// copied over. Nothing happens when no types map or when this history has no link type.
		/// </summary>
		public void
		CopyTo( in IRevHistoryRevisions dest )
		{
			Collection<CRevType> types = new Collection<CRevType>();

			// Within one project, types are shared objects and match by identity. Across projects,
			// they are matched by tag, ignoring case, through Find.
			if (CMetadataConfig.IsSameProject( GetParentConfig().Config, dest.Metadata.Config ))
			{
				CRevHistoryTypes srcTypes = mHistory.GetTypesO();
				IRevHistoryTypes destTypes = dest.Parent.Types;
				// item is a struct, so each Add stores a copy, and reusing item across iterations
				// does not alter earlier entries.
				CRevType item = new CRevType();

				foreach (IMetaType type in srcTypes)
				{
					item.Source = type;
					if (destTypes.HasType( item.Source ))
					{
						item.Dest = item.Source;
						types.Add( item );
					}
				}
			}
			else 
			{
				CRevHistoryTypes srcTypes = mHistory.GetTypesO();
				IRevHistoryTypes destTypes = dest.Parent.Types;
				CRevType item = new CRevType();

				foreach (IMetaType srcType in srcTypes)
				{
					item.Source = srcType;
					item.Dest = destTypes.Find( item.Source.Tag );
					if (item.Dest != null)
					{
						types.Add( item );
					}
				}
			}

			if (types.Count == 0)
				return;

			{
				IMetaType myRevType = GetMyHistoryLink( true );
				if (myRevType == null)
					return;

				foreach (IRevHistoryRevision rev in this.Items)
				{
					CRevHistoryValues fromValues = rev.Values as CRevHistoryValues;
					String revKey = fromValues.GetItem( myRevType ).Value;

					CRevHistoryRevision toRev = (dest.FindRevision( revKey ) as CRevHistoryRevision);
					if (toRev == null)
						toRev = (dest.InsertRevBelowTop( revKey ) as CRevHistoryRevision);

					CRevHistoryValues toValues = toRev.Values as CRevHistoryValues;

					foreach (CRevType aType in types)
						toValues.GetItem( aType.Dest ).Value = fromValues.GetItem( aType.Source ).Value;

				}
			}
		}
	
		/// <summary>
		/// FindHistorySection may return null, which DoSave tests for, whereas DoSave writes into
		/// the result of GetHistorySection directly.
		/// </summary>
		public
		CIniSection FindHistorySection()
		{
			return FindSection( in CRevHistoryRevisions.HistorySectionName );
		}

		public
		CIniSection GetHistorySection()
		{
			return GetSection( in CRevHistoryRevisions.HistorySectionName );
		}

		public
		CIniSection FindSection( in String name )
		{
			return mHistory.FindSection( in name );
		}

		public
		CIniSection GetSection( in String name )
		{
			return mHistory.GetSection( in name );
		}

		/// <summary>
		/// Matches revision ids ignoring case, over stored revisions only.
		/// </summary>
		private
		CRevHistoryRevision FindByRevId( in string x )
		{
			foreach (CRevHistoryRevision xrev in Items)
			{
				if (String.Compare( xrev.GetRevId(), x, StringComparison.OrdinalIgnoreCase ) == 0)
				{
					return xrev;
				}
			}

			return null;
		}
	}
}

/*
 * One value of a revision for one metadata type, cached in mValue and written under the type's tag
 * in the owning revision's ini section. Auto types always read their value from the parent
 * metadata and ignore sets. A value flagged new reads as the type's default until it is stored or
 * saved. When the history link type's value is stored, StoreValue also retags the revision, so the
 * link type acts as the revision's key.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CRevHistoryValue : IRevHistoryValue
	{
		private CRevHistoryValues mValues;
		private CMetaType mType;
		/// <summary>
		/// Set for values not yet stored; while it is set, the getter returns DefaultValue and
		/// DoSave writes that default.
		/// </summary>
		private bool mNewValue;
		private bool mModified;
		private String mValue;

		public CRevHistoryValue(
				in CRevHistoryValues parent,
				in CMetaType type,
				bool newValue
			)
		{
			mValues = parent;
			mType = type;
			mNewValue = newValue;
			mValue = null;
			mModified = false;
		}

		public CRevHistoryValue(
				in CRevHistoryValues parent,
				in CMetaType type,
				in String value,
				bool newValue
			)
		{
			mValues = parent;
			mType = type;
			mNewValue = newValue;
			mValue = value;
			mModified = false;
		}

		public CRevHistoryValue(
				in CRevHistoryValues parent,
				in CMetaType type,
				in String value
			)
		{
			mValues = parent;
			mType = type;
			mNewValue = false;
			mValue = value;
			mModified = false;
		}

		public CRevHistoryValue(
				in CRevHistoryValues parent,
				in CMetaType type
			)
		{
			mValues = parent;
			mType = type;
			mNewValue = false;
			mValue = null;
			mModified = false;
		}

		private void CheckInBounds()
		{
			if (mValues == null)
				throw new COMException( ErrorMessages.SunkError() );
		}

		/************************************
		 *	IRevHistoryValue
		 ************************************/
		/***********************************
		 *	Value
		 ***********************************/
		public virtual String
		Value
		{
			get
			{
				CheckInBounds();

				String retVal = string.Empty;

				if (IsAutoType())
					retVal = GetMyValue();
				else if (mNewValue)
					retVal = mType.DefaultValue;
				else
					retVal = mValue;

				return retVal;
			}
			set
			{
				// Compares with the cached mValue, not the getter's result. So for a new value
				// whose default is "A", setting "A" still writes, because mValue is still null.
				if (mValue != value)
				{
					CheckInBounds();

					GetHistory().EffectiveRights.RequestPermission( PermissionType.canModifyMetadata );

					// Auto types are not stored, but the permission check above still runs first.
					if (IsAutoType())
						return;

					// Writes the section first, then updates the cache and performs any retag.
					DoPutValue( value );
					StoreValue( value );

					OnValueChanged();
				}
			}
		}

		/***********************************
		 *	VTable Type based stuff
		 ***********************************/
		protected virtual void
		DoPutValue( in String value )
		{
			String Tag = GetMetaType().Tag;
			mValues.GetSection().GetValue( Tag ).Value = value;
			mValues.IsModified = true;
		}

		public IRevHistoryValues
		Parent
		{
			get
			{
				CheckInBounds();
				return mValues;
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
				return mValues.DocManager;
			}
		}

		public
		IConnection Connection
		{
			get
			{
				CheckInBounds();
				return mValues.Connection;
			}
		}

		/***************************************
		 *	IsModified
		 ***************************************/
		public bool IsModified
		{
			get
			{
				CheckInBounds();
				return mModified;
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

				return mValues.Metadata;
			}
		}

		// VTable access to the Type field
		private IMetaType GetMetaType()
		{
			CheckInBounds();
			return mType;
		}

		public IMetaType
		MetaType
		{
			get
			{
				CheckInBounds();
				return mType;
			}
		}

		/***************************************
		    RawValue
		***************************************/
		public virtual string
		RawValue
		{
			get
			{
				CheckInBounds();
				return mValue;
			}
		}

		/***************************************
		 *	Refresh
		 ***************************************/
		public void
		Refresh()
		{
			CheckInBounds();

			DoRefresh( true );
			mModified = false;
		}

		protected virtual void
		DoRefresh( bool notify )
		{
			// A missing section leaves the value unchanged. A link-type entry absent from the
			// section falls back to the revision id.
			CIniSection Section = mValues.FindSection();
			if (Section != null)
			{
				IMetaType type = MetaType;
				CIniValue IValue = Section.FindValue( type.Tag );
				if (IValue != null)
				{
					String value = IValue.Value;
					RefreshValue( in value, notify );
				} else if (type == GetHistory().HistoryLink)
				{
					String value = mValues.GetRevId();
					RefreshValue( in value, notify );
				}
			}
		}

		/***************************************
		 *	Save
		 ***************************************/
		public void
		Save()
		{
			CheckInBounds();
			DoSave();
			mModified = false;
			mNewValue = false;
		}

		protected virtual void
		DoSave()
		{
			// A new non-auto value is fixed to its default here, while auto types write the
			// current metadata auto value.
			if (mNewValue && !IsAutoType())
				mValue = mType.DefaultValue;
			String Tag = MetaType.Tag;
			mValues.GetSection().GetValue( Tag ).Value = GetRevisionTag();
			// Flags the parent collection so that its IsModified reports the pending write;
			// CRevHistoryValues.Save clears that flag after saving all values.
			mValues.IsModified = true;
		}

		private bool
		IsAutoType()
		{
			return mType.IsAutoType;
		}

		private String
		GetRevisionTag()
		{
			return IsAutoType() ? GetMyValue() : mValue;
		}

		private void
		StoreValue( String value )
		{
			mValue = value;
			mNewValue = false;

            // Reference comparison with the history link type. Only that type's value retags the
            // revision, using GetRevisionTag, which for an auto type is the metadata value rather
            // than the stored one.
            if ((object)mType == GetHistory().HistoryLink)
			{
				CRevHistoryValues rv = this.mValues;
				String revTag = this.GetRevisionTag();
				rv.SetRevTag( in revTag );
			}
		}

		private void
		RefreshValue( in String value, bool notify )
		{
			// This stores the reloaded string without requesting permission or marking the section
			// modified, and may retag the revision.
			if (mValue != value)
			{
				StoreValue( value );
				if (notify)
					OnValueChanged();
			}
		}

		private String
		GetMyValue()
		{
			return GetMetadataO().GetAutoValue( mType );
		}

		public CMetadata
		GetMetadataO()
		{
			return GetHistory().GetParentO();
		}

		private CRevHistory
		GetHistory()
		{
			return mValues.GetHistoryO();
		}

		public void
		OnValueChanged()
		{
		}
	}
}

/*
 * Wraps one metadata type definition for COM callers and forwards most properties to a
 * CMetaTypeNodeData record. Before they touch the record, the properties check that the item still
 * has an owning collection, and setters also request config-modify permission. The default-value
 * list and the taxonomy terms are loaded lazily and opened on first access, and their modified
 * flags are combined with the record's. DefaultValue is normalised and then validated against the
 * data type before it is stored. Set copies the differing fields from another record into this one
 * and can report the changes as a bitmask.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CMetaType : IMetaType
	{
		public const string XmlNodeName = "metaType";

		bool			fInitialized = false;

		/// <summary>
		/// Owning collection and the route to DocManager, Connection and Config; a null value marks
		/// the definition as removed, which CheckNotRemoved turns into a COMException.
		/// </summary>
		CMetaTypes	fLParent = null;
		System.Xml.XmlNode fNode = null;
		/// <summary>
		/// Backing record for every scalar property; IsModified, ResetIsModified, Refresh, Delete
		/// and Set dereference it directly, so it must be assigned before any of them run.
		/// </summary>
		CMetaTypeNodeData	fData = null;

		/// <summary>
		/// Default-value list, created and opened on the first GetList or List call; while it is
		/// still null, IsModified, ResetIsModified and Refresh skip it.
		/// </summary>
		CMetaDefaults fMetaListOrder	= null;
		/// <summary>
		/// Taxonomy terms, created and opened on the first read of MetadataTaxonomyTerms; while
		/// null they are skipped like the default list.
		/// </summary>
		CMetadataTaxonomyTerms fMetadataTaxonomyTerms = null;

		/// <summary>
		/// Guard at the start of most members, so reads and writes on a removed definition fail
		/// with a COMException instead of using a detached record.
		/// </summary>
		private void CheckNotRemoved()
		{
			if (fLParent == null)
			{
				throw new COMException(c_kernel_globalStrings.MetadataTypeItemRemoved);
			}
		}

		public System.Xml.XmlNode Node
		{
			get
			{
				return this.fNode as System.Xml.XmlNode;
			}
		}

		public IMetaTypes Parent
		{
			get
			{
				this.CheckNotRemoved();
				return this.fLParent as IMetaTypes;
			}
		}

		public IDocManager DocManager
		{
			get
			{
				CheckNotRemoved();
				return fLParent.DocManager;
			}
		}

		public IConnection Connection
		{
			get
			{
				this.CheckNotRemoved();
				return fLParent.Connection as IConnection;
			}
		}

		public IMetadataConfig Config
		{
			get
			{
				CheckNotRemoved();
				return fLParent.Config as IMetadataConfig;
			}
		}

		/// <summary>
		/// Reaches the rights through the Config getter, which runs CheckNotRemoved again, so this
		/// also fails on a removed item even where a caller did not check first.
		/// </summary>
		private void RequestModifyPermission()
		{
			Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
		}

        /// <summary>
        /// True as soon as any part reports a change; child collections count only once they have
        /// been loaded.
        /// </summary>
        public bool IsModified
        {
            get
            {
                if (fMetaListOrder != null && fMetaListOrder.IsModified)
                {
                    return true;
                }
                if (fMetadataTaxonomyTerms != null && fMetadataTaxonomyTerms.IsModified)
                {
                    return true;
                }
                if (fData.IsModified)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Clears the flags on every loaded part and on the record, so IsModified reads false
        /// afterwards until something changes again.
        /// </summary>
        public void ResetIsModified()
        {
            if (fMetaListOrder != null)
            {
                fMetaListOrder.ResetIsModified();
            }
            if (fMetadataTaxonomyTerms != null)
            {
                fMetadataTaxonomyTerms.ResetIsModified();
            }
            fData.ResetIsModified();
        }

		public string Tag
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.Tag;
			}
			set
			{
				this.CheckNotRemoved();
				this.RequestModifyPermission();
				fData.Tag = value;
			}
		}

		public string Description
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.Description;
			}
			set
			{
				this.CheckNotRemoved();
				this.RequestModifyPermission();
				fData.Description = value;
			}
		}

		/// <summary>
		/// For float types every comma becomes a dot, e.g. "2,5" becomes "2.5", so that the
		/// invariant-culture parse in ValidateValue accepts it; other types and blank input come
		/// back unchanged.
		/// </summary>
		public string MakeCorrections(in string value)
		{
			if (!String.IsNullOrWhiteSpace(value) && fData.DataType == MdDataType.mdtFloat)
			{
				return value.Replace(',', '.');
			}

			return value;
		}

		/// <summary>
		/// Blank input passes without checks, and data types outside the five branches below get
		/// only the semicolon check.
		/// </summary>
		public void ValidateValue(in string value)
		{
			if (String.IsNullOrWhiteSpace(value))
			{
				return;
			}

			// Getrennte Dokumento-Namensteile sind im Pfad gekapselt
			if (value.IndexOf(';') > -1)
			{
				throw new COMException(c_kernel_globalStrings.ForbiddenCharacterForDocNamePart);
			} 

			// Length 0 or less means no limit; with Length 10, an 11-character value fails, and
			// the message depends first on an auto doc-name-part edit type, then on a stored
			// default, then on a list edit type.
			if (fData.DataType == MdDataType.mdtString)
			{
				if (fData.Length > 0 && value.Length > fData.Length)
				{
					if (this.EditType == MdEditType.mdeAutoDocNamePart)
					{
						throw new COMException(String.Format(c_kernel_globalStrings.ValidationDocNamePart, Description));
					}
					else if (!String.IsNullOrEmpty(this.DefaultValue))
					{
						// This reads the stored DefaultValue, not the value being validated, so
						// when called from the DefaultValue setter the previous default decides
						// which message is shown.
						throw new COMException(String.Format(c_kernel_globalStrings.ValidationDefaultValueSpecified, Description));
					}
					else if (this.EditType == MdEditType.mdeFreeList || this.EditType == MdEditType.mdeList)
					{
						throw new COMException(String.Format(c_kernel_globalStrings.ValidationList, Description));
					}
					else
					{
						throw new COMException(String.Format(c_kernel_globalStrings.ValidationMaxLength, Description));
					}
				}
			}
			else if (fData.DataType == MdDataType.mdtDateTime)
			{
				DateTime dt;
				// The value must match exactly: four-digit year, T separator and seconds, with no
				// fractional seconds or offset, so a value without seconds is rejected.
				if (!DateTime.TryParseExact(value, "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
				{
					throw new COMException(c_kernel_globalStrings.ValidationDateTime);
				}
			}
			else if (fData.DataType == MdDataType.mdtDate)
			{
				DateTime dt;
				if (!DateTime.TryParseExact(value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
				{
					throw new COMException(c_kernel_globalStrings.ValidationDate);
				}
			}
			else if (fData.DataType == MdDataType.mdtInteger)
			{
				int ivalue;
				// Uses the current culture and rejects values outside the Int32 range, e.g.
				// "3000000000" fails.
				if (!Int32.TryParse(value, out ivalue))
				{
					throw new COMException(c_kernel_globalStrings.ValidationInteger);
				}
			}
			else if (fData.DataType == MdDataType.mdtFloat)
			{
				try
				{
					// Parsed with invariant number formatting, so only '.' is the decimal
					// separator, and any exception from the parse becomes one ValidationFloat
					// COMException.
					Single.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				}
				catch
				{
					throw new COMException(c_kernel_globalStrings.ValidationFloat);
				}
			}
		}

		public string DefaultValue
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.DefaultValue;
			}
			set
			{
				this.CheckNotRemoved();
				this.RequestModifyPermission();
				try
				{
					// Normalising before validating means the corrected form is both checked and
					// stored; a float "2,5" is saved as "2.5".
					var value2 = MakeCorrections(value);

					ValidateValue(value2);

					fData.DefaultValue = value2;
				}
				catch (COMException)
				{
					// Durchschleifen
					// Display des COM-Zusatz-Infotexts erwünscht
					throw;
				}
				catch (Exception)
				{
					// Durchschleifen
					// Display des COM-Zusatz-Infotexts nicht erwünscht
					throw;
				}
			}
		}

		public MdDataType DataType
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.DataType;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				// Values outside the range accepted by LCheckDataType are rejected before the
				// record is touched, so a failed set leaves the old data type.
				if (!LCheckDataType(value))
				{
					throw new COMException(c_kernel_globalStrings.UnknownMetadataDataType);
				}
				this.fData.DataType = value;
			}
		}

		/// <summary>
		/// Accepts mdtString through mdtDate inclusive, so the check depends on the numeric order
		/// of those enum members.
		/// </summary>
		private bool LCheckDataType(MdDataType dType)
		{
			return (int)dType >= (int)MdDataType.mdtString && (int)dType <= (int)MdDataType.mdtDate;
		}

		public MdEditType EditType
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.EditType;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				if (!LCheckEditType(value))
				{
					throw new COMException(c_kernel_globalStrings.UnknownMetadataDataType);
				}
				fData.EditType = value;
				// Choosing the identity edit type overwrites any EditMask with the counter mask;
				// switching to another edit type later does not restore the earlier mask.
				if (fData.EditType == MdEditType.mdeIdentity)
				{
					fData.EditMask = "$TG_COUNTER";
				}
			}
		}

		private bool LCheckEditType(MdEditType value)
		{
			// The valid range runs from mdeFree to mdeAutoDocNamePart inclusive. This
			// depends on the order of the enum values.
			return ((int)value >= (int)MdEditType.mdeFree && ((int)value <= (int)MdEditType.mdeAutoDocNamePart));
		}

		public int Color
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.Color;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.Color = value;
			}
		}

		public long Length
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.Length;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.Length = value;
			}
		}

		public string EditMask
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.EditMask;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.EditMask = value;
			}
		}

		public string ViewMask
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.ViewMask;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.ViewMask = value;
			}
		}

		/// <summary>
		/// The collection is built and opened only once and later calls return the cached instance;
		/// if creation yields null the field stays null, so the next call tries again after the
		/// exception.
		/// </summary>
		public IMetaDefaults GetList()
		{
			this.CheckNotRemoved();
			if (this.fMetaListOrder == null)
			{
				this.fMetaListOrder = this.ICreateDefaults();
				if (this.fMetaListOrder != null)
				{
					this.fMetaListOrder.Open();
				}
				else
				{
					throw new COMException(c_kernel_globalStrings.DefaultListNotLoaded);
				}
			}
			return this.fMetaListOrder as IMetaDefaults;
		}

		/// <summary>
		/// Goes through GetList, so it has the same lazy loading and the same removed check and
		/// exception.
		/// </summary>
		public IMetaDefaults List
		{
			get
			{
				this.GetList();
				return fMetaListOrder as IMetaDefaults;
			}
		}

		public IMetaGroup MetaGroup
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.MetaGroup as IMetaGroup;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				// An IMetaGroup that is not a CMetaGroup becomes null through the as-cast and is
				// stored as null.
				fData.MetaGroup = value as CMetaGroup;
			}
		}

		public bool Required
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.Required;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.Required = value;
			}
		}

		public bool Visible
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.Visible;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.Visible = value;
			}
		}

		public bool Export
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.Export;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.Export = value;
			}
		}

		public string XmlTag
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.XmlTag;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.XmlTag = value;
			}
		}

		public bool IsHistory
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.IsHistory;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.IsHistory = value;
			}
		}

		/// <summary>
		/// Runs no removed check of its own, but the Config getter does. Without the
		/// IsAutoTypeFilter project variable, or with it empty or equal to "editType128", any edit
		/// type from mdeAutoFileName upward counts. Any other value also caps the range at
		/// mdeAutoDocNamePart.
		/// </summary>
		public bool IsAutoType
		{
			get
			{
				string editType128 = "editType128";

				string flagStr = editType128;

				IProjectVariable flag = this.Config.ProjectVariables.Find("IsAutoTypeFilter");
				
				if(flag != null && !string.IsNullOrEmpty(flag.Value)) 
					flagStr = flag.Value;

				if (editType128.Equals(flagStr))
					return (int)fData.EditType >= (int)MdEditType.mdeAutoFileName;
				
					return (int)fData.EditType >= (int)MdEditType.mdeAutoFileName && (int)fData.EditType <= (int)MdEditType.mdeAutoDocNamePart;
			}
		}

		public bool Expired
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.Expired;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.Expired = value;
			}
		}

		public string ExtDocNamePart
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.ExtDocNamePart;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.ExtDocNamePart = value;
			}
		}

		public ICachedUpdates BeginUpdate()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The list must be loaded by GetList before its contents are copied; the destination is
		/// saved only after both the record and the list have been copied.
		/// </summary>
		public void CopyTo(IMetaType Destination)
		{
			fData.CopyTo(Destination);
			this.GetList();
			fMetaListOrder.CopyTo(Destination.List);
			Destination.Save();
		}

		public IMetadataValues Values
		{
			get
			{
				CheckNotRemoved();
				IMetadataValues values = IGetValues();
				if (values == null)
				{
					throw new COMException(c_kernel_globalStrings.CorruptedOrEmptyDefinition);
				}
				return values;
			}
		}

		private IMetadataValues IGetValues()
		{
			return null;
		}

		/// <summary>
		/// Delete checks permission but does not call CheckNotRemoved.
		/// </summary>
		public void Delete()
		{
			// The permission request reaches the Config getter, which runs CheckNotRemoved, so a
			// removed item still throws MetadataTypeItemRemoved here.
			this.RequestModifyPermission();
			fData.Delete();
		}

		/// <summary>
		/// Runs no removed check; it reloads the record and only those child collections that are
		/// already loaded.
		/// </summary>
		public void Refresh()
		{
			this.fData.Refresh();
			if (fMetaListOrder != null)
			{
				this.fMetaListOrder.Refresh();
			}
			if (fMetadataTaxonomyTerms != null)
			{
				this.fMetadataTaxonomyTerms.Refresh();
			}
		}

		public void Save()
		{
			this.CheckNotRemoved();
			this.VSetNodeData();
		}

		private void VSetNodeData()
		{
		}

		public IMetadataValues SearchValues(ISearchCriteria Criteria)
		{
			throw new NotSupportedException();
		}

		public IDocNamePart DocNamePart
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.DocNamePart;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				// A DocNamePart value that is not a CDocNamePart is stored as null through the
				// as-cast.
				this.fData.DocNamePart = value as CDocNamePart;
			}
		}

		public bool IsControlled
		{
			get
			{
				this.CheckNotRemoved();
				return this.fData.IsControlled;
			}
			set
			{
				this.CheckNotRemoved();
				RequestModifyPermission();
				this.fData.IsControlled = value;
			}
		}

		public IMetadataTaxonomyTerms MetadataTaxonomyTerms
		{
			get
			{
				this.CheckNotRemoved();
				// Same lazy pattern as GetList: built and opened once, and after a null creation
				// the field stays null, so a later read retries.
				if (this.fMetadataTaxonomyTerms == null)
				{
					this.fMetadataTaxonomyTerms = this.ICreateMetadataTaxonomyTerms();
					if (this.fMetadataTaxonomyTerms != null)
					{
						this.fMetadataTaxonomyTerms.Open();
					}
					else
					{
						throw new COMException(c_kernel_globalStrings.MetadataTaxonomyTermsNotLoaded);
					}
				}
				return this.fMetadataTaxonomyTerms as IMetadataTaxonomyTerms;
			}
		}

		/// <summary>
		/// Copies every field of sourceNodeData that differs into this definition and builds a
		/// bitmask of the changed fields. Tag=1, Description=2, DefaultValue=4, XmlTag=8,
		/// DataType=16, EditType=32, Length=64, MetaGroup=128, EditMask=256, ViewMask=512,
		/// Required=1024, Visible=2048, Export=4096, IsHistory=8192, DocNamePart=0x4000,
		/// IsControlled=0x8000, Expired=0x10000, ExtDocNamePart=0x20000. Unlike the property
		/// setters, this path runs neither CheckNotRemoved nor the permission check nor ValidateValue.
		/// </summary>
		public void Set(CMetaTypeNodeData sourceNodeData, bool notify)
		{
			uint flags = 0;
			if (fData.Tag != sourceNodeData.Tag)
			{
				fData.Tag = sourceNodeData.Tag;
				flags |= 1;
			}
			if (fData.Description != sourceNodeData.Description)
			{
				fData.Description = sourceNodeData.Description;
				flags |= 2;
			}
			if (fData.DefaultValue != sourceNodeData.DefaultValue)
			{
				fData.DefaultValue = sourceNodeData.DefaultValue;
				flags |= 4;
			}
			if (fData.EditMask != sourceNodeData.EditMask)
			{
				fData.EditMask = sourceNodeData.EditMask;
				flags |= 256;
			}
			if (fData.ViewMask != sourceNodeData.ViewMask)
			{
				fData.ViewMask = sourceNodeData.ViewMask;
				flags |= 512;
			}

			// Assigning the record directly skips the range checks and the identity edit-mask rule
			// of the property setters, so a copied mdeIdentity keeps the source's EditMask.
			if (fData.DataType != sourceNodeData.DataType)
			{
				fData.DataType = sourceNodeData.DataType;
				flags |= 16;
			}
			if (fData.EditType != sourceNodeData.EditType)
			{
				fData.EditType = sourceNodeData.EditType;
				flags |= 32;
			}
			if (fData.Length != sourceNodeData.Length)
			{
				fData.Length = sourceNodeData.Length;
				flags |= 64;
			}
			
			if (fData.Required != sourceNodeData.Required)
			{
				fData.Required = sourceNodeData.Required;
				flags |= 1024;
			}
			if (fData.Expired != sourceNodeData.Expired)
				{
				fData.Expired = sourceNodeData.Expired;
				flags |= 0x10000;
				}
			if(fData.ExtDocNamePart != sourceNodeData.ExtDocNamePart)
				{
				fData.ExtDocNamePart = sourceNodeData.ExtDocNamePart;
				flags |= 0x20000;
				}
			
			if (fData.Export != sourceNodeData.Export)
			{
				fData.Export = sourceNodeData.Export;
				flags |= 4096;
			}
			if (fData.Visible != sourceNodeData.Visible)
			{
				fData.Visible = sourceNodeData.Visible;
				flags |= 2048;
			}

			if (fData.XmlTag != sourceNodeData.XmlTag)
			{
				fData.XmlTag = sourceNodeData.XmlTag;
				flags |= 8;
			}

			if (fData.IsHistory != sourceNodeData.IsHistory)
			{
				fData.IsHistory = sourceNodeData.IsHistory;
				flags |= 8192;
			}
			// The object casts force a reference comparison, so two distinct but equal group
			// instances still count as a change.
			if ((object)fData.MetaGroup != (object)sourceNodeData.MetaGroup)
			{
				fData.MetaGroup = sourceNodeData.MetaGroup;
				flags |= 128;
			}
			if ((object)fData.DocNamePart != (object)sourceNodeData.DocNamePart)
			{
				fData.DocNamePart = sourceNodeData.DocNamePart;
				flags |= 0x4000;
			}
			if (fData.IsControlled != sourceNodeData.IsControlled)
			{
				fData.IsControlled = sourceNodeData.IsControlled;
				flags |= 0x8000;
			}
			// Notifies only when at least one field differed; e.g. if only Description and
			// Required changed, flags is 2 | 1024 = 1026.
			if (notify && flags > 0)
			{
				MNotifyForm(flags, true);
			}
		}

		private void MNotifyForm(uint flags, bool bitmapChange)
		{
		}

	}
}

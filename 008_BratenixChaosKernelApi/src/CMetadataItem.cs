/*
 * Holds one metadata value of a folder item, bound to a parent CMetadata and a CMetaType. The type
 * decides how the effective value is derived: auto types compute it through the parent, fixed
 * types always use the default, and blank values fall back to the default. Assigning Value
 * corrects and validates the input through the type, stores it, writes a log entry on the parent
 * folder item and fires CMetadataEvents.FireMetadataChanged. mFirstTime records whether the value
 * is new, and together with the edit type it drives IsModified, GetShouldAlwaysSave and
 * ResetToDefault. Public members check that a parent is present and request read or modify
 * permission before touching the value.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CMetadataItem : IMetadataItem
    {
        private CMetadata mParent;
        private CMetaType mType;

        private string mValue;

        /// <summary>
        /// Set by the Value setter and ResetToDefault, and cleared by Save and Refresh; IsModified
        /// consults it only after the type-specific rules.
        /// </summary>
        private bool mModified;


        /// <summary>
        /// True while the value counts as new; cleared by every successful store except for auto
        /// types, and set again by ResetToDefault.
        /// </summary>
        private bool mFirstTime;

        /// <summary>
        /// Starts with no stored value, so Value reports the type's default until something is
        /// stored.
        /// </summary>
        public CMetadataItem(in CMetadata parent, in CMetaType type, bool isNewValue)
        {
            mParent = parent;
            mType = type;

            mValue = null;
            mModified = false;

            mFirstTime = isNewValue;
        }

        /// <summary>
        /// Stores the value with events off; mValue starts as null, so any non-null value is stored
        /// and mFirstTime stays false.
        /// </summary>
        public CMetadataItem(in CMetadata parent, in CMetaType type, in String value)
        {
            mParent = parent;
            mType = type;

            mModified = false;
            mFirstTime = false;

            this.SetValueAsString(value, false);
        }

        public IEffectiveRights EffectiveRights
        {
            get
            {
                CheckIsValid();
                return mParent.EffectiveRights;
            }
        }


        #region "Standard"

        private bool _IsAuto()
        {
            return mType.IsAutoType;
        }

        private string _GetAutoValue()
        {
            return mParent.GetAutoValue(mType);
        }

        /// <summary>
        /// Example: a fixed type with default "A" and stored "B" returns true; a free type with
        /// stored "x" returns false.
        /// </summary>
        public bool GetShouldAlwaysSave()
        {
            if (_IsAuto())
                return true;

            string defaultVal = mType.DefaultValue;

            // A blank stored value with a non-null default must be saved so the default gets
            // written.
            if (string.IsNullOrWhiteSpace(mValue) && defaultVal != null)
                return true;
            else if (mType.EditType == MdEditType.mdeFixed && mValue != defaultVal)
                return true;
            else if ((mType.EditType == MdEditType.mdeFixed || mType.EditType == MdEditType.mdeLocked) && GetIsNewValue())
                return true;

            return false;
        }

        public void Save()
        {
            CheckIsValid();

            // Requested before _Save, so a caller without modify rights throws and the modified
            // flag stays set.
            EffectiveRights.RequestPermission(PermissionType.canModifyMetadata);

            _Save();

            mModified = false;
        }

        private void _Save()
        {
            _SetIsMember();

            // For auto and fixed types the effective value, including any truncation from the
            // Value getter, replaces the stored one; because the getter is used, this also needs
            // read permission.
            if (_IsAuto() || mType.EditType == MdEditType.mdeFixed)
            {
               SetValue(Value, false);
            }
            
            else if (string.IsNullOrEmpty(mValue))
            {
               SetValue(mType.DefaultValue, false);
            }
        }

        /// <summary>
        /// Returns true only when the stored string actually changed.
        /// </summary>
        private bool SetValue(in string value, bool fireEvents)
        {
            if (mValue != value)
            {
                mValue = value;

                // Auto values return here without marking membership or firing events.
                if (_IsAuto())
                    return true;

                _SetIsMember();

                if (fireEvents)
                    _FireChangedEvent();

                return true;
            }

            return false;
        }

        public string Value
        {
            get
            {
                CheckIsValid();

                EffectiveRights.RequestPermission(PermissionType.canReadMetadata);

                string result;
                // Auto types ignore mValue completely; fixed types ignore it even when it is set.
                if (_IsAuto()) result = _GetAutoValue();
                else if (string.IsNullOrWhiteSpace(mValue) || mType.EditType == MdEditType.mdeFixed) result = mType.DefaultValue;
                else result = mValue;

                if (result == null)
                    return null;

                //Truncate value to max length
                if (mType.Length > 0 && mType.DataType == MdDataType.mdtString)
                {
                    string truncateString = result;

                    if (truncateString.Length > mType.Length)
                    {
                        return truncateString.Substring(0, (int)mType.Length);
                    }
                }

                return result;
            }
            set
            {
                CheckIsValid();

                EffectiveRights.RequestPermission(PermissionType.canModifyMetadata);

                try
                {
                    // Assignments to auto types are ignored silently, and the comparison uses the
                    // uncorrected input against the stored value.
                    if (!_IsAuto() && mValue != value)
                    {
                        // Validation runs on the corrected value, and a rejection leaves mValue
                        // unchanged.
                        string cleanValue = mType.MakeCorrections(value);
                        mType.ValidateValue(cleanValue);

                        // The previous stored value goes into the log entry written by
                        // _FireChangedEvent.
                        string old = mValue;
                        _SetPartOfVal(value);
                        mValue = cleanValue;

                        mModified = true;

                        _SetIsMember();

                        _FireChangedEvent(old);
                    }
                }
                catch (COMException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    IFolderItem parent = mParent.ParentItem;

                    // For a document version the message names its owning item rather than the
                    // version itself.
                    if (parent.ItemType == FolderItemType.fldritemDocVersion)
                        parent = parent.ParentItem;

                    throw new COMException(string.Format(CultureInfo.InvariantCulture,
                        Resources.MetadataItem_Exception_ErrorSettingValue,
                        mType.Description, parent.FullName, ex.Message));
                }
            }
        }

        private void _FireChangedEvent(in string old)
        {
            CFolderItem mydoc = mParent.GetParentO();
            string  meta = mType.Tag;
            // The log entry is written before listeners are notified, with code 105, the type's
            // Tag and the old value.
            mydoc.AddToLog(105, meta, old);
            _FireChangedEvent();
        }

        private void _FireChangedEvent()
        {
            CMetadataEvents.FireMetadataChanged(this);
        }

        private void _SetPartOfVal(in string value)
        {
            _SetIsMember();
        }

        public IMetadata Parent
        {
            get
            {
                CheckIsValid();

                return mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                CheckIsValid();

                return mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                CheckIsValid();

                return mParent.Connection;
            }
        }

        public IMetaType MetaType
        {
            get
            {
                CheckIsValid();

                return mType;
            }
        }

        /// <summary>
        /// The stored string with no default substitution, auto computation or truncation; it can
        /// be null.
        /// </summary>
        public string RawValue
        {
            get
            {
                CheckIsValid();

                EffectiveRights.RequestPermission(PermissionType.canReadMetadata);

                return mValue;
            }
        }

        public void Delete()
        {
            throw new NotImplementedException("Cannot delete single metadata item");
        }

        void _Refresh()
        {
            if (mType != null)
                mType.Refresh();
        }

        /// <summary>
        /// Reloads only the type definition; the stored value is kept, and the modified flag is
        /// cleared.
        /// </summary>
        public void Refresh()
        {
            CheckIsValid();

            _Refresh();
            mModified = false;
        }

        public bool GetIsNewValue()
        {
            return mFirstTime;
        }

        public void ResetToDefault(bool notify)
        {
            // Skips an item that is new and already holds a non-blank value, so a value assigned
            // to a fresh item is not overwritten.
            if (string.IsNullOrWhiteSpace(mValue) || !GetIsNewValue())
            {
                string defaultVal = mType.DefaultValue;

                if (mValue != defaultVal)
                {
                    mValue = defaultVal;
                    mModified = true;

                    // Marks the value as new again, which makes a locked type report IsModified
                    // until it is stored.
                    _SetNotFirstTime();

                    if (_IsAuto())
                        return;

                    if (notify)
                        _FireChangedEvent();
                }
            }
        }

        #endregion
        #region "Slightly different"

        /// <summary>
        /// Reads only the type, so it works even after the parent is gone.
        /// </summary>
        public bool IsAutoType
        {
            get
            {
                //Do not need check is valid as we do not refernce parent object
                return mType.IsAutoType;
            }
        }

        private void _SetIsMember()
        {
            mFirstTime = false;
        }

        private void _SetNotFirstTime()
        {
            mFirstTime = true;
        }

        private void CheckIsValid()
        {
            if (mParent == null)
                throw new COMException(Resources.Generic_InvalidState);
        }

        #endregion

        #region "Proposed"

        public bool IsModified
        {
            get
            {
                CheckIsValid();

                return _IsModified();
            }
        }

        /// <summary>
        /// Reading RawValue requests read permission, so IsModified needs read rights as well.
        /// </summary>
        private bool _IsModified()
        {
            string raw = RawValue;
            if (IsAutoType && raw != null)
            {
                // With a view mask, the raw value is compared against the masked display string
                // rather than the plain auto value.
                if (!string.IsNullOrWhiteSpace(mType.ViewMask))
                    return (raw.ToString() != GetValueAsString());
                else return (raw != _GetAutoValue());
            }

            string defaultVal = mType.DefaultValue;
            // A blank stored value with a non-blank default counts as modified, so the default
            // gets saved.
            if (string.IsNullOrWhiteSpace(raw) && !string.IsNullOrWhiteSpace(defaultVal))
                return true;

            switch (mType.EditType)
            {
                case MdEditType.mdeFixed:
                    if (!string.IsNullOrWhiteSpace(mType.ViewMask))
                        return ((raw ?? string.Empty) != GetValueAsString());
                    return (raw != mType.DefaultValue);
                case MdEditType.mdeLocked:
                    if (GetIsNewValue())
                        return true;
                    break;
            }

            return mModified;
        }

        public bool RawIsModified
        {
            get
            {
                return mModified;
            }
        }

        #endregion

        #region "Needs if string to masked string work !"

        /// <summary>
        /// Unlike the Value setter, this skips correction, validation, logging and the modified
        /// flag; it fires the changed event only when notify is true.
        /// </summary>
        public void SetValueAsString(in string value, bool notify)
        {
            SetValue(value, notify);
        }

        /// <summary>
        /// Masks apply only to auto and fixed types; other types return the unmasked value. Each
        /// '#' takes the next character and any other mask character is copied. Example: mask
        /// "##-##" with "1234" gives "12-34", but with "12" the loop stops after the second
        /// character and gives "12".
        /// </summary>
        public string GetValueAsString()
        {
            if (_IsAuto() || mType.EditType == MdEditType.mdeFixed)
            {
                string viewMask = mType.ViewMask;
                if (!string.IsNullOrWhiteSpace(viewMask))
                {
                    string val = _GetValueAsString();
                    string tmpStr = string.Empty;

                    int j = 0;
                    // A null or empty value yields an empty string, not null.
                    if (!string.IsNullOrEmpty(val) && viewMask.Length > 0)
                    {
                        foreach (char ch in viewMask)
                        {
                           switch (ch)
                            {
                                case '#':
                                    {
                                        tmpStr += val[j++].ToString();
                                        break;
                                    }
                                default:
                                    {
                                        tmpStr += ch.ToString();
                                        break;
                                    }
                            }

                            //Boundary check
                            if (j > val.Length - 1)
                                break;
                        }
                    }

                    return tmpStr;
                }
            }

            return _GetValueAsString();
        }

        private string _GetValueAsString()
        {
            if (_IsAuto())
                return _GetAutoValue();
            else if (string.IsNullOrWhiteSpace(Value) || mType.EditType == MdEditType.mdeFixed)
                return mType.DefaultValue;
            else if (string.IsNullOrWhiteSpace(mValue))
                return mType.DefaultValue;
            else
                return mValue;
        }

        #endregion
    }
}

/*
 * Search criterion that matches a folder item by its metadata. Matches needs read permission on
 * the item, then tests either the single item of the chosen MetaType or every metadata item until
 * one passes. _Value applies Operator to the item's effective value. A search Value containing
 * wildcards becomes a match mask for the equal, not-equal and like operators. Otherwise values are
 * compared as typed numbers and dates when a MetaType is set, or as case-insensitive strings when
 * none is set. Conversion and type-mismatch errors make an item fail to match instead of throwing.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(true), Guid("b93aa2c4-c8e2-46de-844e-5aa14f04247a")]
    [ProgId("Bratenix.ChaosKernel.Api.CMetadataSearchCriteria"), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMetadataSearchCriteria))]
    public class CMetadataSearchCriteria : CSearchCriteria, IMetadataSearchCriteria
    {
        private IMetaType mMetaType = null;
        private CompareType mOperator;
        private string mValue;

        #region "Private"

        /// <summary>
        /// Non-empty only while Value contains wildcards; the Value setter keeps the two in step.
        /// </summary>
        private string mMatchMask = string.Empty;

        /// <summary>
        /// Blank means null or whitespace and sorts before any non-blank value; two blanks compare
        /// equal. Example: (" ", "a") gives -1, and ("B", "a") gives 1 because case is ignored.
        /// </summary>
        private int _Compare(in string x, in string y)
        {
            if (x == null || string.IsNullOrWhiteSpace(x))
            {
                if (y != null && !string.IsNullOrWhiteSpace(y))
                    return -1;
                else
                    return 0;
            }
            else if (y == null || string.IsNullOrWhiteSpace(y))
            {
                if (x != null && !string.IsNullOrWhiteSpace(x))
                    return 1;
                else
                    return 0;
            }
            return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Both sides must have the same data type, otherwise ArgumentsDifferentTypeException is
        /// thrown. Typed compares fix cases that string order gets wrong: as integers "10" is
        /// greater than "9", though ordinally "10" sorts first. Conversions use the current
        /// culture, and date types compare the full DateTime, time included. An unknown type raises
        /// a COMException, which _Value does not turn into false.
        /// </summary>
        private static int CompareAllCases(string x, MdDataType xType, string y, MdDataType yType)
        {
            if (xType == MdDataType.mdtString)
            {
                if (yType != MdDataType.mdtString)
                    throw new ArgumentsDifferentTypeException("Arguments have different base type");
                return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
            }
            else if (xType == MdDataType.mdtInteger)
            {
                if (yType != MdDataType.mdtInteger)
                    throw new ArgumentsDifferentTypeException("Arguments have different base type");

                int a = Convert.ToInt32(x);
                int b = Convert.ToInt32(y);

                if (a > b)
                    return 1;
                if (a < b)
                    return -1;
                return 0;
            }
            else if (xType == MdDataType.mdtDate)
            {
                if (yType != MdDataType.mdtDate)
                    throw new ArgumentsDifferentTypeException("Arguments have different base type");

                DateTime nowTime = Convert.ToDateTime(x);
                DateTime oldTime = Convert.ToDateTime(y);

                return DateTime.Compare(nowTime, oldTime);
            }
            else if (xType == MdDataType.mdtDateTime)
            {
                if (yType != MdDataType.mdtDateTime)
                    throw new ArgumentsDifferentTypeException("Arguments have different base type");

                DateTime nowTime = Convert.ToDateTime(x);
                DateTime oldTime = Convert.ToDateTime(y);

                return DateTime.Compare(nowTime, oldTime);
            }
            else if (xType == MdDataType.mdtFloat)
            {
                if (yType != MdDataType.mdtFloat)
                    throw new ArgumentsDifferentTypeException("Arguments have different base type");

                double a = Convert.ToDouble(x);
                double b = Convert.ToDouble(y);

                if (a > b)
                    return 1;
                if (a < b)
                    return -1;
                return 0;
            }
            else
                throw new COMException("Unknown datatype to compare");
        }

        /// <summary>
        /// Same blank handling as the string overload, with typed comparison only when both sides
        /// are non-blank.
        /// </summary>
        private static int _Compare(in string x, in MdDataType xType, in string y, in MdDataType yType)
        {
            if (x == null || string.IsNullOrWhiteSpace(x))
            {
                if (y != null && !string.IsNullOrWhiteSpace(y))
                    return -1;
                else
                    return 0;
            }
            else if (y == null || string.IsNullOrWhiteSpace(y))
            {
                if (x != null && !string.IsNullOrWhiteSpace(x))
                    return 1;
                else
                    return 0;
            }
            return CompareAllCases(x, xType, y, yType);
        }

        private bool _Value(in IMetadataItem metadataItem)
        {
            if (metadataItem != null)
            {
                try
                {
                    string itemValue = metadataItem.Value;

                    switch(mOperator)
                    {
                        case CompareType.compareEqual:

                            // The mask is used only when the item value is non-blank; a blank item
                            // falls through to the comparison, where a blank sorts below the
                            // non-blank mask text, so it never equals and always passes not-equal.
                            if(!string.IsNullOrWhiteSpace(mMatchMask) && !string.IsNullOrWhiteSpace(itemValue))
                                return CHelperFunctions.Match(itemValue, mMatchMask);

                            // When MetaType is set, the item's own data type is compared with the
                            // criterion type, and a mismatch counts as no match.
                            if (mMetaType != null)
                                return _Compare(metadataItem.Value, metadataItem.MetaType.DataType, mValue, mMetaType.DataType) == 0;
                            else
                                return _Compare(metadataItem.Value, mValue) == 0;

                        case CompareType.compareNotEqual:

                            if(!string.IsNullOrWhiteSpace(mMatchMask) && !string.IsNullOrWhiteSpace(itemValue))
                                return !CHelperFunctions.Match(itemValue, mMatchMask);

                            if (mMetaType != null)
                                return _Compare(metadataItem.Value, metadataItem.MetaType.DataType, mValue, mMetaType.DataType) != 0;
                            else
                                return _Compare(metadataItem.Value, mValue) != 0;

                        // The match mask is ignored here, so wildcard characters are compared
                        // literally.
                        case CompareType.compareLessThan:

                            if (mMetaType != null)
                                return (_Compare(metadataItem.Value, metadataItem.MetaType.DataType, mValue, mMetaType.DataType) < 0);
                            else
                                return _Compare(metadataItem.Value, mValue) < 0;

                        case CompareType.compareGreaterThan:

                            if (mMetaType != null)
                                return _Compare(metadataItem.Value, metadataItem.MetaType.DataType, mValue, mMetaType.DataType) > 0;
                            else
                                return _Compare(metadataItem.Value, mValue) > 0;

                        case CompareType.compareLike:

                            if(!string.IsNullOrWhiteSpace(mMatchMask) && !string.IsNullOrWhiteSpace(itemValue))
                                return CHelperFunctions.Match(itemValue, mMatchMask);

                            // Substring test; an item that is blank while the mask is set also
                            // reaches this line, where it returns false.
                            return _Contains(mValue, metadataItem.Value);

                        default:
                            return false;
                    }
                }
                catch (InvalidCastException)
                {
                    return false;
                }
                catch (ArgumentsDifferentTypeException)
                {
                    return false;
                }
                catch (FormatException)
                {
                    return false;
                }
                catch (OverflowException)
                {
                    return false;
                }
                catch
                {
                    throw;
                }
            }

            return false;
        }

        /// <summary>
        /// A blank search text matches every item, blank items included; otherwise the search is a
        /// case-insensitive substring test. Example: "ab" is found in "xABy".
        /// </summary>
        private static bool _Contains(string lookfor, string Inval)
        {
            if (string.IsNullOrWhiteSpace(lookfor))
                return true;
            else if (string.IsNullOrWhiteSpace(Inval))
                return false;
            return Inval.IndexOf(lookfor, StringComparison.OrdinalIgnoreCase) != -1;
        }

        #endregion

        #region "Public"

        public CMetadataSearchCriteria() : base()
        {
        }

        public IMetaType MetaType
        {
            get
            {
                return mMetaType;
            }
            set
            {
                mMetaType = value;
            }
        }

        public CompareType Operator
        {
            get
            {
                return mOperator;
            }
            set
            {
                mOperator = value;
            }
        }

        public string Value
        {
            get
            {
                return mValue;
            }
            // Assigning a value without wildcards clears any earlier mask.
            set
            {
                mValue = value;

                if (value != null)
                {
                    string val = value;
                    if (CHelperFunctions.HasWildCards(val))
                    {
                        mMatchMask = val;
                        return;
                    }
                }

                mMatchMask = string.Empty;
            }
        }

        public override bool Matches(IFolderItem item)
        {
            // HasPermission rather than RequestPermission, so an unreadable item just fails to
            // match instead of throwing.
            if (item != null && item.EffectiveRights.HasPermission(PermissionType.canReadMetadata))
            {
                IMetadata metaData = item.Metadata;
                if (metaData != null)
                {
                    if (mMetaType != null)
                    {
                        // With a MetaType, only that one item is tested, and an item without it
                        // never matches.
                        IMetadataItem tmpMeta = metaData.FindType(mMetaType);
                        return tmpMeta != null && _Value(tmpMeta);
                    }
                    else
                    {
                        // Without a MetaType, the item matches if any of its metadata items
                        // satisfies the operator.
                        foreach (IMetadataItem tmpMeta in metaData)
                        {
                            if (_Value(tmpMeta))
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        #endregion
    }
}

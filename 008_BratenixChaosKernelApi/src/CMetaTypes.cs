/*
 * Holds the meta types of one metadata configuration as a collection searched by Tag, ignoring
 * case. The constructor only locates the metaTypes element among the given child nodes.
 * ReadMetaTypes runs when Find or CopyTo first calls EnsureLoaded, or directly through Open and
 * Refresh. Adding and saving first request a permission through the parent configuration, and
 * IsModified combines the collection's own flag with every item's flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CMetaTypes : Collection<IMetaType>, IMetaTypes
    {
        public const string XmlNodeName = "metaTypes";
        public const string XmlVersionAttribute = "version";
        private CMetadataConfig mParent;
        private bool mIsModified;
        private XmlNode mNode;
        private const int CurrentVersion = 2;
        /// <summary>
        /// True until the first load; EnsureLoaded and Open clear it.
        /// </summary>
        private bool mNeedsLoad = true;
        private int mVersion = CurrentVersion;
        /// <summary>
        /// Keeps the first child whose name is exactly "metaTypes", compared case-sensitively, and
        /// stops there. With no such child, or a null list, mNode stays null.
        /// </summary>
        public CMetaTypes(in CMetadataConfig parent, in XmlNodeList childNodes)
        {
            this.mParent = parent;
            this.mIsModified = false;
            this.mNeedsLoad = true;
            this.mVersion = CurrentVersion;
            if (childNodes != null)
            {
                foreach (XmlNode child in childNodes)
                {
                    if (child != null)
                    {
                        if (child.Name.Equals("metaTypes"))
                        {
                            this.mNode = child;
                            return;
                        }
                    }
                }
            }
        }

        public IMetadataConfig Parent
        {
            get
            {
                CheckParent();
                return mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                CheckParent();
                return mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                CheckParent();
                return mParent.Connection;
            }
        }

        public IMetadataConfig Config
        {
            get
            {
                CheckParent();
                return mParent;
            }
        }

        /// <summary>
        /// True when the collection's own flag or any item's flag is set; the scan stops at the
        /// first modified item.
        /// </summary>
        public bool IsModified
        {
            get
            {
                if (this.mIsModified)
                {
                    return true;
                }
                foreach (IMetaType metatype in this.Items)
                {
                    if (metatype.IsModified)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Runs the parent check, then the permission request, then the duplicate check, so a
        /// caller without rights fails before any lookup. Find ignores case, so adding "INVOICE"
        /// when "Invoice" exists throws E_METATYPENAME_EXISTS.
        /// </summary>
        public IMetaType Add(string MetaTypeName)
        {
            CheckParent();
            RequestModifyPermission();
            if (this.Find(MetaTypeName) != null)
            {
                throw new COMException(LibResources.E_METATYPENAME_EXISTS);
            }
            CMetaType destType = CreateMetaType(in MetaTypeName);
            AddItem(destType, true);
            return destType;
        }

        /// <summary>
        /// Each source type is matched in Destination by Tag, created there when missing, then
        /// copied into. Progress positions run from 1 to Count after BeginFile announces Count.
        /// Every item must be a CMetaType or the cast throws.
        /// </summary>
        public void CopyTo(IMetaTypes Destination, IProgressMeter Progress)
        {
            EnsureLoaded(true);
            if (Progress != null && this.Items != null)
            {
                Progress.BeginFile(LibResources.S_COPY_METATYPES_INIT, this.Items.Count);
            }
            int loopCounter = 1;
            CMetaType sourceType = null;
            IMetaType destType = null;

            foreach (IMetaType i in this.Items)
            {
                sourceType = (CMetaType)i;
                destType = Destination.Find(sourceType.Tag);
                if (destType == null)
                {
                    destType = Destination.Add(sourceType.Tag);
                }
                sourceType.CopyTo(destType);
                if (Progress != null)
                {
                    Progress.SetFilePos(loopCounter);
                }
                loopCounter++;
            }
        }

        /// <summary>
        /// Clears the flag before reading, so a nested call during ReadMetaTypes, or any call after
        /// it throws, does not start another load.
        /// </summary>
        private void EnsureLoaded(bool x)
        {
            if (this.mNeedsLoad)
            {
                this.mNeedsLoad = false;
                ReadMetaTypes(x);
            }
        }

        private void CheckParent()
        {
            if (this.mParent == null)
            {
                throw new COMException(LibResources.E_PARENT_MISSING);
            }
        }

        /// <summary>
        /// Linear scan by Tag, ignoring case, that returns the first match; an empty name returns
        /// null without scanning.
        /// </summary>
        public IMetaType Find(string NameToFind)
        {
            CheckParent();
            EnsureLoaded(true);
            if (NameToFind != string.Empty)
            {
                for (int loopCounter = 0; loopCounter < this.Items.Count; loopCounter++)
                {
                    if (NameToFind.Equals(this.Items[loopCounter].Tag, StringComparison.OrdinalIgnoreCase))
                    {
                        return this.Items[loopCounter];
                    }
                }
            }
            return null;
        }

        public bool ConfigFileHasChanged()
        {
            CheckParent();
            return this.mParent.ConfigFileHasChanged();
        }

        private void AddItem(in CMetaType x, bool y)
        {
            this.Items.Add(x);
        }

        public void Refresh()
        {
            ReadMetaTypes(false);
        }

        /// <summary>
        /// Goes through Config, which throws a COMException without a parent, then asks the
        /// configuration's parent for canModifyConfig.
        /// </summary>
        private void RequestModifyPermission()
        {
            Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
        }

        /// <summary>
        /// Clears this flag and each item's flag; every item must be a CMetaType or the cast
        /// throws.
        /// </summary>
        public void ResetIsModified()
        {
            this.mIsModified = false;
            foreach (IMetaType metatype in this.Items)
            {
                ((CMetaType)metatype).ResetIsModified();
            }
        }

        public void Save()
        {
            CheckParent();
            RequestModifyPermission();
            SaveModified();
        }

        /// <summary>
        /// Only items reporting IsModified are saved; the collection's own flag is left as it is.
        /// </summary>
        private void SaveModified()
        {
            foreach (CMetaType metatype in this.Items)
            {
                if (metatype.IsModified)
                {
                    metatype.Save();
                }
            }
        }

        /// <summary>
        /// Clears mNeedsLoad first so that EnsureLoaded will not read the meta types a second time.
        /// </summary>
        public void Open()
        {
            this.mNeedsLoad = false;
            ReadMetaTypes(false);
        }
    }
}

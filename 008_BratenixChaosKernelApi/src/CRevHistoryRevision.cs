/*
 * Represents one revision in a revision history, identified by a revision id. Its INI section,
 * looked up through the parent CRevHistoryRevisions, is named RevIdPfx plus the id; e.g. id "7"
 * gives "REV:7". Its values are created and opened on first use and cached, and IsModified, Save
 * and Refresh act on them only once loaded. Renaming through SetRevTag and deletion both work on
 * that section and mark the parent modified. Deletion first requests canModifyMetadata from the
 * owning history's rights.
 */
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CRevHistoryRevision : IRevHistoryRevision
    {
        private CRevHistoryRevisions mParent;
        private CRevHistoryValues mRevHistoryValues = null;
        /// <summary>
        /// Prefix shared by every revision's section name.
        /// </summary>
        public static string RevIdPfx = "REV:";
        /// <summary>
        /// Empty by default, which makes the section name just "REV:" until an id is set.
        /// </summary>
        private string mRevId = string.Empty;

        public CRevHistoryRevision(in CRevHistoryRevisions parent)
        {
            this.mParent = parent;
        }

        public CRevHistoryRevision(in CRevHistoryRevisions parent, in string revId)
        {
            this.mParent = parent;
            this.mRevId = revId;
        }

        private void CheckDestroyed()
        {
            if (this.mParent == null)
            {
                throw new COMException(Sr.eObjDestoyed());
            }
        }

        public IRevHistoryRevisions Parent
        {
            get
            {
                this.CheckDestroyed();
                return this.mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                this.CheckDestroyed();
                return this.mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                this.CheckDestroyed();
                return this.mParent.Connection;
            }
        }

        public bool IsModified
        {
            get
            {
                this.CheckDestroyed();
                // Values never loaded count as unmodified.
                return ((this.mRevHistoryValues != null) && (this.mRevHistoryValues.IsModified));
            }
        }

        public IMetadata Metadata
        {
            get
            {
                this.CheckDestroyed();
                return this.mParent.Metadata;
            }
        }

        public CRevHistoryValues GetValues()
        {
            // Values are created and opened once; a null from CreateValues throws
            // cannotCreateInstance and leaves the field null for a retry. This path has no
            // destroyed check.
            if (this.mRevHistoryValues == null)
            {
                this.mRevHistoryValues = this.CreateValues();

                if (this.mRevHistoryValues != null)
                {
                    this.mRevHistoryValues.Open();
                }
                else
                {
                    throw new COMException(Sr.cannotCreateInstance());
                }
            }
            return mRevHistoryValues;
        }

        public IRevHistoryValues Values
        {
            get
            {
                this.CheckDestroyed();
                this.GetValues();
                return this.mRevHistoryValues;
            }
        }

        public void Delete()
        {
            this.CheckDestroyed();
            // The right comes from the owning history, reached through the parent's GetHistoryO.
            this.GetHistoryO().EffectiveRights.RequestPermission(PermissionType.canModifyMetadata);

            DoDelete();
            DoRefresh(false, false);
        }

        public void Refresh()
        {
            this.CheckDestroyed();
            DoRefresh(true);
        }

        protected virtual void DoRefresh(bool notify)
        {
            if (this.mRevHistoryValues != null)
            {
                this.mRevHistoryValues.Refresh();
            }
        }

        public void Save()
        {
            this.CheckDestroyed();
            DoSave();
        }

        protected virtual void DoSave()
        {
            if (this.mRevHistoryValues != null)
            {
                this.mRevHistoryValues.Save();
            }
        }

        public CRevHistoryValue FindValue(in IMetaType type)
        {
            this.GetValues();
            return this.mRevHistoryValues.Find(type);
        }

        public CRevHistory GetHistoryO()
        {
            CheckDestroyed();
            return mParent.GetHistoryO();
        }

        public virtual void SetRevTag(in string revTag)
        {
            if (mRevId != revTag)
            {
                // The section is looked up under the old id before SetRevId changes it, because a
                // later lookup would search for the new name; e.g. changing "3" to "4" renames
                // section "REV:3" to "REV:4".
                CIniSection thisSection = FindSection();
                SetRevId(revTag);
                // With no existing section only the id changes, and the parent is not flagged
                // modified.
                if (thisSection != null)
                {
                    thisSection.Name = GetSectionName();
                    mParent.IsModified = true;
                }
            }
        }

        public CIniSection FindSection()
        {
            return mParent.FindSection(GetSectionName());
        }

        public CIniSection GetSection()
        {
            return mParent.GetSection(GetSectionName());
        }

        public string GetSectionName()
        {
            return RevIdPfx + mRevId;
        }

        protected virtual void DoDelete()
        {
            CIniSection section = FindSection();
            if (section != null)
            {
                // The section is emptied rather than removed, and the parent is flagged modified
                // even when no section was found.
                section.Clear();
            }
            mParent.IsModified = true;
        }

        public virtual string GetRevId()
        {
            return mRevId;
        }

        /// <summary>
        /// Changes only the in-memory id; SetRevTag also renames the section.
        /// </summary>
        public virtual void SetRevId(in string revId)
        {
            mRevId = revId;
        }
    }
}

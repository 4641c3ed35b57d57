/*
 * Holds the links of one owner document version, in a direction fixed at construction:
 * parent-to-child or the reverse. Add and CDocLink.Delete change the list and raise LinkAdded,
 * LinkDeleting and LinkDeleted through CDocLinkEvents. IsModified combines the collection's own
 * flag with each link's flag, and DoSave uses it to decide whether to rewrite the add-on file
 * beside the owner document. That file is deleted when no links remain; otherwise it gets a short
 * header and one CDocLink.GetAsString line per link.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.IO;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CDocLinks : Collection<IDocLink>, ICollection<IDocLink>, IEnumerable<IDocLink>, System.Collections.IEnumerable, IDocLinks
    {
        public CDocLinks(in CDocVersion parent, Boolean isParentToChildLinks)
        {
            mParent = parent;
            mIsParentToChildLinks = isParentToChildLinks;
            mIsModified = false;
        }

        /// <summary>
        /// Owner version; the links in this collection are relative to it.
        /// </summary>
        private CDocVersion mParent;
        private DateTime mLoadTime = DateTime.MinValue;
        private Boolean mIsParentToChildLinks;
        private Boolean mIsModified;

        /// <summary>
        /// Extension passed to GetAddonFileName to name the file the links are saved in.
        /// </summary>
        public static String FileExt = EncodedStrings.Get(1804505518);

        private void CheckValid()
        {
            if (mParent == null)
            {
                throw new COMException(Resources.Text75());
            }
        }

        public IDocVersion Parent
        {
            get
            {
                CheckValid();
                return mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                CheckValid();
                return mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                CheckValid();
                return mParent.Connection;
            }
        }

        /// <summary>
        /// True if the collection itself or any link is flagged, so one edited link makes the whole
        /// collection count as modified.
        /// </summary>
        public Boolean IsModified
        {
            get
            {
                if (mIsModified)
                {
                    return true;
                }

                foreach (IDocLink link in Items)
                {
                    if (link.IsModified)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Rejects null, a version whose Parent equals the owner's Parent, and a version on another
        /// connection. Permission is requested on the owner for parent-to-child links and on the
        /// target otherwise. The new link is then appended with a LinkAdded event.
        /// </summary>
        public IDocLink Add(IDocVersion Document)
        {
            CheckValid();
            if (Document == null || mParent.Parent == Document.Parent)
            {
                throw new COMException(Resources.Text70());
            }
            if (mParent.Connection != Document.Connection)
            {
                throw new COMException(Resources.Text90());
            }

            if (IsParentToChildLinks())
            {
                InternalParent().EffectiveRights.RequestPermission(PermissionType.canModify);
            }
            else
            {
                Document.EffectiveRights.RequestPermission(PermissionType.canModify);
            }

            CDocLink link;
            CDocVersion version = Document as CDocVersion;
            link = CreateLink(version);

            AddLink(link, true);

            return link;
        }

        public Boolean IsParentToChildLinks()
        {
            return mIsParentToChildLinks;
        }

        /// <summary>
        /// Defaults to true; CDocLink.Delete uses it so a removal is saved even when no remaining
        /// link is modified.
        /// </summary>
        public void SetIsModified(Boolean modified = true)
        {
            mIsModified = modified;
        }

        /// <summary>
        /// Matches by reference and does nothing when the link is absent. Returning right after
        /// Items.Remove is required, because the underlying list's enumerator throws if the loop
        /// moves on after the list has changed.
        /// </summary>
        public void RemoveLink(CDocLink link)
        {
            foreach (CDocLink item in Items)
            {
                if (item == link)
                {
                    CDocLink removed = item;
                    CDocLinkEvents.FireLinkDeleting(removed);
                    Items.Remove(item);
                    CDocLinkEvents.FireLinkDeleted(this, removed);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the first link whose target belongs to Document; each LinkedTo access may
        /// resolve a target by file name.
        /// </summary>
        public IDocLink FindDocLink(IDocument Document)
        {
            CheckValid();
            foreach (IDocLink docLink in Items)
            {
                if (docLink.LinkedTo.Document == Document)
                {
                    return docLink;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares versions by reference, so a link to a different version of the same document
        /// does not match.
        /// </summary>
        public IDocLink FindLink(IDocVersion Document)
        {
            CheckValid();
            foreach (IDocLink docLink in Items)
            {
                if (docLink.LinkedTo == Document)
                {
                    return docLink;
                }
            }
            return null;
        }

        private CDocument GetDocument()
        {
            CheckValid();
            return mParent.Document as CDocument;
        }

        private void AddLink(in CDocLink link, Boolean notify)
        {
            Items.Add(link);

            if (notify)
            {
                CDocLinkEvents.FireLinkAdded(link);
            }
        }

        /// <summary>
        /// Calls LoadLinks(false) after the validity check, then clears the flag; Open makes the
        /// same call without either step.
        /// </summary>
        public void Refresh()
        {
            CheckValid();
            LoadLinks(false);

            mIsModified = false;
        }

        /// <summary>
        /// Clears only the collection's flag. Each link keeps its own flag until that link is saved
        /// or refreshed, so IsModified may still be true afterwards.
        /// </summary>
        public void Save()
        {
            DoSave();

            mIsModified = false;
        }

        /// <summary>
        /// The file name is computed first, which throws through CheckValid once the owner is gone.
        /// Nothing is written unless IsModified is true, and an empty list deletes any existing
        /// file instead of leaving an empty one.
        /// </summary>
        public void DoSave()
        {
            String text;
            String fileName = GetDocument().GetAddonFileName(FileExt);

            if (!IsModified)
            {
                return;
            }

            if (Items.Count == 0)
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                return;
            }

            text = String.Empty;
            // The file is overwritten, not appended, in an encoding named by an encoded string.
            // The header holds a labelled file name, the owner's LastWriteTime, the current user
            // name and the current time, followed by a blank line. Both times use the current
            // culture's format.
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.GetEncoding(EncodedStrings.Get(1804505496))))
            {
                text = EncodedStrings.Get(1804505690) + fileName;
                writer.WriteLine(text);

                text = EncodedStrings.Get(1804505679) + mParent.LastWriteTime.ToString();
                writer.WriteLine(text);

                text = EncodedStrings.Get(1804505636) + Environment.UserName;
                writer.WriteLine(text);

                text = EncodedStrings.Get(1804505679) + DateTime.Now.ToString();
                writer.WriteLine(text);

                text = String.Empty;
                writer.WriteLine(text);

                foreach (IDocLink link in Items)
                {
                    text = ((CDocLink)link).GetAsString();
                    writer.WriteLine(text);
                }
            }
        }

        public void Open()
        {
            LoadLinks(false);
        }

        /// <summary>
        /// Concrete owner version, used by CDocLink for folder and document lookups.
        /// </summary>
        public CDocVersion InternalParent()
        {
            CheckValid();
            return mParent;
        }
    }
}

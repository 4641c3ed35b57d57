/*
 * Represents one stored link between an owner document version and another version. Placement
 * values (tile mode, insert, scale, rotation, layer) are kept in a private CDocLinkData, along
 * with a file name from which the target version is looked up on demand. The owning CDocLinks
 * fixes the direction: in a parent-to-child collection the owner is the parent end, otherwise it
 * is the child end. Most public members first check that the link still belongs to a collection,
 * and property setters ask for modify permission on the owner before raising LinkChanged through
 * CDocLinkEvents. Parse reads one saved text line into a CDocLinkData, and GetAsString produces
 * the line that CDocLinks writes for each link.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Globalization;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CDocLink : IDocLink
    {
        /// <summary>
        /// Creates a link whose target is already resolved; the file name is taken from the
        /// target's FullName, and placement values start at the CDocLinkData defaults.
        /// </summary>
        public CDocLink(in CDocLinks parent, in CDocVersion linkedTo)
        {
            mParent = parent;
            mIsModified = false;
            mLinkedTo = linkedTo;
            mData = new CDocLinkData();

            // FullName is stored as given; GetFileName rebuilds the name only when it is blank.
            mFileName = linkedTo.FullName;
        }

        /// <summary>
        /// Creates a resolved link with given placement values. They are copied into a new
        /// CDocLinkData, so later changes to data do not reach this link. The file name comes from
        /// data, not from linkedTo.
        /// </summary>
        public CDocLink(in CDocLinks parent, in CDocVersion linkedTo, in CDocLinkData data)
        {
            mParent = parent;
            mIsModified = false;
            mLinkedTo = linkedTo;

            mData = new CDocLinkData();
            mData.Copy(data);

            mFileName = data.FileName;
        }

        /// <summary>
        /// Creates an unresolved link from stored values, such as those filled in by Parse. The
        /// target stays null until ParentDocVersion, ChildDocVersion or LinkedTo looks it up by
        /// file name.
        /// </summary>
        public CDocLink(in CDocLinks parent, in CDocLinkData data)
        {
            mParent = parent;
            mIsModified = false;
            mLinkedTo = null;

            mData = new CDocLinkData();
            mData.Copy(data);

            mFileName = data.FileName;
        }

        /// <summary>
        /// Owning collection. Delete sets it to null, after which every member that calls
        /// CheckValid throws.
        /// </summary>
        private CDocLinks mParent;
        private Boolean mIsModified;
        /// <summary>
        /// Cached target version. Null means it is not yet resolved or was cleared by Set, and the
        /// getters retry the lookup on each access while it stays null.
        /// </summary>
        private CDocVersion mLinkedTo;
        private CDocLinkData mData;
        /// <summary>
        /// Target path as stored, usually relative to the owner's folder; an empty value makes
        /// GetFileName rebuild it from mLinkedTo.
        /// </summary>
        private String mFileName = String.Empty;

        /// <summary>
        /// Replaces all placement values and the file name, then drops the cached target so the
        /// next getter resolves the new file name instead of keeping the old target.
        /// </summary>
        public void Set(in CDocLinkData data, Boolean notify)
        {
            if (mData == null)
            {
                mData = new CDocLinkData();
            }
            mData.Copy(data);

            mFileName = data.FileName;

            UpdateLinkedTo(notify);
        }

        /// <summary>
        /// Only fires when a target was resolved; a link with no target resolved stays silent
        /// here even when notify is true.
        /// </summary>
        private void UpdateLinkedTo(Boolean notify)
        {
            if (mLinkedTo != null)
            {
                mLinkedTo = null;
                if (notify)
                {
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        /// <summary>
        /// Guards against use after Delete: a link without a collection has no owner for permission
        /// checks, lookups or saving.
        /// </summary>
        private void CheckValid()
        {
            if (mParent == null)
            {
                throw new COMException(Resources.Text75());
            }
        }

        /// <summary>
        /// Like the other public getters here, throws COMException through CheckValid once the link
        /// has been deleted.
        /// </summary>
        public IDocLinks Parent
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
        /// Direction belongs to the collection, not the link, so all links in one CDocLinks share
        /// it.
        /// </summary>
        private Boolean IsParentToChild()
        {
            CheckValid();
            return mParent.IsParentToChildLinks();
        }

        /// <summary>
        /// For a parent-to-child collection the parent end is the owner version. Otherwise it is
        /// the link target, resolved lazily and cached in mLinkedTo.
        /// </summary>
        public IDocVersion ParentDocVersion
        {
            get
            {
                CheckValid();
                if (IsParentToChild())
                {
                    return mParent.Parent;
                }

                if (mLinkedTo == null)
                {
                    mLinkedTo = ResolveLinkedTo() as CDocVersion;
                }
                return mLinkedTo;
            }
        }

        /// <summary>
        /// Mirror of ParentDocVersion: the target is the child in a parent-to-child collection, and
        /// the owner is the child otherwise.
        /// </summary>
        public IDocVersion ChildDocVersion
        {
            get
            {
                CheckValid();
                if (IsParentToChild())
                {
                    if (mLinkedTo == null)
                    {
                        mLinkedTo = ResolveLinkedTo() as CDocVersion;
                    }
                    return mLinkedTo;
                }
                return mParent.Parent;
            }
        }

        /// <summary>
        /// Looks the target up from the stored file name. A miss returns null and leaves mLinkedTo
        /// null, so the next access tries again.
        /// </summary>
        private IDocVersion ResolveLinkedTo()
        {
            return FindDocVersion(mFileName);
        }

        /// <summary>
        /// Lookup order is the path relative to the owner's folder, then the path through
        /// DocManager, then both again with the default extension added when the path has none. The
        /// first IDocument found wins, and its CurrentVersion is returned, so a link resolved by
        /// name points at the document's current version. The result is null when the owner has no
        /// folder.
        /// </summary>
        private IDocVersion FindDocVersion(in String path)
        {
            IDocVersion parentVersion = mParent.Parent;
            if (parentVersion != null)
            {
                IFolder folder = parentVersion.Folder;
                if (folder != null)
                {
                    IDocument document = folder.FindFolderOrDocument(path) as IDocument;
                    if (document == null)
                    {
                        document = DocManager.FolderItemFromPath(path) as IDocument;
                    }
                    if (document == null)
                    {
                        String pathWithExt = path;
                        // Retries only when an extension was actually added, so a path that
                        // already has one is not looked up twice.
                        if (AddDefaultExtension(ref pathWithExt))
                        {
                            document = folder.FindFolderOrDocument(pathWithExt) as IDocument;
                            if (document == null)
                            {
                                document = DocManager.FolderItemFromPath(pathWithExt) as IDocument;
                            }
                        }
                    }
                    if (document != null)
                    {
                        return document.CurrentVersion;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both branches end at the owner version, because ParentDocVersion (parent-to-child) and
        /// ChildDocVersion (otherwise) return mParent.Parent. No target lookup is triggered here.
        /// </summary>
        private void RequestModifyPermission()
        {
            if (IsParentToChild())
            {
                ParentDocVersion.EffectiveRights.RequestPermission(PermissionType.canModify);
            }
            else
            {
                ChildDocVersion.EffectiveRights.RequestPermission(PermissionType.canModify);
            }
        }

        /// <summary>
        /// Change hook for TileMode; like the other On...Changing hooks, it only sets the modified
        /// flag.
        /// </summary>
        private void OnTileModeChanging(Int64 value)
        {
            SetModified();
        }

        /// <summary>
        /// Cleared only by Save and Refresh; CDocLinks.IsModified also reads this flag when
        /// deciding whether its file must be rewritten.
        /// </summary>
        private void SetModified()
        {
            mIsModified = true;
        }

        public Int32 TileMode
        {
            get
            {
                CheckValid();
                return mData.TileMode;
            }
            set
            {
                CheckValid();
                // Permission is requested before the equality check, so assigning the current
                // value still needs modify rights, though it changes nothing and fires no event.
                RequestModifyPermission();
                if (mData.TileMode != value)
                {
                    // Each setter marks the link modified, stores the value, then fires
                    // LinkChanged, so handlers already see the new value and IsModified as true.
                    OnTileModeChanging(value);

                    mData.TileMode = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        public Double InsertN
        {
            get
            {
                CheckValid();
                return mData.InsertN;
            }
            set
            {
                CheckValid();
                RequestModifyPermission();
                // The comparison is exact, so 1.0 and 1.0000000001 count as different values and
                // both raise an event.
                if (mData.InsertN != value)
                {
                    OnInsertNChanging(value);

                    mData.InsertN = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        public Double InsertE
        {
            get
            {
                CheckValid();
                return mData.InsertE;
            }
            set
            {
                CheckValid();
                RequestModifyPermission();
                if (mData.InsertE != value)
                {
                    OnInsertEChanging(value);

                    mData.InsertE = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        public Double InsertZ
        {
            get
            {
                CheckValid();
                return mData.InsertZ;
            }
            set
            {
                CheckValid();
                RequestModifyPermission();
                if (mData.InsertZ != value)
                {
                    OnInsertZChanging(value);

                    mData.InsertZ = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        /// <summary>
        /// Uses the same permission, compare, mark, store and fire sequence as TileMode.
        /// </summary>
        public Double ScaleN
        {
            get
            {
                CheckValid();
                return mData.ScaleN;
            }
            set
            {
                CheckValid();
                RequestModifyPermission();
                if (mData.ScaleN != value)
                {
                    OnScaleNChanging(value);

                    mData.ScaleN = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        public Double ScaleE
        {
            get
            {
                CheckValid();
                return mData.ScaleE;
            }
            set
            {
                CheckValid();
                RequestModifyPermission();
                if (mData.ScaleE != value)
                {
                    OnScaleEChanging(value);
                    mData.ScaleE = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        public Double ScaleZ
        {
            get
            {
                CheckValid();
                return mData.ScaleZ;
            }
            set
            {
                CheckValid();
                RequestModifyPermission();
                if (mData.ScaleZ != value)
                {
                    OnScaleZChanging(value);

                    mData.ScaleZ = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        /// <summary>
        /// No range check or normalisation is applied; any Double is stored as given.
        /// </summary>
        public Double Rotation
        {
            get
            {
                CheckValid();
                return mData.Rotation;
            }
            set
            {
                CheckValid();
                RequestModifyPermission();
                if (mData.Rotation != value)
                {
                    OnRotationChanging(value);

                    mData.Rotation = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        public String Layer
        {
            get
            {
                CheckValid();
                return mData.Layer;
            }
            set
            {
                CheckValid();
                RequestModifyPermission();
                // String inequality compares ordinally by value, so a change of letter case alone
                // counts as a change.
                if (mData.Layer != value)
                {
                    OnLayerChanging(value);

                    mData.Layer = value;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        private void OnInsertNChanging(Double value)
        {
            SetModified();
        }

        private void OnInsertEChanging(Double value)
        {
            SetModified();
        }

        private void OnInsertZChanging(Double value)
        {
            SetModified();
        }

        private void OnScaleNChanging(Double value)
        {
            SetModified();
        }

        private void OnScaleEChanging(Double value)
        {
            SetModified();
        }

        private void OnScaleZChanging(Double value)
        {
            SetModified();
        }

        private void OnRotationChanging(Double value)
        {
            SetModified();
        }

        private void OnLayerChanging(in String value)
        {
            SetModified();
        }

        /// <summary>
        /// Reports only this link's own flag; the collection combines it with its own flag.
        /// </summary>
        public Boolean IsModified
        {
            get
            {
                CheckValid();
                return mIsModified;
            }
        }

        public String Title
        {
            get
            {
                CheckValid();
                // GetFileName may write a rebuilt or prefixed name back into mFileName, so reading
                // Title can change stored state.
                return GetTitle();
            }
            set
            {
                CheckValid();
                RequestModifyPermission();

                // Blank or whitespace-only titles are rejected before any lookup.
                if (String.IsNullOrWhiteSpace(value))
                {
                    throw new COMException(Resources.Text101());
                }

                SetTitle(value);
            }
        }

        /// <summary>
        /// A title equal to the current file name is a no-op. Otherwise the title is resolved like
        /// a stored path. On success the stored name is cleared so GetFileName rebuilds it from the
        /// new target, and one LinkChanged is raised here instead of in SetLinkedTo.
        /// </summary>
        private void SetTitle(in String title)
        {
            if (title != GetFileName())
            {
                IDocVersion version = FindDocVersion(title);
                if (version == null)
                {
                    // For an unknown title the exception is thrown before the target or the stored
                    // name is touched.
                    throw new COMException(Resources.Text70());
                }

                mFileName = String.Empty;
                SetLinkedTo(version, false);
                SetModified();
                CDocLinkEvents.FireLinkChanged(this);
            }
        }

        /// <summary>
        /// Assigns only on a real change. Because of the as-cast, an IDocVersion that is not a
        /// CDocVersion is stored as null.
        /// </summary>
        private void SetLinkedTo(in IDocVersion version, Boolean notify)
        {
            if (mLinkedTo != version)
            {
                mLinkedTo = version as CDocVersion;

                if (notify)
                {
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        private String GetTitle()
        {
            return GetFileName();
        }

        private CDocVersion GetParentVersion()
        {
            return mParent.InternalParent();
        }

        private IDocVersion GetLinkedTo()
        {
            return mLinkedTo;
        }

        /// <summary>
        /// Returns false when the first character matches either of two encoded markers, or the
        /// second character matches a third. Any other path gets the encoded prefix added by
        /// GetFileName and GetAsString.
        /// </summary>
        private Boolean NeedsRelativePrefix(in String path)
        {
            if (path.Substring(0, 1) == EncodedStrings.Get(1804505317))
            {
                return false;
            }
            if (path.Substring(0, 1) == EncodedStrings.Get(1804506633))
            {
                return false;
            }
            if (path.Substring(1, 1) == EncodedStrings.Get(1804505325))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A blank name is rebuilt from the cached target: first the relative path from the owner's
        /// folder, and if that is blank, the target's PhysicalStorage. The final name, with the
        /// prefix when needed, is written back to mFileName.
        /// </summary>
        private String GetFileName()
        {
            if (String.IsNullOrWhiteSpace(mFileName))
            {
                IFolder folder = GetParentVersion().Folder;
                IDocVersion linked = GetLinkedTo();
                if (linked != null && folder != null)
                {
                    mFileName = folder.GetRelativePath(linked.Document);
                    if (String.IsNullOrWhiteSpace(mFileName))
                    {
                        mFileName = linked.PhysicalStorage;
                    }
                }
            }
            String fileName = mFileName;
            if (NeedsRelativePrefix(fileName))
            {
                mFileName = EncodedStrings.Get(1804505301) + mFileName;
            }
            return mFileName;
        }

        /// <summary>
        /// Uses Path.HasExtension to decide. For a path without an extension, it appends an encoded
        /// separator and the owner document's name suffix and returns true; a path that already has
        /// an extension is left alone and false is returned.
        /// </summary>
        private Boolean AddDefaultExtension(ref String path)
        {
            CDocument document = mParent.InternalParent().InternalGetDocument();
            if (!Path.HasExtension(path))
            {
                path = path + EncodedStrings.Get(1804505317) + document.GetNameSuffix();
                return true;
            }
            return false;
        }

        public IDocVersion LinkedTo
        {
            get
            {
                CheckValid();
                // Same lazy lookup as the direction-specific getters; the result is cached only
                // when found.
                if (mLinkedTo == null)
                {
                    mLinkedTo = ResolveLinkedTo() as CDocVersion;
                }
                return mLinkedTo;
            }
            set
            {
                // Checks run in order: permission, null, same connection, then direction, so only
                // parent-to-child collections may retarget a link. On a change the stored name is
                // cleared, so GetFileName derives it from the new target.
                RequestModifyPermission();

                if (value == null)
                {
                    throw new COMException(Resources.Text101());
                }
                if (Connection != value.Connection)
                {
                    throw new COMException(Resources.Text90());
                }

                if (!IsParentToChild())
                {
                    throw new COMException(Resources.Text77());
                }

                if (GetLinkedTo() != value)
                {
                    mFileName = String.Empty;

                    mLinkedTo = value as CDocVersion;
                    CDocLinkEvents.FireLinkChanged(this);
                }
            }
        }

        /// <summary>
        /// Detaches the link. The collection is marked modified, the link is removed (raising
        /// LinkDeleting and LinkDeleted), the remaining links are written, and mParent is cleared
        /// so later calls that check validity throw.
        /// </summary>
        public void Delete()
        {
            CheckValid();
            RequestModifyPermission();
            if (mParent != null)
            {
                mParent.SetIsModified(true);
                mParent.RemoveLink(this);
                // Must run before mParent is cleared, since the save is reached through mParent.
                mParent.DoSave();

                mParent = null;
            }
        }

        public const String TILEMODE_MSPACE = "MSPACE";
        public const String TILEMODE_PSPACE = "PSPACE";

        public void Refresh()
        {
            CheckValid();
            DoRefresh();

            mIsModified = false;
        }

        private void DoRefresh()
        {
        }

        /// <summary>
        /// The flag is cleared only after saving, because the collection's DoSave writes nothing
        /// unless IsModified is true, and that check includes this link's flag.
        /// </summary>
        public void Save()
        {
            CheckValid();
            DoSave();

            mIsModified = false;
        }

        private void DoSave()
        {
            mParent.Save();
        }

        /// <summary>
        /// Takes the text between the first two double quotes of the trimmed line and leaves the
        /// rest after the closing quote in line. Example: line ' "ab" x' gives value ab and line '
        /// x'. With fewer than two quotes it returns false; value may already be overwritten, but
        /// line is left as it was.
        /// </summary>
        private static Boolean ReadQuoted(ref String value, ref String line)
        {
            value = line.Trim();

            int quotePos = value.IndexOf('"');
            if (quotePos == -1)
            {
                return false;
            }
            // Everything up to and including the opening quote is dropped.
            value = value.Substring(quotePos + 1);

            quotePos = value.IndexOf('"');
            if (quotePos == -1)
            {
                return false;
            }

            line = value.Substring(quotePos + 1);
            value = value.Substring(0, quotePos);

            return true;
        }

        /// <summary>
        /// Copies the text, collapsing a doubled backslash into one. Example: two backslashes
        /// between a and b come out as a single backslash.
        /// </summary>
        private static String UnescapeBackslashes(in String text)
        {
            String result = String.Empty;
            char ch = 'a';
            for (Int32 i = 0; i < text.Length; i++)
            {
                ch = text[i];
                if (ch == '\\')
                {
                    if (i + 1 < (text.Length - 1))
                    {
                        if (text[i + 1] == '\\')
                        {
                            // skip the second backslash of a doubled one
                            i++;
                        }
                    }
                }
                result = result + ch.ToString();
            }

            return result;
        }

        /// <summary>
        /// Decimal mark of the saved format; ReadNumber treats ',' the same way.
        /// </summary>
        public const Char XR_DECIMAL_SEPARATOR = '.';
        /// <summary>
        /// Reads the longest run of number characters. Either '.' or ',' is accepted as the decimal
        /// mark, and text that does not parse gives 0 but still counts as read. skipMinus drops
        /// leading minus signs.
        /// </summary>
        private static Boolean ReadNumber(Boolean skipMinus, ref Double value, ref String line)
        {
            line = line.TrimStart();
            line = line.TrimStart(new Char[] { '+' });
            if (skipMinus)
            {
                line = line.TrimStart(new Char[] { '-' });
            }

            Boolean decimalSeparatorFound = false;
            Boolean exponentSeparatorFound = false;
            Boolean signFound = false;
            Int32 numberPartLength = 0;
            // Scans characters that can belong to a number; only lowercase 'e' is taken. A second
            // decimal mark, a decimal mark after 'e' or '+', a second 'e', an 'e' after '+', or a
            // second '+' returns false, leaving line only trimmed. '-' is accepted anywhere.
            // Example: '12,5 3' reads 12,5 and leaves ' 3', while '1.2.3' returns false.
            foreach (Char ch in line)
            {
                if (!Char.IsDigit(ch) && ch != XR_DECIMAL_SEPARATOR && ch != ',' && ch != 'e' && ch != '+' && ch != '-')
                {
                    break;
                }
                else
                {
                    numberPartLength++;
                    switch (ch)
                    {
                        case '-':
                            {
                            }
                            break;
                        case XR_DECIMAL_SEPARATOR:
                            {
                                if (decimalSeparatorFound || exponentSeparatorFound || signFound)
                                {
                                    return false;
                                }
                                decimalSeparatorFound = true;
                            }
                            break;
                        case ',':
                            {
                                if (decimalSeparatorFound || exponentSeparatorFound || signFound)
                                {
                                    return false;
                                }
                                decimalSeparatorFound = true;
                            }
                            break;
                        case 'e':
                            {
                                if (exponentSeparatorFound || signFound)
                                {
                                    return false;
                                }
                                exponentSeparatorFound = true;
                            }
                            break;
                        case '+':
                            {
                                if (signFound)
                                {
                                    return false;
                                }
                                signFound = true;
                            }
                            break;

                    }
                }
            }

            if (numberPartLength > 0)
            {
                String numberStr = line.Substring(0, numberPartLength);
                Char separator = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // Both '.' and ',' are swapped for the current culture's mark before parsing.
                String numberStrNative = numberStr.Replace(XR_DECIMAL_SEPARATOR, separator).Replace(',', separator);

                Double number;
                // Double.TryParse without a provider uses the current culture, matching the mark
                // that was just substituted.
                if (Double.TryParse(numberStrNative, out number))
                {
                    value = number;
                }
                else
                {
                    value = 0.0;
                }
                // Only the consumed token is removed, so the character that stopped the scan
                // starts the next read.
                line = line.Substring(numberPartLength);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads one saved link line in the order GetAsString writes it. The line holds an encoded
        /// opening marker, the quoted tile mode and the quoted file name, then the marker again.
        /// Next come InsertE, InsertN and InsertZ, a closing marker, then ScaleE, ScaleN, ScaleZ,
        /// Rotation and the quoted layer. Fields are assigned as they are read, so after a false
        /// return data may hold a mix of new and old values.
        /// </summary>
        public static Boolean Parse(in String line, ref CDocLinkData data)
        {
            if (String.IsNullOrWhiteSpace(line))
            {
                return false;
            }

            String line1 = line.Trim();
            if (!line1.StartsWith(EncodedStrings.Get(1804505310)))
            {
                return false;
            }
            line1 = line1.TrimStart(new Char[] { '(' });

            String text = String.Empty;
            if (!ReadQuoted(ref text, ref line1))
            {
                return false;
            }
            // Tile mode is 1 when the text equals an encoded token, ignoring case, and 0
            // otherwise; GetAsString writes that same token for 1.
            if (text.Equals(EncodedStrings.Get(1804505286), StringComparison.OrdinalIgnoreCase))
            {
                data.TileMode = 1;
            }
            else
            {
                data.TileMode = 0;
            }

            if (!ReadQuoted(ref text, ref line1))
            {
                return false;
            }
            data.FileName = UnescapeBackslashes(text);
            line1 = line1.TrimStart();

            Double number = 0;
            if (!line1.StartsWith(EncodedStrings.Get(1804505310)))
            {
                return false;
            }
            line1 = line1.TrimStart(new Char[] { '(' });

            // Each read stops at the first non-number character, and the next one skips only
            // leading whitespace and '+' signs. So anything else between two numbers makes Parse
            // return false.
            if (!ReadNumber(false, ref number, ref line1))
            {
                return false;
            }
            data.InsertE = number;

            if (!ReadNumber(false, ref number, ref line1))
            {
                return false;
            }
            data.InsertN = number;

            if (!ReadNumber(false, ref number, ref line1))
            {
                return false;
            }
            data.InsertZ = number;

            // After the third insert value the line must start with the encoded closing marker;
            // leading ')' characters are then stripped.
            if (!line1.StartsWith(EncodedStrings.Get(1804505267)))
            {
                return false;
            }
            line1 = line1.TrimStart(new Char[] { ')' });

            if (!ReadNumber(false, ref number, ref line1))
            {
                return false;
            }
            data.ScaleE = number;

            if (!ReadNumber(false, ref number, ref line1))
            {
                return false;
            }
            data.ScaleN = number;

            if (!ReadNumber(false, ref number, ref line1))
            {
                return false;
            }
            data.ScaleZ = number;

            if (!ReadNumber(false, ref number, ref line1))
            {
                return false;
            }
            data.Rotation = number;

            if (!ReadQuoted(ref text, ref line1))
            {
                return false;
            }
            data.Layer = text;

            return true;
        }

        /// <summary>
        /// Builds the saved line from a copy of mData, so removing signs below does not alter the
        /// link's own values.
        /// </summary>
        public String GetAsString()
        {
            CDocLinkData data = new CDocLinkData();
            data.Copy(mData);

            // The target is resolved here if needed, and its path is recomputed relative to
            // ParentDocVersion's folder instead of reusing mFileName. Without a target or a
            // folder, the stored name from GetFileName is used.
            IFolder folder = ParentDocVersion.Folder;
            IDocVersion linked = LinkedTo;
            if (linked != null && folder != null)
            {
                data.FileName = folder.GetRelativePath(linked.Document);
                if (String.IsNullOrWhiteSpace(data.FileName))
                {
                    data.FileName = linked.PhysicalStorage;
                }
            }
            else
            {
                data.FileName = GetFileName();
            }
            {
                // Prefixing and escaping apply to both sources of the name; when the line is read
                // back, Parse passes the name through UnescapeBackslashes.
                if (NeedsRelativePrefix(data.FileName))
                {
                    data.FileName = EncodedStrings.Get(1804505301) + data.FileName;
                }
                data.FileName = EscapeFileName(data.FileName);
            }

            String signE = String.Empty;
            String signN = String.Empty;
            String signZ = String.Empty;
            // A negative insert value is written as an encoded sign string followed by its
            // absolute value. Example: InsertE -3.5 becomes that sign string then 3.5. Parse calls
            // ReadNumber with skipMinus false, so minus signs stay in the token.
            if (data.InsertE < 0.0)
            {
                signE = EncodedStrings.Get(1804505275);
                data.InsertE = -data.InsertE;
            }
            if (data.InsertN < 0.0)
            {
                signN = EncodedStrings.Get(1804505275);
                data.InsertN = -data.InsertN;
            }
            if (data.InsertZ < 0.0)
            {
                signZ = EncodedStrings.Get(1804505275);
                data.InsertZ = -data.InsertZ;
            }

            String tileMode = String.Empty;
            if (data.TileMode == 1)
            {
                tileMode = EncodedStrings.Get(1804505286);
            }
            else
            {
                tileMode = EncodedStrings.Get(1804505251);
            }

            // Doubles are concatenated with the current culture's formatting, so the decimal mark
            // may be ',' or '.'; ReadNumber accepts both.
            String result = EncodedStrings.Get(1804505310);
            result = result + EncodedStrings.Get(1804505232) + tileMode + EncodedStrings.Get(1804505240);
            result = result + EncodedStrings.Get(1804505232) + data.FileName + EncodedStrings.Get(1804505240);
            result = result + EncodedStrings.Get(1804505310) + signE + data.InsertE + EncodedStrings.Get(1804505217) + signN + data.InsertN + EncodedStrings.Get(1804505217) + signZ + data.InsertZ + EncodedStrings.Get(1804505225);
            result = result + data.ScaleE + EncodedStrings.Get(1804505217) + data.ScaleN + EncodedStrings.Get(1804505217) + data.ScaleZ + EncodedStrings.Get(1804505217) + data.Rotation;
            result = result + EncodedStrings.Get(1804505458) + data.Layer + EncodedStrings.Get(1804505467);

            return result;
        }

        /// <summary>
        /// Replaces each occurrence of one encoded string with another in the file name before the
        /// name is quoted into the line.
        /// </summary>
        private String EscapeFileName(in String fileName)
        {
            String result = fileName;
            return result.Replace(EncodedStrings.Get(1804506633), EncodedStrings.Get(1804505444));
        }
    }
}

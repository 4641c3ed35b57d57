/*
 * Represents one stored version of a document and carries out copying and moving of that
 * document's file, metadata, addons and child links into another folder. DoCopyOrMove finds or
 * creates the target document, then hands the file to CopyFile, which picks either CopyAtOnce or
 * CopyWithStream and then checks the copy. CopyChildDocLinks then rebuilds links and CopyVersions
 * copies side files. Size fields and property updates share change-flag bits that OnChanged turns
 * into version and document events. Most members first call AssertParent, so a version without an
 * owning collection throws instead of running.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CDocVersion : CFolderItem, IDocVersion
	{
		/// <summary>
		/// Owning collection; every path to the document, metadata file and effective rights goes
		/// through it.
		/// </summary>
		private readonly CDocVersions mParent;
		/// <summary>
		/// Logical size reported by Size, SizeLarge and GetSizeLarge; a change is flagged with bit
		/// 0x20.
		/// </summary>
		private long mSize;
		/// <summary>
		/// Physical size tracked apart from mSize; Set resets it to 0 and UpdateProperties flags a
		/// change with bit 0x40.
		/// </summary>
		private long mPhysicalSize;
		/// <summary>
		/// Created lazily by GetChildDocLinks and then kept for the life of this object.
		/// </summary>
		private CDocLinks mChildDocLinks;
		/// <summary>
		/// Created and opened lazily by the Addons getter.
		/// </summary>
		private CDocumentAddons mAddons;

		public CDocVersion(in CDocVersions parent) : base(in string.Empty)
		{
			mParent = parent;
			mSize = 0L;
			mPhysicalSize = 0L;
			mChildDocLinks = null;
		}

		/// <summary>
		/// Files longer than this are copied in chunks of this many bytes when a progress meter is
		/// given.
		/// </summary>
		private static int CopyBufferSize = 262144;//maximum 256 KB size for file copy buffer

		public virtual IDocVersions Parent
		{
			get
			{
				AssertParent();
				return mParent;
			}
		}

		/// <summary>
		/// Compares only the size before storing properties. For example, with mSize 100 and size
		/// 120, changedFields becomes 0x20, the physical size is reset to 0 and OnChanged(0x20)
		/// runs if notify is set. Returns true only when the size differed.
		/// </summary>
		public bool Set(in CProperties properties, long size, bool notify)
		{
			uint changedFields = 0;
			if (mSize != size)
			{
				changedFields |= 0x20;
			}
			SetProperties(properties, notify);
			if (changedFields > 0)
			{
				mPhysicalSize = 0L;
				mSize = size;
				if (notify)
				{
					OnChanged(changedFields);
				}
			}
			return changedFields != 0;
		}

		public virtual IDocument Document
		{
			get
			{
				AssertParent();
				return mParent.Parent;
			}
		}

		public override void Refresh2(bool doNotify, bool fullRefresh)
		{
			throw new NotImplementedException(EncodedStrings.Get(1804507338));
		}

		public virtual long Size
		{
			get
			{
				AssertParent();
				return mSize;
			}
		}


		public ulong GetSizeLarge()
		{
			AssertParent();
			return (ulong)mSize;
		}



		public virtual long CRC { get { return 0L; } }



		public override void MoveTo(IFolder Destination, IProgressMeter Progress)
		{
			AssertParent();
			var name = GetParentO().Name;
			DoCopyOrMove(in Destination, in Progress, CopyIncludeTypes.citAll, in name, ECopyOrMoveType.comMove);
		}



		public bool DoMoveTo(IFolder Destination, IProgressMeter Progress)
		{
			AssertParent();
			var name = GetParentO().Name;
			return DoCopyOrMove(in Destination, in Progress, CopyIncludeTypes.citAll, in name, ECopyOrMoveType.comMove);
		}



		public override void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName)
		{
			AssertParent();
			DoCopyOrMove(in Destination, in Progress, CopyIncludeTypes.citAll, in NewName, ECopyOrMoveType.comCopy);
		}



		/// <summary>
		/// Resolves the target name, then finds the target document or creates it with a type
		/// matched to this document's type. It refuses to write onto itself and asks before
		/// overwriting. It copies or moves the file and then brings over metadata, addons and
		/// links. Returns false when creation fails, overwrite is declined or the user aborts.
		/// </summary>
		public bool DoCopyOrMove(in IFolder destFolder, in IProgressMeter progress, CopyIncludeTypes includeTypes, in string newName, ECopyOrMoveType comCopyType)
		{
			EffectiveRights.RequestPermission(PermissionType.canRead);
			string filename = string.Empty;
			// A blank or whitespace name falls back to the document's own name.
			if (!string.IsNullOrWhiteSpace(newName))
			{
				filename = newName;
			}
			else
			{
				filename = GetParentO().Name;
			}
			IMetadataConfig destConfig = null;
			// Destinations that don't support configuration throw NotImplementedException; the
			// copy goes on with no config, which skips metadata, addon list and link copying
			// below.
			try
			{
				destConfig = destFolder.Config;
			}
			catch (NotImplementedException) { }
			bool bDocIsNew = false;
			var destDoc = destFolder.Documents.Find(filename);
			if (destDoc == null)
			{
				IDocumentTypes types = null;
				try
				{
					if (destConfig != null)
					{
						types = destConfig.DocumentTypes;
					}
				}
				catch (NotImplementedException) { }
				IDocumentType newdt = null;
				if (types != null)
				{
					var dt = GetDocument().DocumentType;
					bool bIsMatching = false;
					if (dt != null)
					{
						newdt = types.GetMatchingType(destFolder, filename, dt.Name, ref bIsMatching);
					}
					else
					{
						newdt = types.GetMatchingType(destFolder, filename, string.Empty, ref bIsMatching);
					}
				}
				try
				{
					// Events stay off during creation; EnableAllEvents runs on both the success
					// and the failure path so an exception can't leave them disabled.
					CEventHandlerBase.DisableAllEvents();
					destDoc = destFolder.CreateDocument(filename, newdt);
					CEventHandlerBase.EnableAllEvents();
				}
				catch (Exception ex)
				{
					CEventHandlerBase.EnableAllEvents();
					throw ex;
				}
				if (destDoc == null)
				{
					return false;
				}
				bDocIsNew = true;
			}

			// Copying a document onto itself is refused before any file is touched.
			if (destDoc == GetDocument())
			{
				throw new COMException(Resources.Text6());
			}
			// Overwriting an existing document that has content needs consent from the progress
			// meter; without a meter the call throws.
			if (!bDocIsNew && destDoc.CurrentVersion.HasDocument)
			{
				if (progress != null)
				{
					if (!progress.CanOverwriteDoc(destDoc, Document))
					{
						return false;
					}
				}
				else
				{
					throw new COMException(Resources.Text7());
				}
			}

			try
			{
				if(comCopyType == ECopyOrMoveType.comCopy)
					CopyFile(filename, destDoc, progress);
				else
					MoveFile(filename, destDoc, progress);
				// On abort or failure a document created by this call is deleted again; a document
				// that already existed is left as it is.
				if (progress != null && progress.ShouldAbort)
				{
					if (bDocIsNew && destDoc != null)
					{
						destDoc.Delete(false);
					}
					return false;
				}
			}
			catch(Exception ex)
			{
				if (bDocIsNew && destDoc != null)
				{
					destDoc.Delete(false);
				}
				throw ex;
			}

			// Metadata, addon and link copying each run only when their flag is set in
			// includeTypes, and only when the destination exposes a config.
			if (destConfig != null)
			{
				if ((includeTypes & CopyIncludeTypes.citMetadata) == CopyIncludeTypes.citMetadata &&
					HasProperty(PropertyType.propMetadata) &&
					destDoc.HasProperty(PropertyType.propMetadata))
				{
					try
					{
						var md = GetMetadata(true);
						md.Refresh();
						if (comCopyType == ECopyOrMoveType.comCopy)
							(md as CMetadata).CopyTo(destDoc.Metadata, progress);
						else
							(md as CMetadata).MoveTo(destDoc.Metadata, progress);
					}
					catch (NotImplementedException) { }
				}

				if ((includeTypes & CopyIncludeTypes.citAddons) == CopyIncludeTypes.citAddons)
				{
					Addons.CopyTo(destDoc.Addons);
				}

				if ((includeTypes & CopyIncludeTypes.citLinks) == CopyIncludeTypes.citLinks &&
					HasProperty(PropertyType.propChildDocLinks) && destDoc.HasProperty(PropertyType.propChildDocLinks) &&
					Config != null && destDoc.IsVersionControlled)
				{
					CDocument doc = destDoc as CDocument;
					this.CopyChildDocLinks(in doc);
				}
			}
			var destdoc = destDoc as CDocument;
			// Runs whether or not the destination has a config; it copies side files only when the
			// target has no connection.
			this.CopyVersions(in destdoc, in progress, includeTypes, comCopyType);
			// The event kind depends on whether this call created the target document.
			if (bDocIsNew)
			{
				CDocumentEvents.FireDocumentAdded(destDoc);
			}
			else
			{
				CDocumentEvents.FireDocumentChanged(destDoc);
			}
			if (progress != null)
			{
				progress.IncTotalPos();
			}
			return true;
		}

		/// <summary>
		/// Copies in one File.Copy call, reporting a fixed range of 10 to the meter: 0 at start and
		/// 10 when done.
		/// </summary>
		public static void CopyAtOnce(in string name, in long filesize, in string inputFilePath, in string outputFilePath, in bool overwriteexisting , in IProgressMeter progress)
		{
			int nSize = 10;
			if (progress != null)
			{
				progress.BeginFile(name, nSize);
			}
			File.Copy(inputFilePath, outputFilePath, overwriteexisting);
			if (progress != null)
			{
				progress.SetFilePos(nSize);
				if (progress.ShouldAbort)
				{
					return;
				}
			}
		}

		/// <summary>
		/// Copies in chunks of CopyBufferSize bytes and reports the chunk index after each write.
		/// An existing target is deleted when overwriting is allowed and throws otherwise.
		/// </summary>
		public static void CopyWithStream(in string name, in long filesize , in string inputFilePath, in string outputFilePath, in bool overwriteexisting, in IProgressMeter progress)
		{
			int nBufferSize = CopyBufferSize;

			if (File.Exists(outputFilePath))
			{
				if (overwriteexisting)
				{ 
					File.Delete(outputFilePath);
				}
				else
				{
					throw new COMException(EncodedStrings.Get(1804507301));
				}
			}

			int nMaxCnt;
			// The progress range is the number of whole chunks, capped at Int32.MaxValue. For
			// example, a 1,048,576-byte file gives 4, and chunks report positions 0 to 3.
			var ncnt = filesize / nBufferSize;
			nMaxCnt = Int32.MaxValue;
			if (ncnt < nMaxCnt)
			{
				nMaxCnt = System.Convert.ToInt32(ncnt);
			}
			if (progress != null)
			{
				progress.BeginFile(name, nMaxCnt);
			}

			using (FileStream fsCopyTarget = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
			using (FileStream fsCopyDataSource = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read))
			{
				// Sizes the target to the source length before writing.
				fsCopyTarget.SetLength(fsCopyDataSource.Length);
				var bread = -1;
				var abuffer = new byte[nBufferSize];
				int i = 0;
				while ((bread = fsCopyDataSource.Read(abuffer, 0, nBufferSize)) > 0)
				{
					fsCopyTarget.Write(abuffer, 0, bread);
					// The position counter stops rising at Int32.MaxValue, which also stops
					// progress updates past that point.
					if (i < Int32.MaxValue)
					{
						if (progress != null)
						{
							progress.SetFilePos(i);
							if (progress.ShouldAbort)
							{
								return;
							}
						}
						i++;
					}
				}
			}
		}

		/// <summary>
		/// Different lengths decide at once. Paths equal under ordinal case-insensitive comparison
		/// count as the same content without reading. Otherwise it compares byte by byte until the
		/// first difference.
		/// </summary>
		private static bool HasSameStreamContent(FileInfo partOne, FileInfo partTwo)
		{
			if (partOne.Length != partTwo.Length)
			{
				return false;
			}
			if(String.Equals(partOne.FullName, partTwo.FullName, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			using (FileStream fileOne  = partOne.OpenRead())
			using (FileStream fileTwo = partTwo.OpenRead())
			{
				for (long i = 0; i < partOne.Length; i++)
				{
					if (fileOne.ReadByte() != fileTwo.ReadByte())
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Tries to open the file for reading with no sharing; any IOException, including one for a
		/// missing file, counts as in use.
		/// </summary>
		public static bool IsFileInUse(in string filePath)
		{
			try
			{
				using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None)) { }
			}
			catch (IOException)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Copies this version's file to the target document's path, restores the source attributes
		/// and last write time, then checks the content when the source can be opened exclusively.
		/// Every failure is logged and rethrown as a COMException with the original message.
		/// </summary>
		private void CopyFile(in string destFilename, in IDocument destDoc, in IProgressMeter progress)
		{
			try
			{
				FileAttributes inputDocAttributes = File.GetAttributes(FullName);
				eLogType logtype = eLogType.Info;
				string message = EncodedStrings.Get(1804507271) + destFilename;
				CLogToFile.Write(in logtype, in message);
				FileInfo inputFile = new FileInfo(FullName);
				long inputFileInfoLength = 0;
				if (inputFile != null)
				{
					inputFileInfoLength = inputFile.Length;
				}
				// The chunked copy is used only when there is a meter to report to and the file is
				// larger than one buffer; small files and meter-less copies use a single
				// File.Copy.
				if (progress != null && inputFileInfoLength > CDocVersion.CopyBufferSize)
					CDocVersion.CopyWithStream(destFilename, inputFileInfoLength, FullName, destDoc.FullName, true, progress);
				else
					CDocVersion.CopyAtOnce(destFilename, inputFileInfoLength, FullName, destDoc.FullName, true, progress);
				// After an abort, attributes and content checks are skipped and the partial target
				// stays in place.
				if (progress != null && progress.ShouldAbort)
				{
					return;
				}
				File.SetAttributes(destDoc.FullName, inputDocAttributes);
				File.SetLastWriteTime(destDoc.FullName, inputFile.LastWriteTime);
				var filename = inputFile.FullName;
				// The byte comparison runs only when the source is not held open elsewhere;
				// otherwise the copy is not checked.
				if (!CDocVersion.IsFileInUse(in filename))
				{
					FileInfo outputFile = new FileInfo(destDoc.FullName);
					
					if (!CDocVersion.HasSameStreamContent(inputFile, outputFile))
					{
						throw new COMException(EncodedStrings.Get(1804507480) + destDoc.FullName + EncodedStrings.Get(1804507465));
					}
				}
			}
			catch (Exception excpt)
			{
				eLogType logtype = eLogType.Exception;
				string message = EncodedStrings.Get(1804507432) + excpt.Message;
				CLogToFile.Write(in logtype, in message);
				throw new COMException(string.Format(Resources.Text53(), EncodedStrings.Get(1804507644), excpt.Message));
			}
		}

		/// <summary>
		/// Runs the same copy, attribute and check steps as CopyFile.
		/// </summary>
		private void MoveFile(in string destFilename, in IDocument destDoc, in IProgressMeter progress)
		{
			this.CopyFile(in destFilename, in destDoc, in progress);
		}

		/// <summary>
		/// Recreates this version's child links under the target document, resolving each linked
		/// version by its path relative to this item. A linked document missing at the target is
		/// created empty, together with any missing parent folders, and then linked.
		/// </summary>
		private void CopyChildDocLinks(in CDocument destdoc)
		{
			try
			{
				// Loads and opens mChildDocLinks, which the loop below reads directly.
				this.GetChildDocLinks(true);
				var destfolder = destdoc.GetFolderO();
				var destlinks = destdoc.CurrentVersion.ChildDocLinks;

				foreach (CDocLink link in mChildDocLinks)
				{
					IDocVersion linkedTo = link.LinkedTo;
					if (linkedTo != null)
					{
						var path = GetRelativePath(linkedTo);
						var foi = destfolder.FindFolderOrDocument(path);
						if (foi != null && foi.ItemType == FolderItemType.fldritemDocument)
						{
							IDocument doc = foi as IDocument;
							// An existing target document is linked only once; a link already in
							// destlinks is not added again.
							if(destlinks.FindDocLink(doc) == null)
							{
								destlinks.Add(doc.CurrentVersion);
							}
						}else if(foi == null)
						{
							string name = string.Empty;
							IFolder folder = null;
							// Splits the relative path at its last separator. For example, a path
							// with parent folder "sub" and leaf "a" gives parentpath "sub" and
							// name "a"; with no separator, the leaf goes into the destination
							// folder itself.
							var pos = path.LastIndexOf(destdoc.GetPathSeparatorW());
							if (pos == -1)
							{
								folder = destfolder;
								name = path;
							}
							else
							{
								var parentpath = path.Substring(0, pos);
								name = path.Substring(pos + 1);
								var foi_parent = destfolder.FindFolderOrDocument(parentpath);
								if (foi_parent != null)
								{
									folder = foi_parent as IFolder;
								}
								else
								{
									folder = destfolder.AutoCreateFolder(in parentpath);
								}
							}
							if(folder != null && !string.IsNullOrWhiteSpace(name))
							{
								var typename = linkedTo.Document.DocumentType.Name;
								var types = destdoc.Config.DocumentTypes;							
								bool bIsMatching = false;
								// The new document gets the type that the target configuration
								// matches to the linked document's type name.
								var newdt = types.GetMatchingType(folder, name, typename, ref bIsMatching);
								var destlink = folder.CreateDocument(name, newdt).Versions.AddEmpty();
								destlinks.Add(destlink);
							}
						}
					}
				}
			}
			catch (Exception excpt)
			{
				throw new COMException(string.Format(Resources.Text53(), EncodedStrings.Get(1804507611), excpt.Message));
			}
		}

		/// <summary>
		/// Copies one side file chosen by extension. A missing source counts as success. On a move
		/// the source is deleted only once the target exists. Any exception gives false, not a
		/// throw.
		/// </summary>
		private bool CopyAddonFile(in CDocument destdoc, in string ext, ECopyOrMoveType comCopyType)
		{
			string fromPath = GetAddonFileName(in ext);
			string toPath = destdoc.GetAddonFileName(in ext);

			if (File.Exists(fromPath))
			{
				try
				{
					File.Copy(fromPath, toPath, true);
					if (comCopyType == ECopyOrMoveType.comMove)
					{
						if(File.Exists(toPath))
							File.Delete(fromPath);
					}
					return true;
				}
				catch
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Applies only to targets with no connection. It copies the two fixed side-file extensions
		/// and the link file, then one file per configured addon, depending on the flags. Each
		/// failure is counted and its file name added to one list, and after a properties refresh a
		/// single COMException reports all failures together.
		/// </summary>
		private void CopyVersions(in CDocument destdoc, in IProgressMeter progress, CopyIncludeTypes includeTypes, ECopyOrMoveType comCopyType)
		{
			string filelist = string.Empty;
			int errorcount = 0;
			string errorfile = string.Empty;

			errorcount = 0;
			if (destdoc.Connection == null)
			{
				if ((includeTypes & CopyIncludeTypes.citAddons) == CopyIncludeTypes.citAddons)
				{
					string ext = EncodedStrings.Get(1804507578);
					if (!this.CopyAddonFile(in destdoc, in ext, comCopyType))
					{
						errorcount++;
						errorfile = destdoc.Name + EncodedStrings.Get(1804507578);
						filelist = errorfile + EncodedStrings.Get(1804507557);
					}
					ext = EncodedStrings.Get(1804507566);
					if (!this.CopyAddonFile(in destdoc, in ext, comCopyType))
					{
						errorcount++;
						errorfile = destdoc.Name + EncodedStrings.Get(1804507566);
						filelist = filelist + errorfile + EncodedStrings.Get(1804507557);
					}
				}
				if ((includeTypes & CopyIncludeTypes.citLinks) == CopyIncludeTypes.citLinks)
				{
					if (!this.CopyAddonFile(in destdoc, in CDocLinks.FileExt, comCopyType))
					{
						errorcount++;
						errorfile = destdoc.Name + CDocLinks.FileExt;
						filelist = filelist + errorfile + EncodedStrings.Get(1804507557);
					}
				}
				if ((includeTypes & CopyIncludeTypes.citAddons) == CopyIncludeTypes.citAddons)
				{
					IDocumentAddons addons = null;
					// The addon list comes from this version's config if present, else from the
					// target's.
					if (Config != null)
						addons = Addons;
					else if (destdoc.Config != null)
						addons = destdoc.Addons;

					if (addons != null)
					{
						foreach (CDocumentAddon addon in addons)
						{
							if (!this.CopyAddonFile(in destdoc, addon.Extension, comCopyType))
							{
								errorcount++;
								errorfile = destdoc.Name + addon.Extension;
								filelist = filelist + errorfile + EncodedStrings.Get(1804507557);
							}
						}
					}
				}
				RefreshProperties();
				if (errorcount > 0)
				{
					if(comCopyType == ECopyOrMoveType.comCopy)
						filelist = EncodedStrings.Get(1804507545) + filelist;
					else
						filelist = EncodedStrings.Get(1804507772) + filelist;
					throw new COMException(string.Format(Resources.Text53(), EncodedStrings.Get(1804507743), filelist));
				}
			}
		}

		public override void DoPutReadOnly(bool value)
		{
			throw new NotImplementedException(EncodedStrings.Get(1804507684));
		}

		public override void CopyTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName)
		{
			AssertParent();
			DoCopyOrMove(in Destination, in Progress, IncludeTypes, in NewName, ECopyOrMoveType.comCopy);
		}

		/// <summary>
		/// Always moves with every include type and this document's name; IncludeTypes and Options
		/// are not used.
		/// </summary>
		public override void MoveTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, long Options)
		{
			AssertParent();
			var name = GetParentO().Name;
			DoCopyOrMove(in Destination, in Progress, CopyIncludeTypes.citAll, in name, ECopyOrMoveType.comMove);
		}

		public override IFolderItem GetParentI()
		{
			return mParent.Parent;
		}

		/// <summary>
		/// Fires a version event when bits 0x10, 0x20 and 0x40 are all set, or when bit 4 is set.
		/// For example, a size-only change (0x20) fires nothing. The document event follows only
		/// when this is the collection's last version.
		/// </summary>
		public override void OnChanged(uint changedFields)
		{
			if (((changedFields & 0x70) == 0x70) || ((changedFields & 4) == 4))
			{
				CDocumentEvents.FireVersionChanged(this);
				if (mParent.GetTopVersion() == this)
				{
					CDocumentEvents.FireDocumentChanged(Document);
				}
			}
		}

		/// <summary>
		/// Rights are taken from the owning document, which is why CreateEffectiveRights returns
		/// null here.
		/// </summary>
		public override IEffectiveRights EffectiveRights
		{
			get { return GetParentO().EffectiveRights; }
		}

		public override CEffectiveRights CreateEffectiveRights()
		{
			return null;
		}

		public override void CopyTo3(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName, bool CopyChilds)
		{
			throw new NotImplementedException(EncodedStrings.Get(1804507652));
		}

		public override string GetOwnerGroup()
		{
			throw new NotImplementedException(EncodedStrings.Get(1804507902));
		}

		public virtual bool Published
		{
			get
			{
				throw new NotImplementedException(EncodedStrings.Get(1804507870));
			}
			set
			{
				throw new NotImplementedException(EncodedStrings.Get(1804507870));
			}
		}

		public CMdFile GetMdFile()
		{
			AssertParent();
			return mParent.GetMdFile();
		}

		public CMdFile GetRawMdFile()
		{
			AssertParent();
			return mParent.GetRawMdFile();
		}

		/// <summary>
		/// Creates the link collection on first use only; Open is applied only on that first
		/// creation, so a later call with Open true does not reopen an existing collection.
		/// </summary>
		private IDocLinks GetChildDocLinks(bool Open)
		{
			AssertParent();
			if (mChildDocLinks == null)
			{
				mChildDocLinks = CreateDocLinks();
				if (mChildDocLinks == null)
				{
					
					throw new COMException(Resources.Text18());
				}
				if (Open)
				{
					mChildDocLinks.Open();
				}
			}
			return mChildDocLinks;
		}


		public virtual IDocLinks ChildDocLinks
		{
			get { return GetChildDocLinks(true); }
		}

		/// <summary>
		/// A version counts as having content when its stored last write time is set, meaning it is
		/// not DateTime.MinValue.
		/// </summary>
		public virtual bool HasDocument
		{
			get
			{
				AssertParent();
				return (GetProperties().mLastWriteTime != DateTime.MinValue);
			}
		}

		/// <summary>
		/// Needs read permission on every access; the addon collection is created and opened once,
		/// and a failed creation throws.
		/// </summary>
		public virtual IDocumentAddons Addons
		{
			get
			{
				AssertParent();
				EffectiveRights.RequestPermission(PermissionType.canRead);
				if (mAddons == null)
				{
					mAddons = CreateAddons();
					if (mAddons != null)
					{
						mAddons.Open();
					}
					else
					{
						throw new COMException(Resources.Text17());
					}
				}
				return mAddons;
			}
		}

		public CDocument InternalGetDocument()
		{
			return GetDocument();
		}

		public virtual long VerNumber
		{
			get
			{
				throw new NotImplementedException(EncodedStrings.Get(1804507834));
			}
		}

		public override FolderItemType DoGetItemType()
		{
			return FolderItemType.fldritemDocVersion;
		}

		public override void DoPutName(in string name)
		{
			throw new NotImplementedException(EncodedStrings.Get(1804507798));
		}

		public override void Refresh()
		{
			AssertParent();
			RefreshProperties();
		}

		private long GetPhysicalSize()
		{
			return mPhysicalSize;
		}

		/// <summary>
		/// Passes the current size and physical size, so no size bits are set here and only
		/// SetProperties may raise notifications.
		/// </summary>
		private void RefreshProperties()
		{
			CProperties properties;
			properties = GetProperties();
			this.UpdateProperties(in properties, mSize, GetPhysicalSize(), true);
		}

		/// <summary>
		/// Flags 0x40 for a physical size change and 0x20 for a size change, stores the properties,
		/// then stores both sizes and calls OnChanged only if a flag was set. Returns whether a
		/// size differed.
		/// </summary>
		private bool UpdateProperties(in CProperties properties, long size, long physicalFileSize, bool notify)
		{
			uint changedFields = 0;
			if (mPhysicalSize != physicalFileSize)
			{
				changedFields |= 0x40;
			}
			if (mSize != size)
			{
				changedFields |= 0x20;
			}
			SetProperties(properties, notify);
			if (changedFields > 0)
			{
				mPhysicalSize = physicalFileSize;
				mSize = size;
				if (notify)
				{
					OnChanged(changedFields);
				}
			}
			return changedFields != 0;
		}

		public override CFolderItem GetParentO()
		{
			AssertParent();
			return mParent.GetParentO();
		}

		public virtual IDocument CheckOut(CheckOutMode Mode, bool IncludeLinkedDocuments, IProgressMeter Progress)
		{
			throw new NotImplementedException(EncodedStrings.Get(1804508019));
		}

		public virtual ulong SizeLarge
		{
			get
			{
				AssertParent();
				return (ulong)mSize;
			}
		}

		public override bool HasProperty(PropertyType prop)
		{
			return GetDocument().HasProperty(prop);
		}

		private CDocument GetDocument()
		{
			AssertParent();
			return mParent.GetParentO();
		}

		/// <summary>
		/// GetNameSuffix returns an empty string, so Name and FullName equal the owning document's
		/// values.
		/// </summary>
		public override string Name
		{
			get
			{
				AssertParent();
				return GetParentO().Name + GetNameSuffix();
			}
			set
			{
				throw new NotImplementedException(EncodedStrings.Get(1804508014));
			}
		}

		private string GetNameSuffix()
		{
			return string.Empty;
		}

		public override void AssertParent()
		{
			if (mParent == null)
			{
				throw new COMException(Resources.Text75());
			}
		}

		public override string DoGetPhysicalStorage()
		{
			return InternalGetDocument().PhysicalStorage;
		}

		public override string FullName
		{
			get
			{
				AssertParent();
				return GetParentO().FullName + GetNameSuffix();
			}
		}

		public virtual IDocLinks ParentDocLinks
		{
			get
			{
				throw new NotImplementedException(EncodedStrings.Get(1804507973));
			}
		}

		/// <summary>
		/// Checks for the link side file next to the document's file, without loading the links.
		/// </summary>
		public bool HasChildDocLinks
		{
			get
			{
				if (File.Exists(GetParentO().FullName + CDocLinks.FileExt))
				{
					return true;
				}
				return false;
			}
		}
		
		public override IFolderItem GetThis()
		{
			return this;
		}
		/// <summary>
		/// Addon file names are built by the document from this item's physical storage and the
		/// extension.
		/// </summary>
		public string GetAddonFileName(in string ext)
		{
			return GetDocument().GetAddonFileName(PhysicalStorage, ext);

		}
	}
}

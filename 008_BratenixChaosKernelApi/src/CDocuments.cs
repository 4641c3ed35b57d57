/*
 * Holds the documents of one folder and forwards config, manager, connection and rights queries to
 * that folder. Open, Refresh and Refresh2 fill the list through ReadFiles. Add creates a new
 * document file and puts it at the front of the list. The file can be created with no type, with a
 * document type of the same config, or from a template document on the same connection, whose type
 * is resolved through GetMatchingType. CopyTo copies every document and then the folder's
 * remaining visible files, and Destroy detaches the collection from its folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CDocuments : Collection<IDocument>, IDocuments
	{
		/// <summary>
		/// Becomes null after Destroy, after which members that call CheckParent throw.
		/// </summary>
		private CFolder parentFolder;

		public IFolder Parent
		{
			get
			{
				CheckParent();
				return parentFolder;
			}
		}

		public IMetadataConfig Config
		{
			get
			{
				CheckParent();
				return parentFolder.Config;
			}
		}

		public IDocManager DocManager
		{
			get
			{
				CheckParent();
				return parentFolder.DocManager;
			}
		}

		public IConnection Connection
		{
			get
			{
				CheckParent();
				return parentFolder.Connection;
			}
		}

		/// <summary>
		/// Goes through GetParentO, so a detached collection throws instead of dereferencing null.
		/// </summary>
		private IEffectiveRights GetEffectiveRights()
		{
			return GetParentO().EffectiveRights;
		}

		public CDocuments(in CFolder parent)
		{
			parentFolder = parent;
		}

		private void CheckParent()
		{
			if (parentFolder == null)
			{
				throw new COMException(Resources.Text75());
			}
		}

		public CFolder GetParentO()
		{
			CheckParent();
			return parentFolder;
		}

		public void Refresh()
		{
			CheckParent();
			ReadFiles(true, false);
		}

		public void Refresh2(bool doNotify, bool fullRefresh)
		{
			CheckParent();
			// A full refresh sets three document-manager options before the files are reread.
			if (fullRefresh)
			{
				(parentFolder.DocManager as CDocManager).ShowWindowsExplorerHiddenItems(true);
				(parentFolder.DocManager as CDocManager).ShowWindowsExplorerSystemItems(true);
				(parentFolder.DocManager as CDocManager).IsNonNumericalSorting(true);
			}
			ReadFiles(doNotify, fullRefresh);
		}

		public void Open()
		{
			ReadFiles(false, false);
		}

		/// <summary>
		/// New documents go to index 0, so the newest additions come first.
		/// </summary>
		private void InsertDocument(CDocument document, bool fireEvent)
		{
			base.Items.Insert(0, document);
			if (fireEvent)
			{
				CDocumentEvents.FireDocumentAdded(document);
			}
		}

		private void AppendDocument(CDocument document, bool fireEvent)
		{
			base.Items.Add(document);
			if (fireEvent)
			{
				CDocumentEvents.FireDocumentAdded(document);
			}
		}

		/// <summary>
		/// An index at or beyond Count yields null rather than throwing.
		/// </summary>
		private IDocument FindAtIndex(in string name, in int index)
		{
			if (index < base.Items.Count)
			{
				IDocument document = base.Items[index];
				if (document != null && name.Equals(document.Name, StringComparison.OrdinalIgnoreCase))
				{
					return document;
				}
			}
			return null;
		}

		/// <summary>
		/// Requires the list permission, then does a linear case-insensitive name search.
		/// </summary>
		public IDocument Find(string NameToFind)
		{
			CheckParent();
			GetEffectiveRights().RequestPermission(PermissionType.canListDocuments);
			foreach (CDocument item in base.Items)
			{
				if (NameToFind.Equals(item.Name, StringComparison.OrdinalIgnoreCase))
				{
					return item;
				}
			}
			return null;
		}

		public IDocument Add(string name, object typeOrTemplate)
		{
			CheckParent();
			GetEffectiveRights().RequestPermission(PermissionType.canCreateDocument);
			IDocument document;
			// Blank or already used names are rejected; because this calls Find, the list
			// permission is needed as well as the create permission.
			if (string.IsNullOrWhiteSpace(name) || Find(name) != null)
			{
				throw new COMException(Resources.Text70());
			}
			if (typeOrTemplate == null)
			{
				CDocument cDocument = null;
				try
				{
					IDocumentType documentType = null;
					cDocument = CreateDocumentFile(in name, in documentType);
				}
				catch (Exception ex)
				{
					throw new COMException(string.Format(Resources.Text46(), ex.Message));
				}
				if (cDocument != null)
				{
					cDocument.AddToLog(30u);
					InsertDocument(cDocument, true);
				}
				document = cDocument;
			}
			else
			{
				// A type belonging to another configuration is rejected.
				if (typeOrTemplate is IDocumentType documentType2)
				{
					if (documentType2.Config != Config)
					{
						throw new COMException(Resources.Text70());
					}
					CDocument cDocument2 = null;
					try
					{
						cDocument2 = CreateDocumentFile(in name, in documentType2);
					}
					catch (Exception ex2)
					{
						throw new COMException(string.Format(Resources.Text46(), ex2.Message));
					}
					cDocument2.AddToLog(30u);
					InsertDocument(cDocument2, true);
					return cDocument2;
				}
				IDocument document2 = null;
				try
				{
					// Any other object is treated as a template document, and a failed cast is
					// reported with Text98.
					document2 = (IDocument)typeOrTemplate;
				}
				catch (Exception ex3)
				{
					throw new COMException(string.Format(Resources.Text98(), ex3.Message));
				}
				if (document2.Connection != Connection)
				{
					throw new COMException(Resources.Text90());
				}
				CDocument cDocument3 = null;
				try
				{
					IDocumentType documentType3 = document2.DocumentType;
					IDocumentTypes documentTypes = Config.DocumentTypes;
					string text = string.Empty;
					if (documentType3 != null)
					{
						text = documentType3.Name;
					}
					// Passing false lets GetMatchingType ask the callback; the template's own type
					// name is tried first.
					bool wasUserSelected = false;
					documentType2 = documentTypes.GetMatchingType(parentFolder, name, text, ref wasUserSelected);
					cDocument3 = CreateDocumentFile(in name, in documentType2);
				}
				catch (Exception ex4)
				{
					throw new COMException(string.Format(Resources.Text58(), ex4.Message));
				}
				cDocument3.AddToLog(34u, document2.FullName);
				// The document is inserted without an event, so DocumentAdded fires only after the
				// template contents have been copied.
				InsertDocument(cDocument3, false);
				(document2 as CDocument).CopyContents(in cDocument3);
				CDocumentEvents.FireDocumentAdded(cDocument3);
				document = cDocument3;
			}
			return document;
		}

		/// <summary>
		/// An abort stops the loop and also skips CopyFolderFiles. Each copied document must then
		/// exist at the destination's FullName plus its name, or the copy fails.
		/// </summary>
		public void CopyTo(in IFolder destination, in IProgressMeter progress)
		{
			foreach (CDocument item in base.Items)
			{
				if (progress != null && progress.ShouldAbort)
				{
					return;
				}
				item.CopyTo(destination, progress, string.Empty, false);
				if (!File.Exists(destination.FullName + item.Name))
				{
					throw new COMException(EncodedStrings.Get(1804501606) + item.Name);
				}
			}
			CopyFolderFiles(destination);
		}

		/// <summary>
		/// Copies only top-level files that are neither hidden nor system, and never overwrites
		/// existing destination files. It does nothing when either storage path is blank, and
		/// errors are logged instead of thrown.
		/// </summary>
		private void CopyFolderFiles(IFolder destination)
		{
			try
			{
				string text = parentFolder.PhysicalStorage;
				string text2 = destination.PhysicalStorage;
				string text3 = string.Empty;
				if (!string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(text2))
				{
					if (!text.EndsWith(EncodedStrings.Get(1804506633)))
					{
						text += EncodedStrings.Get(1804506633);
					}
					DirectoryInfo directoryInfo = new DirectoryInfo(text);
					if (directoryInfo.Exists)
					{
						foreach (FileInfo item in directoryInfo.GetFiles(EncodedStrings.Get(1804501045), SearchOption.TopDirectoryOnly))
						{
							if ((item.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden && (item.Attributes & FileAttributes.System) != FileAttributes.System)
							{
								text3 = text2 + EncodedStrings.Get(1804506633) + item.Name;
								if (!File.Exists(text3))
								{
									File.Copy(text + EncodedStrings.Get(1804506633) + item.Name, text3, overwrite: false);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				eLogType logType = eLogType.Exception;
				string message = EncodedStrings.Get(1804501574) + ex.Message;
				CLogToFile.Write(in logType, in message);
			}
		}

		/// <summary>
		/// Repeated calls are harmless, because only the first finds a parent to clear.
		/// </summary>
		public void Destroy(bool dtorCall = false)
		{
			if (parentFolder != null)
			{
				base.Items.Clear();
				parentFolder = null;
			}
		}
	}
}

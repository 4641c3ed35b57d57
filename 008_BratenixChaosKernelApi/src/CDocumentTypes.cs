/*
 * Holds the document types of one metadata configuration as a collection that loads lazily. The
 * constructor only stores the parent config and picks out the matching XML child node. Reading
 * happens later: EnsureLoaded does it on the first Find, GetMatchingTypes or CopyTo, while Open
 * and Refresh do it at once. Loading reads user types and then appends four built-in class types.
 * GetMatchingType resolves a document name to a type in three steps: an explicit type name, then
 * exact-then-wildcard matching, and finally the document manager's callback. Modification state
 * combines the collection's own flag with each item's flag, and Save saves only the modified
 * items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CDocumentTypes : Collection<IDocumentType>, IDocumentTypes
	{
		public const string XmlNodeName = "docTypes";

		private CMetadataConfig parentConfig;

		/// <summary>
		/// This is only the collection-level part of IsModified; Refresh and ResetIsModified clear
		/// it.
		/// </summary>
		private bool isModified;

		/// <summary>
		/// Starts true so the first lookup triggers loading. EnsureLoaded, Open and Refresh clear
		/// it before reading, because AddBuiltInType calls Find, which calls EnsureLoaded again; a
		/// flag still set there would recurse.
		/// </summary>
		private bool needsLoading = true;

		/// <summary>
		/// Holds the first child node whose name matches the encoded name; it stays null when
		/// childNodes is null or nothing matches.
		/// </summary>
		private XmlNode docTypesNode;

		private bool useNk1NamingConvention;

		public IMetadataConfig Config
		{
			get
			{
				CheckParent();
				return parentConfig;
			}
		}

		public IMetadataConfig Parent
		{
			get
			{
				CheckParent();
				return parentConfig;
			}
		}

		public IDocManager DocManager
		{
			get
			{
				CheckParent();
				return parentConfig.DocManager;
			}
		}

		public IConnection Connection
		{
			get
			{
				CheckParent();
				return parentConfig.Connection;
			}
		}

		/// <summary>
		/// Does not trigger loading. It is true if the collection flag is set or any current item
		/// reports a change, so an empty collection with the flag cleared gives false.
		/// </summary>
		public bool IsModified
		{
			get
			{
				if (isModified)
				{
					return true;
				}
				foreach (IDocumentType item in base.Items)
				{
					if (item.IsModified)
					{
						return true;
					}
				}
				return false;
			}
		}

		public CDocumentTypes(in CMetadataConfig parent, in XmlNodeList childNodes, bool hasNk1NamingConvention)
		{
			parentConfig = parent;
			isModified = false;
			needsLoading = true;
			useNk1NamingConvention = hasNk1NamingConvention;
			if (childNodes == null)
			{
				return;
			}
			foreach (XmlNode childNode in childNodes)
			{
				if (childNode != null && childNode.Name.Equals(EncodedStrings.Get(1804501328)))
				{
					docTypesNode = childNode;
					break;
				}
			}
		}

		private void CheckParent()
		{
			if (parentConfig == null)
			{
				throw new COMException(Resources.Text75());
			}
		}

		public void CopyTo(in IDocumentTypes Destination, in IProgressMeter Progress)
		{
			// Built-in types go to the destination's built-in type of the same class. User types
			// reuse a destination type found by case-insensitive name, or are added with the same
			// extensions. Progress positions are 1-based, so for 3 items SetFilePos receives 1, 2
			// and 3.
			EnsureLoaded(true);
			if (Progress != null && base.Items != null)
			{
				Progress.BeginFile(EncodedStrings.Get(1804501343), base.Items.Count);
			}
			int num = 1;
			foreach (CDocumentType item in base.Items)
			{
				IDocumentType documentType = null;
				if (item.ClassType != DocClassType.classUserDefined)
				{
					documentType = Destination.BuiltIn(item.ClassType);
				}
				else
				{
					documentType = Destination.Find(item.Name);
					if (documentType == null)
					{
						documentType = Destination.Add(item.Name, item.ExtensionsStr);
					}
				}
				item.CopyTo(documentType);
				if (Progress != null)
				{
					Progress.SetFilePos(num);
				}
				num++;
			}
		}

		public IDocumentType GetMatchingType(IFolder folder, string docName, string typeName, ref bool wasUserSelected)
		{
			CheckParent();
			// The callback is consulted only when the caller passed wasUserSelected as false. The
			// ref is reset here and set to true only after the callback has returned.
			bool flag = !wasUserSelected;
			wasUserSelected = false;
			try
			{
				IDocumentType documentType;
				// An explicit type name wins only if that type also matches docName; otherwise
				// matching continues automatically.
				if (!string.IsNullOrWhiteSpace(typeName))
				{
					documentType = Find(typeName);
					if (documentType != null && documentType.IsMatchingName(docName))
					{
						return documentType;
					}
				}
				EnsureLoaded(true);
				IDocumentTypeList matchingTypesAuto = GetMatchingTypesAuto(docName);
				// Exactly one automatic match is returned without asking anyone.
				if (matchingTypesAuto.Count == 1)
				{
					return matchingTypesAuto[0];
				}
				IDocumentType documentType2 = null;
				// When nothing matched automatically, the caller must hold the modify-config
				// permission before the callback is shown.
				if (flag && DocManager.CallbackCase != CallbackCaseTypes.cbcNone)
				{
					if (matchingTypesAuto.Count == 0)
					{
						parentConfig.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
					}
					bool wasUserCancelled = false;
					IDocManagerCallback iDocManagerCallback = null;
					switch (DocManager.CallbackCase)
					{
					case CallbackCaseTypes.cbcOrdinary:
						iDocManagerCallback = DocManager.CallbackObject;
						break;
					case CallbackCaseTypes.cbcPre:
						iDocManagerCallback = DocManager.CallbackObjectPre;
						break;
					}
					// Any callback case other than cbcOrdinary or cbcPre leaves no callback and
					// fails here.
					if (iDocManagerCallback == null)
					{
						throw new COMException(Resources.Text102());
					}
					documentType2 = iDocManagerCallback.DmSelectDocumentType(folder, docName, matchingTypesAuto, parentConfig, ref wasUserCancelled);
					// A null choice is accepted only when the user cancelled, in which case null
					// is returned.
					if (documentType2 == null && !wasUserCancelled)
					{
						throw new COMException(Resources.Text59());
					}
					wasUserSelected = true;
				}
				// Without the callback, null is returned for zero or several automatic matches.
				return documentType2;
			}
			catch (Exception ex)
			{
				// Every failure, including the COMExceptions thrown above, is rewrapped with the
				// Text58 message.
				throw new COMException(string.Format(Resources.Text58(), ex.Message));
			}
		}

		public IDocumentTypeList GetMatchingTypes(string DocName, bool AllowWildcards)
		{
			CheckParent();
			EnsureLoaded(true);
			IDocumentTypeList documentTypeList = new CDocumentTypeList();
			foreach (CDocumentType item in base.Items)
			{
				if (item.IsMatchingName(DocName, AllowWildcards))
				{
					documentTypeList.Add(item);
				}
			}
			return documentTypeList;
		}

		/// <summary>
		/// Exact matching comes first; wildcard matching replaces it when exact matching yields 0
		/// or 2 or more types, and that list is returned whatever its count.
		/// </summary>
		public IDocumentTypeList GetMatchingTypesAuto(string DocName)
		{
			CheckParent();
			IDocumentTypeList matchingTypes = GetMatchingTypes(DocName, AllowWildcards: false);
			if (matchingTypes.Count != 1)
			{
				matchingTypes = GetMatchingTypes(DocName, AllowWildcards: true);
			}
			return matchingTypes;
		}

		public bool ConfigFileHasChanged()
		{
			CheckParent();
			return parentConfig.ConfigFileHasChanged();
		}

		/// <summary>
		/// Reloads even if loading already happened, then refreshes each item's subcomponents;
		/// item-level modified flags are left to the items.
		/// </summary>
		public void Refresh()
		{
			CheckParent();
			needsLoading = false;
			ReadUserTypes(true);
			AddBuiltInTypes(true);
			foreach (CDocumentType item in base.Items)
			{
				item.RefreshSubComponents();
			}
			isModified = false;
		}

		private void RequestModifyPermission()
		{
			Config.Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
		}

		public void ResetIsModified()
		{
			isModified = false;
			foreach (CDocumentType item in base.Items)
			{
				item.ResetIsModified();
			}
		}

		public void Save()
		{
			CheckParent();
			RequestModifyPermission();
			SaveModifiedTypes();
		}

		private void SaveModifiedTypes()
		{
			foreach (CDocumentType item in base.Items)
			{
				if (item.IsModified)
				{
					item.Save();
				}
			}
		}

		private void EnsureLoaded(bool isNew)
		{
			if (needsLoading)
			{
				needsLoading = false;
				ReadUserTypes(isNew);
				AddBuiltInTypes(isNew);
			}
		}

		/// <summary>
		/// Adds a type only when none of that class exists yet, so repeated loading never
		/// duplicates built-ins.
		/// </summary>
		private void AddBuiltInType(DocClassType classType, bool isNew)
		{
			CDocumentType cDocumentType = Find(classType) as CDocumentType;
			if (cDocumentType == null)
			{
				cDocumentType = CreateBuiltInType(classType);
				AddItem(cDocumentType, isNew);
			}
		}

		private void AddItem(CDocumentType documentType, bool isNew)
		{
			base.Items.Add(documentType);
		}

		public IDocumentType Add(string DocTypeName, string Extensions)
		{
			CheckParent();
			// Type names are unique case-insensitively.
			if (Find(DocTypeName) != null)
			{
				throw new COMException(Resources.Text78());
			}
			CDocumentType cDocumentType = CreateUserType(DocTypeName, Extensions);
			AddItem(cDocumentType, true);
			return cDocumentType;
		}

		private void AddBuiltInTypes(bool isNew)
		{
			AddBuiltInType(DocClassType.classAllDocuments, isNew);
			AddBuiltInType(DocClassType.classFolder, isNew);
			AddBuiltInType(DocClassType.classProject, isNew);
			AddBuiltInType(DocClassType.classJob, isNew);
		}

		/// <summary>
		/// Returns the first item of that class, or null.
		/// </summary>
		public IDocumentType Find(DocClassType type)
		{
			EnsureLoaded(true);
			for (int i = 0; i < base.Items.Count; i++)
			{
				if (base.Items[i].ClassType == type)
				{
					return base.Items[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Loads with isNew false and, unlike Refresh, performs no parent check.
		/// </summary>
		public void Open()
		{
			needsLoading = false;
			ReadUserTypes(false);
			AddBuiltInTypes(false);
		}

		public IDocumentType Find(string NameToFind)
		{
			CheckParent();
			EnsureLoaded(true);
			if (!string.IsNullOrWhiteSpace(NameToFind))
			{
				for (int i = 0; i < base.Items.Count; i++)
				{
					if (NameToFind.Equals(base.Items[i].Name, StringComparison.OrdinalIgnoreCase))
					{
						return base.Items[i];
					}
				}
			}
			return null;
		}

		public IDocumentType BuiltIn(DocClassType docType)
		{
			CheckParent();
			// classUserDefined has no built-in counterpart and is rejected.
			if (docType == DocClassType.classUserDefined)
			{
				throw new COMException(string.Format(Resources.Text52(), EncodedStrings.Get(1804501291)));
			}
			// Normally found, since loading adds every built-in class; the creation below is a
			// fallback.
			CDocumentType cDocumentType = Find(docType) as CDocumentType;
			if (cDocumentType == null)
			{
				cDocumentType = CreateBuiltInType(docType);
				AddItem(cDocumentType, true);
			}
			return cDocumentType;
		}
	}
}

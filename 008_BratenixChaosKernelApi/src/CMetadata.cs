/*
 * Holds the metadata items of one folder item (a folder, document, document version or job) as an
 * ordered collection, and reads, adds, copies and saves them. Most public members first check the
 * parent through TestError, and many also request read or modify rights from the parent's
 * effective rights. Items are found by meta type tag, by position or by a tag string. The list of
 * types that apply comes from the document types in the parent's config, through GetTypeList and
 * UpdateItemsForTypes. Saving writes the revision history first, then each item's string value
 * into the metadata file section under its type tag, then lets each item save itself.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

#endregion

namespace Bratenix.ChaosKernel.Api {
  [ComVisible(false)]
  public abstract partial class CMetadata : Collection<IMetadataItem>, IMetadata {
    private readonly DateTime mCreateTime = DateTime.Now;
    /// <summary>
    /// The folder item that owns this metadata; when it is null, every member guarded by TestError
    /// throws COMException.
    /// </summary>
    private CFolderItem mParent;
    /// <summary>
    /// Created on first History access; while it is null, Refresh, Save and IsModified leave
    /// history alone, so none of them ever loads it.
    /// </summary>
    private CRevHistory mHistory;
    public CMetadata(in CFolderItem parent) {
      mParent = parent;
    }

    /// <summary>
    /// The metadata file behind these items, used for the unsaved check, for saving and for
    /// whole-file copying in CopyTo.
    /// </summary>
    public abstract CMdFile GetMdFile();

    public abstract CMdFile GetRawMdFile();

    #region IMetadata Members

    public IFolderItem ParentItem {
      get {
        TestError();
        return mParent.GetThis();
      }
    }

    public IDocManager DocManager {
      get {
        TestError();
        return mParent.DocManager;
      }
    }

    public IConnection Connection {
      get {
        TestError();
        return mParent.Connection;
      }
    }

    public IFolder Folder {
      get {
        TestError();
        return mParent.Folder;
      }
    }

    public IDocument Document {
      get {
        TestError();
        // A document version reports the document it belongs to, a document reports itself, and
        // folders and jobs give null.
        if (mParent.ItemType == FolderItemType.fldritemDocVersion)
          return (mParent as IDocVersion).Document;
        return mParent.ItemType == FolderItemType.fldritemDocument ? mParent as IDocument : null;
      }
    }

    public bool IsModified {
      get {
        TestError();
        // True when the metadata file has unsaved data, any item is modified, or a history that is
        // already loaded is modified.
        if (HasUnsavedMetaData())
          return true;

        // Every item is cast to CMetadataItem, so an item of another IMetadataItem type throws
        // InvalidCastException here.
        foreach (var item in Items)
          if (((CMetadataItem)item).IsModified)
            return true;
        if (mHistory != null && mHistory.IsModified)
          return true;

        return false;
      }
    }

    bool HasUnsavedMetaData() {
      return GetMdFile().GetIsModified();
    }

    public CFolderItem GetParentO() {
      TestError();
      return mParent;
    }

    private void TestError() {
      if (mParent == null)
        throw new COMException(Resources.Text75());
    }

    public IMetadataConfig Config {
      get {
        TestError();
        return mParent.Config;
      }
    }

    public IRevHistory History {
      get {
        TestError();
        // Reading rights are checked each time, even when the history is already cached.
        EffectiveRights.RequestPermission(PermissionType.canReadMetadata);
        if (mHistory == null) {
          mHistory = GetRevHistory();
          // A derived class that supplies no history makes this throw NotImplementedException,
          // which CopyTo catches and passes over.
          if (mHistory == null) throw new NotImplementedException(Resources.Text29());
        }

        return mHistory;
      }
    }

    private CMetadataItem GetItem(int x) {
      // An index out of range raises COMException rather than the collection's own exception; an
      // item that is not a CMetadataItem comes back as null.
      if (x < 0 || x >= Items.Count)
        throw new COMException(Resources.Text69());
      return Items[x] as CMetadataItem;
    }

    public IMetadataItem GetItem(object index) {
      return this[index];
    }

    public IMetadataItem this[object index] {
      get {
        TestError();
        EffectiveRights.RequestPermission(PermissionType.canReadMetadata);

        // Resolution order: a meta type matches by tag, a boxed int by position, and a string
        // first as a tag ignoring case, then as a number. For example, "2" picks an item tagged
        // "2" before the item at position 2. Other index types, such as long, throw.
        if (index is IMetaType mtype) {
          var item = GetMetaItem(mtype);
          if (item != null)
            return item;
          throw new COMException(Resources.Text82());
        }
        if (index.GetType().Equals(typeof(int))) {
          var item = GetItem(Convert.ToInt32(index));
          if (item != null)
            return item;
          throw new COMException(Resources.Text82());
        }
        var strIdx = index as string;
        if (strIdx != null) {
          var item = GetMetaItem(strIdx);
          if (item != null)
            return item;
          if (int.TryParse(strIdx, out var intIdx))
            return GetItem(intIdx);
          throw new COMException(Resources.Text82());
        }
        throw new COMException(Resources.Text82());
      }
    }

    #endregion

    #region IMetaData Members

    public IMetadataItem Add(IMetaType MetaType) {
      TestError();
      EffectiveRights.RequestPermission(PermissionType.canModifyMetadata);
      // The type must belong to this very config object (reference comparison), and its tag must
      // not be present yet; otherwise COMException.
      if (Config != MetaType.Config || GetMetaItem(MetaType) != null)
        throw new COMException(Resources.Text70());
      var mdType = MetaType as CMetaType;
      var citem = CreateMetaItem(in mdType, false);
      // Passing true fires the metadata-added event for the new item.
      AddMetaItem(citem, true);
      return citem;
    }

    public void Refresh() {
      TestError();
      // DoRefresh(true) forces the reload; the history is refreshed only if it was loaded before.
      DoRefresh(true);
      if (mHistory != null)
        mHistory.Refresh();
    }

    public void Save() {
      TestError();
      EffectiveRights.RequestPermission(PermissionType.canModifyMetadata);
      // History is written before the metadata file, so a failure in the history save leaves the
      // file unwritten.
      if (mHistory != null)
        mHistory.Save();
      SaveMdFile();
    }

    private void SaveMdFile() {
      var mdFile = GetMdFile();
      // For a read-only file, only the items save themselves and nothing is written into the
      // section.
      if (mdFile.GetIsReadOnly())
        SaveMetaItems();
      else {
        var isModifiedNonMDA = false;
        var value = string.Empty;
        CIniValue ini_value = null;
        var mdSection = mdFile.FindMdSection();
        // A file without a metadata section gets one before any value is written.
        if (mdSection == null)
          mdSection = mdFile.AddMdSection();
        var isNewFile = mdFile.GetIsNewFile();

        foreach (CMetadataItem item in Items) {
          // A new file receives every item; otherwise only modified items and those flagged to
          // always save are written, so other values stay as they are in the file.
          if (isNewFile || item.IsModified || item.GetShouldAlwaysSave()) {
            var tag = item.MetaType.Tag;
            value = item.GetValueAsString();
            ini_value = mdSection.FindValue(tag);
            // An existing entry for the tag is overwritten; otherwise a new entry is appended to
            // the section.
            if (ini_value == null)
              mdSection.AddValue(new CIniValue(tag, value));
            else
              ini_value.Value = value;
          }

          // This is tracked for every item, written or not, and is passed to the file save as its
          // flag.
          if (item.RawIsModified)
            isModifiedNonMDA = true;
        }

        // Items save after their values have been copied into the section, and the file itself is
        // written last.
        SaveMetaItems();
        mdFile.SaveMdFile(isModifiedNonMDA);
      }
    }

    void SaveMetaItems() {
      foreach (IMetadataItem item in Items)
        ((CMetadataItem)item).Save();
    }

    public IMetadataItem FindType(IMetaType MetaType) {
      TestError();
      EffectiveRights.RequestPermission(PermissionType.canReadMetadata);
      var item = GetMetaItem(MetaType);
      return item;
    }

    /// <summary>
    /// Copies this metadata file onto the destination's file, saves it and marks its last read as
    /// old. When this file is new, nothing is copied and false is returned. The destination must be
    /// a CMetadata, or the cast yields null and the next line throws.
    /// </summary>
    private bool OpenXrefedMetaData(in IMetadata srcMD) {
      var srcMetaData = srcMD as CMetadata;
      var thisMdFile = GetMdFile();
      var srcMdFile = srcMetaData.GetMdFile();
      if (thisMdFile.GetIsNewFile())
        return false;
      thisMdFile.CopyTo(srcMdFile);
      srcMdFile.SaveMdFile(true);
      srcMdFile.SetLastReadOld();
      return true;
    }

    public void CopyTo(IMetadata dest, IProgressMeter Progress) {
      EffectiveRights.RequestPermission(PermissionType.canReadMetadata);
      IMetaType destType;
      IMetadataItem metaItem, destMetaItem;

      // A destination folder without a config ends the copy early, and nothing is saved.
      var destCfg = dest.Folder.Config;
      if (destCfg == null)
        return;
      // Only when neither side has a connection is the whole file copied first; the destination is
      // then refreshed so its items show the copied values.
      if (Connection == null && dest.Connection == null && OpenXrefedMetaData(dest))
        dest.Refresh();

      try {
        // In the same project (config parents with equal full paths, ignoring case) the source
        // meta types are used directly; otherwise each tag is looked up in the destination config,
        // and tags it lacks are skipped.
        if (CMetadataConfig.IsSameProject(Folder.Config, destCfg)) {
          IMetaType metaType = null;
          metaItem = null;
          foreach (CMetadataItem item in Items) {
            metaType = item.MetaType;
            metaItem = dest.FindType(metaType);
            if (metaItem == null)
              metaItem = dest.Add(metaType);
            // Identity values are cleared rather than copied. Only edit types that come before
            // mdeAutoFileName in the enum have their value copied; automatic types keep whatever
            // the destination computes.
            switch (metaType.EditType) {
              case MdEditType.mdeIdentity:
                metaItem.Value = string.Empty;
                break;
              default:
                if (metaType.EditType < MdEditType.mdeAutoFileName)
                  metaItem.Value = item.Value;
                break;
            }
          }
        } else {
          IMetaType metaType = null;
          destType = null;
          destMetaItem = null;
          var destMetaTypes = destCfg.MetaTypes;
          foreach (CMetadataItem metaItem1 in Items) {
            metaType = metaItem1.MetaType;
            destType = destMetaTypes.Find(metaType.Tag);
            if (destType != null) {
              destMetaItem = dest.FindType(destType);
              if (destMetaItem == null)
                destMetaItem = dest.Add(destType);
              switch (destType.EditType) {
                case MdEditType.mdeIdentity:
                  destMetaItem.Value = string.Empty;
                  break;
                default:
                  if (destType.EditType < MdEditType.mdeAutoFileName)
                    destMetaItem.Value = metaItem1.Value;
                  break;
              }
            }
          }
        }
      }
      catch (Exception ex) {
        // NotImplementedException is passed over so the copy goes on to history and the save; any
        // other exception propagates and the destination is not saved.
        if (!(ex is NotImplementedException))
          throw;
      }

      try {
        // History is copied only when both parents carry the history property; reading History
        // here also loads and caches the source history.
        if (mParent.HasProperty(PropertyType.propHistory) && dest.ParentItem.HasProperty(PropertyType.propHistory)) {
          mHistory = History as CRevHistory;
          mHistory?.CopyTo(dest.History);
        }
      }
      catch (Exception ex) {
        if (!(ex is NotImplementedException))
          throw;
      }

      // The destination is saved once, after values and history have been copied.
      dest.Save();
    }

    public void MoveTo(IMetadata Destination, IProgressMeter Progress) {
      CopyTo(Destination, Progress);
    }

    public void GetTypeList(Collection<IMetaType> types, bool historyOnly) {
      var cfg = Config;
      if (cfg == null)
        return;
      var docTypes = cfg.DocumentTypes;

      // Folders use the built-in project type at a project root and the folder type elsewhere.
      // Documents and versions use their own document type and then the all-documents type, or
      // nothing when the document has no type. Jobs use the job type. Other item kinds add
      // nothing.
      switch (mParent.ItemType) {
        case FolderItemType.fldritemFolder: {
          IDocumentType docType = null;
          if (mParent.Folder.FolderType == FolderType.fldrProjectRoot)
            docType = docTypes.BuiltIn(DocClassType.classProject);
          else
            docType = docTypes.BuiltIn(DocClassType.classFolder);
          FillMetaTypeList(docType, types, historyOnly);
          break;
        }
        case FolderItemType.fldritemDocument:
        case FolderItemType.fldritemDocVersion: {
          var docType = Document.DocumentType;
          if (docType != null) {
            FillMetaTypeList(docType, types, historyOnly);
            var allDocsType = docTypes.BuiltIn(DocClassType.classAllDocuments);
            FillMetaTypeList(allDocsType, types, historyOnly);
          }
          break;
        }
        case FolderItemType.fldritemJob: {
          var jobType = docTypes.BuiltIn(DocClassType.classJob);
          FillMetaTypeList(jobType, types, historyOnly);
          break;
        }
        default:
          return;
      }
    }

    /// <summary>
    /// Appends the document type's meta types that are not yet in the list (IndexOf uses equality),
    /// keeping earlier entries first; with historyOnly set, only history types are added.
    /// </summary>
    private void FillMetaTypeList(IDocumentType docType, Collection<IMetaType> mdTypes, bool historyOnly) {
      var docTypeMetaTypes = docType.MetaTypes;
      if (docTypeMetaTypes != null)
        foreach (IMetaType metaType in docTypeMetaTypes)
          if (!historyOnly || metaType.IsHistory)
            if (mdTypes.IndexOf(metaType) == -1)
              mdTypes.Add(metaType);
    }

    private CMetadataItem GetItem(in string x, in int y) {
      if (y < Items.Count) {
        var item = Items[y] as CMetadataItem;
        // Returns the item at position y only if its tag equals x ignoring case; a position past
        // the end gives null.
        if (x.Equals(item.MetaType.Tag, StringComparison.OrdinalIgnoreCase))
          return item;
      }

      return null;
    }

    private string GetFileExtension(in string x) {
      // The text after the last dot, e.g. "a.b.txt" gives "txt"; a name without a dot gives an
      // empty string.
      var extPos = x.LastIndexOf('.');
      if (extPos > -1)
        return x.Substring(extPos + 1);
      return string.Empty;
    }

    private string GetFileNameNoExt(in string x) {
      // Everything before the last dot, e.g. "a.b.txt" gives "a.b"; a name without a dot is
      // returned unchanged.
      var pos = x.LastIndexOf('.');
      if (pos > -1)
        return x.Substring(0, pos);
      return x;
    }

    public string GetAutoValue(in CMetaType type) {
      // Values of automatic meta types come from the parent. For a document version, name-based
      // values come from its parent item, the document that owns the version.
      var folderItemType = mParent.ItemType;
      string filename;
      switch (type.EditType) {
        case MdEditType.mdeAutoFileName:
          // A folder gives its whole name, with no extension stripped.
          if (folderItemType == FolderItemType.fldritemFolder)
            return mParent.Name;
          filename = folderItemType == FolderItemType.fldritemDocVersion ? mParent.ParentItem.Name : mParent.Name;
          return GetFileNameNoExt(filename);
        case MdEditType.mdeAutoFileExtension:
          if (folderItemType == FolderItemType.fldritemDocVersion) {
            filename = mParent.ParentItem.Name;
            return GetFileExtension(filename);
          }

          // Folders fall through to the empty string, since they have no extension.
          if (folderItemType != FolderItemType.fldritemFolder) {
            filename = mParent.Name;
            return GetFileExtension(filename);
          }

          break;
        case MdEditType.mdeAutoFilePath:
          if (folderItemType == FolderItemType.fldritemDocVersion)
            return mParent.ParentItem.FullName;
          return mParent.FullName;
        case MdEditType.mdeAutoFileNameExt:
          if (folderItemType == FolderItemType.fldritemDocVersion)
            return mParent.ParentItem.Name;
          return mParent.Name;
        case MdEditType.mdeAutoFileDir:
          return Folder.FullName;
        case MdEditType.mdeAutoTodaysDate:
          var now = DateTime.Now;
          // Current local date and time, in the default format of the current culture.
          return now.ToString();
        case MdEditType.mdeAutoFileDate:
          return mParent.LastWriteTime.ToString();
        case MdEditType.mdeAutoDocNamePart:
          // Only types that have a document name part produce a value; the others give an empty
          // string.
          if (type.DocNamePart != null) {
            ref readonly var temp = ref type;
            var doc = Document;
            return GetDocNameValue(in temp, in doc);
          }

          break;
      }

      // Manual edit types, and automatic cases that give nothing, end here with an empty string.
      return string.Empty;
    }

    public IEffectiveRights EffectiveRights {
      get {
        TestError();
        return mParent.EffectiveRights;
      }
    }

    /// <summary>
    /// Walks the name rule parts of the document's type, looking for the meta type's name part at a
    /// position where it fits inside the name, and cuts that slice. For example, Pos 3 and Length 2
    /// on "ABCDEFG" give "DE". A sequence part returns the slice only if it is valid; any other
    /// part returns the matching entry's description, or its value when the description is blank. A
    /// slice that fails moves on to the next rule part. No document, no type, or no match gives an
    /// empty string.
    /// </summary>
    private string GetDocNameValue(in CMetaType x, in IDocument y) {
      if (y != null) {
        var name = y.Name;
        var docType = y.DocumentType;
        if (docType != null) {
          var docPart = x.DocNamePart;
          foreach (IDocNameRulePart part in docType.NameRule.Parts) {
            if (part.Part == docPart && name.Length >= part.Pos + docPart.Length) {
              var str = name.Substring(part.Pos, docPart.Length);
              if (docPart.IsSequenceNumber) {
                if (!docPart.IsValidPart(str))
                  continue;
                return str;
              }

              var partItem = docPart.Find(str);
              if (partItem != null) {
                var description = partItem.Description;
                if (string.IsNullOrWhiteSpace(description))
                  description = partItem.Value;
                return description;
              }
            }
          }
        }
      }

      return string.Empty;
    }

    private CMetadataItem GetMetaItem(in string strTag) {
      // The first item whose tag equals strTag, ignoring case.
      foreach (var metaItem in Items)
        if (strTag.Equals(metaItem.MetaType.Tag, StringComparison.OrdinalIgnoreCase))
          return metaItem as CMetadataItem;
      return null;
    }

    private CMetadataItem GetMetaItem(in IMetaType x) {
      if (x != null)
        foreach (var metaItem in Items) {
          var iTem = metaItem as CMetadataItem;
          var mtIOne = iTem.MetaType;
          var mtIWo = x;
          // Tags are compared with ==, so unlike the string overload this match is case-sensitive;
          // a null type gives null.
          if (mtIOne != null && mtIWo != null && mtIOne.Tag == mtIWo.Tag)
            return iTem;
        }

      return null;
    }

    /// <summary>
    /// For each type that applies to the parent: an item that exists is reset to its default only
    /// if its type is not yet in types; a missing item is created and added, firing the added event
    /// only when historyTypesOnly is true. Each type is then added to types once, so the collection
    /// marks types as already handled, and later calls with it do not reset them again.
    /// </summary>
    private void UpdateItemsForTypes(in Collection<IMetaType> types, bool historyTypesOnly) {
      var tempList = new Collection<IMetaType>();
      GetTypeList(tempList, false);
      foreach (var mdTypeT in tempList) {
        var item = GetMetaItem(mdTypeT);
        if (item != null) {
          if (types.IndexOf(mdTypeT) == -1)
            item.ResetToDefault(historyTypesOnly);
        } else {
          var mdTypeS = mdTypeT as CMetaType;
          item = CreateMetaItem(in mdTypeS, true);
          AddMetaItem(item, historyTypesOnly);
        }

        if (types.IndexOf(mdTypeT) == -1)
          types.Add(mdTypeT);
      }
    }

    private void AddMetaItem(in CMetadataItem x, bool y) {
      // Add passes true and UpdateItemsForTypes passes its flag, so the added event fires only for
      // those calls.
      Items.Add(x);
      if (y)
        CMetadataEvents.FireMetadataAdded(x);
    }

    public void Open() {
      // A non-forced DoRefresh; RefreshMetadataOnly forces it, and unlike Refresh it leaves the
      // history alone.
      DoRefresh(false);
    }

    public void RefreshMetadataOnly() {
      DoRefresh(true);
    }

    #endregion
  }
}

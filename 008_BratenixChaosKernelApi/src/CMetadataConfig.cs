/*
 * Holds a project's metadata configuration read from an XML file in a disk folder, and hands out
 * document types, meta types, meta groups, document name parts and project variables built on that
 * XML. Each collection is created and opened on first access, and dropped on a forced or
 * change-triggered refresh so the next access rebuilds it from the reloaded document. Saving
 * writes the XML only when a loaded collection reports changes. Before the write, empty entries
 * are pruned; after it, each loaded collection is cleared and refreshed, and the file's write time
 * is recorded for later change checks. A held file lock is released around each read or write of
 * the file and taken again afterwards.
 */
#region

using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace Bratenix.ChaosKernel.Api {
  public partial class CMetadataConfig : IMetadataConfig {
    public const string PROJVAR_NAMINGCONV_VER2 = "UseNamingConventionsVer2";
    public const string PROJVAR_JOB_DIR = "JobDir";
    public const string PROJVAR_SHAREPOINT_MAPPINGFILE = "SharepointMappingXml";
    /// <summary>
    /// Static, so setting CheckForFileChanges on one config turns change detection on or off for
    /// all of them.
    /// </summary>
    private static bool mCheckCfgFileChanges = true;
    private readonly CDiskFolder mParent;
    /// <summary>
    /// Not null while an edit lock is held; EndEdit releases it and sets it back to null.
    /// </summary>
    public CLockConfigFile mFileLock;
    private CProjectVariables mProjectVariables;
    private CDocumentTypes mDocumentTypes;
    private CMetaTypes mMetaTypes;
    private CMetaGroups mMetaGroups;
    private CDocNameParts mDocNameParts;
    /// <summary>
    /// The file's write time when it was last loaded or saved; MinValue means none, so any newer
    /// file time counts as a change.
    /// </summary>
    private DateTime mConfigLastWrite = DateTime.MinValue;

    private XmlDocument mXmlDocument;
    private XmlNode mXmlNode;
    private bool mIsSharedCopy;

    /// <summary>
    /// If the cached config ConfigUnderEdit.Current is for the same folder, this instance shares all its collections,
    /// XML, and lock. A shared copy never saves and never reloads because of outside file changes.
    /// </summary>
    public CMetadataConfig(in CDiskFolder parent) {
      // Paths are compared ignoring case; a match copies every reference from the cached instance,
      // so both work on the same objects.
      if (ConfigUnderEdit.Current != null && string.Compare(ConfigUnderEdit.Current.mParent.FullName, parent.FullName, StringComparison.OrdinalIgnoreCase) == 0) {
        mParent = ConfigUnderEdit.Current.mParent;
        mProjectVariables = ConfigUnderEdit.Current.mProjectVariables;
        mDocumentTypes = ConfigUnderEdit.Current.mDocumentTypes;
        mMetaTypes = ConfigUnderEdit.Current.mMetaTypes;
        mMetaGroups = ConfigUnderEdit.Current.mMetaGroups;
        mDocNameParts = ConfigUnderEdit.Current.mDocNameParts;
        mConfigLastWrite = ConfigUnderEdit.Current.mConfigLastWrite;
        mFileLock = ConfigUnderEdit.Current.mFileLock;
        mXmlDocument = ConfigUnderEdit.Current.mXmlDocument;
        mXmlNode = ConfigUnderEdit.Current.mXmlNode;
        // The naming convention flag is copied but its checked flag is not, so the first
        // HasNk1NamingConvention read on this copy computes it again.
        mHasNk1NamingConvention = ConfigUnderEdit.Current.mHasNk1NamingConvention;
        mIsSharedCopy = true;
        return;
      }

      mParent = parent;
      mIsSharedCopy = false;
    }

    ~CMetadataConfig() {
    }

    public DateTime ConfigLastWrite => mConfigLastWrite;

    #region IMetadataConfig Members

    public IFolder Parent {
      get {
        TestError();
        return mParent;
      }
    }

    public string GetCfgFileName() {
      return mParent.GetCfgFileName();
    }

    #region XmlDocument

    /// <summary>
    /// The node is cached on first success. With fillDoc false and no document loaded, it stays
    /// null, and the next call tries again.
    /// </summary>
    private XmlNode GetInternalXmlNode(bool fillDoc) {
      // Without canReadConfig nothing is loaded, and null comes back unless a node was already
      // cached.
      if (mXmlNode == null && Parent.EffectiveRights.GetPermission(PermissionType.canReadConfig)) {
        if (fillDoc)
          LoadXmlDocument();
        if (mXmlDocument != null)
          mXmlNode = mXmlDocument.DocumentElement;
      }

      return mXmlNode;
    }

    public XmlNode Node {
      // Never loads the file, so this gives null until another call has loaded the document.
      get { return GetInternalXmlNode(false); }
    }

    private DateTime GetFileLastWriteTime() {
      return File.GetLastWriteTime(GetCfgFileName());
    }

    private XmlDocument LoadXmlDocument() {
      if (mXmlDocument == null) {
        mXmlDocument = new XmlDocument();
        // A held lock is released for the read and taken again in the outer finally, whatever the
        // outcome.
        var cfgPreviouslyLocked = IsConfigFileLocked();
        if (cfgPreviouslyLocked)
          UnlockConfigFile();
        try {
        // A missing or unreadable file throws here, before any rights check.
        FileStream cfgFileStream = new FileStream(GetCfgFileName(), FileMode.Open, FileAccess.Read, FileShare.Read);
        var cfgFileStreamIsClosed = false;
        try {
          // With read rights the file is loaded and its write time recorded; otherwise an empty
          // document is built from the helper, and the recorded write time stays as it was.
          if (Parent.EffectiveRights.GetPermission(PermissionType.canReadConfig) && cfgFileStream.CanRead) {
            cfgFileStream.Close();
            cfgFileStreamIsClosed = true;
            mXmlDocument.Load(GetCfgFileName());
            mConfigLastWrite = GetFileLastWriteTime();
          } else {
            cfgFileStream.Close();
            cfgFileStreamIsClosed = true;
            var by1804516743 = 1804516743;
            var doc = EncodedStrings.Get(by1804516743);
            mXmlDocument.LoadXml(CXmlHelpers.GetEmptyXmlDoc(in doc));
          }
        }
        finally {
          if (!cfgFileStreamIsClosed)
            cfgFileStream.Close();
        }
        }
        catch {
          // A failed load drops the half-built document, so the next call tries again instead of
          // returning it.
          mXmlDocument = null;
          throw;
        }
        finally {
          if (cfgPreviouslyLocked)
            LockConfigFile();
        }
      }

      return mXmlDocument;
    }

    #endregion

    public static bool IsSameProject(IMetadataConfig proj1, IMetadataConfig proj2) {
      try {
        // Equal parent full paths, ignoring case, mean the same project; a null config or any
        // exception counts as different.
        if (proj1 != null && proj2 != null && string.Compare(proj1.Parent.FullName, proj2.Parent.FullName, StringComparison.OrdinalIgnoreCase) == 0)
          return true;
      }
      catch {
      }

      return false;
    }

    public static bool IsSameProject(IFolderItem fldItem1, IFolderItem fldItem2) {
      try {
        // Compares the project roots of the two items in the same way, and exceptions again count
        // as different.
        if (fldItem1 != null && fldItem2 != null && string.Compare(fldItem1.ProjectRoot.FullName, fldItem2.ProjectRoot.FullName, StringComparison.OrdinalIgnoreCase) == 0)
          return true;
      }
      catch {
      }

      return false;
    }

    public bool CheckForFileChanges {
      get { return mCheckCfgFileChanges; }
      set { mCheckCfgFileChanges = value; }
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

    public IDocumentTypes GetDocumentTypes(bool autoOpen = true) {
      TestError();
      // Created only while the field is null, so one call with autoOpen false leaves a collection
      // that later calls return still unopened.
      if (mDocumentTypes == null) {
        mDocumentTypes = NewCDocumentTypes();
        if (mDocumentTypes == null)
          throw new NotImplementedException(Resources.Text24());
        if (autoOpen)
          mDocumentTypes.Open();
      }

      return mDocumentTypes;
    }

    public bool CanRead() {
      return true;
    }

    public bool CanWrite() {
      return true;
    }

    public bool GetIsReadOnly() {
      return false;
    }

    private bool mHasNk1NamingConvention = false;
    private bool mNk1NamingConventionChecked = false;

    public bool HasNk1NamingConvention {
      get {
        // Computed once per instance, then cached.
        if (!mNk1NamingConventionChecked) {
          InitNk1NamingConvention();
          mNk1NamingConventionChecked = true;
        }
        return mHasNk1NamingConvention;
      }
    }

    private void InitNk1NamingConvention() {
      // Defaults to true, and becomes false only when the project variable exists and its value
      // matches the encoded string, ignoring case.
      mHasNk1NamingConvention = true;
      // Reading ProjectVariables here creates and opens them if needed.
      var projectVariables = this.ProjectVariables;
      var proj_var = projectVariables.Find(EncodedStrings.Get(1804514195));
      if (proj_var != null) {
        var by1804516982 = 1804516982;
        if (EncodedStrings.Get(by1804516982).Equals(proj_var.Value, StringComparison.OrdinalIgnoreCase))
          mHasNk1NamingConvention = false;
      }
    }

    public IDocumentTypes DocumentTypes {
      get {
        GetDocumentTypes();
        return mDocumentTypes;
      }
    }

    public IMetaTypes GetMetaTypes(bool autoOpen = true) {
      TestError();
      if (mMetaTypes == null) {
        mMetaTypes = NewCMetaTypes();
        if (mMetaTypes == null)
          throw new NotImplementedException(Resources.Text34());
        if (autoOpen)
          mMetaTypes.Open();
      }

      return mMetaTypes;
    }

    public IMetaTypes MetaTypes {
      get {
        GetMetaTypes();
        return mMetaTypes;
      }
    }

    public IDocNameParts DocNameParts {
      get {
        GetDocNameParts();
        return mDocNameParts;
      }
    }

    public IDocNameParts GetDocNameParts(bool autoOpen = true) {
      TestError();
      if (mDocNameParts == null) {
        mDocNameParts = NewCDocNamePart();
        if (mDocNameParts == null)
          throw new COMException(Resources.Text19());
        if (autoOpen)
          mDocNameParts.Open();
      }
      return mDocNameParts;
    }

    public IMetaGroups MetaGroups {
      get {
        GetMetaGroups();
        return mMetaGroups;
      }
    }

    private IMetaGroups GetMetaGroups(bool autoOpen = true) {
      TestError();
      if (mMetaGroups == null) {
        mMetaGroups = NewCMetaGroups();
        if (mMetaGroups == null)
          throw new COMException(Resources.Text33());
        if (autoOpen)
          mMetaGroups.Open();
      }
      return mMetaGroups;
    }

    public bool IsModified {
      get {
        // Only collections that have been created are checked, so one that was never loaded never
        // makes the config modified.
        if (mDocumentTypes != null && mDocumentTypes.IsModified)
          return true;
        if (mMetaTypes != null && mMetaTypes.IsModified)
          return true;
        if (mMetaGroups != null && mMetaGroups.IsModified)
          return true;
        if (mDocNameParts != null && mDocNameParts.IsModified)
          return true;
        if (mProjectVariables != null && mProjectVariables.IsModified)
          return true;
        return false;
      }
    }

    #endregion

    private void TestError() {
      if (mParent == null)
        throw new COMException(Resources.Text75());
    }

    private IProjectVariables GetProjectVariables(bool autoOpen) {
      TestError();
      if (mProjectVariables == null) {
        mProjectVariables = NewCProjectVariables();
        if (mProjectVariables == null)
          throw new COMException(Resources.Text37());
        mProjectVariables.Open();
      }
      return mProjectVariables;
    }

    public IProjectVariables ProjectVariables {
      get {
        GetProjectVariables(true);
        return mProjectVariables;
      }
    }

    //---------- EndEdit() ----------
    public void EndEdit() {
      // Without a lock this does nothing, and ConfigUnderEdit.Current is left unchanged; with one,
      // clearing Current means configs created later for this folder get their own state.
      if (mFileLock != null) {
        mFileLock.Unlock();
        mFileLock = null;
        ConfigUnderEdit.Current = null;
      }
    }

    private void LockConfigFile() {
      if (mFileLock != null)
        mFileLock.Lock();
    }

    private void UnlockConfigFile() {
      if (mFileLock != null)
        mFileLock.Unlock();
    }

    private bool IsConfigFileLocked() {
      return mFileLock != null && mFileLock.IsLocked();
    }

    /// <summary>
    /// Copies groups, name parts, meta types, document types and project variables, in that order.
    /// Each source is refreshed if it is loaded, or created otherwise. Any failure is replaced by a
    /// COMException naming that step, and it stops the copy before later steps and before the save.
    /// </summary>
    public void CopyTo(IMetadataConfig Destination, IProgressMeter Progress) {
      try {
        if (mMetaGroups != null)
          mMetaGroups.Refresh();
        else
          GetMetaGroups();
        mMetaGroups.CopyTo(Destination.MetaGroups, Progress);
      }
      catch {
        throw new COMException(Resources.Text3());
      }

      try {
        if (mDocNameParts != null)
          mDocNameParts.Refresh();
        else
          GetDocNameParts();
        mDocNameParts.CopyTo(Destination.DocNameParts, Progress);
      }
      catch {
        throw new COMException(Resources.Text1());
      }

      try {
        if (mMetaTypes != null)
          mMetaTypes.Refresh();
        else
          GetMetaTypes();
        mMetaTypes.CopyTo(Destination.MetaTypes, Progress);
      }
      catch {
        throw new COMException(Resources.Text4());
      }

      try {
        if (mDocumentTypes != null)
          mDocumentTypes.Refresh();
        else
          GetDocumentTypes();
        mDocumentTypes.CopyTo(Destination.DocumentTypes, Progress);
      }
      catch {
        throw new COMException(Resources.Text2());
      }

      try {
        if (mProjectVariables != null)
          mProjectVariables.Refresh();
        else
          GetProjectVariables(true);
        mProjectVariables.CopyTo(Destination.ProjectVariables, Progress);
      }
      catch {
        throw new COMException(Resources.Text5());
      }

      // The destination is saved only if some copied collection changed it.
      if (Destination.IsModified)
        Destination.Save();
    }

    public bool ConfigFileHasChanged() {
      if (mCheckCfgFileChanges) {
        // A change means the file's write time is later than the recorded one, and this is checked
        // only while checking is turned on.
        var fileChangeTime = GetFileLastWriteTime();
        if (mConfigLastWrite < fileChangeTime)
          return true;
        return false;
      }
      return false;
    }

    //------- HasXmlDocument ----------
    public bool HasXmlDocument() {
      return mXmlDocument != null;
    }

    public void DoRefresh(bool force) {
      TestError();
      // Nothing happens before a document has been loaded.
      if (mXmlDocument == null)
        return;
      // A forced refresh reloads even a shared copy; an outside file change reloads only an
      // instance that is not shared.
      if (force || (ConfigFileHasChanged() && !mIsSharedCopy)) {
        var type = eLogType.Info;
        var innerString = EncodedStrings.Get(1804516991) + GetCfgFileName();
        CLogToFile.Write(in type, in innerString);
        if (mXmlDocument != null) {
          mXmlDocument.Load(GetCfgFileName());
          mConfigLastWrite = GetFileLastWriteTime();
          mXmlNode = mXmlDocument.DocumentElement;
        }
        // Each collection is cleared and dropped so the next access rebuilds it from the reloaded
        // XML. In a shared copy these are the same objects the cached instance holds, so they are
        // emptied there too.
        if (mMetaTypes != null) {
          mMetaTypes.Clear();
          mMetaTypes = null;
        }
        if (mDocNameParts != null) {
          mDocNameParts.Clear();
          mDocNameParts = null;
        }
        if (mDocumentTypes != null) {
          mDocumentTypes.Clear();
          mDocumentTypes = null;
        }
        if (mMetaGroups != null) {
          mMetaGroups.Clear();
          mMetaGroups = null;
        }
        if (mProjectVariables != null) {
          mProjectVariables.Clear();
          mProjectVariables = null;
        }
      }
    }

    public void Refresh() {
      // Reloads only when the file changed; CancelChanges forces the reload and so drops unsaved
      // edits.
      DoRefresh(false);
    }

    public void CancelChanges() {
      DoRefresh(true);
    }

    //---------- RemoveXmlDocument() ----------
    private void RemoveXmlDocument() {
      if (mXmlDocument != null) {
        mXmlDocument.RemoveAll();
        mXmlDocument = null;
      }
    }

    private void RequestModifyPermission() {
      Parent.EffectiveRights.RequestPermission(PermissionType.canModifyConfig);
    }

    //---------- Save ----------
    public void Save() {
      TestError();
      // Needs canModifyConfig on the parent folder.
      RequestModifyPermission();
      SaveXmlDocument();
    }

    /// <summary>
    /// Prunes entries with empty content before a save. In one kind of top-level section, children
    /// whose named sub-element has empty text are removed. In another section it descends two
    /// levels and removes leaf entries that have no child nodes or whose named sub-element text is
    /// empty. Element names come from EncodedStrings. Loops run backwards so a removal does not
    /// shift indexes still to be visited. Any exception, including one from a missing document, is
    /// swallowed so pruning never stops the save.
    /// </summary>
    private void CleanDocument() {
      try {
        foreach (XmlNode xmlNode1 in GetInternalXmlNode(true).ChildNodes) {
          if (xmlNode1 != null) {
            if (xmlNode1.Name.Equals(EncodedStrings.Get(1804516826))) {
              var childNodes = xmlNode1.ChildNodes;
              if (childNodes != null) {
                for (var index = childNodes.Count - 1; index >= 0; --index) {
                  var itemObject = childNodes.Item(index);
                  if (itemObject != null) {
                    var by1804516810 = 1804516810;
                    var innerText = EncodedStrings.Get(by1804516810);
                    if (itemObject.Name.Equals(innerText)) {
                      var ccResult = itemObject[EncodedStrings.Get(1804507373)];
                      if (ccResult != null) {
                        var cvResult = ccResult.InnerText;
                        // Only an exactly empty string removes the entry; whitespace text is kept.
                        if ((cvResult == string.Empty)) {
                          xmlNode1.RemoveChild(itemObject);
                        }
                      }
                    }
                  }
                }
              }
            }
            if (xmlNode1.Name.Equals(EncodedStrings.Get(1804501328))) {
              var childNodes1 = xmlNode1.ChildNodes;
              if (childNodes1 != null) {
                for (var index1 = childNodes1.Count - 1; index1 >= 0; --index1) {
                  var itemObject1 = childNodes1.Item(index1);
                  if (itemObject1 != null) {
                    if (itemObject1.Name.Equals(EncodedStrings.Get(1804501309))) {
                      var childNodes2 = itemObject1.ChildNodes;
                      if (childNodes2 != null) {
                        for (var index2 = childNodes2.Count - 1; index2 >= 0; --index2) {
                          var itemObject2 = childNodes2.Item(index2);
                          if (itemObject2 != null) {
                            if (itemObject2.Name.Equals(EncodedStrings.Get(1804507351))) {
                              var childNodes3 = itemObject2.ChildNodes;
                              if (childNodes3 != null) {
                                for (var index3 = childNodes3.Count - 1; index3 >= 0; --index3) {
                                  var itemObject3 = childNodes3.Item(index3);
                                  if (itemObject3 != null) {
                                    // An entry with no child nodes is removed without looking for
                                    // the named sub-element.
                                    if (itemObject3.ChildNodes == null)
                                      itemObject2.RemoveChild(itemObject3);
                                    else if (itemObject3.ChildNodes.Count == 0)
                                      itemObject2.RemoveChild(itemObject3);
                                    else {
                                      var ccResult = itemObject3[EncodedStrings.Get(1804507373)];
                                      if (ccResult != null) {
                                        var cvResult = ccResult.InnerText;
                                        if ((cvResult == string.Empty)) {
                                          itemObject2.RemoveChild(itemObject3);
                                        }
                                      }
                                    }
                                  }
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch {
      }
    }

    /// <summary>
    /// A shared copy never writes. With no document yet, an existing file is loaded; otherwise a
    /// default one is written and read back first, so the file exists.
    /// </summary>
    private void SaveXmlDocument() {
      if (mIsSharedCopy)
        return;
      if (mXmlDocument == null && File.Exists(GetCfgFileName()))
        LoadXmlDocument();
      if (mXmlDocument == null) {
        mXmlDocument = new XmlDocument();
        var by1804516959 = 1804516959;
        mXmlDocument.LoadXml(EncodedStrings.Get(by1804516959));
        mXmlDocument.Save(GetCfgFileName());
        mXmlDocument.Load(GetCfgFileName());
      }

      // With no changes nothing is written, though a default file may already have been written
      // above.
      if (IsModified) {
        var cfgPreviouslyLocked = IsConfigFileLocked();
        try {
          if (cfgPreviouslyLocked)
            UnlockConfigFile();
          // Pruning runs after the lock is released and before the document is written.
          CleanDocument();
          mXmlDocument.Save(GetCfgFileName());
          // After the write, each loaded collection has its modified flag reset, is cleared and is
          // refreshed from the saved XML.
          if (mDocumentTypes != null) {
            mDocumentTypes.ResetIsModified();
            mDocumentTypes.Clear();
            mDocumentTypes.Refresh();
          }
          if (mDocNameParts != null) {
            mDocNameParts.ResetIsModified();
            mDocNameParts.Clear();
            mDocNameParts.Refresh();
          }
          if (mMetaTypes != null) {
            mMetaTypes.ResetIsModified();
            mMetaTypes.Clear();
            mMetaTypes.Refresh();
          }
          if (mMetaGroups != null) {
            mMetaGroups.ResetIsModified();
            mMetaGroups.Clear();
            mMetaGroups.Refresh();
          }
          if (mProjectVariables != null) {
            mProjectVariables.ResetIsModified();
            mProjectVariables.Clear();
            mProjectVariables.Refresh();
          }
          if (cfgPreviouslyLocked)
            LockConfigFile();
        }
        catch (Exception ex) {
          // After a failure the recorded write time is reset, so the next change check reports the
          // file as changed and a non-forced refresh reloads it.
          mConfigLastWrite = DateTime.MinValue;
          if (cfgPreviouslyLocked && !IsConfigFileLocked())
            LockConfigFile();
          throw ex;
        }
        // Recording the new write time keeps this instance's own save from being seen as an
        // outside change.
        mConfigLastWrite = GetFileLastWriteTime();
      }
    }
  }
}

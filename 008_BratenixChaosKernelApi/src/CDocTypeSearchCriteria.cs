using System;
using System.Runtime.InteropServices;


namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// Provide the implementation of the ISearchCriteria interface to search for certain item(documents, jobs, folders and projects) by document type
    /// </summary>
    [ComVisible(true)]
    [ProgId("Bratenix.ChaosKernel.Api.CDocTypeSearchCriteria")]
    [Guid("4C9EF0A0-E494-4298-A31A-EB4B0679C788")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDocTypeSearchCriteria))]
    public class CDocTypeSearchCriteria : CSearchCriteria, IDocTypeSearchCriteria
    {
        private IDocumentType _mDocType;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CDocTypeSearchCriteria()
        {
            _mDocType = null;
        }

        #region Properties

        //----------------------------------------------
        #region *** IDocTypeSearchCriteria methods ***
        /// <summary>
        /// Get or set the document type (Read-Write)
        /// </summary>
        public IDocumentType DocumentType
        {
            get
            {
                return _mDocType;
            }
            set
            {
                _mDocType = value;
            }
        }
        #endregion

        #region *** CCriteria methods ***
        /// <summary>
        /// Entry point to check if the item match the current criteria
        /// </summary>
        /// <param name="item"> Item to check</param>
        /// <returns>True if the item match the criteria</returns>
        public override bool Matches(IFolderItem item)
        {
            // With no document type set, every item matches.
            if (_mDocType != null)
            {
                switch (_mDocType.ClassType)
                {
                    // User-defined types match documents whose document type is the same object
                    // reference.
                    case DocClassType.classUserDefined:
                        if (item.ItemType == FolderItemType.fldritemDocument)
                            return ((item as IDocument) != null) ? ((IDocument)item).DocumentType == _mDocType : false;
                        break;
                    case DocClassType.classAllDocuments:
                        if (item.ItemType == FolderItemType.fldritemDocument)
                            return item is IDocument;
                        break;
                    case DocClassType.classFolder:
                        if (item.ItemType == FolderItemType.fldritemFolder)
                            return (item as IFolder) != null;
                        break;
                    // Projects are folders whose type is the project root.
                    case DocClassType.classProject:
                        if (item.ItemType == FolderItemType.fldritemFolder)
                            return ((item as IFolder) != null) ? ((IFolder)item).FolderType == FolderType.fldrProjectRoot : false;
                        break;
                    case DocClassType.classJob:
                        if (item.ItemType == FolderItemType.fldritemJob)
                            return (item as IJob) != null;
                        break;
                    // An unknown class never matches. An item type that does not fit its class
                    // falls through to false below.
                    default:
                        return false;
                }
                return false;
            }
            return true;
        }
        #endregion
        #endregion
    }
}

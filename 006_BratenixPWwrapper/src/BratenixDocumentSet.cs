/*
 * Wraps a document set. The constructor records the set id. GetMemebersInDocSet selects the set
 * and turns each member that can be selected as a document into a child object linked back through
 * ParentDocumentSet, then reads the members' properties and sorts them by Name. AddMemberToDocSet
 * adds one document to the set and returns the service's error text on failure. Both methods act
 * on DocumentSetId, so it must be set before either is called.
 */
using System.Collections.Generic;
using System.Linq;
using PWConstantsNet;
using PWDocumentNet;
using PWDocumentSetNet;
using PWIconFunctionsNet;
using PWMessageNet;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Bratenix implementation of a document set
    /// </summary>
    /// <remarks>
    /// This class extends BratenixDocument
    /// and adds some calls to common functionality
    /// </remarks>
    public class BratenixDocumentSet: BratenixDocument
    {
        public BratenixDocumentSet(int setId)
        {
            DocumentSetId = setId;
            // Starting with an empty list means GetMemebersInDocSet can call Clear on it without a
            // null check.
            Documents = new List<BratenixDocument>();
		}
        #region Properties
        public bool IsDocumentSet { get; set; }
        public string DocumentSetName { get; set; }
        public int DocumentSetId { get; set; }
        #endregion

        /// <summary>
        /// Method to get a set of all member documents
        /// </summary>
        public void GetMemebersInDocSet(bool readEnvironmentAttributes = false)
        {
            // Clearing first means repeated calls replace the member list rather than append to
            // it. When the set has no members, the list stays empty and no sorting happens.
            Documents.Clear();

            BratenixDocumentSet docsMemberDoc;
            int lNumOfItems = PWDocumentSet.aaApi_SelectSet(DocumentSetId);
            if (lNumOfItems > 0)
            {
                for (int i = 0; i < lNumOfItems; i++)
                {
                    // The values read with property codes 7 and 6 at row i become the member's ID
                    // and ProjectID. Each member is built as a BratenixDocumentSet carrying this
                    // set's id.
                    int lMemberDocId = PWDocumentSet.aaApi_GetSetNumericProperty(7, i);
                    int lMemberProjId = PWDocumentSet.aaApi_GetSetNumericProperty(6, i);

                    docsMemberDoc = new BratenixDocumentSet(DocumentSetId)
                    {
                        ID = lMemberDocId,
                        ProjectID = lMemberProjId,
                    };
                    // A member is kept only when its document selection returns 1, and its name
                    // and file name are then read from row 0 of that selection. Members that
                    // cannot be selected are dropped without any message.
                    if (PWDocument.aaApi_SelectDocument(docsMemberDoc.ProjectID, docsMemberDoc.ID) == 1)
                    {
                        int icon = PWIconFunctions.aaApi_GetDocIconIndex(0);
                        string memberDocName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.Name, 0);
                        string memberDocFileName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.FileName, 0);
                        int id = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.ID, 0);
                        int prjId = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.ProjectID, 0);
                        int isLogicalSetMaster = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.IsLogicalSetMaster, 0);
                        int setID = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.SetID, 0);
                        int itemType = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.ItemType, 0);
                        int number = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.OriginalNumber, 0);

                        docsMemberDoc.Name = memberDocName;
                        docsMemberDoc.FileName = memberDocFileName;
                        docsMemberDoc.ParentDocumentSet = this;                        

                        Documents.Add(docsMemberDoc);
                    }
                }

                //Read the attributes of the documents in this set
                foreach (BratenixDocument doc in Documents)
                {
                    // System properties are read for each kept member. Environment attributes are
                    // read only when readEnvironmentAttributes is true.
                    doc.GetSystemProperties(false);
                    if (readEnvironmentAttributes)
                    {
                        doc.GetEnvironmentAttributes();
                    }
                }

                //sort doc sets alphabetically
                this.Documents = Documents.OrderBy(x => x.Name).ToList();                
            }
        }
        public bool AddMemberToDocSet(int lProjectId, int lDocumentId, out string errormessage)
        {
            errormessage = string.Empty;

            // On success errormessage stays empty. On failure it receives one line such as "12
            // 345: message details", built from the project id, the document id and the service's
            // last error text, and false is returned.
            bool result = PWDocumentSet.aaApi_AddFlatSetMember(this.DocumentSetId, lProjectId, lDocumentId, false);
            if (result == false)
            {
                string message = PWMessage.aaApi_GetLastErrorMessage();
                string details = PWMessage.aaApi_GetLastErrorDetail();
                errormessage += $"{lProjectId} {lDocumentId}: {message} {details}\n";
                return false;
            }

            return result;
        }
    
    }
}

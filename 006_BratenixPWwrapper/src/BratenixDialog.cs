/*
 * Shows the document selection dialog and returns the path of the first selected document,
 * together with that document's project and document IDs.
 */
using System;
using System.Runtime.InteropServices;
namespace Bratenix.PWwrapper
{
	/// <summary>
	/// ProjectWise class dialog wrapper class.
	/// </summary>
	public class BratenixDialog
	{

		public static string SelectSingelFileInProjectWise(IntPtr hWndParent, int iStartProjectId, int iStartDocId, string sCaption, out int ProjectID, out int DocumentID)
		{
			// PW var
			string sPath = null;
			// Both IDs stay -1 and the path stays null unless the dialog is confirmed with OK.
			ProjectID = -1;
			DocumentID = -1;

			// PW Constants
			uint AADODLG_MASK = 19895u;
			uint AADODF_FLAGS = 99462u;

			// PW Dialog
			PWConstants.AAOPENDOCSDLG2_PARAM pParam = new PWConstants.AAOPENDOCSDLG2_PARAM();
			pParam.ulMask = (UInt32)AADODLG_MASK;
			pParam.ulFlags = (UInt32)AADODF_FLAGS;
			pParam.lpctstrTitle = sCaption;
			pParam.lStartProjectId = iStartProjectId;
			pParam.lStartDocId = iStartDocId;
			pParam.hWndParent = hWndParent;
			pParam.lCount = 0;

			PWConstants.PWResultEnum result = PWDialog.GetDocumentSelectDialog(ref pParam);
			if (result == PWConstants.PWResultEnum.IDOK)
			{
				// Get Ids
				int iCount = pParam.lCount;
				int[] aDocumentId = new int[iCount];
				Marshal.Copy(pParam.plDocumentIds, aDocumentId, 0, aDocumentId.Length);
				DocumentID = aDocumentId[0];
				int[] aProjectIds = new int[iCount];
				Marshal.Copy(pParam.plProjectIds, aProjectIds, 0, aProjectIds.Length);
				ProjectID = aProjectIds[0];

				// Get Path
				sPath = PWDocument.aaApi_GetDocumentNamePath2(ProjectID, DocumentID, false, '\\');
			}

			return sPath;
		}
	}
}

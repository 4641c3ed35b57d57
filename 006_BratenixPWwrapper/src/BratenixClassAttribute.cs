/*
 * Reads class attribute data for a document-management project through native API handles and
 * returns it as sorted lists that ignore case. The project-level methods select the project, take
 * its class ID (and, for values, its instance ID) at index 0, and then either delegate to
 * GetInstancePropertyValuesInList or walk the class definition directly. The project buffer and
 * the loaded instance are freed before return. A failed lookup leaves the list empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Bratenix.PWwrapper
{
	/// <summary>
	/// ProjectWise class attribute wrapper class.
	/// </summary>
	public class BratenixClassAttribute
	{

		#region Public function
		/// <summary>
		/// Get all properties and as a result their values for a given project id and returns a sotted attribute list.
		/// </summary>
		/// <param name="iProjectId">Project id for a ProjectWise project.</param>
		/// <returns>Returns a sotted attribute list.</returns>
		public static SortedList<string, string> GetProjectPropertyValuesInList(int iProjectId) {
			// Keys compare without regard to case, so names that differ only in case collide and
			// the first one added is kept.
			SortedList<string, string> list = new SortedList<string, string>(StringComparer.InvariantCultureIgnoreCase);
			IntPtr ptrProjectDmsDataBuffer = PWProject.aaApi_SelectRichProjectOfFolder(iProjectId);
			if (ptrProjectDmsDataBuffer != IntPtr.Zero) {
				// Values are read only when exactly one project row was selected. Zero or several
				// rows leave the list empty, but the buffer is still freed below.
				if (PWDmsDataBuffer.aaApi_DmsDataBufferGetCount(ptrProjectDmsDataBuffer) == 1) {
					Int32 iClassId = PWDmsDataBuffer.aaApi_DmsDataBufferGetNumericProperty(ptrProjectDmsDataBuffer, (int)PWConstants.ProjectProperty.ClassID, 0);
					Int32 iClassInstanceId = PWDmsDataBuffer.aaApi_DmsDataBufferGetNumericProperty(ptrProjectDmsDataBuffer, (int)PWConstants.ProjectProperty.ClassInstanceID, 0);
					list = GetInstancePropertyValuesInList(iClassId, iClassInstanceId);
				}
				PWDmsDataBuffer.aaApi_DmsDataBufferFree(ptrProjectDmsDataBuffer);
			}
			return list;
		}

		/// <summary>
		/// Loads the instance, walks its attributes by position, and maps each attribute's name to
		/// its string value. An attribute is skipped when its ID, name or value call fails, or when
		/// its data length is zero or negative.
		/// </summary>
		public static SortedList<string, string> GetInstancePropertyValuesInList(int iClassId, int iInstanceId) {
			IntPtr ptrInstance;
			SortedList<string, string> list = new SortedList<string, string>(StringComparer.InvariantCultureIgnoreCase);
			ptrInstance = PWClassAttribute.aaOApi_LoadInstanceByIds(iClassId, iInstanceId, 0);
			if (ptrInstance != IntPtr.Zero)
			{
				int iInstanceAttribs = 0;
				if (PWClassAttribute.aaOApi_GetInstanceNumAttrs(ptrInstance, 0, false, ref iInstanceAttribs))
				{
					StringBuilder sPropValue;
					int objId;
					IntPtr ptrAttr;
					int iFieldLength;
					for (int i = 0; i < iInstanceAttribs; i++)
					{
						objId = 0;
						int iFlags = 0;
						int iNArray = 0;
						int iIndex = 0;
						int iNReserved = 0;
						if (PWClassAttribute.aaOApi_GetInstanceAttrId(ptrInstance, i, 0, false, ref objId, ref iFlags, ref iNArray, ref iIndex, ref iNReserved))
						{
							ptrAttr = PWClassAttribute.aaOApi_FindAttributePtr(objId);
							StringBuilder sPropName = new StringBuilder(512);
							if (PWClassAttribute.aaOApi_GetAttributeStringProperty(ptrAttr, PWConstants.ODSAttributeProperty.Name, sPropName, sPropName.Capacity))
							{
								// The declared data length sizes the value buffer, with two extra
								// characters of room; for example, a length of 40 gives a capacity
								// of 42.
								iFieldLength = PWClassAttribute.aaOApi_GetAttributeNumericProperty(ptrAttr, PWConstants.ODSAttributeProperty.DataLength);
								if (iFieldLength > 0)
								{
									sPropValue = new StringBuilder(iFieldLength + 2);
									if (PWClassAttribute.aaOApi_GetInstanceAttrStrValue(ptrInstance, objId, 0, sPropValue, sPropValue.Capacity))
									{
										// A repeated name keeps the value of its first occurrence
										// instead of making Add throw.
										if (!list.ContainsKey(sPropName.ToString()))
											list.Add(sPropName.ToString(), sPropValue.ToString());
									}
								}
							}
						}
					}
				}
				// This call sits inside the check on the handle, so only a successfully loaded
				// instance is released.
				PWClassAttribute.aaOApi_FreeInstance(ptrInstance);
			}
			return list;
		}

		/// <summary>
		/// Maps each attribute of the project's class to its attribute ID, keyed by the string
		/// filled into sbAttrPrgID. Unlike GetProjectPropertyValuesInList, it does not check the
		/// row count and reads index 0 directly.
		/// </summary>
		public static SortedList<string, int> GetClassPropertyIdsInList(int iProjectId) {
			SortedList<string, int> list = new SortedList<string, int>(StringComparer.InvariantCultureIgnoreCase);
			IntPtr ptrProject = PWProject.aaApi_SelectRichProjectOfFolder(iProjectId);
			if (ptrProject != IntPtr.Zero)
			{
				Int32 iClassId = PWDmsDataBuffer.aaApi_DmsDataBufferGetNumericProperty(ptrProject, (int)PWConstants.ProjectProperty.ClassID, 0);
				Int32 iClassInstanceId = PWDmsDataBuffer.aaApi_DmsDataBufferGetNumericProperty(ptrProject, (int)PWConstants.ProjectProperty.ClassInstanceID, 0);
				IntPtr ptrClass = PWClassAttribute.aaOApi_FindClassPtr(iClassId);
				if (ptrClass != IntPtr.Zero)
				{
					IntPtr ptrAttribute;
					StringBuilder sbAttrPrgID;
					StringBuilder sbAttrName;
					int iAttrId;
					int iNumberOfClassAttributes = PWClassAttribute.aaOApi_GetClassAttrCount(ptrClass, true);
					for (int iClassAttribut = 0; iClassAttribut < iNumberOfClassAttributes; iClassAttribut++)
					{
						iAttrId = 0;
						int iFlags = 0;
						int iIndex = 0;
						if (PWClassAttribute.aaOApi_GetClassAttributes(ptrClass, 0, iClassAttribut, ref iAttrId, ref iFlags, ref iIndex))
						{
							ptrAttribute = IntPtr.Zero;
							ptrAttribute = PWClassAttribute.aaOApi_FindAttributePtr(iAttrId);
							if (ptrAttribute != IntPtr.Zero)
							{
								sbAttrPrgID = new StringBuilder(256);
								sbAttrName = new StringBuilder(256);
								int iDataType = 0;
								int iLength = 0;
								int iOptions = 0;
								// iAttrId is passed by ref, so the ID stored in the list is
								// whatever this call leaves in it.
								if (PWClassAttribute.aaOApi_GetAttributeCmnProps(ptrAttribute, ref iAttrId, sbAttrPrgID, sbAttrName, ref iDataType, ref iLength, ref iOptions))
								{
									if (!list.ContainsKey(sbAttrPrgID.ToString()))
										list.Add(sbAttrPrgID.ToString(), iAttrId);
								}
							}
						}
					}
				}
				PWDmsDataBuffer.aaApi_DmsDataBufferFree(ptrProject);
			}
			return list;
		}

		#endregion
	}
}

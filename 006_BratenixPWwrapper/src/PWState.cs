/*
 * Looks up a state's name by id: GetStateName selects the state natively, then reads its Name
 * property at index 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
	public static class PWState
	{
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern int						aaApi_SelectState(int iStateId);

		[DllImport("dmscli.dll",CharSet=CharSet.Unicode,EntryPoint="aaApi_GetStateStringProperty")]
		extern static IntPtr					unsafe_aaApi_GetStateStringProperty(PWConstants.StateProperty PropertyId,int lIndex);
		
		public static string					aaApi_GetStateStringProperty(PWConstants.StateProperty PropertyId,int lIndex)
		{
			unsafe
			{
				return Marshal.PtrToStringUni(unsafe_aaApi_GetStateStringProperty(PropertyId,lIndex));
			}
		}

		/// <summary>
		/// The property read takes no state id, so it depends on the select just before it. An id
		/// of 0 or less, for example GetStateName(0), returns "" without any native call.
		/// </summary>
		public static string					GetStateName(int iStateId)
		{
			if (iStateId > 0)
			{
				// Only a return value of exactly 1 counts as selected; any other result falls
				// through to the empty string.
				if (aaApi_SelectState(iStateId) == 1)
				{
					// The result can be null if the native call returns a zero pointer.
					string result = aaApi_GetStateStringProperty(PWConstants.StateProperty.Name,0);
					return result;
				}
			}

			return String.Empty;
		}
	}
}

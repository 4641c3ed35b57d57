/*
 * Looks up storage details by id through the native client: a storage is selected by id, then its
 * string or numeric properties are read.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
	public static class PWStorage
	{
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern int						aaApi_SelectStorage(int lStorageId);

		[DllImport("dmscli.dll",CharSet=CharSet.Unicode,EntryPoint="aaApi_GetStorageStringProperty")]
		extern static IntPtr							unsafe_aaApi_GetStorageStringProperty(PWConstants.StorageProperty PropertyId,int lIndex);

		/// <summary>
		/// Like the string read, this reads from the storage chosen by the last aaApi_SelectStorage
		/// call.
		/// </summary>
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public extern static int						aaApi_GetStorageNumericProperty(PWConstants.StorageProperty lPropertyId,int lIndex);

		public static string					aaApi_GetStorageStringProperty(PWConstants.StorageProperty PropertyId,int lIndex)
		{
			unsafe
			{
				return Marshal.PtrToStringUni(unsafe_aaApi_GetStorageStringProperty(PropertyId,lIndex));
			}
		}

		/// <summary>
		/// Selects the storage, then reads Name at index 0. Ids of 0 or less, or a select result
		/// other than 1, return "" instead.
		/// </summary>
		public static string					GetStorageName(int iStorageId)
		{
			if (iStorageId > 0)
			{
				if (aaApi_SelectStorage(iStorageId) == 1)
				{
					// The result is null rather than "" if the native call returns a zero pointer.
					string result = aaApi_GetStorageStringProperty(PWConstants.StorageProperty.Name,0);
					return result;
				}
			}

			return String.Empty;
		}
	}
}

/*
 * P/Invoke bindings for the native SQL select functions, in two styles. aaApi_SqlSelect fills
 * results that are then queried with the parameterless row and column count calls.
 * aaApi_SqlSelectDataBuffer instead returns a buffer handle, and the DataBuf functions take that
 * handle plus row, column or property indexes. Entry points that return strings are private and
 * wrapped to marshal the pointer as Unicode.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
	public static class PWSql
	{
		[DllImport("dmscli.dll",CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall)]
		public static extern int				aaApi_SqlSelect(string sqlString,IntPtr pColumnBind,ref int lplColCount);
		[DllImport("dmscli.dll",CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall)]
		public static extern int				aaApi_SqlSelectGetRowCount();
		[DllImport("dmscli.dll",CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall)]
		public static extern int				aaApi_SqlSelectGetColumnCount();
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern int					aaApi_SqlSelectDataBufGetColumnCount(IntPtr hDataBuffer);
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode,EntryPoint="aaApi_SqlSelectDataBufGetValue")]
		private static extern IntPtr				unsafe_aaApi_SqlSelectDataBufGetValue(IntPtr hDataBuffer, int iRowIndex, int iColumnIndex);
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern IntPtr				aaApi_SqlSelectDataBuffer(string sqlStatement, IntPtr columnBind);
		
		/// <summary>
		/// Reads one cell by row and column index from a data buffer. A zero native pointer becomes
		/// null.
		/// </summary>
		public static string aaApi_SqlSelectDataBufGetValue(IntPtr hDataBuffer, int iRowIndex, int iColumnIndex)
		{
			unsafe
			{
				return Marshal.PtrToStringUni(unsafe_aaApi_SqlSelectDataBufGetValue(hDataBuffer, iRowIndex,iColumnIndex));
			}
		}

		[DllImport("dmscli.dll",CharSet=CharSet.Unicode,EntryPoint="aaApi_SqlSelectDataBufGetStringProperty")]
		private static extern IntPtr					unsafe_aaApi_SqlSelectDataBufGetStringProperty(IntPtr hDataBuffer, PWConstants.SqlSelectProperties lPropertyId, int lIdxCol);
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern int					aaApi_SqlSelectDataBufGetNumericProperty(IntPtr hDataBuffer, PWConstants.SqlSelectProperties lPropertyId, int lIdxCol);
		
		/// <summary>
		/// Reads a per-column string property; as with the cell reader, a zero pointer gives null.
		/// </summary>
		public static string aaApi_SqlSelectDataBufGetStringProperty(IntPtr hDataBuffer, PWConstants.SqlSelectProperties lPropertyId, int lIdxCol)
		{
			unsafe
			{
				IntPtr intPtr = unsafe_aaApi_SqlSelectDataBufGetStringProperty(hDataBuffer, lPropertyId, lIdxCol);
				return Marshal.PtrToStringUni(intPtr);
			}
		}
	}
}

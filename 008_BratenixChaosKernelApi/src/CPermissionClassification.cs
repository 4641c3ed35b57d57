/*
 * Sorts the 17 permission types into three categories (read, modify, full) and turns enum values
 * into their member names. The class holds no state, since both counts are constants.
 * GetCategoryStatic and GetPermissionDescr are static, so other code can classify without an
 * instance, and the instance methods forward to them.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	/// <summary>
	/// Exposed to COM with a fixed GUID and ProgId; ClassInterfaceType.None means COM clients bind
	/// through IPermissionClassification instead of a generated class interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IPermissionClassification))]
	[Guid("F0106F9E-5596-447C-B171-B6D0B3ACE254"), ProgId("Bratenix.ChaosKernel.Api.CPermissionClassification")]
	[ComVisible(true)]
	public class CPermissionClassification : IPermissionClassification
	{
		/// <summary>
		/// Bounds for the range checks below: a permission type is accepted only when its integer
		/// value is 0 to 16, a category only when it is 0 to 2.
		/// </summary>
		private const int PermissionTypeCount = 17;
		private const int PermissionCategoryCount = 3;

		public CPermissionClassification()
		{
		}

		public int PermissionCount
		{
			get { return PermissionTypeCount; }
		}

		public int CategoryCount
		{
			get { return PermissionCategoryCount; }
		}

		public static PermissionCategory GetCategoryStatic(PermissionType Index)
		{
			switch (Index)
			{
				case PermissionType.canListFolders:
				case PermissionType.canListDocuments:
				case PermissionType.canListJobs:
				case PermissionType.canRead:
				case PermissionType.canReadMetadata:
					return PermissionCategory.permcatRead;

				case PermissionType.canCreateFolder:
				case PermissionType.canCreateDocument:
				case PermissionType.canCreateJob:
				case PermissionType.canModify:
				case PermissionType.canDelete:
				case PermissionType.canRename:
				case PermissionType.canModifyMetadata:
					return PermissionCategory.permcatModify;

				case PermissionType.canReadPermissions:
				case PermissionType.canModifyPermissions:
				case PermissionType.canTakeOwnership:
				case PermissionType.canModifyConfig:
					return PermissionCategory.permcatFull;
			}
			// Values not listed above, including out-of-range integers cast to the enum, fall back
			// to the read category rather than throwing; e.g. (PermissionType)99 returns
			// permcatRead.
			return PermissionCategory.permcatRead;
		}

		public PermissionCategory GetCategory(PermissionType Index)
		{
			return GetCategoryStatic(Index);
		}

		public string CategoryDescr(PermissionCategory Index)
		{
			// For example, (PermissionCategory)3 throws, while permcatModify returns the text
			// "permcatModify".
			if ((int)Index < 0 || (int)Index >= PermissionCategoryCount)
			{
				throw new COMException(Sr.everIndexOutOfRange());
			}
			return Index.ToString();
		}

		public string PermissionDescr(PermissionType Index)
		{
			return GetPermissionDescr(Index);
		}

		public static string GetPermissionDescr(PermissionType Index)
		{
			// The check works on the integer value, so (PermissionType)17 or -1 throws a
			// COMException, while any value from 0 to 16 returns its enum name through ToString.
			if ((int)Index < 0 || (int)Index >= PermissionTypeCount)
			{
				throw new COMException(Sr.everIndexOutOfRange());
			}
			return Index.ToString();
		}
	}
}

/*
 * Holds one boolean flag per permission type in a fixed 17-element array indexed by the enum's
 * integer value. Bulk set, clear and copy operations work on all 17 flags. A new instance starts
 * with every flag false.
 */
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CPermissionFlags
	{
		private const int PermissionTypeCount = 17;

		private bool[] mPermissionFlags = new bool[PermissionTypeCount];

		public CPermissionFlags()
		{
			ClearAll();
		}

		public bool this[PermissionType index]
		{
			// There is no range check, so a PermissionType value outside 0..16 raises
			// IndexOutOfRangeException from the array.
			get { return mPermissionFlags[(int)index]; }
			set { mPermissionFlags[(int)index] = value; }
		}

		public void Copy(CPermissionFlags flags)
		{
			// Reads through the source's indexer; a null source throws NullReferenceException
			// before any flag changes.
			for (int i = 0; i < PermissionTypeCount; i++)
			{
				mPermissionFlags[i] = flags[(PermissionType)i];
			}
		}

		public void SetAll()
		{
			for (int i = 0; i < PermissionTypeCount; i++)
			{
				mPermissionFlags[i] = true;
			}
		}

		public void ClearAll()
		{
			for (int i = 0; i < PermissionTypeCount; i++)
			{
				mPermissionFlags[i] = false;
			}
		}
	}
}

/*
 * Search optimizer whose Prepare returns false for any folder and criteria unless a subclass
 * overrides it.
 */
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CSearchOptimizer
	{
		public CSearchOptimizer () {
			// Default constructor
		}

		public virtual bool
		Prepare( in CFolder folder, in ISearchCriteria criteria )
		{
			return false;
		}
	}
}

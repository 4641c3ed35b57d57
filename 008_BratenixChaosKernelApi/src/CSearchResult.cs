/*
 * Collection of folder items found by a search; Add appends in call order and accepts duplicates.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CSearchResult :
		Collection<IFolderItem>,
		ISearchResult
	{
		public CSearchResult()
		{
		}

		public void
		Add( IFolderItem Item )
		{
			Items.Add( Item );
		}
	}
}

/*
 * Holds a document's versions in order and loads them lazily from the owning document the first
 * time they are needed, with the last item treated as the top version. The first load reads all
 * versions; later loads, including Refresh, ask only for the first. Lookups for the metadata file,
 * manager and connection go through the owning document after a parent check.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CDocVersions : Collection<IDocVersion>, IDocVersions
	{
		private readonly CDocument mParent;
		/// <summary>
		/// Set until the first load; cleared when any load starts.
		/// </summary>
		private bool mNeedsLoad;
		/// <summary>
		/// Marks that no load has happened yet, which decides whether LoadVersions reads
		/// everything.
		/// </summary>
		private bool mFirstLoad;

		public CDocVersions(in CDocument parent)
		{
			mParent = parent;
			mNeedsLoad = true;
			mFirstLoad = true;
		}

		private void AssertParent()
		{
			if (mParent == null)
			{
				throw new COMException(Resources.Text75());
			}
		}

		public CDocVersion GetTopVersion()
		{
			if (!HasTopVersion())
			{
				throw new COMException(string.Format(Resources.Text52(), EncodedStrings.Get(1804507942)));
			}
			// The last item is the top version, so versions are expected in order with the newest
			// at the end.
			return Items.Last() as CDocVersion;
		}

		public CMdFile GetMdFile()
		{
			AssertParent();
			return mParent.GetMdFile();
		}

		public CMdFile GetRawMdFile()
		{
			AssertParent();
			return mParent.GetRawMdFile();
		}

		public CDocument GetParentO()
		{
			AssertParent();
			return mParent;
		}

		private void LoadIfNeeded()
		{
			if (mNeedsLoad)
			{
				Load(false);
			}
		}

		private void EnsureLoaded()
		{
			LoadIfNeeded();
		}

		/// <summary>
		/// Loads only when the list is empty, so a non-empty list never triggers a load here.
		/// </summary>
		public bool HasTopVersion()
		{
			if (Items.Count == 0)
			{
				EnsureLoaded();
			}
			return (Items.Count > 0);
		}

		private void AddVersion(in CDocVersion value, bool fireEvents)
		{
			Items.Add(value);
			if (fireEvents)
			{
				CDocumentEvents.FireVersionAdded(value);
			}
		}

		private void Load(bool onlyFirstVersion)
		{
			// The flag is cleared before loading, so a HasTopVersion call made during LoadVersions
			// does not start another load. With onlyFirstVersion false, the first call passes
			// false and later calls pass true.
			mNeedsLoad = false;
			LoadVersions(onlyFirstVersion || !mFirstLoad);
			mFirstLoad = false;
		}

		public IDocument Parent
		{
			get
			{
				AssertParent();
				return mParent;
			}
		}

		public IDocManager DocManager
		{
			get
			{
				AssertParent();
				return mParent.DocManager;
			}
		}

		public IConnection Connection
		{
			get
			{
				AssertParent();
				return mParent.Connection;
			}
		}

		public IDocVersion Add(DateTime LastModified, long Size, long CRC)
		{
			throw new NotImplementedException(EncodedStrings.Get(1804507911));
		}

		public IDocVersion AddEmpty()
		{
			throw new NotImplementedException(EncodedStrings.Get(1804508158));
		}

		public void Refresh()
		{
			AssertParent();
			Load(true);
		}
	}
}

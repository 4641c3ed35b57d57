/*
 * Top-revision value that reads and writes straight through the parent metadata item for its type
 * instead of an ini section, so the put, refresh and save hooks are left empty.
 */
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public partial class CRevHistoryTopValue : CRevHistoryValue
	{
		public override string Value
		{
			get
			{
				IMetadataItem item = GetMetadataO().FindType( MetaType );
				if (item != null)
					return item.Value;
				return null;
			}
			set
			{
				// A missing metadata item makes the set a no-op, and an equal value neither flags
				// a change nor notifies.
				IMetadataItem item = GetMetadataO().FindType( MetaType );
				if (item != null)
				{
					if (item.Value != value)
					{
						item.Value = value;
						IsModified = true;
						OnValueChanged();
					}
				}
			}
		}

		public override string RawValue
		{
			get
			{
				IMetadataItem item = GetMetadataO().FindType( MetaType );
				if (item != null)
					return item.RawValue;
				return null;
			}
		}

		protected override void
		DoPutValue( in string value )
		{
		}

		protected override void
		DoRefresh( bool notify )
		{
		}

		protected override void
		DoSave()
		{
		}
	}
}

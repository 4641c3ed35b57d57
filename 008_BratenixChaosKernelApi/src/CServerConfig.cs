/*
 * Server configuration tied to a connection. DocManager and Connection delegate to that connection
 * and throw through CheckInBounds when it is null, while Value, Refresh, RemoveValue and ValueAt
 * throw NotImplementedException.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	[ComVisible(false)]
	public class CServerConfig :
		IServerConfig
	{
		private CConnection mParent;

		public CServerConfig( in CConnection parent )
		{
			mParent = parent;
		}

		private void CheckInBounds()
		{
			if (mParent == null)
				throw new COMException( ErrorMessages.SunkError() );
		}

		public String
		Value
		{
			get
			{
				throw new NotImplementedException( "NOT_IMPLEMENTED" );
			}
			set
			{
				throw new NotImplementedException( "NOT_IMPLEMENTED" );
			}
		}

		public IDocManager
		DocManager
		{
			get
			{
				CheckInBounds();
				return mParent.DocManager;
			}
		}

		public IConnection
		Connection
		{
			get
			{
				CheckInBounds();
				// Returns the parent connection itself rather than asking it for one.
				return mParent;
			}
		}

		public void
		Refresh()
		{
			throw new NotImplementedException( "NOT_IMPLEMENTED" );
		}

		public void
		RemoveValue( String Tag )
		{
			throw new NotImplementedException( "NOT_IMPLEMENTED" );
		}

		public String
		ValueAt( long Index )
		{
			throw new NotImplementedException( "NOT_IMPLEMENTED" );
		}
	}
}

/*
 * Provides a parameterless class implementing IProgressMeter that has no fields, so an instance
 * keeps no progress, size or abort state of its own.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
	/// <summary>
	/// Not registered for COM on its own; managed code can pass it wherever an IProgressMeter is
	/// expected.
	/// </summary>
	[ComVisible(false)]
	public class CProgressMeter : IProgressMeter
	{

		public CProgressMeter()
		{
		}

		public bool ShouldAbort
		{
			get { throw new NotImplementedException(Sr.notImplemented()); }
		}

		public void BeginFile(string Description, int Size)
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		public bool CanOverwriteDoc(IDocument DestDoc, IDocument SourceDoc)
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		public void IncTotalPos()
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		public void SetFilePos(int Value)
		{
			throw new NotImplementedException(Sr.notImplemented());
		}

		public void SetTotalSize(int Value)
		{
			throw new NotImplementedException(Sr.notImplemented());
		}
	}
}

/*
 * Small internal helpers: a one-element sequence, integer combiners, a 64-bit value kept as two
 * ints, and a reader that takes fixed-size values from a stream.
 */
namespace Bratenix.ChaosKernel.Api
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	[Flags]
	internal enum ad
	{
		None = 0
	}
	internal static partial class Sequences
	{
		/// <summary>
		/// Yields x once, so the sequence always has exactly one element.
		/// </summary>
		internal static IEnumerable<int> Generate(int x)
		{
			yield return x;
		}
	}
	internal static class l
	{
		internal static int cg(int x, int y) { return x ^ y; }
		internal static int ch(int x, int y) { return x + y; }
		internal static int ci(int x, int y) { return x * y; }
	}
	internal static partial class IntegrityKey
	{
		private sealed partial class KeyStore
		{
			/// <summary>
			/// Packs high into the upper 32 bits and low into the lower; the uint cast keeps a
			/// negative low from sign-extending over high, so high 1 and low -1 give 0x1FFFFFFFF.
			/// </summary>
			internal long ce() { return ((long)high << 32) | (uint)low; }
			/// <summary>
			/// Inverse of the getter: (int)x keeps the low 32 bits and x &gt;&gt; 32 the upper
			/// ones.
			/// </summary>
			internal void ce(long x) { low = (int)x; high = (int)(x >> 32); }
		}
		private sealed partial class MarkerOne
		{
			internal static int cj() { return TokenMixer.Combine(); }
		}
		private sealed partial class MarkerFive
		{
			internal static int cn() { return GetToken(typeof(MarkerFive)); }
		}
	}
	internal static partial class EncodedStrings
	{
		private sealed partial class ResourceReader
		{
			internal Stream hq() { return stream ?? throw new InvalidOperationException("The hidden text resource is not available."); }
			internal void hr() { hq().Dispose(); }
			private byte[] Read(int n)
			{
				byte[] x = new byte[n];
				// Stream.Read may return fewer bytes than asked; any short read throws instead of
				// leaving zeros in the array.
				if (hq().Read(x, 0, n) != n)
				{
					throw new EndOfStreamException();
				}
				return x;
			}
			/// <summary>
			/// BitConverter reads in the machine's byte order; the bytes read are also kept in
			/// buffer.
			/// </summary>
			internal short acf() { buffer = Read(2); return BitConverter.ToInt16(buffer, 0); }
			internal int acg() { buffer = Read(4); return BitConverter.ToInt32(buffer, 0); }
			internal byte[] aci(int n) { return Read(n); }
		}
	}
}

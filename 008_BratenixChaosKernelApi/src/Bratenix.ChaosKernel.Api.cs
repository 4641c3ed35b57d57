/*
 * Supplies internal support for the API: a 64-bit key computed once from the assembly's identity,
 * a permission helper for folder items, accessors for localized resource strings, and a decoder
 * that turns integer ids into strings read from an embedded resource. Each Resources accessor
 * calls EncodedStrings.Get, both for the resource manager's base name and for every resource key.
 * Get serves a cached string when one exists. Otherwise, on first use, it opens the embedded
 * stream and folds IntegrityKey.Compute into the key that maps ids to stream offsets, so lookups
 * depend on the assembly's name, public key token and metadata tokens. IntegrityKey and
 * EncodedStrings each guard their static state with a lock, while ItemAccess wraps one of three
 * item kinds and answers add and record questions.
 */
namespace Bratenix.ChaosKernel.Api
{
	internal static partial class Sequences
	{
		/// <summary>
		/// Delegate type taking one argument of any type and returning nothing.
		/// </summary>
		private delegate void Callback<T0>(T0 p0);
	}
}
namespace Bratenix.ChaosKernel.Api
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Text;
	internal static partial class IntegrityKey
	{
		/// <summary>
		/// Single holder of the cached key. Compute locks on this object, so every read and write
		/// of the cache happens under that lock, and a stored zero means the key has not been
		/// computed yet.
		/// </summary>
		private static IntegrityKey.KeyStore store = new IntegrityKey.KeyStore();
		/// <summary>
		/// NoInlining keeps Compute as its own stack frame, so GetCallingAssembly and the fixed
		/// frame depth used by IsCallerInAssembly see the expected callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static long Compute()
		{
			// Callers from another assembly, or whose frame fails the stack check, get 0 instead
			// of the key; nothing is thrown, so such callers simply work with a different value.
			if (Assembly.GetCallingAssembly() != typeof(IntegrityKey).Assembly || !IsTrustedCaller())
			{
				return 0L;
			}
			lock (store)
			{
				// A zero from the cache triggers the one-time computation below; any nonzero value
				// is returned as is.
				long key = store.ce();
				if (key == 0L)
				{
					Assembly assembly = Assembly.GetExecutingAssembly();
					List<byte> data = new List<byte>();
					AssemblyName name;
					// GetName can throw in some load contexts; in that case the name is rebuilt by
					// parsing the assembly's FullName.
					try
					{
						name = assembly.GetName();
					}
					catch
					{
						name = new AssemblyName(assembly.FullName);
					}
					byte[] token = name.GetPublicKeyToken();
					// An empty token is treated like no token, so an unsigned assembly contributes
					// no token bytes to the hash input.
					if (token != null && token.Length == 0)
					{
						token = null;
					}
					if (token != null)
					{
						data.AddRange(token);
					}
					// The simple name is added as UTF-16, two bytes per character, after the token
					// bytes.
					data.AddRange(Encoding.Unicode.GetBytes(name.Name));
					int typeToken = GetToken(typeof(IntegrityKey));
					int markerValue = MarkerOne.cj();
					// The two 32-bit values are interleaved byte by byte: type token byte 1, other
					// value byte 3, type byte 2, other byte 1, type byte 3, other byte 2, then
					// both low bytes. Changing this order changes the key.
					data.Add((byte)(typeToken >> 8));
					data.Add((byte)(markerValue >> 24));
					data.Add((byte)(typeToken >> 16));
					data.Add((byte)(markerValue >> 8));
					data.Add((byte)(typeToken >> 24));
					data.Add((byte)(markerValue >> 16));
					data.Add((byte)typeToken);
					data.Add((byte)markerValue);
					int count = data.Count;
					ulong hash = 0ul;
					// Folds each byte into a 64-bit add-shift-xor hash and clears the byte
					// afterwards. For input [1]: hash becomes 1, then 1 + (1 << 20) = 1048577,
					// then 1048577 ^ 256 = 1048833. The arithmetic is unchecked, so overflow
					// wraps.
					for (int index = 0; index != count; index++)
					{
						hash += data[index];
						hash += hash << 20;
						hash ^= hash >> 12;
						data[index] = 0;
					}
					// Three final mixing steps spread the last bytes' influence across all 64 bits
					// before the key is formed.
					hash += hash << 6;
					hash ^= hash >> 22;
					hash += hash << 30;
					key = (long)hash;
					// The xor with a fixed constant gives the stored key. If the result were
					// exactly zero it would not count as cached, and the same value would be
					// recomputed on the next call.
					key ^= -7954588369527184515L;
					store.ce(key);
				}
				return key;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsTrustedCaller()
		{
			// The stack check is the only condition applied.
			if (!IsCallerInAssembly())
			{
				return false;
			}
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsCallerInAssembly()
		{
			// Frame 0 is this method, 1 is IsTrustedCaller, 2 is Compute and 3 is Compute's
			// caller; all three are NoInlining, so frame 3 is the method that called Compute.
			StackTrace st = new StackTrace();
			StackFrame sf = st.GetFrame(3);
			MethodBase mb = (sf == null ? null : sf.GetMethod());
			Type oc = (mb == null ? null : mb.DeclaringType);
			// A frame declared by RuntimeMethodHandle, such as one from a reflection invoke, is
			// rejected, as is a missing frame, method or declaring type.
			if (oc == typeof(RuntimeMethodHandle))
			{
				return false;
			}
			if (oc == null)
			{
				return false;
			}
			if (oc.Assembly != typeof(IntegrityKey).Assembly)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// A metadata token is fixed per type in a built assembly, so it gives a stable number for
		/// the hash.
		/// </summary>
		private static int GetToken(Type x)
		{
			return x.MetadataToken;
		}
		private sealed partial class KeyStore
		{
			private int low;
			private int high;
			internal KeyStore()
			{
				// Starts the cache at zero, the value Compute treats as not yet computed.
				ce(0L);
			}
		}
		private sealed class TokenMixer
		{
			public TokenMixer()
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int Combine()
			{
				// The result depends only on the metadata tokens of TokenMixer, MarkerFive,
				// MarkerOne and MarkerThree and on MarkerFive.cn, combined through the l helpers.
				return l.cg(GetToken(typeof(TokenMixer)), l.ci(l.ch(GetToken(typeof(MarkerFive)), GetToken(typeof(MarkerOne))), l.ci(GetToken(typeof(MarkerThree)) ^ 294072954, MarkerFive.cn())));
			}
		}
		private sealed partial class MarkerOne
		{
			/// <summary>
			/// Empty class; only its type identity is used, through the MarkerOne.cj call in
			/// Compute.
			/// </summary>
			public MarkerOne()
			{
			}
		}
		private sealed class MarkerTwo
		{
			public MarkerTwo()
			{
			}
		}
		private sealed class MarkerThree
		{
			/// <summary>
			/// Empty class; only its metadata token is used, in Combine.
			/// </summary>
			public MarkerThree()
			{
			}
		}
		private sealed class MarkerFour
		{
			public MarkerFour()
			{
			}
		}
		private sealed partial class MarkerFive
		{
			/// <summary>
			/// Empty class; its metadata token and MarkerFive.cn are used in Combine.
			/// </summary>
			public MarkerFive()
			{
			}
		}
	}
}
namespace Bratenix.ChaosKernel.Api
{
	/// <summary>
	/// Wraps one item source. Each constructor sets exactly one of the three fields and leaves the
	/// other two null, and the private helpers test them in the order folder item, metadata file,
	/// metadata config.
	/// </summary>
	internal sealed class ItemAccess
	{
		/// <summary>
		/// Process-wide count of constructed instances, raised by each constructor.
		/// </summary>
		private static int instanceCount;
		private IFolderItem folderItem;
		private CMdFile mdFile;
		private IMetadataConfig metadataConfig;
		/// <summary>
		/// A null argument leaves all three sources null; path lookup then fails and GetDiskFolder
		/// returns null.
		/// </summary>
		public ItemAccess(IFolderItem x)
		{
			folderItem = x;
			mdFile = null;
			metadataConfig = null;
			RegisterInstance();
		}
		public ItemAccess(CMdFile x)
		{
			folderItem = null;
			mdFile = x;
			metadataConfig = null;
			RegisterInstance();
		}
		public ItemAccess(IMetadataConfig x)
		{
			folderItem = null;
			mdFile = null;
			metadataConfig = x;
			RegisterInstance();
		}
		~ItemAccess()
		{
		}
		private void RegisterInstance()
		{
			instanceCount++;
		}
		private int UnregisterInstance()
		{
			return --instanceCount;
		}
		private bool IsAllowed(uint x)
		{
			return true;
		}
		/// <summary>
		/// Virtual folders refuse new files before the flag is checked.
		/// </summary>
		public bool CanAddFile()
		{
			if (IsVirtualFolder())
			{
				return false;
			}
			return IsAllowed(131074u);
		}
		public bool CanAddFolder()
		{
			if (IsVirtualFolder())
			{
				return false;
			}
			return IsAllowed(196608u);
		}
		/// <summary>
		/// Network and computer folders are always accepted here; every other item falls back to
		/// the flag check.
		/// </summary>
		public bool CanAddFileToConfig()
		{
			return (IsNetworkOrComputerFolder() ? true : IsAllowed(131073u));
		}
		public bool CanAddFolderToConfig()
		{
			return (IsNetworkOrComputerFolder() ? true : IsAllowed(1179785u));
		}
		/// <summary>
		/// A recorder is refused in virtual folders, accepted if the flag check passes, and
		/// otherwise allowed only when the item resolves to a disk folder that accepts files.
		/// </summary>
		public bool CanAddRecorder()
		{
			if (IsVirtualFolder())
			{
				return false;
			}
			if (IsAllowed(1179926u))
			{
				return true;
			}
			// GetDiskFolder uses explicit casts, so an item whose folder is not a CDiskFolder
			// throws InvalidCastException here rather than returning false.
			CDiskFolder diskFolder = GetDiskFolder();
			return diskFolder != null && diskFolder.CanAddFile();
		}
		public bool CanRecordIntoFolder()
		{
			if (IsVirtualFolder())
			{
				return false;
			}
			return IsAllowed(655360u);
		}
		/// <summary>
		/// Takes the path from whichever source is set. A null, empty or whitespace path, including
		/// the case where no source is set, returns false, while the out value still holds that
		/// path.
		/// </summary>
		private bool TryGetFilePath(out string x)
		{
			x = string.Empty;
			if (folderItem != null)
			{
				x = folderItem.PhysicalStorage;
			}
			else if (mdFile != null)
			{
				x = mdFile.GetMdFileName();
			}
			else if (metadataConfig != null)
			{
				// The explicit cast requires the config to be a CMetadataConfig; any other
				// implementation throws.
				x = ((CMetadataConfig)metadataConfig).GetCfgFileName();
			}
			return !string.IsNullOrWhiteSpace(x);
		}
		/// <summary>
		/// True only when a usable path exists and a file is present at it.
		/// </summary>
		private bool FileExists()
		{
			string filePath = string.Empty;
			return (TryGetFilePath(out filePath) && System.IO.File.Exists(filePath));
		}
		/// <summary>
		/// Resolves the containing folder: the folder item's Folder, the metadata file's parent
		/// folder, or the config's Parent. With no source it returns null.
		/// </summary>
		private CDiskFolder GetDiskFolder()
		{
			if (folderItem != null)
			{
				return (CDiskFolder)folderItem.Folder;
			}
			if (mdFile != null)
			{
				return (CDiskFolder)mdFile.Parent.Folder;
			}
			if (metadataConfig != null)
			{
				return (CDiskFolder)metadataConfig.Parent;
			}
			return null;
		}
		private bool IsNetworkOrComputerFolder()
		{
			// Only folder-type items qualify; files and other item kinds return false.
			if (folderItem != null && folderItem.ItemType == FolderItemType.fldritemFolder)
			{
				CFolder folder = (CFolder)folderItem;
				return folder != null && (folder.FolderType == FolderType.fldrMyComputer || folder.FolderType == FolderType.fldrNetworkDomain || folder.FolderType == FolderType.fldrNetworkRoot || folder.FolderType == FolderType.fldrNetworkContainer);
			}
			return false;
		}
		/// <summary>
		/// My Computer, network domain, network root and network container folders count as
		/// virtual; every other item does not.
		/// </summary>
		private bool IsVirtualFolder()
		{
			if (folderItem != null && folderItem.ItemType == FolderItemType.fldritemFolder)
			{
				CFolder folder = (CFolder)folderItem;
				return folder != null && (folder.FolderType == FolderType.fldrMyComputer || folder.FolderType == FolderType.fldrNetworkDomain || folder.FolderType == FolderType.fldrNetworkRoot || folder.FolderType == FolderType.fldrNetworkContainer);
			}
			return false;
		}
	}
}
namespace Bratenix.ChaosKernel.Api
{
	using System;
	using System.Reflection;
	using System.Resources;
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[global::System.Diagnostics.DebuggerNonUserCode()]
	[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	internal sealed partial class Resources
	{
		/// <summary>
		/// Created on first use and then reused. Its base name is itself a decoded string.
		/// </summary>
		private static ResourceManager resourceMan;
		/// <summary>
		/// While this is null, ResourceManager looks strings up in the current UI culture.
		/// </summary>
		private static System.Globalization.CultureInfo resourceCulture;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static ResourceManager GetResourceManager()
		{
			if ((resourceMan == null))
			{
				resourceMan = new ResourceManager(EncodedStrings.Get(1804510111), typeof(Resources).Assembly);
			}
			return resourceMan;
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static System.Globalization.CultureInfo GetCulture()
		{
			return resourceCulture;
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static void SetCulture(System.Globalization.CultureInfo x)
		{
			resourceCulture = x;
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string Text1()
		{
			// Each TextN decodes its resource key from a fixed id and looks it up in
			// resourceCulture. ResourceManager returns null when no resource has that key.
			return GetResourceManager().GetString(EncodedStrings.Get(1804510090), resourceCulture);
		}
		internal static string Text2()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512356), resourceCulture);
		}
		internal static string Text3()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512321), resourceCulture);
		}
		internal static string Text4()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512290), resourceCulture);
		}
		internal static string Text5()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512287), resourceCulture);
		}
		internal static string Text6()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512509), resourceCulture);
		}
		internal static string Text7()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512472), resourceCulture);
		}
		internal static string Text8()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512434), resourceCulture);
		}
		internal static string Text9()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512403), resourceCulture);
		}
		internal static string Text10()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512396), resourceCulture);
		}
		internal static string Text11()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512618), resourceCulture);
		}
		internal static string Text12()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512591), resourceCulture);
		}
		internal static string Text13()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512538), resourceCulture);
		}
		internal static string Text14()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512753), resourceCulture);
		}
		internal static string Text15()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512745), resourceCulture);
		}
		internal static string Text16()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512715), resourceCulture);
		}
		internal static string Text17()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512686), resourceCulture);
		}
		internal static string Text18()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512654), resourceCulture);
		}
		internal static string Text19()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512872), resourceCulture);
		}
		internal static string Text20()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512833), resourceCulture);
		}
		internal static string Text21()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512801), resourceCulture);
		}
		internal static string Text22()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512768), resourceCulture);
		}
		internal static string Text23()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512995), resourceCulture);
		}
		internal static string Text24()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512964), resourceCulture);
		}
		internal static string Text25()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512931), resourceCulture);
		}
		internal static string Text26()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512927), resourceCulture);
		}
		internal static string Text27()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513151), resourceCulture);
		}
		internal static string Text28()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513089), resourceCulture);
		}
		internal static string Text29()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513086), resourceCulture);
		}
		internal static string Text30()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513047), resourceCulture);
		}
		internal static string Text31()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513265), resourceCulture);
		}
		internal static string Text32()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513259), resourceCulture);
		}
		internal static string Text33()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513222), resourceCulture);
		}
		internal static string Text34()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513198), resourceCulture);
		}
		internal static string Text35()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804513165), resourceCulture);
		}
		internal static string Text36()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511338), resourceCulture);
		}
		internal static string Text37()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511302), resourceCulture);
		}
		internal static string Text38()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511265), resourceCulture);
		}
		internal static string Text39()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511258), resourceCulture);
		}
		internal static string Text40()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511485), resourceCulture);
		}
		internal static string Text41()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511424), resourceCulture);
		}
		internal static string Text42()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511419), resourceCulture);
		}
		internal static string Text43()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511382), resourceCulture);
		}
		internal static string Text44()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511602), resourceCulture);
		}
		internal static string Text45()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511570), resourceCulture);
		}
		internal static string Text46()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511540), resourceCulture);
		}
		internal static string Text47()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511513), resourceCulture);
		}
		internal static string Text48()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511497), resourceCulture);
		}
		internal static string Text49()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511725), resourceCulture);
		}
		internal static string Text50()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511680), resourceCulture);
		}
		internal static string Text51()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511650), resourceCulture);
		}
		internal static string Text52()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511634), resourceCulture);
		}
		internal static string Text53()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511862), resourceCulture);
		}
		internal static string Text54()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511830), resourceCulture);
		}
		internal static string Text55()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511819), resourceCulture);
		}
		internal static string Text56()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511783), resourceCulture);
		}
		internal static string Text57()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511754), resourceCulture);
		}
		internal static string Text58()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511981), resourceCulture);
		}
		internal static string Text59()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511946), resourceCulture);
		}
		internal static string Text60()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511917), resourceCulture);
		}
		internal static string Text61()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804511886), resourceCulture);
		}
		internal static string Text62()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512108), resourceCulture);
		}
		internal static string Text63()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512070), resourceCulture);
		}
		internal static string Text64()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512033), resourceCulture);
		}
		internal static string Text65()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512022), resourceCulture);
		}
		internal static string Text66()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512014), resourceCulture);
		}
		internal static string Text67()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512228), resourceCulture);
		}
		internal static string Text68()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512221), resourceCulture);
		}
		internal static string Text69()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512179), resourceCulture);
		}
		internal static string Text70()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512173), resourceCulture);
		}
		internal static string Text71()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804512132), resourceCulture);
		}
		internal static string Text72()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522618), resourceCulture);
		}
		internal static string Text73()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522604), resourceCulture);
		}
		internal static string Text74()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522562), resourceCulture);
		}
		internal static string Text75()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522549), resourceCulture);
		}
		internal static string Text76()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522538), resourceCulture);
		}
		internal static string Text77()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522526), resourceCulture);
		}
		internal static string Text78()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522737), resourceCulture);
		}
		internal static string Text79()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522723), resourceCulture);
		}
		internal static string Text80()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522715), resourceCulture);
		}
		internal static string Text81()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522702), resourceCulture);
		}
		internal static string Text82()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522661), resourceCulture);
		}
		internal static string Text83()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522650), resourceCulture);
		}
		internal static string Text84()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522869), resourceCulture);
		}
		internal static string Text85()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522837), resourceCulture);
		}
		internal static string Text86()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522785), resourceCulture);
		}
		internal static string Text87()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522761), resourceCulture);
		}
		internal static string Text88()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522969), resourceCulture);
		}
		internal static string Text89()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522942), resourceCulture);
		}
		internal static string Text90()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804522909), resourceCulture);
		}
		internal static string Text91()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523124), resourceCulture);
		}
		internal static string Text92()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523116), resourceCulture);
		}
		internal static string Text93()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523073), resourceCulture);
		}
		internal static string Text94()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523066), resourceCulture);
		}
		internal static string Text95()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523051), resourceCulture);
		}
		internal static string Text96()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523023), resourceCulture);
		}
		internal static string Text97()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523216), resourceCulture);
		}
		internal static string Text98()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523186), resourceCulture);
		}
		internal static string Text99()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523136), resourceCulture);
		}
		internal static string Text100()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523391), resourceCulture);
		}
		internal static string Text101()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523346), resourceCulture);
		}
		internal static string Text102()
		{
			return GetResourceManager().GetString(EncodedStrings.Get(1804523336), resourceCulture);
		}
	}
}
namespace Bratenix.ChaosKernel.Api
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Text;
	internal static partial class EncodedStrings
	{
		/// <summary>
		/// Single key used for every entry when the stream header gives a nonzero length; it stays
		/// null when entries carry their own keys.
		/// </summary>
		private static byte[] sharedKey;
		/// <summary>
		/// Reader over the embedded stream. Null means the next decode reopens the stream and
		/// redoes the setup.
		/// </summary>
		private static ResourceReader reader;
		/// <summary>
		/// Value tested by Decode to choose the early fixed result, the token mask, ASCII output
		/// and the number fallback.
		/// </summary>
		private static int state;
		/// <summary>
		/// The assembly's public key token, or null when the assembly has none.
		/// </summary>
		private static byte[] tokenKey;
		/// <summary>
		/// Starting seed set by the static constructor. The first setup reads it once and then
		/// resets it to zero.
		/// </summary>
		private static int seed;
		private static Dictionary<int, string> strings;
		/// <summary>
		/// Per-entry key length used when there is no shared key; -1 means each entry stores its
		/// own length.
		/// </summary>
		private static short keyLength;
		/// <summary>
		/// Mixing value saved by the first setup and reused by later calls and by the per-entry key
		/// transform.
		/// </summary>
		private static int mixKey;
		/// <summary>
		/// Only bit 16 is tested; when it is set, the state computed during setup is not
		/// overwritten.
		/// </summary>
		private static ad options;
		[MethodImpl(MethodImplOptions.NoInlining)]
		static EncodedStrings()
		{
			// Fixed constants set the cache's initial capacity and the starting seed, and bit 16
			// is set in options.
			int baseValue = 545831101;
			int offset = 1473312784 - baseValue;
			strings = new Dictionary<int, string>(381651176 + baseValue - offset);
			options = (ad)16 | options;
			seed += 1 - (2050829751 - baseValue + offset);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string Get(int x)
		{
			string hu;
			lock (strings)
			{
				if (strings.TryGetValue(x, out hu))
				{
					return hu;
				}
				return Decode(x, true);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string Decode(int id, bool keep)
		{
			int keyA = 122789273;
			int keyB = -1865248536 + keyA;
			string result = null;
			// The loop repeats only when an entry redirects to another id that is not cached yet.
			while (true)
			{
				int mix;
				// First call, or first call after the reader was released: builds the resource
				// name from constants, opens the stream and derives the keys.
				if (reader == null)
				{
					Assembly executing = Assembly.GetExecutingAssembly();
					state |= -1620237926 ^ keyA ^ keyB;
					StringBuilder name = new StringBuilder();
					int part = -1892249831 - keyA + keyB;
					name.Append((char)(part >> 16)).Append((char)part);
					part = keyA + -1327664910 ^ keyB;
					name.Append((char)part).Append((char)(part >> 16));
					part = -1082201060 - keyA - keyB;
					name.Append((char)(part >> 16)).Append((char)part);
					part = (keyA ^ -2138280935) + keyB;
					name.Append((char)(part >> 16)).Append((char)part);
					part = -1619661788 - keyA - keyB;
					name.Append((char)part);
					Stream stream = executing.GetManifestResourceStream(name.ToString());
					reader = new ResourceReader(stream);
					// The stream starts with a 16-bit field. A nonzero length means a shared key
					// follows; zero means a second field gives the per-entry key length.
					short length = (short)(reader.acf() ^ (short)-((-1865246324 + keyA) ^ keyB));
					if (length == 0)
					{
						keyLength = (short)(reader.acf() ^ (short)(-3 - (1865273992 - keyA + keyB)));
					}
					else
					{
						sharedKey = reader.aci(length);
					}
					tokenKey = GetPublicKeyToken(GetAssemblyName(executing));
					mix = seed;
					seed = 0;
					// The low 32 bits of the integrity key enter the mix, so offsets depend on the
					// assembly's identity. A caller that fails Compute's checks adds 0 instead,
					// which gives different offsets.
					long integrity = IntegrityKey.Compute();
					mix ^= (int)integrity;
					mix ^= (keyA ^ -314855953) - keyB;
					mix ^= (-409054092 - keyA) ^ keyB;
					int accumulator = mix * (-1865243243 + keyA - keyB) % (-1630339339 ^ keyA ^ keyB);
					int step = keyA + 1619670107 + keyB;
					// Steps through the generated sequence, updating accumulator and step on each
					// value; the final accumulator adjusts the mix.
					foreach (int value in Sequences.Generate(accumulator))
					{
						accumulator ^= value - step;
						step -= accumulator + 3 >> 8;
					}
					int adjustment = ((539291803 ^ keyA) + keyB) ^ accumulator;
					mix ^= -((1612168928 - keyA) ^ keyB);
					mix += adjustment;
					state = (state & (-1596813222 + keyA - keyB)) ^ (keyA ^ -1619678820 ^ keyB);
					// Saved so that later calls skip the setup and reuse the same offsets and key
					// transform.
					mixKey = mix;
					if (((int)options & 16) == 0)
					{
						state = 1865292498 - keyA + keyB;
					}
				}
				else
				{
					mix = mixKey;
				}
				// For one particular state value, nothing is read from the stream; a fixed
				// three-character string is returned and not cached.
				if (state == keyA + -1865204574 - keyB)
				{
					char[] marker = new char[3];
					marker[0] = (char)(1865248624 - keyA + keyB);
					marker[1] = '0';
					marker[2] = (char)(-1865248448 + keyA - keyB);
					result = new string(marker);
					return result;
				}
				// Each id is xored with constants and the mix to give its stream offset. Xor is
				// self-inverse, so distinct ids map to distinct offsets.
				int position = id ^ (-71101018 - keyA + keyB) ^ mix;
				position ^= (keyA ^ -1041597979) - keyB;
				reader.hq().Position = (long)position;
				byte[] key;
				// The per-entry key is the shared key if there is one; otherwise it is read from
				// the stream. Its bytes are xored with the mixKey bytes in turn: index 0 uses bits
				// 0 to 7, index 1 bits 8 to 15, up to index 3, and index 5 uses bits 8 to 15
				// again.
				if (sharedKey != null)
				{
					key = sharedKey;
				}
				else
				{
					short length;
					if (keyLength == -1)
					{
						length = (short)(reader.acf() ^ (keyA + 1619672467 + keyB) ^ position);
					}
					else
					{
						length = keyLength;
					}
					if (length == 0)
					{
						key = null;
					}
					else
					{
						key = reader.aci(length);
						for (int index = 0; index != key.Length; index++)
						{
							key[index] ^= (byte)(mixKey >> ((3 & index) << 3));
						}
					}
				}
				// Each entry header is an int masked with the offset, constants and the mix. One
				// value marks a redirect instead of data.
				int header = reader.acg() ^ position ^ (1 - (-840580077 - keyA - keyB)) ^ mix;
				if (header == (keyA ^ 1619676390 ^ keyB))
				{
					// The four redirect bytes are weighted, from index 0 to 3, as bits 8, 24, 0
					// and 16, then xored with a negated derived value to give the target id. A
					// cached target returns at once; otherwise the loop decodes it, and the text
					// is cached under that target id.
					byte[] redirect = reader.aci(4);
					id = (1086158624 - keyA + keyB) ^ mix;
					id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
					if (strings.TryGetValue(id, out result))
					{
						return result;
					}
					continue;
				}
				// Three header bits flag ASCII text, compression and a do-not-cache entry; the
				// remaining bits give the number of data bytes.
				bool ascii = (header & (-1082805480 ^ keyA) - keyB) != 0;
				bool compressed = (header & ((-791506712 + keyA) ^ keyB)) != 0;
				bool transient = (header & (-282235112 - keyA + keyB)) != 0;
				header &= (-1869990939 + keyA) ^ keyB;
				byte[] data = reader.aci(header);
				byte first = key[1];
				int count = data.Length;
				// Stream transform: a linear congruential generator in unsigned 32-bit wrapping
				// arithmetic advances once every two bytes. Its upper 16 bits supply the low byte
				// for even indexes and the high byte for odd ones, and each byte is also xored
				// with key[1] and 3 plus the previous encoded byte.
				byte previous = (byte)((11 + count) ^ (7 + first));
				uint generator = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
				ushort pad = 0;
				for (int index = 0; index < count; index++)
				{
					if ((1 & index) == 0)
					{
						generator = generator * (uint)((-1619595289 ^ keyA) - keyB) + (uint)(1867779547 - keyA + keyB);
						pad = (ushort)(generator >> 16);
					}
					byte low = (byte)pad;
					pad >>= 8;
					byte current = data[index];
					data[index] = (byte)(current ^ first ^ (3 + previous) ^ low);
					previous = current;
				}
				byte[] plain = data;
				// An extra mask from the token's eight bytes is applied when token presence agrees
				// with the state test. Each mask byte is rotated left by 3, so 0x81 becomes 0x0C.
				if ((tokenKey != null) == (state == (keyA ^ -1620235618) - keyB))
				{
					for (int index = 0; index < header; index++)
					{
						byte mask = tokenKey[index & 7];
						mask = (byte)(mask << 3 | mask >> 5);
						plain[index] = (byte)(plain[index] ^ mask);
					}
				}
				int check = state - 12;
				byte[] output;
				int outputLength;
				if (!compressed)
				{
					output = plain;
					outputLength = header;
				}
				else
				{
					// Compressed data starts with a 32-bit output length whose bytes, from index 0
					// to 3, are weighted as bits 16, 24, 0 and 8. The compressed stream begins at
					// offset 4.
					outputLength = plain[2] | plain[0] << 16 | plain[3] << 8 | plain[1] << 24;
					output = new byte[outputLength];
					Decompress(plain, 4, output);
				}
				// ASCII entries widen each byte to one char; all others are read as UTF-16, two
				// bytes per char.
				if (ascii && check == 1866856338 - keyA + keyB)
				{
					char[] chars = new char[outputLength];
					for (int index = 0; index < outputLength; index++)
					{
						chars[index] = (char)output[index];
					}
					result = new string(chars);
				}
				else
				{
					result = Encoding.Unicode.GetString(output, 0, output.Length);
				}
				// When the adjusted check does not hit its expected value, the decoded text is
				// replaced by a number built from the id and length and formatted with a
				// one-character format string.
				check += (keyA + -1865248409 - keyB + (check & 3)) << 5;
				if (check != (keyA ^ -1620235390 ^ keyB))
				{
					int number = (id + header) ^ (1866185104 - keyA + keyB) ^ (check & (-1619675627 ^ keyA ^ keyB));
					StringBuilder format = new StringBuilder();
					int part = 1865248624 - keyA + keyB;
					format.Append((char)(byte)part);
					result = number.ToString(format.ToString());
				}
				// Non-transient results are interned and cached only when keep is true. When the
				// cache reaches a set count, the reader and key arrays are released; a later miss
				// then reopens the stream.
				if (!transient & keep)
				{
					result = string.Intern(result);
					strings[id] = result;
					if (strings.Count == (-1619677878 ^ keyA) - keyB)
					{
						reader.hr();
						reader = null;
						sharedKey = null;
						tokenKey = null;
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Same fallback as in IntegrityKey: if GetName throws, the full name is parsed instead.
		/// </summary>
		private static AssemblyName GetAssemblyName(Assembly x)
		{
			try
			{
				return x.GetName();
			}
			catch
			{
				return new AssemblyName(x.FullName);
			}
		}
		/// <summary>
		/// Maps an empty token to null so callers only need a null test.
		/// </summary>
		private static byte[] GetPublicKeyToken(AssemblyName x)
		{
			byte[] oc = x.GetPublicKeyToken();
			if (oc != null && oc.Length == 0)
			{
				oc = null;
			}
			return oc;
		}
		/// <summary>
		/// Byte-oriented back-reference expansion. A flag byte is read before every eight items and
		/// tested from its lowest bit. A clear bit copies one literal byte. A set bit reads two
		/// bytes: the top 6 bits of the first give length minus 3 (3 to 66), and the last 2 bits
		/// with the second byte give a distance of up to 1023. For example, 0x04 0x01 copies 4
		/// bytes from distance 1, which repeats the last byte four times because the copy runs byte
		/// by byte.
		/// </summary>
		private static void Decompress(byte[] source, int offset, byte[] target)
		{
			int written = 0;
			int bit = 128;
			int flags = 0;
			int total = target.Length;
			while (written < total)
			{
				if ((bit <<= 1) == 256)
				{
					bit = 1;
					flags = source[offset++];
				}
				if ((flags & bit) != 0)
				{
					int length = (source[offset] >> 2) + 3;
					int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
					offset += 2;
					int from = written - distance;
					// A distance that reaches before the start of the output stops expansion
					// early, and the rest of the target stays zero.
					if (from < 0)
					{
						return;
					}
					while (--length >= 0 && written < total)
					{
						target[written++] = target[from++];
					}
				}
				else
				{
					target[written++] = source[offset++];
				}
			}
		}
		private sealed partial class ResourceReader
		{
			/// <summary>
			/// Holds the embedded stream that Decode reads from, plus a four-byte scratch buffer.
			/// </summary>
			private Stream stream;
			private byte[] buffer;
			public ResourceReader(Stream x)
			{
				stream = x;
				buffer = new byte[4];
			}
		}
	}
}

/*
 * Starts the native document-management client. If the client DLL cannot be loaded, it locates the
 * installation in the registry, puts that installation's bin folder at the front of the process
 * Path, and retries once. Initialize is the entry point and calls
 * AppendProjectWiseDllPathToEnvironmentPath. That method uses GetProjectWisePath to pick the
 * newest installed version and AppendToEnvironmentPath to edit Path through kernel32. Is64Bit
 * decides which registry keys are searched and which minimum version is accepted.
 */
using System;
using System.Text;
using System.Configuration;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
	/// <summary>
	/// ProjectWise Connection class. This class holds all functions for connecting and storing connection details.
	/// </summary>
	public class BratenixConnection
	{
		[DllImport("KERNEL32.dll", EntryPoint = "SetEnvironmentVariable")]
		private static extern bool SetEnvironmentVariable(string name, string val);

		[DllImport("KERNEL32.dll", EntryPoint = "GetEnvironmentVariable")]
		private static extern uint GetEnvironmentVariable(string name, StringBuilder valueBuffer, uint bufferSize);

		public static bool Initialize()
		{
			bool initSuccess = false;
			string projectwisePath = null;
			try
			{
				// A false result without an exception returns at once, because only the load
				// failures caught below trigger the registry search.
				initSuccess = PWConnection.aaApi_Initialize(0);
				if (!initSuccess)
					return initSuccess;
			}
			catch (DllNotFoundException ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.Message);

				// An exception here means dmscli.dll could not be loaded or has the wrong image
				// format, so the installation's bin folder is added to Path before the retry.
				projectwisePath = AppendProjectWiseDllPathToEnvironmentPath();
			}
			catch (BadImageFormatException ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.Message);

				projectwisePath = AppendProjectWiseDllPathToEnvironmentPath();
			}
			finally
			{
				// The retry runs only after a caught load failure produced a folder that actually
				// contains dmscli.dll; otherwise the first result stands.
				if (!initSuccess && !String.IsNullOrEmpty(projectwisePath))
				{
					if (File.Exists(Path.Combine(projectwisePath, "dmscli.dll")))
						// try to initialize again
						initSuccess = PWConnection.aaApi_Initialize(0);
				}
			}

			// Once dmscli.dll exists in the found folder, this returns the result of the retry.
			if (!initSuccess && !String.IsNullOrEmpty(projectwisePath))
			{
				// PW dlls can be found -> report the result of the retry
				if (File.Exists(Path.Combine(projectwisePath, "dmscli.dll")))
					return initSuccess;
			}

			return initSuccess;
		}

		/// <summary>
		/// Returns the bin folder even when AppendToEnvironmentPath threw, because the catch
		/// discards that exception after the path was built. Returns null when no installation was
		/// found.
		/// </summary>
		private static string AppendProjectWiseDllPathToEnvironmentPath()
		{
			string projectWisePath = null;
			try
			{
				projectWisePath = GetProjectWisePath();
				if (projectWisePath != null)
				{
					// No separator is inserted, so this relies on PathName ending in a backslash;
					// for example, C:\PW\ becomes C:\PW\bin.
					projectWisePath = projectWisePath + @"bin";
					AppendToEnvironmentPath(projectWisePath);
				}
			}
			catch (Exception)
			{
			}
			return projectWisePath;
		}

		public static bool Is64Bit()
		{
			// Pointer size reflects the running process, not the operating system: 8 bytes in a
			// 64-bit process and 4 in a 32-bit one.
			return IntPtr.Size == 8;
		}

		/// <summary>
		/// Within a key, every subkey whose Version is at or above the current minimum replaces the
		/// result and raises the minimum, so the highest version wins; for example, subkeys 08.11.9
		/// and then 10.0 yield the PathName of 10.0. Any exception, including the one thrown when
		/// nothing matches, is swallowed, and the method returns the path found so far or null.
		/// </summary>
		public static string GetProjectWisePath() {
			string installationPath = null;
			try {
				if (Is64Bit()) {
					Version minimumVersion = new Version("08.11");
					string[] keys = new string[] { @"SOFTWARE\Bentley\ProjectWise\ProjectWise Explorer", @"SOFTWARE\Bentley\ProjectWise Explorer", @"SOFTWARE\Bentley\ProjectWise\ProjectWise Administrator", @"SOFTWARE\Bentley\ProjectWise Administrator" };
					for (int keyIndex = 0; keyIndex < keys.Length; keyIndex++) {
						string key = keys[keyIndex];
						RegistryKey software = Registry.LocalMachine.OpenSubKey(key);
						if (software != null) {
							string value = string.Empty;
							Version installedVersion = null;
							string[] subkeys = software.GetSubKeyNames();
							if (subkeys != null) {
								for (int i = 0; i < subkeys.Length; i++) {
									RegistryKey subkey = software.OpenSubKey(subkeys[i]);
									if (subkey != null) {
										value = (string)subkey.GetValue("Version");
										if (value != null) {
											installedVersion = new Version(value);
											if (installedVersion >= minimumVersion) {
												installationPath = (string)subkey.GetValue("PathName");
												minimumVersion = installedVersion;
											}
										}
									}
								}
								// A match among the subkeys ends the key search before this key's
								// own Version value is checked.
								if (installationPath != null)
									break;
							}
							// This is reached when no subkey matched. The key itself may carry
							// Version and PathName, which are judged against the same raised
							// minimum.
							value = (string)software.GetValue("Version");
							if (value != null) {
								installedVersion = new Version(value);
								if (installedVersion >= minimumVersion) {
									installationPath = (string)software.GetValue("PathName");
									minimumVersion = installedVersion;
								}
							}
						}
					}
					if (installationPath == null) {
						throw new ApplicationException("Registry search could not find installation directory for a ProjectWise version matching minimum required version '" + minimumVersion + "'.\nMake sure a ProjectWise version matching the above version is installed on this system.");
					}
				}
				else {
					Version minimumVersion = new Version("08.01");
					// A 32-bit process searches the Wow6432Node keys first, then the native ones,
					// and accepts versions from 08.01 upward.
					string[] keys = new string[] { @"SOFTWARE\Wow6432Node\Bentley\ProjectWise\ProjectWise Explorer", @"SOFTWARE\Wow6432Node\Bentley\ProjectWise Explorer", @"SOFTWARE\Wow6432Node\Bentley\ProjectWise\ProjectWise Administrator", @"SOFTWARE\Wow6432Node\Bentley\ProjectWise Administrator", @"SOFTWARE\Bentley\ProjectWise\ProjectWise Explorer", @"SOFTWARE\Bentley\ProjectWise Explorer", @"SOFTWARE\Bentley\ProjectWise\ProjectWise Administrator", @"SOFTWARE\Bentley\ProjectWise Administrator" };
					for (int keyIndex = 0; keyIndex < keys.Length; keyIndex++) {
						string key = keys[keyIndex];
						RegistryKey software = Registry.LocalMachine.OpenSubKey(key);
						if (software != null) {
							string value = string.Empty;
							Version installedVersion = null;
							string[] subkeys = software.GetSubKeyNames();
							if (subkeys != null) {
								for (int i = 0; i < subkeys.Length; i++) {
									RegistryKey subkey = software.OpenSubKey(subkeys[i]);
									if (subkey != null) {
										value = (string)subkey.GetValue("Version");
										if (value != null) {
											installedVersion = new Version(value);
											if (installedVersion >= minimumVersion) {
												installationPath = (string)subkey.GetValue("PathName");
												minimumVersion = installedVersion;
											}
										}
									}
								}
								if (installationPath != null)
									break;
							}
							value = (string)software.GetValue("Version");
							if (value != null) {
								installedVersion = new Version(value);
								if (installedVersion >= minimumVersion) {
									installationPath = (string)software.GetValue("PathName");
									minimumVersion = installedVersion;
								}
							}
						}
					}
					if (installationPath == null) {
						throw new ApplicationException("Registry search could not find installation directory for a ProjectWise version matching minimum required version '" + minimumVersion + "'.\nMake sure a ProjectWise version matching the above version is installed on this system.");
					}
				}
			}
			catch (Exception) {
			}
			return installationPath;
		}

		private static void AppendToEnvironmentPath(string path) {
			int maxlength = 32767;

			// If a Path app setting is configured, it replaces the whole process Path and the path
			// argument is ignored.
			if (ConfigurationManager.AppSettings["Path"] != null)
			{
				Environment.SetEnvironmentVariable("Path", ConfigurationManager.AppSettings["Path"], EnvironmentVariableTarget.Process);
				return;
			}

			StringBuilder previousValue = new StringBuilder(maxlength);
			string newValue;
			// A return of 0 means Path is unset or could not be read, so the new value is the path
			// alone.
			uint size = GetEnvironmentVariable("Path", previousValue, (uint)maxlength);
			if (size > 0)
			{
				// This is a plain substring test, so the path counts as present even when it
				// appears only inside a longer entry.
				if (previousValue.ToString().IndexOf(path) != -1)
					// the path has already been added, nothing to do here
					return;

				// Prepending puts the client folder ahead of the existing entries. 32767
				// characters is the Windows limit for an environment variable.
				newValue = path + ";" + previousValue;
				if (newValue.Length >= maxlength)
				{
					throw new ApplicationException("Can not add to 'Path' environment variable because the resulting value would be too long.");
				}
			}
			else
				newValue = path;

			if (!SetEnvironmentVariable("Path", newValue))
				throw new ApplicationException("Could not write to 'Path' environment variable.");
		}
	}
}

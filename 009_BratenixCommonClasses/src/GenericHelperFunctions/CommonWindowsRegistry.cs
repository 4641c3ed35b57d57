using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bratenix.Common.Classes.GenericHelperFunctions
{
    public class CommonWindowsRegistry
    {
        private static string _RegKeyPath;
        private static string _RegKeyPathSavedPaths;
        private static string _RegKeyPathSyncFolders;

        /// <summary>
        /// All keys sit under HKEY_CURRENT_USER, so every setting is per user.
        /// </summary>
        static CommonWindowsRegistry()
        {
            // App-specific settings
            _RegKeyPath = @"SOFTWARE\Bratenix\ProjectWise";
            // Application dependent-specific settings
            _RegKeyPathSavedPaths = @"SOFTWARE\Bratenix\ProjectWise\SavedPaths";
            _RegKeyPathSyncFolders = @"SOFTWARE\Bratenix\ProjectWise\SyncFolders";
        }

        public static string GetValue(string valueName, string defaultValue)
        {           
            string valueString = string.Empty;

            RegistryKey registryKeyRead = Registry.CurrentUser.OpenSubKey(_RegKeyPath);
            if (registryKeyRead != null)
            {
                valueString = Convert.ToString(registryKeyRead.GetValue(valueName));
            }

            // An empty stored value is treated like a missing one and gives the default.
            if (valueString == String.Empty)
            {
                valueString = defaultValue;
            }
            return valueString;
        }

        public static string GetValueSyncFolder(string valueName, string defaultValue)
        {
            string valueString = string.Empty;

            RegistryKey registryKeyRead = Registry.CurrentUser.OpenSubKey(_RegKeyPathSyncFolders);
            if (registryKeyRead != null)
            {
                valueString = Convert.ToString(registryKeyRead.GetValue(valueName));
            }

            if (valueString == String.Empty)
            {
                valueString = defaultValue;
            }
            return valueString;
        }

        public static string GetValueExportSettingsFile(string valueName, string defaultValue)
        {
            string valueString = string.Empty;

            RegistryKey registryKeyRead = Registry.CurrentUser.OpenSubKey(_RegKeyPathSavedPaths);
            if (registryKeyRead != null)
            {
                valueString = Convert.ToString(registryKeyRead.GetValue(valueName));
            }

            if (valueString == String.Empty)
            {
                valueString = defaultValue;
            }
            return valueString;
        }

        /// <summary>
        /// Export Settings and Setting Template files
        /// </summary>
        public static bool SetValueExportSettingsFile(string keyName, string value, RegistryValueKind valueKind)
        {
            RegistryKey regkey, setreg;

            // A null value writes nothing and still reports success.
            if (value == null)
            {
                return true;
            }

            try
            {
                regkey = Microsoft.Win32.Registry.CurrentUser;
                setreg = regkey.OpenSubKey(_RegKeyPathSavedPaths, true); // need wr for Visual Studio to crash on my personal laptop W10 Pro

                if (setreg == null)
                {
                    // CreateSubKey makes any missing parent keys as well.
                    setreg = regkey.CreateSubKey(@_RegKeyPathSavedPaths); //Create the registry key
                }
                if (setreg != null)
                    setreg.SetValue(@keyName, value, valueKind); //Set the value in the Registry for true                
            }
            catch (Exception ex)
            {
                // The message shows only the value and name, not the key path; the original error
                // is kept as the inner exception.
                throw new Exception(string.Format("Error setting Registry value: " + value + ", in " + keyName), ex);
            }
            return true;
        }

        public static bool SetValue(string keyName, string value, RegistryValueKind valueKind)
        {
            RegistryKey regkey, setreg;

            if (value == null)
            {
                return true;
            }

            try
            {
                regkey = Microsoft.Win32.Registry.CurrentUser;
                setreg = regkey.OpenSubKey(_RegKeyPath, true); // need wr for Visual Studio to crash on my personal laptop W10 Pro

                if (setreg == null)
                    setreg = regkey.CreateSubKey(_RegKeyPath); //Create the registry key

                if (setreg != null)
                    setreg.SetValue(keyName, value, valueKind); //Set the value in the Registry for true                
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error setting Registry value: " + value + ", in " + keyName), ex);
            }
            return true;
        }

        public static bool SetValueSyncFolder(string keyName, string value, RegistryValueKind valueKind)
        {
            RegistryKey regkey, setreg;

            if (value == null)
            {
                return true;
            }

            try
            {
                regkey = Microsoft.Win32.Registry.CurrentUser;
                setreg = regkey.OpenSubKey(_RegKeyPathSyncFolders, true); // need wr for Visual Studio to crash on my personal laptop W10 Pro

                if (setreg == null)
                    setreg = regkey.CreateSubKey(_RegKeyPathSyncFolders); //Create the registry key

                if (setreg != null)
                    setreg.SetValue(keyName, value, valueKind); //Set the value in the Registry for true                
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error setting Registry value: " + value + ", in " + keyName), ex);
            }
            return true;
        }

        /// <summary>
        /// Delete values in Savedpaths, Export Settings and Setting Templates
        /// </summary>
        public static bool DeleteValueSavedPaths(string value, bool all)
        {
            RegistryKey regkey;
            int index;

            // A null value returns false, even when all is true.
            if (value == null)
            {
                return false;
            }

            try
            {
                regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_RegKeyPathSavedPaths, true); // need wr for Visual Studio to crash on my personal laptop W10 Pro
                if (regkey != null && all == true) // exists already
                {
                    string[] valueNames = regkey.GetValueNames();

                    for (index = 0; index < valueNames.Length; index++)
                    {
                        string valueName = valueNames[index];
                        regkey.DeleteValue(valueName);
                    }
                    return true;
                }
                // Ordered listbox - need to perform update with order changed need to delete all
                else if (regkey != null && all == false)
                {
                    // delete if exist
                    List<string> valuesPaths = GetSavedPathsAllKeys();

                    // Assumes the list order matches Path.1, Path.2, and so on; GetValueNames
                    // returns names in storage order, so the index i maps to the name "Path.i"
                    // only while the entries were written in sequence.
                    for (int i = 1; i < valuesPaths.Count + 1; i++)
                    {
                        if (valuesPaths[i - 1] == value)
                        {
                            string key = "Path." + i.ToString();
                            regkey.DeleteValue(key);

                            // Update in new order, first delete all
                            valuesPaths = GetSavedPathsAllKeys();
                            string[] valueNames = regkey.GetValueNames();

                            for (index = 0; index < valueNames.Length; index++)
                            {
                                string valueName = valueNames[index];
                                regkey.DeleteValue(valueName);
                            }

                            // Create a new set of updated saved path list in new order
                            for (int j = 1; j < valuesPaths.Count + 1; j++)
                            {
                                key = "Path." + j.ToString();
                                regkey.SetValue(key, valuesPaths[j - 1], RegistryValueKind.String);
                            }
                            // Only the first match is removed; SetValueForSavedPaths never stores
                            // duplicates.
                            return true; // only one can exist don't continue
                        }
                    }
                }
            }
            catch (Exception)
            {                
            }
            return false;
        }
        /// <summary>
        /// Savedpaths
        /// </summary>
        public static bool SetValueForSavedPaths(string value)
        {
            string savedPathKey = "Path.";
            RegistryKey regkey;
            List<string> keys = GetSavedPathsAllKeys();

            // if a value already exists..
            if (keys.Contains(value))
            {
               return true;
            }
            // or else.. create a new value
            savedPathKey += (keys.Count + 1).ToString();

            if (value == null)
            {
                return true;
            }

            try
            {
                regkey = Microsoft.Win32.Registry.CurrentUser;
                RegistryKey setreg = regkey.OpenSubKey(_RegKeyPathSavedPaths, true); // need wr for Visual Studio to crash on my personal laptop W10 Pro

                if (setreg == null)
                    setreg = regkey.CreateSubKey(_RegKeyPathSavedPaths); //Create the registry key

                if (setreg != null)
                    setreg.SetValue(savedPathKey, value, RegistryValueKind.String); //Set the value in the Registry for true
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error setting Registry value: " + value + ", in " + savedPathKey), ex);
            }
            return true;
        }

        /// <summary>
        /// Values are stored per data source and project under SyncFolders\datasource\projectID,
        /// and each nested key is created when missing.
        /// </summary>
        public static bool SetValueForSyncFolder(string datasource, string pwRichProjectID, string keyName, string valueData)
        {
            string settingsRegistryPath;
            RegistryKey regkey, setreg;

            settingsRegistryPath = _RegKeyPathSyncFolders + @"\" + datasource + @"\" + pwRichProjectID;
            List<string> keys = GetSyncFoldersAllKeys(datasource, pwRichProjectID);

            try
            {
                regkey = Microsoft.Win32.Registry.CurrentUser;
                setreg = regkey.OpenSubKey(@settingsRegistryPath, true); // need wr for Visual Studio to crash on my personal laptop W10 Pro

                if (setreg == null)
                    setreg = regkey.CreateSubKey(@settingsRegistryPath); //Create the registry key if not exist

                if (setreg != null)
                    setreg.SetValue(keyName, valueData, RegistryValueKind.String); //Set the value in the Registry for true                
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error setting Registry value: " + valueData + ", in " + keyName), ex);
            }
            return true;
        }

        /// <summary>
        /// Savedpaths
        /// </summary>
        public static List<string> GetSavedPathsAllKeys()
        {
            string settingsRegistryPath;
            RegistryKey registryKey;

            settingsRegistryPath = _RegKeyPathSavedPaths;
            List<string> keys = new List<string>();

            try
            {
                registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@settingsRegistryPath, true); // need wr for Visual Studio to crash on my personal laptop W10 Pro
                if (registryKey != null)
                {
                    string[] names = registryKey.GetValueNames();

                    for (int i = 0; i < names.Length; i++)
                    {
                        string name = names[i];
                        // Only values named "Path.*" count as saved paths, and the values are
                        // returned, not the names.
                        if (name.StartsWith("Path."))
                        {
                            string value = Convert.ToString(registryKey.GetValue(name));
                            keys.Add(value);
                        }
                    }
                }
            }
            catch
            {                
            }
            return keys;
        }

        public static List<string> GetSyncFoldersAllKeys(string datasource, string pwRichProjectID)
        {
            string settingsRegistryPath;
            RegistryKey registryKey;

            settingsRegistryPath = _RegKeyPathSyncFolders + @"\" + datasource + @"\" + pwRichProjectID;
            List<string> keys = new List<string>();

            try
            {
                registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@settingsRegistryPath, true); // need wr for Visual Studio to crash on my personal laptop W10 Pro
                if (registryKey != null)
                {
                    // Every value under the project key is returned, whatever its name.
                    string[] names = registryKey.GetValueNames();

                    for (int i = 0; i < names.Length; i++)
                    {
                        string name = names[i];
                        string value = Convert.ToString(registryKey.GetValue(name));
                        keys.Add(value);
                    }
                }
            }
            catch
            {          
            }
            return keys;
        }
    }
}

/*
 * Reads and writes per-user registry data. GetActiveJob loads the values of each subkey under the
 * ActiveJobs path in the 64-bit current-user view as Key objects and takes a job name from a
 * ">"-separated value. Two helpers get and set single string values under
 * HKEY_CURRENT_USER\SOFTWARE.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bratenix.ChaosProjectKernal
{
    #region Reading registry 
    public class WindowsRegistry
    {
        /// <summary>
        /// Returns the last segment of a matching subkey's first value, or an empty string. A
        /// subkey matches when its name contains "&gt;project&gt;" (ignoring case) and, in the
        /// split value, the project name comes right before a Swedish or English document-set
        /// marker. Example: "A&gt;Proj&gt;*Document sets&gt;Job7" with "proj" splits into [A, Proj,
        /// *Document sets, Job7]; the marker is at index 2 and index 1 matches, so the result is
        /// "Job7".
        /// </summary>
        public static string GetActiveJob(string projectname)
        {
            var activejob = string.Empty;
            var lstKeys = GetSubkeysValue(Constants._REGISTRY_LOCALMACHINE_x64, RegistryHive.CurrentUser, RegistryView.Registry64);
            foreach (Key key in lstKeys.Where(x => x.KeyName.ToLower().Contains(">" + projectname.ToLower() + ">")).ToList())
            {
                // Only the first value is used; a matching subkey with no values makes First
                // throw.
                var arrValue = key.Values.First().Value.ToString().Split(new string[] { ">" }, StringSplitOptions.RemoveEmptyEntries).ToArray();

                var index = Array.IndexOf(arrValue, "*Dokumentsamlingar");

                if (index == -1)
                {

                    index = Array.IndexOf(arrValue, "*Document sets");
                }
                // index > 0 rules out both a missing marker and a marker in first position, which
                // has no project segment before it.
                if (index > 0 && arrValue[index - 1].ToLower() == projectname.ToLower())
                {
                    return arrValue.Last();
                }
            }

            return activejob;
        }

        /// <summary>
        /// Returns an empty list when the path is missing; subkeys that cannot be opened are
        /// skipped.
        /// </summary>
        static List<Key> GetSubkeysValue(string path, RegistryHive hive, RegistryView view)
        {
            var lstKeyValues = new List<Key>();

            using (var localKey = RegistryKey.OpenBaseKey(hive, view))
            {
                using (var key = localKey.OpenSubKey(path))
                {
                    if (key == null)
                    {
                        return lstKeyValues;
                    }
                    foreach (string k in key.GetSubKeyNames())
                    {
                        var keyvalue = GetKeyValue(localKey, path, k);
                        if (keyvalue != null)
                        {
                            lstKeyValues.Add(keyvalue);
                        }
                    }
                }
            }

            return lstKeyValues;
        }

        /// <summary>
        /// keyName is appended directly, so path must end with a backslash. The key is opened
        /// read-only, and null is returned when it is missing.
        /// </summary>
        public static Key GetKeyValue(RegistryKey hive, string path, string keyName)
        {
            Key key = new Key();
            key.KeyName = keyName;
            var fullpath = path + keyName;

            using (RegistryKey registrykey = hive.OpenSubKey(fullpath, false))
            {

                if (registrykey == null)
                {
                    return null;
                }
                var valuenames = registrykey.GetValueNames();

                foreach (var v in valuenames)
                {
                    var value = registrykey.GetValue(v);

                    var keyValue = new KeyValuePair<string, object>(v, value);
                    key.Values.Add(keyValue);
                }
            }

            return key;
        }

        /// <summary>
        /// Returns "" when the key or value is missing; a non-string value fails the cast and is
        /// rethrown wrapped.
        /// </summary>
        public static string GetCurrentUserRegistryValue(string keyname, string valuename)
        {
            var value = string.Empty;
            try
            {
                value = (string)Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\" + keyname,
                         valuename, null);

                if (value != null)
                {
                    return value;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return "";
        }

        /// <summary>
        /// Registry.SetValue creates the key if needed. A null value writes nothing and still
        /// returns true; folder is used only in the error text.
        /// </summary>
        public static bool SetCurrentUserRegistryValue(string keyname, string valuename, string value)
        {
            var folder = Constants._REGISTRY_CURRENTUSER + keyname;
            if (value == null) return true;

            try
            {
                Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\" + keyname, valuename, value);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error setting Registry value: {0}, in {1} ", value, folder), ex);
            }

            return true;
        }

    }

    /// <summary>
    /// Values starts empty and holds value names with their raw objects, in GetValueNames order.
    /// </summary>
    public class Key
    {
        public string KeyName { get; set; }

        public List<KeyValuePair<string, object>> Values { get; set; }

        public Key()
        {
            Values = new List<KeyValuePair<string, object>>();
        }
    }
    #endregion

}

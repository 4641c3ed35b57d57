using Microsoft.Win32;

namespace Tests
{
    /// <summary>
    /// Putting back a registry value a test sets: the value found before, or none, and no key that setting it created.
    /// </summary>
    public static class RegistryPutBack
    {
        /// <summary>The topmost key of the path that does not exist yet, or null: what setting a value there creates.</summary>
        public static string FirstMissingKey(RegistryKey hive, string path)
        {
            var parts = path.Split('\\');
            for (int i = 1; i <= parts.Length; i++)
                using (var key = hive.OpenSubKey(string.Join("\\", parts, 0, i)))
                    if (key == null) return string.Join("\\", parts, 0, i);
            return null;
        }

        /// <summary>Removes the value, or the keys setting it created.</summary>
        public static void Remove(RegistryKey hive, string path, string created, string name)
        {
            if (created != null) hive.DeleteSubKeyTree(created, false);
            else using (var key = hive.OpenSubKey(path, true)) key.DeleteValue(name, false);
        }
    }
}

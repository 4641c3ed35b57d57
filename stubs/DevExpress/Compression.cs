// Stand-in for DevExpress (zip archives): files added by path, written by System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace DevExpress.Compression
{
    public enum EncryptionType { None, PkZip, Aes128, Aes192, Aes256 }

    public class ZipArchive : IDisposable
    {
        private readonly List<KeyValuePair<string, string>> _files = new List<KeyValuePair<string, string>>();
        public EncryptionType EncryptionType { get; set; }

        public void AddFile(string fileName, string relativePath)
        {
            string folder = relativePath.Replace('\\', '/').Trim('/');
            _files.Add(new KeyValuePair<string, string>(fileName, (folder.Length > 0 ? folder + "/" : "") + Path.GetFileName(fileName)));
        }

        /// <summary>
        /// EncryptionType is ignored and entries are written unencrypted, while DevExpress encrypts
        /// them with that type.
        /// </summary>
        public void Save(string fileName)
        {
            using (var zip = new System.IO.Compression.ZipArchive(File.Create(fileName), ZipArchiveMode.Create))
                foreach (var file in _files)
                    using (var entry = zip.CreateEntry(file.Value).Open())
                    using (var source = File.OpenRead(file.Key))
                        source.CopyTo(entry);
        }

        public void Dispose() { }
    }
}

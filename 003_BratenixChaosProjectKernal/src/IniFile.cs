/*
 * Reads and writes INI-style files in two ways. Plain section, key and integer access goes through
 * the Windows private-profile functions in kernel32, against the path held by the instance. The
 * metadata, history and revision readers instead scan a metadata file line by line. They look for
 * a header line equal to the requested section, ignoring case, and then split each key=value line
 * that follows until the next line starting with a bracket, filling the lists on a MainFile or
 * MdFileData. IniWriteHeader and CreateNewIniFile write fresh file content, and LoadMetadataConfig
 * builds the MdFileData that the readers take.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Bratenix.ChaosProjectKernal
{
    public class IniFile
    {
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal,
            int size, string filePath);

        /// <summary>
        /// This Unicode overload takes the result buffer as a string. GetCategories and GetKeys
        /// bind to it because they pass a string, while IniReadValue passes a StringBuilder and
        /// gets the kernel32 overload above.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);

        private string m_path;

        public string Path
        {
            get => m_path;
            set => m_path = value;
        }

        public IniFile(string inipath)
        {
            m_path = inipath;
        }

        /// <summary>
        /// With null section and key, the API fills the buffer with every section name, each ended
        /// by a NUL, plus one extra NUL at the end. Splitting on NUL therefore leaves an empty
        /// entry and the unused space padding as the last two items, which RemoveRange drops.
        /// </summary>
        public List<string> GetCategories()
        {
            const int MaxBytes = 65536;

            var buffer = new string(' ', MaxBytes);

            GetPrivateProfileString(null, null, null, buffer, MaxBytes, m_path);

            var categories = new List<string>(buffer.Split(new[] { (char)0 }));
            categories.RemoveRange(categories.Count - 2, 2);
            return categories;
        }

        /// <summary>
        /// Uses the same scheme with a section name and a null key, which returns every key in that
        /// section.
        /// </summary>
        public List<string> GetKeys(string category)
        {
            const int MaxBytes = 32768;

            var buffer = new string(' ', MaxBytes);

            GetPrivateProfileString(category, null, null, buffer, MaxBytes, m_path);

            var keys = new List<string>(buffer.Split(new[] { (char)0 }));
            keys.RemoveRange(keys.Count - 2, 2);
            return keys;
        }

        public bool IniWriteString(string section, string key, string value)
        {
            return WritePrivateProfileString(section, key, value, m_path) != 0; // 0 = error
        }

        public int IniReadInt(string section, string key, int def)
        {
            return GetPrivateProfileInt(section, key, def, m_path);
        }

        /// <summary>
        /// Reads at most 254 characters plus the terminator. A missing key or section yields an
        /// empty string because the default passed is empty.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            var temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, Path);
            return temp.ToString();
        }

        /// <summary>
        /// Section must be the full header line including brackets, for example "[Metadata]",
        /// because it is compared with whole lines. Only keys that match a tag of the file's
        /// document type, ignoring case, become Metadata entries and are returned. With no matching
        /// document type nothing is collected, yet Metadatas is still replaced by an empty list
        /// once the .md file exists. When project is null or the .md file is missing, an empty list
        /// is returned without touching the file.
        /// </summary>
        public List<string> IniReadAllMetadataValues(Project project, MainFile mainfile, string section)
        {
            var lsUsedKeys = new List<string>();

            if (project == null)
                return lsUsedKeys;

            var doctype = project.Configuration.docTypes
                .Where(x => x.name.ToLower() == mainfile.DocumentType.ToLower())
                .FirstOrDefault();

            // The metadata lives beside the file, with .md appended to its full name, so a.dwg is
            // read from a.dwg.md.
            if (!File.Exists(mainfile.FilePath + ".md"))
            {
                return lsUsedKeys;
            }

            mainfile.Metadatas = new BindingList<Metadata>();
            var str = string.Empty;

            using (var file = new StreamReader(mainfile.FilePath + ".md", Encoding.Default))
            {
                // The outer loop looks for the header, and the inner loop then consumes the
                // section body. The inner loop also consumes the bracket line that ends the
                // section, so that line is not itself tested as a header. Scanning continues
                // afterwards, so a repeated section is read again.
                while ((str = file.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(str) || str.ToLower() != section.ToLower())
                        continue;

                    while ((str = file.ReadLine()) != null)
                    {

                        // Blank lines and single-character lines are skipped, which also guards
                        // the Substring call below.
                        if (string.IsNullOrEmpty(str) || str.Length <= 1)
                            continue;

                        if (str.Substring(0, 1) == @"[")
                            break;

                        // Only the text between the first and second equals sign is taken as the
                        // value, so Title = A=B yields key Title and value A.
                        var keyvalue = str.Split('=');
                        if (keyvalue.Count() > 1)
                        {
                            if (doctype != null)
                            {
                                var doctypeMetadata = doctype.docMetaTypes
                                    .Where(x => x.tag.ToLower() == keyvalue[0].Trim().ToLower())
                                    .FirstOrDefault();

                                if (doctypeMetadata != null)
                                {
                                    mainfile.Metadatas.Add(
                                        new Metadata
                                        {
                                            ChaosFieldName = doctypeMetadata.tag,
                                            CADTagName = "",
                                            Value = keyvalue[1].Trim()
                                        });

                                    lsUsedKeys.Add(keyvalue[0].Trim());
                                }
                            }
                        }
                    }
                }
                file.Close();
                file.Dispose();
            }

            return lsUsedKeys;
        }

        /// <summary>
        /// Runs the same scan as the overload above, but keeps every key=value line in the section,
        /// with its key as ChaosFieldName and no document-type filter. The file read is FilePath
        /// combined with Name, and the returned list holds the keys in file order.
        /// </summary>
        public List<string> IniReadAllMetadataValues(MdFileData mdfile, string section)
        {
            var result = new List<string>();

            if (!File.Exists(System.IO.Path.Combine(mdfile.FilePath, mdfile.Name)))
            {
                return result;
            }

            mdfile.Metadatas = new BindingList<Metadata>();
            var str = string.Empty;

            using (var file = new StreamReader(System.IO.Path.Combine(mdfile.FilePath, mdfile.Name), Encoding.Default))
            {
                while ((str = file.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(str) || str.ToLower() != section.ToLower())
                        continue;

                    while ((str = file.ReadLine()) != null)
                    {

                        if (string.IsNullOrEmpty(str) || str.Length <= 1)
                            continue;

                        if (str.Substring(0, 1) == @"[")
                            break;

                        var keyvalue = str.Split('=');
                        if (keyvalue.Count() > 1)
                        {
                            mdfile.Metadatas.Add(
                                    new Metadata
                                    {
                                        ChaosFieldName = keyvalue[0].Trim(),
                                        CADTagName = "",
                                        Value = keyvalue[1].Trim()
                                    });

                            result.Add(keyvalue[0].Trim());
                        }
                    }
                }
                file.Close();
                file.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Collects only the value part of each key=value line in the section into Historydatas and
        /// discards the keys; any earlier list is replaced.
        /// </summary>
        public void IniReadAllHistoryValues(MdFileData mdfile, string section)
        {
            if (!File.Exists(System.IO.Path.Combine(mdfile.FilePath, mdfile.Name)))
                return;

            mdfile.Historydatas = new BindingList<string>();
            var str = string.Empty;

            using (var file = new StreamReader(System.IO.Path.Combine(mdfile.FilePath, mdfile.Name), Encoding.Default))
            {
                while ((str = file.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(str) || str.ToLower() != section.ToLower())
                        continue;

                    while ((str = file.ReadLine()) != null)
                    {

                        if (string.IsNullOrEmpty(str) || str.Length <= 1)
                            continue;

                        if (str.Substring(0, 1) == @"[")
                            break;

                        var keyvalue = str.Split('=');
                        if (keyvalue.Count() > 1)
                        {
                            mdfile.Historydatas.Add(keyvalue[1].Trim());
                        }
                    }
                }
                file.Close();
            }
        }

        /// <summary>
        /// Builds one RevisionData whose RevisionCharacter is the section name with its
        /// [Revidering_ prefix and closing bracket removed, so [Revidering_B] gives B. It fills
        /// that RevisionData from the section and appends it to Revisiondatas, storing each key as
        /// both field and tag name. It is appended even when the section is absent, with no
        /// metadata.
        /// </summary>
        public void IniReadAllRevisionValues(MainFile mainfile, string section)
        {
            if (!File.Exists(System.IO.Path.Combine(mainfile.FilePath, mainfile.Name)))
                return;

            var revData = new RevisionData();
            revData.RevisionCharacter = section.Replace("[Revidering_" ,"").Replace("]","");
            if (mainfile.Revisiondatas == null)
                mainfile.Revisiondatas = new BindingList<RevisionData>();

            var str = string.Empty;

            using (var file = new StreamReader(System.IO.Path.Combine(mainfile.FilePath, mainfile.Name), Encoding.Default))
            {
                while ((str = file.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(str) || str.ToLower() != section.ToLower())
                        continue;

                    while ((str = file.ReadLine()) != null)
                    {

                        if (string.IsNullOrEmpty(str) || str.Length <= 1)
                            continue;

                        if (str.Substring(0, 1) == @"[")
                            break;

                        var keyvalue = str.Split('=');
                        if (keyvalue.Count() > 1)
                        {
                            revData.Metadatas.Add(new Metadata
                            {
                                ChaosFieldName = keyvalue[0].Trim(),
                                CADTagName = keyvalue[0].Trim(),
                                Value = keyvalue[1].Trim()
                            });
                        }
                    }
                }
                file.Close();
            }

            mainfile.Revisiondatas.Add(revData);
        }

        /// <summary>
        /// Only rewrites an existing file, which is overwritten with comment lines for the file
        /// name, the current user and the local time, followed by empty [Document], [Metadata] and
        /// [Historia] sections; true is then returned. A missing file leaves the disk untouched and
        /// returns false.
        /// </summary>
        public Boolean IniWriteHeader(String sFilnamnMD)
        {
            if (File.Exists(sFilnamnMD))
            {

                try
                {
                    StreamWriter aswMDWriter = new StreamWriter(sFilnamnMD, false, Encoding.Default);
                    string fnwoe = System.IO.Path.GetFileNameWithoutExtension(sFilnamnMD);
                    aswMDWriter.WriteLine("; Metadata:  \t" + fnwoe);
                    aswMDWriter.WriteLine("; Created by:\t" + Environment.UserName.ToString() + "");
                    System.DateTime oDateTime = System.DateTime.Now;
                    string strFormat = "yyyy-MM-dd hh:mm";
                    aswMDWriter.WriteLine("; Date:      \t" + oDateTime.ToString(strFormat));
                    aswMDWriter.WriteLine("");
                    aswMDWriter.WriteLine("[Document]");
                    aswMDWriter.WriteLine("");
                    aswMDWriter.WriteLine("[Metadata]");
                    aswMDWriter.WriteLine("");
                    aswMDWriter.WriteLine("[Historia]");
                    aswMDWriter.Close();
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the file or truncates an existing one, then writes just the [Metadata] header as
        /// UTF-8 without a byte-order mark and without a line ending.
        /// </summary>
        public void CreateNewIniFile(string path)
        {
            try
            {
                using (FileStream fs = File.Create(path))
                {
                    Byte[] header_text = new UTF8Encoding(false).GetBytes("[Metadata]");
                    fs.Write(header_text, 0, header_text.Length);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The name is cut down to a file name before the MdFileData constructor runs, so the
        /// constructor sets FilePath to an empty string and the initializer then replaces it with
        /// the real directory. For example, C:\cfg\meta.ini gives Name meta.ini and FilePath
        /// C:\cfg.
        /// </summary>
        public static MdFileData LoadMetadataConfig(string iniConfigfile)
        {
            return new MdFileData(System.IO.Path.GetFileName(iniConfigfile))
            {
                Metadatas = new BindingList<Metadata>(),
                FilePath = System.IO.Path.GetDirectoryName(iniConfigfile)
            };
        }

        public class MdFileData
        {
            public string Name { get; set; }

            public string FilePath { get; set; }

            [DisplayName("Metadata")]
            public BindingList<Metadata> Metadatas { get; set; }

            public BindingList<RevisionData> Revisiondatas { get; set; }

            public BindingList<string> Historydatas { get; set; }

            public bool Processed { get; set; }

            public MdFileData(string file)
            {
                Name = System.IO.Path.GetFileName(file);
                FilePath = System.IO.Path.GetDirectoryName(file);
            }

            /// <summary>
            /// MemberwiseClone already copies every field, and the assignments set the same
            /// references again. The copy and the original therefore share their Metadatas,
            /// Revisiondatas and Historydatas lists.
            /// </summary>
            public MdFileData DeepCopy()
            {
                var other = (MdFileData)this.MemberwiseClone();
                other.FilePath = this.FilePath;
                other.Name = this.Name;
                other.Metadatas = this.Metadatas;
                return other;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        public class ReplacementText
        {

            public string FieldName { get; set; }
            public string ReplaceText { get; set; }
            public string ReplaceWith { get; set; }
            public ReplacementText(string field, string oldText, string newText)
            {
                FieldName = field;
                ReplaceText = oldText;
                ReplaceWith = newText;
            }
            public override string ToString()
            {
                return FieldName;
            }
        }
    }
}

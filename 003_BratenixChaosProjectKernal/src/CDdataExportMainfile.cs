/*
 * Describes one file in the export tree together with its metadata, revision blocks, history lines
 * and external references. MainFile resolves a possibly relative file name against an owner
 * directory and fills its name fields only when the file exists. Xref resolves a reference path
 * the same way but does not check the disk. RevisionData groups the Metadata pairs of one revision
 * under its revision character.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace Bratenix.ChaosProjectKernal
{
    public class MainFile
    {
        public string Name { get; set; }

        [Browsable(false)]
        public string FilePath { get; set; }
        /// <summary>
        /// The Path property hides System.IO.Path inside this class, so the constructor calls it by
        /// its full name.
        /// </summary>
        public string Path { get; set; }

        [Browsable(false)]
        public string DmsPath { get; set; }
        public string DocumentType { get; set; }

        /// <summary>
        /// Shown under the heading On DMS and starts at -1 rather than 0.
        /// </summary>
        [DisplayName("On DMS")]
        public int PWdocumentID { get; set; } = -1;

        /// <summary>
        /// Kept out of XML because XmlSerializer cannot write dictionary types.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public Dictionary<string, List<string>> ValidNamingCodePartsValue { get; set; }

        public BindingList<Metadata> Metadatas { get; set; } = new BindingList<Metadata>();

        public BindingList<RevisionData> Revisiondatas { get; set; } = new BindingList<RevisionData>();

        public BindingList<string> Historydatas { get; set; } = new BindingList<string>();

        public List<Xref> Xrefs { get; set; } = new List<Xref>();

        public bool Processed { get; set; }

        public BindingList<Metadata> ExtraMetadatas { get; set; } = new BindingList<Metadata>();

        public string ScanException { get; set; } = "";

        public MainFile()
        {
        }

        /// <summary>
        /// A rooted path is used as given, and a relative one is resolved against ownerPath. In
        /// both cases Name, FilePath and Path stay null when the file does not exist.
        /// </summary>
        public MainFile(String ownerPath, string file)
        {
            if (System.IO.Path.IsPathRooted(file))
            {
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                {
                    Name = System.IO.Path.GetFileName(file);
                    FilePath = file;
                    Path = System.IO.Path.GetDirectoryName(file);
                }
            }
            else
            {
                // File.Exists resolves a relative path against the process working directory, not
                // ownerPath. A relative file is therefore combined with ownerPath before its
                // existence is checked.
                if (!string.IsNullOrEmpty(file) && File.Exists(System.IO.Path.Combine(ownerPath, file)))
                {
                    // GetFullPath collapses dot segments. Owner C:\P\dwg and file ..\x\a.dwg give
                    // FilePath C:\P\x\a.dwg, Name a.dwg and Path C:\P\x.
                    var fileFromOwner = System.IO.Path.Combine(ownerPath, file);
                    FilePath = System.IO.Path.GetFullPath(fileFromOwner);
                    Name = System.IO.Path.GetFileName(FilePath);
                    Path = System.IO.Path.GetDirectoryName(FilePath);
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class RevisionData
    {
        public string RevisionCharacter { get; set; }

        public BindingList<Metadata> Metadatas { get; set; }

        public RevisionData()
        {
            Metadatas = new BindingList<Metadata>();
        }

        public override string ToString()
        {
            return RevisionCharacter;
        }
    }


    public class Metadata
    {
        public string ChaosFieldName { get; set; }

        public string CADTagName { get; set; }

        public string TargetFieldName { get; set; }

        public string Value { get; set; }

        public bool IsRevTag { get; set; }

        public Metadata()
        {
        }

        public Metadata(string chaosfieldName, string cadtagName, string value)
        {
            ChaosFieldName = chaosfieldName;
            CADTagName = cadtagName;
            Value = value;
        }

        public override string ToString()
        {
            return "ChaosName: " + ChaosFieldName + " | CADName: " + CADTagName;
        }
    }

    public class Xref
    {
        public string Name { get; set; }

        public string AbsolutePath { get; set; }

        public Xref()
        {
        }

        /// <summary>
        /// Unlike MainFile, the reference is not checked on disk. A rooted refPath is stored
        /// unchanged, and a relative one is made absolute against ownerPath, so ownerPath C:\P and
        /// refPath sub\r.dwg give C:\P\sub\r.dwg.
        /// </summary>
        public Xref(string ownerPath, string refPath)
        {
            Name = System.IO.Path.GetFileName(refPath);
            if (!System.IO.Path.IsPathRooted(refPath))
            {
                var fileFromOwner = System.IO.Path.Combine(ownerPath, refPath);
                AbsolutePath = System.IO.Path.GetFullPath(fileFromOwner);
            }
            else
            {
                AbsolutePath = refPath;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
